/*
 * Shared model for a purchasable sale item, binding one HuoWen_SaleData to a HuoWen_SaleItemUIBase
 * view. SetSaleData must run before a purchase: it stores the data and both callbacks and fills
 * the count and localized price labels. ClickBuyButton starts a billing purchase by purchaseID. A
 * matching result logs the payment, runs the success callback and sets mIsBuy, while the failure
 * callback opens the DianQuan sale window.
 */
using System;
using BrireRel;
using UnityEngine;
using DG.Tweening;

public abstract class HuoWen_SaleItemUIModelBase<T> : ViewModeBase<T> where T : HuoWen_SaleItemUIBase
{
    /// <summary>
    /// 当前促销数据
    /// </summary>
    protected HuoWen_SaleData mCurSaleData;
    
    /// <summary>
    /// 是否购买结束
    /// </summary>
    protected BindableProperty<bool> mIsBuy = new BindableProperty<bool>(true, false);

    private Action<HuoWen_SaleData> mOnBuySuccessCallback;
    private Action mOnCloseDianQuanSaleWindow;

    protected HuoWen_Manager mHuoWenManager => JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager();

    public virtual void SetSaleData(HuoWen_SaleData saleData, Action<HuoWen_SaleData> onBuySuccessCallback, Action onCloseDianQuanSaleWindow)
    {
        mCurSaleData = saleData;
        mOnBuySuccessCallback = onBuySuccessCallback;
        mOnCloseDianQuanSaleWindow = onCloseDianQuanSaleWindow;
        mUIView.SetLabCount(mCurSaleData.RewardCount.ToString());
        mUIView.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mCurSaleData.purchaseID, "0"));
    }

    private void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mCurSaleData.purchaseID, msg =>
        {
            // A result that does not echo the requested purchaseID is reported through
            // ShowYouCHEATme, and neither the callback nor mIsBuy is touched.
            if (msg != mCurSaleData.purchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mCurSaleData.purchaseID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mCurSaleData.purchaseID, "HuoWen_SaleItemUIModelBase", "ClickBuyButton");
            mOnBuySuccessCallback?.Invoke(mCurSaleData);
            OnBuySuccess();
        }, OnDianQuanBuZu);
    }
    
    protected virtual void OnBuySuccess()
    {
        mIsBuy.Value = true;
    }

    protected virtual void OnDianQuanBuZu(string msg)
    {
        // The close action passed to SetSaleData is handed to the popup.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, mOnCloseDianQuanSaleWindow, true);
    }
}
