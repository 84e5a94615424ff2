/*
 * Generic view model base for sale items. SetData forwards the config to the parent view model,
 * then pushes the config's HuoBiCount into the view's label. Subclasses implement ClickBuyButton
 * and call BuySuceessCllback, which fires the callback stored by SetOnBuySuccessCallback.
 */
using System;
using UnityEngine;

public abstract class WuSuoPuSaleItemUIViewModelBase<TData, TView> : HuoDongSaleWithRMBUIViewModel<TData, TView>
    where TData : WuSuoPuCuXiaoConfigBase
    where TView : WuSuoPuSaleItemUIViewBase
{
    protected WuSuoPuDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    public override void SetData(TData data)
    {
        base.SetData(data);

        mUIView.SetLabHuoBiCount(data.HuoBiCount);
    }

    System.Action mBuySuccessCallback;

    public void SetOnBuySuccessCallback(System.Action buySuccessCallback)
    {
        mBuySuccessCallback = buySuccessCallback;
    }

    protected virtual void BuySuceessCllback()
    {
        // Does nothing when no callback has been registered.
        mBuySuccessCallback?.Invoke();
    }

    protected virtual void BuyFailCallBack(string msg)
    {

    }

    abstract protected void ClickBuyButton();
}
