/*
 * Groups the exchange items of one grade (pinJie) and turns their selections into one total. Each
 * item reports selection changes through OnChangeChooseCount, which sums the chosen units and
 * shows 40 per unit. ClickDuiHuan takes the chosen units from every item, deducts them item by
 * item, then credits the summed amount to BossProperty.Xuan of the same grade.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BrireRel;

/// <summary>
/// 大boss宝箱品质兑换列表
/// </summary>
public class HolidayBossDuiHuanQuUIView : ViewBase
{
    [SerializeField]
    private UILabel LabItemCount;
    public void SetLabItemCount(int count)
    {
        UIViewEx.SetTextEx(LabItemCount, count);
    }
}
/// <summary>
/// 大boss宝箱品质兑换列表
/// </summary>
[RequireComponent(typeof(HolidayBossDuiHuanQuUIView))]
public class HolidayBossDuiHuanQuUIViewModel : ViewModeBase<HolidayBossDuiHuanQuUIView>
{
    [SerializeField]
    private ZhaDanLevel pinJie;
    [SerializeField]
    private List<HolidayBossDuiHuanUIViewModel> ItemList;

    //Manager
    private System.Action OnDuiHuan;
    private BindableProperty<int> itemOwnCount = new BindableProperty<int>(true, 0);
    //Service
    public HolidayBossServiceManager mDataService => JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();

    protected override void OnInite()
    {
        itemOwnCount.AddEvent(mUIView.SetLabItemCount);
    }
    protected override void OnRest()
    {
        itemOwnCount.Value = 0;
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].Reset();
        }
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].AutoRefreshData();
        }
    }

    /// <summary>
    /// 初始化兌換列表
    /// </summary>
    public void InitList(Action OnDuiHuan,Action<string> OnZhaDanBuZu)
    {
        this.OnDuiHuan = OnDuiHuan;
        for (int i = 0; i < ItemList.Count; i++)
        {
            // Every item receives this list's grade, overriding the item's default grade.
            ItemList[i].InitItem(pinJie, OnChangeChooseCount,OnZhaDanBuZu);
        }
    }
    /// <summary>
    /// 改變當前選择個數
    /// </summary>
    private void OnChangeChooseCount()
    {
        int count = 0;
        for (int i = 0; i < ItemList.Count; i++)
        {
            count += ItemList[i].curChooseCount.JieFaLaoZheng();
        }
        // For example, 2 units on one item and 1 on another show 3 × 40 = 120.
        itemOwnCount.Value = count * 40;
    }
    /// <summary>
    /// 点击兑换
    /// </summary>
    private void ClickDuiHuan()
    {
        int count = 0;
        for (int i = 0; i < ItemList.Count; i++)
        {
            // The units are read before OnDuiHuanCG clears that item's selection, so this order is
            // required.
            count += ItemList[i].curChooseCount.JieFaLaoZheng();
            ItemList[i].OnDuiHuanCG();
        }
        if (count > 0)
        {
            // The credit is skipped when nothing was chosen; the shown total and the page callback
            // only run after a credit.
            mDataService.ZengT(pinJie, BossProperty.Xuan, (count * 40).JiaFaLao(), nameof(HolidayBossDuiHuanQuUIViewModel), nameof(ClickDuiHuan));
            itemOwnCount.Value = 0;
            OnDuiHuan?.Invoke();
        }
    }
}
