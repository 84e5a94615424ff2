/*
 * Shared base for bag sale item view models bound to a XiongMaoBagSaleItemUIView or a subclass. It
 * holds the success and insufficient-DianQuan callbacks that subclasses fill in
 * InitPandaBagSaleData, and it resolves the sale data manager on each access.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public abstract class BagSaleItemUIViewModelBase<T> : BrireRel.ViewModeBase<T>
    where T : XiongMaoBagSaleItemUIView
{
    protected Action mOnBuySuccessCallback;

    protected Action mOnDianQuanBuZu;

    protected PandaSaleDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
        }
    }

    public abstract void InitPandaBagSaleData(Action buySuccessCallback, Action onDianQuanBuZu = null);

    protected abstract void ClickBuyButton();
}
