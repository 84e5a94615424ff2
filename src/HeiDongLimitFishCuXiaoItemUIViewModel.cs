/*
 * Drives one limited-fish promotion item. SetData and each closed reward page call RefreshBuyBtn,
 * which allows buying only while the stored purchase count is below LimitTimes. ClickBuyButton
 * checks the same limit, tries the first billing route and falls back to RMB. A matching success
 * leads to DoBuyCallBack, which records the purchase and shows the configured rewards with
 * BuySuceessCllback as the close callback.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(HeiDongLimitFishCuXiaoItemUIView))]
public class HeiDongLimitFishCuXiaoItemUIViewModel : HeiDongCuXiaoItemUIViewModelBase<HeiDongLimitCuXiaoConfig, HeiDongLimitFishCuXiaoItemUIView>
{
    public override void SetData(HeiDongLimitCuXiaoConfig data)
    {
        base.SetData(data);
        RefreshBuyBtn();
    }

    public void RefreshBuyBtn()
    {
        // Without a usable user id the count stays 99, so the item shows as bought out whenever
        // LimitTimes resolves to 99 or less.
        int curCount = 99;
        string onlyUserId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(onlyUserId) && !"-1".Equals(onlyUserId))
        {
            curCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetNormalCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(onlyUserId, ""));
        }
        int needCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        // Example: LimitTimes resolving to 1 with a stored count of 0 allows buying; after one
        // purchase the count is 1 and buying is blocked.
        mUIView.SetCanBuy(curCount < needCount);
    }

    protected override void ClickBuyButton()
    {
        int curCount = 99;
        string onlyUserId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(onlyUserId) && !"-1".Equals(onlyUserId))
        {
            curCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetNormalCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(onlyUserId, ""));
        }
        int needCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        // The limit is re-checked at click time before any billing call.
        if (curCount >= needCount)
        {
            return;
        }

        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
        {
            if (msg != mSaleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "HeiDongLimitFishCuXiaoItemUIViewModel", "ClickBuyButton");
            DoBuyCallBack(msg);
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) =>
            {
                LocDBFeeCharging Charging = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                // RMB success counts only when a fee record exists for PurchaseID and its
                // goodsCode equals the returned message.
                if (Charging == null || !Charging.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(_msg, "HeiDongLimitFishCuXiaoItemUIViewModel", "ClickBuyButton");
                DoBuyCallBack(_msg);
            }, BuyFailCallBack);

            // Logged as soon as the RMB request is started, before its callback runs.
            FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "HeiDongLimitFishCuXiaoItemUIViewModel", "ClickBuyButton");
        }
        );
    }

    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        RefreshBuyBtn();
    }

    /// <summary>
    /// activeName tags the counter update, the statistics call and the reward-page source.
    /// </summary>
    void DoBuyCallBack(string msg)
    {
        var activeName = "HeiDongLimitFishCuXiaoItemUIViewModel";
        dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, activeName, "ClickBuyButton", false);
        FlurryStatisticsGame.GaoChengGGetReward(msg, activeName, "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(activeName, "ClickBuyButton");
        // BuySuceessCllback runs after the reward page closes, so RefreshBuyBtn sees the count
        // just added.
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward
            , BuySuceessCllback, null, GetRewardWay.Normal);
    }
}
