/*
 * Holds the four event tab views: YuLan, GuaJi, Sale and DuiHuan. It binds caller-supplied click
 * actions to them, marks the chosen tab, and sets each tab's red dot separately.
 */
using System;
using UnityEngine;

public class WuSuoPuYeQianManager: MonoBehaviour
{
    [SerializeField]
    private YeQianUIView yuLanYeQian;

    [SerializeField]
    private YeQianUIView guaJiYeQian;

    [SerializeField]
    private YeQianUIView saleYeQian;

    [SerializeField]
    private YeQianUIView duiHuanYeQian;
    public void IniteYeQianManager(Action clickYuLanCB, Action clickGuaJiCB, Action clickSaleCB, Action clickDuHuanCB)
    {
        yuLanYeQian.SetClickCB(clickYuLanCB);
        guaJiYeQian.SetClickCB(clickGuaJiCB);
        saleYeQian.SetClickCB(clickSaleCB);
        duiHuanYeQian.SetClickCB(clickDuHuanCB);
    }

    /// <summary>
    /// Each tab compares itself with target, so only the matching tab is marked chosen; a value
    /// that matches none leaves all four unmarked.
    /// </summary>
    public void ChangeYeQian(WuSuoPuEventPageType target)
    {
        yuLanYeQian.SetYeQianOnChoose(target == WuSuoPuEventPageType.YuLan);
        guaJiYeQian.SetYeQianOnChoose(target == WuSuoPuEventPageType.GuaJi);
        duiHuanYeQian.SetYeQianOnChoose(target == WuSuoPuEventPageType.DuiHuan);
        saleYeQian.SetYeQianOnChoose(target == WuSuoPuEventPageType.Sale);
    }

    public void SetYuLanYeRedPoint(bool isShow)
    {
        yuLanYeQian.SetNeedShowRedPoint(isShow);
    }

    /// <summary>
    /// Despite its name, this drives the GuaJi tab's red dot.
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
    /// Triggers the GuaJi tab through ClickDo, so entering the event starts on that tab.
    /// </summary>
    public void InitEnterGuaJiPage()
    {
        guaJiYeQian.ClickDo();
    }
}
