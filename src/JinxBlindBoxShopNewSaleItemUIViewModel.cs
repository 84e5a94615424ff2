/*
 * Shared base for sale-item view models. It binds one sale record to a view and keeps the reward
 * and back-button callbacks. Subclasses supply BuySale and may extend GetRewardSuccess.
 * SetSaleData must run before any purchase, because BuySale reads mSaleData.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public abstract class JinxBlindBoxShopNewSaleItemUIViewModel<T, TData> : ViewModeBase<T> where T : JinxBlindBoxShopNewSaleItemUIView where TData : BlindBoxSaleDataBase
{
    protected BlindBoxServiceImpl m_BlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
    protected TData mSaleData;
    private Action GetRewardSuccCallBack;


    public virtual void SetSaleData(TData saleData, Action callBack, Action backBtnCallBack)
    {
        mSaleData = saleData;
        GetRewardSuccCallBack = callBack;
        // This callback is passed to the currency and sale popups as their back or close action.
        SetBackBtnToClosePage = backBtnCallBack;

        // The coin label shows NormalRewardCount passed through FaLaoHuHang.JieFaLaoZheng, not the
        // raw field.
        mUIView.SetLabCoinCount(FaLaoHuHang.JieFaLaoZheng(saleData.NormalRewardCount));
        mUIView.SetLabPrice(saleData.Price);
    }

    protected Action SetBackBtnToClosePage;

    protected void BuyFailCallBack(string msg)
    {
        // The billing message is ignored. Any failure opens the point-sale window, with the stored
        // back callback.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, SetBackBtnToClosePage, true);
    }

    protected abstract void BuySale();

    protected virtual void GetRewardSuccess()
    {
        // The callback may be unset, so a missing callback is skipped.
        GetRewardSuccCallBack?.Invoke();
    }
}
