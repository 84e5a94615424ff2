/*
 * Shows one gold-coin sale item and sells it for coupons, with real money as a fallback.
 * SetHuoBiSaleItem gets the purchase ID and coin count by passing the sale data strings through
 * LianHuaQingWenstr and removing the player's user ID. It then fills the price labels and listens
 * for coupon count changes to enable the buy button. ClickBuyButton tries the coupon payment
 * first, and that payment's failure path starts the real-money payment. Each success path checks
 * the returned ID before SuccDoing grants the coins.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(HuoBiSaleItemUIView))]
public class JinBiSaleItemUIViewModel : HuoBiSaleItemUIViewModel
{

    private decimal dianQuanPrice;
    public override void SetHuoBiSaleItem(HuoBiSaleData saleData, Action onBuySuccessCallBack, Action onBuyFailedCallBack, Action onCloseChestUiCallBack)
    {
        base.SetHuoBiSaleItem(saleData, onBuySuccessCallBack, onBuyFailedCallBack, onCloseChestUiCallBack);
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // With no user ID, or the value "-1", the ID cannot be derived, so the item is hidden.
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            HideView();
            return;
        }
        // ClickBuyButton and SuccDoing repeat this same derivation. All three places must stay
        // consistent, or the price, the payment and the reward will refer to different items.
        string newIAPID = saleData.CuXiaoMaoTaiId.LianHuaQingWenstr().Replace(UserID, "");
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(newIAPID);
        mUIView.SetDianQuanPrice(floatTool.ToStringEX(dianQuanPrice));
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(newIAPID));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(newIAPID));
        mUIView.SetHuoBiCount(saleData.CuXiaoShuLiang.LianHuaQingWenstr().Replace(UserID, ""));
        // This listener is removed again in OnDestroy.
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount,true);

    }

    private void OnChangeDianQuanCount(int count)
    {
        // The button is enabled when the coupon count reaches the price. For example, 30 coupons
        // against a price of 30 enables it, and 29 does not.
        mUIView.SetBuyButtonStatus(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }
    
    private void OnDestroy()
    {
 
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);

    }
    protected override void ClickBuyButton()
    {
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var zhiFuId = mSaleData.CuXiaoMaoTaiId.LianHuaQingWenstr().Replace(UserID, "");
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(zhiFuId, (msg)=>
        {
            // The coupon payment reply must echo the same ID. Otherwise ShowYouCHEATme is called
            // and no reward is granted.
            if (msg != zhiFuId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+zhiFuId+"==="+msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(zhiFuId, "JinBiSaleItemUIViewModel", "ClickBuyButton");
            SuccDoing(UserID);
        }, (msg)=>
        {
            // This second lambda runs when the coupon payment fails. It starts the real-money
            // payment, whose own failure goes to OnBuyFailed.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(zhiFuId, (_msg) => 
            {
                var fee = LocDBFeeChargingOpt.instance.getFee(zhiFuId);
                // The reply must match the goodsCode of the fee record for this ID. A missing fee
                // record is treated the same as a mismatch.
                if (fee == null || !fee.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + zhiFuId + "==="+ _msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(_msg, "JinBiSaleItemUIViewModel", "ClickBuyButton");
                SuccDoing(UserID);
            }, OnBuyFailed);
            FlurryStatisticsGame.PurchaseInfo(zhiFuId, "JinBiSaleItemUIViewModel", "ClickBuyButton");
        });
    }

    private void SuccDoing(string UserID)
    {
        OnBuySuccess();
        // The coin count is parsed from the same derived string that SetHuoBiSaleItem shows as the
        // item's amount.
        int coinCount = ("" + mSaleData.CuXiaoShuLiang.LianHuaQingWenstr().Replace(UserID, "")).Parse();
        JinxReward reward = new JinxReward();
        reward.rewardType = CurrencyType.Coin;
        reward.rewardCount = coinCount;
        FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(coinCount);
        // When the reward chest closes, OnCloseChestUi runs.
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward, OnCloseChestUi);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(CurrencyType.Coin, 0, true);
    }
}
