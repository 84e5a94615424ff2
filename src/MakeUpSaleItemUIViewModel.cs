/*
 * Drives one row of the make-up sale list. SetData shows the localized title and the reward slots,
 * and ClickBuyButton runs the purchase. GiveRewards then records the purchase, builds the reward
 * list and opens the reward page, whose close callback refreshes the row. Purchase results are
 * checked against the sale's ids before any reward is granted.
 */
using System;
using System.Collections.Generic;
using Core.Kernel;
using UnityEngine;

public class MakeUpSaleItemUIViewModel : HuoDongSaleWithRMBUIViewModel<MakeUpSaleConfig, MakeUpSaleItemUIView>
{
    /// <summary>
    /// Slots are filled by index in RefreshItem, so RewardConfigs and the change-state list must
    /// have at least as many entries as this list.
    /// </summary>
    [SerializeField] private List<MakeUpSaleRewardItemUIViewModel> rewardItem; // 组装模型奖励物品

    public override void SetData(MakeUpSaleConfig saleData)
    {
        base.SetData(saleData);

        mUIView.SetLabTitle(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(saleData.Title)); // 设置名称
        RefreshItem();
    }

    private void RefreshItem()
    {
        var hasbuyed = JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().GetSaleIsGot(mSaleData.SaleID); // 已经购买
        mUIView.SetBuyState(hasbuyed);

        // Holds one flag per reward, indexed in step with RewardConfigs, and each slot takes its
        // flag as its initial change state.
        var BringReward = JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().GetChangeState(mSaleData);
        for (int i = 0; i < rewardItem.Count; i++)
        {
            rewardItem[i].SetRewardItem(mSaleData.RewardConfigs[i], BringReward[i]);
        }
    }

    private void ClickBuyButton()
    {
        // The first callback handles a result from YouDianDonxi. The second starts YouDianDonXiRMB
        // instead, and only that call's first callback can grant rewards.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
        {
            // A result id that differs from this sale's PurchaseID is reported through
            // ShowYouCHEATme and grants nothing.
            if (msg != mSaleData.PurchaseID) 
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+mSaleData.PurchaseID+"==="+msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, nameof(MakeUpSaleItemUIViewModel),"ClickBuyButton");
            GiveRewards();
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) =>
            {
                var config = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                // Here the returned code is matched against the fee config's goodsCode; a missing
                // config or a mismatched code grants nothing.
                if (config == null || !config.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao==="+mSaleData.PurchaseID+"==="+_msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(MakeUpSaleItemUIViewModel),"ClickBuyButton");
                GiveRewards();
            }, _ =>
            {
            });
            FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, nameof(MakeUpSaleItemUIViewModel),"ClickBuyButton");
        });
    }

    private void BuySuceessCallback()
    {
        RefreshItem();
    }

    private void GiveRewards()
    {
        // The sale record and change states are saved before the reward page opens, so the refresh
        // in BuySuceessCallback reads the updated state.
        JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().SetSaleIsGot(mSaleData.SaleID, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().SaveChangeStateOnBuySuccess(mSaleData);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(nameof(MakeUpSaleItemUIViewModel), "ClickBuyButton");
        List<JinxReward> rewardlist = new List<JinxReward>();
        for (int i = 0; i < mSaleData.RewardConfigs.Count; i++)
        {
            var reward = mSaleData.RewardConfigs[i];
            // A make-up the player lacks is granted once, and one already owned is replaced by
            // ChangeCount of CJHeiDongBi. Example: rewards A (not owned) and B (owned, ChangeCount
            // 50) give [A x1, CJHeiDongBi x50].
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailIsOwn(reward.MakeUpId))
            {
                rewardlist.Add(new JinxReward()
                {
                    rewardType = reward.MakeUpId,
                    rewardCount = 1,
                });
            }
            else
            {
                rewardlist.Add(new JinxReward()
                {
                    rewardType = "CJHeiDongBi",
                    rewardCount = reward.ChangeCount
                });
            }
        }
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardlist,
            BuySuceessCallback, null, GetRewardWay.Normal);
    }
}
