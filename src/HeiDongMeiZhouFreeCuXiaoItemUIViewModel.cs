/*
 * Handles a sale item that is claimed without payment. The same purchase-count check as the paid
 * items decides whether it can be claimed. Claiming clears the sale red point, records the claim
 * and shows the NormalReward page. SetData also links the view's red point to the data manager's
 * event and unsubscribes when HeiDongEventManager's destroy event fires.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[RequireComponent(typeof(HeiDongMeiZhouFreeCuXiaoItemUIView))]
public class HeiDongMeiZhouFreeCuXiaoItemUIViewModel : HeiDongCuXiaoItemUIViewModelBase<HeiDongLimitCuXiaoConfig, HeiDongMeiZhouFreeCuXiaoItemUIView>
{
    /// <summary>
    /// Shared by every live instance of this class, so one claim refreshes all of them.
    /// </summary>
    static List<HeiDongMeiZhouFreeCuXiaoItemUIViewModel> list = new List<HeiDongMeiZhouFreeCuXiaoItemUIViewModel>();

    protected override void OnInite()
    {
        base.OnInite();
        list.Add(this);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        list.Remove(this);
    }
    public override void SetData(HeiDongLimitCuXiaoConfig data)
    {
        base.SetData(data);
        // Subscribes mUIView.ShowGobjRedPoint; the matching unsubscribe is OnDestroyEvent,
        // registered on the next line.
        HeiDongDataManager.RegisterHeiDongSaleRedPointEvent(mUIView.ShowGobjRedPoint, -1, true);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
        RefreshBuyBtn();
    }

    void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterHeiDongSaleRedPointEvent(mUIView.ShowGobjRedPoint);
    }

    void RefreshBuyBtn()
    {
        // Defaults to 99, so a missing or "-1" user ID reads as having reached any limit up to 99.
        int usedCount = 99;
        string userID = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(userID) && !"-1".Equals(userID))
        {
            usedCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiZhouCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(userID, ""));
        }
        int limitTime = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        if (usedCount >= limitTime)
        {
            mUIView.SetCanBuy(false);
            // Despite its name, this holds the next-Monday value; the countdown ends one second
            // after it and then re-runs this check.
            string nowMonthDateTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(DayOfWeek.Monday);
            mUIView.SetDaoJiShi(new DateTime(FaLaoHuHang.JieFaLaoChang(nowMonthDateTime)).AddSeconds(1d), RefreshBuyBtn);
        }
        else
        {
            mUIView.SetCanBuy(true);
        }
    }
    protected override void ClickBuyButton()
    {
        int usedCount = 99;
        string userID = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(userID) && !"-1".Equals(userID))
        {
            usedCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiZhouCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(userID, ""));
        }
        int limitTime = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        if (usedCount < limitTime)
        {
            // The red point is cleared and the claim count raised before the reward page opens, so
            // the refresh run by BuySuceessCllback sees the updated count.
            dataManager.SetHeiDongSaleRedPoint(false);
            dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, nameof(HeiDongMeiZhouFreeCuXiaoItemUIViewModel), nameof(ClickBuyButton));
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(nameof(HeiDongMeiZhouFreeCuXiaoItemUIViewModel), nameof(ClickBuyButton));
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback);
        }
    }

    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].RefreshBuyBtn();
        }
    }
}
