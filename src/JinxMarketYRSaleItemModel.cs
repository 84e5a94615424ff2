/*
 * Model for a paid YR sale item. SetItemInfo resolves the item's money type, shows the localized
 * point-coupon, RMB and DouZuan prices, and subscribes to point-coupon count changes, which enable
 * buying once the balance covers the price. A click tries a coupon payment first and, on its
 * failure callback, a real-money payment. Each success path checks the returned message and then
 * hands the reward list to the chest reward page. OnDestroy removes the subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JinxMarketYRSaleItemModel : JinxMarketYRSaleItemModelBase<JinxMarketYRSaleItem>
{
    /// <summary>
    /// The localized point-coupon price is kept so that later count changes can be compared against
    /// it.
    /// </summary>
    decimal dianQuanPrice;
    public override void SetItemInfo(JinxYuRenSaleData _TempSaleData, Action getRewardCallBack, Action setBackBtnToCloseShop)
    {
        base.SetItemInfo(_TempSaleData, getRewardCallBack, setBackBtnToCloseShop);
        var realMoneyType = FaLaoHuHang.JieFaLaoZi(_TempSaleData.realmoneytype);

        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(realMoneyType, 0.0M);
        mUIView.SetDianQuanPrice(dianQuanPrice.ToStringEX());

        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(realMoneyType, _TempSaleData.price));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(realMoneyType, _TempSaleData.price));
        // The handler registered here is removed in OnDestroy.
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    private void OnChangeDianQuanCount(int count)
    {
        // With a price of 30, a count of 30 enables buying and 29 does not. The second argument
        // passes the billing service's DouZuan payment flag unchanged.
        mUIView.SetBuyBtnState(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }

    void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }


    protected override void ClickButton()
    {
        string realmoneytype = FaLaoHuHang.JieFaLaoZi(TempYuRenData.realmoneytype);
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(realmoneytype, (string msg) =>
        {
            // The success message must equal the money type. Any other value is reported through
            // ShowYouCHEATme, and no reward is given.
            if (msg != realmoneytype)
            {
                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + realmoneytype + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(realmoneytype, "JinxMarketYRSaleItemModel", "ClickButton");

            manualSendReward();
        },
        (string msg) =>
        {
            // Runs when the coupon payment reports failure and falls back to a real-money purchase
            // of the same money type.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(realmoneytype, (string _msg) =>
            {
                LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(realmoneytype);
                // If no fee entry is found, or its goods code differs from the returned message,
                // the case is reported and nothing is granted.
                if (fee == null || !fee.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + realmoneytype + "===" + _msg);
                    return;
                }

                FlurryStatisticsGame.GaoChengGGetReward(_msg, "JinxMarketYRSaleItemModel", "ClickButton");

                manualSendReward();
            }, null);

            // This is logged as soon as the real-money request is issued, not when it succeeds.
            FlurryStatisticsGame.PurchaseInfo(realmoneytype, "JinxMarketYRSaleItemModel", "ClickButton");
        });

        // A local function shared by both success paths. It copies the rewards, logs each yurenbi
        // count, and sets the close callback before it opens the reward page.
        void manualSendReward()
        {
            List<JinxReward> tempRewardlist = new List<JinxReward>();
            for (int i = 0; i < TempYuRenData.YuRenSaleRewardlist.Count; i++)
            {
                tempRewardlist.Add(TempYuRenData.YuRenSaleRewardlist[i]);
                if (TempYuRenData.YuRenSaleRewardlist[i].rewardType == "yurenbi")
                {
                    FlurryStatisticsGame.YRCoin_Get_Way_YRSale(TempYuRenData.YuRenSaleRewardlist[i].rewardCount);
                }
            }

            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(tempRewardlist);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(GetRewardCallBack);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
        }
    }
}
