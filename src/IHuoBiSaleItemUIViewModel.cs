/*
 * Declares sale item setup with success, failure and close callbacks, and lets the close callback
 * be set again later.
 */
using System;


public interface IHuoBiSaleItemUIViewModel
{
    void SetHuoBiSaleItem(HuoBiSaleData saleData, Action onBuySuccessCallBack, Action onBuyFailedCallBack, Action onCloseChestUiCallBack);
    void SetExtraCallBack(Action onCloseChestUiCallBack);
}
