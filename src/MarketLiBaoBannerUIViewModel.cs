/*
 * Market banner view model that keeps the owned currency count and the current price in one
 * two-value bindable property. The buy button status is updated whenever either value changes, and
 * the price follows whichever price type is active. Buy clicks and push countdown timeouts are
 * forwarded to callbacks set by the owner.
 */
using System;
using UnityEngine;

public class MarketLiBaoBannerUIViewModel<TView, TData> : LiBaoBannerUIViewModelBase<TView, TData>
    where TView : MarketLiBaoBannerUIView where TData : JinxMarketSaleDataBase
{
    /// <summary>
    /// Value1 holds the owned count and Value2 holds the price; they start at 0 and zero.
    /// </summary>
    private BindablePropertyTwoValue<int, decimal> dianQuanPrice = new BindablePropertyTwoValue<int, decimal>(true,0,decimal.Zero);
    
    private Action<TData> mOnClickBuyButton;

    protected override void OnInite()
    {
        base.OnInite();
        dianQuanPrice.AddEvent(OnChangeDianQuanPrice);
        // Registered here and unregistered in OnDestroy, so the count listener lives exactly as
        // long as this component.
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount);
    }
    
    protected virtual void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }
    
    private void OnChangeDianQuanPrice(int own,decimal price)
    {
        // For example, an owned count of 100 against a price of 120 gives false, so the button is
        // set as unaffordable.
        mUIView.SetBuyButtonStatus(own>=price,JinxBillingService.IsPayForDouZuan);
    }

    private void OnChangeDianQuanCount(int count)
    {
        dianQuanPrice.Value1 = count;
    }

    protected override void SetInfoToOnSale()
    {
        base.SetInfoToOnSale();
        // In the on-sale state the price comes from SaleMoneytype, and in the normal state from
        // NormalMoneyType.
        dianQuanPrice.Value2 = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(mCurSaleData.SaleMoneytype, decimal.Zero);
    }
    
    protected override void SetInfoToOnNormal()
    {
        base.SetInfoToOnNormal();
        dianQuanPrice.Value2 = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(mCurSaleData.NormalMoneyType, decimal.Zero);
    }
    
    public void SetOnClickBuyButton(Action<TData> onOnClickBuyButton)
    {
        mOnClickBuyButton = onOnClickBuyButton;
    }

    protected override void ClickBuyButton()
    {
        mOnClickBuyButton?.Invoke(mCurSaleData);
    }
    
    /// <summary>
    /// The countdown is started only while pushing and only when a stored end time exists; a stored
    /// value of 0 or less means none was saved.
    /// </summary>
    public override void RefreshBannerInfo(bool isPushing)
    {
        base.RefreshBannerInfo(isPushing);
        if (isPushing)
        {
            long limit = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleEndTime(mCurSaleData.SaleID);
            if (limit>0)
            {
                mUIView.SetDaoJiShi(new DateTime(limit),OnPushTimeOut);
            }
        }
    }
    
    #region 待执行函数事件

    private Action mOnPushTimeOut;

    public void SetOnPushTimeOut(Action onPushTimeOut)
    {
        mOnPushTimeOut = onPushTimeOut;
    }

    private void OnPushTimeOut()
    {
        mOnPushTimeOut?.Invoke();
    }

    #endregion
}
