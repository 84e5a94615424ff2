/*
 * Runs a regular sale item whose rewards are doubled while its purchase count is still below
 * MaxSongTimes. The canBuyShuangBei flag drives the view's double-reward tag. It is worked out
 * again when data is set and after each successful purchase. ClickBuyButton uses two billing
 * callbacks. The first accepts a result whose returned ID matches the item. The second starts a
 * real-money purchase and checks the returned code against the fee record. DoBuyEvent decides on
 * doubling before the purchase is counted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuSaleItemUIView))]
public class WuSuoPuSaleItemUIViewModel : WuSuoPuSaleItemUIViewModelBase<WuSuoPuCuXiaoConfig, WuSuoPuSaleItemUIView>
{
    /// <summary>
    /// Starts as true, so the double tag shows until RefreshShuangBeiTag first runs.
    /// </summary>
    BindableProperty<bool> canBuyShuangBei = new BindableProperty<bool>(true);
    /// <summary>
    /// Links the view's tag method to the flag, so each change of canBuyShuangBei updates the tag.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();
        //按钮是否可以购买双倍资源
        canBuyShuangBei.AddEvent(mUIView.ShowGobjShuangBeiTag);
    }

    public override void SetData(WuSuoPuCuXiaoConfig data)
    {
        base.SetData(data);
        // Every time new data is set, the tag is worked out again against that sale's count.
        RefreshShuangBeiTag();
    }

    void RefreshShuangBeiTag()
    {
        int gouMaiCiShu = FaLaoHuHang.JieFaLaoZheng(dataManager.GetGouMaiCiShu(mSaleData.SaleID));
        // With MaxSongTimes 2, a count of 1 gives true and a count of 2 gives false.
        canBuyShuangBei.Value = gouMaiCiShu < FaLaoHuHang.JieFaLaoZheng(mSaleData.MaxSongTimes);
    }

    /// <summary>
    /// Unlike the limited sale, there is no countdown pausing or purchase timing here.
    /// </summary>
    protected override void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.
           YouDianDonxi(mSaleData.PurchaseID, msg =>
           {
               // A returned ID that does not match the item shows a message and gives no reward.
               if (msg != mSaleData.PurchaseID)
               {
                   GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="
                       + mSaleData.PurchaseID + "==="
                       + msg);
                   return;
               }

               FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "WuSuoPuSaleItemUIViewModel", "ClickBuyButton");

               DoBuyEvent();
           }
           , msg =>
           {
               JinxBillingService.SharedJinxBillingService.
                       YouDianDonXiRMB(mSaleData.PurchaseID,
                   _msg =>
                   {
                       LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                       // The real-money result counts only if the fee record for this PurchaseID
                       // has a goodsCode equal to the returned code.
                       if (fee == null || !fee.goodsCode.Equals(_msg))
                       {
                           GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao==="
                               + mSaleData.PurchaseID + "==="
                               + _msg);
                           return;
                       }

                       FlurryStatisticsGame.GaoChengGGetReward(_msg, "WuSuoPuSaleItemUIViewModel", "ClickBuyButton");
                       DoBuyEvent();
                   }
                   , failMsg =>
                   {
                       BuyFailCallBack(failMsg);
                   });
               // Logged right after the request is started.
               FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "WuSuoPuSaleItemUIViewModel", "ClickBuyButton");
           });
    }

    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        RefreshShuangBeiTag();
    }

    void DoBuyEvent()
    {
        // Read before AddGouMaiCiShu, so doubling uses the count from before this purchase. With
        // MaxSongTimes 1, the first purchase (count 0) is doubled and the next (count 1) is not.
        int gouMaiCiShu = FaLaoHuHang.JieFaLaoZheng(dataManager.GetGouMaiCiShu(mSaleData.SaleID, false));
        bool canSongShuangBei = gouMaiCiShu < FaLaoHuHang.JieFaLaoZheng(mSaleData.MaxSongTimes);

        dataManager.AddGouMaiCiShu(mSaleData.SaleID, "WuSuoPuSaleItemUIViewModel", "ClickBuyButton", false);
        {
            chestPlayingUIManager.chestPlayingUIManagerInstance.
                 SetLaiYuan("WuSuoPuSaleItemUIViewModel", "ClickBuyButton");

            if (canSongShuangBei)
            {
                // A new list is built so the doubled amounts leave the config's NormalReward
                // unchanged.
                List<JinxReward> rewards = new List<JinxReward>();
                for (int i = 0; i < mSaleData.NormalReward.Count; i++)
                {
                    rewards.Add(new JinxReward()
                    {
                        rewardType = mSaleData.NormalReward[i].rewardType,
                        rewardCount = mSaleData.NormalReward[i].rewardCount * 2,
                    });
                }

                chestPlayingUIManager.chestPlayingUIManagerInstance.
                    GetRewardListShowRewardPage(rewards, BuySuceessCllback);
            }
            else
            {
                // BuySuceessCllback runs after the reward page and works out the double tag again
                // with the new count.
                chestPlayingUIManager.chestPlayingUIManagerInstance.
                     GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback);
            }

        }

    }
}
