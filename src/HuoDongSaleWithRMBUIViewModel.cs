/*
 * Adds direct-purchase and DouZuan price labels to a sale entry, and keeps the buy button in step
 * with the player's DianJuan count.
 */
using UnityEngine;

public abstract class HuoDongSaleWithRMBUIViewModel<TSaleData, TView> : HuoDongSaleItemUIViewModel<TSaleData, TView>
    where TSaleData : SaleDataBase
    where TView : HuoDongSaleWithRMBUIView
{
    public override void SetData(TSaleData saleData)
    {
        base.SetData(saleData);
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleData.PurchaseID));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(saleData.PurchaseID));
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount, true);
    }

    /// <summary>
    /// Undoes the registration made in SetData when the object is destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    protected virtual void OnChangeDianQuanCount(int count)
    {
        // The count must reach the price: 300 against a price of 300 enables buying, and 299 does
        // not.
        mUIView.SetBuyBtnState(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }
}
