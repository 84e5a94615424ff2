/*
 * Handles one exchangeable resource (property) within a grade: it shows how much is owned and how
 * much is chosen, and spends the chosen amount on exchange. The selection is kept in
 * curChooseCount as a string made with JiaFaLao and read back as an int with JieFaLaoZheng. It is
 * counted in units of 50 of the owned resource. Add and reduce clicks adjust the units and notify
 * the parent list, which totals them.
 */
using UnityEngine;
using System;
using BrireRel;

/// <summary>
/// 大boss宝箱品质兑换项
/// </summary>
public class HolidayBossDuiHuanUIView : ViewBase
{
    [SerializeField]
    private UILabel LabItemCount;
    [SerializeField]
    private UILabel LabChooseCount;
    public void SetLabItemCount(int count)
    {
        UIViewEx.SetTextEx(LabItemCount, count);
    }
    public void SetLabChooseCount(int count)
    {
        UIViewEx.SetTextEx(LabChooseCount, count);
    }
}
/// <summary>
/// 大boss宝箱品质兑换项
/// </summary>
[RequireComponent(typeof(HolidayBossDuiHuanUIView))]
public class HolidayBossDuiHuanUIViewModel : ViewModeBase<HolidayBossDuiHuanUIView>
{
    [SerializeField]
    private BossProperty property;
    [HideInInspector]
    public string curChooseCount=0.JiaFaLao();
    //Manager
    private BindableProperty<int> itemOwnCount = new BindableProperty<int>(true, 0);
    private BindableProperty<int> itemChooseCount = new BindableProperty<int>(true, 0);
    private Action OnChangeChooseCount;
    private Action<string> OnZhaDanBuZu;
    //Service
    public HolidayBossServiceManager mDataService => JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();
    private ZhaDanLevel pinJie = ZhaDanLevel.C;
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // The owned amount is read from the service on every refresh, using the grade set in
        // InitItem.
        itemOwnCount.Value = mDataService.NaT(pinJie, property).JieFaLaoZheng();
    }
    protected override void OnInite()
    {
        itemOwnCount.AddEvent(mUIView.SetLabItemCount);
        itemChooseCount.AddEvent(mUIView.SetLabChooseCount);
    }
    protected override void OnRest()
    {
        itemChooseCount.Value = 0;
        // The string form is cleared too, so the parent's totals read zero.
        curChooseCount = 0.JiaFaLao();
    }

    /// <summary>
    /// 初始化item数据
    /// </summary>
    public void InitItem(ZhaDanLevel pinJie, Action OnChangeChooseCount, Action<string> OnZhaDanBuZu)
    {
        this.pinJie = pinJie;
        this.OnChangeChooseCount = OnChangeChooseCount;
        this.OnZhaDanBuZu = OnZhaDanBuZu;
    }

    /// <summary>
    /// 点击增加
    /// </summary>
    private void ClickAdd()
    {
        int currentCount = curChooseCount.JieFaLaoZheng()+1;
        // A unit is allowed only while units × 50 stays within the owned amount: owning 120 allows
        // 2 units (100), and a third unit (150) shows the shortage text instead.
        if (currentCount * 50 > mDataService.NaT(pinJie, property).JieFaLaoZheng())
        {
            OnZhaDanBuZu?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayBoss_ChangeBuZuTips"));
            return;
        }
        curChooseCount = currentCount.JiaFaLao();
        itemChooseCount.Value = currentCount * 50;
        OnChangeChooseCount?.Invoke();
    }
    /// <summary>
    /// 点击减少
    /// </summary>
    private void ClickReduce()
    {
        int currentCount = curChooseCount.JieFaLaoZheng() - 1;
        // Stops at zero units, so the selection never goes negative.
        if (currentCount < 0)
        {
            return;
        }
        curChooseCount =currentCount.JiaFaLao();
        itemChooseCount.Value = currentCount * 50;
        OnChangeChooseCount?.Invoke();
    }

    /// <summary>
    /// 点击兑换
    /// </summary>
    public void OnDuiHuanCG()
    {
        int count = curChooseCount.JieFaLaoZheng();
        if (count <= 0)
        {
            return;
        }
        // Deducts units × 50 by passing a negative amount (for example, 2 units subtract 100),
        // then clears the selection and rereads the owned amount.
        mDataService.ZengT(pinJie, property, (-count*50).JiaFaLao(), nameof(HolidayBossDuiHuanUIViewModel), nameof(OnDuiHuanCG));
        itemChooseCount.Value = 0;
        curChooseCount = 0.JiaFaLao();
        itemOwnCount.Value = mDataService.NaT(pinJie, property).JieFaLaoZheng();
    }
}
