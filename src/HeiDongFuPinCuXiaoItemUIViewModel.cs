/*
 * Drives a weekly limited promotion item. SetData shows the list prices from the billing service,
 * then RefreshBuyBtn compares the weekly purchase count with LimitTimes. At the limit, the buy
 * button is hidden and a countdown runs toward a time from the server time service; when it ends
 * it calls RefreshBuyBtn again. ClickBuyButton repeats the limit check, tries the first billing
 * route and falls back to RMB. Either success records the purchase and opens the reward page,
 * which calls RefreshBuyBtn when closed.
 */
using DG.Tweening;
using System;
using UnityEngine;

[RequireComponent(typeof(HeiDongFuPinCuXiaoItemUIView))]
public class HeiDongFuPinCuXiaoItemUIViewModel : HuoDongSaleWithRMBUIViewModel<HeiDongLimitCuXiaoConfig, HeiDongFuPinCuXiaoItemUIView>
{
    HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }

    JinxUserInfoService userInfoService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); }
    }

    public override void SetData(HeiDongLimitCuXiaoConfig saleData)
    {
        base.SetData(saleData);
        mUIView.SetLabHuoBiCount(saleData.HuoBiCount);
        mUIView.SetDianQuanYuanJia(JinxBillingService.SharedJinxBillingService.
            GetLocalizedYuanjiaPriceString(saleData.PurchaseID, "", 0.50f));
        mUIView.ShowGobjDianQuanYuanJia(true);

        mUIView.SetZhiGouYuanJia(JinxBillingService.SharedJinxBillingService.
            GetLocalizedYuanjiaRMBPriceString(saleData.PurchaseID, "", 0.50f));
        mUIView.ShowGobjZhiGouYuanJia(true);

        mUIView.SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.
            GetLocalizedDouZuanYuanJiaPriceString(saleData.PurchaseID, "", 0.50f));
        mUIView.ShowGobjDouZuanYuanJia(true);
        RefreshBuyBtn();
    }

    void RefreshBuyBtn()
    {
        // 99 is kept without a usable user id, so the item shows as bought out whenever LimitTimes
        // resolves to 99 or less.
        int curCount = 99;
        string onlyUserId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(onlyUserId) && !"-1".Equals(onlyUserId))
        {
            // The count comes from GetMeiZhouCuXiaoGouMaiCiShu, not the normal counter the other
            // items read.
            curCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiZhouCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(onlyUserId, ""));
        }
        int needCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);

        if (curCount >= needCount)
        {
            mUIView.ShowGobjBuyBtn(false);
            var nowWeekNextDayTime = JinxServerTimeServiceImpl.
                SharedJinxServerTimeService.GetNextDayOfWeekDateTime(DayOfWeek.Monday, 0);
            // The value from GetNextDayOfWeekDateTime goes through JieFaLaoChang and is used as
            // DateTime ticks. The extra second makes the refresh run just after that moment rather
            // than exactly at it.
            mUIView.SetDaoJiShi(new DateTime(FaLaoHuHang.JieFaLaoChang(nowWeekNextDayTime)).AddSeconds(1), RefreshBuyBtn);
        }
        else
        {
            mUIView.ShowGobjBuyBtn(true);
        }
    }

    void ClickBuyButton()
    {
        int curCount = 99;
        string onlyUserId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(onlyUserId) && !"-1".Equals(onlyUserId))
        {
            curCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiZhouCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(onlyUserId, ""));
        }
        int needCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);

        // The limit is checked again at click time, so a button still shown from an earlier
        // refresh cannot buy past LimitTimes.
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
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "HeiDongFuPinCuXiaoItemUIViewModel", "ClickBuyButton");
            DoBuyCallBack();
        }, (dianQuanMsg) =>
        {
            // This RMB call passes null as its last callback argument.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (msg) =>
            {
                LocDBFeeCharging Charging = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                if (Charging == null || !Charging.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(msg, "HeiDongFuPinCuXiaoItemUIViewModel", "ClickBuyButton");
                DoBuyCallBack();
            }, null);
        }
        );
    }

    /// <summary>
    /// Records the purchase, then shows the configured rewards with no doubling. RefreshBuyBtn runs
    /// when the reward page closes, so the new count is compared with LimitTimes.
    /// </summary>
    void DoBuyCallBack() {
        dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, "HeiDongFuPinCuXiaoItemUIViewModel", "ClickBuyButton", false);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("HeiDongFuPinCuXiaoItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward
                , RefreshBuyBtn, null, GetRewardWay.Normal);
    }
}
