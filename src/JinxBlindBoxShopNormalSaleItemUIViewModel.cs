/*
 * Sells one normal real-money item through the billing service. Only a callback that echoes the
 * requested product ID shows the coin reward, logs it, and counts the purchase. The item has no
 * buy limit or countdown, so after the reward only the base callback to the manager runs.
 */
using System.Collections.Generic;
using BrireRel;

public class JinxBlindBoxShopNormalSaleItemUIViewModel : JinxBlindBoxShopNewSaleItemUIViewModel<JinxBlindBoxShopNewSaleItemUIView, BlindBoxNormalSaleData>
{
    protected override void BuySale()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.RealMoneyID, msg => {
            // A different product ID in the callback grants nothing and is reported through
            // ShowYouCHEATme.
            if (msg != mSaleData.RealMoneyID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.RealMoneyID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.RealMoneyID, nameof(JinxBlindBoxShopNormalSaleItemUIViewModel), nameof(BuySale));

            List<JinxReward> rewardlist = new List<JinxReward>();
            JinxReward normalReward = new JinxReward { rewardType = mSaleData.NormalReward, rewardCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.NormalRewardCount) };
            rewardlist.Add(normalReward);
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardlist, GetRewardSuccess, null, GetRewardWay.SuperBox);

            FlurryStatisticsGame.SuperCoin_GetWay_SuperBox(normalReward.rewardCount, "sale");

            // The purchase count for this sale ID goes up. Unlike the weekly item, no buy date is
            // stored.
            m_BlindBoxService.AddUserBuyGameCoinSaleTimes(mSaleData.ID);
        }, BuyFailCallBack);
    }
}
