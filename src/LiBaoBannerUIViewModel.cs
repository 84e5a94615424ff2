/*
 * Drives one gift-pack banner. ShowLiBao stores the pack, its next date and the buy and close
 * callbacks, loads the pack's sale data and refreshes the banner. isShowing is true between
 * OnReadyShowView and OnReadyHideView. ShowLiBao sets the countdown with CloseWindow only when
 * isShowing is true, while AutoRefreshData sets it with no callback. Closing destroys the whole
 * GameObject, so an instance is used for one display.
 */
using System;
using DG.Tweening;
using UnityEngine;

//礼包UI
public class LiBaoBannerUIViewModel<TView> : LiBaoBannerUIViewModelBase<TView, JinxMarketSaleDataBase>, ILiBaoBannerUIViewModel
    where TView : LiBaoBannerUIView
{
    [SerializeField] Animation openAnimation;
    protected JinxHomeShowLiBaoData mMarketSaleData;
    DateTime nextDate;
    Action<JinxHomeShowLiBaoData> mOnClickBuyButton;

    bool isShowing;
    public override void AutoRefreshData()
    {
        // Does nothing until ShowLiBao has stored a pack.
        if (mMarketSaleData != null)
        {
            mUIView.SetDaoJiShi(nextDate, null);
        }
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        isShowing = true;
        JinxCommonPopup.JuhuaHide();
    }
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        SetAndroidBackBtn();
        // The open animation is optional.
        if(openAnimation != null) openAnimation.Play("CuXiaoShow");
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        isShowing = false;
        if (openAnimation != null) openAnimation.Stop();
    }

    public virtual void ShowLiBao(JinxHomeShowLiBaoData data, DateTime _nextDate,
        Action<JinxHomeShowLiBaoData> onOnClickBuyButton, Action onShowWindow, Action onCloseWindow)
    {
        // Hides the view before new data is applied.
        mUIView.DoHide();
        mMarketSaleData = data;

        var saleData = JinxServiceFactory.SharedJinxServiceFactory()
            .GetJinxLiBaoSaveDataService()
            .GetSaleData(data);
        SetSaleData(saleData);
        // The flag is true when this pack equals the currently pushed pack ID.
        RefreshBannerInfo(data == JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
            .GetCurPushLiBaoID());
        nextDate = _nextDate;
        // If the view is not showing yet, only nextDate is kept, and AutoRefreshData sets the
        // countdown later without a close callback.
        if (isShowing)
        {
            mUIView.SetDaoJiShi(_nextDate, CloseWindow);
        }
        mOnClickBuyButton = onOnClickBuyButton;
        mOnCloseWindow = onCloseWindow;
    }

    protected void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // After the base close logic, the GameObject is destroyed, so the instance cannot be shown
        // again.
        Destroy();
    }
    public void Destroy()
    {
        Destroy(gameObject);
    }

    protected override void ClickBuyButton()
    {
        // Passes the pack from the latest ShowLiBao call, which is null if none was made.
        mOnClickBuyButton?.Invoke(mMarketSaleData);
    }
}
