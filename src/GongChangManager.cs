/*
 * Runs an event window as a MonoBehaviour. ShowHuoDong awaits OnInite, which activates the
 * serialized child views, loads four pages in parallel from prefab paths and wires their callbacks
 * back into this class. It then opens the home page and the currency title, and either starts a
 * guide or sets the limited sale start day at once. Page switching goes through YeQianType and
 * CurYeQianManager; each page opener hides the other three and returns early if its page is
 * already current. Popups pause the home countdown when dataService asks for it, resume it on
 * close, and rebind the Android back button. CloseWindow reverses the registrations made at
 * startup and destroys the object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class GongChangManager : MonoBehaviour, IHuoDongManager
{
    /// <summary>
    /// Starts at None so the first ShowGongChangHomePage call is not skipped by its early return;
    /// afterwards it holds the page last passed to SetChooseYeQianState.
    /// </summary>
    GCHDYeQianType YeQianType = GCHDYeQianType.None;

    [SerializeField] Transform YuLanPagePaPa;
    [SerializeField] Transform SalePagePaPa;
    [SerializeField] Transform DuiHuanPagePaPa;
    [SerializeField] GongChangNewLimitSaleItemUIViewModel LimitSaleWindow;
    [SerializeField] Transform _GongChangHomeManagerPaPa;
    [SerializeField] GameObject _gobjTips;

    [SerializeField] GongChangLimiteSaleBtViewModel CurLimiteSaleBthVM;
    [SerializeField] GongChangTitleViewModel CurTitleVM;
    [SerializeField] GongChangYeQianManager CurYeQianManager;
    [SerializeField] GameObject _gobjGongChangParent;
    [SerializeField] GongChangBlaBlaManager gongChangBlaBlaManager;
    [SerializeField] GameObject _gobjGongChangShenXianTipsWindow;
    [SerializeField] GongChangShengChanBgViewModel _curBGVM;
    [SerializeField] GongChangDianLiChongZhiWindowViewModel _ChongDianSkipWindowVM;
    [SerializeField] GongChangLvUpSpeedUpWindowManager _speedUpWindowManager;
    [SerializeField] HolidayBossTipsPopViewModel CurHolidayBossTipsPopVM;
    [SerializeField] GongChangSaleTanChuangManager curSaleTanChuang;

    /// <summary>
    /// Both service properties fetch from the shared factory on every access instead of caching the
    /// instance.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private GongChangHDDataService dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
        }
    }

    /// <summary>
    /// Stored by ShowHuoDong and invoked as the very last step of CloseWindow.
    /// </summary>
    Action mOnCloseWindow;

    /// <summary>
    /// Callers cannot await this async void method, so onShowWindow, invoked only after
    /// initialization and first-page setup finish, is the only signal that the window is ready.
    /// </summary>
    public async void ShowHuoDong(Action onShowWindow, Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        // Every step below dereferences pages that OnInite creates, such as _GongChangHomeManager,
        // YuLanPage, DuiHuanPage and SalePage, so they must run after this await.
        await OnInite();
        ShowHuoDongBG();
        ShowGongChangHomePage();
        SetAndroidBackBtn();
        CheckShowShenXianTipsWindow();
        ShowHuoBiTitle(true);
        dataService.StartAdWingDaoJiShi(true);
        // The guide starts only when the old guide mode is off, the module's guide is not finished
        // and the battle has not ended. In that case StartSetLimitSale is handed to the guide, so
        // the limited sale start day is set only when the guide calls it; otherwise it is set
        // immediately.
        if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(dataService.GetXiaoBaiModule())
            && !dataService.IsEndBattle()
        )
        {
            // Reassigns the serialized field to the component found or added on this GameObject
            // before any guide hooks are bound to it.
            gongChangBlaBlaManager = gameObject.AddMissingComponent<GongChangBlaBlaManager>();

            gongChangBlaBlaManager.StartGuide(GetBlaBlaReward, StartSetLimitSale);
            _GongChangHomeManager.SetOnClickShengChanGuide(gongChangBlaBlaManager.OnClickShengChanBtn);

            _GongChangHomeManager.SetBattleJZOnClickSJGuide(gongChangBlaBlaManager.OnClickMeiRiShangXianSJBtn);
            _GongChangHomeManager.SetBattleJZOnClickSJJSButtonGuide(gongChangBlaBlaManager.OnClickMeiRiShangXianSJJSBtn);
            _GongChangHomeManager.SetBattleJZOnCompleteSJJSGuide(gongChangBlaBlaManager.OnCompleteSJDaoJiShi);
            _GongChangHomeManager.SetOnClickCompleteSJJSGuide(gongChangBlaBlaManager.OnClickCompleteSJ);
        }
        else
        {
            StartSetLimitSale();
        }

        // Runs after either branch; in the guide branch the start day may not be set yet when this
        // check happens.
        CheckLimitSale();
        onShowWindow?.Invoke();
    }

    async Task OnInite()
    {
        // These objects are activated and then hidden through their own HideView methods.
        // curSaleTanChuang is instead deactivated directly and is shown only by ShowXinPianSale.
        LimitSaleWindow.gameObject.SetActiveEx(true);
        CurLimiteSaleBthVM.gameObject.SetActiveEx(true);
        CurTitleVM.gameObject.SetActiveEx(true);
        CurYeQianManager.gameObject.SetActiveEx(true);
        _ChongDianSkipWindowVM.gameObject.SetActiveEx(true);
        _ChongDianSkipWindowVM.HideView();
        CurHolidayBossTipsPopVM.HideView();
        curSaleTanChuang.gameObject.SetActive(false);
        _speedUpWindowManager.gameObject.SetActiveEx(true);
        _speedUpWindowManager.HideLvUpWindows();
        _gobjTips.SetActiveEx(false);

        // The four pages load concurrently. WhenAll finishes only when all of them are done, and
        // if any load throws, the await rethrows and the rest of OnInite is skipped.
        var initTask = new List<Task>();
        initTask.Add(InitYuLan());
        initTask.Add(InitDuiHuanItemList());
        initTask.Add(InitSalePage());
        initTask.Add(InieteGongChangHomePage());

        await Task.WhenAll(initTask);

        // These steps come after WhenAll because they use pages created by the loads above, for
        // example the guide toggles call into _GongChangHomeManager.
        InitXianShiSale();
        IniteLimitCXBth();
        InieteYeQian();
        IniteLiMaMaxPowerWindows();
        InitJiaSuWindow();
        // Paired with the Unregister call in CloseWindow; OnXiuTimeZuoBi is the handler for both.
        dataService.RegisterZaiXianGuaJiGaiTiemZuoBi(OnXiuTimeZuoBi);

        // Every guide marker starts hidden; the public Show*Guide methods can switch individual
        // ones on later.
        ShowShengChanBtnGuide(false);
        ShowDianLiangKeJiGuide(false);
        ShowChanNengKeJiGuide(false);
        ShowRongLiangKeJiGuide(false);
        ShowMeiRiShangXianGuide(false);

        ShowMeiRiShangXianSJGuide(false);
        ShowMeiRiShangXianSJJSGuide(false);

        ShowMeiRiShangXianTanChuangSJJSGuide(false);
        ShowMeiRiShangXianSJJSCompleteGuide(false);
    }

    void StartSetLimitSale()
    {
        dataService.SetXianShiSaleStartDay(true);
    }

    /// <summary>
    /// Sets the source strings LM and FFM before showing the reward page. The callback is wrapped
    /// so a null callback is tolerated when the page closes.
    /// </summary>
    void GetReward(List<JinxReward> rewards, Action callback, string LM, string FFM)
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(LM, FFM);

        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, () =>
        {
            callback?.Invoke();
        });
    }

    void GetReward(JinxReward reward, Action callback, string LM, string FFM)
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(LM, FFM);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward, () =>
        {
            callback?.Invoke();
        });
    }

    /// <summary>
    /// The guide reward adds both counts through dataService with fixed source strings, differing
    /// only in the final flag, then refreshes the currency title.
    /// </summary>
    void GetBlaBlaReward(string battleBiCount, string jiaSuBiCount)
    {
        dataService.AddGongChangBattleBi(battleBiCount, "GongChangBlaBlaManager", "MeiRiShangXianSJGuide", false);
        dataService.AddGongChangShiJianCoin(jiaSuBiCount, "GongChangBlaBlaManager", "MeiRiShangXianSJJSGuide", true);
        RefreshHuoBiTitle();
    }

    /// <summary>
    /// Points the Android back button at CloseWindow. Every popup or subpage that takes the button
    /// over calls this on close to give it back.
    /// </summary>
    void SetAndroidBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    /// Waits for both the prefab instantiation and InitRolePage, so the YuLan page is fully built
    /// before WhenAll completes.
    /// </summary>
    async Task InitYuLan()
    {
        YuLanPage = await YuLanPagePaPa.AddChildEx<GongChangYuLanUIViewModel>("PrimitiveObjects/BigEvent/LvShui/&&FuLanQi-YuLan");
        await YuLanPage.InitRolePage(SetAndroidBackBtn);
    }

    async Task InitSalePage()
    {
        var saleManager = await SalePagePaPa.AddChildEx<GongChangSaleManager>("PrimitiveObjects/BigEvent/LvShui/&&FuLanQi-SalePage");
        SalePage = saleManager;
        saleManager.InitSalePage(GetReward, SetAndroidBackBtn, null, RefreshCuXiaoYeQian, RefreshHuoBiTitle, ShowSimpTips);
    }

    async Task InitDuiHuanItemList()
    {
        DuiHuanPage = await DuiHuanPagePaPa.AddChildEx<GongChangDuiHuanPageUIViewModel>("PrimitiveObjects/BigEvent/LvShui/&&FuLanQi-DuiHuan");
        // Both GetDuiHuanReward overloads are passed; the compiler binds the single-reward and the
        // list overload to the matching delegate parameter.
        DuiHuanPage.SetFaJiangCallBack(GetDuiHuanReward, GetDuiHuanReward);
        DuiHuanPage.SetShuaXinDuiHuanYeQianHongDian(RefreshDuiHuanYeQian);
        DuiHuanPage.SetShowSimplePopupWindow(ShowSimpTips);
        DuiHuanPage.InitDuiHuanItemList(SetAndroidBackBtn);
        DuiHuanPage.InitYiChuDuiHuanItemList();
    }

    /// <summary>
    /// Exchange rewards refresh the currency title only after the reward page has closed.
    /// </summary>
    void GetDuiHuanReward(JinxReward reward, string LM, string FFM)
    {
        GetReward(reward, RefreshHuoBiTitle, LM, FFM);
    }

    void GetDuiHuanReward(List<JinxReward> rewards, string LM, string FFM)
    {
        GetReward(rewards, RefreshHuoBiTitle, LM, FFM);
    }

    void IniteLimitCXBth()
    {
        // The button opens the sale through OpenLimitSaleWindow and starts hidden; CheckLimitSale
        // shows it only while a sale is running.
        CurLimiteSaleBthVM.SetClickBthDo(OpenLimitSaleWindow);
        CurLimiteSaleBthVM.AutoRefreshData();
        CurLimiteSaleBthVM.HideView();
    }

    //刷新限时商城状态
    void RrfreshLimitCXBth()
    {
        CurLimiteSaleBthVM.AutoRefreshData();
    }

    void InitJiaSuWindow()
    {
        _speedUpWindowManager.IniteLvUpWindows(ShowNoBiNeedBuyJiaSuBiTips, RefreshHuoBiTitle);
    }

    /// <summary>
    /// Both overloads restore the back button to CloseWindow when the level-up window closes.
    /// </summary>
    void ShowLvUpWindows(JianZhuType JianZhuTpe)
    {
        _speedUpWindowManager.ShowLvUpWindows(JianZhuTpe, SetAndroidBackBtn);
    }

    void ShowLvUpWindows()
    {
        _speedUpWindowManager.ShowLvUpWindows(SetAndroidBackBtn);
    }

    async Task InieteGongChangHomePage()
    {
        _GongChangHomeManager = await _GongChangHomeManagerPaPa.AddChildEx<GongChangHomeManager>("PrimitiveObjects/BigEvent/LvShui/&&FuLanQi-HomePage");
        // The home page gets its buy prompt, tips, level-up, background, title-refresh,
        // power-window, red-dot and simple-tips behaviour entirely through these callbacks.
        _GongChangHomeManager.IniteHomeManager(ShowNoBiNeedBuyYuanShiTips, ShowTipsPage, ShowLvUpWindows, SetBGState, RefreshHuoBiTitle, ShowDianLiangLiMaMaxWindows, RefreshShengChanYeQian, ShowSimpTips, SetBgIsTenMode);
        //领取废旧电池入口
        _GongChangHomeManager.SetOnClickShouJiLvShuiCallBack(ClickGetBthAddDuiHuanBi);

    }

    void ShowNoBiNeedBuyYuanShiTips()
    {
        ShowXinPianSale(SetAndroidBackBtn);
    }

    /// <summary>
    /// Hides the level-up windows first and passes ShowLvUpWindows so they reopen when the currency
    /// sale popup closes.
    /// </summary>
    void ShowNoBiNeedBuyJiaSuBiTips()
    {
        _speedUpWindowManager.HideLvUpWindows();
        ShowXinPianSale(ShowLvUpWindows);
    }

    public void ShowMeiRiShangXianTanChuangSJJSGuide(bool show)
    {
        _speedUpWindowManager.ShowGuideBtn(JianZhuType.Battle, show);
    }

    /// <summary>
    /// Same pattern as above for the power window: hide it, then reopen it through the close
    /// callback.
    /// </summary>
    void ShowNoBiNeedBuyJiaSuBiTipsByDianLiangWindow()
    {
        _ChongDianSkipWindowVM.HideView();
        ShowXinPianSale(ShowDianLiangLiMaMaxWindows);
    }

    void HideGongChangHomePage()
    {
        _GongChangHomeManager.HideHome();
    }

    public void ShowShengChanBtnGuide(bool show)
    {
        _GongChangHomeManager.ShowShengChanBtnGuide(show);
    }

    public void ShowDianLiangKeJiGuide(bool show)
    {
        _GongChangHomeManager.ShowDianLiangKeJiGuide(show);
    }

    public void ShowChanNengKeJiGuide(bool show)
    {
        _GongChangHomeManager.ShowChanNengKeJiGuide(show);
    }

    public void ShowRongLiangKeJiGuide(bool show)
    {
        _GongChangHomeManager.ShowRongLiangKeJiGuide(show);
    }

    public void ShowMeiRiShangXianGuide(bool show)
    {
        _GongChangHomeManager.ShowMeiRiShangXianGuide(show);
    }

    public void ShowMeiRiShangXianSJGuide(bool show)
    {
        _GongChangHomeManager.ShowMeiRiShangXianSJGuide(show);
    }

    public void ShowMeiRiShangXianSJJSGuide(bool show)
    {
        _GongChangHomeManager.ShowMeiRiShangXianSJJSGuide(show);
    }

    public void ShowMeiRiShangXianSJJSCompleteGuide(bool show)
    {
        _GongChangHomeManager.ShowMeiRiShangXianSJJSCompleteGuide(show);
    }

    void InitXianShiSale()
    {
        LimitSaleWindow.RefreshSaleData();
        LimitSaleWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens only if dataService has an end time and it is later than server time. endTime is
    /// compared with DateTime.Ticks, so it counts 100-nanosecond units. For example, an end time
    /// one minute ahead is now.Ticks + 600000000 and opens the window, while an equal value does
    /// not.
    /// </summary>
    void OpenLimitSaleWindow()
    {
        if (dataService.TryGetTimeLimitSaleEndTime(out var endTime))
        {
            // The converted server time is wrapped in a DateTime as a tick count so it can be
            // compared with endTime.
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (endTime > curTime.Ticks)
            {
                ShowLimitSaleWindow(endTime);
            }
        }
    }

    void CheckLimitSale()
    {
        // Starts the sale in dataService before reading the end time.
        dataService.StartLimitSale();
        if (dataService.TryGetTimeLimitSaleEndTime(out var endTime))
        {
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (endTime > curTime.Ticks)
            {
                // When the button countdown runs out, it hides both the sale window and the
                // button.
                CurLimiteSaleBthVM.SetDaoJiShi(new DateTime(endTime), () =>
                {
                    LimitSaleWindow.gameObject.SetActive(false);
                    CurLimiteSaleBthVM.HideView();
                });
                CurLimiteSaleBthVM.ShowView(true);
                // Auto-opens only after the guide is finished, while the tips window is not
                // showing, and only once. isShownLimitSaleWindow is static, so it stays set across
                // later instances of this window.
                if (ElmeTiaNeiHan.GetXiaoBaiAllWan(dataService.GetXiaoBaiModule()) && !mFeverTipsWindowOnShow && !isShownLimitSaleWindow)
                {
                    isShownLimitSaleWindow = true;
                    ShowLimitSaleWindow(endTime);
                }
            }
        }

    }

    void ClickUpHuoBiBuZuShowXinPianSale()
    {
        ShowXinPianSale(SetAndroidBackBtn);
    }

    //升级界面弹屏价格太高币不够引发的可能买限时珍献包/其他珍献包
    void ShowXinPianSale(Action onCloseWindow)
    {
        // When a limited sale is running, the limited sale window is shown instead and
        // onCloseWindow is not used; that window's close handler gives the back button back to
        // CloseWindow.
        if (dataService.TryGetTimeLimitSaleEndTime(out var endTime))
        {
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (endTime > curTime.Ticks)
            {
                // Setting the static flag here also prevents a later CheckLimitSale from
                // auto-opening the window again.
                isShownLimitSaleWindow = true;
                ShowLimitSaleWindow(endTime);
                return;
            }
        }

        // Each popup in this class pairs PauseFeverGuaJi when opening with CheckPauseFeverGuaJi
        // when closing, and pauses or resumes the home countdown only when the respective call
        // returns true.
        if (dataService.PauseFeverGuaJi())
        {
            _GongChangHomeManager.SetDaoJiShiIsPause(true);
        }

        curSaleTanChuang.InitHuoBiSale(GetReward, null, RefreshHuoBiTitle, () =>
        {
            if (dataService.CheckPauseFeverGuaJi())
            {
                _GongChangHomeManager.SetDaoJiShiIsPause(false);
            }

            if (onCloseWindow == null)
            {
                return;
            }

            onCloseWindow();
        });

        curSaleTanChuang.ShowWindow(true);
    }

    //显示限时商城
    void ShowLimitSaleWindow(long endTime)
    {
        if (dataService.PauseFeverGuaJi())
        {
            _GongChangHomeManager.SetDaoJiShiIsPause(true);
        }
        // Of the four handlers, the first resumes the countdown, restores the back button and
        // refreshes the sale button. The second refreshes the title and, once every sale item is
        // bought, closes the window and hides the button. The third and fourth pause the button
        // countdown, then add the passed value to its end time before resuming it.
        LimitSaleWindow.ShowLimitSale(endTime, () =>
        {
            if (dataService.CheckPauseFeverGuaJi())
            {
                _GongChangHomeManager.SetDaoJiShiIsPause(false);
            }
            SetAndroidBackBtn();
            RrfreshLimitCXBth();
        }, () =>
        {
            RefreshHuoBiTitle();
            if (dataService.AllLimitSaleIsBuy())
            {
                LimitSaleWindow.CloseWindow();
                CurLimiteSaleBthVM.HideView();
            }
        }, () =>
        {
            CurLimiteSaleBthVM.PauseDaoJiShi(true);
        }, (haoMiao) =>
        {
            CurLimiteSaleBthVM.AddEndTime(haoMiao);
            CurLimiteSaleBthVM.PauseDaoJiShi(false);
        });
    }

    void InieteYeQian()
    {
        CurYeQianManager.Inite();
    }

    /// <summary>
    /// Keeps the local YeQianType and the tab manager's selection in step, so the early returns in
    /// the page openers match the highlighted tab.
    /// </summary>
    void SetChooseYeQianState(GCHDYeQianType CurChooseType)
    {
        YeQianType = CurChooseType;
        CurYeQianManager.SetChooseYeQianState(CurChooseType);
    }

    void ShowHuoBiTitle(bool isRefreshData)
    {
        CurTitleVM.ShowView(isRefreshData);
    }

    /// <summary>
    /// RefreshDataTween outputs a value that DuiHuanPage uses to decide whether to refresh, and the
    /// home page's red dot is recomputed at the same time.
    /// </summary>
    void RefreshHuoBiTitle()
    {
        CurTitleVM.RefreshDataTween(out var curA);
        _GongChangHomeManager.RefreshSJButtonRedPoint();
        DuiHuanPage.CheckNeedRefresh(curA);
    }

    void HideHuoBiTitle()
    {
        CurTitleVM.HideView();
    }

    void ClickGetBthAddDuiHuanBi(int AddVALUE)
    {
        CurTitleVM.AddFuLanQiShouHuoQueue(AddVALUE);
    }

    //退出
    void CloseWindow()
    {
        // Stops the timer and removes the handler that ShowHuoDong and OnInite set up, so neither
        // fires after the window is gone.
        dataService.StartAdWingDaoJiShi(false);
        dataService.UnregisterZaiXianGuaJiGaiTiemZuoBi(OnXiuTimeZuoBi);
        _GongChangHomeManager.OnCloseEvent();
        mAudioService.StopBGM(GongChangShengChanManager.CurMarketBGM);
        mAudioService.PlayUIBGM();
        // The shared BGM name is cleared only after StopBGM has used it, and StopALLNoise is reset
        // to false.
        GongChangShengChanManager.CurMarketBGM = "";
        GuidePanleSFX.StopALLNoise = false;
        _gobjGongChangParent.SetActive(false);
        CurTitleVM.OnCloseEventPage();
        // Unity defers Destroy until the end of the frame, so the flush and the close callback
        // below still run.
        Destroy(gameObject);
        PreviewLabs.SunnyPlayerPrefs.Flush();
        mOnCloseWindow?.Invoke();
    }

    void ShowYuLan()
    {
        // Unlike the other pages, the YuLan page hides the currency title instead of showing it.
        if (YeQianType == GCHDYeQianType.YuLan)
        {
            return;
        }
        HideHuoBiTitle();
        YuLanPage.ShowView(true);
        DuiHuanPage.HideView();
        HideGongChangHomePage();
        SalePage.DoHide();
        SetChooseYeQianState(GCHDYeQianType.YuLan);
    }

    //显示折算界面
    void ShowDuiHuanPage()
    {
        if (YeQianType == GCHDYeQianType.DuiHuan)
        {
            return;
        }
        ShowHuoBiTitle(false);
        YuLanPage.HideView();
        HideGongChangHomePage();
        DuiHuanPage.ShowView(true);
        SalePage.DoHide();
        SetChooseYeQianState(GCHDYeQianType.DuiHuan);
    }

    //显示升级界面
    void ShowGongChangHomePage()
    {
        if (YeQianType == GCHDYeQianType.ShengChan)
        {
            return;
        }
        ShowHuoBiTitle(false);
        _GongChangHomeManager.ShowHome();
        YuLanPage.HideView();
        DuiHuanPage.HideView();
        SalePage.DoHide();
        SetChooseYeQianState(GCHDYeQianType.ShengChan);
    }

    void ShowSaleWindow()
    {
        if (YeQianType == GCHDYeQianType.CuXiao)
        {
            return;
        }
        ShowHuoBiTitle(false);
        YuLanPage.HideView();
        DuiHuanPage.HideView();
        HideGongChangHomePage();
        SalePage.ShowSalePage();
        SetChooseYeQianState(GCHDYeQianType.CuXiao);
        // Opening the sale page also updates the sale page red dot state in dataService.
        dataService.SetSalePageRedPoint();

    }

    //显示BG
    void ShowHuoDongBG()
    {
        _curBGVM.ShowView(true);
    }
    void SetBGState(bool isRainBow)
    {
        _curBGVM.SetBgisRainBowMode(isRainBow);
    }

    void SetBgIsTenMode(bool isTenMode)
    {
        _curBGVM.SetBgIsTenMode(isTenMode);
    }

    void IniteLiMaMaxPowerWindows()
    {
        _ChongDianSkipWindowVM.SetNoHuoBiDoCallBack(ShowNoBiNeedBuyJiaSuBiTipsByDianLiangWindow);
        _ChongDianSkipWindowVM.SetClickSkipCallBack(RefreshHuoBiTitle);
    }

    void ShowDianLiangLiMaMaxWindows()
    {
        if (dataService.PauseFeverGuaJi())
        {
            _GongChangHomeManager.SetDaoJiShiIsPause(true);
        }
        _ChongDianSkipWindowVM.ShowWindow(() =>
        {
            if (dataService.CheckPauseFeverGuaJi())
            {
                _GongChangHomeManager.SetDaoJiShiIsPause(false);
            }
            SetAndroidBackBtn();
        });
    }

    //弹增益buff的弹窗
    void CheckShowShenXianTipsWindow()
    {
        // While the tips window is shown, mFeverTipsWindowOnShow stops CheckLimitSale, which runs
        // later in ShowHuoDong, from opening the sale on top of it. Clearing the flag in
        // dataService keeps it from showing again on the next open.
        if (dataService.CanShowShenXianTipWindow())
        {
            mFeverTipsWindowOnShow = true;
            _gobjGongChangShenXianTipsWindow.SetActiveEx(true);
            dataService.SetIsShowShenXianTipWindow(false);
        }
        else
        {
            HideShenXianTipsWindow();
        }
    }

    /// <summary>
    /// Resets the flag so a later limited sale auto-open is allowed again.
    /// </summary>
    void HideShenXianTipsWindow()
    {
        mFeverTipsWindowOnShow = false;
        _gobjGongChangShenXianTipsWindow.SetActiveEx(false);
    }

    //设置页签工厂1红点
    void RefreshShengChanYeQian(bool haveRedPoint)
    {
        CurYeQianManager.RefreshYeQianRedPoint(GCHDYeQianType.ShengChan, haveRedPoint);
    }

    //设置页签工厂2红点
    void RefreshDuiHuanYeQian(bool haveRedPoint)
    {
        CurYeQianManager.RefreshYeQianRedPoint(GCHDYeQianType.DuiHuan, haveRedPoint);
    }

    //设置页签工厂3红点
    void RefreshCuXiaoYeQian(bool haveRedPoint)
    {
        CurYeQianManager.RefreshYeQianRedPoint(GCHDYeQianType.CuXiao, haveRedPoint);
    }

    bool mFeverTipsWindowOnShow;
    /// <summary>
    /// Static flag shared by every instance: once it is set, the limited sale no longer auto-opens
    /// for the rest of the session.
    /// </summary>
    static bool isShownLimitSaleWindow;
    void ShowSimpTips(string Tips)
    {
        // HideView runs before the text is set and ShowView is called, so a call made while the
        // popup is open still goes through a full hide and show with the new text.
        CurHolidayBossTipsPopVM.HideView();
        CurHolidayBossTipsPopVM.SetTipsText(Tips);
        CurHolidayBossTipsPopVM.ShowView(true);
    }

    //显示TIPS页签
    void ShowTipsPage()
    {
        // The tips page takes over the back button; HideTipsPage hides the page and gives the
        // button back to CloseWindow.
        _gobjTips.SetActiveEx(true);
        SetShowTipsAndroidBackBtn();
    }

    void HideTipsPage()
    {
        _gobjTips.SetActiveEx(false);
        SetAndroidBackBtn();
    }

    void SetShowTipsAndroidBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth(HideTipsPage);
    }

    GongChangYuLanUIViewModel YuLanPage;
    GongChangHomeManager _GongChangHomeManager;
    GongChangDuiHuanPageUIViewModel DuiHuanPage;
    GongChangSaleManager SalePage;
    /// <summary>
    /// Nothing shown here resets this flag, so the time popup appears at most once per instance,
    /// however many times the handler fires.
    /// </summary>
    bool mIsShowXiuTimeZuoBi = false;
    void OnXiuTimeZuoBi(DateTime time)
    {
        if (!mIsShowXiuTimeZuoBi) 
        {
            mIsShowXiuTimeZuoBi = true;
            JinxCommonPopup.jinxCommonPopupInstance.ShowTimeZuoBiWindows(time, SetAndroidBackBtn);
        }
    }
}
