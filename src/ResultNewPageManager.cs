/*
 * Runs the end-of-battle result screen. On show, it saves data and hides the battle UI. It then
 * either raises the treasure-chest page or plays an optional interstitial ad before instantiating
 * the result prefab under this transform. ReallyGoToResult computes score, experience and
 * multiplier, hands them to ResultNewPageModel together with this manager and the
 * StartUnlockScreenNow callback, and records trophies and statistics. The unlock check,
 * next-button setup and triple-reward ad offer follow from there. ShowGameOverRankingUI records
 * end-of-game data once and returns home, while next and retry restart the game behind a loading
 * cover. The page model reference, the four round counters, mCurScore, Beishu and several static
 * flags are shared across these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using BrireRel;
using UnityEngine;
using Random = UnityEngine.Random;
using DarkEnum = UIColorType;

public class ResultNewPageManager : MonoBehaviour
{
    /// <summary>
    /// Shown or hidden only through ShowClickEffect.
    /// </summary>
    [SerializeField] private GameObject ClickEffect;

    /// <summary>
    /// Every service accessor below resolves through its shared factory or singleton on each
    /// access, so nothing is cached in this component.
    /// </summary>
    private Player mPlayer { get { return Player.sharedPlayer(); } }

    private GameStatisticsService mGameStatistics
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); }
    }

    private JinxEventService mEventService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService(); }
    }

    private INewbieGuideService mGuideService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService(); }
    }

    private ShanZhiManager mEquipmentService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); }
    }

    private RoleService mRoleService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService(); } }

    private GameLevelModeStatisticsService mGameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }

    private UnlockFunctionService mUnlockFunctionService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService(); } }

    private ShiChuanDataService mShiChuanService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService(); } }

    private JinxUserInfoService mUserInfoService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); } }
    private RenWuJianTingManager mRenWuJianTingManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); } }


    /// <summary>
    /// Read from the statistics service each time, so every mode check in this class reflects the
    /// mode the current game was started with.
    /// </summary>
    private GAMEPLAYMODE CurPlayMode { get { return mGameStatistics.GetStartGameMode(); } }
    
    /// <summary>
    /// True for both CHUNJIE and CHUNJIE_LAST; these modes skip the unlock screen, the
    /// triple-reward ad check and the score upload branch, and return home directly.
    /// </summary>
    private bool isChunJieMode { get { return CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST; } }

    /// <summary>
    /// Set in ReallyGoToResult from the instantiated prefab and cleared in JinxResultPageHide; most
    /// methods below dereference it, so they assume the page is currently shown.
    /// </summary>
    private ResultNewPageModel resultNewPageModel;

    /// <summary>
    /// Rebuilt from scratch on each CheckAllUnClockEquip call; static, so the last list is shared
    /// by all instances.
    /// </summary>
    private static List<JinxReward> ALLUnClockEquipRewardList;

    public static bool isNeedShowWujinGoHome = false;

    /// <summary>
    /// Guards ShowGameOverRankingUI so its end-of-game bookkeeping and home transition run at most
    /// once per component.
    /// </summary>
    private bool isReturnHome = false;

    /// <summary>
    /// Cleared when the page hides; while true, CheckShouldPlayADs returns before offering the
    /// triple reward.
    /// </summary>
    public static bool mIsGameTotalGuide = false;

    /// <summary>
    /// The popup to open on the home screen; ReturnHomePage consumes it and then resets it to
    /// GameToHome, so any other value applies to one return only.
    /// </summary>
    public static HomePopupType BackHomeTargetPopup = HomePopupType.GameToHome;

    /// <summary>
    /// The difficulty level used for monster and level display, read from the temporary save point;
    /// it drives the free-money and interstitial ad rules.
    /// </summary>
    private int curtrval { get { return mPlayer.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow(); } }

    private bool guideOccured30000
    {
        // Reports true whenever the color type is not Light, so the guide lookup is only consulted
        // in Light.
        get
        {
            if (DarkLightTool.mColorType.Value != DarkEnum.Light)
            {
                return true;
            }
            return mGuideService.IsGuideOccured(30000);
        }
    }

    /// <summary>
    /// Both strings are initialised in Start. Beishu is unwrapped by JieFaLaoZheng for the triple
    /// reward. mCurScore is replaced with the round score in ReallyGoToResult and compared in
    /// CheckHistoryHighScore.
    /// </summary>
    private string Beishu;
    private string mCurScore;

    #region UnityFunc
    void Start()
    {
        // Subscribes to the show, hide and return-home notifications; the handlers below share
        // those names.
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_RESULT_PAGE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_RESULT_PAGE_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_RETURN_TO_HOME_PAGE);

        Beishu = FaLaoHuHang.JiaFaLao(3);
        mCurScore = FaLaoHuHang.JiaFaLao(0);
    }
    #endregion

    #region ShowResultFunc
    /// <summary>
    /// A result page already exists as a child, so a repeated show notification does nothing rather
    /// than instantiating a second page.
    /// </summary>
    void JinxResultPageShow()
    {
        if (transform.childCount > 0)
            return;
        // User data is saved and recording stopped before any UI change, so later failures in this
        // flow do not lose the round's saved state.
        JinxHttpClien.SharedJinxHttpClien().SaveUserData();
        IOSHelper.shareInstance.RecStop();

        GameBattleManager.instance.BattleUiHide();
            GameBattleManager.instance.RemoveLeiLiRenWuCompleteJianTing();

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LIFE_BAR_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_EndSettlementEffect);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_CloseLoopCamEffect);
        // SaveInGameData receives SetUiJiShuCount as its callback; the four counters it fills are
        // what ReallyGoToResult later passes to InitCurRoundCollect.
        mPlayer.ingamedatamanager.temporarySavePointDataManager.SaveInGameData(SetUiJiShuCount);

        mPlayer.ShowRootMonster(false);
        InputManager.isInContralTips = false;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW); //关闭还有的辅助指令箭头
        // When a chest must be opened, only the chest page notification is posted; the result
        // prefab is not loaded from this branch.
        if (mPlayer.ingamedatamanager.temporarySavePointDataManager.NeedOpenTreasureChest())
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.NEW_JINX_IN_GAME_TREASURE_CHEST_PAGE_SHOW);
        }
        else
        {
            // The prefab load runs as the continuation of ShowInstlAD, so it starts only after the
            // ad finishes, fails or is skipped.
            ShowInstlAD(() =>
            {
                SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin("UI/JieSuanZZnew", ReallyGoToResult);
            });
        }
    }

    /// <summary>
    /// Callback for the loaded prefab: builds the page, then derives the round figures in order.
    /// The total score is refreshed with the raw round score before any event replacement below.
    /// </summary>
    private void ReallyGoToResult(GameObject obj)
    {
        ScreenshotTool.SetCanAutoPopupShareWindow(true);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_TASK_PAGE_HIDE);
        mAudioService.StopAudio("SFX_Heartbeat");

        GameObject resultPage = Instantiate(obj, transform);
        resultPage.transform.localPosition = Vector3.zero;
        resultPage.transform.localScale = Vector3.one;
        resultPage.transform.rotation = Quaternion.identity;
        resultPage.gameObject.SetActive(true);
        // The model is configured before ShowView, and ShowView runs before the score setters and
        // PreShowResultPageUI.
        resultNewPageModel = resultPage.GetComponent<ResultNewPageModel>();
        resultNewPageModel.SetMyManager(this);
        resultNewPageModel.SetStartUnlockScreenNow(StartUnlockScreenNow);
        resultNewPageModel.SetCurPlayMode(CurPlayMode);
        resultNewPageModel.ShowView();

        mPlayer.isControl = false;
        mPlayer.ingamedatamanager.EndCombo();
        mPlayer.ingamedatamanager.enterResultPage = true;
        mPlayer.isPause = false;

        // Paired with SetCanCloseResult, which sets this flag back to false once the page can be
        // closed.
        QiXunADManager.SetisOpenChest(true);
        float multiple = mGameStatistics.GetScoreMultiplierWithGameStart();//获取当前的触发时倍数
        int curRoundScore = mGameStatistics.GetCurrentRoundScore();
        mGameStatistics.RefreshTotalScore(curRoundScore);
        if (CurPlayMode == GAMEPLAYMODE.JINXEVENT)
        {
            JinxEventInfo eventInfo = mEventService.GetNewStartEventInfo();//获取并更新当前事件记录
           
            // Events whose rank_type is not "0" rank by a task total instead of points, so that
            // count replaces the round score for display and upload.
            if (eventInfo.rank_type != "0")     //事件是得分性质或者存活时间
            {
                curRoundScore = TaskService.SharedTaskService.GetCurrentGameRankTypeTotalCount();
            }
            resultNewPageModel.SetCurBattleGetScore(curRoundScore);
            UpDataEventResult(eventInfo, curRoundScore);
            //计算下不算事件倍数加成的总分，计算经验用
            var adtimes = mGameStatistics.GetEventAdditonScoreMultiplier();
            // Removes the event bonus from the score before deriving experience. Example: score
            // 3000, event multiplier 0.5, base multiple 1 gives 3000 / 1.5 * 1 = 2000 points and
            // 200 experience.
            float TempCurScore = mGameStatistics.GetCurrentRoundScore() * 1f / (adtimes + multiple) * multiple;
            resultNewPageModel.SetCurBattleGetExp(System.Convert.ToInt32(TempCurScore * 0.1f));
            
        }
        else
        {
            resultNewPageModel.SetCurBattleGetScore(curRoundScore);
            //获取非事件模式下的总分
            resultNewPageModel.SetCurBattleGetExp(System.Convert.ToInt32(curRoundScore * 0.1f));
        }
        mCurScore = FaLaoHuHang.JiaFaLao(curRoundScore);
        // The multiplier is sent as a percentage integer; 1.5 becomes 150.
        resultNewPageModel.SetCurBattleScoreMultiple(System.Convert.ToInt32(multiple * 100));
        resultNewPageModel.InitCurRoundCollect(uiMaxLevel, uiComboCount, uiPerfectCount, uiKillCount);
        resultNewPageModel.PreShowResultPageUI();

        if (CurPlayMode == GAMEPLAYMODE.JINBI_EVENT)
        {
            TrophyData finalTrophyData = mPlayer.ingamedatamanager.temporarySavePointDataManager.GetFinalTrophyData();
            // Coin events add the final trophy coin count to today's coin-battle total.
            mGameStatistics.AddTodayCoinBattleGetCoinCount(finalTrophyData.coinCount);
        }

        // First trophy save for this round with the flag false; DoubleRewardWatchSuccess later
        // saves again with the flag true.
        mPlayer.ingamedatamanager.temporarySavePointDataManager.NewResultSaveFinalTrophy(FaLaoHuHang.JiaFaLao(1), false);
        mGameStatistics.SetEndBattlegroundTiming();

        //触发免费弹窗
        int FreeReward_Travel = 4;
        bool GotFreeMoney = mGameStatistics.GotFreeMoney(curtrval);
        // Travel variant of the free-money rule. Example: curtrval 5 with an owned max level of 3
        // qualifies if guide 10202 has occurred; curtrval 3 never does.
        bool travelGotFreeMoney = curtrval >= FreeReward_Travel && JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() < FreeReward_Travel && mGuideService.IsGuideOccured(10202);
        if (GotFreeMoney || travelGotFreeMoney)
        {
            mGameStatistics.AddPlayOneTimesATMaxTravl(curtrval);
        }

        // First-game statistic only fires when the second game has not started yet.
        if (mGameStatistics.GetisFirstTimeStartGame() && !mGameStatistics.GetisSecondTimeStartGame())
        {
            FlurryStatisticsGame.Guide_FirstInResultPage(CurPlayMode);

        }
        // Read here before ShowNextBth clears isSecondTimePlayGame, so this statistic depends on
        // running ahead of the next-button setup.
        if (FlurryStatisticsGame.isSecondTimePlayGame)
        {
            FlurryStatisticsGame.Guide_SecondInResultPage(CurPlayMode);
        }

        if (mGameStatistics.GetisSecondTimeStartGame())
        {
            if (mGameStatistics.GettISFirstTimeClickEasyTravelGame())
            {
                FlurryStatisticsGame.Guide_FreeBattleInResultPage(CurPlayMode);
            }
        }

    }

    /// <summary>
    /// Safe to call without a page: the model is hidden only when set, but the guide flag is always
    /// cleared.
    /// </summary>
    void JinxResultPageHide()
    {
        if (resultNewPageModel != null)
        {
            resultNewPageModel.HideView();
            resultNewPageModel = null;
        }
        mIsGameTotalGuide = false;
    }

    /// <summary>
    /// Filled by the SaveInGameData callback and read only by InitCurRoundCollect in
    /// ReallyGoToResult.
    /// </summary>
    private int uiMaxLevel, uiComboCount, uiPerfectCount, uiKillCount;
    private void SetUiJiShuCount(int maxLevel, int comboCount, int perfectCount, int killCount)
    {
        uiMaxLevel = maxLevel;
        uiComboCount = comboCount;
        uiPerfectCount = perfectCount;
        uiKillCount = killCount;
    }

    /// <summary>
    /// Leaves the result page for the home scene, settling the trial cloth, the home popup and the
    /// sale flag first.
    /// </summary>
    void ReturnHomePage()
    {
        // A trial cloth with no uses left is stopped before the home scene loads.
        if (mShiChuanService.GetCurISTryingCloth() && mShiChuanService.GetCurShiChuanLeftTimes() <= 0)
        {
            mShiChuanService.StopTryingCloth();
        }
        JinXHomeUiController.curPopupType = BackHomeTargetPopup;//弹窗类型指定
        //精力与行动力数据更新
        if (JinXHomeUiController.curPopupType == HomePopupType.GameToHome)//打完任意一个战斗
        {
            int temTravel;// 当前关卡的场次倍数
            int mCurTravelIndex = Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow();//自由模式是两场才+1
            // In easy travel two games count as one stage. Example: index 5 gives (5 - 1) / 2 + 1
            // = 3, and index 6 also gives 3.
            if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL) temTravel = (mCurTravelIndex - 1) / 2 + 1;
            else temTravel = mCurTravelIndex;
            // The sale popup flag is set only when the reached stage exceeds the highest owned
            // level.
            if (temTravel > (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi()))
            {
                HomePopupControl_GameToHome.GameToHomeCanPopupHuGanSale = true;
            }
           
        }
        JinxResultPageHide();
        // Started by string, so the name must match the method exactly; this is
        // ShowSwicthSceneLoadingCover, distinct from ShowSwitchSceneLoadingCover used for retries.
        StartCoroutine("ShowSwicthSceneLoadingCover");
        mAudioService.StopBGM("BGM_ResultPage");
        // Reset after assignment above so the next return defaults to GameToHome.
        BackHomeTargetPopup = HomePopupType.GameToHome;
    }

    private IEnumerator ShowSwicthSceneLoadingCover()
    {
        // The loading cover is shown, and after 0.5 seconds the home scene load begins.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_SHOW);
        yield return new WaitForSeconds(0.5f);
        MgrLoadScene.instance.GoHomeScene();
    }

    /// <summary>
    /// Uploads the event result only while the event is OPEN, using the highest of the ranked,
    /// stored and current scores, and records that value locally first.
    /// </summary>
    void UpDataEventResult(JinxEventInfo info, int EventRuslt)
    {
        int result = GetRealUpdateEventScore(info, EventRuslt);
        if (mEventService.GetEventStatus(info) == JinxEventStatus.OPEN)
        {
            mEventService.SetEventResultHistoryAmount(result, info.id);
            EventResult _upDateEventResult = new EventResult();
            _upDateEventResult.event_id = info.id;
            _upDateEventResult.user_id = mUserInfoService.GetJinxUserId();
            // Progress is read for the first event task not yet complete, as chosen by
            // CheckEventProcessRewardComplete_ID.
            _upDateEventResult.progress = TaskService.SharedTaskService.GetTaskProgressCurrentCount(CheckEventProcessRewardComplete_ID(info));
            _upDateEventResult.result = result;
            _upDateEventResult.progress_rwded = 0;
            _upDateEventResult.nick_name = mUserInfoService.GetSelfNickName();
            _upDateEventResult.pic_string = mUserInfoService.GetSelfIConName();

            // Rewarded progress keeps the server value when rank info exists and stays 0
            // otherwise.
            if (mEventService.GetPlayerEventUserRankInfoById(info.id) != null)
            {
                _upDateEventResult.progress_rwded = mEventService.GetPlayerEventUserRankInfoById(info.id).progress_rwded;
            }
            _upDateEventResult.exts = mEventService.GetPlayerInfo(info.id);       //在event数据为空的情况下Exts将初始化
            string strJson = JsonMapper.ToJson(_upDateEventResult);
            mEventService.SaveUserRankScore(strJson);
        }
    }

    /// <summary>
    /// 调取接口时查询获得上传数据的排行榜成绩，防止接口请求成功时，把排行榜成绩刷成历史成绩
    /// </summary>
    /// <param name="EventRuslt"></param>
    /// <returns></returns>
    private int GetRealUpdateEventScore(JinxEventInfo info, int EventRuslt)
    {
        int RankingRusult = -1;  //排行榜上的名次
        int HistoryScore = mEventService.GetEventResultHistoryAmount(info.id);

        if (mEventService.GetPlayerEventUserRankInfoById(info.id) != null)
        {
            RankingRusult = mEventService.GetPlayerEventUserRankInfoById(info.id).result;
        }

        // Takes the highest of rank result (-1 when no rank info), stored history and this round.
        // Example: rank 800, history 1200, round 900 gives 1200.
        int realUpdateResult = Mathf.Max(RankingRusult, HistoryScore, EventRuslt);

        return realUpdateResult;
    }

    /// <summary>
    /// Walks the event's reward tiers in order and returns the task id of the first incomplete
    /// task; when every task is complete it returns the id for the last tier.
    /// </summary>
    int CheckEventProcessRewardComplete_ID(JinxEventInfo _jinxEventInfo)
    {
        for (int i = 0; i < _jinxEventInfo.eventLandRankRewardList.Count; i++)
        {
            int curEventTaskId = mEventService.GetEventTaskIdByEventId(_jinxEventInfo.id, i);
            JinxTask curJinxTask = mEventService.GetAssignEventTask(curEventTaskId);
            if (!TaskService.SharedTaskService.GetTaskIsComplete(curJinxTask.id))
            {
                return curEventTaskId;
            }
        }
        return mEventService.GetEventTaskIdByEventId(_jinxEventInfo.id, _jinxEventInfo.eventLandRankRewardList.Count - 1);
    }

    public void ShowClickEffect(bool show)
    {
        // SetActiveEx is used as the component's own extension for toggling the effect object.
        ClickEffect.SetActiveEx(show);
    }
    #endregion

    #region UnlockFunc
    /// <summary>
    /// Decides whether the result page goes through the unlock step. When it does not, the page is
    /// closed out, the next buttons are shown and the triple-reward ad is checked.
    /// </summary>
    public void StartUnlockScreenNow()
    {
        //雷力，因为在里面已经可以拿到宝箱中所有东西了，不需要再单独检查
        if (LeiLiAllDataManager.IsOpenLeiLi)
        {
            SetCanCloseResult();
            ShowNextBth();
            CheckShouldPlayADs();
            return;
        }
        //逍遥判断是否解锁常规自由
        if (!isChunJieMode && mGuideService.IsGuideOccured(7) && !Player.sharedPlayer().isGuide && ElmeTiaDSer.IsUnlockNormalTravel())
        {
            resultNewPageModel.StartUnlockItem();
        }
        else
        {
            SetCanCloseResult();
            ShowNextBth();
            //宝箱动画播放完，再播放广告
            CheckShouldPlayADs();
        }
    }

    /// <summary>
    /// Completes the unlock path. It checks equipment unlocks, then the triple-reward ad, then
    /// shows the next buttons.
    /// </summary>
    public void CloseUnlockScreenNow()
    {
        CheckAllUnClockEquip();
        CheckShouldPlayADs();
        ShowNextBth();
    }

    /// <summary>
    /// 根据对应解锁方式，检查是否有对应解锁物品
    /// </summary>
    private List<JinxReward> CheckUnClockEquipReward(ItemUnlockType Unclockway, int value)
    {
        // Returns one reward of count 1 per part reported for this unlock type and value; an empty
        // list when none qualify.
        List<JinxReward> tempUnlockList = new List<JinxReward>();
        List<IPartData> unlockPartdatalist = mEquipmentService.GetNoHaveSpecailGetwayEquipmentpart(0, Unclockway, value);
        if (unlockPartdatalist.Count > 0)
        {
            for (int i = 0; i < unlockPartdatalist.Count; i++)
            {
                JinxReward curConfig = new JinxReward();
                curConfig.rewardType = unlockPartdatalist[i].UniqueId;
                curConfig.rewardCount = 1;
                tempUnlockList.Add(curConfig);
            }
        }
        return tempUnlockList;
    }

    private void CheckAllUnClockEquip()
    {
        // Collects unlocks from five sources in order: total score, perfect count, combo count,
        // best travel and hair by role level.
        ALLUnClockEquipRewardList = new List<JinxReward>();
        int curScore = mGameStatistics.GetTotalScore();
        List<JinxReward> temUnCLockers = CheckUnClockEquipReward(ItemUnlockType.Score, curScore);  //判断积分解锁
        ALLUnClockEquipRewardList.AddRange(temUnCLockers);

        int PerfectCount = mGameStatistics.ReturnTotalPerfectCount();
        temUnCLockers = CheckUnClockEquipReward(ItemUnlockType.Perfect, PerfectCount);  //判断Perfect数量解锁
        ALLUnClockEquipRewardList.AddRange(temUnCLockers);

        int ComboCount = mGameStatistics.ReturnTotalComboCount();
        temUnCLockers = CheckUnClockEquipReward(ItemUnlockType.Combo, ComboCount);    //判断Combo连击次数解锁
        ALLUnClockEquipRewardList.AddRange(temUnCLockers);

        int normalTempMaxLevel = mGameStatistics.GetMaxTravel("NORMALTRAVEL");
        int helltTempMaxLevel = mGameStatistics.GetMaxTravel("HELLTTRAVEL");
        // Uses the higher of the normal and hell travel maxima. Example: normal 6 and hell 4
        // checks travel unlocks at 6.
        temUnCLockers = CheckUnClockEquipReward(ItemUnlockType.NorMalTraveled, (normalTempMaxLevel > helltTempMaxLevel) ? normalTempMaxLevel : helltTempMaxLevel);    //判断自由mod数量解锁
        ALLUnClockEquipRewardList.AddRange(temUnCLockers);

        temUnCLockers = CheckUnClockHairReward(); //判断发型解锁
        ALLUnClockEquipRewardList.AddRange(temUnCLockers);

        // 如果有解锁物品，弹出提示窗口
        if (ALLUnClockEquipRewardList.Count > 0)
        {
            resultNewPageModel.OnShowChestUI();
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetUnlockRewardlistlist(ALLUnClockEquipRewardList);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() => { resultNewPageModel.OnCloseChestUI(); });
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowUnlockPage();
        }
    }
    
    /// <summary>
    /// Offers hair parts whose unlock type is role level and whose cost is at or below the default
    /// character's level. Parts whose IsOwn, passed through JieFaLaoZi, equals the UniqueId plus
    /// "_8888" are skipped. A null part list yields an empty list.
    /// </summary>
    private List<JinxReward> CheckUnClockHairReward()
    {
        int curMaxLevel = mRoleService.GetDefaultCharacter().level;
        List<JinxReward> tempUnlockList = new List<JinxReward>();
        List<IPartData> unlockPartdatalist = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetZBPartDatasByPartType(ZBPartType.FaXing);
        if (unlockPartdatalist != null)
        {
            for (int i = 0; i < unlockPartdatalist.Count; i++)
            {
                if (!FaLaoHuHang.JieFaLaoZi(unlockPartdatalist[i].IsOwn).Equals(unlockPartdatalist[i].UniqueId + "_8888") && unlockPartdatalist[i].UnlockConfig.UnlockType == ItemUnlockType.JueSeLevel)   //检查所有解锁配置为角色等级的发型是否全部解锁
                {
                    if (FaLaoHuHang.JieFaLaoZheng(unlockPartdatalist[i].UnlockConfig.UnlockCost) <= curMaxLevel)    //检查当前发型解锁是否超过目前当前角色等级可解锁发型等级
                    {
                        JinxReward curConfig = new JinxReward();
                        curConfig.rewardType = unlockPartdatalist[i].UniqueId;
                        curConfig.rewardCount = 1;
                        tempUnlockList.Add(curConfig);
                    }
                }
            }
        }
        return tempUnlockList;
    }
    #endregion

    #region ResultFunc
    /// <summary>
    /// 结算结束，开始显示按钮
    /// </summary>
    void SetCanCloseResult()
    {
        // Ends the chest-open state set in ReallyGoToResult and routes the back button to the
        // model's home click.
        QiXunADManager.SetisOpenChest(false);
        QiXunADManager.SetonClickAndBackBth(resultNewPageModel.ClickHome);
    }

    /// <summary>
    /// Selects the next-button layout by mode; modes not listed in the switch leave the buttons
    /// unchanged.
    /// </summary>
    private void ShowNextBth()
    {
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.LIGHT:
                resultNewPageModel.SetButtonToLight();

                break;
            case GAMEPLAYMODE.DARK:
                resultNewPageModel.SetButtonToDark();
                break;
            case GAMEPLAYMODE.JINXEVENT:
                resultNewPageModel.SetButtonToEvent();
                break;
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.RouGe:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                resultNewPageModel.SetButtonToChunJie();
                break;
            case GAMEPLAYMODE.TRAVEL:
            case GAMEPLAYMODE.EASYTTRAVEL:
            case GAMEPLAYMODE.HELLTTRAVEL:
                resultNewPageModel.SetButtonToTravel();
                break;
            case GAMEPLAYMODE.JINBI_EVENT:
                resultNewPageModel.SetButtonToCoinEvent();
                break;

        }


        // The guide statistics below fire only for modes other than DARK, LIGHT and JINXEVENT.
        if (CurPlayMode != GAMEPLAYMODE.DARK && CurPlayMode != GAMEPLAYMODE.LIGHT && CurPlayMode != GAMEPLAYMODE.JINXEVENT)
        {
            if (mGameStatistics.GetisFirstTimeStartGame() && !mGameStatistics.GetisSecondTimeStartGame())
            {
                FlurryStatisticsGame.Guide_FirstInResultPageShowNextBtn(CurPlayMode);
            }
            if (!mGameStatistics.GetisSecondTimeStartGame())
            {
                FlurryStatisticsGame.GuideUnlockTravel(FlurryStatisticsGame.GuideUnlockTravelStep.UItravel2Differenceanimation);
            }
            if (FlurryStatisticsGame.isSecondTimePlayGame)
            {
                FlurryStatisticsGame.Guide_SecondInResultPageShowNextBtn(CurPlayMode);
            }
        }
        // Cleared here, after JinxResultPageShow and the check above have read it, so the
        // second-game statistics fire once.
        if (FlurryStatisticsGame.isSecondTimePlayGame)
        {
            FlurryStatisticsGame.isSecondTimePlayGame = false;
        }

        if (mGameStatistics.GetisSecondTimeStartGame())
        {
            if (mGameStatistics.GettISFirstTimeClickEasyTravelGame())
            {
                FlurryStatisticsGame.Guide_FreeBattlePageShowNextBtn(CurPlayMode);
            }
        }
    }

    // 播放插屏广告
    private void ShowInstlAD(Action onFinishInstlAD)
    {
        // Runs the continuation on every path: immediately when no ad is due or needed, after the
        // coin tips on success, and before the network popup on failure.
        if (SDKADTotalManager.NeedShowInterAdAtPoint)
        {
            string strMilliseconds = DateTime.Now.Millisecond.ToString();
            // The current millisecond is passed into the level lookup, and the "|" plus
            // millisecond suffix is removed before parsing the text as CountryLevel.
            CountryLevel curLocation = EnumGetter<CountryLevel>.GetEnum(FaLaoHuHang.JieFaLaoZi(mUserInfoService.GetCurRenLeiLevel(strMilliseconds)).Replace("|" + strMilliseconds, ""));
            bool needPlayInstlAD = false;
            Debug.Log("国家等级===" + curLocation);
            switch (curLocation)
            {
                // Level B needs a character above level 15; then LIGHT and DARK always play, and
                // other modes play only when curtrval is at least 7. Level C always plays, and
                // other levels never.
                case CountryLevel.B:
                    if (mRoleService.GetDefaultCharacter().level <= 15)
                    {
                        break;
                    }
                    switch (CurPlayMode)
                    {
                        case GAMEPLAYMODE.LIGHT:
                            needPlayInstlAD = true;
                            break;
                        case GAMEPLAYMODE.DARK:
                            needPlayInstlAD = true;
                            break;
                        default:
                            if (curtrval >= 7)
                            {
                                needPlayInstlAD = true;
                            }
                            break;
                    }
                    break;
                case CountryLevel.C:
                    needPlayInstlAD = true;
                    break;
            }

            if (needPlayInstlAD)
            {
                Debug.Log("开始播放插屏广告");
                SDKADTotalManager.sharedInstance.ShowInstl(() =>
                {
                    Debug.Log("播放插屏广告成功");
                    UpInstlShowDateForAdjust();
                    // On success the continuation is handed to the coin tips popup rather than
                    // invoked here.
                    JinxCommonPopup.jinxCommonPopupInstance.ShowADCoinsTips(onFinishInstlAD);
                }, (string fail) =>
                {
                    Debug.Log("播放插屏广告失败");
                    onFinishInstlAD?.Invoke();
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
                // Cleared right after the request regardless of its outcome; the retry methods set
                // it back to true for the next result page.
                SDKADTotalManager.NeedShowInterAdAtPoint = false; //设置重置
            }
            else
            {
                Debug.Log("可不用播放插屏广告");
                onFinishInstlAD?.Invoke();
            }
        }
        else
        {
            Debug.Log("NeedShowInterAdAtPoint 可不用播放插屏广告");
            onFinishInstlAD?.Invoke();
        }
    }

    private void UpInstlShowDateForAdjust()
    {
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.LIGHT:
                break;
            case GAMEPLAYMODE.DARK:
                break;
            case GAMEPLAYMODE.TRAVEL:
                break;
            case GAMEPLAYMODE.JINXEVENT:
                break;
        }
    }

    /// <summary>
    /// Runs the end-of-game bookkeeping and home transition only on the first call; the fever and
    /// guide-step lines at the end run on every call.
    /// </summary>
    public void ShowGameOverRankingUI()
    {
        if (isReturnHome == false)
        {
            isReturnHome = true;
            // Kills every active DOTween tween, not only this page's.
            DOTween.KillAll();
            RoleService tempService = mRoleService;
            IOSHelper.shareInstance.RecDiscard();
            int mPlayerRoleLevel = tempService.GetCharacter(tempService.GetdefaultCharacterId()).level;
            mGameStatistics.SetPlayerLevelByEndGame(mPlayerRoleLevel);
            FlurryStatisticsGame.Result_Playerinfo();//角色数值相关打点
            FlurryStatisticsGame.Func_Game_Buy_Tool();//广告打点
            // The stage before and after the battle are compared so the max-stage statistic fires
            // only on improvement.
            int BeforeTravel = mPlayer.ingamedatamanager.temporarySavePointDataManager.BeforeMaxLevel();//战斗前段位
            int _tempMaxTrave = mGameStatistics.GetMaxTravel();//战斗后段位
            updataRoleMaxtravel(BeforeTravel, _tempMaxTrave);
            updataRoleLevelFlurry();
            // Final trophy data is reset before leaving, after the coin event read it in
            // ReallyGoToResult.
            mPlayer.ingamedatamanager.temporarySavePointDataManager.ResetFinalTrophyData();
            if (CurPlayMode == GAMEPLAYMODE.JINXEVENT)
            {
                mEventService.SetReturnFromResult(true);
                ReturnHomePage();
            }
            else if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.LIGHT)
            {
                if (CurPlayMode == GAMEPLAYMODE.DARK)
                {
                    mGameLevelModeStatisticsService.SetisDarkMode(false);
                    mGameLevelModeStatisticsService.SetisFromDarkModeResult(true);

                }
                else if (CurPlayMode == GAMEPLAYMODE.LIGHT)
                {
                    mGameLevelModeStatisticsService.SetisGoldCityMode(false);
                    mGameLevelModeStatisticsService.SetisFromGoldCityModeResult(true);
                }
                ReturnHomePage(); ;
            }
            else if (isChunJieMode)
            {
                ReturnHomePage();
            }
            else
            {
                if (!guideOccured30000)
                {
                    FlurryStatisticsGame.Guide_NewbieTravel_ClickResultNext(FlurryStatisticsGame.Guide_NewbieTravel_ClickResultNextStep.GiveUpNewbieTravel);
                }
                FlurryStatisticsGame.Game_Result_ClickNextBtn_ForFever();
                FlurryStatisticsGame.Game_Result_ClickNextBtn_ForSecondTimePlay();
                int curRoundScore = mGameStatistics.GetCurrentRoundScore();
                int aWeekMaxScore = FaLaoHuHang.JieFaLaoZheng(mGameStatistics.GetAWeekMaxScoreInRank());
                int localNeedUpScore = FaLaoHuHang.JieFaLaoZheng(mGameStatistics.GetNeedUpScoreInLocal());
                // Any locally stored pending score acts as a floor. Example: round 5000 with
                // pending 8000 uses 8000.
                if (curRoundScore < localNeedUpScore)
                {
                    curRoundScore = localNeedUpScore;
                }
                if (mRoleService.GetDefaultCharacter().IsSpecialLevelModel || Player.sharedPlayer().isGuide)
                {
                    ReturnHomePage();
                }
                else
                {
                    // Continuing the example, a weekly max of 7000 marks the upload and stores
                    // 8000 as pending; a weekly max of 9000 leaves both unchanged.
                    bool needUpScore = curRoundScore > aWeekMaxScore;
                    if (needUpScore == true)
                    {
                        updataBestScroeForAdjust(curRoundScore, aWeekMaxScore);
                        GameStatisticsServiceImpl.isNeedUpScoreData = true;
                        mGameStatistics.SetNeedUpScoreInLocal(FaLaoHuHang.JiaFaLao(curRoundScore));
                    }
                    ReturnHomePage();
                }
            }
        }
        if (FlurryStatisticsGame.isFeverLevel)
        {
            FlurryStatisticsGame.isFeverLevel = false;
        }
        if (!mGameStatistics.GetisSecondTimeStartGame())
        {
            FlurryStatisticsGame.GuideUnlockTravel(FlurryStatisticsGame.GuideUnlockTravelStep.BtnNext);
        }
    }

    //更新角色最大通关段位-FLURRY
    void updataRoleMaxtravel(int BeforeTravel, int _tempMaxTrave)
    {
        // Stage statistics run only when the stage rose.
        if (_tempMaxTrave > BeforeTravel)
        {
            //更新最高段位打点
            updataRoleTravelForAdjust(_tempMaxTrave, BeforeTravel);
        }
        FlurryStatisticsGame.Result_Game_MaxTravel_Info();
    }
    //更新最高段位打点
    void updataRoleTravelForAdjust(int _TemMaxTravel, int BeforeTravel)
    {
        if (_TemMaxTravel >= 2)
        {

        }
        if (_TemMaxTravel >= 3)
        {

        }
        if (_TemMaxTravel >= 4)
        {

        }
        if (_TemMaxTravel >= 5)
        {

        }
        if (_TemMaxTravel >= 6)
        {

        }
        if (_TemMaxTravel >= 7)
        {

        }
        if (_TemMaxTravel >= 8)
        {

        }
        if (_TemMaxTravel >= 9)
        {

        }
        if (_TemMaxTravel >= 10)
        {

        }
    }
    //角色等级提升打点-FLURRY
    void updataRoleLevelFlurry()
    {
        // Compares the role level now with the level recorded at game start.
        if (mRoleService.GetDefaultCharacter().level > mGameStatistics.GetPlayerLevelByStartGame())
        {
            FlurryStatisticsGame.Result_Level_Total();
        }
    }
    //本局最佳积分打点-ADJUST
    void updataBestScroeForAdjust(int BestScore, int aweekBestScore)
    {
        if (BestScore >= 3000 && aweekBestScore < 3000)
        {

        }
        if (BestScore >= 6000 && aweekBestScore < 6000)
        {

        }
        if (BestScore >= 12000 && aweekBestScore < 12000)
        {

        }
        if (BestScore >= 18000 && aweekBestScore < 18000)
        {

        }
        if (BestScore >= 35000 && aweekBestScore < 35000)
        {

        }
        if (BestScore >= 70000 && aweekBestScore < 70000)
        {

        }
        if (BestScore >= 100000 && aweekBestScore < 100000)
        {

        }
        if (BestScore >= 200000 && aweekBestScore < 200000)
        {

        }
        if (BestScore >= 350000)
        {

        }
    }
    /// <summary>
    /// Skipped while event mode is active. Otherwise it compares mCurScore against the history
    /// maximum and, on a new record, shows the best-score tip and plays a sound.
    /// </summary>
    public void CheckHistoryHighScore()
    {
        //活动中不刷新排行榜
        if (!mEventService.GetEventModeStatus())
        {
            bool newHighScore = mGameStatistics.RefreshHistoryMaxScore(mCurScore);
            if (newHighScore)
            {
                string Method = "DelayRefreshHighScore";
                // Stopping by name before restarting leaves a single pending tip even if this is
                // called twice within 0.1 seconds.
                StopCoroutine(Method);
                StartCoroutine(Method);
                mAudioService.PlaytAudio("SFX_Checkbox_Open", 1.0f, false);
            }
        }
    }
    private IEnumerator DelayRefreshHighScore()
    {
        yield return new WaitForSeconds(0.1f);
        resultNewPageModel.SetIsBestScoreTips(true);
    }

    /// <summary>
    /// Opens the future box popup with SetCanCloseResult as its first callback. A received reward
    /// is shown through the chest UI, and closing the chest hides that UI and notifies the model.
    /// </summary>
    public void ClickCunQianGuan(ICunQianGuanConfig config)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowFutureBox(SetCanCloseResult,
            (reward) =>
            {
                resultNewPageModel.OnShowChestUI();
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, () =>
                {
                    resultNewPageModel.OnCloseChestUI();
                    resultNewPageModel.OnLingQuWeiLaiHeZi();
                }, GetRewardWay.Normal);
            },
            config, null);
    }
    #endregion

    #region ChuFangChestRelated

    #region NewFunc
    /// <summary>
    /// Next advances LIGHT and DARK to the following level index. Example: dark index 4 sets dark
    /// mode on and index 5 before restarting. Other modes just retry.
    /// </summary>
    public void OnClickNext()
    {
        GAMEPLAYMODE mode = CurPlayMode;
        switch (mode)
        {
            case GAMEPLAYMODE.LIGHT:
                int nextGoldCityIndex = mGameLevelModeStatisticsService.GetGoldCityModeIndex() + 1;
                mGameLevelModeStatisticsService.SetisGoldCityMode(true);
                mGameLevelModeStatisticsService.SetGoldCityModeIndex(nextGoldCityIndex);
                RetryGoldCityGame(nextGoldCityIndex);
                break;
            case GAMEPLAYMODE.DARK:
                int nextIndex = mGameLevelModeStatisticsService.GetDarkModeIndex() + 1;
                mGameLevelModeStatisticsService.SetisDarkMode(true);
                mGameLevelModeStatisticsService.SetDarkModeIndex(nextIndex);
                RetryDarkGame(nextIndex);
                break;
            default:
                WuJinRetry();
                break;
        }

    }

    /// <summary>
    /// Retry replays the current LIGHT or DARK index. After choosing the restart, it clears LeiLi
    /// progress and counts another join for this mode; OnClickNext does neither.
    /// </summary>
    public void OnClickRetry()
    {
        GAMEPLAYMODE mode = CurPlayMode;
        switch (mode)
        {
            case GAMEPLAYMODE.LIGHT:
                int curNum = mGameLevelModeStatisticsService.GetGoldCityModeIndex();
                RetryGoldCityGame(curNum);
                break;
            case GAMEPLAYMODE.DARK:
                int levelNum = mGameLevelModeStatisticsService.GetDarkModeIndex();
                RetryDarkGame(levelNum);
                break;
            default:
                WuJinRetry();
                break;
        }

        JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().ClearAllAroundRenWuJinDu();
        mRenWuJianTingManager.AddJoinGameTimes(CurPlayMode, FaLaoHuHang.JiaFaLao(1));
    }

    private void RetryDarkGame(int levelNum)
    {
        // Marks an interstitial as due at the next result page, which ShowInstlAD reads and
        // clears.
        SDKADTotalManager.NeedShowInterAdAtPoint = true;
        FlurryStatisticsGame.LevelMode_startDetail(levelNum);
        mGameLevelModeStatisticsService.SetDarkModeLevelStartTimes(levelNum);
        RetryGame();
    }

    private void RetryGoldCityGame(int levelNum)
    {
        SDKADTotalManager.NeedShowInterAdAtPoint = true;
        FlurryStatisticsGame.GoldCityLevelMode_startDetail(levelNum);
        mGameLevelModeStatisticsService.SetGoldCityModeLevelStartTimes(levelNum);
        RetryGame();

    }

    private void WuJinRetry()
    {
        SDKADTotalManager.NeedShowInterAdAtPoint = true;
        // If the current level is one of the three guide maps, that guide's level is queued for
        // preload again; at most one guide matches.
        if (mPlayer.RealCurrectLevelName == mUnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
        {
            mUnlockFunctionService.AddPreloadLevel(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE, true);
        }
        else if (mPlayer.RealCurrectLevelName == mUnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
        {
            mUnlockFunctionService.AddPreloadLevel(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE, true);
        }
        else if (mPlayer.RealCurrectLevelName == mUnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
        {
            mUnlockFunctionService.AddPreloadLevel(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE, true);
        }
        RetryGame();

    }
    /// <summary>
    /// Stopped by name first so repeated clicks restart the cover coroutine rather than running it
    /// twice.
    /// </summary>
    private void RetryGame()
    {
        string Method = "ShowSwitchSceneLoadingCover";
        StopCoroutine(Method);
        StartCoroutine(Method);
    }

    //显示转圈的遮罩层
    private IEnumerator ShowSwitchSceneLoadingCover()
    {
        // The model's chest UI state is set before the cover so the result page is in that state
        // during the 0.5 second wait before the game restarts.
        resultNewPageModel.OnShowChestUI();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_SHOW);
        yield return new WaitForSeconds(0.5f);
        StartGameNoChangeScene();
    }

    /// <summary>
    /// Restarts the game scene directly, preparing trial cloth use and start-of-game statistics
    /// first.
    /// </summary>
    private void StartGameNoChangeScene()
    {
        // Order matters: an exhausted trial is stopped first, so only a trial still active
        // afterwards has another use counted.
        if (mShiChuanService.GetCurISTryingCloth() && mShiChuanService.GetCurShiChuanLeftTimes() <= 0)
        {
            mShiChuanService.StopTryingCloth();
        }
        if (mShiChuanService.GetCurISTryingCloth())
        {
            mShiChuanService.AddCurShiChuanUseTimes();
        }
        mGameStatistics.SetStartGameWay(CurPlayMode);
        mGameStatistics.SetEndUITiming();
        FlurryStatisticsGame.Sum(GMKeys.K_STAYHOME, mGameStatistics.StayInHomePageTime());
        FlurryStatisticsGame.Func_Home_Click_Btn_Times();   //按钮点击时间
        mGameStatistics.SetPlayerLevelByStartGame(mRoleService.GetDefaultCharacter().level);
        // Disposable tasks and current round data are reset before the game scene loads.
        TaskService.SharedTaskService.ResetDisposableTasks();
        mGameStatistics.ClearCurrentData();
        mAudioService.StopBGM("BGM_ResultPage");
        MgrLoadScene.instance.GoGameScene();

    }
    #endregion

    #region RelatedToAD
    public void CheckShouldPlayADs()
    {
        // ChunJie, RouGe and the total guide never offer the triple reward, nor does a result
        // without trophies.
        if (isChunJieMode || CurPlayMode == GAMEPLAYMODE.RouGe || mIsGameTotalGuide) return;

        if (!mPlayer.ingamedatamanager.temporarySavePointDataManager.NewResuleHaveTrophy())
            return;

        bool ispaly = false;
        // Characters flagged IsGameOver3timeRewardNoAD get the triple reward at once with the
        // button hidden; others see the ad button.
        if (mRoleService.GetDefaultCharacter().IsGameOver3timeRewardNoAD)
        {
            DoubleRewardWatchSuccess(false, true);
        }
        else
        {
            ispaly = true;
        }
        resultNewPageModel.Show3BeiADButton(ispaly);
        if (ispaly)
        {
            TongjiFanBeiRewardWatchAD();
        }
    }

    private void TongjiFanBeiRewardWatchAD()
    {
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.LIGHT:
                break;
            case GAMEPLAYMODE.DARK:
                break;
            case GAMEPLAYMODE.TRAVEL:
                break;
            case GAMEPLAYMODE.JINXEVENT:
                break;
        }
    }

    //观看视频赠送羽毛或是赠送取消广告视频后
    private void DoubleRewardWatchSuccess(bool isUseJuan, bool isNotAd)
    {
        // The flags select which step 0 statistic is logged; step 1 is always logged with both
        // flags.
        if (isUseJuan)
        {
            FlurryWatchAd(0, true, false);
        }
        if (isNotAd)
        {
            FlurryWatchAd(0, false, true);
        }
        FlurryWatchAd(1, isUseJuan, isNotAd);
        // The reward tween is queued for when the triple animation finishes, then the triple state
        // is set and the ad button hidden.
        resultNewPageModel.Set3BeiAnimationFinishEvent(StartTweenDuoBeiCurRoundReward);
        resultNewPageModel.SetIs3Bei(true);
        resultNewPageModel.Show3BeiADButton(false);
        // The second trophy save passes Beishu's unwrapped value minus one with the flag true,
        // after the first save in ReallyGoToResult.
        int baseReward = FaLaoHuHang.JieFaLaoZheng(Beishu);
        mPlayer.ingamedatamanager.temporarySavePointDataManager.NewResultSaveFinalTrophy(FaLaoHuHang.JiaFaLao(baseReward - 1),true);
        mAudioService.PlayYinXiao("SFX_Checkbox_Open", 1f);
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.DARK:
                FlurryStatisticsGame.WatchAD_DoubleReward_FromDarkMode(mGameLevelModeStatisticsService.GetDarkModeIndex(), true);
                break;
            case GAMEPLAYMODE.LIGHT:
                FlurryStatisticsGame.WatchAD_DoubleReward_FromGoldCityMode(mGameLevelModeStatisticsService.GetGoldCityModeIndex(), true);
                break;
            case GAMEPLAYMODE.JINXEVENT:
                FlurryStatisticsGame.WatchAD_DoubleReward_FromEvent(mEventService.GetNewStartEventInfo().id, true);
                break;
            default:
                FlurryStatisticsGame.WatchAD_DoubleReward_FromNormal(true);
                break;
        }
        // The daily triple-reward report runs only for characters without the no-ad flag.
        if (!mRoleService.GetDefaultCharacter().IsGameOver3timeRewardNoAD)
        {
            WatchADSuccessGet3BeiRewardUpdateAdjust();
        }
    }

    /// <summary>
    /// Animates the round reward using Beishu's unwrapped value as the multiplier.
    /// </summary>
    private void StartTweenDuoBeiCurRoundReward()
    {
        resultNewPageModel.StartTweenDuoBeiCurRoundReward(FaLaoHuHang.JieFaLaoZheng(Beishu));
    }

    /// <summary>
    /// "双倍奖励，每日成功触发3次"(双倍奖励的具体条件：观看广告，或是损耗局内消耗品双倍卡卡卷) 3次或是3次以上的行为上报Adjust
    /// </summary>
    private void WatchADSuccessGet3BeiRewardUpdateAdjust()
    {
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.LIGHT:
                break;
            case GAMEPLAYMODE.DARK:
                break;
            case GAMEPLAYMODE.TRAVEL:
                break;
            case GAMEPLAYMODE.JINXEVENT:
                break;
        }
    }
    /// <summary>
    /// With ads required, the voucher window gets two callbacks: the first runs the ad coroutine,
    /// the second grants the reward with isUseJuan true. Otherwise it grants directly with isNotAd
    /// true.
    /// </summary>
    public void OnClick3Bei()
    {
        if (!mRoleService.GetDefaultCharacter().IsGameOver3timeRewardNoAD)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                string Method = "WatchADGetDoubleReward";
                StopCoroutine(Method);
                StartCoroutine(Method);
            }, () => { DoubleRewardWatchSuccess(true, false); });
        }
        else
        {
            DoubleRewardWatchSuccess(false, true);
        }
    }
    /// <summary>
    /// 观看地点广告
    /// </summary>
    /// <returns></returns>
    IEnumerator WatchADGetDoubleReward()
    {
        // Buttons are frozen and a spinner shown for ADwaitTime seconds before the ad is
        // requested, so no second click reaches it meanwhile.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        // Only success grants the reward, and no failure callback is passed. OnStartPlayAd logs
        // step 0 when playback starts.
        SDKADTotalManager.sharedInstance.ShowAd(() => { DoubleRewardWatchSuccess(false, false); }, null, GetADWeiZhi(), 0, OnStartPlayAd);
    }

    private void FlurryWatchAd(int step, bool ifAdCoin, bool ifNoAdPack)
    {
        // The statistic label is the ad position followed by the settlement triple-reward text.
        FlurryStatisticsGame.FlurryWatchAd(step, $"{GetADWeiZhi()}模式结算3倍奖励", ifAdCoin, ifNoAdPack);
    }

    private void OnStartPlayAd()
    {
        FlurryWatchAd(0, false, false);
    }

    private ADWeiZhi GetADWeiZhi()
    {
        // Modes not listed, such as LIGHT and the ChunJie modes, keep TreeRewardEasy.
        ADWeiZhi curwei = ADWeiZhi.TreeRewardEasy;
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.DARK:
                curwei = ADWeiZhi.TreeRewardDark;
                break;
            case GAMEPLAYMODE.JINXEVENT:
                curwei = ADWeiZhi.TreeRewardEvent;
                break;
            case GAMEPLAYMODE.EASYTTRAVEL:
                curwei = ADWeiZhi.TreeRewardEasy;
                break;
            case GAMEPLAYMODE.TRAVEL:
                curwei = ADWeiZhi.TreeRewardNomal;
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                curwei = ADWeiZhi.TreeRewardHell;
                break;
        }

        return curwei;
    }
    #endregion


    #endregion
}
