/*
 * Shows one daily paid sale item and allows purchases only while the day's purchase count is below
 * mSaleData.DailyBuyTimes. A click first tries YouDianDonxi; its failure callback falls back to
 * YouDianDonXiRMB. Each success callback checks the returned id against this item before
 * DoBuyEvent records the purchase and shows rewards. Closing the reward page calls
 * BuySuceessCllback, which re-reads the count and updates the button.
 */
using UnityEngine;

[RequireComponent(typeof(WuSuoPuDailySaleItemUIView))]
public class WuSuoPuDailySaleItemUIViewModel : WuSuoPuSaleItemUIViewModelBase<WuSuoPuCuXiaoDailySaleConfig, WuSuoPuDailySaleItemUIView>
{
    public override void SetData(WuSuoPuCuXiaoDailySaleConfig data)
    {
        base.SetData(data);
        mUIView.SetLabHuoBiCount2(data.HuoBiCount2);
        RefreshBuyBtn();
    }

    private void RefreshBuyBtn()
    {
        int dailyBuyTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.DailyBuyTimes);
        // For example, with DailyBuyTimes 1 and one purchase today, 1 >= 1 disables buying. The
        // countdown to the next date then runs RefreshBuyBtn again.
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailySaleBuyTimes(true)) >= dailyBuyTimes)
        {
            mUIView.SetCanBuy(false);
            mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshBuyBtn);
        }
        else
        {
            mUIView.SetCanBuy(true);
        }
    }

    protected override void ClickBuyButton()
    {
        int dailyBuyTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.DailyBuyTimes);
        // The limit is checked again at click time; reaching it returns silently, with no popup.
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailySaleBuyTimes(false)) >= dailyBuyTimes)
            return;
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID,
            msg =>
            {
                // The reply must equal this item's PurchaseID. A mismatch is passed to
                // ShowYouCHEATme and no reward is given.
                if (msg != mSaleData.PurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "WuSuoPuDailySaleItemUIViewModel", "ClickBuyButton");
                DoBuyEvent();
            },
            msg =>
            {
                // This second lambda is the failure path of YouDianDonxi.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID,
                    _msg =>
                    {
                        LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                        // A missing fee entry or a goodsCode that differs from the reply blocks
                        // the reward.
                        if (fee == null || !fee.goodsCode.Equals(_msg))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                            return;
                        }
                        FlurryStatisticsGame.GaoChengGGetReward(_msg, "WuSuoPuDailySaleItemUIViewModel", "ClickBuyButton");
                        DoBuyEvent();
                    },
                    BuyFailCallBack);
                // Logged as soon as the second request starts, before its result arrives.
                FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "WuSuoPuDailySaleItemUIViewModel", "ClickBuyButton");
            });
    }

    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        // This runs after the base handling, so the count is re-read once AddGouMaiCiShu has
        // recorded the purchase.
        RefreshBuyBtn();
    }

    private void DoBuyEvent()
    {
        dataManager.AddGouMaiCiShu(mSaleData.SaleID, "WuSuoPuDailySaleItemUIViewModel", "ClickBuyButton", false);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("WuSuoPuDailySaleItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback, null, GetRewardWay.Normal);
    }
}
