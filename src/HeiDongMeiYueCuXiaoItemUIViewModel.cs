/*
 * Runs one paid sale item. It compares the signed-in user's purchase count for the sale with its
 * configured limit and enables the buy button, or disables it and starts a countdown to the time
 * from GetNextMonthDate(1). A click checks the limit again, goes through JinxBillingService,
 * verifies the returned ID, then records the purchase and shows the reward page. A purchase
 * refreshes every live instance together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(HeiDongLimitCuXiaoItemUIView))]
public class HeiDongMeiYueCuXiaoItemUIViewModel : HeiDongCuXiaoItemUIViewModelBase<HeiDongLimitCuXiaoConfig, HeiDongLimitCuXiaoItemUIView>
{
    /// <summary>
    /// Static, so it is shared by all instances of this class. Entries are added in OnInite and
    /// removed in OnDestroy, which keeps the refresh loop off destroyed items.
    /// </summary>
    static List<HeiDongMeiYueCuXiaoItemUIViewModel> list = new List<HeiDongMeiYueCuXiaoItemUIViewModel>();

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
        RefreshBuyBtn();
    }

    void RefreshBuyBtn()
    {
        // Starts at 99, so with no user ID or the ID "-1" any limit of 99 or less counts as used
        // up; a limit of 3, for example, leaves the button disabled.
        int usedCount = 99;
        string userID = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(userID) && !"-1".Equals(userID))
        {
            // The stored value goes through FaLaoHuHang.JieFaLaoZi, and every occurrence of the
            // user ID is removed before parsing; user "57" with text "574" leaves "4", a count of
            // 4.
            usedCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiYueCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(userID, ""));
        }
        int limitTime = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        if (usedCount >= limitTime)
        {
            mUIView.SetCanBuy(false);
            string nowMonthDateTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextMonthDate(1);
            // The target is the converted ticks plus one second. Expiry calls RefreshBuyBtn again,
            // so the button state is read afresh once the period has passed.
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
            usedCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiYueCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(userID, ""));
        }
        int limitTime = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        if (usedCount < limitTime)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
            {
                // The returned ID must equal PurchaseID. On a mismatch nothing is granted and both
                // IDs go to ShowYouCHEATme.
                if (msg != mSaleData.PurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                }
                else
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, nameof(HeiDongMeiYueCuXiaoItemUIViewModel), nameof(ClickBuyButton));
                    GiveBuyReward(msg);
                }
            }, (msg) =>
            {
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID,
                (_msg) =>
                {
                    LocDBFeeCharging itemInDB = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                    // This path grants the reward only when a LocDBFeeCharging record exists for
                    // the purchase and its goodsCode equals the returned value.
                    if (itemInDB == null || !itemInDB.goodsCode.Equals(_msg))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                        return;
                    }
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(HeiDongMeiYueCuXiaoItemUIViewModel), nameof(ClickBuyButton));
                    GiveBuyReward(_msg);
                }, BuyFailCallBack);
                FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, nameof(HeiDongMeiYueCuXiaoItemUIViewModel), nameof(ClickBuyButton));
            });
        }
    }
    void GiveBuyReward(string msg)
    {
        string className = GetType().Name;
        // The count is recorded before the reward page opens, so the refresh run from
        // BuySuceessCllback already sees the new total.
        dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, className, nameof(ClickBuyButton));
        FlurryStatisticsGame.GaoChengGGetReward(msg, className, nameof(ClickBuyButton));
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(className, nameof(ClickBuyButton));
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback);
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
