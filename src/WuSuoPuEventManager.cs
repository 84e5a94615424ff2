/*
 * Runs a tabbed event screen. ShowHuoDong enters the event through the data manager and awaits
 * InitEvent, which loads six child pages and windows from prefab paths at the same time. After
 * they load, InitEvent wires the tab, limit-sale, currency, buy-role and fever callbacks, and then
 * subscribes ChangePage to mPageType. Tab clicks write mPageType, and its event shows the matching
 * page and hides the others. Windows opened during play (XinPian sale, limit sale, buy XinNeng)
 * call PauseFeverGuaJi to pause the map and Ten countdown, and call CheckPauseFeverGuaJi on close
 * to resume them. OnCloseEvent unregisters the data-manager and child callbacks, and runs from
 * both CloseWindow and OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class WuSuoPuEventManager : HuoDongManagerBase
{
    [SerializeField]
    private Transform homeManagerParent;
    [SerializeField]
    private Transform duiHuanManagerParent;
    [SerializeField]
    private Transform saleManagerParent;
    
    [SerializeField]
    private Transform YuLanVMParent;

    [SerializeField]
    private WuSuoPuLimitSaleItemUIViewModel limitSaleManager;
    [SerializeField]
    private WuSuoPuLimitDaoJiShi LimitSaleBtn;

    [SerializeField]
    private WuSuoPuHuoBiManager huoBiManager;

    [SerializeField]
    private WuSuoPuYeQianManager curYeQianManager;

    [SerializeField]
    private GameObject gobjJiNengTipsWindow;

    [SerializeField]
    private WSPBuyRoleUIViewModel BuyRoleWindow;

    [SerializeField]
    private WuSuoPuFeverTapUIViewModel FeverTapWindow;
    
    [SerializeField]
    private Transform BuyXinNengWindowParent;

    [SerializeField]
    private Transform gobjFeverTipWindowParent;

    [SerializeField]
    private Transform curSaleTanChuangParent;

    private System.Action mOnCloseWindow;

    /// <summary>
    /// Static, so it outlives this instance: the limit-sale window opens automatically at most once
    /// while the process runs, even if the event screen is opened again later.
    /// </summary>
    private static bool isShownLimitSaleWindow = false;
    /// <summary>
    /// True while the fever guide window is on screen; CheckLimitSale and
    /// ClickUpHuoBiBuZuShowXinPianSale skip opening the limit sale during that time.
    /// </summary>
    private bool mFeverTipsWindowOnShow = false;
    
    /// <summary>
    /// Resolved through the service factory on every access instead of being cached in a field.
    /// </summary>
    private WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();

    private WuSuoPuHomeManager homeManager;

    private WuSuoPuDuiHuanPageManager duiHuanManager;

    private WuSuoPuSalePageManager saleManager;

    private WuSuoPuYuLanUIViewModel YuLanVM;

    private WuSuoPuBuyXinNengUIViewModel BuyXinNengWindow;

    private WuSuoPuXinPianSaleTanChuangManager curSaleTanChuang;

    private BuLangVisitWindow gobjFeverTipWindow;

    /// <summary>
    /// Starts on the GuaJi page, so the first ChangePage call shows the GuaJi page.
    /// </summary>
    private BindableProperty<WuSuoPuEventPageType> mPageType = new BindableProperty<WuSuoPuEventPageType>(true, WuSuoPuEventPageType.GuaJi);

    protected override string mEventBgmName => "BGM_NvTuan";

    #region override
    /// <summary>
    /// InitEvent must finish before anything touches homeManager, because homeManager is only
    /// assigned once the GuaJi page prefab has loaded.
    /// </summary>
    public override async void ShowHuoDong(System.Action onShowWindow, System.Action onCloseWindow)
    {
        dataManager.JinRuHuoDong();
        curYeQianManager.InitEnterGuaJiPage();
        await InitEvent();
        base.ShowHuoDong(onShowWindow, onCloseWindow);
        // A player who has not finished the guide gets guide mode on the ad manager and the home
        // page. Otherwise the fever guide is checked instead, so on a given entry the two guides
        // never start together.
        if (!dataManager.IsFinishGuide())
        {
            RegisterGuideEvent();
            QiXunADManager.SetIsInGuide(true);
            homeManager.SetIsInGuide(true);
            dataManager.StartGuide();
        }
        else
        {
            CheckFeverGuide();
        }

        // Passes CheckLimitSale and SetAndroidBackBtn to the offline-earnings check, so the
        // limit-sale check follows that window.
        homeManager.CheckLiXianShouYiWindow(CheckLimitSale,
            SetAndroidBackBtn);
        homeManager.StartGuaJi();
        // The same PauseFun handles both this game-pause event and Unity's OnApplicationPause;
        // OnDestroy removes this listener.
        BrireRel.SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, PauseFun, true);
    }

    /// <summary>
    /// Also runs OnCloseEvent, so cleanup still happens if the object is destroyed without
    /// CloseWindow; after a CloseWindow the unregistration simply runs a second time.
    /// </summary>
    private void OnDestroy()
    {
        BrireRel.SingleTon<UIListenerData>.ShareSingleTon.GameisPause.RemoveEvent(this);
        OnCloseEvent();
    }

    /// <summary>
    /// Plays no music directly. It subscribes OnChangeGuaJiState to the GuaJi state, so the BGM is
    /// restarted whenever that state changes.
    /// </summary>
    protected override void StartEventBgm()
    {
        dataManager.RegisterGuaJiStateTypeEvent(OnChangeGuaJiState, -1, true);
    }
    #endregion
    
    private async Task InitEvent()
    {
        huoBiManager.gameObject.SetActive(true);
        curYeQianManager.gameObject.SetActive(true);
        BuyRoleWindow.gameObject.SetActive(true);
        FeverTapWindow.gameObject.SetActive(true);
        
        
        gobjJiNengTipsWindow.SetActive(false);
        limitSaleManager.gameObject.SetActive(false);
        LimitSaleBtn.gameObject.SetActive(false);
        dataManager.RegisterZaiXianGuaJiGaiTiemZuoBi(OnXiuTimeZuoBi);
        dataManager.StartAdWingDaoJiShi();
        // The six loaders run at the same time; the code below depends on every child they assign,
        // so it waits for all of them.
        List<Task> tasks = new List<Task>()
        {
            InitGuaJiPage(),
            IniteDuiHuanPage(),
            InitSalePage(),
            InitYuLanPage(),
            InitBuyXinNengWindow(),
            InitSaleTanChuang()
        };
        await Task.WhenAll(tasks);
            
        InitLimitSalePage();
        InitLimitSaleBtn();
        IniteYeQianClickCB();
        InitHuoBiManager();
        InitBuyRoleWindow();
        InitFeverTapWindow();

        // Subscribed last because ChangePage touches YuLanVM, duiHuanManager, saleManager and
        // homeManager, which exist only after the awaits above.
        mPageType.AddEvent(ChangePage, -1, true);
    }

    protected override void CloseWindow()
    {
        OnCloseEvent();
        base.CloseWindow();
    }

    private void OnCloseEvent()
    {
        huoBiManager.OnCloseEvent();
        homeManager.OnCloseEvent();
        BuyRoleWindow.OnCloseEvent();
        FeverTapWindow.OnCloseEvent();
        BuyXinNengWindow.OnCloseEvent();
        dataManager.UnregisterGuaJiStateTypeEvent(OnChangeGuaJiState);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.UnregisterZaiXianGuaJiGaiTiemZuoBi(OnXiuTimeZuoBi);
    }
    #region 页签

    /// <summary>
    /// Each page compares itself with target, so exactly one of the four is visible when target is
    /// one of them.
    /// </summary>
    private void ChangePage(WuSuoPuEventPageType target)
    {
        ChangeCurYeQian(target);
        YuLanVM.SetShowView(target == WuSuoPuEventPageType.YuLan);
        duiHuanManager.ShowPage(target == WuSuoPuEventPageType.DuiHuan);
        saleManager.ShowPage(target == WuSuoPuEventPageType.Sale);
        homeManager.ShowPage(target == WuSuoPuEventPageType.GuaJi);
        
        // Opening the Sale page notifies the data manager, which owns the Sale red-point state.
        if (target == WuSuoPuEventPageType.Sale)
        {
            dataManager.SetSalePageRedPoint();
        }
    }

    #endregion

    #region 音乐

    private void OnChangeGuaJiState(WuSuoPuGuaJiState GuaJiStat)
    {
        PlayEventBgm(GuaJiStat);
    }


    /// <summary>
    /// Stops the event BGM and restarts it with the setting for the state. GuaJi and Finish share
    /// one setting, Fever and Ten share another, and any other state leaves the BGM stopped because
    /// the switch has no default case.
    /// </summary>
    private void PlayEventBgm(WuSuoPuGuaJiState GuaJiState)
    {
        audioService.StopBGM(mEventBgmName);
        switch (GuaJiState)
        {
            case WuSuoPuGuaJiState.GuaJi:
            case WuSuoPuGuaJiState.Finish:
                audioService.PlayBGM(mEventBgmName, 1, true, true, 0.98f);
                break;
            case WuSuoPuGuaJiState.Fever:
                audioService.PlayBGM(mEventBgmName, 1, true, true, 1.2f);
                break;
            case WuSuoPuGuaJiState.Ten:
                audioService.PlayBGM(mEventBgmName, 1, true, true, 1.2f);
                break;
        }
    }
    #endregion
    #region 页签

    /// <summary>
    /// Each tab click only writes mPageType; the subscription made in InitEvent does the actual
    /// page switch.
    /// </summary>
    private void ClickYuLanYeQian()
    {
        mPageType.Value = WuSuoPuEventPageType.YuLan;
    }

    private void ClickGuaJiYeQian()
    {
        mPageType.Value = WuSuoPuEventPageType.GuaJi;
    }

    private void ClickSaleYeQian()
    {
        mPageType.Value = WuSuoPuEventPageType.Sale;
    }

    private void ClickDuiHuanYeQian()
    {
        mPageType.Value = WuSuoPuEventPageType.DuiHuan;
    }

    private void IniteYeQianClickCB()
    {
        curYeQianManager.IniteYeQianManager(ClickYuLanYeQian, ClickGuaJiYeQian, ClickSaleYeQian, ClickDuiHuanYeQian);
    }

    private void ChangeCurYeQian(WuSuoPuEventPageType target)
    {
        curYeQianManager.ChangeYeQian(target);
    }

    #endregion

    #region 挂机页

    /// <summary>
    /// The home page receives all of its popup actions here (skill tips, buy role, buy XinNeng,
    /// limit sale, currency shortage, start fever), so those windows open through this manager.
    /// </summary>
    private async Task InitGuaJiPage()
    {
        homeManager
            = await homeManagerParent.AddChildEx<WuSuoPuHomeManager>("PrimitiveObjects/BigEvent/WuSuoPu/$$WuSuoPuGuaJiPage");
        homeManager.InitHomeManager(ShowJiNengTipsWindow, ShowBuyRoleWindow, OnAutoPopupLiXianRewardWindow, ShowBuyXinNengWindow, CheckLimitSale, ClickUpHuoBiBuZuShowXinPianSale, OnClickStartFever);
    }

    private void OnAutoPopupLiXianRewardWindow()
    {
        return;
    }

    /// <summary>
    /// Unity calls this on app pause and resume; it shares its handling with the game-pause event.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        PauseFun(pauseStatus);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    private void PauseFun(bool pauseStatus)
    {

        // On resume the offline-earnings window is checked again and the back button is restored
        // to its earlier handler. On pause that window is closed.
        if (!pauseStatus)
        {
            homeManager.CheckLiXianShouYiWindow(null, () =>
            {
                QiXunADManager.SetonClickAndBackBth(QiXunADManager.beforeOnClickAndBackBthEvent);
            });
        }
        else
        {
            homeManager.CloseShouYiWindow();
        }
    }

    #endregion

    #region 兑换页

    private async Task IniteDuiHuanPage()
    {
        duiHuanManager
            = await duiHuanManagerParent.AddChildEx<WuSuoPuDuiHuanPageManager>("PrimitiveObjects/BigEvent/WuSuoPu/$$WuSuoPuRewardListPage");
        duiHuanManager.IniteDuiHuanPage(SetAndroidBackBtn, curYeQianManager.SetDuiHuanQianRedPoint);
    }

    #endregion

    #region 销售页

    private async Task InitSalePage()
    {
        saleManager
            = await saleManagerParent.AddChildEx<WuSuoPuSalePageManager>("PrimitiveObjects/BigEvent/WuSuoPu/$$WuSuoPuSalePage");
        saleManager.InitSaleManager(SetSaleQianRedPoint, SetAndroidBackBtn);
    }

    /// <summary>
    /// In the Finish state the Sale tab red dot is forced off, whatever the Sale page reports.
    /// </summary>
    private void SetSaleQianRedPoint(bool have)
    {
        if (dataManager.GetCurGuaJiStateType() == WuSuoPuGuaJiState.Finish)
        {
            curYeQianManager.SetSaleQianRedPoint(false);
            return;
        }

        curYeQianManager.SetSaleQianRedPoint(have);
    }

    #region 限时销售

    private void InitLimitSalePage()
    {
        limitSaleManager.RefreshSaleData();
        // After each purchase, the window closes and the button hides only once every limit-sale
        // item is bought.
        limitSaleManager.SetOnBuySuccessCallback(() =>
        {
            if (dataManager.AllLimitSaleIsBuy())
            {
                limitSaleManager.CloseWindow();
                LimitSaleBtn.DoHide();
            }
        });

        // The button countdown is paused while a purchase is in progress. The second callback
        // extends the end time by haoMiao and then resumes the countdown.
        limitSaleManager.SetBuyCallback(() =>
        {
            LimitSaleBtn.PauseDaoJiShi(true);
        }, (haoMiao) =>
        {
            LimitSaleBtn.AddEndTime(haoMiao);
            LimitSaleBtn.PauseDaoJiShi(false);
        });
    }

    private void InitLimitSaleBtn()
    {
        LimitSaleBtn.DoHide();
    }

    /// <summary>
    /// Shows the limit-sale button only while the end time is later than server time. When the
    /// countdown expires, the window and the button are hidden.
    /// </summary>
    private void CheckLimitSale()
    {
        dataManager.StartLimitSale();
        if (dataManager.TryGetTimeLimitSaleEndTime(out long endTime))
        {
            // The server time passes through JieFaLaoChang and becomes DateTime ticks, so it can
            // be compared directly with endTime.
            DateTime nowDateTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
            if (endTime <= nowDateTime.Ticks)
            {
                return;
            }
            LimitSaleBtn.SetDaoJiShi(new DateTime(endTime),()=>
            {
                limitSaleManager.gameObject.SetActive(false);
                LimitSaleBtn.DoHide();
            });
            LimitSaleBtn.DoShow();
            // Auto-opening needs four conditions: the guide is finished, the fever guide has been
            // shown, its tip window is closed, and this process has not auto-opened the window
            // yet. Otherwise only the button appears.
            if (dataManager.IsFinishGuide() && 
                dataManager.GetIsShowFeverGuide() && 
                !mFeverTipsWindowOnShow &&
                !isShownLimitSaleWindow)
            {
                isShownLimitSaleWindow = true;
                ShowLimitSale(endTime, SetAndroidBackBtn);
            }
        }
    }

    #endregion

    /// <summary>
    /// The XinPian sale popup is loaded once here and kept hidden until a currency shortage shows
    /// it.
    /// </summary>
    private async Task InitSaleTanChuang()
    {
        curSaleTanChuang = await curSaleTanChuangParent.AddChildEx<WuSuoPuXinPianSaleTanChuangManager>("PrimitiveObjects/BigEvent/WuSuoPu/XinPianTanChuang");
        curSaleTanChuang.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a currency shortage. An active limit sale takes priority, but only opens if the
    /// guide is finished and the fever tips are closed; otherwise neither window opens. If there is
    /// no sale, or it has expired, the XinPian sale popup opens instead.
    /// </summary>
    private void ClickUpHuoBiBuZuShowXinPianSale(System.Action callBak)
    {
        bool jinxin = false;
        if (dataManager.TryGetTimeLimitSaleEndTime(out long endTime))
        {
            DateTime nowDateTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
            if (endTime <= nowDateTime.Ticks)
            {
                jinxin = true;
            }
            else if (dataManager.IsFinishGuide() && 
                      !mFeverTipsWindowOnShow)
            {
                isShownLimitSaleWindow = true;
                ShowLimitSale(endTime, SetAndroidBackBtn);
            }
        }
        else
        {
            jinxin = true;
        }

        // jinxin is set only when no limit sale is running, so the XinPian popup never opens
        // alongside the limit sale.
        if (jinxin)
        {
            curSaleTanChuang.InitHuoBiSale(() =>
            {
                if (dataManager.CheckPauseFeverGuaJi())
                {
                    homeManager.PauseDiTu(false);
                    homeManager.PauseTenDaoJiShi(false);
                }
            });
            // The pause happens just before the popup shows; its close callback resumes the map
            // and the Ten countdown only if CheckPauseFeverGuaJi agrees.
            if (dataManager.PauseFeverGuaJi())
            {
                homeManager.PauseDiTu(true);
                homeManager.PauseTenDaoJiShi(true);
            }
            curSaleTanChuang.ShowWindow(true);
        }
    }

    private void ClickShowLimitSale()
    {
        if (dataManager.TryGetTimeLimitSaleEndTime(out long endTime))
        {
            DateTime nowDateTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
            if (endTime > nowDateTime.Ticks)
            {
                ShowLimitSale(endTime, SetAndroidBackBtn);
            }
        }
    }

    /// <summary>
    /// Pauses fever play while the window is open. On close it resumes fever play first and then
    /// runs onCloseSaleWindow, which may be null.
    /// </summary>
    private void ShowLimitSale(long endTime, System.Action onCloseSaleWindow)
    {
        if (dataManager.PauseFeverGuaJi())
        {
            homeManager.PauseDiTu(true);
            homeManager.PauseTenDaoJiShi(true);
        }
        limitSaleManager.ShowLimitSale(endTime, () =>
        {
            if (dataManager.CheckPauseFeverGuaJi())
            {
                homeManager.PauseDiTu(false);
                homeManager.PauseTenDaoJiShi(false);
            }

            onCloseSaleWindow?.Invoke();
        });
    }

    #endregion

    #region 预览

    /// <summary>
    /// The role page initialisation is awaited too, so InitEvent's WhenAll also waits for it.
    /// </summary>
    private async Task InitYuLanPage()
    {
        YuLanVM = await YuLanVMParent.AddChildEx<WuSuoPuYuLanUIViewModel>("PrimitiveObjects/BigEvent/WuSuoPu/$$WuSuoPuModelPage");
        await YuLanVM.InitRolePage(SetAndroidBackBtn);
    }

    #endregion

    #region 货币

    private void InitHuoBiManager()
    {
        huoBiManager.InitHuoBiManager();
    }

    private void ShowShengJiHuoBiBuZhuTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JXDGSJBiBuZhuTips");
    }

    #endregion

    #region 技能说明

    /// <summary>
    /// While the tips are open, the back button closes them; closing calls SetAndroidBackBtn.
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

    #endregion

    #region 购角

    private void InitBuyRoleWindow()
    {
        BuyRoleWindow.HideView();
    }

    /// <summary>
    /// A currency shortage in the buy-role window goes through the same limit-sale or XinPian sale
    /// choice.
    /// </summary>
    private void ShowBuyRoleWindow()
    {
        BuyRoleWindow.ShowBuyRoleWindow(SetAndroidBackBtn);
        BuyRoleWindow.SetBuyRoleBuZuCallBack(ClickUpHuoBiBuZuShowXinPianSale);
    }
    #endregion

    #region 购能

    private void OnClickStartFever()
    {
        ShowFeverTapWindow();
    }

    private void OnClickStartTen()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
        {
            StartCoroutine(OnStartAd());
        }, () =>
        {
            OnWatchFinished(true);
        }, null,false);
    }

    private IEnumerator OnStartAd()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        
        SDKADTotalManager.sharedInstance.ShowAd(()=>
        {
            OnWatchFinished(false);
        },null,ADWeiZhi.HuoDongXiTongFanBei,0,OnStartPlayAd);
    }

    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "宾果小队活动开启30倍模式", ifAdCoin, false);
    }

    void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    private void OnWatchFinished(bool ifAdCoin)
    {
        if (ifAdCoin)
        {
            FlurryWatchAd(0, true);
        }

        FlurryWatchAd(1, ifAdCoin);
        dataManager.TenModeStart();
    }

    private void InitFeverTapWindow()
    {
        FeverTapWindow.InitFeverTapWindow();
    }

    private void ShowFeverTapWindow()
    {
        FeverTapWindow.ShowFeverTapWindow(SetAndroidBackBtn);
    }

    #endregion

    #region 其他额外弹窗

    private async Task InitBuyXinNengWindow()
    {
        BuyXinNengWindow
            = await BuyXinNengWindowParent.AddChildEx<WuSuoPuBuyXinNengUIViewModel>("PrimitiveObjects/BigEvent/WuSuoPu/XinNengBuchongWin");
        BuyXinNengWindow.InitBuyXinNengWindow();
    }

    /// <summary>
    /// Uses the same pause-on-open and resume-on-close pairing as the sale windows; the close
    /// handler also calls SetAndroidBackBtn.
    /// </summary>
    private void ShowBuyXinNengWindow()
    {
        if (dataManager.PauseFeverGuaJi())
        {
            homeManager.PauseDiTu(true);
            homeManager.PauseTenDaoJiShi(true);
        }
        BuyXinNengWindow.ShowBuyXinNengWindow(OnCloseBuyXinNengWindow);
    }

    private void OnCloseBuyXinNengWindow()
    {
        SetAndroidBackBtn();
        if (dataManager.CheckPauseFeverGuaJi())
        {
            homeManager.PauseDiTu(false);
            homeManager.PauseTenDaoJiShi(false);
        }
    }

    #endregion

    #region 引导

    /// <summary>
    /// Registered only when the guide is unfinished; the home page and buy-role window hook their
    /// own guide steps.
    /// </summary>
    private void RegisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
        homeManager.RigisterGuideEvent();
        BuyRoleWindow.RigisterGuideEvent();
    }

    /// <summary>
    /// Acts only on GuideEnd. It leaves guide mode, unsubscribes itself so it runs once, and
    /// advances to the next guide.
    /// </summary>
    private void OnGuideFinish(WuSuoPuEventGuideState guideState)
    {
        if (guideState == WuSuoPuEventGuideState.GuideEnd)
        {
            QiXunADManager.SetIsInGuide(false);
            homeManager.SetIsInGuide(false);
            dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
            dataManager.TrySetToNextGuide();
        }
    }
    #endregion

    #region 购能引导


    /// <summary>
    /// The shown flag is set before the window opens, so the fever guide appears at most once.
    /// Later entries only reveal the fever button.
    /// </summary>
    private void CheckFeverGuide()
    {
        if (!dataManager.GetIsShowFeverGuide())
        { 
            dataManager.SetIsShowFeverGuide();
            homeManager.SetIsInGuide(true);
            ShowFeverGuide();
            // Blocks CheckLimitSale from auto-opening the limit sale until CloseFeverGuide clears
            // this flag.
            mFeverTipsWindowOnShow = true;
            QiXunADManager.SetonClickAndBackBth(CloseFeverGuide);
        }
        else
        {
            homeManager.ShowFeverBtn();
        }
    }

    private void CloseFeverGuide()
    {
        homeManager.SetIsInGuide(false);
        mFeverTipsWindowOnShow = false;
        homeManager.ShowFeverBtn();
        SetAndroidBackBtn();
    }

    /// <summary>
    /// Loads the window lazily on first use and shows it in the load callback; later calls reuse
    /// the stored instance.
    /// </summary>
    private void ShowFeverGuide()
    {
        if (gobjFeverTipWindow == null)
        {
            gobjFeverTipWindowParent.AddChildEx<BuLangVisitWindow>("PrimitiveObjects/BigEvent/WuSuoPu/BuLangVisit", obj =>
            {
                gobjFeverTipWindow = obj;
                gobjFeverTipWindow.ShowWindow(CloseFeverGuide);
            }, false);
            return;
        }
        gobjFeverTipWindow.ShowWindow(CloseFeverGuide);
    }

    #endregion

    #region 在线挂机改弹窗

    private bool mIsShowXiuTimeZuoBi = false;
    /// <summary>
    /// The flag is only ever set to true here, so the time-cheat popup shows at most once for each
    /// manager instance.
    /// </summary>
    private void OnXiuTimeZuoBi(DateTime time)
    {
        if (!mIsShowXiuTimeZuoBi)
        {
            mIsShowXiuTimeZuoBi = true;
            JinxCommonPopup.jinxCommonPopupInstance.ShowTimeZuoBiWindows(time, SetAndroidBackBtn);
        }
    }
    #endregion
}
