/*
 * Drives one sale entry. SetItemInfo copies reward counts and prices onto the view, keeps the sale
 * data and callbacks, and subscribes to balance changes so the buy button tracks whether the item
 * is affordable. ClickButton tries YouDianDonxi first and, from its failure callback,
 * YouDianDonXiRMB; a confirmed success on either path ends in GivePurchaseRewards. SetItemInfo
 * must run before ClickButton, which reads TempHuShiData.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class JinxMarketHSSaleItemModel : ViewModeBase<JinxMarketHSSaleItem>
{
    private TorsaVexShiSaleData TempHuShiData;

    private System.Action GetRewardSuccCallBack;

    System.Action mSetBackBtnToClosePage;

    private decimal dianQuanPrice;

    private void ClickButton()
    {
        // Rewards are granted only when the returned message equals realmoneytype; any other
        // message goes to ShowYouCHEATme.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(TempHuShiData.realmoneytype, delegate (string msg)
        {
            if (msg != TempHuShiData.realmoneytype)
            {
                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + TempHuShiData.realmoneytype + "===" + msg);
            }
            else
            {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(TempHuShiData.realmoneytype, "JinxMarketHSSaleItemModel", "ClickButton");
				GivePurchaseRewards();
            }
        }, delegate (string msg)
        {
            // On this fallback path, success requires a fee record for realmoneytype whose
            // goodsCode equals the returned message; a missing record is handled like a mismatch.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(TempHuShiData.realmoneytype, delegate (string _msg)
            {
                LocDBFeeCharging feeCharging = LocDBFeeChargingOpt.instance.getFee(TempHuShiData.realmoneytype);
                if (feeCharging == null || !feeCharging.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + TempHuShiData.realmoneytype + "===" + _msg);
                }
                else
                {
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, "JinxMarketHSSaleItemModel", "ClickButton");
                    GivePurchaseRewards();
                }
            });
            // This is logged once YouDianDonXiRMB has been called, outside its callback, so it
            // does not depend on that purchase's result.
            FlurryStatisticsGame.PurchaseInfo(TempHuShiData.realmoneytype, "JinxMarketHSSaleItemModel", "ClickButton");
        });
    }



    public void SetItemInfo(TorsaVexShiSaleData _TempSaleData, System.Action backBtnCallBack, System.Action getRewardSuccCallBack)
    {
        mUIView.SetReward1Count(_TempSaleData.Reward1count);
        mUIView.SetReward2Count(_TempSaleData.Reward2count);
        mUIView.SetReward3Count(_TempSaleData.Reward3count);
        mUIView.SetReward4Count(_TempSaleData.Reward4count);
        mUIView.SetReward5Count(_TempSaleData.Reward5count);
        TempHuShiData = _TempSaleData;

        mSetBackBtnToClosePage = backBtnCallBack;
        GetRewardSuccCallBack = getRewardSuccCallBack;
        // The price is kept as a decimal for the check in OnChangeDianQuanCount: with a price of
        // 60, a balance of 59 passes false and a balance of 60 passes true.
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(_TempSaleData.realmoneytype);
		mUIView.SetDianQuanPrice(dianQuanPrice.ToStringEX());
		mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_TempSaleData.realmoneytype, _TempSaleData.price));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_TempSaleData.realmoneytype, _TempSaleData.price));

        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    private void OnChangeDianQuanCount(int count)
    {
        // The second argument passes the billing service's IsPayForDouZuan flag through unchanged.
        mUIView.SetBuyBtnState(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }

    private void OnDestroy() {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    private void GivePurchaseRewards()
    {
        // A new list holding the same reward entries is handed to the reward page.
        List<JinxReward> list = new List<JinxReward>();
        for (int i = 0; i < TempHuShiData.HuShiSaleRewardlist.Count; i++)
        {
            list.Add(TempHuShiData.HuShiSaleRewardlist[i]);
            // Types starting with "NC" are logged as chest gains by count; all other types are
            // logged per type with the source "sale".
            if (TempHuShiData.HuShiSaleRewardlist[i].rewardType.StartsWith("NC"))
            {
                FlurryStatisticsGame.HuShiChest_Get_Way_BuyHuShiSale(TempHuShiData.HuShiSaleRewardlist[i].rewardCount);
            }
            else
            {
                FlurryStatisticsGame.HuShiPill_Get_Way_Detail(TempHuShiData.HuShiSaleRewardlist[i].rewardType, TempHuShiData.HuShiSaleRewardlist[i].rewardCount, "sale");
            }
        }
        // The list and the close callback are set before ShowRewardPage; the close callback is the
        // one passed to SetItemInfo.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(list);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(GetRewardSuccCallBack);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
    }

}
