using System;
using UnityEngine;
using Newtonsoft.Json;
using BrireRel;

/// <summary>
/// Field references are assigned in the Inspector. Every service property fetches a fresh reference
/// from the shared factory on each access, just as the inline factory calls do.
/// </summary>
public class ChooseGame : MonoBehaviour {
    [SerializeField]
    private GameObject gobjChooseGame;

    [SerializeField]
    private MyButton ChooseGameHidePanelMybutton;

    [SerializeField]
    private GameObject GobjGuideEvent;//永恒模式引导
    [SerializeField]
    private GameObject GobjDarkModeGuide;//暗黑模式引导
    [SerializeField]
    private GameObject GobjSpecialMode;//特殊模式关卡 金矿 源头
    [SerializeField]
    private GameObject GobjGuideStartNormalMode;//new to gameGuide

    [SerializeField]
    private BoxCollider NormalButtonBoxCollider;
    [SerializeField]
    private BoxCollider GobjEventBoxCollider;
    [SerializeField]
    private BoxCollider GobjDarkModeBoxCollider;

    [SerializeField]
    private HomePageEventButton EventBth;
    [SerializeField]
    private HomePageQianChong DarkModeBth;
    [SerializeField]
    private HomePageTravalButton NormalBth;

    [SerializeField]
    private Transform EntranceList;//event btn elements

    /// <summary>
    /// These are the local positions of EntranceList. The y value is -370 when LastEventEntrance
    /// reports NeedCancelMode and -180 otherwise.
    /// </summary>
    private Vector3 OnLastEvent = new Vector3(0, -180, 0);
    private Vector3 NotOnLastEvent = new Vector3(0, -370, 0);
    [SerializeField]
    private HomePageChooseModeUIBtnBase LastEventEntrance;

    /// <summary>
    /// This stays null until InitChooseGameBtn runs, which is why it is always invoked with ?.
    /// </summary>
    private Action<bool> ShowGuideHomeHidepanel;
    private INewbieGuideService guideService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService(); } }
    private GameStatisticsService gameStatistics { get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); } }
    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    /// <summary>
    /// Only subscribes here, and no observer is removed in the shown code. The handling of these
    /// notifications is done by methods on this component.
    /// </summary>
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CHECK_EVENT_GUIDE_HAVECOMPLETE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_CHOOSEGAME_BTH);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SPECIALMODE_GAMEBTN);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CHOOSEGAME_CLOSE_VIEW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SetAndroidBackBtnToCloseView);
    }
    /// <summary>
    /// Must run before the page is used. It stores the callback, shows the special-mode entrance
    /// only when the default character's IsSpecialLevelModel is set, lets NormalBth toggle the
    /// hide-panel button, and starts with the panel hidden.
    /// </summary>
    public void InitChooseGameBtn(Action<bool> showGuideHomeHidepanel)
    {
        this.ShowGuideHomeHidepanel = showGuideHomeHidepanel;
        CheckNeedShowSpecialMode();
        NormalBth.SetOnChangeModeList(EnabledChooseGameHidePanelMybutton);
        gobjChooseGame.SetActive(false);
    }
    void ChooseGamebt()//普通 点击trainning  开始游戏
    {
        RealShowChooseGamePage();
        // The page is shown first, so the travel-mode guide starts on top of an open panel. Its
        // completion callback makes the normal button shine.
        if (ElmeTiaDSer.isNeedShowWujinShouzhi())
        {
            GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.TravelMode, 1, null, () =>
            {
                NormalBth.ShowGuideAndShine(true);
            }, null, false);
        }
    }

    /// <summary>
    /// Opens the choose-game page unless a monster guide popup takes its place. In either case, the
    /// sound, the guide-state refresh, the tap statistic and the shine check at the end still run.
    /// </summary>
    void RealShowChooseGamePage()
    {
        if (LastEventEntrance.NeedCancelMode)
        {
            EntranceList.localPosition = NotOnLastEvent;
        }
        else
        {
            EntranceList.localPosition = OnLastEvent;
        }
        GobjGuideStartNormalMode.SetActive(false);
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("ChooseGame");
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_HIDE_GUIDE_TAPTOPLAY);

        // When no dark-mode guide is pending and any monster guide is due, only the popup is
        // shown. The back button is not rebound and gobjChooseGame stays inactive.
        if (!(JinXHomeUiController.NeedShowDarkModeGuide) && CheckNeedShowGuideStart())
        {
            SetPlayCordeGuide();
        }
        else
        {
            SetAndroidBackBtnToCloseView();
            // The first-click branch records its statistics only once, because it sets the
            // first-time flag. Later opens go to the second-click branch, which records only while
            // the second game has not started and also sets its own flag.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(1))
            {
                if (!gameStatistics.GetisFirstTimeClickChooseGame())
                {
                    if (ElmeTiaDSer.isUnlockTraval())
                    {
                        FlurryStatisticsGame.Guide_Comeplete_FirstLevel_TapToplayGuide();
                        gameStatistics.SetISFirstTimeClickChooseGame(true);

                        FlurryStatisticsGame.Guide_CompleteBuyWeaponFirstTapChooseGame(0);
                        FlurryStatisticsGame.GuideUnlockTravel(1);
                    }
                }
                else
                {
                    if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeClickChooseGame())
                    {
                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeStartGame())
                        {
                            FlurryStatisticsGame.Guide_Comeplete_SecondTime_TapToPlay();
                            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetISSecondTimeClickChooseGame(true);
                        }
                    }
                }
            }

            // The two branches differ only in the first check. The test setting needs guide 10201
            // done and 10200 not done, while the normal setting needs 10201 not done. Both fall
            // back to the need-click-choose-game flag.
            if (JinxServiceFactory.SharedJinxServiceFactory().isTestFirstGoldCity)
            {
                if ((!guideService.IsGuideOccured(10200))&&guideService.IsGuideOccured(10201))
                {
                    GobjGuideStartNormalMode.SetActive(true);
                }
                else if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisNeedClickChooseGame())
                {
                    GobjGuideStartNormalMode.SetActive(true);
                }
            }
            else
            {
                if (!guideService.IsGuideOccured(10201))
                {
                    GobjGuideStartNormalMode.SetActive(true);
                }
                else if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisNeedClickChooseGame())
                {
                    GobjGuideStartNormalMode.SetActive(true);
                }
            }
            gobjChooseGame.SetActive(true);
        }
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        CheckGuideHaveComplete();
        FlurryStatisticsGame.Home_Tap_to_Play_Times();

        // This runs even when the popup path was taken and the panel stayed hidden.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisNeedClickChooseGame())
        {
            NormalBth.ShowGuideAndShine(true);
        }
    }

    void SetAndroidBackBtnToCloseView()
    {
        // The back button is routed to ClickCloseView while the page is open. ClickCloseView
        // restores quit-game behaviour when it runs.
        AlneNorADManager.SetonClickAndBackBth(ClickCloseView);
    }
    void ClickCloseView()
    {
        // Asks the home page to check the tap-to-play guide again only before the second game has
        // started and while guide 10200 has not occurred.
        if (!gameStatistics.GetisSecondTimeStartGame())
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10200))
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_CHECK_GUIDE_TAPTOPLAY);
            }
        }
        AlneNorADManager.SetAndBackBthQuitGame();
        gobjChooseGame.SetActive(false);
    }

    void CheckGuideHaveComplete()
    {
        // Both guide objects are hidden first, so only the branch below decides which one is
        // visible.
        GobjGuideEvent.SetActive(false);
        GobjDarkModeGuide.SetActive(false);
        if (JinXHomeUiController.NeedShowDarkModeGuide == true)
        {
            ShowDarkModeGuide();
        }
        else
        {
            // Re-enables every entrance collider and the hide-panel button. This undoes the lock
            // that ShowDarkModeGuide applies.
            NormalButtonBoxCollider.enabled = true;
            ChooseGameHidePanelMybutton.enabled = true;

            GobjEventBoxCollider.enabled = true;
            GobjDarkModeBoxCollider.enabled = true;

            GobjGuideEvent.gameObject.SetActive(false);
            ShowGuideHomeHidepanel?.Invoke(false);
            GobjDarkModeGuide.SetActive(false);
        }
    }

    //不再是引导 主页上显示入口
    void ShowDarkModeGuide()
    {
        FlurryStatisticsGame.Guide_isStartDarkMode();
        // Disables the normal and event colliders and the hide-panel button, but keeps the
        // dark-mode collider, so the dark-mode entrance is the only one that can be tapped.
        NormalButtonBoxCollider.enabled = false;
        ChooseGameHidePanelMybutton.enabled = false;

        GobjEventBoxCollider.enabled = false;
        GobjDarkModeBoxCollider.enabled = true;

        GobjGuideEvent.gameObject.SetActive(false);
        ShowGuideHomeHidepanel?.Invoke(false);

        GobjDarkModeGuide.SetActive(true);
    }

    void guideEventChooseGamebt()
    {
        RealShowChooseGamePage();
    }
    /// <summary>
    /// Returns true if any of the three monster guides is pending. SetPlayCordeGuide then picks
    /// which one to show.
    /// </summary>
    public bool CheckNeedShowGuideStart()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowHugeMonsterGuide() ||
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowFlyMonsterAndFYZBGuide() ||
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowAoeMonsterGuide())
        {
            return true;
        }
        return false;
    }
    public void SetPlayCordeGuide()
    {
        // Checks in a fixed priority order: AOE first, then fly monster, then huge monster. Each
        // branch returns, so at most one popup opens per call.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowAoeMonsterGuide())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowPartyInvitePage(GuideType.AOEMONSTER);
            return;

        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowFlyMonsterAndFYZBGuide())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowPartyInvitePage(GuideType.FLYMONSTERANDFYZB);
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowHugeMonsterGuide())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowPartyInvitePage(GuideType.HUGEMONSTER);
            return;
        }
    }
    void CheckNeedShowSpecialMode()
    {
        bool bol = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsSpecialLevelModel;
        GobjSpecialMode.SetActive(bol);
    }

    /// <summary>
    /// Handed to NormalBth in InitChooseGameBtn, so the normal button can switch the hide-panel
    /// button on and off.
    /// </summary>
    void EnabledChooseGameHidePanelMybutton(bool enabled)
    {
        ChooseGameHidePanelMybutton.enabled = enabled;
    }
}
