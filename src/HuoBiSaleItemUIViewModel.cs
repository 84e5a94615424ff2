/*
 * Base class for sale-item view models. It stores the sale data and callbacks passed to
 * SetHuoBiSaleItem, and offers protected hooks that subclasses call from their ClickBuyButton
 * logic. Each hook calls its stored callbacks only when they are non-null.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(HuoBiSaleItemUIView))]
public abstract class HuoBiSaleItemUIViewModel : ViewModeBase<HuoBiSaleItemUIView>, IHuoBiSaleItemUIViewModel
{
    protected HuoBiSaleData mSaleData;
    Action mOnBuySuccessCallBack;
    Action mOnBuyFailedCallBack;
    Action mOnCloseChestUiCallBack;
    Action mOnCloseChestUiCallBackExtra;
    public virtual void SetHuoBiSaleItem(HuoBiSaleData saleData, Action onBuySuccessCallBack, Action onBuyFailedCallBack, Action onCloseChestUiCallBack)
    {
        mSaleData = saleData;

        mOnBuySuccessCallBack = onBuySuccessCallBack;
        mOnBuyFailedCallBack = onBuyFailedCallBack;
        mOnCloseChestUiCallBack = onCloseChestUiCallBack;
    }

    /// <summary>
    /// This callback is held apart from the others, so a later SetHuoBiSaleItem call does not
    /// replace it; it runs after the main close callback.
    /// </summary>
    public void SetExtraCallBack(Action onCloseChestUiCallBack)
    {
        mOnCloseChestUiCallBackExtra = onCloseChestUiCallBack;
    }
    protected void OnBuySuccess()
    {
        mOnBuySuccessCallBack?.Invoke();
    }

    protected void OnCloseChestUi()
    {
        mOnCloseChestUiCallBack?.Invoke();
        mOnCloseChestUiCallBackExtra?.Invoke();
    }

    /// <summary>
    /// The message popup is shown before the failure callback runs.
    /// </summary>
    protected void OnBuyFailed(string msg)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(msg);
        mOnBuyFailedCallBack?.Invoke();
    }

    protected abstract void ClickBuyButton();

}
