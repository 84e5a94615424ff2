/*
 * Base view model for an event sale entry. SetData stores the sale data, looks up its localized
 * DianQuan price by purchase ID and shows it.
 */
using UnityEngine;
using BrireRel;

public abstract class HuoDongSaleItemUIViewModel<TSaleData, TView> : ViewModeBase<TView>
    where TSaleData : SaleDataBase 
    where TView : HuoDongSaleItemUIView
{
    protected TSaleData mSaleData;

    protected decimal dianQuanPrice;

    public virtual void SetData(TSaleData saleData)
    {
        mSaleData = saleData;
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(saleData.PurchaseID);
        mUIView.SetDianQuanPrice(dianQuanPrice.ToStringEX());
    }
}
