/*
 * Hosts the exchange page made of several per-grade exchange lists. InitPage hides the page and
 * passes the exchange and shortage callbacks to every list. Refresh and reset are forwarded to
 * each list, and each hide is followed by Reset, with OnRest resetting every list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BrireRel;

/// <summary>
/// 大boss宝箱兑换页面
/// </summary>
public class HolidayBossDuiHuanPageUIView : ViewBase
{
}

/// <summary>
/// 大boss宝箱兑换页面
/// </summary>
[RequireComponent(typeof(HolidayBossDuiHuanPageUIView))]
public class HolidayBossDuiHuanPageUIViewModel : ViewModeBase<HolidayBossDuiHuanPageUIView>
{
    [SerializeField]
    private List<HolidayBossDuiHuanQuUIViewModel> DuiHuanQuList;

    //Manager
    private HolidayBossEventPageManager mManager;

    protected override void OnInite()
    {
    }
    protected override void OnRest()
    {
        for (int i = 0; i < DuiHuanQuList.Count; i++)
        {
            DuiHuanQuList[i].Reset();
        }
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Refresh cascades from page to list to item, where each item reads its owned amount from
        // the holiday boss service.
        for (int i = 0; i < DuiHuanQuList.Count; i++)
        {
            DuiHuanQuList[i].AutoRefreshData();
        }
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitPage(HolidayBossEventPageManager manager, Action OnDuiHuan, Action<string> OnZhaDanBuZu)
    {
        mManager = manager;
        mUIView.DoHide();
        for (int i = 0; i < DuiHuanQuList.Count; i++)
        {
            DuiHuanQuList[i].InitList(OnDuiHuan, OnZhaDanBuZu);
        }
    }

    protected override void OnAfterHideView()
    {
        base.OnAfterHideView();
        Reset();
    }
}
