/*
 * Runs the full-screen event window. ShowEvent switches the object on, moves the root far
 * offscreen and registers data-manager callbacks. It then awaits InitEvent, which loads four child
 * managers from prefabs in parallel, wires the managers already in the scene, and subscribes page
 * switching. Tab clicks only write mPageType, and its change handler ChangePage shows one page and
 * hides the rest. Callbacks handed to child managers come back here to open sale popups, draw
 * animations and tip windows. Most close paths call SetAndroidBackBtn to make CloseEvent the back
 * action again, and closing releases the shared object pool before the caller's callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongEventManager : MonoBehaviour
{
    [SerializeField]
    private Transform gobjPaPa;

    [SerializeField]
    private GameObject gobjWindow;

    [SerializeField]
    private HeiDongHuoBiManager HuoBiManager;

    [SerializeField]
    private HeiDongYeQianManager YeQianManager;

    [SerializeField]
    private Transform YuLanManagerParent;

    [SerializeField]
    private Transform ChouJiangManagerParent;

    [SerializeField]
    private Transform DuiHuanManagerParent;

    [SerializeField]
    private Transform CuXiaoManagerParent;

    [SerializeField]
    private HeiDongKaiJiangManager KaiJiangManager;

    [SerializeField]
    private HeiDongSpecialCuXiaoItemUIViewModel SpecialCuXiaoWindow;

    [SerializeField]
    private Transform HuoBiBuZuTipsParent;

    [SerializeField]
    private Transform dingGuiManagerPaPa;

    private HeiDongYuLanRoleModelManager YuLanManager;

    private HeiDongDuiHuanManager DuiHuanManager;

    private HeiDongChouJiangManager ChouJiangManager;

    private HeiDongCuXiaoManager CuXiaoManager;

    private HeiDongRewardListManager RewardListManager;

    /// <summary>
    /// Expression-bodied, so every use looks the data manager up through the shared service factory
    /// again instead of holding a reference.
    /// </summary>
    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

    [SerializeField]
    private Transform dingGuiGuoQiTipsWindowParent;

    [SerializeField]
    private Transform dingGuiJingGaoWindowParent;

    private HeiDongDingGuiManager dingGuiManager;

    private DingGuiGuoQiTipsWindow dingGuiGuoQiTipsWindow;

    private HeiDongDingGuiJingGaoWindow dingGuiJingGaoWindow;

    [SerializeField]
    private Transform gobjGaiLvTipsWindowParent;

    private HeiDongHuoBiBuZuTips HuoBiBuZuTips;

    [SerializeField]
    private DaoJishiToolNoLabel GaiLvUpDaoJiShi;

    private HeiDongGaiLvWindow gobjGaiLvTipsWindow;

    [SerializeField]
    private Transform RewardListManagerParent;

    [SerializeField]
    private ScreenshotAndShareBtn shareBtn;

    [SerializeField]
    private GameObject gobjCloseBtn;

    [SerializeField]
    private HeiDongPopupCuXiaoManager popupCuXiaoManager;

    [SerializeField]
    private HeiDongNanacoCuXiaoManager nanacoCuXiaoManager;

    [SerializeField]
    private HeiDongLimitFishCuXiaoManager limitFishCuXiaoManager;

    private Action mOnCloseEvent;

    /// <summary>
    /// Limits the automatic SS-triggered sale offer in OnCloseEquipDetail to one per instance. Both
    /// assignments in this class set it to false, so once cleared it stays cleared for the life of
    /// the component.
    /// </summary>
    private bool mCanAutoPopupLimitYu = true;

    /// <summary>
    /// Current tab. The tab click handlers only assign this value, and ChangePage reacts to changes
    /// once InitEvent has subscribed it as its last step.
    /// </summary>
    private BindableProperty<HeiDongEventPageType> mPageType = new BindableProperty<HeiDongEventPageType>(skipSameValue: true, HeiDongEventPageType.HeiDong);

    /// <summary>
    /// Static, so handlers added by any caller are shared across instances. The first OnDestroy
    /// fires them all once and then clears the field.
    /// </summary>
    private static event Action mOnDestroyEvent;

    /// <summary>
    /// The onCloseEvent passed in is stored and run later by AfterCloseEvent, after the pool is
    /// released and before the object is deactivated.
    /// </summary>
    public async Task ShowEvent(Action onCloseEvent)
    {
        base.gameObject.SetActive(value: true);
        MonoSingleton<HeiDongObjectPool>.ShareSingleTon.ActivePool();
        // Moves the root to local x = 10000 while the children load, then back to 0 once InitEvent
        // finishes, so pages are not seen half-built.
        gobjPaPa.SetLocalVector3_X(10000f);
        HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongDataManager.RegisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
        dataManager.CheckLimitFishCanStartTime();
        mOnCloseEvent = onCloseEvent;
        await InitEvent();
        gobjPaPa.SetLocalVector3_X(0f);
        YeQianManager.InitEnterHeiDongPage();
        // Makes CloseEvent the back action only after loading has finished.
        SetAndroidBackBtn();
        dataManager.SetTodayIsShowHeiDongSSPoint();
        // Before the guide is finished, the guide window is shown instead of the draw page's sale
        // button. OnGuideFinishCallback shows that button at EndGuide.
        if (dataManager.IsFinishGuide())
        {
            ChouJiangManager?.ShowNanacoCuXiaoBtn(isShow: true);
        }
        else
        {
            dataManager.ShowGuideWindow();
        }
        if (dataManager.CanAutoPopupLimitSaleWindow())
        {
            // Marks the automatic limited-sale popup as used before the coroutine has run, with
            // flushNow set.
            dataManager.SetCanAutoPopupLimitSaleWindow(flushNow: true);
            string methodName = "DelayShowMeiZhouLimitSalePopupWindow";
            // The coroutine is stopped by name first, so repeated ShowEvent calls leave at most
            // one delayed popup pending. Unity's string StopCoroutine only stops coroutines that
            // were started by string, which is why both calls use the name.
            StopCoroutine(methodName);
            StartCoroutine(methodName);
        }
    }

    private void CloseEvent()
    {
        BeforeCloseEvent();
        AfterCloseEvent();
    }

    private IEnumerator DelayCloseEvent()
    {
        BeforeCloseEvent();
        JinxCommonPopup.JuhuaShow();
        yield return new WaitForSecondsRealtime(0.5f);
        JinxCommonPopup.JuhuaHide();
        AfterCloseEvent();
    }

    private void BeforeCloseEvent()
    {
        // Releases the pool that ShowEvent activated, and runs before the close callback in both
        // close paths.
        MonoSingleton<HeiDongObjectPool>.ShareSingleTon.Release();
    }

    private void AfterCloseEvent()
    {
        // The caller's callback runs while this object is still active. The deactivation comes
        // after it.
        mOnCloseEvent?.Invoke();
        base.gameObject.SetActive(value: false);
    }

    private void OnDestroy()
    {
        HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongDataManager.UnregisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
        // Fires every handler combined by RegisterOnDestroyEvent, then nulls the static field so
        // another instance's OnDestroy does not run them again.
        if (HeiDongEventManager.mOnDestroyEvent != null)
        {
            HeiDongEventManager.mOnDestroyEvent();
            HeiDongEventManager.mOnDestroyEvent = null;
        }
    }

    public static void RegisterOnDestroyEvent(Action _event)
    {
        // Delegate.Combine appends, so a handler registered twice runs twice.
        HeiDongEventManager.mOnDestroyEvent = (Action)Delegate.Combine(HeiDongEventManager.mOnDestroyEvent, _event);
    }

    private void SetAndroidBackBtn()
    {
        // Called again by many child-window close callbacks below, so CloseEvent becomes the back
        // action again after each one closes.
        AlneNorADManager.SetonClickAndBackBth(CloseEvent);
    }

    private async Task InitEvent()
    {
        // Turns on the parts placed in the scene before setup. KaiJiangManager stays hidden until
        // a draw starts.
        gobjWindow.SetActive(value: true);
        KaiJiangManager.gameObject.SetActive(value: false);
        HuoBiManager.gameObject.SetActive(value: true);
        YeQianManager.gameObject.SetActive(value: true);
        SpecialCuXiaoWindow.gameObject.SetActive(value: true);
        RewardListManagerParent.gameObject.SetActive(value: true);
        popupCuXiaoManager.gameObject.SetActive(value: true);
        nanacoCuXiaoManager.gameObject.SetActive(value: true);
        limitFishCuXiaoManager.gameObject.SetActive(value: true);
        IniteYeQianClickCB();
        InitHuoBiManager();
        // The four managers loaded from prefabs start together and are awaited with WhenAll. If
        // any of them throws, the awaited task faults and none of the setup steps below run.
        List<Task> tasks = new List<Task>
        {
            InitYuLanManager(),
            InitChouJiangManager(),
            InitDuiHuanManager(),
            InitCuXiaoManager()
        };
        await Task.WhenAll(tasks);
        // These run only after the parallel loads. Callbacks wired here, such as
        // ShowPopupCuXiaoManager and ShowLimitFishCuXiao, use ChouJiangManager and DuiHuanManager.
        InitPopupCuXiaoManager();
        InitNanacoCuXiaoManager();
        InitLimitFishCuXiaoManager();
        InitKaiJiangManager();
        InitSpecialCuXiaoManager();
        InitDingGuiManager();
        // Subscribed last, so tab changes reach ChangePage only once all four page managers exist.
        // ChangePage uses them without null checks.
        mPageType.AddEvent(ChangePage);
    }

    private void OnChangeGaiLvUpEndTime(DateTime? endTime)
    {
        // A null end time leaves the countdown as it is. One second is added to the target, so an
        // end time of 12:00:00 counts down to 12:00:01 before OnGaiLvUpTimeEnd runs.
        if (endTime.HasValue && GaiLvUpDaoJiShi != null)
        {
            GaiLvUpDaoJiShi.enabled = true;
            GaiLvUpDaoJiShi.StartRefreshDaoJiShi(endTime.Value.AddSeconds(1.0), OnGaiLvUpTimeEnd);
            GaiLvUpDaoJiShi.gameObject.SetActive(value: true);
        }
    }

    private void OnGaiLvUpTimeEnd()
    {
        dataManager.CheckRewardGaiLvUp();
    }

    private void IniteYeQianClickCB()
    {
        YeQianManager.IniteYeQianManager(ClickYuLanYeQian, ClickGuaJiYeQian, ClickSaleYeQian, ClickDuiHuanYeQian);
    }

    private void ChangePage(HeiDongEventPageType target)
    {
        YeQianManager.ChangeYeQian(target);
        // Exactly one page receives true. For example, target Sale shows CuXiaoManager and hides
        // the YuLan, DuiHuan and draw pages.
        YuLanManager.ShowPage(target == HeiDongEventPageType.YuLan);
        DuiHuanManager.ShowPage(target == HeiDongEventPageType.DuiHuan);
        CuXiaoManager.ShowPage(target == HeiDongEventPageType.Sale);
        ChouJiangManager.ShowPage(target == HeiDongEventPageType.HeiDong);
    }

    private void ClickYuLanYeQian()
    {
        mPageType.Value = HeiDongEventPageType.YuLan;
    }

    private void ClickGuaJiYeQian()
    {
        mPageType.Value = HeiDongEventPageType.HeiDong;
    }

    private void ClickSaleYeQian()
    {
        mPageType.Value = HeiDongEventPageType.Sale;
    }

    private void ClickDuiHuanYeQian()
    {
        mPageType.Value = HeiDongEventPageType.DuiHuan;
    }

    private void InitHuoBiManager()
    {
        HuoBiManager.InitHuoBiManager();
    }

    /// <summary>
    /// Loaded only once per instance. Later ShowEvent calls skip the load and reuse the existing
    /// child.
    /// </summary>
    private async Task InitYuLanManager()
    {
        if (YuLanManager == null)
        {
            YuLanManager = await YuLanManagerParent.AddChildEx<HeiDongYuLanRoleModelManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-YuLan");
            YuLanManager.InitYuLanManager(null, SetAndroidBackBtn, ShowRewardListPage);
        }
    }

    /// <summary>
    /// async void. The first open loads and initializes the reward list behind a loading spinner,
    /// and later opens reuse it. The tabs, share button and close button are hidden here and
    /// restored by CloseRewardListPage.
    /// </summary>
    private async void ShowRewardListPage()
    {
        if (RewardListManager == null)
        {
            JinxCommonPopup.JuhuaShow();
            RewardListManager = await RewardListManagerParent.AddChildEx<HeiDongRewardListManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi_GiftListWin");
            await RewardListManager.InitRewardListManager();
            JinxCommonPopup.JuhuaHide();
        }
        RewardListManager.ShowRewardListPage(CloseRewardListPage);
        YuLanManager.OnShowRewardListPage();
        YeQianManager.gameObject.SetActive(value: false);
        shareBtn.gameObject.SetActive(value: false);
        gobjCloseBtn.SetActive(value: false);
    }

    private void CloseRewardListPage()
    {
        SetAndroidBackBtn();
        YuLanManager.OnCloseRewardListPage();
        YeQianManager.gameObject.SetActive(value: true);
        shareBtn.gameObject.SetActive(value: true);
        gobjCloseBtn.SetActive(value: true);
    }

    private async Task InitChouJiangManager()
    {
        // Created only once. The awaited InitChouJiangManager receives the draw callbacks, the
        // currency-shortage and sale popups, and the probability window.
        if (ChouJiangManager == null)
        {
            ChouJiangManager = await ChouJiangManagerParent.AddChildEx<HeiDongChouJiangManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-ChouJiang");
            await ChouJiangManager.InitChouJiangManager(null, StartShowTenKaiJiang, StartShowOneKiaJiang, ChouJiangPageShowHeiDongHuoBiBuZuTips, SetAndroidBackBtn, OnNanacoCuXiaoTimeOut, ShowGaiLvTipsWindow, ShowMeiZhouLimitSalePopupWindow);
        }
    }

    /// <summary>
    /// On the draw page, a shortage of currency opens the popup sale offer. When it closes,
    /// CloseEvent becomes the back action again.
    /// </summary>
    private void ChouJiangPageShowHeiDongHuoBiBuZuTips()
    {
        ShowPopupCuXiaoManager(SetAndroidBackBtn);
    }

    private void ShowMeiZhouLimitSalePopupWindow()
    {
        ShowNanacoCuXiaoManager(SetAndroidBackBtn);
    }

    /// <summary>
    /// True while the delayed popup coroutine is waiting. OnDisable and OnEnable use it to release
    /// the freeze and restart the wait.
    /// </summary>
    private bool mIsDelayPopupFreezing;

    private IEnumerator DelayShowMeiZhouLimitSalePopupWindow()
    {
        // Sets the static freeze flag on MyButton, which every MyButton shares, for the length of
        // the wait.
        MyButton.isFreeze = true;
        mIsDelayPopupFreezing = true;
        // Uses scaled time, unlike the 0.5 s realtime wait in DelayCloseEvent, so the delay
        // stretches if the time scale is lowered.
        yield return new WaitForSeconds(2f);
        ShowMeiZhouLimitSalePopupWindow();
        MyButton.isFreeze = false;
        mIsDelayPopupFreezing = false;
    }

    private void OnDisable()
    {
        // Deactivation stops the coroutine before it can clear the flag, so the flag is cleared
        // here. mIsDelayPopupFreezing stays true, so OnEnable restarts the full two-second wait.
        if (mIsDelayPopupFreezing)
        {
            MyButton.isFreeze = false;
        }
    }

    private void OnEnable()
    {
        if (mIsDelayPopupFreezing)
        {
            StartCoroutine("DelayShowMeiZhouLimitSalePopupWindow");
        }
    }

    private async Task InitDuiHuanManager()
    {
        if (DuiHuanManager == null)
        {
            DuiHuanManager = await DuiHuanManagerParent.AddChildEx<HeiDongDuiHuanManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-DuiHuan");
            // Besides the back action, the exchange page gets callbacks for equipment-detail
            // close, currency shortage, and the limit-fish and special sale windows.
            DuiHuanManager.InitDuiHuanManager(SetAndroidBackBtn, OnCloseEquipDetail, OnDuiHuanBiBuZu, ShowLimitFishCuXiao, ShowSpecialCuXiao);
        }
    }

    private void OnCloseEquipDetail(ItemPinJie pinJie)
    {
        SetAndroidBackBtn();
        // Only closing an SS-grade item can offer a sale automatically, and only once. The special
        // sale takes priority. Otherwise the limit-fish sale is started and shown if it can be
        // bought.
        if (pinJie == ItemPinJie.SS && mCanAutoPopupLimitYu && mCanAutoPopupLimitYu)
        {
            if (dataManager.CanBuySpecialSale())
            {
                mCanAutoPopupLimitYu = false;
                ShowSpecialCuXiao();
            }
            else
            {
                // The limit-fish sale is started before it is checked for buyability, so
                // CanBuyLimitFishCuXiao sees it as started.
                dataManager.SetLimitFishSaleStart(flushNow: true);
                if (dataManager.CanBuyLimitFishCuXiao())
                {
                    mCanAutoPopupLimitYu = false;
                    ShowLimitFishCuXiao();
                }
            }
        }
    }

    /// <summary>
    /// Tries the special sale first, then the limit-fish sale, and otherwise shows a plain
    /// localized message.
    /// </summary>
    private void OnDuiHuanBiBuZu()
    {
        if (dataManager.CanBuySpecialSale())
        {
            ShowSpecialCuXiao();
            return;
        }
        dataManager.SetLimitFishSaleStart(flushNow: true);
        if (dataManager.CanBuyLimitFishCuXiao())
        {
            ShowLimitFishCuXiao();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDong_DuiHuanBiBuZu");
        }
    }

    private async Task InitCuXiaoManager()
    {
        if (CuXiaoManager == null)
        {
            CuXiaoManager = await CuXiaoManagerParent.AddChildEx<HeiDongCuXiaoManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-CuXiao");
            CuXiaoManager.InitCuXiaoManager(SetAndroidBackBtn);
        }
    }

    private void InitPopupCuXiaoManager()
    {
        popupCuXiaoManager.InitCuXiaoManager(SetAndroidBackBtn);
    }

    private void InitNanacoCuXiaoManager()
    {
        nanacoCuXiaoManager.InitMeiZhouCuXiao(SetAndroidBackBtn);
        // Set up hidden. It opens only through ShowNanacoCuXiaoManager.
        nanacoCuXiaoManager.ShowPage(show: false);
    }

    private void OnNanacoCuXiaoTimeOut()
    {
        nanacoCuXiaoManager.RefreshAllBuyBtn();
        // When the sale times out, both the sale window's buy buttons and the draw page's sale
        // button state are refreshed.
        ChouJiangManager.RefreshNanacoCuXiaoCanBuyState();
    }

    private void ShowPopupCuXiaoManager(Action onCloseWindow)
    {
        // The draw page's sale button is hidden while the popup is open. The close callback
        // restores it before running the caller's own callback.
        ChouJiangManager.ShowNanacoCuXiaoBtn(isShow: false);
        popupCuXiaoManager.ShowPopupCuXiao(delegate
        {
            ChouJiangManager.ShowNanacoCuXiaoBtn(isShow: true);
            onCloseWindow?.Invoke();
        });
    }

    private void ShowNanacoCuXiaoManager(Action onCloseWindow)
    {
        ChouJiangManager.ShowNanacoCuXiaoBtn(isShow: false);
        nanacoCuXiaoManager.ShowNanacoCuXiao(delegate
        {
            // The buy state is refreshed before the button is shown again, because a purchase may
            // have happened in the window.
            ChouJiangManager.RefreshNanacoCuXiaoCanBuyState();
            ChouJiangManager.ShowNanacoCuXiaoBtn(isShow: true);
            onCloseWindow?.Invoke();
        });
    }

    private void InitLimitFishCuXiaoManager()
    {
        limitFishCuXiaoManager.InitLimitFishCuXiao();
        limitFishCuXiaoManager.ShowPage(show: false);
    }

    private void ShowLimitFishCuXiao()
    {
        limitFishCuXiaoManager.ShowLimitFishCuXiao(delegate
        {
            SetAndroidBackBtn();
            // Once every limited sale has been bought, the exchange page's entry button for it is
            // hidden.
            if (dataManager.AllLimitFinishSaleIsBuy())
            {
                DuiHuanManager?.ShowLimitFishCuXiaoBtn(show: false);
            }
        });
    }

    private void InitKaiJiangManager()
    {
        KaiJiangManager.InitKaiJiangManager(CloseKaiJiangManager, ChouJiangPageShowHeiDongHuoBiBuZuTips, null);
    }

    private void StartShowTenKaiJiang(bool isGuide)
    {
        // The spinner is hidden by KaiJiangManager through the JuhuaHide callback it receives on
        // the reward path.
        JinxCommonPopup.JuhuaShow();
        StartCoroutine(dataManager.RandomReward(HeiDongOpenType.Ten, isGuide, delegate(List<HeiDongKaiJiangRewardData> rewards, HeiDongRewardLevel maxPinJie)
        {
            if (rewards != null)
            {
                // Moves the main window to local x = 5000 while the draw animation plays.
                // CloseKaiJiangManager moves it back to 0.
                gobjWindow.transform.SetLocalVector3_X(5000f);
                KaiJiangManager.StartShowKaiJiang(maxPinJie, rewards, JinxCommonPopup.JuhuaHide);
            }
            else
            {
                // Null rewards count as a failed draw and open the shortage sale popup.
                ChouJiangPageShowHeiDongHuoBiBuZuTips();
            }
        }));
    }

    private void StartShowOneKiaJiang()
    {
        StartCoroutine(dataManager.RandomReward(HeiDongOpenType.One, isGuide: false, delegate(List<HeiDongKaiJiangRewardData> rewards, HeiDongRewardLevel _)
        {
            if (rewards != null)
            {
                gobjWindow.transform.SetLocalVector3_X(5000f);
                // A single draw shows only rewards[0]. The highest-grade argument is discarded.
                KaiJiangManager.StartShowKaiJiang(rewards[0], JinxCommonPopup.JuhuaHide);
            }
            else
            {
                ChouJiangPageShowHeiDongHuoBiBuZuTips();
            }
        }));
    }

    private void CloseKaiJiangManager()
    {
        gobjWindow.transform.SetLocalVector3_X(0f);
        SetAndroidBackBtn();
    }

    /// <summary>
    /// Overload with the two-callback shape KaiJiangManager takes. onClickComfirm is ignored and
    /// only onCloseWindow is passed on.
    /// </summary>
    private void ChouJiangPageShowHeiDongHuoBiBuZuTips(Action onClickComfirm, Action onCloseWindow)
    {
        ShowPopupCuXiaoManager(onCloseWindow);
    }

    private void InitSpecialCuXiaoManager()
    {
        SpecialCuXiaoWindow.SetBackBtnToClosePage(SetAndroidBackBtn);
        // After a successful special-sale purchase, BuySpecialSaleSuccessRefreshBtn hides the
        // exchange page's button for it.
        SpecialCuXiaoWindow.SetOnBuySuccessCallback(BuySpecialSaleSuccessRefreshBtn);
    }

    private void ShowSpecialCuXiao()
    {
        SpecialCuXiaoWindow.ShowView(true);
    }

    private void BuySpecialSaleSuccessRefreshBtn()
    {
        DuiHuanManager?.ShowSpecialCuXiaoBtn(show: false);
    }

    private async void ShowGaiLvTipsWindow()
    {
        // Loaded lazily on first use and reused after that.
        if (gobjGaiLvTipsWindow == null)
        {
            gobjGaiLvTipsWindow = await gobjGaiLvTipsWindowParent.AddChildEx<HeiDongGaiLvWindow>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiDong_HaiWaiGailvWin");
        }
        gobjGaiLvTipsWindow.ShowWindow(SetAndroidBackBtn);
    }

    private void OnGuideFinishCallback(HeiDongGuideStep step)
    {
        // StartGuide and YuLanNextBtnGuide advance at once. GetGuideHeiDongBi advances after the
        // reward chest UI closes, or at once when there is no reward. EndGuide turns on the rating
        // prompt, the sale button and the equipment guide. Any other step does nothing.
        if (step == HeiDongGuideStep.StartGuide)
        {
            dataManager.TrySetToNextGuide();
            return;
        }
        if (step == HeiDongGuideStep.GetGuideHeiDongBi)
        {
            JinxReward reward = dataManager.GetGuideHeiDongBi();
            if (reward == null)
            {
                dataManager.TrySetToNextGuide();
            }
            else
            {
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(reward, dataManager.TrySetToNextGuide);
            }
            return;
        }
        if (step == HeiDongGuideStep.YuLanNextBtnGuide)
        {
            dataManager.TrySetToNextGuide();
            return;
        }
        if (step == HeiDongGuideStep.EndGuide)
        {
            // Rating is allowed only if it has not been pushed before. The popup check runs in
            // either case.
            if (!JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
            {
                JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
            }
            JinxPushNotificationService.SharedJinxPushNotificationService.CheckCanSendGradePopups("HeiDongEndGuide");
            ChouJiangManager.ShowNanacoCuXiaoBtn(isShow: true);
            dataManager.SetHeiDongCanShowEquipGuide(canShow: true);
        }
    }

    private async void ShowHeiDongHuoBiBuZuTips(Action onClickComfirm, Action onCloseWindow)
    {
        if (HuoBiBuZuTips == null)
        {
            HuoBiBuZuTips = await HuoBiBuZuTipsParent.AddChildEx<HeiDongHuoBiBuZuTips>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiDongHuoBiBuZuTips");
        }
        HuoBiBuZuTips.ShowHeiDongHuoBiBuZuTips(onClickComfirm, onCloseWindow);
    }

    private async void CheckDingGuiReward()
    {
        HeiDongRandomRewardConfig curDingGui = dataManager.GetCurDingGuiTarget();
        if (curDingGui != null)
        {
            string jinxUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (!string.IsNullOrEmpty(jinxUserId) && !"-1".Equals(jinxUserId) && IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetHeiDongDingGuiTimes()).Replace(jinxUserId, "")) > 0)
            {
                await ShowDingGuiGuoQiTipsWindow(curDingGui);
                return;
            }
            dataManager.ClearDingGui();
        }
    }

    private async Task ShowDingGuiGuoQiTipsWindow(HeiDongRandomRewardConfig curDingGui)
    {
        if (dingGuiGuoQiTipsWindow == null)
        {
            // The spinner covers only the first load. Later calls reuse the loaded window.
            JinxCommonPopup.JuhuaShow();
            DingGuiGuoQiTipsWindow dingGuiGuoQiTipsWindow = await dingGuiGuoQiTipsWindowParent.AddChildEx<DingGuiGuoQiTipsWindow>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiDongDingGuiJieShuTip");
            this.dingGuiGuoQiTipsWindow = dingGuiGuoQiTipsWindow;
            JinxCommonPopup.JuhuaHide();
        }
        dingGuiGuoQiTipsWindow.ShowGuiGuoQiTipsWindow(curDingGui, SetAndroidBackBtn);
    }

    private void InitDingGuiManager()
    {
        // async void and not awaited, so InitEvent can finish while the tips window is still
        // loading.
        CheckDingGuiReward();
    }
}
