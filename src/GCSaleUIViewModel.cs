/*
 * Shared base for the sale item view models. It stores the buy-click callback, typed to the
 * concrete TModel so the handler receives the item itself, and it resolves the current activity
 * data service again on each access.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class GCSaleUIViewModel<TView, TModel> : HuoDongSaleWithRMBUIViewModel<GongChangSaleData, TView> where TView : GCSaleUIView
{
    protected Action<GongChangSaleData, TModel> mOnClickBuyButton;

    protected GongChangHDDataService dataService => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();


    public void SetOnClickBuyButton(Action<GongChangSaleData, TModel> OnClickBuyButton)
    {
        mOnClickBuyButton = OnClickBuyButton;
    }

    protected abstract void ClickBuyButton();
}
