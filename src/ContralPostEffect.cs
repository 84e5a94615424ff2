/*
 * Manages the camera's Colorful post-processing filters. Call4Init records this component as the
 * static instance. For each filter not assigned in the Inspector, it fetches the filter from the
 * same GameObject and, if that filter is enabled, sets it to match GameGate's dark-environment
 * flag. Chromatic aberration is fetched the same way but left in whatever state it had. After
 * init, SetVintageFastEnable toggles the vintage filter through the stored instance.
 */
using UnityEngine;
using Colorful;
using BrireRel;

[RequireComponent(typeof(Camera))]
public class ContralPostEffect : ViewBase
{
    /// <summary>
    /// Filled in the Inspector or, when left empty, looked up in Call4Init; a filter assigned in
    /// the Inspector keeps its own enabled state.
    /// </summary>
    [SerializeField] private PhotoFilter m_pePhotoFilter;
    [SerializeField] private HueFocus m_peHueFocus;
    [SerializeField] private HueSaturationValue m_HueSatur;
    [SerializeField] private VintageFast m_VinFast;
    [SerializeField] private BleachBypass m_BleBypss;
    [SerializeField] private ChromaticAberration m_peCAber;
    [SerializeField] private Convolution3x3 m_peCon3;
    [SerializeField] private Grayscale Grayscale;

    /// <summary>
    /// Set by Call4Init, so GetSelf returns null before the first init, and a later Call4Init on
    /// another instance replaces it.
    /// </summary>
    private static ContralPostEffect _self;

    /// <summary>
    /// 是否需要开启（暗环境）滤镜
    /// </summary>
    private bool NeedShowLvJING
    {
        // Re-evaluated on every read, so each filter below queries GameGate separately.
        get { return GameGate.sharedInstance._OpenLvjing(); }
    }

    public static ContralPostEffect GetSelf()
    {
        return _self;
    }

    public override void Call4Init()
    {
        base.Call4Init();
        _self = this;
        // Only a filter fetched here and already enabled gets switched; a disabled one stays off
        // even when the flag is true.
        if (!m_pePhotoFilter)
        {
            m_pePhotoFilter = GetComponent<PhotoFilter>();
            if (m_pePhotoFilter != null && m_pePhotoFilter.enabled)
                m_pePhotoFilter.enabled = NeedShowLvJING;
        }

        if (!m_HueSatur)
        {
            m_HueSatur = GetComponent<HueSaturationValue>();
            if (m_HueSatur != null && m_HueSatur.enabled)
                m_HueSatur.enabled = NeedShowLvJING;
        }

        if (!m_VinFast)
        {
            m_VinFast = GetComponent<VintageFast>();
            if (m_VinFast != null && m_VinFast.enabled)
                m_VinFast.enabled = NeedShowLvJING;
        }

        if (!m_BleBypss)
        {
            m_BleBypss = GetComponent<BleachBypass>();
            if (m_BleBypss != null && m_BleBypss.enabled)
                m_BleBypss.enabled = NeedShowLvJING;
        }

        if (!m_peHueFocus)
        {
            m_peHueFocus = GetComponent<HueFocus>();
            if (m_peHueFocus != null && m_peHueFocus.enabled)
                m_peHueFocus.enabled = NeedShowLvJING;
        }

        if (!m_peCAber)
        {
            m_peCAber = GetComponent<ChromaticAberration>();
            if (m_peCAber != null && m_peCAber.enabled)
                m_peCAber.enabled = true;
        }

        if (!m_peCon3)
        {
            m_peCon3 = GetComponent<Convolution3x3>();
            if (m_peCon3 != null && m_peCon3.enabled)
                m_peCon3.enabled = NeedShowLvJING;
        }
        
        if (!Grayscale)
        {
            Grayscale = GetComponent<Grayscale>();
            if (Grayscale != null && Grayscale.enabled)
                Grayscale.enabled = NeedShowLvJING;
        }
            
    }

    /// <summary>
    /// 设置怀旧滤镜开关
    /// </summary>
    /// <param name="enable"></param>
    public static void SetVintageFastEnable(bool enable)
    {
        // Does nothing before Call4Init has run or when no vintage filter was found.
        if (_self && _self.m_VinFast)
            _self.m_VinFast.enabled = enable;
    }
}
