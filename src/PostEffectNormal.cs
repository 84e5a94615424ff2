/*
 * Turns Colorful image effects on this camera on and off in response to notifications registered
 * in Call4Init. m_curIndex picks a camera effect: index 9 enables Grayscale, and 10 or 11 enable
 * HueFocus with different settings, each only when NeedShowLvJING is true. A second, type-based
 * path keeps the filter that was last turned on by LvJingType in CurLvJingTypeList and switches it
 * off before enabling the next. Both paths toggle the same Grayscale and HueFocus components, so
 * the later call decides their state. Short timed effects run as coroutines that switch a filter
 * on, wait a fixed time and switch it off.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using BrireRel;

/// <summary>
/// Unity adds a Camera when this component is added; Call4Init looks up the Colorful effects on the
/// same GameObject.
/// </summary>
[RequireComponent(typeof(Camera))]
public class PostEffectNormal : ViewBase
{
    #region Fields
    public Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }
    /// <summary>
    /// Re-read on every access, so a change to the setting applies the next time an effect is
    /// toggled; filters already on stay on.
    /// </summary>
    bool NeedShowLvJING { get { return GameGate.sharedInstance._OpenLvjing(); } }
    /// <summary>
    /// In this class it is only killed and set to null, by StopSeque.
    /// </summary>
    Sequence hotSeque;

    [SerializeField]
    private Colorful.HueSaturationValue m_HueSatur;
    [SerializeField]
    private Colorful.VintageFast m_VinFast;
    [SerializeField]
    private Colorful.ChromaticAberration m_peCAber;
    [SerializeField]
    private Colorful.Grayscale Grayscale;
    [SerializeField]
    private Colorful.HueFocus m_peHueFocus;
    [SerializeField]
    private Colorful.RadialBlur m_SpeedUpLvJing;

    [HideInInspector]
    public float hsv_hue = 0;
    [HideInInspector]
    public float hsv_sat = 0;
    [HideInInspector]
    public float hsv_val = 0;

    //耗时 杀死怪物时 画面效果暴怒（红色渐暗消失）
    private float m_timeDuaKillMon = 0.2f;
    //死亡时 雪花 画面效果
    private float m_timePlayerDie = 0.3f;

    private bool NeedLoopCamrera = false;

    private int cur_loop_time = 0;

    /// <summary>
    /// Fetched from the factory on every access, not cached.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    #endregion
    /// <summary>
    /// 当前镜头效果
    /// </summary>
    private int  m_curIndex = 0;//0表示没有镜头效果
    /// <summary>
    /// Created on the first non-None type; it holds at most one entry, because each change clears
    /// it before adding.
    /// </summary>
    private List<LvJingType> CurLvJingTypeList; 

    public override void Call4Init()
    {
        base.Call4Init();                                

        // References set in the Inspector take priority; GetComponent only fills slots left empty.
        if (!m_peHueFocus)
        {
            m_peHueFocus = GetComponent<Colorful.HueFocus>();
        }
        if (!m_peCAber)
        {
            m_peCAber = GetComponent<Colorful.ChromaticAberration>();
        }

        if (!Grayscale)
        {
            Grayscale = GetComponent<Colorful.Grayscale>();
        }

        if (!m_VinFast)
        {
            m_VinFast = GetComponent<Colorful.VintageFast>();
            // Only a VintageFast found by GetComponent is switched off here, and only when the
            // setting is off; one assigned in the Inspector keeps its enabled state.
            if (!NeedShowLvJING)
            {
                ShowVintageFast(NeedShowLvJING);
            }
        }

        if (!m_HueSatur)
        {
            m_HueSatur = GetComponent<Colorful.HueSaturationValue>();
        }
        // Puts the filters into a known off state before any notification can arrive.
        ShowRadialBlur(false);

        ShowmPixelate(false);
        ShowmGaussianBlur(false);
        ShowmAnalogTV(false);
        ShowmNegative(false);
        CloseLoopCamEffect();

        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_CAMERA_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_CAMERA_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_PostEffectNomal);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Hit_Monster);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_EndSettlementEffect);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Enable_CAber_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Stop_SpeedupEffect);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_SpeedupEffect);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_PlayerDieEffect);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.NotifyChangePostEffectByLvJingType);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_CloseLoopCamEffect);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.NotifShowVintageFast);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.NotifHideVintageFast);
    }
    /// <summary>
    /// 显示镜头呼吸效果
    /// </summary>
    void JinxCameraShow()
    {
        // Both helpers check m_curIndex themselves, so at most one of the two filters ends up on
        // and the other is switched off.
        EnableHueFoucs(true);
        EnableGrayscales(true);

        SetLoopCamEffect(NeedLoopCamrera);

        
    }
    /// <summary>
    /// 隐藏镜头呼吸效果
    /// </summary>
    void JinxCameraHide()
    {
        // Only indexes 9 to 11 turn these filters on, so for other indexes nothing needs switching
        // off.
        if (m_curIndex == 10 || m_curIndex == 11 || m_curIndex == 9)
        {
            EnableHueFoucs(false);
            EnableGrayscales(false);
        } 
    }
    /// <summary>
    /// 镜头效果改变
    /// </summary>
    /// <param name="notifyData"></param>
    void NotifyChangePostEffectNomal(Notification notifyData)
    {
        // The unboxing cast requires the stored value to be exactly an int; any other value
        // throws.
        int index = (int)notifyData.data["index"];

        //新一轮开启,如果上一轮有循环镜头效果，要清除掉
        if (m_curIndex >= 11 && NeedLoopCamrera == false)
        {
            NeedLoopCamrera = false;
        }

        m_curIndex = index;
        // For example, index 10 turns hue focus on with Hue 186, Range 48 and Boost 0.7, and turns
        // grayscale off.
        ExcuteCurrPostEffect();
    }

    /// <summary>
    /// 收费点之前 镜头效果
    /// </summary>
    void Notify_Stop_SpeedupEffect()
    {
        ShowRadialBlur(false);
    }
    /// <summary>
    /// 收费点之后 镜头效果
    /// </summary>
    void Notify_SpeedupEffect()
    {
        ShowRadialBlur(true);
    }

    void ExcuteCurrPostEffect()
    {
        StopSeque();
        SetLoopCamEffect(NeedLoopCamrera);
        EnableHueFoucs(true);
        EnableGrayscales(true);
    }

    void EnableHueFoucs(bool isEnable)
    {
        // For example, index 11 with isEnable true gives Hue 0, Range 10 and Boost 1; these values
        // are written whenever the index matches, even when NeedShowLvJING keeps the component
        // disabled.
        bool enableHuefonous = isEnable && (m_curIndex == 10 || m_curIndex == 11);
        ShowHueFocus(enableHuefonous && NeedShowLvJING);
        if (enableHuefonous)
        {
            // Not null-checked, unlike ShowHueFocus, so m_peHueFocus must exist whenever
            // m_curIndex is 10 or 11.
            m_peHueFocus.Hue = m_curIndex == 10 ? 186 : 0;
            m_peHueFocus.Range = m_curIndex == 10 ? 48 : 10;
            m_peHueFocus.Boost = m_curIndex == 10 ? 0.7f : 1;
            m_peHueFocus.Amount = m_curIndex == 10 ? 1 : 1;
        }
    }
    void EnableGrayscales(bool isEnable)
    {
        // Only index 9 uses grayscale.
        bool enable = isEnable && (m_curIndex == 9);
        ShowGrayscale(enable && NeedShowLvJING);
    }
    /// <summary>
    /// enable镜头效果
    /// </summary>
    /// <param name="isEnable"></param>
    void EnableCon3(bool isEnable)
    {
        ShowConvolution3(isEnable && NeedShowLvJING);
    }

    /// <summary>
    /// 设置镜头循环呼吸效果效果
    /// </summary>
    /// <param name="isActive"></param>
    void SetLoopCamEffect(bool isActive)
    {
    }
    /// <summary>
    /// 关闭 循环镜头效果
    /// </summary>
    void CloseLoopCamEffect()
    {
    }
    #region 死亡之前3秒 镜头效果
    /// <summary>
    /// 死亡之前3秒 镜头效果
    /// </summary>
    IEnumerator delayShow12LevelLoopVO()
    {
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(2);
        mAudioService.PlayYuYin("c000_VO_hualao", 1f);
    }

    #endregion

    /// <summary>
    /// 结束镜头效果
    /// </summary>
    void StopSeque()
    {
        if (hotSeque != null)
        {
            hotSeque.Kill();
            hotSeque = null;
        }
    }
    #region 怪物死亡瞬间 画面效果暴怒（红色渐暗消失）
    /// <summary>
    /// 怪物死亡瞬间 画面效果暴怒（红色渐暗消失）
    /// </summary>
    /// <param name="notifyData"></param>
    void NotifyHitMonster(Notification notifyData)
    {
        // Stopping by name before starting restarts the timer, so an earlier run cannot switch the
        // effect off partway through a later one.
        StopCoroutine("CorouEftKillMonster");
        StartCoroutine("CorouEftKillMonster");
    }
    /// <summary>
    /// 怪物死亡瞬间 画面效果暴怒（红色渐暗消失）
    /// </summary>
    IEnumerator CorouEftKillMonster()
    {
        ShowCAber(true);
        yield return new WaitForSeconds(m_timeDuaKillMon);
        ShowCAber(false);
    }
    /// <summary>
    /// 怪物死亡瞬间 画面效果暴怒（红色渐暗消失）
    /// </summary>
    void EnableCAberHIDE()
    {
        // Does not stop a running CorouEftKillMonster, which will still set aberration off again
        // when its wait ends.
        ShowCAber(false);
    }
    #endregion
    #region 死亡 雪花 画面效果
    /// <summary>
    /// 游戏结束时 镜头清零
    /// </summary>
    void NotifyEndSettlementEffect()
    {
        // Index 0 matches none of 9, 10 or 11, so the call below switches hue focus and grayscale
        // off.
        m_curIndex = 0;
        NeedLoopCamrera = false;
        ExcuteCurrPostEffect();
    }

    void Notify_PlayerDieEffect(Notification notifyData)
    {
        // Same restart pattern as NotifyHitMonster, so repeated deaths restart the 0.3 second
        // timer.
        StopCoroutine("CorouEftPlayerDie");
        StartCoroutine("CorouEftPlayerDie");
    }
    /// <summary>
    /// 死亡 雪花 画面效果
    /// </summary>
    /// <returns></returns>
    IEnumerator CorouEftPlayerDie()
    {
        // EnableCon3 applies the NeedShowLvJING setting, unlike the type-based path.
        EnableCon3(true);
        yield return new WaitForSeconds(m_timePlayerDie);
        EnableCon3(false);
    }

    #endregion

    void NotifyCloseAllPostEffect()
    {
        if (CurLvJingTypeList != null)
        {
            for(int i = 0; i < CurLvJingTypeList.Count; i++)
            {
                ShowLvJingByType(false, CurLvJingTypeList[i]);
            }
            CurLvJingTypeList.Clear();
        }
    }

    void NotifyChangePostEffectByLvJingType(Notification notifyData)
    {
        // Enum.Parse is case-sensitive and throws for a name that LvJingType does not define; for
        // example, "Grayscale" yields LvJingType.Grayscale.
        LvJingType LvJingType = (LvJingType)System.Enum.Parse(typeof(LvJingType), notifyData.data["type"].ToString());
        //先清除掉之前的所有镜头效果
        if (CurLvJingTypeList != null)
        {
            // Each tracked filter is disabled before the list is cleared, so no filter stays on
            // without being tracked.
            for (int i = 0; i < CurLvJingTypeList.Count; i++)
            {
                ShowLvJingByType(false, CurLvJingTypeList[i]);
            }
            CurLvJingTypeList.Clear();
        }

        // Does not check NeedShowLvJING, so a filter chosen by type is shown even when the setting
        // is off.
        ShowLvJingByType(true, LvJingType);

        // None is not recorded, and it matches no case in ShowLvJingByType, so it only clears the
        // previous filter.
        if(LvJingType != LvJingType.None)
        {
            if(CurLvJingTypeList == null)
            {
                CurLvJingTypeList = new List<LvJingType>();
            }
            CurLvJingTypeList.Add(LvJingType);
        }
    }

    private void ShowLvJingByType(bool isNeedShow, LvJingType LvJingType)
    {
        // Types without a case are ignored.
        switch (LvJingType)
        {
            case LvJingType.HueSatur:
                ShowHueSatur(isNeedShow);
                break;
            case LvJingType.BleachBypass:
                ShowBleBypss(isNeedShow);
                break;
            case LvJingType.VintageFast:
                ShowVintageFast(isNeedShow);
                break;
            case LvJingType.Grayscale:
                ShowGrayscale(isNeedShow);
                break;
            case LvJingType.HueFocus:
                ShowHueFocus(isNeedShow);
                break;
            case LvJingType.RadialBlur:
                ShowRadialBlur(isNeedShow);
                break;
            case LvJingType.Pixelate:
                ShowmPixelate(isNeedShow);
                break;
            case LvJingType.GaussianBlur:
                ShowmGaussianBlur(isNeedShow);
                break;
            case LvJingType.AnalogTV:
                ShowmAnalogTV(isNeedShow);
                break;
            case LvJingType.Negative:
                ShowmNegative(isNeedShow);
                break;
        }
    }

    private void ShowHueSatur(bool isNeedShow)
    {
        // The setters are null-checked, so a missing component is skipped without error.
        if (m_HueSatur != null)
        {
            m_HueSatur.enabled = isNeedShow;
        }
    }
    private void ShowHueFocus(bool isNeedShow)
    {
        if(m_peHueFocus != null)
        {
            m_peHueFocus.enabled = isNeedShow;
        }
    }
    private void ShowCAber(bool isNeedShow)
    {
        if(m_peCAber != null)
        {
            m_peCAber.enabled = isNeedShow;
        }
    }
    private void ShowConvolution3(bool isNeedShow)
    {
    }
    private void ShowGrayscale(bool isNeedShow)
    {
        if (Grayscale != null)
        {
            Grayscale.enabled = isNeedShow;
        }
    }
    void NotifShowVintageFast()
    {
        ShowVintageFast(true);
    }

    void NotifHideVintageFast()
    {
        ShowVintageFast(false);
    }

    private void ShowVintageFast(bool isNeedShow)
    {
        
        if (m_VinFast != null)
        {
            m_VinFast.enabled = isNeedShow;
        }
    }
    private void ShowBleBypss(bool isNeedShow)
    {

    }
    private void ShowRadialBlur(bool isNeedShow)
    {
    }
    private void ShowmPixelate(bool isNeedShow)
    {

    }
    private void ShowmAnalogTV(bool isNeedShow)
    {

    }
    private void ShowmNegative(bool isNeedShow)
    {

    }
    private void ShowmGaussianBlur(bool isNeedShow)
    {

    }
}
