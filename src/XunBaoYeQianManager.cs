/*
 * Binds caller-supplied click callbacks to four serialized YeQianUIView fields, then sets their
 * chosen state and red points on request. The fields start null and must be assigned in the
 * Inspector before any method runs.
 */
using System;
using UnityEngine;

public class XunBaoYeQianManager : MonoBehaviour
{
    [SerializeField] private YeQianUIView yuLanYeQian = null;

    [SerializeField] private YeQianUIView guaJiYeQian = null;

    [SerializeField] private YeQianUIView saleYeQian = null;

    [SerializeField] private YeQianUIView duiHuanYeQian = null;

    /// <summary>
    /// Callbacks are bound by position: the third goes to saleYeQian and the fourth to
    /// duiHuanYeQian.
    /// </summary>
    public void IniteYeQianManager(Action clickYuLanCB, Action clickGuaJiCB, Action clickSaleCB, Action clickDuHuanCB)
    {
        yuLanYeQian.SetClickCB(clickYuLanCB);
        guaJiYeQian.SetClickCB(clickGuaJiCB);
        saleYeQian.SetClickCB(clickSaleCB);
        duiHuanYeQian.SetClickCB(clickDuHuanCB);
    }

    /// <summary>
    /// Exactly one matching view gets true and the rest get false; for example, target Sale chooses
    /// only saleYeQian.
    /// </summary>
    public void ChangeYeQian(XunBaoEventPageType target)
    {
        yuLanYeQian.SetYeQianOnChoose(target == XunBaoEventPageType.YuLan);
        guaJiYeQian.SetYeQianOnChoose(target == XunBaoEventPageType.GuaJi);
        duiHuanYeQian.SetYeQianOnChoose(target == XunBaoEventPageType.DuiHuan);
        saleYeQian.SetYeQianOnChoose(target == XunBaoEventPageType.Sale);
    }

    public void SetYuLanYeRedPoint(bool isShow)
    {
        yuLanYeQian.SetNeedShowRedPoint(isShow);
    }

    /// <summary>
    /// Acts on guaJiYeQian.
    /// </summary>
    public void SetBossYeQianRedPoint(bool isShow)
    {
        guaJiYeQian.SetNeedShowRedPoint(isShow);
    }

    public void SetDuiHuanQianRedPoint(bool isShow)
    {
        duiHuanYeQian.SetNeedShowRedPoint(isShow);
    }

    public void SetSaleQianRedPoint(bool isShow)
    {
        saleYeQian.SetNeedShowRedPoint(isShow);
    }

    /// <summary>
    /// Uses guaJiYeQian.ClickDo instead of ChangeYeQian, so that view's click handling runs here.
    /// </summary>
    public void InitEnterGuaJiPage()
    {
        guaJiYeQian.ClickDo();
    }
}
