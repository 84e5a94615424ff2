/*
 * A lazily created singleton that survives scene changes and launches a battle for each game mode.
 * Each public entry point updates guide and analytics flags, clears Player.isZiDongGuaJi for most
 * modes, and calls StartGame. StartGame stores the battle mode, play mode and optional CunQian
 * config in the game statistics service. RealStartGame then updates counters, tasks and guide
 * flags, and starts a coroutine that shows the loading cover and loads the game scene at frame
 * end. A separate pair of callbacks counts preloaded assets against a total reported by the asset
 * manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine.SceneManagement;
public class GameStarter : MonoBehaviour{

    /// <summary>
    /// Only SharedGameStarter sets this. On first access it creates a GameObject marked
    /// DontDestroyOnLoad, so the instance and the scene-switch coroutine it runs survive scene
    /// changes.
    /// </summary>
    private static GameStarter _sharedInstance=null;
    public static GameStarter SharedGameStarter
    {
        get
        {
            if (_sharedInstance == null)
            {
                GameObject instanceObject = new GameObject("Default GameStarter");
                DontDestroyOnLoad(instanceObject);
                _sharedInstance = instanceObject.AddComponent<GameStarter>();
            }
            return _sharedInstance;
        }
    }

    /// <summary>
    /// Each access asks the factory again; none of the three service properties caches its result.
    /// </summary>
    private GameStatisticsService m_GameStatistics
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }
    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get
        {
            return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        }
    }
    private RenWuJianTingManager mRenWuJianTingManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }

    //活动入口
    public void StartJinxEventGame()
    {
        // This analytics event is sent on every event start, before any of the guide checks below.
        FlurryStatisticsGame.Guide_UpgradeWeaponStartGame("Event");
        // The free-coin detail event fires only after guide 10200 has occurred and while the
        // complete-free-coin flag is still false; that flag is not set here, so it can fire on
        // each start.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10200))
        {
            if (!m_GameStatistics.GetCompelteFreeCoinStartGame())
            {
                FlurryStatisticsGame.Complete_FreeCoin_StartGame_Detail();
            }
        }

        // Second-start bookkeeping needs the first start to be recorded already; once the
        // second-start flag is set, later calls skip this block.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(1))
        {
            if (!m_GameStatistics.GetisSecondTimeStartGame())
            {
                if (m_GameStatistics.GetisFirstTimeStartGame())
                {
                    FlurryStatisticsGame.Guide_Comeplete_SecondTime_TapToStartGameByMode(GAMEPLAYMODE.JINXEVENT.ToString());
                    FlurryStatisticsGame.isSecondTimePlayGame = true;
                    m_GameStatistics.SetISSecondTimeStartGame(true);
                }
            }

        }
        Player.isZiDongGuaJi = false;
        StartGame(GAMEPLAYMODE.JINXEVENT, GameBattleMode.Normal);
    }

    //存钱关的几种启动方式
    public void StartChunJieMode(bool isLast, GameBattleMode battleMode,ICunQianGuanConfig config)
    {
        // Config is dereferenced here, so it must not be null. The current count is copied to
        // BeforeCunQianCount before the battle begins, and StartGame stores the same config object
        // for the battle.
        config.BeforeCunQianCount = config.CunQianCount;
        Player.isZiDongGuaJi = false;
        // isLast picks CHUNJIE_LAST, otherwise CHUNJIE_NORMAL; the battle mode passes through
        // unchanged.
        if (isLast)
        {
            StartGame(GAMEPLAYMODE.CHUNJIE_LAST,battleMode,config);
        }
        else
        {
            StartGame(GAMEPLAYMODE.CHUNJIE_NORMAL, battleMode, config);
        }
    }

    //打靶
    public void StartDaBaMode(bool isLast, GameBattleMode battleMode, ICunQianGuanConfig config)
    {
        // Same steps and same CHUNJIE play modes as StartChunJieMode; only the entry name differs.
        config.BeforeCunQianCount = config.CunQianCount;
        Player.isZiDongGuaJi = false;
        if (isLast)
        {
            StartGame(GAMEPLAYMODE.CHUNJIE_LAST, battleMode, config);
        }
        else
        {
            StartGame(GAMEPLAYMODE.CHUNJIE_NORMAL, battleMode, config);
        }
    }

    public void StartRouGeMode()
    {
        Player.isZiDongGuaJi = false;
        StartGame(GAMEPLAYMODE.RouGe,GameBattleMode.Normal);
    }

    public void StartCoinBattleMode()
    {
        Player.isZiDongGuaJi = false;
        StartGame(GAMEPLAYMODE.JINBI_EVENT,GameBattleMode.Normal);
    }

    public void StatDarkMode()
    {
        // Records one start for the dark-mode level index read just before, then starts DARK in
        // Normal battle mode.
        m_GameLevelModeStatisticsService.SetDarkModeLevelStartTimes(m_GameLevelModeStatisticsService.GetDarkModeIndex());
        Player.isZiDongGuaJi = false;
        StartGame(GAMEPLAYMODE.DARK,GameBattleMode.Normal);
    }
    public void StatLIGHTMode()
    {
        m_GameLevelModeStatisticsService.SetGoldCityModeLevelStartTimes(m_GameLevelModeStatisticsService.GetGoldCityModeIndex());
        // Guide 10510 is banned only if it has not already occurred when a LIGHT start begins.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10510))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10510, true);
        }
        Player.isZiDongGuaJi = false;
        m_GameLevelModeStatisticsService.SetDarkModeLevelStartTimes(m_GameLevelModeStatisticsService.GetDarkModeIndex());
        StartGame(GAMEPLAYMODE.LIGHT,GameBattleMode.Normal);
    }
    /// <summary>
    /// Shared by the three travel entry points below. Unlike the other entries, it leaves
    /// Player.isZiDongGuaJi unchanged, so the flag keeps whatever value it already had.
    /// </summary>
    public void StartTravel(GAMEPLAYMODE tempGamePlayMode)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetFreeCoinGuidePlayTime();
        if (m_GameStatistics.GetisNeedClickChooseGame())
        {
            m_GameStatistics.SetISNeedClickChooseGame(false);
        }

        // After guide 0 has occurred, the first call records the first start and the next call
        // records the second. From the third call on, neither branch runs. Each branch also logs
        // which unlock path was used.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
        {
            if (!m_GameStatistics.GetisFirstTimeStartGame())
            {
                FlurryStatisticsGame.Guide_FirstFreeGoBattle(tempGamePlayMode);
                m_GameStatistics.SetISFirstTimeStartGame(true);
                FlurryStatisticsGame.GuideUnlockTravel(GuideUnlockIntoBattle.My);
            }
            else
            {
                if (!m_GameStatistics.GetisSecondTimeStartGame())
                {
                    FlurryStatisticsGame.isSecondTimePlayGame = true;
                    FlurryStatisticsGame.Guide_SecondFreeGoBattle(tempGamePlayMode);
                    m_GameStatistics.SetISSecondTimeStartGame(true);
                    FlurryStatisticsGame.GuideUnlockTravel(GuideUnlockIntoBattle.Other);
                }

            }
        }
        if (JinxGoldCityPageContral.TravelLessShowCLoseToWujin)
        {
            JinxGoldCityPageContral.TravelLessShowCLoseToWujin = false;
        }

        // Weapon-upgrade analytics are logged with the mode name only after guide 1; the free-coin
        // detail check inside mirrors StartJinxEventGame.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(1))
        {
            FlurryStatisticsGame.Guide_UpgradeWeaponStartGame(tempGamePlayMode.ToString());
            if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10200))
            {
                if (!m_GameStatistics.GetCompelteFreeCoinStartGame())
                {
                    FlurryStatisticsGame.Complete_FreeCoin_StartGame_Detail();
                }
            }
        }

        StartGame(tempGamePlayMode, GameBattleMode.Normal);
    }


    public void StatEasyTravel()
    {
        StartTravel(GAMEPLAYMODE.EASYTTRAVEL);
    }

    public void StartHellTravel()
    {
        StartTravel(GAMEPLAYMODE.HELLTTRAVEL);
    }

    public void StartNormalTravel()
    {
        StartTravel(GAMEPLAYMODE.TRAVEL);
    }

    public void StartNewbieHuoDong()
    {
        Player.isZiDongGuaJi = false;
        // Uses the TRAVEL play mode with the NewbieHuoDong battle mode, and skips all the travel
        // guide bookkeeping that StartTravel does.
        StartGame(GAMEPLAYMODE.TRAVEL, GameBattleMode.NewbieHuoDong);
    }

    public void StartJinxNormalGame()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetFreeCoinGuidePlayTime();
        // The play mode comes from the stored flags. Dark is tested first, so when both the dark
        // and gold-city flags are true, DARK is chosen. Only the DARK and LIGHT branches clear
        // Player.isZiDongGuaJi.
        GAMEPLAYMODE gameModel;
        if (m_GameLevelModeStatisticsService.GetisDarkMode())
        {
            gameModel = GAMEPLAYMODE.DARK;
            Player.isZiDongGuaJi = false;
            m_GameLevelModeStatisticsService.SetDarkModeLevelStartTimes(m_GameLevelModeStatisticsService.GetDarkModeIndex());
        }
        else if (m_GameLevelModeStatisticsService.GetisGoldCityMode())
        {
            gameModel = GAMEPLAYMODE.LIGHT;
            Player.isZiDongGuaJi = false;
            m_GameLevelModeStatisticsService.SetGoldCityModeLevelStartTimes(m_GameLevelModeStatisticsService.GetGoldCityModeIndex());
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10510))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10510, true);
            }
        }
        else
        {
            // The TRAVEL branch repeats StartTravel's click-choose, first/second start and
            // flag-reset steps, so a change there needs a matching change here.
            gameModel = GAMEPLAYMODE.TRAVEL;
            if (m_GameStatistics.GetisNeedClickChooseGame())
            {
                m_GameStatistics.SetISNeedClickChooseGame(false);
            }
            if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            {
                if (!m_GameStatistics.GetisFirstTimeStartGame())
                {
                    FlurryStatisticsGame.Guide_FirstFreeGoBattle(gameModel);
                    m_GameStatistics.SetISFirstTimeStartGame(true);
                    FlurryStatisticsGame.GuideUnlockTravel(GuideUnlockIntoBattle.My);
                }
                else
                {
                    if (!m_GameStatistics.GetisSecondTimeStartGame())
                    {
                        FlurryStatisticsGame.isSecondTimePlayGame = true;
                        FlurryStatisticsGame.Guide_SecondFreeGoBattle(gameModel);
                        m_GameStatistics.SetISSecondTimeStartGame(true);
                        FlurryStatisticsGame.GuideUnlockTravel(GuideUnlockIntoBattle.Other);
                    }

                }
            }
            if (JinxGoldCityPageContral.TravelLessShowCLoseToWujin)
            {
                JinxGoldCityPageContral.TravelLessShowCLoseToWujin = false;
            }
        }

        // Runs for whichever mode was chosen above, so the analytics name may be DARK, LIGHT or
        // TRAVEL.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(1))
        {
            FlurryStatisticsGame.Guide_UpgradeWeaponStartGame(gameModel.ToString());
            if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10200))
            {
                if (!m_GameStatistics.GetCompelteFreeCoinStartGame())
                {
                    FlurryStatisticsGame.Complete_FreeCoin_StartGame_Detail();
                }
            }
        }
        StartGame(gameModel, GameBattleMode.Normal);
    }


    public void ReturnHomePage()
    {
        MgrLoadScene.instance.GoHomeScene(null);
    }


    /// <summary>
    /// Passing no config stores null, which replaces any config left from an earlier CunQian
    /// battle. All three values must be stored before RealStartGame, which reads the start mode
    /// back from the service.
    /// </summary>
    private void StartGame(GAMEPLAYMODE mode, GameBattleMode battleMode, ICunQianGuanConfig config = null)
    {
        m_GameStatistics.SetBattleModel(battleMode);
        m_GameStatistics.SetStartGameWay(mode);
        m_GameStatistics.SetCurBattleCunQianGuanConfig(config);
        RealStartGame();
    }

    //激活游戏
    private void RealStartGame()
    {
        // NeedShowInterAdAtPoint is set true after guide 10202; this method never resets it.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202))
        {
            SDKADTotalManager.NeedShowInterAdAtPoint = true;
        }
        // The UI timing is ended before StayInHomePageTime is read and summed under K_STAYHOME.
        m_GameStatistics.SetEndUITiming();
        FlurryStatisticsGame.Sum(GMKeys.K_STAYHOME, m_GameStatistics.StayInHomePageTime());
        FlurryStatisticsGame.Func_Home_Click_Btn_Times();
        // GoBattleTimesInfo is logged only when the second start has been recorded and the
        // easy-travel click flag is set; it reads the mode stored by StartGame.
        if (m_GameStatistics.GetisSecondTimeStartGame())
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GettISFirstTimeClickEasyTravelGame())
            {
                FlurryStatisticsGame.Guide_GoBattleTimesInfo(m_GameStatistics.GetStartGameMode());
            }
        }
        m_GameStatistics.AddStartBattleTimes();

        m_GameStatistics.SetPlayerLevelByStartGame(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level);

        if (m_GameStatistics.isNeedShowCompleteGuideTapToplay())
        {
            m_GameStatistics.SetCompleteGuideNeedTapToPlay(false);
        }

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_PLAY_QUASAVIK_LIGHT);
        TaskService.SharedTaskService.ResetDisposableTasks();
        if (JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetCurISTryingCloth())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().AddCurShiChuanUseTimes();
        }
        // Current data is cleared before the join count is added for the stored start mode; the
        // amount comes from FaLaoHuHang.JiaFaLao(1).
        m_GameStatistics.ClearCurrentData();
        JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().ClearAllAroundRenWuJinDu();
        mRenWuJianTingManager.AddJoinGameTimes(m_GameStatistics.GetStartGameMode(), FaLaoHuHang.JiaFaLao(1));
        // This static counter grows by one on every battle start and is not reset in this class.
        HomePopupControl.GaoQianTangChuangTiaoJian++;
        // HeiDong's home guide is enabled only once the LeiLi guide is finished, and only if it
        // was not already enabled.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().IsFinishGuide())
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetHeiDongCanShowHomeGuide())
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().SetHeiDongCanShowHomeGuide(true);
            }
        }
        // The coroutine is started by its string name, so renaming ShowSwicthSceneLoadingCover
        // without updating this string stops the scene switch with no compile error.
        StartCoroutine("ShowSwicthSceneLoadingCover");
    }

    IEnumerator ShowSwicthSceneLoadingCover()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_SHOW);
        // Waiting for end of frame lets the cover-show notification be handled and drawn before
        // the game scene load is requested.
        yield return new WaitForEndOfFrame();
        MgrLoadScene.instance.GoGameScene(null);
    }


    //预加载资源
    void StartPreLoadAsset()
    {
        // The asset manager reports the total through the first callback and each loaded asset
        // through the second.
        SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteGameAsset( IniteConfigSuccesCallBack, IniteAssetSuccesCallBack);
    }

    int MaxCount;
    bool CanMoveNext;
    int CurAddCount;
    /// <summary>
    /// Stores the expected total and clears CanMoveNext until enough asset callbacks arrive.
    /// </summary>
    void IniteConfigSuccesCallBack(int assetCount)
    {
        MaxCount = assetCount;
        CanMoveNext = false;
    }

    /// <summary>
    /// Each finished asset adds one to the count; with a total of 3, the third call sets
    /// CanMoveNext true.
    /// </summary>
    void IniteAssetSuccesCallBack()
    {
        CurAddCount++;
        if (CurAddCount >= MaxCount)
        {
            CanMoveNext = true;
        }
    }

}
