/*
 * Runs the weekly real-money sale item. The buy button is enabled once the stored next-allowed
 * date for this sale ID has passed. The countdown runs to the next Saturday and re-checks when it
 * ends. A purchase goes through the billing service. Only when the callback echoes the same
 * product ID are the coin and box rewards shown, tracked, and recorded, including the last-buy
 * date that locks the item again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class JinxBlindBoxShopLimitSaleItemUIViewModel : JinxBlindBoxShopNewSaleItemUIViewModel<JinxBlindBoxShopLimitSaleItemUIView, BlindBoxLimitSaleData>
{
    public override void SetSaleData(BlindBoxLimitSaleData saleData, Action callBack, Action backBtnCallBack)
    {
        base.SetSaleData(saleData, callBack, backBtnCallBack);
        // Runs after the base setup, which only fills the coin and price labels.
        mUIView.SetLabBoxRewardCount(FaLaoHuHang.JieFaLaoZheng(saleData.BoxRewardCount));
        RefreshBuyButton();
    }

    void RefreshBuyButton()
    {
        // Both dates pass through FaLaoHuHang.JieFaLaoChang and are compared as plain values.
        // Buying is allowed when the next-allowed value is no later than the current one.
        var nextDateTime = FaLaoHuHang.JieFaLaoChang(m_BlindBoxService.GetNextCanBuyWeeklySaleDate(mSaleData.ID));
        var curDateTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        mUIView.SetBuyButtonStatus(nextDateTime <= curDateTime);

        // The countdown targets the next Saturday. Its expiry calls this method again, which
        // re-reads the lock and starts the next week's countdown.
        var endDate = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(DayOfWeek.Saturday, default);
        mUIView.SetDaoJiShi(new DateTime(FaLaoHuHang.JieFaLaoChang(endDate)), RefreshBuyButton);
    }

    protected override void BuySale()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.RealMoneyID, msg =>
        {
            // A callback with a different product ID than the one requested grants nothing. The
            // mismatch is reported through ShowYouCHEATme instead.
            if (msg != mSaleData.RealMoneyID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.RealMoneyID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.RealMoneyID, nameof(JinxBlindBoxShopLimitSaleItemUIViewModel), nameof(BuySale));

            List<JinxReward> rewardlist = new List<JinxReward>();
            // Both reward counts pass through FaLaoHuHang.JieFaLaoZheng, the same as the labels.
            JinxReward normalReward = new JinxReward { rewardType = mSaleData.NormalReward, rewardCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.NormalRewardCount) };
            JinxReward boxReward = new JinxReward { rewardType = mSaleData.BoxReward, rewardCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.BoxRewardCount) };
            rewardlist.Add(normalReward);
            rewardlist.Add(boxReward);
            // The reward page calls GetRewardSuccess when finished. That notifies the manager and
            // then refreshes the buy button.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardlist, GetRewardSuccess, null, GetRewardWay.SuperBox);

            FlurryStatisticsGame.SuperCoin_GetWay_SuperBox(normalReward.rewardCount, "WeeklySale");
            FlurryStatisticsGame.SuperBox_GetWay("WeeklySale", boxReward.rewardType, boxReward.rewardCount);
            
            m_BlindBoxService.AddUserBuyGameCoinSaleTimes(mSaleData.ID);
            // Recording the buy date makes the next-allowed date check lock the button until it
            // passes.
            m_BlindBoxService.SetLastBuyWeeklySaleDate(mSaleData.ID);
        }, BuyFailCallBack);
    }

    protected override void GetRewardSuccess()
    {
        base.GetRewardSuccess();
        RefreshBuyButton();
    }
}
