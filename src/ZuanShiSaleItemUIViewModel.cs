/*
 * Shows a currency sale item's prices and count, enables its buy button by comparing the player's
 * DianJuan count with the item's price, and runs the purchase. SetHuoBiSaleItem derives a payment
 * id from the sale data with the user id stripped, fills the view and registers
 * OnChangeDianQuanCount, which OnDestroy unregisters. ClickBuyButton first tries YouDianDonxi and,
 * from its error callback, falls back to YouDianDonXiRMB; each success path checks the returned
 * value before Success grants the reward.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HuoBiSaleItemUIView))]
public class ZuanShiSaleItemUIViewModel : HuoBiSaleItemUIViewModel
{
    /// <summary>
    /// Set in SetHuoBiSaleItem and read by OnChangeDianQuanCount; it stays 0 until then.
    /// </summary>
    private decimal dianQuanPrice;

    public override void SetHuoBiSaleItem(HuoBiSaleData saleData, Action onBuySuccessCallBack, Action onBuyFailedCallBack,
        Action onCloseChestUiCallBack)
    {
        base.SetHuoBiSaleItem(saleData, onBuySuccessCallBack, onBuyFailedCallBack, onCloseChestUiCallBack);
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        // An empty user id or "-1" hides the item, because every id below is derived by removing
        // the user id from a stored string.
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            HideView();
            return;
        }

        // Removing the user id from the LianHuaQingWenstr result gives the id used by all billing
        // calls for this item.
        string zhiFuId = QiaoGeNiuBi.LianHuaQingWenstr(saleData.CuXiaoMaoTaiId).Replace(UserID, "");

        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(zhiFuId, 0);
        mUIView.SetDianQuanPrice(dianQuanPrice.ToStringEX());
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(zhiFuId, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(zhiFuId, "0"));
        mUIView.SetHuoBiCount(QiaoGeNiuBi.LianHuaQingWenstr(saleData.CuXiaoShuLiang).Replace(UserID, ""));
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount, true);
    }

    private void OnChangeDianQuanCount(int count)
    {
        // With a price of 60, a count of 59 disables buying and 60 enables it.
        mUIView.SetBuyButtonStatus(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }

    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    protected override void ClickBuyButton()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string zhiFuId = QiaoGeNiuBi.LianHuaQingWenstr(mSaleData.CuXiaoMaoTaiId).Replace(UserID, "");

        // On failure the error callback retries the purchase through YouDianDonXiRMB instead of
        // reporting failure at once.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(zhiFuId, msg =>
        {
            // A callback value that differs from the requested id is reported through
            // ShowYouCHEATme and grants nothing.
            if (msg != zhiFuId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + zhiFuId + "===" + msg);
                return;
            }

            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(zhiFuId, nameof(ZuanShiSaleItemUIViewModel),
                nameof(ClickBuyButton));
            Success(UserID);
        }, error =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(zhiFuId, _msg =>
            {
                LocDBFeeCharging temp = LocDBFeeChargingOpt.instance.getFee(zhiFuId);
                // The fee record for the id must exist and its goodsCode must equal the returned
                // message before the reward is given.
                if (temp == null || !temp.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + zhiFuId + "===" + _msg);
                    return;
                }

                FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(ZuanShiSaleItemUIViewModel),
                    nameof(ClickBuyButton));
                Success(UserID);
            }, OnBuyFailed);

            // Logged when the fallback purchase starts, before its callbacks run.
            FlurryStatisticsGame.PurchaseInfo(zhiFuId, nameof(ZuanShiSaleItemUIViewModel), nameof(ClickBuyButton));
        });
    }

    void Success(string UserID)
    {
        OnBuySuccess();
        // The sale count, with the user id removed, becomes the amount of the q001 reward.
        int zhuanShiShu = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mSaleData.CuXiaoShuLiang).Replace(UserID, ""));
        JinxReward reward = new JinxReward()
        {
            rewardType = "q001",
            rewardCount = zhuanShiShu,
        };
        FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(zhuanShiShu);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward,
            OnCloseChestUi, null, GetRewardWay.Normal);
        FlurryStatisticsGame.ShopClickItmeBuyInfo("q002", 0, true);
    }
}
