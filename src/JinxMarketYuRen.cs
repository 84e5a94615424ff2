/*
 * Drives a four-page market window (chest, exchange, sale, tips). ShowRenYuMarket must run first:
 * it wires the tab buttons, the view models and the back button. Each tab click writes mPageType,
 * and its change handler is the one place that highlights a tab and activates the matching page.
 * Coin-changing actions on the chest, exchange and sale pages call back into RefreshYuRenBi, which
 * keeps the currency display and chest page in step. While this module's guide is unfinished, a
 * guide runs through window indices 1, 3 and 5, and each finished index shows the pointer for the
 * next user action.
 */
using System;
using UnityEngine;
using BrireRel;

public class JinxMarketYuRen : MonoBehaviour
{

    [SerializeField] private YeQianUIView YeqianChest;
    [SerializeField] private YeQianUIView YeqianDuihuan;
    [SerializeField] private YeQianUIView YeqianSale;
    [SerializeField] private YeQianUIView YeqianTips;
    
    [SerializeField] private JinxMarketYuRenDuiHuan _jinxMarketYuRenDuiHuan;
    [SerializeField] private JinxMarketYuRenSale _YuRenSaleControl;

    [SerializeField] private YuRenHuoBiUIViewModel huoBiVM;
    [SerializeField] private YuRenEventTimeTipsUIViewModel eventTimeTipsVM;
    [SerializeField] private YuRenChestUIViewModel chestVM;
    [SerializeField] private GameObject GobjYuRenTips;

    [SerializeField] private GameObject GobjOpenGuidePoint;
    [SerializeField] private GameObject GobjDuiHuanMarkGuidePoint;
    /// <summary>
    /// Set true by StartGuide and false only when guide index 5 finishes. ShowGuideWindow and
    /// ShowYuRenDuiHuan check it so guide windows stop appearing once the guide ends.
    /// </summary>
    private bool isInGuide;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
    
    /// <summary>
    /// Stored by ShowRenYuMarket and called from CloseYuRenSale; the null-conditional call lets
    /// callers pass null.
    /// </summary>
    private System.Action mOnCloseWindow;
    public void ShowRenYuMarket(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        gameObject.SetActive(true);
        huoBiVM.ShowView();
        eventTimeTipsVM.ShowView();
        // The chest page gets the chest tab's red-point setter and the coin refresh, so it can
        // update both itself.
        chestVM.SetChestPageCallback(YeqianChest.SetNeedShowRedPoint,RefreshYuRenBi);
        chestVM.AutoRefreshData();

        YeqianChest.SetClickCB(ShowYuRenBaoXiang);
        YeqianDuihuan.SetClickCB(ShowYuRenDuiHuan);
        YeqianSale.SetClickCB(ShowYuRenSale);
        YeqianTips.SetClickCB(ShowYuRenTips);
        
        // The property starts on Chest, so Chest is the default page until a tab is clicked.
        mPageType.AddEvent(OnChangePageType,-1,true);
        SetBackBtnToCloseShop();
        // Both guide pointers start hidden; only GuideOnFinishCallBack turns them on.
        GobjOpenGuidePoint.SetActive(false);
        GobjDuiHuanMarkGuidePoint.SetActive(false);
        
        RefreshSaleYeQianFree();

        isInGuide = false;
        // The guide runs only outside old-guide mode and while this module's guide is incomplete.
        // The early return leaves QiXunADManager's guide flag true until guide index 5 finishes.
        if (!JinxServiceFactory.isOldGuide)
        {
            if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.YuRenMarket))
            {
                QiXunADManager.SetIsInGuide(true);
                // The first callback hides the opening pointer; the second advances the guide to
                // index 3.
                chestVM.SetChestPageGuideCallback(() => { GobjOpenGuidePoint.SetActive(false); },() => { ShowGuideStep2(); });
                StartGuide();
                return;
            }
        }

        QiXunADManager.SetIsInGuide(false);
    }
    
    enum PageType
    {
        Chest,
        Tips,
        DuiHuan,
        Sale,
    }

    private BindableProperty<JinxMarketYuRen.PageType> mPageType = new BindableProperty<JinxMarketYuRen.PageType>(true,PageType.Chest);
    /// <summary>
    /// Every tab and page is driven by the same comparison, so each value highlights one tab and
    /// shows one page. For example, DuiHuan shows only the exchange page and exchange tab.
    /// </summary>
    private void OnChangePageType(JinxMarketYuRen.PageType pageType)
    {
        YeqianSale.SetYeQianOnChoose(pageType == JinxMarketYuRen.PageType.Sale);
        YeqianDuihuan.SetYeQianOnChoose(pageType == JinxMarketYuRen.PageType.DuiHuan);
        YeqianChest.SetYeQianOnChoose(pageType == JinxMarketYuRen.PageType.Chest);
        YeqianTips.SetYeQianOnChoose(pageType == JinxMarketYuRen.PageType.Tips);

        _YuRenSaleControl.SetActiveEx(pageType == JinxMarketYuRen.PageType.Sale);
        _jinxMarketYuRenDuiHuan.SetActiveEx(pageType == JinxMarketYuRen.PageType.DuiHuan);
        chestVM.SetActiveEx(pageType == JinxMarketYuRen.PageType.Chest);
        GobjYuRenTips.SetActive(pageType == JinxMarketYuRen.PageType.Tips);
    }

    private void RefreshYuRenBi()
    {
        // The currency view's tweened coin count is passed on to the chest page.
        chestVM.OnBuyYuRenCoinSuccess(huoBiVM.TweenYuRenBiCount());
    }
    
    private void ShowYuRenSale()
    {
        // The sale page receives its success callback before the page switch makes it visible.
        _YuRenSaleControl.SetJinxMarketYuRenSalePage(BuySaleSuccessCallback);
        mPageType.Value = JinxMarketYuRen.PageType.Sale;
        // The "new" flag is cleared on the first visit; RefreshSaleYeQianFree below then
        // recomputes the sale tab's red point.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowYuRenSaleNew())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowYuRenSaleNew();
        }

        RefreshSaleYeQianFree();
    }
    
    private void ShowYuRenDuiHuan()
    {
        _jinxMarketYuRenDuiHuan.SetYuRenDuihuan(RefreshYuRenBi);
        mPageType.Value = JinxMarketYuRen.PageType.DuiHuan;
        // During the guide, opening the exchange tab advances to index 5 and hides the pointer
        // that led here.
        if (isInGuide)
        {
            ShowGuideStep3();
            GobjDuiHuanMarkGuidePoint.SetActive(false);
        }
    }
    
    private void ShowYuRenBaoXiang()
    {
        mPageType.Value = JinxMarketYuRen.PageType.Chest;
    }

    public void SetBackBtnToCloseShop()
    {
        QiXunADManager.SetonClickAndBackBth(CloseYuRenSale);
    }
    
    private void ShowYuRenTips()
    {
        mPageType.Value = JinxMarketYuRen.PageType.Tips;
    }
    
    private void CloseYuRenSale()
    {
        // Unity's Destroy takes effect at the end of the frame, so the close callback still runs
        // while this object is intact.
        Destroy(gameObject);
        mOnCloseWindow?.Invoke();
    }

    private void RefreshSaleYeQianFree()
    {
        YeqianSale.SetNeedShowRedPoint((SingleTon<YuRenShopService>.ShareSingleTon.NeedShowSaleNewTips()));
    }
    
    private void GoEVENT()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel() < 7)
        {
            ShowUnlockEventTips();
        }
        else
        {
            gameObject.SetActive(false);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_TO_EVENT);
            mAudioService.PlayYinXiao("KejiTaskIn");
            Destroy(gameObject);
            mAudioService.SetUIBGMVolume(1.0f);
        }
    }
    private void ShowUnlockEventTips()
    {
        int unlockPlanet = 7;
        string content = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_UnlockTypeTips_TRAVELED");
        string contentTips1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string colorFF7900FF = "[FF7900FF] ";
        // When isAR is set, the unlock word comes first and the localized text last; otherwise the
        // order is reversed.
        if (GameLanguageIP.isAR)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(contentTips1 + " [898989FF]-[FFFFFFFF] " + unlockPlanet.ToString() +
                                  colorFF7900FF + content);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(colorFF7900FF + content + " [FFFFFFFF]" +
                                  unlockPlanet.ToString() + "[898989FF] -[FFFFFFFF]  " + contentTips1);
        }
    }
    
    private void StartGuide()
    {
        isInGuide = true;
        // The guide resumes from the saved step, and any value below 1 starts at 1.
        int guideStep = ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.YuRenMarket);
        if (guideStep < 1)
        {
            guideStep = 1;
        }
        
        ShowGuideWindow(guideStep);
    }

    private void ShowGuideStep2()
    {
        ShowGuideWindow(3);
    }

    private void ShowGuideStep3()
    {
        ShowGuideWindow(5);
    }
    

    private void ShowGuideWindow(int setIndex)
    {
        if (isInGuide)
        {
            GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.YuRenMarket, setIndex, null, () =>
            {
                GuideOnFinishCallBack(setIndex);
            });
        }
    }
    
    private void GuideOnFinishCallBack(int setIndex)
    {
        // Only indices 1, 3 and 5 have effects: 1 shows the opening pointer, 3 shows the exchange
        // pointer, and 5 ends the guide and clears the guide flag.
        if (setIndex == 1)
        {
            GobjOpenGuidePoint.SetActive(true);
        }
        else if (setIndex == 3)
        {
            GobjDuiHuanMarkGuidePoint.SetActive(true);
        }
        else if(setIndex == 5)
        {
            isInGuide = false;
            QiXunADManager.SetIsInGuide(false);
        }
    }

    public void ClickDianQuan()
    {
        // SetBackBtnToCloseShop is passed as the popup's callback so the back button can be bound
        // to closing this shop again.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null,SetBackBtnToCloseShop);
    }
    
    private void BuySaleSuccessCallback()
    {
        // Updates the coin display, then the sale red point, then broadcasts an asset refresh for
        // listeners outside this window.
        RefreshYuRenBi();
        RefreshSaleYeQianFree();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_ASSET_REFRESH);
    }
}
