/*
 * Keeps the player's play statistics and many one-off flags, persisted through
 * PreviewLabs.SunnyPlayerPrefs under key names taken from GMKeys. Per-round values (current score,
 * rebirth marker, item-use flags, round rewards) live only in fields that InitParameter resets.
 * Timestamps come from the server time service, turned into a DateTime through
 * FaLaoHuHang.JieFaLaoChang, and daily counters detect a new day through the ITimeService stamp
 * methods. Several values are kept in FaLaoHuHang.JiaFaLao form and read back with JieFaLaoZheng
 * or JieFaLaoZi. Many getters write a default on first read, and several move an older key to a
 * newer one and delete the old.
 */
using UnityEngine;
using System;
using PreviewLabs;
using System.Text;
using BrireRel.GameCenter;
using BrireRel;
using System.Collections.Generic;
using System.Linq;


public class GameStatisticsServiceImpl : GameStatisticsService {
    /// <summary>
    /// Some key names are getters and others are fields initialised from GMKeys. Either way the
    /// stored entry is named by the GMKeys constant, so renaming a property or field does not
    /// change what an existing save is read from.
    /// </summary>
    private string DOWNLOAD_GAME_DATE_KEY {
        get {
            return GMKeys.K_FDGAME;
        }
    }    //下载游戏时间
    private static string SAVEDATA_TIME_KEY {
        get {
            return GMKeys.K_SDT;
        }
    }
    public static string SAVEDATA_TIME_KEY_NEW {
        get {
            return GMKeys.K_SDT_N;
        }
    }
    private string HISTORY_MAX_SCORE_KEY {
        get {
            return GMKeys.K_HIS_MAX_S;
        }
    }//历史最高得分
    private string TOTAL_SCORE_KEY {
        get {
            return GMKeys.K_TOT_S;
        }
    }        //累计总得分
    private string BEFORE_TOTAL_SCORE_KEY {
        get {
            return GMKeys.K_BE_TOT_S;
        }
    }//历史累计总得分
    private string AWEEK_MAX_SCORE_KEY = GMKeys.K_MAX_WS_N;
    private string LAST_ENTRY_EQUIPMENTUI_ALLEQUIPMULTIPLIER {
        get {
            return GMKeys.K_MUL_E;
        }
    }//进入装备界面时的倍率装备基础倍率（无水晶）
    private string LAST_ENTRY_WEAPONUI_ALLWEAPONMULTIPLIER {
        get {
            return GMKeys.K_MUL_W;
        }
    }//进入武器界面时的武器基础倍率
    private string LAST_ENTRY_ROLEUI_ROLEMULTIPLIER {
        get {
            return GMKeys.K_MUL_R;
        }
    } //进入角色界面时的角色倍率

    private string MAX_EASY_TRAVEL_KEY = GMKeys.K_EN_MAXT;
    private string MAX_HARD_TRAVEL_KEY = GMKeys.K_HN_MAXT;
    private string MAX_NORMAL_TRAVEL_KEY = GMKeys.K_NN_MAXT;
    public static bool isNeedUpScoreData = false;
    private static string AD_NOT_FINISHWATCH_KEY {
        get {
            return GMKeys.K_AD_NF;
        }
    }
    private static string Key_Before_Level_Max_Normal {
        get {
            return GMKeys.K_BF_N_MAXT;
        }
    }//上局结算前最大的普通模式关卡index
    private static string Key_Die_Level_Normal {
        get {
            return GMKeys.K_G_DIE_LEVEL;
        }
    }//本次死亡关卡Normal
    private static string Key_Player_Die_Level_Name {
        get {
            return GMKeys.K_D_LN;
        }
    }
    private string AGREE_GAME_PRIVACY_POLICY_KEY {
        get {
            return GMKeys.K_AGPP;
        }
    }//同意隐私政策状态的存储

    private static string WATCH_AD_ITEM {
        get {
            return GMKeys.K_WAD_ITEM;
        }
    }
    private string LOGDING_TIPS_NUMBER_KEY {
        get {
            return GMKeys.K_TIPS_NUM;
        }
    }
    private string FIRST_GREENWEAPON {
        get {
            return GMKeys.K_W_FIRST_GW;
        }
    }//第一次获取绿色武器

    private string Key_WUJIN_NEED_UPSCORE {
        get {
            return GMKeys.K_WJ_NEED_UPN;
        }
    }


    private string NEED_SHOW_GUIDE_TIMES_KEY {
        get {
            return GMKeys.K_G_STIME;
        }
    }
    private static string MAX_COMBO_KEY = GMKeys.K_MC;
    private static string TOP_COMBO_KEY = GMKeys.K_TC;
    private static string MAX_PERFECT_KEY = GMKeys.K_MP;
    private static string MAX_KILL_KEY = GMKeys.K_MK;
    private string TOTAL_COMBO_KEY {
        get {
            return GMKeys.K_TOT_C;
        }
    }
    private string BEFORE_TOTAL_COMBO_KEY {
        get {
            return GMKeys.K_BE_TOT_C;
        }
    }
    private string TOTAL_PERFECT_KEY {
        get {
            return GMKeys.K_TOT_P;
        }
    }
    private string BEFORE_TOTAL_PERFECT_KEY {
        get {
            return GMKeys.K_BE_TOT_P;
        }
    }
    private string TOTAL_KILL_KEY {
        get {
            return GMKeys.K_TOT_K;
        }
    }
    private string BEFORE_TOTAL_KILL_KEY {
        get {
            return GMKeys.K_BE_TOT_K;
        }
    }
    private static string JINX_GENDER_CHANGE_KEY_NEW = GMKeys.K_G_IC;
    private static string IS_CHANGE_GENDER_AND_NAME = GMKeys.K_S_C_GANDN;
    private static string LAST_NOT_GET_FREECOIN_TIMES = GMKeys.K_LF_N_TS;
    private static string CAN_GET_LASTFREECOIN = GMKeys.K_LF_CAN;
    private static string GET_DOUBLEREWARD_TIMEPOINT = GMKeys.K_T_GETDR;
    private static string TRY_CLOUTH_TIMEPOINT_ = GMKeys.K_T_TRY_C_;
    private static string GET_DAILYDIAMOND_TIME = GMKeys.K_T_GET_DD;
    private static string TRY_EVENTADDTION_TIMEPOINT_ = GMKeys.K_T_EVT_A_;
    private static string GET_LANMAWEI_GAILV = GMKeys.K_LMW_GL;
    private static string GET_LANMAWEI_TIMES = GMKeys.K_LMW_GT;
    private static string GET_WUSHIDAO_LIANXUMAX_TIMES = GMKeys.K_WSD_MGT;
    private static string GET_PIKA_LIANXUMAX_TIMES = GMKeys.K_PIKA_MGT;
    private static string WATCH_AD_LEIJI_TIMES = GMKeys.K_TOT_W_AD;
    private string CAN_START_PARTY {
        get {
            return GMKeys.K_G_C_FMFYZB_T;
        }
    }
    private string PLAY_FMFYZB_TIMES {
        get {
            return GMKeys.K_G_FMFYZB_T;
        }
    }
    private string PLAY_HUGEGUIDE_TIMES {
        get {
            return GMKeys.K_G_HM_T;
        }
    }

    private string PLAY_AOEGUIDE_TIMES = GMKeys.K_G_AM_T;
    private string SHOW_HUGEGUIDE_SKIP {
        get {
            return GMKeys.K_G_HM_SK;
        }
    }
    private string SHOW_FMFYZB_SKIP {
        get {
            return GMKeys.K_G_FMFYZB_SK;
        }
    }
    private string SHOW_AOEGUIDE_SKIP {
        get {
            return GMKeys.K_G_AM_SK;
        }
    }
    private static string PLAYER_DIE_BYHM_TIMES = GMKeys.K_T_DIE_HM;
    private static string NEED_SHOW_YIN_MONSTER = GMKeys.K_S_YM;
    private static string NEED_SHOW_HEll_MONSTER = GMKeys.K_S_HM;
    private static string HISTORY_BEST_Multiplier = GMKeys.K_H_B_MU;//历史最高倍率
    private static string SPECIAL_LEVEL_MODE = GMKeys.K_S_LM;
    private static string IS_SHOWN_SALEBANNEER = GMKeys.K_IS_SL_;
    private static string GET_PUSH_SALEITEM_PLAYED_TIMES = GMKeys.K_GPT_PS;
    private static string SHOW_SALEITEM_TIMES = GMKeys.K_S_ST;
    private static string BUY_SALEITEM_FIRST = GMKeys.K_S_FB;
    private static string PLAYER_IS_PAY = GMKeys.K_P_IP;

    private static string ACOUNT_IS_REALNAME = GMKeys.K_AC_IRN;
    private static string ACOUNT_IS_ADULT = GMKeys.K_AC_IA;
    private static string PAY_COUNT_MONTH = GMKeys.K_P_CM;

    private static string UPDATE_FLU_UPWNEXTSTEP = GMKeys.K_FLU_UPWS;
    private static string UPDATE_FLU_UPWSTARTGAME = GMKeys.K_FLU_UPWSG;
    private static string IS_FIRST_ENTRYCLOTH = GMKeys.K_ISF_EC;
    private static string DARK_JOIN_TIMES = GMKeys.K_D_JT;
    public static string LOGIN_TOTAL_DAYS = GMKeys.K_LI_TOT_D;
    public static string LOGIN_TOTAL_PREDAYS = GMKeys.K_LI_TOT_PD;
    public static string HAOPING_LOGIN_TOTAL_DAYS = GMKeys.K_LI_TOT_HPD;
    private static string COMPLETE_FREECOIN_STARTGAME = GMKeys.K_C_FG_SG;
    private static string FIRSTTIME_STARTGAME = GMKeys.K_F_SG;
    private static string FIRSTTIME_CLICK_CHOOSEGAME = GMKeys.K_F_C_CG;
    private static string FIRSTTIME_CLICK_NORMALGAME = GMKeys.K_F_C_NG;
    private static string FIRSTTIME_CLICK_EasyTraleGAME = GMKeys.K_F_C_ETG;
    private static string SECONDTIME_STARTGAME = GMKeys.K_S_SG;
    private static string SECONDTIME_CLICK_CHOOSEGAME = GMKeys.K_S_C_CG;
    private static string NEED_CLICK_CHOOSEGAME = GMKeys.K_N_C_CG;
    private static string IS_FOLLOW_US = GMKeys.K_IS_F_U;//废弃的判断key
    private static string IS_FOLLOW_US_NEW = GMKeys.K_IS_F_U_N;
    private static string WATCH_LEIJIAD_TOTALTIMES = GMKeys.K_LJAD_T;
    private static string IS_NEW_SIGNIN = GMKeys.K_IS_NS;
    private static string GUIDE_BUY_WEAPON = GMKeys.K_G_BW;
    private static string USER_PRIVATE_ID = GMKeys.K_U_PI;
    private static string COMPELETGUIDE_TAPTOPLAY = GMKeys.K_G_CGT;
    private static string ShowATT_Status = GMKeys.K_ATT_S;
    /// <summary>
    /// Fetched from the service factory on every access. Every day-boundary check here
    /// (IsAfterLastTime, SetLastDateTime, DistanceDayLastTime) goes through it, with the preference
    /// key doubling as the stamp name.
    /// </summary>
    ITimeService gmTime {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }
    private static string TodayTotalPlayTime = GMKeys.K_TTPT;
    private static string IsSignBrireRelAccount = GMKeys.K_ISSA;

    //比赛
    private static string STARTBATTLE_TIMES = GMKeys.K_F_C_SBT;
    private static string GuangGaoBiCount = GMKeys.K_GGB;
    private static string UseBigBar = GMKeys.K_UBB;
    private static string MeiMaoIndex = GMKeys.K_MMI;
    private static string UseZhunXin = GMKeys.K_UZB_N;
    private static string UseTuiType = GMKeys.K_TTYPE;
    private static string Key_CompleteEasyTravel = GMKeys.K_C_ET;
    /// <summary>
    /// Stored only as the Base64 text of the int's four bytes in _currentScore, and converted back
    /// on each read: setting 1000 and reading gives 1000. InitParameter must run before the first
    /// read, because _currentScore starts null and decoding null throws.
    /// </summary>
    private int currentScore {
        get { return System.BitConverter.ToInt32(System.Convert.FromBase64String(_currentScore), 0); }
        set {
            _currentScore = System.Convert.ToBase64String(System.BitConverter.GetBytes(value));
        }
    }
    /// <summary>
    /// -1 means the cap has not been fetched yet; see MaxEquipScore.
    /// </summary>
    private int _MaxEquipScore = -1;
    private static GameStatisticsServiceImpl.DataStatisticsGameMode dataStatisticsGameMode;
    private DateTime startUITiming;
    private DateTime endUITiming;
    private DateTime startUIPauseTiming;
    private DateTime endUIPauseTiming;
    /// <summary>
    /// Seconds of pause added up by SetEndUIPauseTiming and subtracted by StayInHomePageTime, which
    /// also sets it back to 0.
    /// </summary>
    private double UIPauseTime = 0;
    private DateTime startBattlegroundTiming;
    private DateTime endBattlegroundTiming;
    private DateTime startBattlegroundPauseTiming;
    private DateTime endBattlegroundPauseTiming;
    private GAMEPLAYMODE StartGameWay;
    /// <summary>
    /// Set together with StartGameWay by SetStartGameWay but left alone by InitParameter. After a
    /// reset, GetStartGameMode reports TRAVEL while GetLastStartGameByWay still reports the
    /// previous start's mode.
    /// </summary>
    private GAMEPLAYMODE lastGameWay;
    private int useScoreMultiplierUp;
    private int useCoinMultiplier;
    private int useLifeAddition;
    private int useAttackAccurate;
    private float weaponBasicScoreMultiplier;
    private float equipmentBasicScoreMultiplier;
    private float allCharacterScoreMultiplier;
    private float eventAdditionScoreMultiplier;
    private float scoreMultiplierWithGameStart;
    private int playerLevelByStartGame;
    private int playerLevelByEndGame;
    private string _currentScore;
    /// <summary>
    /// Holds the JiaFaLao form of one of 9999, 1111, 2222, 3333 or 4444, which RebirthInThisRound
    /// reads as counts 0 to 4.
    /// </summary>
    private string rebirthTimes = "";
    private bool isOpenPauseView;
    private GameBattleMode CurBattleMode;
    private ZuoLuoManager zuoLuoDataService {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
        }
    }
    /// <summary>
    /// Per-round totals keyed by reward type. The field is null until InitParameter creates it, so
    /// the reward methods need InitParameter first.
    /// </summary>
    Dictionary<string, int> currentRoundReward;
    private int currentEventSelfPaiMing;

    private enum DataStatisticsGameMode {
        UIMode,
        GameMode,
        TransientTimeZone,
    }

    /// <summary>
    /// Every start and end stamp is set to one server-time snapshot, so the Stay* methods report 0
    /// until a real start and end are recorded. It does not touch lastGameWay, CurBattleMode, the
    /// multiplier fields, the per-battle config fields or any saved preference.
    /// </summary>
    public void InitParameter() {
        DateTime _s_p = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        startUITiming = _s_p;//开始游戏的时间
        endUITiming = _s_p;

        startUIPauseTiming = _s_p;//开始游戏的时间
        endUIPauseTiming = _s_p;
        UIPauseTime = 0;

        startBattlegroundTiming = _s_p;//开始游戏的时间
        endBattlegroundTiming = _s_p;//结束游戏时间
        startBattlegroundPauseTiming = _s_p;//开始游戏暂停的时间
        endBattlegroundPauseTiming = _s_p;//结束游戏暂停的时间

        StartGameWay = GAMEPLAYMODE.TRAVEL;//开始游戏的方式

        currentScore = 0;

        useScoreMultiplierUp = 0;
        useCoinMultiplier = 0;
        useLifeAddition = 0;
        useAttackAccurate = 0;
        rebirthTimes = FaLaoHuHang.JiaFaLao(9999);
        playerLevelByStartGame = 1;//进入战斗时的人物等级 默认为1
        playerLevelByEndGame = 1;//退出战斗时的人物等级 默认为1
        currentRoundReward = new Dictionary<string, int>();
        currentEventSelfPaiMing = 999;
    }

    /// <summary>
    /// TryAdd inserts a new type; for an existing type the count is added on. Example: ("coin", 5)
    /// then ("coin", 3) leaves coin at 8.
    /// </summary>
    public void AddCurrentRoundReward(string rewardType, int rewardCount) {
        if (!currentRoundReward.TryAdd(rewardType, rewardCount)) {
            //如果添加失败，则使用这种方式进行添加
            currentRoundReward[rewardType] += rewardCount;
        }
    }

    /// <summary>
    /// Joins the entries as key:value pairs separated by commas, in the dictionary's enumeration
    /// order: coin 8 and gem 1 give "coin:8,gem:1". An empty round gives an empty string.
    /// </summary>
    public string GetCurrentRoundReward() {
        return string.Join(",", currentRoundReward.Select(kv => kv.Key + ":" + kv.Value));
    }

    /// <summary>
    /// Unknown types read as 0 and are not added.
    /// </summary>
    public int GetCurrentRoundRewardCount(string rewardType) {
        return currentRoundReward.GetValueOrDefault(rewardType, 0);
    }

    public void SetCurrentEventSelfPaiMing(int paiMing) {
        currentEventSelfPaiMing = paiMing;
    }

    public int GetCurrentEventSelfPaiMing() {
        return currentEventSelfPaiMing;
    }

    private void SetTalkingDataGameMode(GameStatisticsServiceImpl.DataStatisticsGameMode _dataStatisticsGameMode) {
        dataStatisticsGameMode = _dataStatisticsGameMode;
    }

    /// <summary>
    /// 获取下载游戏到现在为止经过了多久时间（天数）
    /// </summary>
    /// <returns>下载游戏至今的天数</returns>
    public int GetDownLoadGameDays() {
        // The first call stamps today's server date as the download date and so returns 1. Later
        // calls return the whole-day difference plus one, so a date stamped three days earlier
        // gives 4. The date is written and parsed with JinxServerTimeServiceImpl.cultureInfo, so
        // both sides depend on that culture.
        DateTime _date = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(DOWNLOAD_GAME_DATE_KEY) == false) {
            PreviewLabs.SunnyPlayerPrefs.SetString(DOWNLOAD_GAME_DATE_KEY, _date.Date.ToString(JinxServerTimeServiceImpl.cultureInfo), true);
        }
        return Convert.ToInt32((_date.Date - Convert.ToDateTime(PreviewLabs.SunnyPlayerPrefs.GetString(DOWNLOAD_GAME_DATE_KEY), JinxServerTimeServiceImpl.cultureInfo)).TotalDays + 1);
    }

    /// <summary>
    /// 设置游戏进入UI界面的开始时间
    /// </summary>
    public void SetStartUITiming() {
        // Entering the home UI switches the static statistics mode to UIMode; SetEndUITiming
        // switches it to TransientTimeZone.
        SetTalkingDataGameMode(GameStatisticsServiceImpl.DataStatisticsGameMode.UIMode);
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        startUITiming = dt;
    }

    /// <summary>
    /// 设置游戏离开UI界面的结束时间
    /// </summary>
    public void SetEndUITiming() {
        SetTalkingDataGameMode(DataStatisticsGameMode.TransientTimeZone);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        endUITiming = now;
    }

    /// <summary>
    /// 设置游戏暂停的开始时间
    /// </summary>
    void SetStartUIPauseTiming() {
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        startUIPauseTiming = dt;
    }

    /// <summary>
    /// 设置游戏暂停的结束时间
    /// </summary>
    void SetEndUIPauseTiming() {
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        endUIPauseTiming = dt;
        // Only a pause that ends after it started is counted. The pair is then collapsed to the
        // end time, so a repeated end call adds nothing; a pause started 10 seconds before its end
        // adds 10.
        if (endUIPauseTiming > startUIPauseTiming) {
            UIPauseTime += (endUIPauseTiming - startUIPauseTiming).TotalSeconds;
            startUIPauseTiming = dt;
            endUIPauseTiming = dt;
        }      
    }

    /// <summary>
    /// 获取UI界面停留的播放时间
    /// </summary>
    /// <returns>播放时间</returns>
    public int StayInHomePageTime() {
        int _totalTime = 0;
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // The result is end minus start, less the accumulated pause, rounded by Convert.ToInt32:
        // 300 seconds with 30 paused gives 270. If end is not after start, for example when no end
        // was recorded since the last reset, the result is 0. In both cases start, end and pause
        // are reset, so each interval is reported once.
        if (endUITiming > startUITiming) {
            _totalTime = Convert.ToInt32((endUITiming - startUITiming).TotalSeconds - UIPauseTime);
        }
        startUITiming = now;
        endUITiming = now;
        UIPauseTime = 0;
        return _totalTime;
    }

    /// <summary>
    /// 设置游戏进入游戏 Mode模式的开始时间
    /// </summary>
    public void SetStartBattlegroundTiming() {
        SetTalkingDataGameMode(GameStatisticsServiceImpl.DataStatisticsGameMode.GameMode);
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        startBattlegroundTiming = dt;
    }

    /// <summary>
    /// 设置游戏离开游戏模式的结束时间
    /// </summary>
    public void SetEndBattlegroundTiming() {
        SetTalkingDataGameMode(DataStatisticsGameMode.TransientTimeZone);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        endBattlegroundTiming = now;
    }

    /// <summary>
    /// 设置游戏暂停的开始时间
    /// </summary>
    void SetStartBattlegroundPauseTiming() {
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        startBattlegroundPauseTiming = dt;
    }

    /// <summary>
    /// 设置游戏暂停的结束时间
    /// </summary>
    void SetEndBattlegroundPauseTiming() {
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        endBattlegroundPauseTiming = dt;
        // Unlike the UI version, no duration is added up: a pause that ends after it started only
        // collapses both stamps to the end time. StayInBattlegroundTime subtracts no pause.
        if (endBattlegroundPauseTiming > startBattlegroundPauseTiming) {
            startBattlegroundPauseTiming = dt;
            endBattlegroundPauseTiming = dt;
        }
    }

    public void call4OpenedPauseGamesUI() {
        isOpenPauseView = true;
        this.SetStartBattlegroundPauseTiming();
    }

    public void call4ClosedPauseGamesUI() {
        isOpenPauseView = false;
        this.SetEndBattlegroundPauseTiming();
    }
    /// <summary>
    /// 获取游戏模式停留的播放时间
    /// </summary>
    /// <returns>播放时间</returns>
    public int StayInBattlegroundTime() {
        int _totalTime = 0;
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Whole seconds between the last battle start and end, rounded by Convert.ToInt32, or 0
        // when end is not after start. Both stamps then collapse to now, so a second call returns
        // 0.
        if (endBattlegroundTiming > startBattlegroundTiming) {
            _totalTime = Convert.ToInt32((endBattlegroundTiming - startBattlegroundTiming).TotalSeconds);
        }
        startBattlegroundTiming = now;
        endBattlegroundTiming = now;
        return _totalTime;
    }

    public void SetStartGameWay(GAMEPLAYMODE _StartGameWay) {
        // This mode is also the one AddStartBattleTimes uses for the per-mode daily start count.
        StartGameWay = _StartGameWay;
        lastGameWay = StartGameWay;
    }

    public GAMEPLAYMODE GetStartGameMode() {
        return StartGameWay;
    }

    public void SetBattleModel(GameBattleMode _CurBattleMode) {
        CurBattleMode = _CurBattleMode;
    }

    public GameBattleMode GetBattleModel() {
        return CurBattleMode;
    }

    /// <summary>
    /// 获取玩家上一次进入游戏的方式
    /// </summary>
    /// <returns></returns>
    public GAMEPLAYMODE GetLastStartGameByWay() {
        return lastGameWay;
    }

    /// <summary>
    /// 外部调用
    /// </summary>
    /// <returns>需要提升的分数</returns>
    public string GetNeedUpScoreInLocal() {
        string needupscore;
        // Lookup order: the current string key; else a value under the older int key K_WJ_NEED_UP,
        // which is converted to JiaFaLao form, moved to the new key and deleted; else the JiaFaLao
        // form of -1, with nothing written. Once the old key is gone, the middle branch cannot run
        // again.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_WUJIN_NEED_UPSCORE)) {
            needupscore = PreviewLabs.SunnyPlayerPrefs.GetString(Key_WUJIN_NEED_UPSCORE);
        } else {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(GMKeys.K_WJ_NEED_UP)) {
                needupscore = FaLaoHuHang.JiaFaLao(PreviewLabs.SunnyPlayerPrefs.GetInt(GMKeys.K_WJ_NEED_UP));
                PreviewLabs.SunnyPlayerPrefs.SetString(Key_WUJIN_NEED_UPSCORE, needupscore, true);
                PreviewLabs.SunnyPlayerPrefs.DeleteKey(GMKeys.K_WJ_NEED_UP, true);
                return needupscore;
            }

            needupscore = FaLaoHuHang.JiaFaLao(-1);
        }
        return needupscore;
    }

    /// <summary>
    /// 外部调用
    /// </summary>
    public void SetNeedUpScoreInLocal(string _score) {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_WUJIN_NEED_UPSCORE, _score, true);
    }

    /// <summary>
    /// 外部调用
    /// </summary>
    public void DeletNeedUpScoreInLocal() {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(Key_WUJIN_NEED_UPSCORE, true);
    }

    public const string EASYTTRAVEL = "EASYTTRAVEL";
    public const string NORMALTRAVEL = "NORMALTRAVEL";
    public const string HELLTTRAVEL = "HELLTTRAVEL";

    /// <summary>
    /// 返回最大前进次数
    /// </summary>
    public int GetMaxTravel(string mode = "") {
        // mode must equal one of the three constant strings exactly. Any other value, including
        // the default empty string, returns the combined maximum kept under MAX_TRAVEL_KEY.
        int _maxTravel;
        switch (mode) {
            case EASYTTRAVEL:
                _maxTravel = GetMaxEasyTravel();
                break;
            case NORMALTRAVEL:
                _maxTravel = GetMaxNormalTravel();
                break;
            case HELLTTRAVEL:
                _maxTravel = GetMaxHardTravel();
                break;
            default:
                _maxTravel = GetZhongHeMaxTravel();
                break;
        }
        return _maxTravel;
    }

    /// <summary>
    /// Normal-mode max-travel thresholds for the monster guides: AOE at 4, flying at 6, huge at 8.
    /// SetNeedShowGuideTimes also compares UNLOCK_HUGEMONSTER_TRAVEL with the combined maximum.
    /// </summary>
    private const int UNLOCK_HUGEMONSTER_TRAVEL = 8;
    private const int UNLOCK_FLYMONSTER_TRAVEL = 6;
    private const int UUNLOCK_AOEMONSTER_TRAVEL = 4;
    public int GetUnlockEquipPartTravel() {
        // The higher of the normal and hard maxima, each 1 when unset: normal 5 and hard 1 give 5.
        // Reading the normal maximum may run its migration.
        return Math.Max(GetMaxNormalTravel(), GetMaxHardTravel());
    }
    public bool NeedShowYinMonster() {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(NEED_SHOW_YIN_MONSTER);
    }
    public void SetNeedShowYinMonster(bool isShow) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(NEED_SHOW_YIN_MONSTER, isShow, true);
    }
    /// <summary>
    /// The crosshair guide shows while the normal maximum is at most 3, and the finger guide while
    /// the combined maximum is at most 2. UnlockHardTravelCostDarkLevel (30) also serves as the
    /// ad-count threshold in GetCanWatchADToday.
    /// </summary>
    private const int NoGuideZhunXinMaxTravel = 3;
    private const int NoGuideShouZhiMaxTravel = 2;
    public const int UnlockHardTravelCostDarkLevel = 30;
    public bool NeedShowHellModeYinMonster() {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(NEED_SHOW_HEll_MONSTER);
    }
    public void SetNeedShowHellModeYinMonster(bool isShow) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(NEED_SHOW_HEll_MONSTER, isShow, true);
    }
    private int GetMaxNormalTravel() {
        // When the normal key is missing, the combined value is copied into it only if there is no
        // easy key and the combined value exceeds 1. Otherwise 1 is returned and nothing is
        // written. Example: combined 7 with neither per-mode key gives normal 7, but the same save
        // with an easy key returns 1.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAX_NORMAL_TRAVEL_KEY)) {
            //兼容老版本
            if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAX_EASY_TRAVEL_KEY)) {
                if (GetZhongHeMaxTravel() > 1) {
                    SetMaxNormalTravel(GetZhongHeMaxTravel());
                } else {
                    return 1;
                }
            } else {
                return 1;
            }
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(MAX_NORMAL_TRAVEL_KEY);
    }
    private int GetMaxEasyTravel() {
        // With a missing easy key and combined 1 or less, it returns 1 without writing. Otherwise
        // it first seeds a missing normal key from the combined value, then stores the combined
        // value as the easy maximum. A combined value of 6 or more is stored as 12 instead and
        // marks easy travel complete. Example: combined 4 gives easy 4; combined 9 gives easy 12,
        // and GetIsCompleteEasyTravel turns true.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAX_EASY_TRAVEL_KEY)) {
            //兼容老版本
            if (GetZhongHeMaxTravel() > 1) {
                if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAX_NORMAL_TRAVEL_KEY)) {
                    SetMaxNormalTravel(GetZhongHeMaxTravel());
                }
                int maxTravel = GetZhongHeMaxTravel();
                if (maxTravel >= 6) {
                    maxTravel = 12;
                    SetIsCompleteEasyTravel(true);
                }
                SetMaxEasyTravel(maxTravel);
            } else {
                return 1;
            }
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(MAX_EASY_TRAVEL_KEY);
    }
    private int GetMaxHardTravel() {
        // No migration here: hard travel stays 1 until SetMaxTravel records it.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAX_HARD_TRAVEL_KEY)) {
            return 1;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(MAX_HARD_TRAVEL_KEY);
    }
    private string MAX_TRAVEL_KEY {
        get {
            return GMKeys.K_N_MAXT;
        }
    }
    private int GetZhongHeMaxTravel() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAX_TRAVEL_KEY)) {

            return 1;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(MAX_TRAVEL_KEY);
    }
    /// <summary>
    /// 设置最大前进次数接口,终止游戏后业务调用接口设置最大前进次数
    /// </summary>
    public void SetMaxTravel(string mt, string mode = "") {
        // mt arrives in JiaFaLao form. The per-mode key is overwritten even when the new value is
        // lower, while the combined maximum only rises. Example: with normal 8 and combined 8,
        // SetMaxTravel of 5 with NORMALTRAVEL leaves normal 5 and combined 8. An unknown mode
        // updates only the combined maximum.
        int _maxTravel = FaLaoHuHang.JieFaLaoZheng(mt);
        switch (mode) {
            case EASYTTRAVEL:
                this.SetMaxEasyTravel(_maxTravel);
                break;
            case NORMALTRAVEL:
                this.SetMaxNormalTravel(_maxTravel);
                break;
            case HELLTTRAVEL:
                this.SetMaxHardTravel(_maxTravel);
                break;
        }
        if (GetZhongHeMaxTravel() < _maxTravel) {
            SetZhongHeMaxTravel(_maxTravel);
        }
    }
    private void SetMaxNormalTravel(int _travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(MAX_NORMAL_TRAVEL_KEY, _travel, true);
        PreviewLabs.SunnyPlayerPrefs.Flush();
    }
    private void SetMaxEasyTravel(int _travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(MAX_EASY_TRAVEL_KEY, _travel, true);
        PreviewLabs.SunnyPlayerPrefs.Flush();
    }
    private void SetMaxHardTravel(int _travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(MAX_HARD_TRAVEL_KEY, _travel, true);
        PreviewLabs.SunnyPlayerPrefs.Flush();
    }
    private void SetZhongHeMaxTravel(int _travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(MAX_TRAVEL_KEY, _travel, true);
        PreviewLabs.SunnyPlayerPrefs.Flush();
    }

    private string EVENT_MAX_TRAVEL_KEY {
        get {
            return GMKeys.K_EVT_MAXT;
        }
    }

    /// <summary>
    /// 获取活动模式下最大前进次数
    /// </summary>
    public int GetEventMaxTravel() {
        // The first read writes 1, so event travel starts at 1, apart from the other maxima.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(EVENT_MAX_TRAVEL_KEY)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(EVENT_MAX_TRAVEL_KEY, 1, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(EVENT_MAX_TRAVEL_KEY);
    }

    /// <summary>
    /// 设置活动模式下最大前进次数
    /// </summary>
    /// <param name="_travel">最大前进次数</param>
    public void SetEventMaxTravel(int _travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(EVENT_MAX_TRAVEL_KEY, _travel, true);
        PreviewLabs.SunnyPlayerPrefs.Flush();
    }
    public int GetCurrentRoundScore() {
        return currentScore;
    }

    /// <summary>
    /// 根据传入的最新数据刷新本次游戏分数
    /// </summary>
    public void RefreshCurrentRoundScore(int currentRoundScore) {
        currentScore = currentRoundScore;
    }

    /// <summary>
    /// 获取历史最高分数
    /// </summary>
    public int GetHistoryMaxScore() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(HISTORY_MAX_SCORE_KEY)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(HISTORY_MAX_SCORE_KEY, 0, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(HISTORY_MAX_SCORE_KEY);
    }

    /// <summary>
    /// 根据游戏最终结果分数刷新历史最高分数
    /// </summary>
    /// <param name="currentRoundScoreJiaMi">From the game result</param>
    /// <returns>是否刷新成功(旧分数小于新分数)</returns>
    public bool RefreshHistoryMaxScore(string currentRoundScoreJiaMi) {
        // The round score goes to the game center report before any comparison, whatever its size.
        // The task KPI always gets the resulting best: the new score when it beats the stored one,
        // otherwise the stored one. Example: stored 5000 and round 4200 reports 4200, sends 5000
        // to the KPI and returns false.
        int before = PreviewLabs.SunnyPlayerPrefs.GetInt(HISTORY_MAX_SCORE_KEY);
        int currentRoundScore = FaLaoHuHang.JieFaLaoZheng(currentRoundScoreJiaMi);
        SGGameCenter.ShareSingleTon.ReportScore(LocalScoreType.Score, currentRoundScore);
        if (currentRoundScore > before) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(HISTORY_MAX_SCORE_KEY, currentRoundScore, true);
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_HIGHEST_SCORE, currentRoundScore);
            return true;
        } else {
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_HIGHEST_SCORE, before);
            return false;
        }
    }

    public string GetAWeekMaxScoreInRank() {
        // Same migration as GetNeedUpScoreInLocal: the old int key K_MAX_WS is converted to
        // JiaFaLao form, moved to the string key and deleted. With neither key, the JiaFaLao form
        // of -1 is returned and nothing is written.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(AWEEK_MAX_SCORE_KEY)) {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(GMKeys.K_MAX_WS)) {
                string aweek = FaLaoHuHang.JiaFaLao(PreviewLabs.SunnyPlayerPrefs.GetInt(GMKeys.K_MAX_WS));
                PreviewLabs.SunnyPlayerPrefs.SetString(AWEEK_MAX_SCORE_KEY, aweek, true);
                PreviewLabs.SunnyPlayerPrefs.DeleteKey(GMKeys.K_MAX_WS, true);
                return aweek;
            }
            return FaLaoHuHang.JiaFaLao(-1);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(AWEEK_MAX_SCORE_KEY);
    }

    public void SetAWeekMaxScore(string _scoreJiaMi) {
        PreviewLabs.SunnyPlayerPrefs.SetString(AWEEK_MAX_SCORE_KEY, _scoreJiaMi, true);
    }

    /// <summary>
    /// 获取累计总得分分数
    /// </summary>
    public int GetTotalScore() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(TOTAL_SCORE_KEY)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(TOTAL_SCORE_KEY, 0, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_SCORE_KEY);
    }

    /// <summary>
    /// 获取历史累计总得分
    /// </summary>
    /// <returns></returns>
    public int GetBeforeTotalScore() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(BEFORE_TOTAL_SCORE_KEY)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(BEFORE_TOTAL_SCORE_KEY, 0, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(BEFORE_TOTAL_SCORE_KEY);
    }

    /// <summary>
    /// 判断是否已经达到最大
    /// </summary>
    /// <returns></returns>
    public bool isMaxEquipScore() {
        // RefreshTotalScore never stores more than the cap, so this is true once the stored total
        // has been clamped to it.
        if (PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_SCORE_KEY) >= MaxEquipScore) {
            return true;
        }
        return false;
    }
    private int MaxEquipScore {
        get {
            // Fetched once from GetHaveSpecailGetwayEquipmentpartMostPrcie(0,
            // ItemUnlockType.Score) and cached. Because -1 marks "not fetched", a service result
            // of -1 is fetched again on every read.
            if (_MaxEquipScore == -1) {
                _MaxEquipScore = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetHaveSpecailGetwayEquipmentpartMostPrcie(0, ItemUnlockType.Score);
            }
            return _MaxEquipScore;
        }
    }
    /// <summary>
    /// 通过比较当前分数和本局游戏实际获取得到的分数刷新累计得分
    /// </summary>
    public void RefreshTotalScore(int currentRoundScore) {
        // The total is clamped at MaxEquipScore. With a cap of 10000, before 9500 plus a round of
        // 800 gives 10300, so 10000 is stored; before 6000 plus 800 stores 6800. Once the stored
        // total equals the cap, later rounds write nothing.
        int before = PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_SCORE_KEY);//取上一局游戏的保存值
        int total = before + currentRoundScore;
        if (total >= MaxEquipScore) {
            //当累计游戏分数将达到装备解锁最大分数的时候，赋值为最大值的分数
            if (before != MaxEquipScore) {

                PreviewLabs.SunnyPlayerPrefs.SetInt(TOTAL_SCORE_KEY, MaxEquipScore, true);
            }
        } else {
            PreviewLabs.SunnyPlayerPrefs.SetInt(TOTAL_SCORE_KEY, total, true);
        }
    }

    /// <summary>
    /// 保存前一次总评分分数
    /// </summary>
    public void RefreshBeforeTotalScore() {
        // Copies the current total into the before key, in the same way as
        // RefreshBeforeTotallCombo, RefreshBeforeTotalPerfect and RefreshBeforeTotalKill. These
        // snapshot writes pass false as the last argument where most setters here pass true.
        int total = PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_SCORE_KEY);
        PreviewLabs.SunnyPlayerPrefs.SetInt(BEFORE_TOTAL_SCORE_KEY, total, false);
    }

    #region Rebirth
    /// <summary>
    /// 本局复活一次
    /// </summary>
    public void RebirthInThisRound() {
        // Reads the stored marker as a count (9999 is 0, 1111 is 1, 2222 is 2, 3333 is 3, anything
        // else 4), adds one and stores the marker for the new count, up to 4444. Example: from a
        // fresh round, three calls give 1111, 2222 and 3333; the fourth and every later call give
        // 4444.
        int times = FaLaoHuHang.JieFaLaoZheng(rebirthTimes);
        switch (times) {
            case 9999:
                times = 0;
                break;
            case 1111:
                times = 1;
                break;
            case 2222:
                times = 2;
                break;
            case 3333:
                times = 3;
                break;
            default:
                times = 4;
                break;
        }
        times = times + 1;
        switch (times) {
            case 1:
                rebirthTimes = FaLaoHuHang.JiaFaLao(1111);
                break;
            case 2:
                rebirthTimes = FaLaoHuHang.JiaFaLao(2222);
                break;
            case 3:
                rebirthTimes = FaLaoHuHang.JiaFaLao(3333);
                break;
            default:
                rebirthTimes = FaLaoHuHang.JiaFaLao(4444);
                break;
        }
    }
    /// <summary>
    /// Stores the 3333 marker, the same state as three rebirths, so the next RebirthInThisRound
    /// moves to 4444.
    /// </summary>
    public void setRebirth0InThisRound() {
        rebirthTimes = FaLaoHuHang.JiaFaLao(3333);
    }
    public string GetRebirthTimeInThisRound() {
        return rebirthTimes;
    }
    /// <summary>
    /// Restores the zero-rebirth marker that InitParameter also sets; nothing else is cleared.
    /// </summary>
    public void ClearCurrentData() {
        rebirthTimes = FaLaoHuHang.JiaFaLao(9999);
    }
    #endregion

    #region Count
    /// <summary>
    /// Keeps the larger of the stored and new values; a missing key takes the new value as it is,
    /// even a negative one.
    /// </summary>
    private void SaveMaxCount(string key, int sum) {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, sum, true);
            return;
        }
        if (PreviewLabs.SunnyPlayerPrefs.GetInt(key) < sum) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, sum, true);
        }
    }
    private int ReturnMaxCount(string key) {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key)) {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(key);
        }
        return 0;
    }
    /// <summary>
    /// Adds count through CheckOverflow4Int and writes only when the total rose, so once the key
    /// exists a zero or negative count changes nothing. The first call stores count as it is.
    /// Example: before 2,147,483,000 plus 1,000 overflows, so the total becomes maxVal.
    /// </summary>
    private void SaveTotalCount(string _type, int count, int maxVal = int.MaxValue) {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(_type)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(_type, count, true);
            return;
        }
        int before = PreviewLabs.SunnyPlayerPrefs.GetInt(_type);
        int total = CheckOverflow4Int(before, count, maxVal);
        if (total > before) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(_type, total, true);
        }
    }
    /// <summary>
    /// The checked addition turns int overflow into an OverflowException, which is caught and
    /// replaced by maxVal; a sum above maxVal is clamped the same way. Example: 10 + 5 with maxVal
    /// 12 returns 12.
    /// </summary>
    private int CheckOverflow4Int(int bef_val, int add_val, int maxVal) {
        try {
            bef_val = checked(bef_val + add_val);
            if (bef_val > maxVal) {
                bef_val = maxVal;
            }
        } catch (OverflowException e) {
            Debug.Log("异常数据来源===" + e.Data);
            bef_val = maxVal;
        }
        return bef_val;
    }
    private int ReturnTotalCount(string _type) {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(_type)) {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(_type);
        }
        return 0;
    }
    #endregion

    #region Combo
    /// <summary>
    /// 保存单轮游戏得到的累计COMBO
    /// </summary>
    public void SaveTotalComboCount(int _totalCombo) {
        // The round's combo total feeds both the lifetime total and MAX_COMBO_KEY, so
        // ReturnMaxComboCount is the best single-round total. SaveTopCombo keeps a separate best
        // under TOP_COMBO_KEY from whatever value its caller passes.
        SaveTotalCount(TOTAL_COMBO_KEY, _totalCombo, int.MaxValue);
        SaveMaxCount(MAX_COMBO_KEY, _totalCombo);
    }
    /// <summary>
    /// （结算界面调用）
    /// 目前已经获得所有的COMBO
    /// </summary>
    public int ReturnTotalComboCount() {
        return ReturnTotalCount(TOTAL_COMBO_KEY);
    }
    /// <summary>
    /// 获取历史游戏COMBO总得分
    /// </summary>
    public int GetBeforeTotallCombo() {
        return ReturnTotalCount(BEFORE_TOTAL_COMBO_KEY);
    }
    /// <summary>
    /// 提前保存总的COMBO数据
    /// </summary>
    public void RefreshBeforeTotallCombo() {
        int total = PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_COMBO_KEY);
        PreviewLabs.SunnyPlayerPrefs.SetInt(BEFORE_TOTAL_COMBO_KEY, total, false);
    }
    /// <summary>
    /// 最高连击数
    /// </summary>
    public void SaveTopCombo(int sum) {
        SaveMaxCount(TOP_COMBO_KEY, sum);
    }
    /// <summary>
    /// 最高连击数
    /// </summary>
    public int ReturnTopCombo() {
        return ReturnMaxCount(TOP_COMBO_KEY);
    }
    /// <summary>
    /// 最高连击统计
    /// </summary>
    public int ReturnMaxComboCount() {
        return ReturnMaxCount(MAX_COMBO_KEY);
    }
    #endregion
    #region Perfect
    /// <summary>
    /// 保存单次游戏Perfect
    /// </summary>
    public void SaveTotalPerfectCount(int totalPerfect) {
        // As with combos, one call updates both the lifetime total and the best single-round
        // value; kills follow the same pattern.
        SaveTotalCount(TOTAL_PERFECT_KEY, totalPerfect, int.MaxValue);
        SaveMaxCount(MAX_PERFECT_KEY, totalPerfect);
    }

    /// <summary>
    /// （结算界面调用）目前已经获取多少个累计Perfect总数
    /// </summary>
    public int ReturnTotalPerfectCount() {
        return ReturnTotalCount(TOTAL_PERFECT_KEY);
    }
    /// <summary>
    /// 最高同屏Perfect
    /// </summary>
    public int ReturnMaxPerfectCount() {
        return ReturnMaxCount(MAX_PERFECT_KEY);
    }

    /// <summary>
    ///  获取历史的累计Perfect总数
    /// </summary>
    public int GetBeforeTotalPerfect() {
        return ReturnTotalCount(BEFORE_TOTAL_PERFECT_KEY);
    }
    /// <summary>
    /// 提前保存全面的Perfect总数
    /// </summary>
    public void RefreshBeforeTotalPerfect() {
        int total = PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_PERFECT_KEY);
        PreviewLabs.SunnyPlayerPrefs.SetInt(BEFORE_TOTAL_PERFECT_KEY, total, false);
    }
    #endregion
    #region Kill
    /// <summary>
    /// 保存本次游戏的总击杀数
    /// </summary>
    public void SaveTotalKillCount(int totalKill) {
        SaveTotalCount(TOTAL_KILL_KEY, totalKill, int.MaxValue);
        SaveMaxCount(MAX_KILL_KEY, totalKill);
    }
    /// <summary>
    ///  目前已经获取多少个累计总击杀数
    /// </summary>
    public int ReturnTotalKillCount() {
        return ReturnTotalCount(TOTAL_KILL_KEY);
    }
    /// <summary>
    ///  最大总击杀数
    /// </summary>
    public int ReturnMaxKillCount() {
        return ReturnMaxCount(MAX_KILL_KEY);
    }
    /// <summary>
    /// 获取历史的累计总击杀数
    /// </summary>
    public int GetBeforeTotalKill() {
        return ReturnTotalCount(BEFORE_TOTAL_KILL_KEY);
    }
    /// <summary>
    /// 提前保存全面的总击杀数
    /// </summary>
    public void RefreshBeforeTotalKill() {
        int total = PreviewLabs.SunnyPlayerPrefs.GetInt(TOTAL_KILL_KEY);
        PreviewLabs.SunnyPlayerPrefs.SetInt(BEFORE_TOTAL_KILL_KEY, total, false);
    }
    #endregion

    /// <summary>
    /// 保存进入装备界面时的装备倍率
    /// </summary>
    public void SaveLastEntryEquipmentMultiplier(float Multiplier) {
        // Multipliers are stored as ints scaled by 100 and rounded, so 1.256 is saved as 126 and
        // read back by the getters as 1.26.
        PreviewLabs.SunnyPlayerPrefs.SetInt(LAST_ENTRY_EQUIPMENTUI_ALLEQUIPMULTIPLIER, Mathf.RoundToInt(Multiplier * 100), true);
    }
    /// <summary>
    /// 获取上一次进入装备界面的装备倍率，但是不包括道具装备
    /// </summary>
    public float GetLastEntryEquipmentMultiplier() {
        // A missing key is set to 0 and 0 is returned. The extra DeleteKey targets the literal
        // text given, which is passed directly rather than through the property.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(LAST_ENTRY_EQUIPMENTUI_ALLEQUIPMULTIPLIER)) {
            SaveLastEntryEquipmentMultiplier(0.0f);
            PreviewLabs.SunnyPlayerPrefs.DeleteKey("LAST_ENTRY_EQUIPMENTUI_ALLEQUIPMULTIPLIER", true);
            return 0.0f;
        }
        return ((float)PreviewLabs.SunnyPlayerPrefs.GetInt(LAST_ENTRY_EQUIPMENTUI_ALLEQUIPMULTIPLIER) / 100);
    }

    /// <summary>
    /// 保存进入武器界面时的武器倍率
    /// </summary>
    public void SaveLastEntryWeaponWeaponMultiplier(float _WeaponMultiplier) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(LAST_ENTRY_WEAPONUI_ALLWEAPONMULTIPLIER, Mathf.RoundToInt(_WeaponMultiplier * 100), true);
    }
    /// <summary>
    /// 获取上一次进入武器界面的武器倍率，但是不包括道具加成
    /// </summary>
    public float GetLastEntryWeaponWeaponMultiplier() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(LAST_ENTRY_WEAPONUI_ALLWEAPONMULTIPLIER)) {

            PreviewLabs.SunnyPlayerPrefs.DeleteKey("LAST_ENTRY_WEAPONUI_ALLWEAPONMULTIPLIER", true);
            SaveLastEntryWeaponWeaponMultiplier(0.0f);
            return 0.0f;
        }
        return ((float)PreviewLabs.SunnyPlayerPrefs.GetInt(LAST_ENTRY_WEAPONUI_ALLWEAPONMULTIPLIER) / 100);
    }

    /// <summary>
    /// 保存进入角色或者升级界面的时候的人物倍率
    /// </summary>
    public void SaveLastEntryRolePageMultiplier(float Multiplier) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(LAST_ENTRY_ROLEUI_ROLEMULTIPLIER, Mathf.RoundToInt(Multiplier * 100), true);
    }
    /// <summary>
    /// 获取进入角色界面之后刷新过得人物倍率
    /// </summary>
    public float GetLastEntryRolePageMultiplier() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(LAST_ENTRY_ROLEUI_ROLEMULTIPLIER)) {
            // With nothing saved, the value is computed from the default character's level through
            // the level-up table's scoreMultiper, then saved scaled by 100. This first call
            // returns the unrounded value and later reads return the rounded one: 1.256 once, then
            // 1.26.
            string characterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
            RoleDetailData data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacter(characterID);
            float multiplier = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCharacterLevelUpData(data.level).scoreMultiper;
            SaveLastEntryRolePageMultiplier(multiplier);
            return multiplier;
        }
        return ((float)PreviewLabs.SunnyPlayerPrefs.GetInt(LAST_ENTRY_ROLEUI_ROLEMULTIPLIER) / 100);
    }


    #region ItemUse
    public void UseScoreMultiplierUp() {
        this.useScoreMultiplierUp = 1;
    }
    /// <summary>
    /// Read and reset: after the Use call the flag is 1, the first Get returns "1" and clears it,
    /// and a second Get returns "0". All four item flags behave this way.
    /// </summary>
    public string GetCurrentUseScoreMultiplierUp() {
        string use = "" + useScoreMultiplierUp;
        useScoreMultiplierUp = 0;
        return use;
    }
    public void UseCoinMultiplier() {
        this.useCoinMultiplier = 1;
    }
    public string GetCurrentUseCoinMultiplier() {
        string use = "" + useCoinMultiplier;
        useCoinMultiplier = 0;
        return use;
    }

    public void UseLifeAddition() {
        this.useLifeAddition = 1;
    }
    public string GetCurrentUseLifeAddition() {
        string use = "" + useLifeAddition;
        useLifeAddition = 0;
        return use;
    }

    public void UseAttackAccurate() {
        this.useAttackAccurate = 1;
    }
    public string GetCurrentUseAttackAccurate() {
        string use = "" + useAttackAccurate;
        useAttackAccurate = 0;
        return use;
    }
    #endregion

    /// <summary>
    /// Refreshes and sums four parts: the weapon and equipment bases (JieFaLaoFu of the service
    /// totals), all characters' multiplier, and the event addition. GetScoreMultiplierWithGameStart
    /// runs this on every call, so its sum is never cached.
    /// </summary>
    public void SetScoreMultiplierWithGameStart() {
        RefreshWeaponBasicScoreMultiplier();
        RefreshEquipmentBasicScoreMultiplier();
        RefreshCharacterBasicScoreMultiplier();
        RefreshEventAdditonScoreMultiplier();
        scoreMultiplierWithGameStart = weaponBasicScoreMultiplier + equipmentBasicScoreMultiplier + allCharacterScoreMultiplier + eventAdditionScoreMultiplier;
    }

    /// <summary>
    /// 获取指定角色等级下的总倍率
    /// </summary>
    /// <returns>总倍率</returns>
    public float getScoreMultiplierWithCharacterLv(int _level) {
        // Same sum, but the character part comes from the level-up table for _level. It refreshes
        // the weapon, equipment and event fields as a side effect but leaves
        // allCharacterScoreMultiplier and scoreMultiplierWithGameStart unchanged.
        RefreshWeaponBasicScoreMultiplier();
        RefreshEquipmentBasicScoreMultiplier();
        RefreshEventAdditonScoreMultiplier();
        float _allCharacterScoreMultiplier = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCharacterLevelUpData(_level).scoreMultiper;
        return weaponBasicScoreMultiplier + equipmentBasicScoreMultiplier + eventAdditionScoreMultiplier + _allCharacterScoreMultiplier;
    }

    public float GetScoreMultiplierWithGameStart() {
        SetScoreMultiplierWithGameStart();
        return scoreMultiplierWithGameStart;
    }

    /// <summary>
    /// 刷新所有角色的基础加成
    /// </summary>
    public void RefreshCharacterBasicScoreMultiplier() {
        allCharacterScoreMultiplier = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetAllRoleScoreMuliter();
    }
    public float GetCharacterBasicScoreMultiplier() {
        RefreshCharacterBasicScoreMultiplier();
        return allCharacterScoreMultiplier;
    }


    public void RefreshWeaponBasicScoreMultiplier() {
        weaponBasicScoreMultiplier = FaLaoHuHang.JieFaLaoFu(zuoLuoDataService.AllZuoLuoFSJC);
    }
    /// <summary>
    /// 获取所有武器的基础加成
    /// </summary>
    /// <returns>武器基础倍率</returns>
    public float GetWeaponBasicScoreMultiplier() {
        RefreshWeaponBasicScoreMultiplier();
        return weaponBasicScoreMultiplier;
    }

    public void RefreshEquipmentBasicScoreMultiplier() {
        equipmentBasicScoreMultiplier = FaLaoHuHang.JieFaLaoFu(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().AllTZFSJC);
    }

    /// <summary>
    /// 获取所有装备的基础加成
    /// </summary>
    /// <returns>装备基础倍率</returns>
    public float GetEquipmentBasicScoreMultiplier() {
        RefreshEquipmentBasicScoreMultiplier();
        return equipmentBasicScoreMultiplier;
    }

    private void RefreshEventAdditonScoreMultiplier() {
        // The event part is 0 unless event mode is on and the addition mode is 0; then it is the
        // addition sum divided by 100, so 25 gives 0.25.
        eventAdditionScoreMultiplier = 0.0f;
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus()) {
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetAddtionMode() == 0) {
            eventAdditionScoreMultiplier = (float)JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetAddtionSum() / 100;
        }
    }

    /// <summary>
    /// Returns the value from the last refresh without refreshing; it stays 0 until one of the
    /// multiplier sums has run.
    /// </summary>
    public float GetEventAdditonScoreMultiplier() {
        return eventAdditionScoreMultiplier;
    }

    public void SetPlayerLevelByStartGame(int level) {
        playerLevelByStartGame = level;
    }
    public void SetPlayerLevelByEndGame(int level) {
        playerLevelByEndGame = level;
    }
    public int GetPlayerLevelByStartGame() {
        return playerLevelByStartGame;
    }
    public int GetPlayerLevelByEndGame() {
        return playerLevelByEndGame;
    }

    /// <summary>
    ///  设置本次启动游戏是否看过广告， 
    /// 重复点击开始按钮的时候不重新刷新广告，优化体验
    /// </summary>
    public void SetADisFinshWatch(bool _isfinish, bool _isflush = true) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(AD_NOT_FINISHWATCH_KEY, _isfinish, true);
    }
    public bool GetADisFinshWatch() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(AD_NOT_FINISHWATCH_KEY)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(AD_NOT_FINISHWATCH_KEY);
    }

    public void saveBeforeNorMalMaxLevel(int _MaxTravel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_Before_Level_Max_Normal, _MaxTravel, false);
    }
    public int GetBeforeNorMalMaxLevel() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_Before_Level_Max_Normal)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(Key_Before_Level_Max_Normal, 1, false);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_Before_Level_Max_Normal);
    }

    public void saveDieLevel(int _Travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_Die_Level_Normal, _Travel, true);
    }
    public int GetDieLevel() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_Die_Level_Normal)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(Key_Die_Level_Normal, 0, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_Die_Level_Normal);
    }

    public void saveDieLevelName(string _Name) {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_Player_Die_Level_Name, _Name, true);
    }
    public string GetDieLevelName() {
        // Returns null, not an empty string, when no level name has been saved.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_Player_Die_Level_Name)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_Player_Die_Level_Name);
        }
        return null;
    }
    public bool GetAgreeGamePrivayPolicy() {
        // A missing key reads as not agreed.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(AGREE_GAME_PRIVACY_POLICY_KEY)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(AGREE_GAME_PRIVACY_POLICY_KEY);
    }
    public void SetAgreeGamePrivayPolicy(bool _isAgree) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(AGREE_GAME_PRIVACY_POLICY_KEY, _isAgree, true);
    }
    public void SaveLoadingTipsNumber(int _numb) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(LOGDING_TIPS_NUMBER_KEY, _numb, true);
    }
    public int GetLoadingTipsNumber() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(LOGDING_TIPS_NUMBER_KEY)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(LOGDING_TIPS_NUMBER_KEY, 0, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(LOGDING_TIPS_NUMBER_KEY);
    }
    public void SaveFirstGreenWeapon(int _weaponid) {
        // Only the first id is kept. Later calls are ignored until DeleteFirstGreenWeapon removes
        // it, and GetFirstGreenWeaponID returns -1 while nothing is stored.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(FIRST_GREENWEAPON)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(FIRST_GREENWEAPON, _weaponid, true);
        }
    }
    public int GetFirstGreenWeaponID() {

        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(FIRST_GREENWEAPON)) {
            return -1;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(FIRST_GREENWEAPON);
    }
    public void DeleteFirstGreenWeapon() {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(FIRST_GREENWEAPON, true);
    }


    public bool GetRewardIsOwn(string RewardName) {
        GoodsInfo info;
        // The first matching prefix picks the branch. Names starting with W, H or E in either case
        // lose "_SuiPian", are lowercased and lose every t, so "WT12_SuiPian" becomes "w12". A
        // name starting with an uppercase A is only lowercased. These rewritten names, and names
        // matching no prefix, go to the goods lookup and isYYHaoinfo.
        if (RewardName.StartsWith("W") || RewardName.StartsWith("w")) {
            RewardName = RewardName.Replace("_SuiPian", "").ToLower().Replace("t", "");

        } else if (RewardName.StartsWith("H") || RewardName.StartsWith("h")) {
            RewardName = RewardName.Replace("_SuiPian", "").ToLower().Replace("t", "");

        } else if (RewardName.StartsWith("E") || RewardName.StartsWith("e")) {
            RewardName = RewardName.Replace("_SuiPian", "").ToLower().Replace("t", "");

        } else if (RewardName.StartsWith("A")) {
            RewardName = RewardName.ToLower();
        } else if (RewardName.StartsWith("Pose_e")) {
            // The name plus user id is converted with JiaFaLao and passed to the ShanZhi service.
            // The answer is converted back with JieFaLaoZi and the user id removed; the pose is
            // owned when what remains equals the name without "_SuiPian". An empty or "-1" user id
            // logs an error and gives false.
            string JinxUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (String.IsNullOrEmpty(JinxUserId) || "-1".Equals(JinxUserId)) {
                Debug.LogError("代码错误UDERID为空无法加密");
                return false;
            }
            string temp = RewardName.Replace("_SuiPian", "");

            string str_en = FaLaoHuHang.JiaFaLao(temp + JinxUserId);
            string CurrentUseShanZhidataId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(str_en);
            CurrentUseShanZhidataId = FaLaoHuHang.JieFaLaoZi(CurrentUseShanZhidataId);
            CurrentUseShanZhidataId = CurrentUseShanZhidataId.Replace(JinxUserId, "");
            return CurrentUseShanZhidataId.Equals(temp);
        } else if (RewardName.StartsWith("LC_")) {
            // Owned when IsOwn, converted back, equals the card's UniqueId followed by "_8888",
            // the owned marker also used by isYYHaoinfo and HuodeHaoinfo.
            LeaderboardCardData uc = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetLeaderboardCardData(RewardName);
            return FaLaoHuHang.JieFaLaoZi(uc.IsOwn).Equals(uc.UniqueId + "_8888");
        }
        info = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(RewardName);
        return this.isYYHaoinfo(info);

    }
    /// <summary>
    /// 判断是否需要提示教学玩法
    /// </summary>
    public void AddNeedShowGuideTimes() {
        // Increments through SetNeedShowGuideTimes. That method keeps counting only while the
        // combined maximum is below 8 and otherwise deletes the key, which makes NeedShowGuide
        // false.
        int times = PreviewLabs.SunnyPlayerPrefs.GetInt(NEED_SHOW_GUIDE_TIMES_KEY);
        SetNeedShowGuideTimes(times + 1);
    }
    public void SetNeedShowGuideTimes(int times) {
        if (GetMaxTravel() < UNLOCK_HUGEMONSTER_TRAVEL) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(NEED_SHOW_GUIDE_TIMES_KEY, times, true);
        } else {
            PreviewLabs.SunnyPlayerPrefs.DeleteKey(NEED_SHOW_GUIDE_TIMES_KEY, true);
        }
    }
    public void DeletNeedShowGuideTimes(int times) {
        // Writes times directly, without the travel check that SetNeedShowGuideTimes applies.
        PreviewLabs.SunnyPlayerPrefs.SetInt(NEED_SHOW_GUIDE_TIMES_KEY, times, true);
    }
    /// <summary>
    /// 是否需要弹出教学
    /// </summary>
    /// <returns></returns>
    public bool NeedShowGuide() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(NEED_SHOW_GUIDE_TIMES_KEY)) {
            return false;
        }
        // True when the counter has reached 3 and the guide has been shown fewer than 2 times.
        // Example: counter 3 and one showing gives true; after AddHaveShowGuideTimes raises the
        // showings to 2 it stays false.
        int guideTimes = 3;

        if (PreviewLabs.SunnyPlayerPrefs.GetInt(NEED_SHOW_GUIDE_TIMES_KEY) >= guideTimes && GetHaveShowedGuideTimes() < 2) {
            return true;
        }
        return false;
    }
    public void AddHaveShowGuideTimes() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(HAVE_SHOWED_GUIDE_TIMES_KEY, GetHaveShowedGuideTimes() + 1, true);
    }
    /// <summary>
    /// Stored under this literal name rather than a GMKeys constant.
    /// </summary>
    private string HAVE_SHOWED_GUIDE_TIMES_KEY = "HAVE_SHOWED_GUIDE_TIMES_KEY";
    private int GetHaveShowedGuideTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(HAVE_SHOWED_GUIDE_TIMES_KEY)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(HAVE_SHOWED_GUIDE_TIMES_KEY);
    }
    /// <summary>
    /// Each guide unlocks at a fixed normal maximum, so a normal maximum of 6 unlocks the flying
    /// and AOE guides but not the huge one.
    /// </summary>
    public bool IsUnlockHugeMonsterGuide() {
        return GetMaxTravel(NORMALTRAVEL) >= UNLOCK_HUGEMONSTER_TRAVEL;
    }
    public bool IsUnlockFYZBMonsterGuide() {
        return GetMaxTravel(NORMALTRAVEL) >= UNLOCK_FLYMONSTER_TRAVEL;
    }
    public bool IsUnlockAoeMonsterGuide() {
        return GetMaxTravel(NORMALTRAVEL) >= UUNLOCK_AOEMONSTER_TRAVEL;
    }

    public bool NeedShowHugeMonsterGuide() {
        // Each monster guide needs three things: the party flag set, its guide id (24 here, 36 for
        // AOE, 27 for flying) not yet recorded by the newbie guide service, and the travel
        // threshold.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24) || !GetCanStartParty()) { //24 巨兽教学
            return false;
        }
        if (IsUnlockHugeMonsterGuide()) {
            return true;
        }
        return false;
    }

    public bool GetCanStartParty() {
        // Stays false until SetCanStartParty stores true; DeletCanStartPartyKey returns it to
        // false and so blocks all three monster guides.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(CAN_START_PARTY)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(CAN_START_PARTY);
    }
    public void SetCanStartParty(bool canStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(CAN_START_PARTY, canStart, true);
    }
    public void DeletCanStartPartyKey() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(CAN_START_PARTY)) {
            PreviewLabs.SunnyPlayerPrefs.DeleteKey(CAN_START_PARTY, true);
        }
    }

    public bool NeedShowAoeMonsterGuide() {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(36) || !GetCanStartParty()) { //36 AOE教学
            return false;
        }
        if (IsUnlockAoeMonsterGuide()) {
            return true;
        }
        return false;
    }

    public bool NeedShowFlyMonsterAndFYZBGuide() {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(27) || !GetCanStartParty()) {  //27 分裂怨鬼巢穴教学
            return false;
        }
        if (IsUnlockFYZBMonsterGuide()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// At 1, each CanSkip guide check turns true once that guide has been played one time.
    /// </summary>
    private int MaxPlayTimes = 1;
    /// <summary>
    /// 增加巨兽教学的游玩次数
    /// </summary>
    public void AddPlayHugeGuideTimes() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(PLAY_HUGEGUIDE_TIMES, GetPlayHugeGuideTimes() + 1, true);
    }
    private int GetPlayHugeGuideTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(PLAY_HUGEGUIDE_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(PLAY_HUGEGUIDE_TIMES);
    }
    public bool CanSkipHugeGuide() {
        if (GetPlayHugeGuideTimes() >= MaxPlayTimes) {
            return true;
        }
        return false;
    }
    public void AddPlayAoeGuideTime() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(PLAY_AOEGUIDE_TIMES, GetPlayAoeGuideTimes() + 1, true);
    }

    public void AddPlayFMFYZBGuideTimes() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(PLAY_FMFYZB_TIMES, GetPlayFMFYZBGuideTimes() + 1, true);
    }
    private int GetPlayFMFYZBGuideTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(PLAY_FMFYZB_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(PLAY_FMFYZB_TIMES);
    }

    private int GetPlayAoeGuideTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(PLAY_AOEGUIDE_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(PLAY_AOEGUIDE_TIMES);
    }


    public bool CanSkipAOEGuide() {
        if (GetPlayAoeGuideTimes() >= MaxPlayTimes) {
            return true;
        }
        return false;
    }
    public bool CanSkipFMFYZBGuide() {
        if (GetPlayFMFYZBGuideTimes() >= MaxPlayTimes) {
            return true;
        }
        return false;
    }
    public bool CanShowHugeGuideSkipBth() {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(SHOW_HUGEGUIDE_SKIP);
    }
    public void SetCanShowHugeGuideSkipBth(bool _CanSkip) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(SHOW_HUGEGUIDE_SKIP, _CanSkip, true);
    }
    public bool CanShowFMFYZBGuideSkipBth() {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(SHOW_FMFYZB_SKIP);
    }
    public void SetCanShowFMFYZBGuideSkipBth(bool _CanSkip) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(SHOW_FMFYZB_SKIP, _CanSkip, true);
    }
    public bool CanShowAoeGuideSkipBth() {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(SHOW_AOEGUIDE_SKIP);
    }
    public void SetCanShowAoeGuideSkipBth(bool _CanSkip) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(SHOW_AOEGUIDE_SKIP, _CanSkip, true);
    }

    public void SetLastNotGetFreeCoinTimes(int times) {
        // Setting 0 also clears the can-get flag that GetCanGetLastNotFreeCoin reads.
        if (times == 0) {
            SetCanGetLastNotFreeCoin(false);
        }
        PreviewLabs.SunnyPlayerPrefs.SetInt(LAST_NOT_GET_FREECOIN_TIMES, times, false);
    }
    public int GetLastNotGetFreeCoinTimes() {
        // A missing key reports AdvertisingCollectionServiceImpl.limitTimeSecond.Length. A stored
        // 0 also clears the can-get flag, as a side effect of reading.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(LAST_NOT_GET_FREECOIN_TIMES)) {
            //已经领取 
            return AdvertisingCollectionServiceImpl.limitTimeSecond.Length;
        }
        if (PreviewLabs.SunnyPlayerPrefs.GetInt(LAST_NOT_GET_FREECOIN_TIMES) == 0) {
            SetCanGetLastNotFreeCoin(false);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(LAST_NOT_GET_FREECOIN_TIMES);
    }

    public void SetCanGetLastNotFreeCoin(bool _CanSkip) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(CAN_GET_LASTFREECOIN, _CanSkip, true);
    }
    public bool GetCanGetLastNotFreeCoin() {
        // GameGate.CloseLastDayFreeCoin overrides the stored flag and forces false.
        if (GameGate.CloseLastDayFreeCoin) {
            return false;
        }
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(CAN_GET_LASTFREECOIN)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(CAN_GET_LASTFREECOIN);
    }
    public void SetDoubleRewardGOTTime(long _Ticks) {
        PreviewLabs.SunnyPlayerPrefs.SetLong(GET_DOUBLEREWARD_TIMEPOINT, _Ticks, true);
    }
    public long GetDoubleRewardGOTTime() {
        return PreviewLabs.SunnyPlayerPrefs.GetLong(GET_DOUBLEREWARD_TIMEPOINT);
    }
    public bool isEndDoubleReward() {
        // The stored ticks act as an end instant: the reward has ended once server now is strictly
        // after it.
        long time = GetDoubleRewardGOTTime();
        DateTime olddate = new DateTime(time);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (now > olddate) {
            return true;
        }
        return false;
    }

    public void SetTryClothTime(string clothname, long _Ticks) {
        PreviewLabs.SunnyPlayerPrefs.SetLong(TRY_CLOUTH_TIMEPOINT_ + clothname, _Ticks, true);
    }
    public long GetTryClothTime(string clothname) {
        return PreviewLabs.SunnyPlayerPrefs.GetLong(TRY_CLOUTH_TIMEPOINT_ + clothname);
    }

    public void SetFirstGetDailyDiamondOneDayTime(long _Ticks) {
        PreviewLabs.SunnyPlayerPrefs.SetLong(GET_DAILYDIAMOND_TIME, _Ticks, true);
    }
    public long GetFirstGetDailyDiamondOneDayTime() {
        return PreviewLabs.SunnyPlayerPrefs.GetLong(GET_DAILYDIAMOND_TIME);
    }

    public bool isEndTryClothTime(string clothname) {
        // An item the ShiChuan service reports as being tried never counts as ended, whatever its
        // stored time. Otherwise the same strict test as isEndDoubleReward applies.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetisTryingItem(clothname)) {
            return false;
        }
        long time = GetTryClothTime(clothname);
        DateTime olddate = new DateTime(time);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (now > olddate) {
            return true;
        }
        return false;
    }

    public void SetTryEventAddtionTime(string Eventclothname, long _Ticks) {
        PreviewLabs.SunnyPlayerPrefs.SetLong(TRY_EVENTADDTION_TIMEPOINT_ + Eventclothname, _Ticks, true);
    }
    public long GetTryEventAddtionTime(string Eventclothname) {
        return PreviewLabs.SunnyPlayerPrefs.GetLong(TRY_EVENTADDTION_TIMEPOINT_ + Eventclothname);
    }
    public bool isEndTryEventAddtionTime(string Eventclothname) {
        long time = GetTryEventAddtionTime(Eventclothname);
        DateTime olddate = new DateTime(time);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (now > olddate) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares calendar days, not instants: both times are formatted as yyyyMMdd and compared as
    /// strings, giving a value below, at or above zero. A stored time late on one day with now
    /// early the next gives above zero, although less than a day has passed.
    /// </summary>
    public int isTryTimeAfterDays(string clothname) {
        long time = GetTryClothTime(clothname);
        DateTime olddate = new DateTime(time);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        string d1str = olddate.ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo);
        string d2str = now.ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo);
        return String.Compare(d2str, d1str, false, JinxServerTimeServiceImpl.cultureInfo);
    }



    public void addLanMaWeiGaiLv(int addGaiLv) {
        // Adds to the stored value, which starts at 10 on first read; the result is not clamped,
        // so a negative addition can take it below 0.
        int newGaiLv = GetLanMaWeiGaiLv() + addGaiLv;
        PreviewLabs.SunnyPlayerPrefs.SetInt(GET_LANMAWEI_GAILV, newGaiLv, true);
    }
    public int GetLanMaWeiGaiLv() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(GET_LANMAWEI_GAILV)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(GET_LANMAWEI_GAILV, 10, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(GET_LANMAWEI_GAILV);
    }
    public void addLanMaWeiGetTimes() {
        int newTime = GetLanMaWeiGetTimes();
        // The new count is stored first and then reported to FlurryStatisticsGame.
        PreviewLabs.SunnyPlayerPrefs.SetInt(GET_LANMAWEI_TIMES, newTime + 1, true);
        FlurryStatisticsGame.LOVE_GETTIMES(GetLanMaWeiGetTimes());
    }
    int GetLanMaWeiGetTimes() {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(GET_LANMAWEI_TIMES);
    }

    public void addWushiDaoMaxLianxuTimes(int _maxTimes) {
        // Only a new record is stored and reported; equal or lower values change nothing.
        // addPiKaMaxLianxuTimes follows the same rule.
        if (_maxTimes > GetWushiDaoMaxTimes()) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(GET_WUSHIDAO_LIANXUMAX_TIMES, _maxTimes, true);
            FlurryStatisticsGame.WuShiDao_GETTIMES(GetWushiDaoMaxTimes());
        }
    }
    int GetWushiDaoMaxTimes() {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(GET_WUSHIDAO_LIANXUMAX_TIMES);
    }

    public void addPiKaMaxLianxuTimes(int _maxTimes) {
        if (_maxTimes > GetPikaMaxTimes()) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(GET_PIKA_LIANXUMAX_TIMES, _maxTimes, true);
            FlurryStatisticsGame.PiKa_GETTIMES(GetPikaMaxTimes());
        }
    }
    int GetPikaMaxTimes() {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(GET_PIKA_LIANXUMAX_TIMES);
    }

    private int NeedShowHugeGuideDieTimes = 1;
    public void addPlayerDieByHMTimes(int times) {
        // Adds only while the stored count is below NeedShowHugeGuideDieTimes (1). From 0, a call
        // with 1 stores 1 and later calls are ignored, but a single call with 3 stores 3.
        // DeletPlayerDieByHMTimes starts the count over.
        if (GetPlayerDieByHMTimes() < NeedShowHugeGuideDieTimes) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(PLAYER_DIE_BYHM_TIMES, GetPlayerDieByHMTimes() + times, true);
        }
    }
    int GetPlayerDieByHMTimes() {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(PLAYER_DIE_BYHM_TIMES);
    }
    public void DeletPlayerDieByHMTimes() {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(PLAYER_DIE_BYHM_TIMES, true);
    }
    public bool iSUnlockRank() {
        // Reads through the service factory rather than this instance. It is true only above 3000,
        // so exactly 3000 stays locked.
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHistoryMaxScore() > 3000;
    }

    public void AddLogInTotalDays(out DateTime lastDate, out int distanceDay) {
        // The out values are taken before the stamp moves, so they describe the previous login. On
        // a new day both the total and the HaoPing count rise by one and the stamp moves to now. A
        // missing HaoPing key is seeded from the already-raised total before its own increment:
        // total 4 becomes 5, HaoPing is seeded with 5 and stored as 6.
        lastDate = gmTime.GetLastDateTime(LOGIN_TOTAL_DAYS);
        distanceDay = gmTime.DistanceDayLastTime(LOGIN_TOTAL_DAYS);
        if (gmTime.IsAfterLastTime(LOGIN_TOTAL_DAYS)) {
            int total = GetLogInTotalDays();
            total = total + 1;
            PreviewLabs.SunnyPlayerPrefs.SetInt(LOGIN_TOTAL_DAYS, total, true);
            gmTime.SetLastDateTime(LOGIN_TOTAL_DAYS, true);
            int HPtotal = GetHaoPingLoginTotalDays();
            HPtotal = HPtotal + 1;
            PreviewLabs.SunnyPlayerPrefs.SetInt(HAOPING_LOGIN_TOTAL_DAYS, HPtotal, true);
        }
    }

    static bool isAddLoginTimes = false;
    public void AddLoginTimesPreDay() {
        // The static guard lets this count at most once per process run. The first counted run on
        // a new day stores 1 and restamps; later runs that day add one, so the value counts
        // today's counted launches.
        if (isAddLoginTimes) return;
        isAddLoginTimes = true;
        int total;
        if (gmTime.IsAfterLastTime(LOGIN_TOTAL_PREDAYS)) {
            total = 1;
            gmTime.SetLastDateTime(LOGIN_TOTAL_PREDAYS, true);
        } else {
            total = PreviewLabs.SunnyPlayerPrefs.GetInt(LOGIN_TOTAL_PREDAYS);
            total = total + 1;
        }

        PreviewLabs.SunnyPlayerPrefs.SetInt(LOGIN_TOTAL_PREDAYS, total, true);
    }
    public int GetLogInTotalDays() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(LOGIN_TOTAL_DAYS)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(LOGIN_TOTAL_DAYS, 0, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(LOGIN_TOTAL_DAYS);
    }

    public int GetHaoPingLoginTotalDays() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(HAOPING_LOGIN_TOTAL_DAYS)) {
            // Seeds the HaoPing count from the total login days on first read.
            // ClearHaoPingLoginTotalDays sets it back to 0 and leaves the total alone.
            int total = GetLogInTotalDays();
            PreviewLabs.SunnyPlayerPrefs.SetInt(HAOPING_LOGIN_TOTAL_DAYS, total, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(HAOPING_LOGIN_TOTAL_DAYS);

    }
    public void ClearHaoPingLoginTotalDays() {

        PreviewLabs.SunnyPlayerPrefs.SetInt(HAOPING_LOGIN_TOTAL_DAYS, 0, true);

    }
    public void GMfuncAddLogInTotalDays(int Days) {
        // Adds Days to both counters without touching the day stamp, and reports the JiaFaLao form
        // of Days to the task listener.
        PreviewLabs.SunnyPlayerPrefs.SetInt(LOGIN_TOTAL_DAYS, GetLogInTotalDays() + Days, true);
        PreviewLabs.SunnyPlayerPrefs.SetInt(HAOPING_LOGIN_TOTAL_DAYS, GetHaoPingLoginTotalDays() + Days, true);
        JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager().AddLogInDays(FaLaoHuHang.JiaFaLao(Days));
    }

    private static string Weapon_HomeTips_Guide_ = GMKeys.K_W_HT_G_;
    public void SetWeapLevelHaveHomeGuide(int _level, bool _isGuide) {
        // One flag per weapon level, keyed by appending the level number to the GMKeys prefix.
        PreviewLabs.SunnyPlayerPrefs.SetBool(Weapon_HomeTips_Guide_ + _level.ToString(), _isGuide, true);
    }
    public bool GetWeapLevelHaveHomeGuide(int _Level) {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(Weapon_HomeTips_Guide_ + _Level.ToString());
    }

    private static string Player_Gender = GMKeys.K_P_SEX;
    public void SetPlayerGender(JinxGender _curSex) {
        string sexName = _curSex.ToString();
        PreviewLabs.SunnyPlayerPrefs.SetString(Player_Gender, sexName, true);
    }

    public JinxGender GetRealGenderFromString(string _JinxGenderName) {

        // The inverse of SetPlayerGender's ToString. Only the exact upper-case names MALE, FEMALE
        // and SECRET map back; null, empty or any other text, other casing included, gives UNKNOW.
        if (String.IsNullOrEmpty(_JinxGenderName)) {
            return JinxGender.UNKNOW;
        }
        switch (_JinxGenderName) {
            case "MALE":
                return JinxGender.MALE;

            case "FEMALE":
                return JinxGender.FEMALE;

            case "SECRET":
                return JinxGender.SECRET;

            default:
                return JinxGender.UNKNOW;
        }
    }
    public JinxGender GetPlayerGender() {
        // The first read stores SECRET, so a fresh save reports SECRET rather than UNKNOW.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Player_Gender)) {
            SetPlayerGender(JinxGender.SECRET);
        }
        string sexName = PreviewLabs.SunnyPlayerPrefs.GetString(Player_Gender);
        return this.GetRealGenderFromString(sexName);
    }

    /// <summary>
    /// 获取性别图片颜色
    /// </summary>
    /// <param name="gender"></param>
    /// <returns></returns>
    public Color32 GetGenderIconColor(JinxGender gender) {
        // Male, female and unknown each have their own colour. Every other value, SECRET included,
        // takes the default colour. The sprite-name overload below returns the same colours for
        // the names GetGenderIconName produces.
        switch (gender) {
            case JinxGender.MALE:
                return new Color32(54, 213, 255, 255);
            case JinxGender.FEMALE:
                return new Color32(255, 94, 164, 255);
            case JinxGender.UNKNOW:
                return new Color32(209, 103, 255, 255);
            default:
                return new Color32(255, 62, 90, 255);
        }
    }

    public Color32 GetGenderIconColor(string spriteName) {
        switch (spriteName) {
            case "gender_female":
                return new Color32(255, 94, 164, 255);
            case "gender_male":
                return new Color32(54, 213, 255, 255);
            case "gender_unknow":
                return new Color32(209, 103, 255, 255);
            default:
                return new Color32(255, 62, 90, 255);
        }
    }

    /// <summary>
    /// SECRET and any other value map to the sprite name "close", which the string overload of
    /// GetGenderIconColor gives the default colour.
    /// </summary>
    public string GetGenderIconName(JinxGender jinxGender) {
        switch (jinxGender) {
            case JinxGender.MALE:
                return "gender_male";
            case JinxGender.FEMALE:
                return "gender_female";
            case JinxGender.UNKNOW:
                return "gender_unknow";

            default:
                return "close";
        }
    }

    /// <summary>
    /// 判断玩家是否改变过性别,初始状态为false
    /// </summary>
    public bool GetIsChangeGender() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(JINX_GENDER_CHANGE_KEY_NEW)) {
            PreviewLabs.SunnyPlayerPrefs.SetBool(JINX_GENDER_CHANGE_KEY_NEW, false, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(JINX_GENDER_CHANGE_KEY_NEW);
    }
    /// <summary>
    /// 处理性别修改弹出框后设置记录性别选择
    /// </summary>
    public void SetIsChangeGender(bool isChange) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(JINX_GENDER_CHANGE_KEY_NEW, isChange, true);
    }



    private static string WeiBoTips = GMKeys.K_C_WB;
    /// <summary>
    /// 判断新浪微博图标是否点击过
    /// </summary>
    public bool GetFollowUsTipsIsClicked() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(WeiBoTips)) {
            SetFollowUsTipsIsClicked(false);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(WeiBoTips);
    }
    public void SetFollowUsTipsIsClicked(bool IsChange) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(WeiBoTips, IsChange, true);
    }


    /// <summary>
    /// 判断玩家是否改变过名称
    /// </summary>
    public bool GetIsChangeGenderandName() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(IS_CHANGE_GENDER_AND_NAME)) {
            return PreviewLabs.SunnyPlayerPrefs.GetBool(IS_CHANGE_GENDER_AND_NAME);
        }
        return false;
    }
    public void SetIsChangeGenderandName(bool IsShow) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(IS_CHANGE_GENDER_AND_NAME, IsShow, true);
    }

    private static string PLAY_TIMES_AT_MAXTRAVEL_ = GMKeys.K_GPT_PT;
    private int MaxTravelTimes = 2;
    private int GotSPTimes = -1;
    public bool GetNeedGiveFreeMoney(int Travel) {
        // A per-travel counter decides: true once the player has played at least MaxTravelTimes
        // (2) times at that travel and GetOwnMaxLevelZuoLuoMeiLi() is below it. Example: counter 2
        // and owned level 4 at travel 5 gives true; owned level 5 gives false.
        if (GetATMaxTravlPlayTimes(Travel) >= MaxTravelTimes && zuoLuoDataService.GetOwnMaxLevelZuoLuoMeiLi() < Travel) {
            return true;
        }
        return false;
    }

    public bool GotFreeMoney(int Travel) {
        // -1 (GotSPTimes) is the marker written by RestATMaxTravlPlayTimes.
        // AddPlayOneTimesATMaxTravl turns -1 into 0, so one more play at that travel clears the
        // marker and restarts the count.
        if (GetATMaxTravlPlayTimes(Travel) == -1) {
            return true;
        }
        return false;
    }

    public void RestATMaxTravlPlayTimes(int Travel) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(PLAY_TIMES_AT_MAXTRAVEL_ + Travel.ToString(),
                GotSPTimes, true);
        return;
    }
    /// <summary>
    /// AddPlayOneTimesATMaxTravl
    /// </summary>
    public void AddPlayOneTimesATMaxTravl(int Travel) {
        int times = GetATMaxTravlPlayTimes(Travel) + 1;
        PreviewLabs.SunnyPlayerPrefs.SetInt(PLAY_TIMES_AT_MAXTRAVEL_ + Travel.ToString(),
                times, true);
        return;
    }

    int GetATMaxTravlPlayTimes(int Travel) {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(PLAY_TIMES_AT_MAXTRAVEL_ + Travel.ToString());
    }

    private static string JOIN_EVENT_TIMES = GMKeys.K_F_EVT_DETAILS;
    private static string JOIN_EVENT_NEW_TIMES = GMKeys.K_J_EVT_T;
    /// <summary>
    /// SaveWatchADItemTimes
    /// </summary>
    public void SaveWatchADItemTimes(string ItemName, int times) {
        // The first call stores times as it is; later calls add to the stored count.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(WATCH_AD_ITEM + ItemName)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(WATCH_AD_ITEM + ItemName, times, true);
            return;
        }
        int newtimes = GetWatchADItemTimes(ItemName) + times;
        PreviewLabs.SunnyPlayerPrefs.SetInt(WATCH_AD_ITEM + ItemName, newtimes, true);
    }
    public void DeletWatchADItemTimes(string ItemName) {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(WATCH_AD_ITEM + ItemName, true);
    }
    public int GetWatchADItemTimes(string ItemName) {
        // The two readers differ only in the default they store for a missing key, 1 here and 0 in
        // GetWatchADItemTimesStartZero. Both write that default, so whichever reads first fixes
        // the starting point.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(WATCH_AD_ITEM + ItemName)) {
            SaveWatchADItemTimes(ItemName, 1);
            return 1;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(WATCH_AD_ITEM + ItemName);
    }

    public int GetWatchADItemTimesStartZero(string ItemName) {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(WATCH_AD_ITEM + ItemName)) {
            SaveWatchADItemTimes(ItemName, 0);
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(WATCH_AD_ITEM + ItemName);
    }

    public void SetPandaItemState(string key, bool _isWoin) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(key, _isWoin, true);
    }
    public bool GetPandaItemState(string key) {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(key);
    }
    /// <summary>
    /// 获取参与活动的次数
    /// </summary>
    public int GetJoinEventTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(JOIN_EVENT_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(JOIN_EVENT_TIMES);
    }

    /// <summary>
    /// AddJoinEventNewTimes adds 1 to this key and AddJoinEventTimesInGMBtn adds Times.
    /// </summary>
    public int GetJoinEventNewTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(JOIN_EVENT_NEW_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(JOIN_EVENT_NEW_TIMES);
    }
    public void AddJoinEventNewTimes() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(JOIN_EVENT_NEW_TIMES, GetJoinEventNewTimes() + 1, true);
    }
    public void AddJoinEventTimesInGMBtn(int Times) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(JOIN_EVENT_NEW_TIMES, GetJoinEventNewTimes() + Times, true);
    }

    public void addWatchADLeijiTimes(int times) {
        int addedTimes = GetWatchADLeijiTimes() + times;
        PreviewLabs.SunnyPlayerPrefs.SetInt(WATCH_AD_LEIJI_TIMES,
                addedTimes, true);
    }
    /// <summary>
    /// 获得玩家看过广告的次数
    /// </summary>
    public int GetWatchADLeijiTimes() {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(WATCH_AD_LEIJI_TIMES);
    }

    public int GetCurrentDarkCanJoinTimes() {
        // The time service computes availability from the maximum and recovery settings in
        // DarkJoinTimesData. The four methods here call UseAbsoluteCount on the same key and
        // differ only in the amount: JoinDarkUseTimes passes JoinUseTimes, while buying, watching
        // an ad and RecoverJoinDarkUseTime pass the negated RMBBuyTimes, ADGetTimes and
        // JoinUseTimes.
        DarkJoinTimesData aData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetDarkJoinTimeData();
        return gmTime.GetCountDownAmountByMaxCount(DARK_JOIN_TIMES, aData.maxJoinTimes, aData.RecoverTimes);
    }

    public void GetDarkCanJoinTimesByRMB() {
        DarkJoinTimesData aData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetDarkJoinTimeData();
        gmTime.UseAbsoluteCount(DARK_JOIN_TIMES, aData.maxJoinTimes, aData.RecoverTimes, -aData.RMBBuyTimes);
    }

    public void GetDarkCanJoinTimesByWatchAD() {
        DarkJoinTimesData aData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetDarkJoinTimeData();
        gmTime.UseAbsoluteCount(DARK_JOIN_TIMES, aData.maxJoinTimes, aData.RecoverTimes, -aData.ADGetTimes);
    }

    public void RecoverJoinDarkUseTime() {
        DarkJoinTimesData aData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetDarkJoinTimeData();
        gmTime.UseAbsoluteCount(DARK_JOIN_TIMES, aData.maxJoinTimes, aData.RecoverTimes, -aData.JoinUseTimes);
    }
    public void JoinDarkUseTimes() {
        DarkJoinTimesData aData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetDarkJoinTimeData();
        gmTime.UseAbsoluteCount(DARK_JOIN_TIMES, aData.maxJoinTimes, aData.RecoverTimes, aData.JoinUseTimes);
    }

    public void SetHistoryBestMultiplier(int _Multiplier) {
        // Only a higher value is stored and reported to game center progress;
        // updataMultiplierForAdjust receives the new and previous best before the write.
        if (_Multiplier > GetHistoryBestMultiplier()) {
            updataMultiplierForAdjust(_Multiplier, GetHistoryBestMultiplier());
            PreviewLabs.SunnyPlayerPrefs.SetInt(HISTORY_BEST_Multiplier, _Multiplier, true);
            SGGameCenter.ShareSingleTon.ReportProgress(AchievementType.ScoreMultiplier);
        }
    }
    public int GetHistoryBestMultiplier() {
        string key = HISTORY_BEST_Multiplier;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(key);
    }
    /// <summary>
    /// 因为提高倍率而获得的某些奖励
    /// </summary>
    private void updataMultiplierForAdjust(int NowMultiplier, int BeforeMultiplier) {
        if (NowMultiplier >= 35) {
        }
        if (NowMultiplier >= 50) {
        }
        if (NowMultiplier >= 125) {
        }
        if (NowMultiplier >= 180) {
        }
        if (NowMultiplier >= 250) {
        }
        if (NowMultiplier >= 300) {
        }
        if (NowMultiplier >= 500) {
        }
        if (NowMultiplier >= 700) {
        }
        if (NowMultiplier >= 900) {
        }
        if (NowMultiplier >= 1100) {
        }
        if (NowMultiplier >= 1600) {
        }
    }


    public int GetIsOpenSpecialLevelMapNomber() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(SPECIAL_LEVEL_MODE)) {
            SetIsOpenSpecialLevelMapNomber(0);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(SPECIAL_LEVEL_MODE);
    }
    public void SetIsOpenSpecialLevelMapNomber(int Nomber) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(SPECIAL_LEVEL_MODE, Nomber, true);
    }
    public void SetBannerIsShownInHome(string _BannerID, bool _isShown) {
        // Besides the per-banner flag, the QuaviRia data service is told that the item was pushed.
        PreviewLabs.SunnyPlayerPrefs.SetBool(IS_SHOWN_SALEBANNEER + _BannerID, _isShown, true);
        JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().SetHomeShowItemIsPush(_BannerID);
    }
    public bool GetBannerIsShownInHome(string _BannerID) {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(IS_SHOWN_SALEBANNEER + _BannerID)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(IS_SHOWN_SALEBANNEER + _BannerID);
    }
    public bool IsNeedShowSaleInHome() {
        bool result = false;
        // Needs a non-empty home sale list and fewer than 3 home shows. Before newbie guide 20002
        // has occurred, it turns on at a normal maximum of 5. After that it needs 4 or more plays
        // counted under GET_PUSH_SALEITEM_PLAYED_TIMES: 3 gives false and 4 gives true.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxHomeSaleItemList() != null && JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxHomeSaleItemList().Count > 0) {
            if (IsAllSaleShownInHome()) {
                return false;
            }
            int unlockTravle = 5;
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(20002)) {
                if (GetMaxTravel(NORMALTRAVEL) >= unlockTravle) {
                    result = true;
                }
            } else {
                if (PlayTimesFromShowmSale() >= 4) {
                    result = true;
                }
            }
        }
        return result;
    }
    public bool IsAllSaleShownInHome() {
        int MaxSaleItemTimes = 3;
        if (GetSaleShownInHomeTimes() >= MaxSaleItemTimes) {
            return true;
        }
        return false;
    }
    public void SetSaleShownInHomeTimes() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(SHOW_SALEITEM_TIMES, GetSaleShownInHomeTimes() + 1, true);
    }
    int GetSaleShownInHomeTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(SHOW_SALEITEM_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(SHOW_SALEITEM_TIMES);
    }
    private int PlayTimesFromShowmSale() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(GET_PUSH_SALEITEM_PLAYED_TIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(GET_PUSH_SALEITEM_PLAYED_TIMES);
    }
    public void SetPlayTimesFromShowmSale(int times = 1) {
        // 0 resets the count; any other value, 1 by default, is added.
        if (times == 0) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(GET_PUSH_SALEITEM_PLAYED_TIMES, 0, true);
        } else {
            PreviewLabs.SunnyPlayerPrefs.SetInt(GET_PUSH_SALEITEM_PLAYED_TIMES, PlayTimesFromShowmSale() + times, true);
        }
    }
    public void SetSaleFristBuy() {
        PreviewLabs.SunnyPlayerPrefs.SetBool(BUY_SALEITEM_FIRST, true, true);
    }
    public bool GetSaleisFristBuy() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(BUY_SALEITEM_FIRST)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(BUY_SALEITEM_FIRST);
    }
    public bool GetPlayerIsPayRealMoney() {
        // True if the user info service reports any recharge or the local flag is set, so setting
        // the local flag to false cannot hide a recorded recharge.
        bool IsPaid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi() > 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(PLAYER_IS_PAY)) {
            IsPaid |= PreviewLabs.SunnyPlayerPrefs.GetBool(PLAYER_IS_PAY);
        }
        return IsPaid;
    }
    public void SetPlayerIsPayRealMoney(bool IsPaid) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(PLAYER_IS_PAY, IsPaid, true);
    }

    //实名认证
    private int LimiteMoney = 20000;
    /// <summary>
    /// Amounts here are in fen: LimiteMoney is the monthly limit of 20000, and this is the
    /// single-order limit of 5000.
    /// </summary>
    private int OneOrderLimiteMoney = 5000;

    public void SetAccountIsRealName(bool isRealName) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(ACOUNT_IS_REALNAME, isRealName, true);
    }

    public bool GetAccountIsRealName() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(ACOUNT_IS_REALNAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(ACOUNT_IS_REALNAME);
        }
        return result;
    }
    public void AddNotAdultMonthPayCount(int Moneyfen, bool canFlush = true) {
        // The PAY_COUNT_MONTH date stamp is set only when the new monthly total reaches
        // LimiteMoney; the two pay checks reset the count once the month is past that stamp.
        // Example: 18000 plus 3000 reaches 21000, stamps the date and stores 21000.
        if ((GetNotAdultMonthPayCount() + Moneyfen) >= LimiteMoney) {
            gmTime.SetLastDateTime(PAY_COUNT_MONTH, true);
        }
        PreviewLabs.SunnyPlayerPrefs.SetInt(PAY_COUNT_MONTH, GetNotAdultMonthPayCount() + Moneyfen, canFlush);
    }
    int GetNotAdultMonthPayCount() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(PAY_COUNT_MONTH)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(PAY_COUNT_MONTH);
    }

    public bool NotAdultCanPay(int price) {
        // Rejects any single price above 5000. It then resets the count when the device clock's
        // month or year is past the stamp's; a stamp in month 12 with now in month 1 of the next
        // year resets through the year test. Finally it compares the current count with the limit
        // without adding price, so a count of 18000 and a price of 3000 give true.
        if (price > OneOrderLimiteMoney) return false;
        DateTime now = DateTime.Now;
        DateTime paycountdate = gmTime.GetLastDateTime(PAY_COUNT_MONTH);
        if (now.Month > paycountdate.Month || now.Year > paycountdate.Year) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(PAY_COUNT_MONTH, 0, true);
        }
        return GetNotAdultMonthPayCount() <= LimiteMoney;

    }
    public bool CheckOnceCanPay(long priceFen, long monthLimitFen) {
        DateTime now = DateTime.Now;
        DateTime paycountdate = gmTime.GetLastDateTime(PAY_COUNT_MONTH);
        if (now.Month > paycountdate.Month || now.Year > paycountdate.Year) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(PAY_COUNT_MONTH, 0, true);
        }
        // Same monthly reset, then the price must fit in what is left. Limit 20000 and count 18000
        // leave 2000, so a price of 2000 passes and 3000 fails.
        long left = monthLimitFen - GetNotAdultMonthPayCount();
        return left >= priceFen;

    }
    public void SetAccountIsAdult(bool isAdult) {
        // Once adult is stored as true, later calls are ignored, so this setter cannot turn the
        // flag back to false.
        if (GetAccountIsAdult()) return;
        PreviewLabs.SunnyPlayerPrefs.SetBool(ACOUNT_IS_ADULT, isAdult, true);
    }

    public bool GetAccountIsAdult() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(ACOUNT_IS_ADULT)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(ACOUNT_IS_ADULT);
        }
        return result;
    }
    public string GetRealNameUserPrivateID() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(USER_PRIVATE_ID)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(USER_PRIVATE_ID);
        }
        return "";
    }

    public void SetRealNameUserPrivateID(string privateID) {
        PreviewLabs.SunnyPlayerPrefs.SetString(USER_PRIVATE_ID, privateID, true);
    }

    public bool GetUpGradeWeaponFlurryNextStep() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(UPDATE_FLU_UPWNEXTSTEP)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(UPDATE_FLU_UPWNEXTSTEP);
        }
        return result;
    }

    public void SetUpGradeWeaponFlurryNextStep(bool isUpDate) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(UPDATE_FLU_UPWNEXTSTEP, isUpDate, true);
    }

    public bool GetUpGradeWeaponStartGameUpDataFlurry() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(UPDATE_FLU_UPWSTARTGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(UPDATE_FLU_UPWSTARTGAME);
        }
        return result;
    }

    public void SetUpGradeWeaponStartGameUpDataFlurry(bool isUpDate) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(UPDATE_FLU_UPWSTARTGAME, isUpDate, true);
    }

    public void SetisFirstEntryCloth(bool isEntry) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(IS_FIRST_ENTRYCLOTH, isEntry, true);
    }
    public bool GetisEntryCloth() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(IS_FIRST_ENTRYCLOTH)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(IS_FIRST_ENTRYCLOTH);
        }
        return result;
    }

    public void SetCompelteFreeCoinStartGame(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(COMPLETE_FREECOIN_STARTGAME, isStart, true);
    }
    public bool GetCompelteFreeCoinStartGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(COMPLETE_FREECOIN_STARTGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(COMPLETE_FREECOIN_STARTGAME);
        }
        return result;
    }

    public void SetISFirstTimeStartGame(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(FIRSTTIME_STARTGAME, isStart, true);
    }
    public bool GetisFirstTimeStartGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(FIRSTTIME_STARTGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(FIRSTTIME_STARTGAME);
        }
        return result;
    }

    public void SetISFirstTimeClickChooseGame(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(FIRSTTIME_CLICK_CHOOSEGAME, isStart, true);
    }
    public bool GetisFirstTimeClickChooseGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(FIRSTTIME_CLICK_CHOOSEGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(FIRSTTIME_CLICK_CHOOSEGAME);
        }
        return result;
    }

    public void SetISFirstClickTravelButton(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(FIRSTTIME_CLICK_NORMALGAME, isStart, true);
    }
    public bool GetISFirstClickTravelButton() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(FIRSTTIME_CLICK_NORMALGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(FIRSTTIME_CLICK_NORMALGAME);
        }
        return result;
    }

    public void SetISFirstTimeClickEasyTravelGame(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(FIRSTTIME_CLICK_EasyTraleGAME, isStart, true);
    }
    public bool GettISFirstTimeClickEasyTravelGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(FIRSTTIME_CLICK_EasyTraleGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(FIRSTTIME_CLICK_EasyTraleGAME);
        }
        return result;
    }

    public void SetISSecondTimeStartGame(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(SECONDTIME_STARTGAME, isStart, true);
    }
    public bool GetisSecondTimeStartGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(SECONDTIME_STARTGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(SECONDTIME_STARTGAME);
        }
        return result;
    }

    public void SetISSecondTimeClickChooseGame(bool isStart) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(SECONDTIME_CLICK_CHOOSEGAME, isStart, true);
    }
    public bool GetisSecondTimeClickChooseGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(SECONDTIME_CLICK_CHOOSEGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(SECONDTIME_CLICK_CHOOSEGAME);
        }
        return result;
    }
    public void SetISNeedClickChooseGame(bool isNeedClick) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(NEED_CLICK_CHOOSEGAME, isNeedClick, true);
    }
    public bool GetisNeedClickChooseGame() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(NEED_CLICK_CHOOSEGAME)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(NEED_CLICK_CHOOSEGAME);
        }
        return result;
    }

    public void SetISFollowUS(bool follow) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(IS_FOLLOW_US_NEW, follow, true);
    }
    public bool GetISFollowUS() {
        bool result = false;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(IS_FOLLOW_US_NEW)) {
            result = PreviewLabs.SunnyPlayerPrefs.GetBool(IS_FOLLOW_US_NEW);
        }
        // Deletes the older IS_FOLLOW_US key on every read; only IS_FOLLOW_US_NEW is consulted.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(IS_FOLLOW_US, true);
        return result;
    }

    public bool isRealName() {
        return false;
    }

    public bool isAdult() {
        return false;
    }

    public int GetWatchJiLiADTotalTimes() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(WATCH_LEIJIAD_TOTALTIMES)) {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(WATCH_LEIJIAD_TOTALTIMES);
    }
    public void AddWatchJiLiADTotalTimes(int Times) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(WATCH_LEIJIAD_TOTALTIMES, GetWatchJiLiADTotalTimes() + Times, true);
    }

    public void SetisNewSignInMode(bool isNew) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(IS_NEW_SIGNIN, isNew, true);
    }

    public bool GetisNeedShowBuyWeapon() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(GUIDE_BUY_WEAPON)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(GUIDE_BUY_WEAPON);
    }
    public void SetisNeedShowBuyWeapon(bool isNeed) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(GUIDE_BUY_WEAPON, isNeed, true);
    }

    public bool isNeedShowCompleteGuideTapToplay() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(COMPELETGUIDE_TAPTOPLAY)) {
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(COMPELETGUIDE_TAPTOPLAY);
    }
    public void SetCompleteGuideNeedTapToPlay(bool isNeed) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(COMPELETGUIDE_TAPTOPLAY, isNeed, true);
    }

    public bool isYYHaoinfo(ItemTag _ItemTag, string HaoInfoID, bool normalItemIsOwn = false) {
        string JinxUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        bool result;
        // Ownership rules by tag. Equipment, hair, weapons and leaderboard cards are owned when
        // IsOwn, converted back by JieFaLaoZi, equals the UniqueId plus "_8888". Face details,
        // avatars and skins ask their services, and pose and DaoGuang compare the service answer
        // with the id. Any other tag returns normalItemIsOwn.
        switch (_ItemTag) {
            case ItemTag.FaceDetail:
                result = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailIsOwn(HaoInfoID);
                break;
            case ItemTag.Equipment:
            case ItemTag.Hair:
                // Equipment and hair ids are lowercased and lose every t before the lookup, so
                // "ET7" becomes "e7".
                HaoInfoID = HaoInfoID.ToLower().Replace("t", "");
                IPartData pdatatemp = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(HaoInfoID);
                result = FaLaoHuHang.JieFaLaoZi(pdatatemp.IsOwn).Equals(pdatatemp.UniqueId + "_8888");
                break;
            case ItemTag.Weapon:
                ZuoLuoData zdData;

                // Weapon ids have a leading letter, optionally followed by T or t, before the
                // number: "W12" and "WT12" both look up ZuoLuo 12. The id needs at least two
                // characters and a rest that parses as int, or Substring or int.Parse throws.
                if (!HaoInfoID.Substring(1, 1).Equals("t") && !HaoInfoID.Substring(1, 1).Equals("T")) {
                    zdData = zuoLuoDataService.GetZuoLuoData(int.Parse(HaoInfoID.Substring(1)));

                } else {
                    zdData = zuoLuoDataService.GetZuoLuoData(int.Parse(HaoInfoID.Substring(2)));

                }
                result = FaLaoHuHang.JieFaLaoZi(zdData.IsOwn).Equals(zdData.UniqueId + "_8888");
                break;
            case ItemTag.Avatar:
                result = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(HaoInfoID);
                break;
            case ItemTag.Skin:
                LuFeiData lfData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(HaoInfoID);
                result = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().CheckIsGet(lfData);
                break;
            case ItemTag.Pose:
                string CurrentUseShanZhidataId = "";
                // Without a usable user id the compared value stays empty, so the check is false
                // for any non-empty id; DaoGuang below works the same way.
                if (!String.IsNullOrEmpty(JinxUserId) && !"-1".Equals(JinxUserId)) {
                    string str_en = FaLaoHuHang.JiaFaLao(HaoInfoID + JinxUserId);
                    CurrentUseShanZhidataId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(str_en);
                    CurrentUseShanZhidataId = FaLaoHuHang.JieFaLaoZi(CurrentUseShanZhidataId);
                    CurrentUseShanZhidataId = CurrentUseShanZhidataId.Replace(JinxUserId, "");
                }
                result = CurrentUseShanZhidataId.Equals(HaoInfoID);
                break;
            case ItemTag.DaoGuang:
                string CurrentUseShanZhidataId2 = "";
                if (!String.IsNullOrEmpty(JinxUserId) && !"-1".Equals(JinxUserId)) {
                    string str_en = FaLaoHuHang.JiaFaLao(HaoInfoID + JinxUserId);
                    CurrentUseShanZhidataId2 = zuoLuoDataService.GetIsOwnDaoGuang(str_en);
                    CurrentUseShanZhidataId2 = FaLaoHuHang.JieFaLaoZi(CurrentUseShanZhidataId2);
                    CurrentUseShanZhidataId2 = CurrentUseShanZhidataId2.Replace(JinxUserId, "");
                }
                result = CurrentUseShanZhidataId2.Equals(HaoInfoID);
                break;
            case ItemTag.LeaderboardCard:
                LeaderboardCardData uc = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetLeaderboardCardData(HaoInfoID);
                result = FaLaoHuHang.JieFaLaoZi(uc.IsOwn).Equals(uc.UniqueId + "_8888");
                break;
            default:
                result = normalItemIsOwn;
                break;
        }
        return result;
    }
    /// <summary>
    /// 检测物品是否已经获得
    /// </summary>
    /// <param name="_checkinfo">需要检测的物品</param>
    /// <returns>检测结果</returns>
    public bool isYYHaoinfo(GoodsInfo _checkinfo, bool normalItemIsOwn = false) {
        if (_checkinfo != null) {
            return isYYHaoinfo(_checkinfo.itemType, _checkinfo.goodListID, normalItemIsOwn);
        } else {
            return normalItemIsOwn;
        }
    }
    /// <summary>
    /// 直接判断奖励是否被获得
    /// </summary>
    public bool isYYHaoinfo(JinxReward reward, bool normalItemIsOwn = false) {
        // The reward is looked up by rewardType, and a type with no goods info falls back to
        // normalItemIsOwn.
        GoodsInfo info = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(reward.rewardType);
        return isYYHaoinfo(info, normalItemIsOwn);
    }
    public void HuodeHaoinfo(GoodsInfo _AddGoodinfo) {
        HuodeHaoinfo(_AddGoodinfo.itemType, _AddGoodinfo.goodListID);
    }

    /// <summary>
    ///  根据物品类型记录获得该物品
    /// </summary>
    public void HuodeHaoinfo(ItemTag _ItemTag, string HaoInfoID) {
        // Records an item as owned according to its tag. It always finishes by saving user data
        // through JinxHttpClien, also for the tags that do nothing here and for tags with no case.
        switch (_ItemTag) {
            case ItemTag.FaceDetail:
                // Face details are written without an already-owned check, and the value passed
                // comes from BrireRel.GanSiNiGeSB.Encryp rather than FaLaoHuHang.
                string unLockFace = BrireRel.GanSiNiGeSB.Encryp(9999);
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetLuFeiDetailIsOwn(HaoInfoID, unLockFace, "", true);
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().Save_DressUpIsNew(HaoInfoID, true, true);
                break;
            case ItemTag.Equipment:
            case ItemTag.Hair: {
                    // Ids whose second character is T or t are skipped for equipment, hair and
                    // weapons, and an item already owned is left alone. An item in the "_7777"
                    // IsTry state is handled first: SetYiFuBuJToYouYiKu for parts, SetMaoTaiShi
                    // with a zero time for weapons. Then the "_8888" owned marker is written and
                    // character data is saved.
                    if (!(HaoInfoID.Substring(1, 1).Equals("T") || HaoInfoID.Substring(1, 1).Equals("t"))) {
                        IPartData ipdata = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(HaoInfoID);
                        if (!FaLaoHuHang.JieFaLaoZi(ipdata.IsOwn).Equals(ipdata.UniqueId + "_8888")) {
                            if (FaLaoHuHang.JieFaLaoZi(ipdata.IsTry).Equals(ipdata.UniqueId + "_7777")) {
                                JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(1111), ipdata.UniqueId, 0);
                            }
                            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(FaLaoHuHang.JiaFaLao(ipdata.UniqueId + "_8888"), HaoInfoID, 0, true);
                            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);
                        }
                    }
                    break;
                }
            case ItemTag.Weapon: {
                    if (!(HaoInfoID.Substring(1, 1).Equals("T") || HaoInfoID.Substring(1, 1).Equals("t"))) {
                        ZuoLuoData zldata = zuoLuoDataService.GetZuoLuoData(int.Parse(HaoInfoID.Substring(1,
                                HaoInfoID.Length - 1)));
                        if (!FaLaoHuHang.JieFaLaoZi(zldata.IsOwn).Equals(zldata.UniqueId + "_8888")) {
                            if (FaLaoHuHang.JieFaLaoZi(zldata.IsTry).Equals(zldata.UniqueId + "_7777")) {           //如果是试穿状态则取消试穿状态和剩余时间
                                string Time0 = FaLaoHuHang.JiaFaLao(0);
                                zuoLuoDataService.SetMaoTaiShi(zldata.UniqueIdInt, Time0);
                            }
                            string tempstr = FaLaoHuHang.JiaFaLao(zldata.UniqueId + "_8888");
                            zuoLuoDataService.SetWpYou(zldata.UniqueIdInt, tempstr, true);
                            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);
                        }
                    }
                    break;
                }
            case ItemTag.Avatar:
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(HaoInfoID)) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetUserIconIsOwn(HaoInfoID, true, true);
                    JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetUserIconisNew(HaoInfoID, true, true);
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);
                }
                break;
            case ItemTag.Skin:
                LuFeiData lfData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(HaoInfoID);
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().CheckIsGet(lfData)) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().RecordGetLuFei(HaoInfoID);
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);
                }
                break;
            case ItemTag.LeaderboardCard:
                LeaderboardCardData uc = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetLeaderboardCardData(HaoInfoID);
                string ucData = FaLaoHuHang.JiaFaLao(uc.UniqueId + "_8888");
                // Compares the stored IsOwn with the freshly converted marker string directly,
                // instead of converting IsOwn back as isYYHaoinfo does.
                if (!uc.IsOwn.Equals(ucData)) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().SetLeaderboardCardIsOwn(uc, ucData, true);
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);
                }
                break;
            case ItemTag.Character:
                //Nothing
                break;
            case ItemTag.BattleGameItem:
                //Nothing
                break;
            case ItemTag.BattleGameBuff:
                //Nothing
                break;
        }
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
    }

    public void SetAttState(bool isShowAtt) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(ShowATT_Status, isShowAtt, true);
    }

    public bool GetAttState() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(ShowATT_Status)) {
            return PreviewLabs.SunnyPlayerPrefs.GetBool(ShowATT_Status);
        } else {
            return false;
        }
    }
    public int GetTodayPlayTotalTime() {
        // On a new day it writes 0 and returns 0 without restamping the day. AddTodayPlayTotalTime
        // adds to whatever this returns.
        if (gmTime.IsAfterLastTime(TodayTotalPlayTime)) {
            SetTodayPlayTotalTime(0);
            return 0;
        } else {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(TodayTotalPlayTime)) {
                return PreviewLabs.SunnyPlayerPrefs.GetInt(TodayTotalPlayTime);
            } else {
                return 0;
            }
        }
    }
    public void AddTodayPlayTotalTime(int value) {
        SetTodayPlayTotalTime(GetTodayPlayTotalTime() + value);
    }
    private void SetTodayPlayTotalTime(int value) {
        PreviewLabs.SunnyPlayerPrefs.SetLong(TodayTotalPlayTime, value, true);
    }
    public bool IsSetSignBrireRelAccount() {
        return PreviewLabs.SunnyPlayerPrefs.HasKey(IsSignBrireRelAccount) && PreviewLabs.SunnyPlayerPrefs.GetBool(IsSignBrireRelAccount);
    }
    public void SetIsSetSignBrireRelAccount(bool isSet) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(IsSignBrireRelAccount, isSet, true);
    }

    private void AddADCoinYanZheng(int Count, bool needFlush) {
        SetADCoinYanZheng(GetADCoinYanZheng() + Count, needFlush);
    }
    private void SetADCoinYanZheng(int Count, bool needFlush) {
        PreviewLabs.SunnyPlayerPrefs.QiaoGe_SHuoD1T(GMKeys.K_HB_A99, Count, needFlush);
    }
    private int GetADCoinYanZheng() {
        // A missing mirror record is seeded from the plain count, so the first comparison finds
        // them equal.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(GMKeys.K_HB_A99)) {
            SetADCoinYanZheng(this.GetOwnGuangGaoBiCountPlayPref(), needFlush: true);
        }
        return PreviewLabs.SunnyPlayerPrefs.QiaoGe_HuoD1T(GMKeys.K_HB_A99);
    }


    private void SetGuangGaoBiCount(int count, bool needFlush) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(GuangGaoBiCount, count, needFlush);
    }
    public int GetOwnGuangGaoBiCount() {
        // The count is mirrored in a second record (K_HB_A99, through QiaoGe_SHuoD1T and
        // QiaoGe_HuoD1T). When the plain count is above the mirror, both values go to
        // FlurryStatisticsGame, the plain count is lowered to the mirror value and
        // GameGate.sharedInstance.ShowYouCHEATme runs. The return is the value read at the start:
        // plain 120 and mirror 100 store 100 but return 120. A plain count at or below the mirror
        // is left as it is.
        int coinpp = GetOwnGuangGaoBiCountPlayPref();
        int coinyz = GetADCoinYanZheng();
        if (coinpp > coinyz) {
            FlurryStatisticsGame.RewriteADCoin(coinpp, coinyz);
            int before = coinpp;
            SetGuangGaoBiCount(before + (coinyz - coinpp), true);
            GameGate.sharedInstance.ShowYouCHEATme("XiuADCoin");
        }
        return coinpp;
    }
    private int GetOwnGuangGaoBiCountPlayPref() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(GuangGaoBiCount)) {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(GuangGaoBiCount);
        } else {
            return 0;
        }
    }
    public void AddGuangGaoBiCount(int count) {
        // Runs the mirror comparison first, then adds count to both the plain and mirror records,
        // each with false as the last argument, and saves user data.
        int now = this.GetOwnGuangGaoBiCount();
        SetGuangGaoBiCount(now + count, needFlush: false);
        AddADCoinYanZheng(count, needFlush: false);
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
    }

    /// <summary>
    /// Deletes the older SAVEDATA_TIME_KEY when present. Returns the ticks saved under the new key,
    /// or the current server time when nothing is saved.
    /// </summary>
    public long GetSaveDataTimesTicks() {
        DateTime JinkNowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        long ticks = JinkNowTime.Ticks;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(SAVEDATA_TIME_KEY)) {

            PreviewLabs.SunnyPlayerPrefs.DeleteKey(SAVEDATA_TIME_KEY, true);
        }
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(SAVEDATA_TIME_KEY_NEW)) {
            ticks = PreviewLabs.SunnyPlayerPrefs.GetLong(SAVEDATA_TIME_KEY_NEW);
        }
        return ticks;
    }
    public void SetSaveDataTimes() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(SAVEDATA_TIME_KEY)) {

            PreviewLabs.SunnyPlayerPrefs.DeleteKey(SAVEDATA_TIME_KEY, true);
        }
        DateTime JinkNowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        PreviewLabs.SunnyPlayerPrefs.SetLong(SAVEDATA_TIME_KEY_NEW, JinkNowTime.Ticks, true);
    }
    public bool GetUseSexyMode() {
        // Defaults to true while the UseBigBar key is missing.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(UseBigBar)) {
            return PreviewLabs.SunnyPlayerPrefs.GetBool(UseBigBar);
        }
        return true;
    }
    public void SetUseSexyMode(bool use) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(UseBigBar, use, true);
    }
    public int GetMeiMaoTypeIndex() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(MeiMaoIndex)) {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(MeiMaoIndex);
        }
        return 1;
    }
    public void SetMeiMaoTypeIndex(int index) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(MeiMaoIndex, index, true);
    }

    public bool isNeedShowZhunXin() {
        // Uses the normal-mode maximum, whereas isNeedShowGuideShouZhi uses the combined one.
        return GetMaxTravel(NORMALTRAVEL) <= NoGuideZhunXinMaxTravel;
    }
    public bool isNeedShowGuideShouZhi() {
        return GetMaxTravel() <= NoGuideShouZhiMaxTravel;
    }
    public int GetShiZiZhunXinAlpha() {
        // Moves the older bool "K_UZB" to the new key, storing true as 10 and false as 0, and
        // deletes the old key. With neither key the value is 0.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey("K_UZB")) {
            int a = PreviewLabs.SunnyPlayerPrefs.GetBool("K_UZB") ? 10 : 0;
            PreviewLabs.SunnyPlayerPrefs.SetInt(UseZhunXin, a, true);
            PreviewLabs.SunnyPlayerPrefs.DeleteKey("K_UZB", true);
            return a;
        }
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(UseZhunXin)) {

            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(UseZhunXin);
    }
    public void SetShiZiZhunXinAlpha(int keDu) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(UseZhunXin, keDu, true);
    }


    public bool GetIsCompleteEasyTravel() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_CompleteEasyTravel)) {

            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(Key_CompleteEasyTravel);
    }
    public void SetIsCompleteEasyTravel(bool isComplete) {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_CompleteEasyTravel, isComplete, true);
    }



    //计算回归礼包的相关判断字段
    private string Key_LastHuGanSaleShowTime = GMKeys.K_LS_HGLS;
    public DateTime GetHuGanSaleEndTime() {
        DateTime startTime;
        void SetHuGanSaleNowStart() {
            startTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            PreviewLabs.SunnyPlayerPrefs.SetLong(Key_LastHuGanSaleShowTime, startTime.Ticks, true);
        }



        // The start is stamped on first read, so the sale ends HuGanSaleChiXuHours (168, seven
        // days) later; a start at noon ends at noon seven days on. If the stored ticks cannot
        // build a DateTime, the constructor throws and the start is restamped to now.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_LastHuGanSaleShowTime)) {

            SetHuGanSaleNowStart();
        } else {
            try {
                startTime = new DateTime(PreviewLabs.SunnyPlayerPrefs.GetLong(Key_LastHuGanSaleShowTime));
            } catch (Exception) {
                SetHuGanSaleNowStart();
            }
        }
        return startTime.AddHours(HuGanSaleChiXuHours);
    }

    private const int HuGanSaleChiXuHours = 168;
    public void RestartHuGanSale() {
        // Restamps the start to now only when the key exists, ElmeTiaDSer reports the gift timed
        // out and it is not owned; if any check fails, the stamp stays as it is.
        if (!this.isHasHuGanEndTimeKey()) {
            return;
        }
        if (!ElmeTiaDSer.HuGanGiftIsTimeOut) {
            return;
        }
        if (ElmeTiaDSer.IsOwnHuGanGift) {
            return;
        }
        DateTime JinkNowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));

        PreviewLabs.SunnyPlayerPrefs.SetLong(Key_LastHuGanSaleShowTime, JinkNowTime.Ticks, true);
    }
    public bool isHasHuGanEndTimeKey() {
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_LastHuGanSaleShowTime);
    }

    /// <summary>
    /// Uses the same GMKeys.K_LS_HGLS key as Key_LastHuGanSaleShowTime, so both sales read and
    /// restamp one shared start time and differ only in duration (360 hours against 168).
    /// </summary>
    private string Key_LastAlphaSaleShowTime = GMKeys.K_LS_HGLS;
    public DateTime GetAlphaSaleEndTime() {
        DateTime startTime;
        void SetAlphaSaleNowStart() {
            startTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            PreviewLabs.SunnyPlayerPrefs.SetLong(Key_LastAlphaSaleShowTime, startTime.Ticks, true);
        }



        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_LastAlphaSaleShowTime)) {

            SetAlphaSaleNowStart();
        } else {
            try {
                startTime = new DateTime(PreviewLabs.SunnyPlayerPrefs.GetLong(Key_LastAlphaSaleShowTime));
            } catch (Exception) {
                SetAlphaSaleNowStart();
            }
        }
        return startTime.AddHours(AlphaSaleChiXuHours);
    }

    private const int AlphaSaleChiXuHours = 360;
    public void RestartAlphaSale() {
        if (!this.isHasAlphaEndTimeKey()) {
            return;
        }
        if (!ElmeTiaDSer.PuLuoMiXiuSiIsTimeOut) {
            return;
        }
        if (ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift) {
            return;
        }
        DateTime JinkNowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));

        PreviewLabs.SunnyPlayerPrefs.SetLong(Key_LastAlphaSaleShowTime, JinkNowTime.Ticks, true);
    }
    public bool isHasAlphaEndTimeKey() {
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_LastAlphaSaleShowTime);
    }
    private const int UnlockYCMonsterTravel = 3;
    public bool isUnlockYinChangMonster() {
        return GetMaxNormalTravel() >= UnlockYCMonsterTravel;
    }



    // 计算回归礼包的相关判断
    public bool ToDayISShowHuGan() {
        // True only when the stamp exists and DistanceDayLastTime is below one day;
        // SetToDayShowHuGan sets the stamp.
        if (!gmTime.isHasLastDateTimeKey(KEY_Today_ISSHOWHUGAN)) {
            return false;
        }
        return gmTime.DistanceDayLastTime(KEY_Today_ISSHOWHUGAN) < 1;
    }
    private static string KEY_Today_ISSHOWHUGAN = GMKeys.K_TIS_HG;
    public void SetToDayShowHuGan() {
        gmTime.SetLastDateTime(KEY_Today_ISSHOWHUGAN, true);
    }


    //比赛
    public void AddStartBattleTimes() {
        // Raises the lifetime start count and the daily count for the current StartGameWay, so
        // SetStartGameWay must run first or the count goes to whatever mode the field holds.
        int startTimes = GetStartBattleTimes();
        PreviewLabs.SunnyPlayerPrefs.SetInt(STARTBATTLE_TIMES, startTimes + 1, true);
        AddTodayStartBattleTimes(this.StartGameWay);
    }
    public int GetStartBattleTimes() {
        int startTimes = 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(STARTBATTLE_TIMES)) {
            startTimes = PreviewLabs.SunnyPlayerPrefs.GetInt(STARTBATTLE_TIMES);
        }
        return startTimes;
    }
    public void SetTuiType(TuiType tuiType) {
        SingleTon<UIDataGlobe>.ShareSingleTon.BindTuiType.Value = tuiType;
        // The UIDataGlobe binding is updated before the enum name is saved; GetTuiType parses the
        // name back and defaults to Middle.
        PreviewLabs.SunnyPlayerPrefs.SetString(UseTuiType, tuiType.ToString(), true);
    }
    public TuiType GetTuiType() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(UseTuiType)) {
            return TuiType.Middle;
        }
        return EnumGetter<TuiType>.GetEnum(PreviewLabs.SunnyPlayerPrefs.GetString(UseTuiType));
    }

    private string K_ZB_HRP = GMKeys.K_ZB_HRP;
    public bool NeedShowHairRedPoint() {
        // Any stored value hides the red point; the 0 that SetNeedShowHairRedPoint writes only
        // marks presence.
        return !PreviewLabs.SunnyPlayerPrefs.HasKey(K_ZB_HRP);
    }
    public void SetNeedShowHairRedPoint() {
        PreviewLabs.SunnyPlayerPrefs.SetInt(K_ZB_HRP, 0, true);
    }

    private static string USER_SKIPTIMESCOUNT_ONEDAY = GMKeys.K_USTC_OD;
    public int GetUserSkipFreeCoinDaoJiShiTimes() {
        // Resets to 0 and restamps when a new day has started, so the count is per day.
        if (gmTime.IsAfterLastTime(USER_SKIPTIMESCOUNT_ONEDAY)) {
            SetUserSkipFreeCoinDaoJiShiTimes(0);
            gmTime.SetLastDateTime(USER_SKIPTIMESCOUNT_ONEDAY, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(USER_SKIPTIMESCOUNT_ONEDAY);
    }
    public void SetUserSkipFreeCoinDaoJiShiTimes(int times) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(USER_SKIPTIMESCOUNT_ONEDAY, times, true);
    }
    private string Key_TodayGetCoinCount = GMKeys.K_CB_TG;
    public string GetTodayCoinBattleGetCoinCount() {
        // Daily total kept in JiaFaLao form. A new day writes and returns the form of 0 and
        // restamps. AddTodayCoinBattleGetCoinCount converts both values back, adds them and stores
        // the sum, so 300 plus 200 stores 500.
        if (gmTime.IsAfterLastTime(Key_TodayGetCoinCount)) {
            string zero = FaLaoHuHang.JiaFaLao(0);
            PreviewLabs.SunnyPlayerPrefs.SetString(Key_TodayGetCoinCount, zero, true);
            gmTime.SetLastDateTime(Key_TodayGetCoinCount, true);
            return zero;
        } else {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_TodayGetCoinCount)) {
                return PreviewLabs.SunnyPlayerPrefs.GetString(Key_TodayGetCoinCount);
            } else {
                return FaLaoHuHang.JiaFaLao(0);
            }
        }
    }
    public void AddTodayCoinBattleGetCoinCount(string sum) {
        int oldCount = FaLaoHuHang.JieFaLaoZheng(GetTodayCoinBattleGetCoinCount());
        int addCount = FaLaoHuHang.JieFaLaoZheng(sum);
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_TodayGetCoinCount, FaLaoHuHang.JiaFaLao(oldCount + addCount), true);
    }
    private string Key_TodayStartBattleTimes = GMKeys.K_CB_SGT;
    public int GetTodayStartBattleTimes(GAMEPLAYMODE mode) {
        string key = Key_TodayStartBattleTimes + mode.ToString();
        // Keyed per mode by appending the mode's name. A missing key or a new day resets that
        // mode's count to 0 and stamps it, so each mode rolls over on its own.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key) || gmTime.IsAfterLastTime(key)) {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, 0, true);
            gmTime.SetLastDateTime(key, true);
            return 0;
        } else {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(key);
        }
    }
    void AddTodayStartBattleTimes(GAMEPLAYMODE mode) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_TodayStartBattleTimes + mode.ToString(), GetTodayStartBattleTimes(mode) + 1, true);
    }
    private string DailyMaxCoinBattle = "";
    public string GetDailyCoinBattleMaxGetCoinCount() {
        // Built once, on first call, as the JiaFaLao form of 10000 and reused after that.
        if (string.IsNullOrEmpty(DailyMaxCoinBattle)) {
            DailyMaxCoinBattle = FaLaoHuHang.JiaFaLao(10000);
        }
        return DailyMaxCoinBattle;
    }
    private string Key_IsGotNewbieAdCoin = GMKeys.K_G_NAC;
    public string GetIsGotNewbieAdCoin() {
        // Returns the stored marker, or else the JiaFaLao form of a fixed value that differs from
        // the 8888 marker written by SetIsGotNewbieAdCoin.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_IsGotNewbieAdCoin)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_IsGotNewbieAdCoin);
        }
        return FaLaoHuHang.JiaFaLao(350824);
    }
    public void SetIsGotNewbieAdCoin() {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_IsGotNewbieAdCoin, FaLaoHuHang.JiaFaLao(8888), true);
    }

    /// <summary>
    /// The per-battle config, try flag and coin maximum below live only in memory, and
    /// InitParameter does not reset them.
    /// </summary>
    private ICunQianGuanConfig curBattleCunQianGuanConfig;
    public ICunQianGuanConfig GetCurBattleCunQianGuanConfig() {
        return curBattleCunQianGuanConfig;
    }
    public void SetCurBattleCunQianGuanConfig(ICunQianGuanConfig config) {
        curBattleCunQianGuanConfig = config;
    }
    bool curBattleIsOnTry = false;
    public bool CurHuoDongBattleIsOnTry() {
        return curBattleIsOnTry;
    }
    public void SetCurHuoDongBattleIsOnTry(bool isTry) {
        this.curBattleIsOnTry = isTry;
    }

    string mCurBattleCanGetHuoDongCoinMax;
    public string GetCurBattleCanGetHuoDongCoinMax() {
        return mCurBattleCanGetHuoDongCoinMax;
    }
    public void SetCurBattleCanGetHuoDongCoinMax(string max) {
        mCurBattleCanGetHuoDongCoinMax = max;
    }
    string Key_LastShareGiftDate = GMKeys.K_SG_LD;
    public string GetLastShareGiftDate() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_LastShareGiftDate)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_LastShareGiftDate);
        } else {
            //可以领取
            return FaLaoHuHang.JiaFaLao(0);
        }
    }
    public void SetLastShareGiftDate() {
        DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Stores the JiaFaLao form of today's date ticks at midnight, so comparisons work by day;
        // with nothing stored the getter returns the form of 0.
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_LastShareGiftDate, FaLaoHuHang.JiaFaLao(nowTime.Date.Ticks), true);
    }

    string Key_ShareLeiJiDays = GMKeys.K_S_LJD;
    public static string GetNeedMaxLeiJiDay() {
        return FaLaoHuHang.JiaFaLao(15);
    }
    public string GetCurLeiJiShareDays() {

        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_ShareLeiJiDays)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_ShareLeiJiDays);
        } else {
            return FaLaoHuHang.JiaFaLao(0);
        }
    }
    public void AddShareLeiJiDays() {
        // Capped by GetNeedMaxLeiJiDay (15): at 15, further calls change nothing.
        int now = FaLaoHuHang.JieFaLaoZheng(GetCurLeiJiShareDays());
        int limit = FaLaoHuHang.JieFaLaoZheng(GetNeedMaxLeiJiDay());
        if (now < limit) {
            PreviewLabs.SunnyPlayerPrefs.SetString(Key_ShareLeiJiDays, FaLaoHuHang.JiaFaLao(now + 1), true);
        }
    }
    string Key_isShowLeiJiReward = GMKeys.K_S_ISLJR;
    public bool GetisShowLeiJiReward() {
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_isShowLeiJiReward) && PreviewLabs.SunnyPlayerPrefs.GetBool(Key_isShowLeiJiReward);
    }
    public void SetisShowLeiJiReward() {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_isShowLeiJiReward, true, false);
    }
    string Key_isSeeShare = GMKeys.K_S_ISS;
    public string GetLastSeeShareWindowDate() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_isSeeShare)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_isSeeShare);
        } else {
            //可以领取
            return FaLaoHuHang.JiaFaLao(0);
        }
    }
    public void SetLastSeeShareWindowDate() {
        DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_isSeeShare, FaLaoHuHang.JiaFaLao(nowTime.Date.Ticks), true);
    }


    string Key_EveryWatchADS = GMKeys.K_AD_EW;
    public string GetLastRefreshEveryDayWatchADDate() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_RefreshEverydatWatchADTimes)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_RefreshEverydatWatchADTimes);
        } else {
            //可以领取
            return FaLaoHuHang.JiaFaLao(0);
        }
    }
    string Key_RefreshEverydatWatchADTimes = GMKeys.K_AD_REWT;
    public void SetLastRefreshEveryDayWatchADDate() {
        DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_RefreshEverydatWatchADTimes, FaLaoHuHang.JiaFaLao(nowTime.Date.Ticks), true);

    }
    public string GetCanWatchADToday() {
        // Returns a random value in JiaFaLao form from one of two separate ranges, chosen by the
        // stored ad count. 30 or more (UnlockHardTravelCostDarkLevel) picks 0 to 1085; fewer picks
        // 8000 to 8099, because Random.Range with ints excludes its upper bound.
        int times = FaLaoHuHang.JieFaLaoZheng(GetTodyWatchADTimes());
        int unLockHardTravelPass = UnlockHardTravelCostDarkLevel;
        if (times >= unLockHardTravelPass) {
            return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 1086));
        } else {
            return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(8000, 8100));
        }
    }
    public void AddToadWatchADTimes() {
        int times = FaLaoHuHang.JieFaLaoZheng(GetTodyWatchADTimes());
        SetToadWatchADTimes(FaLaoHuHang.JiaFaLao(times + 1));
    }
    public void SetToadWatchADTimes(string TimesMi) {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_EveryWatchADS, TimesMi, true);
    }
    string GetTodyWatchADTimes() {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_EveryWatchADS)) {
            return PreviewLabs.SunnyPlayerPrefs.GetString(Key_EveryWatchADS);
        } else {
            return FaLaoHuHang.JiaFaLao(0);
        }
    }

    private string GameControlXiGuan {
        get {
            return GMKeys.K_SCX;
        }
    }
    public bool GetGameControlXiGuan() {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(GameControlXiGuan);
    }

    public void SetGameControlXiGuan(bool isLeftControl) {
        // The preference is saved first and SettingDataBinder is told afterwards.
        PreviewLabs.SunnyPlayerPrefs.SetBool(GameControlXiGuan, isLeftControl, true);
        SettingDataBinder.ChangeGameControlXiGuanState(isLeftControl);
    }
    string Key_CurPopupTapGaoQianTag = "K_TP_CUT";
    public string GetCurPopupTapGaoQianTag() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_CurPopupTapGaoQianTag)) {
            return "";
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(Key_CurPopupTapGaoQianTag);
    }
    public void SetCurPopupTapGaoQianTag(string tag) {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_CurPopupTapGaoQianTag, tag, true);
    }


    string Key_LastOpenTapSignDate = "K_LOTSD";
    public bool GetNeedShowTapSignBtnRedPoint() {
        return gmTime.IsAfterLastTime(Key_LastOpenTapSignDate);
    }
    public void SetLastOpenTapSignDate() {
        gmTime.SetLastDateTime(Key_LastOpenTapSignDate, true);
    }

    string Key_DarkOrLightMode = "K_DOLM";
    string Key_DarkOrLightMode_New = "K_DOLM_N";
    public bool TryGetDarkOrLightMode(out UIColorType colorType) {
        // The newer enum-name key is tried first. Failing that, the older bool key is converted
        // (true to Dark, false to Light), saved under the new key and deleted. With neither key it
        // returns false and colorType stays Dark.
        colorType = UIColorType.Dark;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_DarkOrLightMode_New)) {
            colorType = EnumGetter<UIColorType>.GetEnum(PreviewLabs.SunnyPlayerPrefs.GetString(Key_DarkOrLightMode_New));
            return true;
        }
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_DarkOrLightMode)) {
            bool isDark = PreviewLabs.SunnyPlayerPrefs.GetBool(Key_DarkOrLightMode);
            colorType = isDark ? UIColorType.Dark : UIColorType.Light;
            this.SetDarkOrLightMode(colorType);
            PreviewLabs.SunnyPlayerPrefs.DeleteKey(Key_DarkOrLightMode, true);
            return true;
        }
        return false;
    }

    public void SetDarkOrLightMode(UIColorType colorType) {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_DarkOrLightMode_New, colorType.ToString(), true);
    }
}
