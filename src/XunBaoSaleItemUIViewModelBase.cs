/*
 * Shared base for the sale item view models. It puts the config's first currency count on the
 * view, reaches the data manager through the service factory, and holds the optional
 * purchase-success and back-button actions that subclasses trigger. Subclasses implement
 * ClickBuyButton and may override the success and failure hooks.
 */
using System;
using UnityEngine;

public abstract class XunBaoSaleItemUIViewModelBase<TData, TView> : HuoDongSaleWithRMBUIViewModel<TData, TView>
    where TData : XunBaoCuXiaoConfigBase
    where TView : XunBaoSaleItemUIViewBase
{
    private Action mBackBtnToClosePage;
    protected XunBaoDataManager dataManager
    { 
        get
        {
            // Looked up on each access, not cached.
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    private Action mBuySuccessCallback;

    public override void SetData(TData data)
    {
        base.SetData(data);
        mUIView.SetLabHuoBiCount(data.HuoBiCount);
    }

    public void SetBackBtnToClosePage(Action backBtnToClosePage)
    {
        this.mBackBtnToClosePage = backBtnToClosePage;
    }

    public void SetOnBuySuccessCallback(Action buySuccessCallback)
    {
        this.mBuySuccessCallback = buySuccessCallback;
    }

    protected virtual void BuySuceessCllback()
    {
        // A missing listener is skipped, so subclasses can call this even when
        // SetOnBuySuccessCallback was never used.
        this.mBuySuccessCallback?.Invoke();
    }

    /// <summary>
    /// Empty by default; the subclasses pass it as the failure callback of the fallback purchase.
    /// </summary>
    protected virtual void BuyFailCallBack(string msg)
    {

    }

    private void BackBtnCallback()
    {
        this.mBackBtnToClosePage?.Invoke();
    }

    protected abstract void ClickBuyButton();
}
