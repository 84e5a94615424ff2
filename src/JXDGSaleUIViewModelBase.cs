/*
 * Base view model for a sale page. SetJXDGSaleData stores the sale data and back-button action,
 * fills the view's price labels and first reward count, and subscribes to count changes so the buy
 * button's state follows whether the count covers the stored price. OnDestroy removes that
 * subscription. Subclasses implement ClickBuyButton and can use the callback set through
 * SetOnFaJiangCallBack.
 */
using System;
using System.Collections.Generic;
using BrireRel;

public abstract class JXDGSaleUIViewModelBase<TView> : ViewModeBase<TView> where TView : JXDGSaleUIViewBase
{
    protected Action<List<JinxReward>, Action, string, string> mOnFaJiang;

    protected JXDGSaleData saleData;
    Action SetBackBtnToClosePage;

    protected JXDGDataLoginManager curJXDGDataLoginManager => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();

    decimal dianQuanPrice;

    public virtual void SetJXDGSaleData(JXDGSaleData data, Action setBackBtnToClosePage)
    {
        saleData = data;
        SetBackBtnToClosePage = setBackBtnToClosePage;

        // Kept in a field so that each later count change compares against this price.
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(saleData.PurchaseID, 0);
        mUIView.SetLabDianQuanPrice(dianQuanPrice.ToStringEX());
        mUIView.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(data.PurchaseID, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(data.PurchaseID, "0"));

        // Paired with the unregister in OnDestroy.
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount);

        // Index 0 is read, so NormalReward needs at least one entry.
        mUIView.SetZhanChangBiShuLiang(data.NormalReward[0].rewardCount.ToString());
    }
    void OnChangeDianQuanCount(int count)
    {
        // For example, a count of 5 against a price of 6 passes false as the first argument.
        mUIView.SetBuyButtonStatus(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }
    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }
    public void SetOnFaJiangCallBack(System.Action<List<JinxReward>, Action, string, string> onFaJiang)
    {
        mOnFaJiang = onFaJiang;
    }

    protected void BuyFailCallBack(string msg)
    {
    }

    protected abstract void ClickBuyButton();
}
