/*
 * Runs the XunBao event window. ShowHuoDong reads the guide state and awaits InitEvent, which
 * toggles the fixed panels, registers OnXiuTimeZuoBi and calls StartAdWingDaoJiShi. InitEvent then
 * loads the home, DuiHuan, sale, YuLan and limit-sale pages at the same time as child prefabs, and
 * afterwards wires the tabs, the HuoBi, HeiXiBai and fever windows. Tab clicks set mPageType, and
 * its subscriber ChangePage switches page visibility. Popups opened here pause GuaJi play when the
 * data manager asks and block the LiXian popup until they close. Music follows map state, and
 * closing or destroying the window removes the data-manager subscriptions.
 */
using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class XunBaoEventManager : HuoDongManagerBase
{
    /// <summary>
    /// Resolved through the service factory on every access rather than cached in a field.
    /// </summary>
    private XunBaoDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager(); }
    }

    [SerializeField] private Transform homeManagerParent = null;
    [SerializeField] private Transform duiHuanManagerParent = null;
    [SerializeField] private Transform saleManagerParent = null;
    [SerializeField] private Transform YuLanVMParent = null;
    [SerializeField] private Transform limitSaleParnet = null;
    [SerializeField] private XunBaoLimitDaoJiShi LimitSaleBtn = null;

    [SerializeField] private XunBaoHuoBiManager huoBiManager = null;

    [SerializeField] private XunBaoYeQianManager curYeQianManager = null;

    [SerializeField] private XunBaoHeiXiBaiWindow heiXiBaiWindow = null;

    [SerializeField] private GameObject gobjJiNengTipsWindow = null;

    [SerializeField] private XunBaoBuyFeverUIViewModel buyFeverWindow = null;
    [SerializeField] private XunBaoXinPianSaleTanChuangManager curSaleTanChuang = null;


    private System.Action mOnCloseWindow;
    protected override string mEventBgmName => "BGM_AiNiLu";
    /// <summary>
    /// Static, so it outlives this window: the limit-sale popup opens automatically at most once
    /// per process, even when the window is reopened.
    /// </summary>
    private static bool isShownLimitSaleWindow = false;

    private string mEventBgmNamefever => "BGM_AiNiLu_fever";

    /// <summary>
    /// The current tab; setting Value from a tab click runs ChangePage, which is subscribed at the
    /// end of InitEvent.
    /// </summary>
    private BindableProperty<XunBaoEventPageType> mPageType = new BindableProperty<XunBaoEventPageType>(true, XunBaoEventPageType.GuaJi);

    /// <summary>
    /// Static flag set from the guide state each time the window opens, so other components that
    /// read it see whether the guide is finished.
    /// </summary>
    public static bool CanShowFeverBtn = false;

    private XunBaoHomeManager homeManager;
    private XunBaoDuiHuanPageManager duiHuanManager;
    private XunBaoSalePageManager saleManager;
    private XunBaoYuLanUIViewModel YuLanVM;
    private XunBaoLimitSaleItemUIViewModel limitSaleManager;

    /// <summary>
    /// Order matters: InitEvent is awaited before base.ShowHuoDong, so every child page exists
    /// before the window shows, and homeManager is assigned before the guide and LiXian steps below
    /// use it.
    /// </summary>
    public override async void ShowHuoDong(Action onShowWindow, Action onCloseWindow)
    {
        dataManager.InitBuyFeverTimesBind();
        var isFinishGuide = dataManager.IsFinishGuide();
        CanShowFeverBtn = isFinishGuide;
        dataManager.JinRuHuoDong();
        await InitEvent();
        curYeQianManager.InitEnterGuaJiPage();
        base.ShowHuoDong(onShowWindow, onCloseWindow);
        // Only for an unfinished guide: guide mode is switched on for the ad manager and the home
        // page, then the data manager starts the guide; OnGuideFinish switches it off again.
        if (!isFinishGuide)
        {
            RegisterGuideEvent();
            QiXunADManager.SetIsInGuide(true);
            homeManager.SetIsInGuide(true);
            dataManager.StartGuide();
        }
           
        homeManager.CheckLiXianShouYiWindow();
    }

    /// <summary>
    /// Runs the same unsubscription as CloseWindow, so handlers are also removed when the object is
    /// destroyed without a normal close.
    /// </summary>
    private void OnDestroy()
    {
        OnCloseEvent();
    }

    /// <summary>
    /// Music does not start here; it follows map state changes through OnChangeMapState.
    /// </summary>
    protected override void StartEventBgm()
    {
        dataManager.RegisterMapStateEvent(OnChangeMapState);
    }

    private async Task InitEvent()
    {
        huoBiManager.gameObject.SetActive(true);
        curYeQianManager.gameObject.SetActive(true);
        buyFeverWindow.gameObject.SetActive(true);

        gobjJiNengTipsWindow.SetActive(false);
        LimitSaleBtn.gameObject.SetActive(false);
        heiXiBaiWindow.gameObject.SetActive(false);
        curSaleTanChuang.gameObject.SetActive(false);

        dataManager.RegisterZaiXianGuaJiGaiTiemZuoBi(OnXiuTimeZuoBi);
        dataManager.StartAdWingDaoJiShi();

        // The five pages load concurrently; the wiring below runs only after all of them are
        // created and initialized.
        await Task.WhenAll(InitGuaJiPage(), IniteDuiHuanPage(), InitSalePage(), InitYuLanPage(), InitLimitSalePage());

        // InitLimitSaleBtn hides the button before CheckLimitSale may show it, so swapping these
        // two calls would hide an active sale.
        InitLimitSaleBtn();
        CheckLimitSale();
        IniteYeQianClickCB();
        InitHuoBiManager();
        InitHeiXiBaiWindow();
        InitBuyFeverWindow();
        // Subscribing last means ChangePage never runs before its pages exist.
        mPageType.AddEvent(ChangePage, true);
    }

    protected override void CloseWindow()
    {
        OnCloseEvent();
        base.CloseWindow();
    }

    /// <summary>
    /// Undoes the registrations from InitEvent, StartEventBgm and RegisterGuideEvent; the guide
    /// handler is removed here as well, in case the guide never reached its end state.
    /// </summary>
    private void OnCloseEvent()
    {
        huoBiManager.OnCloseEvent();
        homeManager.OnCloseEvent();
        duiHuanManager.OnCloseEvent();
        heiXiBaiWindow.OnCloseEvent();
        buyFeverWindow.OnCloseEvent();

        dataManager.UnregisterMapStateEvent(OnChangeMapState);
        dataManager.UnregisterZaiXianGuaJiGaiTiemZuoBi(OnXiuTimeZuoBi);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
    }

    protected override void RestartUIBgm()
    {
        audioService.StopBGM(mEventBgmNamefever);
        base.RestartUIBgm();
    }

    #region Change page
    /// <summary>
    /// Each page gets true only when the target is its own type, so one of the four pages is
    /// visible; opening the sale tab also calls SetSalePageRedPoint.
    /// </summary>
    private void ChangePage(XunBaoEventPageType target)
    {
        ChangeCurYeQian(target);
        YuLanVM.SetShowView(target == XunBaoEventPageType.YuLan);
        duiHuanManager.ShowPage(target == XunBaoEventPageType.DuiHuan);
        saleManager.ShowPage(target == XunBaoEventPageType.Sale);
        homeManager.ShowPage(target == XunBaoEventPageType.GuaJi);
        if (target == XunBaoEventPageType.Sale)
        {
            dataManager.SetSalePageRedPoint();
        }
    }
    #endregion

    private void OnChangeMapState(XunBaoMapState mapStat)
    {
        PlayEventBgm(mapStat);
    }
    private void PlayEventBgm(XunBaoMapState mapState)
    {
        // Both tracks are stopped first, so moving between BaiTian/YeWan and Fever never leaves
        // two tracks playing; a state outside the three cases leaves silence.
        audioService.StopBGM(mEventBgmName);
        audioService.StopBGM(mEventBgmNamefever);
        switch (mapState)
        {
            case XunBaoMapState.BaiTian:
            case XunBaoMapState.YeWan:
                audioService.PlayBGM(mEventBgmName, 1f, true, true);
                break;
            case XunBaoMapState.Fever:
                audioService.PlayBGM(mEventBgmNamefever, 1f, true, true);
                break;
            default:
                break;
        }
    }

    #region HeiXiBaiWindow
    private void InitHeiXiBaiWindow()
    {
        heiXiBaiWindow.InitHeiXiBaiWindow();
    }

    private void ShowHeiXiBaiWindow()
    {
        heiXiBaiWindow.ShowHeiXiBaiWindow(SetAndroidBackBtn);
    }

    private void CloseHeiXiBaiWindow()
    {
        heiXiBaiWindow.CloseHeiXiBaiWindow();
    }
    #endregion

    #region YuLanYeMian
    private void ClickYuLanYeQian()
    {
        mPageType.Value = XunBaoEventPageType.YuLan;
    }
    #endregion

    #region GuaJiYeMian
    private void ClickGuaJiYeQian()
    {
        mPageType.Value = XunBaoEventPageType.GuaJi;
    }
    #endregion

    #region SalePage
    private void ClickSaleYeQian()
    {
        mPageType.Value = XunBaoEventPageType.Sale;
    }
    #endregion

    #region DuiHuanPage
    private void ClickDuiHuanYeQian()
    {
        mPageType.Value = XunBaoEventPageType.DuiHuan;
    }
    #endregion

    private void IniteYeQianClickCB()
    {
        curYeQianManager.IniteYeQianManager(ClickYuLanYeQian, ClickGuaJiYeQian, ClickSaleYeQian, ClickDuiHuanYeQian);
    }

    private void ChangeCurYeQian(XunBaoEventPageType target)
    {
        curYeQianManager.ChangeYeQian(target);
    }

    private async Task InitGuaJiPage()
    {
        homeManager = await homeManagerParent.AddChildEx<XunBaoHomeManager>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--GuaJiPage");
        await homeManager.InitHomeManager(SetAndroidBackBtn, ShowJiNengTipsWindow, ShowHeiXiBaiWindow, OnAutoPopupLiXianRewardWindow, ShowBuyFeverWindow, ClickUpHuoBiBuZuShowXinPianSale);
    }

    /// <summary>
    /// Closes the HeiXiBai and JiNeng tips windows before the LiXian reward popup appears
    /// automatically, so they do not stay open beneath it.
    /// </summary>
    private void OnAutoPopupLiXianRewardWindow()
    {
        CloseHeiXiBaiWindow();
        CloseJiNengTipsWindow();
    }

    #region DuiHuan
    private async Task IniteDuiHuanPage()
    {
        duiHuanManager = await duiHuanManagerParent.AddChildEx<XunBaoDuiHuanPageManager>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--RewardListPage");
        await duiHuanManager.IniteDuiHuanPage(SetAndroidBackBtn, curYeQianManager.SetDuiHuanQianRedPoint, ShowHeiXiBaiWindow);
    }
    #endregion

    #region Sale
    private async Task InitSalePage()
    {
        saleManager = await saleManagerParent.AddChildEx<XunBaoSalePageManager>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--SalePage");
        saleManager.InitSaleManager(SetSaleQianRedPoint, SetAndroidBackBtn);
    }

    /// <summary>
    /// The tab red point shows only while GuaJi is not finished: have true with state Finish gives
    /// false.
    /// </summary>
    private void SetSaleQianRedPoint(bool have)
    {
        var isFinishGuaJi = dataManager.GetCurGuaJiStateType() == GuaJiState.Finish;
        curYeQianManager.SetSaleQianRedPoint(!isFinishGuaJi && have);
    }

    #endregion

    private async Task InitLimitSalePage()
    {
        limitSaleManager = await limitSaleParnet.AddChildEx<XunBaoLimitSaleItemUIViewModel>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--XianShiLiBao");
        limitSaleManager.SetActiveEx(false);
        limitSaleManager.RefreshSaleData();
        // After each purchase, once every limited offer is bought, the window closes and the
        // countdown button hides.
        limitSaleManager.SetOnBuySuccessCallback(() =>
        {
            if (dataManager.AllLimitSaleIsBuy())
            {
                limitSaleManager.CloseWindow();
                LimitSaleBtn.DoHide();
            }
        });

        // The countdown pauses while a purchase is in progress; the second callback adds the given
        // time to the end time and resumes the countdown.
        limitSaleManager.SetBuyCallback(() =>
        {
            LimitSaleBtn.PauseDaoJiShi(true);
        }, (time) =>
        {
            LimitSaleBtn.AddEndTime(time);
            LimitSaleBtn.PauseDaoJiShi(false);
        });
    }

    private void InitLimitSaleBtn()
    {
        LimitSaleBtn.DoHide();
    }

    #region LimitSale
    /// <summary>
    /// Starts the sale in the data manager, then compares its end ticks with the current server
    /// time converted through FaLaoHuHang.JieFaLaoChang. A missing or expired sale returns with the
    /// button still hidden. Otherwise the button counts down to the end and hides itself there. The
    /// popup opens automatically only when the guide is finished and the static flag shows it has
    /// not opened yet.
    /// </summary>
    private void CheckLimitSale()
    {
        dataManager.StartLimitSale();
        long limitSaleTime;
        if (dataManager.TryGetTimeLimitSaleEndTime(out limitSaleTime))
        {
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (limitSaleTime <= curTime.Ticks)
                return;
            LimitSaleBtn.SetDaoJiShi(new DateTime(limitSaleTime), () =>
            {
                LimitSaleBtn.DoHide();
            });
            LimitSaleBtn.DoShow();
            if (dataManager.IsFinishGuide() && !isShownLimitSaleWindow)
            {
                isShownLimitSaleWindow = true;
                ShowLimitSale(limitSaleTime, SetAndroidBackBtn);
            }
        }
    }
    #endregion

    /// <summary>
    /// Chooses an offer when HuoBi runs short. If a limited sale is still running and the guide is
    /// finished, the limited sale opens and marks the automatic popup as shown. If the sale is
    /// running but the guide is unfinished, nothing opens. With no sale or an expired one, the
    /// XinPian sale window opens instead.
    /// </summary>
    private void ClickUpHuoBiBuZuShowXinPianSale()
    {
        bool canShowXinPiangSale = false;
        long limitSaleTime;
        if (dataManager.TryGetTimeLimitSaleEndTime(out limitSaleTime))
        {
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (limitSaleTime <= curTime.Ticks)
            {
                canShowXinPiangSale = true;
            }
            else if (dataManager.IsFinishGuide())
            {
                isShownLimitSaleWindow = true;
                ShowLimitSale(limitSaleTime, SetAndroidBackBtn);
            }
        }
        else
        {
            canShowXinPiangSale = true;
        }

        if (canShowXinPiangSale)
        {
            // While the window is open, GuaJi is paused when PauseFeverGuaJi returns true, and the
            // LiXian popup is blocked; the close callback reverses both and restores the back
            // button.
            if (dataManager.PauseFeverGuaJi()) homeManager.PauseGuaJi(true);
            homeManager.SetCanPopupLiXian(false);
            curSaleTanChuang.InitHuoBiSale(() => {
                if (dataManager.CheckPauseFeverGuaJi())
                {
                    homeManager.PauseGuaJi(false);
                }
                homeManager.SetCanPopupLiXian(true);
                SetAndroidBackBtn();
            });
            curSaleTanChuang.ShowWindow(true);
        }
    }

    /// <summary>
    /// Opens the limited sale only while its end time is ahead of server time; unlike
    /// CheckLimitSale it checks neither the guide nor the static flag.
    /// </summary>
    private void ClickShowLimitSale()
    {
        long limitSaleTime;
        if (dataManager.TryGetTimeLimitSaleEndTime(out limitSaleTime))
        {
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (limitSaleTime > curTime.Ticks)
            {
                ShowLimitSale(limitSaleTime, SetAndroidBackBtn);
            }
        }
    }

    /// <summary>
    /// Whether GuaJi resumes on close depends on CheckPauseFeverGuaJi, not on whether this call
    /// paused it.
    /// </summary>
    private void ShowLimitSale(long endTime, Action onCloseSaleWindow)
    {
        if (dataManager.PauseFeverGuaJi()) homeManager.PauseGuaJi(true);
        homeManager.SetCanPopupLiXian(false);
        limitSaleManager.ShowLimitSale(endTime, () => {
            if(dataManager.CheckPauseFeverGuaJi())
            {
                homeManager.PauseGuaJi(false);
            }
            homeManager.SetCanPopupLiXian(true);
            onCloseSaleWindow?.Invoke();
        });
    }

    #region YuLanVM
    private async Task InitYuLanPage()
    {
        YuLanVM = await YuLanVMParent.AddChildEx<XunBaoYuLanUIViewModel>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--ModelPage");
        await YuLanVM.InitRolePage(SetAndroidBackBtn);
    }
    #endregion

    #region ShilvUp
    private void InitHuoBiManager()
    {
        huoBiManager.InitHuoBiManager();
    }

    #endregion

    #region BuyFeverWindow
    private void InitBuyFeverWindow()
    {
        buyFeverWindow.InitBuyFeverWindow();
    }

    /// <summary>
    /// The close callback re-enables the LiXian popup, then runs the caller's callback, then
    /// restores the back button, in that order.
    /// </summary>
    private void ShowBuyFeverWindow(Action onCloseWindow)
    {
        homeManager.SetCanPopupLiXian(false);
        buyFeverWindow.ShowBuyFeverWindow(() =>
        {
            homeManager.SetCanPopupLiXian(true);
            onCloseWindow?.Invoke();
            SetAndroidBackBtn();
        });
    }

    #endregion

    private void ShowShengJiHuoBiBuZhuTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JXDGSJBiBuZhuTips");
    }

    /// <summary>
    /// While the tips are shown, back and click handling goes to CloseJiNengTipsWindow; closing
    /// hands it back through SetAndroidBackBtn.
    /// </summary>
    private void ShowJiNengTipsWindow()
    {
        gobjJiNengTipsWindow.SetActive(true);
        QiXunADManager.SetonClickAndBackBth(CloseJiNengTipsWindow);
    }

    private void CloseJiNengTipsWindow()
    {
        gobjJiNengTipsWindow.SetActive(false);
        SetAndroidBackBtn();
    }

    #region GuideEvent
    private void RegisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
        homeManager.RigisterGuideEvent();
    }

    /// <summary>
    /// Intermediate guide states are ignored; only End clears guide mode and removes this handler,
    /// so the cleanup runs once.
    /// </summary>
    private void OnGuideFinish(XunBaoEventGuideState guideState)
    {
        if (guideState == XunBaoEventGuideState.End)
        {
            QiXunADManager.SetIsInGuide(false);
            homeManager.SetIsInGuide(false);
            dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        }
    }
    #endregion
    /// <summary>
    /// Per-instance flag: only the first report opens the time warning window, and later reports
    /// are ignored until the window is created again.
    /// </summary>
    private bool mIsShowXiuTimeZuoBi = false;
    private void OnXiuTimeZuoBi(DateTime time)
    {
        if (!mIsShowXiuTimeZuoBi)
        {
            mIsShowXiuTimeZuoBi = true;
            JinxCommonPopup.jinxCommonPopupInstance.ShowTimeZuoBiWindows(time, SetAndroidBackBtn);
        }
    }

}
