/*
 * Collects player and game state from the service singletons and records it as named analytics
 * events, plus a few purchase and lottery records sent straight to the game server. Every event
 * passes through LogEvent or LogEventNoLogSelf into _LogEventBase, which rebuilds the shared
 * static list: nine header fields first (server time, user id, local time, two channel ids,
 * sign-up time, device uuid, country, game version), then the caller's non-null values. Only
 * LogEvent goes on to _LogSelf, which joins that list with commas and posts it to the statistics
 * URL held by GameGate. Many methods first check NeedRecFlurry, whose getter returns false, so
 * only the methods without that check reach the logging path. Counters and once-only flags persist
 * in SunnyPlayerPrefs under keys taken from GMKeys.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using BrireRel;
using PreviewLabs;
using System.Text;
using UnityEngine.Networking;
using Core.Kernel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public partial class FlurryStatisticsGame
{
    /// <summary>
    /// Persisted once-only flag for NianShouFirstEnter: the event is logged only while this key is
    /// absent, and the key is stored right after, so a reinstall or cleared prefs is the only way
    /// to see it again.
    /// </summary>
    private static string Key_EnterNianShou = GMKeys.K_HB_FT;
    /// <summary>
    /// Once-only flag for HuoWen_Unlock; it is written only after the event is logged, and that
    /// happens only when NeedRecFlurry passes, so the flag stays unset while the guard is off.
    /// </summary>
    private static string HuoWenUnlockFlurry = GMKeys.K_HW_UF;
    /// <summary>
    /// Format shared by the server-time header, the local-time header and the stored or fallback
    /// sign-up time, always paired with JinxServerTimeServiceImpl.cultureInfo so that every time
    /// field has the same layout.
    /// </summary>
    private static string fmt_yyyy_MM_dd_HH_mm_ss = "yyyy-MM-dd HH:mm:ss";
    /// <summary>
    /// Source of the game-version header field; _LogEventBase reads mVersion.current.version on
    /// every event rather than caching it once.
    /// </summary>
    private static TrackedBundleVersion mVersion = new TrackedBundleVersion();
    /// <summary>
    /// Shared buffer for the event being built. ReList clears and refills it on each event, and
    /// _LogSelf posts whatever it holds, so building and sending must stay together in one call, as
    /// _LogEvent does, or one event's values would be sent under another's name.
    /// </summary>
    private static System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();


    /// <summary>
    /// Set from outside this class. The *_ForFever methods return before logging unless it is true,
    /// so it must be set before those hooks fire during a fever level.
    /// </summary>
    public static bool isFeverLevel = false;
    /// <summary>
    /// Gate for the *_ForSecondTimePlay methods, which return early unless it has been set to true
    /// elsewhere before they are called.
    /// </summary>
    public static bool isSecondTimePlayGame = false;
    /// <summary>
    /// Gate for Home_CompeleteFreeCoin_GetWuShiDao, which logs only while this is true.
    /// </summary>
    public static bool isCompeleteFreeCoinGetWushi = false;
    public static bool isCompeleteFreeCoinStartGame = false;
    /// <summary>
    /// Event name used by BaoQianMing both on its normal path and in its catch block, so the stored
    /// value is reported even when the check throws.
    /// </summary>
    const string AndroidAPK_BaoQianMing = "AndroidAPK_BaoQianMing";
    /// <summary>
    /// Once-only flags for the Hushi page events: HuShiEvent_FirstEntryHushiPage and
    /// HuShiEvent_FirstShowHushiBtn log while their key is absent and then store it.
    /// </summary>
    private static string FIRST_ENTRY_HUSHI = GMKeys.K_F_E_NS;
    private static string FIRST_SHOW_HUSHI = GMKeys.K_F_S_NS;
    /// <summary>
    /// Once-only flag for YuRenShop_FirstEnter, stored right after the event is logged.
    /// </summary>
    private static string FIRST_ENTRY_YUREN = GMKeys.K_ET_YRS;
    /// <summary>
    /// Once-only flag for Guide_SeeHomeUI; SetFirstSeeHome writes it after the first log.
    /// </summary>
    private static string FirstSeeHome = GMKeys.K_F_SeeH;
    /// <summary>
    /// Keys read by the IsFirstTime*DailyTask helpers. The first read of a missing key stores false
    /// and reports true, so each of these flags reports true exactly once while its key persists.
    /// </summary>
    private static string FIRST_ENTER_DAILYTASK = GMKeys.K_F_E_DT;
    private static string FIRST_COMPLETE_DAILYTASK = GMKeys.K_F_C_DT;
    private static string FIRST_UNLOCK_DAILYTASK = GMKeys.K_F_U_DT;
    /// <summary>
    /// Same first-read-true pattern as the daily-task keys, applied to gold city entry, first star
    /// and unlock.
    /// </summary>
    private static string FIRST_ENTER_GOLDCITY = GMKeys.K_F_E_GC;
    private static string FIRST_STAR_GOLDCITYLEVEL = GMKeys.K_F_S_GCL;
    private static string FIRST_UNLOCK_GOLDCITY = GMKeys.K_F_U_GC;
    /// <summary>
    /// Persisted count of super box page entries; EnterSuperBox reads it, increments it and logs
    /// the new value.
    /// </summary>
    private static string ENTER_BOXPAGE_TIMES = GMKeys.K_E_BP_T;
    /// <summary>
    /// Set to true once Guide_UnlockSuperBox has logged, so that event fires a single time.
    /// </summary>
    private static string RECORD_UNLOCK_SUPERBOX = GMKeys.K_R_N_SB;
    /// <summary>
    /// Key prefixes: the box type or level name is appended, so each OpenBoxType and each
    /// BlindBoxLevel keeps its own counter, for example USER_TOTAL_PUSH + "Big" for big pushes.
    /// </summary>
    private static string USER_TOTAL_PUSH = GMKeys.K_U_T_P;
    private static string USER_TOTAL_OPENBOX = GMKeys.K_U_T_OB;
    /// <summary>
    /// Upper bound on GetStartBattleTimes for the Guide_*BattleTimes style events; once the start
    /// count passes 20 those methods log nothing.
    /// </summary>
    private static int MaxTime = 20;


    /// <summary>
    /// Master switch tested by most public methods. The getter returns false, so any method whose
    /// body sits inside this check returns without logging and without touching the prefs it would
    /// otherwise update.
    /// </summary>
    static bool NeedRecFlurry
    {
        get { return false; }
    }

    /// <summary>
    /// Prefs key under which the current avatar id is read when Home_LanchGame_FirstTimeEveryday
    /// builds its row.
    /// </summary>
    public static string Flurry_Icon
    {
        get { return GMKeys.KI_CURR; }
    }

    /// <summary>
    /// Each property here calls the factory singleton again on every access and caches nothing, so
    /// every value put into an event is read at the moment that event is logged.
    /// </summary>
    protected static JinxServiceFactory m_jinxService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory(); }
    }
    /// <summary>
    /// Default character record; callers read level, characterId and curSkinId from it, so it must
    /// be available by the time any such event is logged.
    /// </summary>
    protected static RoleDetailData m_roleDate
    {
        get { return m_jinxService.GetJinxRoleService().GetDefaultCharacter(); }
    }
    protected static JinxCharacterData m_character
    {
        get { return m_jinxService.GetJinxCharacterData() as JinxCharacterData; }
    }
    /// <summary>
    /// Weapon manager; the common "weapon value" field is GetOwnMaxLevelZuoLuo().MeiLi converted
    /// through FaLaoHuHang.JieFaLaoZheng before logging.
    /// </summary>
    protected static ZuoLuoManager m_mgrWeapon
    {
        get { return m_jinxService.GetZuoLuoDataService(); }
    }
    protected static ShanZhiManager m_mgrEquip
    {
        get { return m_jinxService.GetShanZhiDataService(); }
    }
    protected static Player curPlay
    {
        get { return Player.sharedPlayer(); }
    }
    /// <summary>
    /// Cast to the concrete implementation because GetNickNameIsChange, GetUserChongzhi and
    /// GetUserCompleteDailyMissionCount are called on it; the as cast yields null if the service is
    /// a different type.
    /// </summary>
    protected static JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get { return m_jinxService.GetJinxUserInfoService() as JinxUserInfoServiceImpl; }
    }


    private static NurseShopDataService nurseShopDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();
        }
    }
    /// <summary>
    /// Returns null when Player.sharedPlayer() is null, so getBlood callers depend on a player
    /// being present.
    /// </summary>
    protected static InGameDataManager m_mgrInGameData
    {
        get
        {
            if (curPlay != null)
            {
                return curPlay.ingamedatamanager;
            }
            return null;
        }
    }
    protected static ITaskService m_mgrTask
    {
        get { return TaskService.SharedTaskService; }
    }

    private static HuoBiDataService HuoBiDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); }
    }

    private static QiaoYeBiManager DianQuanDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); }
    }

    /// <summary>
    /// Returns an empty string, not null, when no user id is stored. ReList keeps empty strings and
    /// drops nulls, so the header still has its user-id column.
    /// </summary>
    static string GetUserIDNotSet()
    {
        if (!SunnyPlayerPrefs.HasKey(GMKeys.K_UID))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(GMKeys.K_UID);
    }

    /// <summary>
    /// Null whenever m_mgrInGameData is null; GetDifficultLevel and GetFinalTrophyData callers rely
    /// on an in-game data manager existing.
    /// </summary>
    protected static TemporarySavePointDataManager m_savePoint
    {
        get
        {
            if (m_mgrInGameData != null)
            {
                return m_mgrInGameData.temporarySavePointDataManager;
            }
            return null;
        }
    }

    protected static GameStatisticsService m_GameStatistics
    {
        get { return m_jinxService.GetGameStatisticsService(); }
    }

    static SDKFlurryAnalytics m_sdkFlurry
    {
        get { return SDKFlurryAnalytics.SharedInstance; }
    }
    static SDKTalkingData m_sdkTalkingData
    {
        get { return SDKTalkingData.SharedInstance; }
    }
    /// <summary>
    /// Local clock from UnbiasedTime, logged as the local-time header next to the server time so
    /// the two can be compared.
    /// </summary>
    static DateTime m_locDateTime
    {
        get { return UnbiasedTime.Instance.Now(); }
    }
    /// <summary>
    /// Server time arrives as a value that FaLaoHuHang.JieFaLaoChang turns into a long, which new
    /// DateTime(long) reads as ticks; the result is formatted with fmt_yyyy_MM_dd_HH_mm_ss for the
    /// header.
    /// </summary>
    static DateTime m_svDateTime
    {
        get
        {
            long result = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            return new DateTime(result);
        }
    }
    /// <summary>
    /// Battle count taken from the server-time service, appended as a plain field to many events.
    /// </summary>
    static int GetTotlGameTimes
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetBattleTimes();
        }
    }
    protected static JinxToolService m_ToolServive
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetToolService(); }
    }
    protected static LevelManager m_levelManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager(); }
    }

    static GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

    private static string SIGNUP_TIME = GMKeys.K_T_SU;
    /// <summary>
    /// Stored sign-up time when the key exists; otherwise the current server time, formatted the
    /// same way. Until the key is written, each event therefore carries its own send time in this
    /// column.
    /// </summary>
    public static string signuptime
    {
        get
        {
            if (!SunnyPlayerPrefs.HasKey(SIGNUP_TIME))
            {
                return m_svDateTime.ToString(fmt_yyyy_MM_dd_HH_mm_ss, JinxServerTimeServiceImpl.cultureInfo);
            }
            return SunnyPlayerPrefs.GetString(SIGNUP_TIME);
        }
    }


    /// <summary>
    /// Common entry for both public logging helpers: builds the row first and posts it only when
    /// isLogSelf is true. _LogSelf reads the static list, so it has to run after _LogEventBase in
    /// the same call.
    /// </summary>
    static void _LogEvent(string eventName, bool isLogSelf, params object[] vals)
    {
        _LogEventBase(eventName, vals);

        if (isLogSelf)
        {
            _LogSelf(eventName, list);
        }
    }

    static LeiLiAllDataManager leiLiDataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager(); }
    }

    /// <summary>
    /// eventName is not placed in the row; it travels separately as the form's name field in
    /// _LogSelf. The row is the nine header values followed by vals.
    /// </summary>
    static void _LogEventBase(string eventName, params object[] vals)
    {
        string svDT = m_svDateTime.ToString(fmt_yyyy_MM_dd_HH_mm_ss, JinxServerTimeServiceImpl.cultureInfo);
        string locDT = m_locDateTime.ToString(fmt_yyyy_MM_dd_HH_mm_ss, JinxServerTimeServiceImpl.cultureInfo);
        string uid = GetUserIDNotSet();
        string cnlID = AppConstant.AppChnIDForByte;
        string chnId = GameGate.sharedInstance.strChnid;
        string uuid = SingtonBasics<SDKGameCenter>.sharedInstance.uuid;
        string country = GameGate.GetCountryFromSystem();
        string gamever = mVersion.current.version;
        // Header order is fixed: server time, user id, local time, cnlID, chnId, signuptime, uuid,
        // country, gamever. With vals (5, "a") the row is those nine followed by the string forms
        // of 5 and "a", so caller fields start at the tenth column.
        ReList(true, svDT, uid, locDT, cnlID, chnId, signuptime, uuid, country, gamever);
        ReList(false, vals);
    }

    /// <summary>
    /// Appends the non-null values to the static list; when isFirst is true it clears the list
    /// first, which is what separates one event from the next.
    /// </summary>
    static void ReList(bool isFirst, params object[] vals)
    {

        if (isFirst) { list.Clear(); }//说明新列表  

        // Returns after the optional clear, so a header call with no values still empties the
        // list, and an event with no extra values keeps just its header.
        if (vals == null || vals.Length == 0)
        {
            return;
        }

        int i = 0;
        for (; i < vals.Length; i++)
        {
            object param = vals[i];
            // Nulls are skipped rather than written as blanks, which moves every later field one
            // column to the left; for vals (7, null, "x") the list gains the string forms of 7 and
            // "x" only.
            if (param != null)
            {
                list.Add(param.ToStringEX());
            }
        }
    }
    /// <summary>
    /// Builds the row and posts it through _LogSelf.
    /// </summary>
    static void LogEvent(string eventName, params object[] vals)
    {
        _LogEvent(eventName, true, vals);
    }
    /// <summary>
    /// Builds the row but does not call _LogSelf, so the shown path sends nothing for these events.
    /// </summary>
    static void LogEventNoLogSelf(string eventName, params object[] vals)
    {
        _LogEvent(eventName, false, vals);
    }

    static void PrintList(List<string> list)
    {
        string[] arrString = list.ToArray();
        string toBePrinted = string.Join(",\n", arrString);
        toBePrinted = "==[" + toBePrinted + "]";
    }

    /// <summary>
    /// Posts the current row as one comma-joined string. An unset URL or one containing
    /// "sag-service9" returns without posting. Values that contain commas are not escaped, so they
    /// split into extra columns for a reader.
    /// </summary>
    static void _LogSelf(string eventName, List<string> list)
    {
        string url = GameGate.sharedInstance.urlStatisticsSelf;
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        string[] arrString = list.ToArray();
        string toBePrinted = string.Join(",", arrString);
        if (url.Contains("sag-service9"))
        {
            return;
        }

        // Form fields: cmd is fixed to "log", name carries the event name and val carries the
        // joined row. The request is started with no callbacks, so its result is not checked here.
        WWWForm form = new WWWForm();
        form.AddField("cmd", "log");
        form.AddField("name", eventName);
        form.AddField("val", toBePrinted);
        WWWMgr.instance.StartUWRPost(url, form, null, null, null, 30);
    }
    #region 各种需要记录的
    /// <summary>
    /// 促销记录直接发送到服务器
    /// </summary>
    /// <param name="id"></param>
    static void _LogUserPromoRecord(string id, int times = 1)
    {
        // Sends one promo record per call with the user id, the promo code and a count, defaulting
        // to 1. The callbacks only write to the Unity log, and nothing is retried or returned to
        // the caller.
        WWWForm form = new WWWForm();
        form.AddField("user_id", JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId());
        form.AddField("promo_code", id);
        Debug.Log("promo_code===" + id);
        form.AddField("promo_num", times);
        Debug.Log("promo_num===" + times.ToString());
        // The endpoint is the game server base URL from EncryptServiceImpl with the promo-record
        // servlet path appended.
        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/addUserPromoRecord";
        WWWMgr.instance.StartUWRPost(url, form, (UnityWebRequest www, System.Object pars) =>
        {
            Debug.Log("success=== [" + www.downloadHandler.text + "]");
        },
        (UnityWebRequest www, System.Object pars) =>
        {
            Debug.Log("error=== [" + www.url + "] = [" + www.error + "]");
        });
    }

    /// <summary>
    /// 轮盘记录发送到服务器
    /// </summary>
    /// <param name="id"></param>
    static void _LogUserLotteryRecord(string id, int times = 1)
    {
        // Same pattern as _LogUserPromoRecord, with lottery_code and lottery_num fields and the
        // lottery-record servlet path. HeiDong_ChouJiang passes 1 or 10 as the count.
        WWWForm form = new WWWForm();
        form.AddField("user_id", JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId());
        form.AddField("lottery_code", id);
        Debug.Log("lottery_code===" + id);
        form.AddField("lottery_num", times);
        Debug.Log("lottery_num===" + times.ToString());
        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/addUserLotteryRecord";
        WWWMgr.instance.StartUWRPost(url, form, (UnityWebRequest www, System.Object pars) =>
        {
            Debug.Log("success=== [" + www.downloadHandler.text + "]");
        },
        (UnityWebRequest www, System.Object pars) =>
        {
            Debug.Log("error=== [" + www.url + "] = [" + www.error + "]");
        });
    }


    #endregion

    /// <summary>
    /// Reads a persisted counter and returns 0 when the key is missing, so callers never need to
    /// check the key first.
    /// </summary>
    static public int GetSumTime(string key)
    {
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Resets only keys that already exist; a missing key is left missing, and GetSumTime reads
    /// both cases as 0.
    /// </summary>
    private static void ClearSumTime(string key)
    {
        if (SunnyPlayerPrefs.HasKey(key))
        {
            SunnyPlayerPrefs.SetInt(key, 0);
        }
    }
    /// <summary>
    /// Adds one to a persisted counter and returns the new value: a missing key reads 0 and is
    /// stored and returned as 1, and a stored 4 becomes 5.
    /// </summary>
    static public int SumTime(string key)
    {
        int time = GetSumTime(key);
        time++;
        SunnyPlayerPrefs.SetInt(key, time);
        return time;
    }

    /// <summary>
    /// Adds sum to a persisted counter; the stored 3 with sum 2 becomes 5. It differs from SumTime
    /// by passing true as the third argument to SetInt.
    /// </summary>
    static public int Sum(string key, int sum)
    {
        int time = GetSumTime(key);

        time += sum;

        SunnyPlayerPrefs.SetInt(key, time, true);

        return time;
    }


    /// <summary>
    /// Logs "ClickButton_" + key with time, a 1/0 success value, login days, role level, max travel
    /// and the converted weapon value; the event name therefore carries the key, for example
    /// ClickButton_Share_FaceBook.
    /// </summary>
    static void ClickButtonDoCallBack(string key, int time = 0, bool _issuccess = false)
    {
        // Success goes into the row as an int, 0 or 1, rather than as a bool.
        int name = 0;
        if (_issuccess) { name = 1; }
        LogEvent("ClickButton_" + key,
            time,
            name,
            m_GameStatistics.GetLogInTotalDays(),//登录次数
           m_roleDate.level,//玩家等级
          m_GameStatistics.GetMaxTravel(""),//最高旅程
          FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi));
    }
    /// <summary>
    /// Records a plain click: time 1, success 0.
    /// </summary>
    static void ClickButtonDoCallBackOnlyClick(string key)
    {
        ClickButtonDoCallBack(key, 1);
    }

    /// <summary>
    /// Records an outcome: time 0, success as given.
    /// </summary>
    static void ClickButtonDoCallBackOnlySuccess(string key, bool _issuccess)
    {
        ClickButtonDoCallBack(key, 0, _issuccess);
    }

    #region !!!!!! 游戏开始相关   Analaytics

    public static void SetTalkingDataAccount()
    {
    }

    //首页
    public static void Func_Home_Click_Btn_Times()
    {

        // Logs ten home-button counters in one event and then zeroes eight of them. K_F_TPLAY and
        // K_F_CRBTH are read but not cleared, so Guide_TapToPlay's check on K_F_TPLAY still sees
        // the accumulated count.
        if (NeedRecFlurry)
        {
            #region 首页点击多个按钮的用法
            LogEventNoLogSelf("Home_Click_Btn_Times",
            GetSumTime(GMKeys.K_F_TPLAY),
            GetSumTime("ClickZongRoleBtTimes"),
            GetSumTime(GMKeys.K_F_C_SHOPBTH),
            GetSumTime(GMKeys.K_F_CRBTH),
            GetSumTime(GMKeys.K_F_CMBTH),
            GetSumTime(GMKeys.KN_CBTNSIGN),
            GetSumTime(GMKeys.K_F_C_SETBTH),
            GetSumTime(GMKeys.K_F_CFRBTH),
            GetSumTime(GMKeys.K_F_CFPWBTH),
            GetSumTime(GMKeys.K_F_CFPEBTH)
            );

            ClearSumTime("ClickZongRoleBtTimes");
            ClearSumTime(GMKeys.K_F_C_SHOPBTH);
            ClearSumTime(GMKeys.K_F_CMBTH);
            ClearSumTime(GMKeys.KN_CBTNSIGN);
            ClearSumTime(GMKeys.K_F_C_SETBTH);
            ClearSumTime(GMKeys.K_F_CFRBTH);
            ClearSumTime(GMKeys.K_F_CFPWBTH);
            ClearSumTime(GMKeys.K_F_CFPEBTH);
            #endregion
        }
    }

    /// <summary>
    /// Shared body for the WatchAD_* level events: the ID, the raw success bool, login days, level,
    /// the converted weapon value and the coin count.
    /// </summary>
    public static void LogForGameLevelDetail(string LogEventName, int ID, bool _issuccess)
    {
        if (!NeedRecFlurry) { return; }

        LogEvent(LogEventName,
           ID,
           _issuccess,
           m_GameStatistics.GetLogInTotalDays(),//登录次数
           m_roleDate.level,//玩家等级
          FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi), HuoBiDataService.GetCoinCount()
          );

    }

    /// <summary>
    /// SumTime increments K_F_TPLAY before the value is logged, so the first tap logs 1.
    /// </summary>
    public static void Home_Tap_to_Play_Times()
    {


        if (NeedRecFlurry)
        {
            #region 首页点击多个按钮的用法
            LogEvent("Home_Tap_to_Play_Times",
             SumTime(GMKeys.K_F_TPLAY)
            );
            #endregion
        }
    }

    /// <summary>
    /// Test and config values from the factory, appended as the last three fields of many events:
    /// isTestLaterFever as a string, GuideModel as an int and testNeedHaveFeverGuideLevel.
    /// </summary>
    static string isLateFever => JinxServiceFactory.SharedJinxServiceFactory().isTestLaterFever.ToString();
    static int FeverMode => JinxServiceFactory.SharedJinxServiceFactory().GuideModel;

    static string feverlevel => JinxServiceFactory.SharedJinxServiceFactory().testNeedHaveFeverGuideLevel;

    /// <summary>
    /// Increments K_F_CTPLAYN before logging, so the logged count includes this tap; several other
    /// events read the same counter as the normal-mode play count.
    /// </summary>
    public static void Func_Home_Click_Btn_TapToPlay_Normal()
    {


        if (NeedRecFlurry)
        {
            #region 首页点击多个按钮的用法
            LogEvent("Home_TaptoNomarl_Times",
            SumTime(GMKeys.K_F_CTPLAYN), m_roleDate.level,
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
             m_GameStatistics.GetMaxTravel(""),
            IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
            #endregion
        }

    }


    /// <summary>
    /// Only bumps the dark-mode start counter K_F_CTPLAYD; nothing is logged here, and
    /// Home_LanchGame_FirstTimeEveryday reports the value later.
    /// </summary>
    public static void Func_Home_Click_Btn_TapToPlay_DARK()
    {

        if (NeedRecFlurry)
        {
            #region 首页点击多个按钮的用法
            Sum(GMKeys.K_F_CTPLAYD, 1);
            #endregion
        }

    }
    /// <summary>
    /// The unlock state is reported as the success field of
    /// ClickButton_ClickHomeChooseButton_TapToPlay_Event.
    /// </summary>
    public static void Func_Home_Click_Btn_TapToPlay_Event(bool isUnlock)
    {

        if (NeedRecFlurry)
        {
            #region 首页点击多个按钮的用法
            ClickButtonDoCallBackOnlySuccess("ClickHomeChooseButton_TapToPlay_Event", isUnlock);
            #endregion
        }
    }


    /// <summary>
    /// The first time the not-enough-power window is seen, an event named after the key K_FS_NT
    /// itself is logged and that key stored; every call then logs the three counters passed in.
    /// </summary>
    public static void Func_Home_BuyAndWatch_Power_By_NotEnoughWindows_Click_Btn_Times(int ShowNoTiliTimes, int WatchAD_FreeTiliClickTimes, int BuyPowerTimes)
    {
        if (NeedRecFlurry)
        {
            #region 买能力打点强化
            if (!SunnyPlayerPrefs.HasKey(GMKeys.K_FS_NT))
            {
            LogEvent(GMKeys.K_FS_NT,
            m_GameStatistics.GetLogInTotalDays(),//登录次数
            m_roleDate.level,//玩家等级
            GetTotlGameTimes,
            GetSumTime(GMKeys.K_STAYHOME)
            );
                SunnyPlayerPrefs.SetBool(GMKeys.K_FS_NT, true, true);
            }
            LogEvent("Home_Show_Buy_Power_By_NotEnough",
                  ShowNoTiliTimes,
                  WatchAD_FreeTiliClickTimes,
                   BuyPowerTimes);
            #endregion
        }
    }

    /// <summary>
    /// Delegates to ClickButtonDoCallBack, so the row holds the purchase count and the success
    /// flag.
    /// </summary>
    public static void Func_Home_BuyPowerTimesinPowWindow(int times, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBack("BuyPowerTimesinPowWindow", times, _issuccess);
        }
    }



    /// <summary>
    /// Start mode is read from the statistics service at each access; GameStartWay is its enum
    /// name, logged as the mode column.
    /// </summary>
    static GAMEPLAYMODE CurrentPlayMode => m_GameStatistics.GetStartGameMode();



    static string GameStartWay => CurrentPlayMode.ToString();



    /// <summary>
    /// Logs the mode, the diamond count and the three pre-game tool values currently in use.
    /// </summary>
    public static void Func_Game_Buy_Tool()
    {


        if (NeedRecFlurry)
        {
            #region 游戏开始：：买道具
            LogEventNoLogSelf("Game_Buy_Tool",
            GameStartWay,//玩法模式
            HuoBiDataService.GetDiamondCount(),//愿力币
            m_GameStatistics.GetCurrentUseScoreMultiplierUp(),
            m_GameStatistics.GetCurrentUseAttackAccurate(),
            m_GameStatistics.GetCurrentUseLifeAddition());
            #endregion
        }

    }
    /// <summary>
    /// Logs the current task id and its completion flag from TaskService.
    /// </summary>
    public static void Game_Get_Task_info()
    {


        if (NeedRecFlurry)
        {
            #region 游戏开始：：获得小任务
            LogEventNoLogSelf("Game_Get_Task_info",
                GameStartWay,//玩法模式
                m_mgrTask.CurrectId(),
                m_mgrTask.CurrectIdiscomepletOrNot());
            #endregion
        }
    }



    /// <summary>
    /// Logs level state at a checkpoint, using GetLastLevel for the level column, followed by the
    /// four guide flags and the fever config fields.
    /// </summary>
    public static void Game_Pass_CheckPoint()
    {


        if (NeedRecFlurry)
        {
            #region 游戏结束：：
            LogEvent("Game_Pass_CheckPoint"
                , m_roleDate.level
               , FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi)
               , m_levelManager.GetLastLevel()
               , m_savePoint.GetDifficultLevel()
               , m_mgrInGameData.getBlood()
               , IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
            #endregion
        }
    }

    /// <summary>
    /// Returns unless both the master switch and isFeverLevel are set, then logs like
    /// Game_Pass_CheckPoint but with GetCurrentLevel.
    /// </summary>
    public static void Game_Pass_CheckPoint_ForFever()
    {


        if (!NeedRecFlurry) { return; }

        if (!isFeverLevel)
        {

            return;
        }
        #region 游戏结束：：
        LogEvent("Game_Pass_CheckPoint_ForFever"

                , m_roleDate.level
               , FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi)
               , m_levelManager.GetCurrentLevel()
               , m_savePoint.GetDifficultLevel()
               , m_mgrInGameData.getBlood(), isLateFever, FeverMode, feverlevel

                );
        #endregion

    }
    //买状态
    public static void Game_ReBirthe_detail_ForFever(string RebirtheCost)
    {
        if (!NeedRecFlurry) { return; }

        if (!isFeverLevel) { return; }

        // The rebirth value for this round is converted through FaLaoHuHang.JieFaLaoZheng and then
        // mapped to a small buy-way code.
        int rebiretime = FaLaoHuHang.JieFaLaoZheng(m_GameStatistics.GetRebirthTimeInThisRound());

        int buyway = 0;
        // 1111 gives 1, 2222 gives 2, 3333 gives 3 and 9999 gives 0; any other value keeps the
        // default 0. A converted 2222 is therefore logged as buyway 2.
        switch (rebiretime)
        {
            case 1111:
                buyway = 1;
                break;
            case 2222:
                buyway = 2;
                break;
            case 3333:
                buyway = 3;
                break;
            case 9999:
                buyway = 0;
                break;
        }



        #region 游戏复活打点
        LogEvent("Game_ReBirthe_detail_ForFever",
        m_GameStatistics.GetStartGameMode().ToString(),//玩法模式
          m_roleDate.level,//玩家等级
        FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
         m_savePoint.GetDifficultLevel(),
        buyway,
        m_jinxService.GetLevelManager().GetCurrentLevel(),
        RebirtheCost, isLateFever, FeverMode, feverlevel
            );
        #endregion

    }

    public static void Game_Result_Settment_ForFever()
    {

        if (!NeedRecFlurry) { return; }

        if (!isFeverLevel) { return; }


        // Per-round deltas: the running totals minus the totals stored at round start. Totals of
        // 40 now and 25 before log 15.
        int killmonster = m_GameStatistics.ReturnTotalPerfectCount() - m_GameStatistics.GetBeforeTotalPerfect();

        int combo = m_GameStatistics.ReturnTotalComboCount() - m_GameStatistics.GetBeforeTotallCombo();
        int rebiretime = FaLaoHuHang.JieFaLaoZheng(m_GameStatistics.GetRebirthTimeInThisRound());
        int buyway = 0;
        switch (rebiretime)
        {
            case 1111:
                buyway = 1;
                break;
            case 2222:
                buyway = 2;
                break;
            case 3333:
                buyway = 3;
                break;
            case 9999:
                buyway = 0;
                break;
        }
        #region 游戏结算
        LogEvent("Game_Result_Settment_ForFever",
        m_GameStatistics.GetStartGameMode().ToString(),//玩法模式
          m_roleDate.level,//玩家等级
        FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
         m_savePoint.GetDifficultLevel(),
           buyway,
        m_jinxService.GetLevelManager().GetCurrentLevel(),
        m_GameStatistics.GetCurrentRoundScore(),
       combo,
       killmonster, isLateFever, FeverMode, feverlevel

        );
        #endregion
    }

    /// <summary>
    /// Only the fever config fields are logged, as long as both gates pass.
    /// </summary>
    public static void Game_Result_ClickNextBtn_ForFever()
    {

        if (!NeedRecFlurry) { return; }

        if (!isFeverLevel) { return; }
        LogEvent("Game_Result_ClickNextBtn_ForFever", isLateFever, FeverMode, feverlevel);

    }


    /// <summary>
    /// The mode argument is not logged; the row uses the level, weapon value, current level,
    /// difficulty and blood.
    /// </summary>
    public static void Game_Pass_CheckPoint_ForSecondTimePlay(string mode)
    {

        if (!NeedRecFlurry) { return; }

        if (!isSecondTimePlayGame)
        {

            return;
        }

        #region 游戏结束：：
        LogEvent("Game_Pass_CheckPoint_ForSecondTimePlay"

                , m_roleDate.level
               , FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi)
               , m_levelManager.GetCurrentLevel()
               , m_savePoint.GetDifficultLevel()
               , m_mgrInGameData.getBlood(), isLateFever, FeverMode, feverlevel

                );
        #endregion

    }


    //买状态
    public static void Game_ReBirthe_detail_ForSecondTimePlay(string RebirtheCost)
    {
        if (!NeedRecFlurry) { return; }

        if (!isSecondTimePlayGame) { return; }

        // Same conversion and buy-way mapping as the fever rebirth event, logged under the
        // second-play event name.
        int rebiretime = FaLaoHuHang.JieFaLaoZheng(m_GameStatistics.GetRebirthTimeInThisRound());

        int buyway = 0;
        switch (rebiretime)
        {
            case 1111:
                buyway = 1;
                break;
            case 2222:
                buyway = 2;
                break;
            case 3333:
                buyway = 3;
                break;
            case 9999:
                buyway = 0;
                break;
        }
        #region 游戏复活打点
        LogEvent("Game_ReBirthe_detail_ForSecondTimePlay",
        GameStartWay,//玩法模式
          m_roleDate.level,//玩家等级
        FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
         m_savePoint.GetDifficultLevel(),
         buyway,
        m_jinxService.GetLevelManager().GetCurrentLevel(),
        RebirtheCost, isLateFever, FeverMode, feverlevel
            );
        #endregion

    }

    public static void Game_Result_Settment_ForSecondTimePlay()
    {

        if (!NeedRecFlurry) { return; }

        if (!isSecondTimePlayGame) { return; }


        int killmonster = m_GameStatistics.ReturnTotalPerfectCount() - m_GameStatistics.GetBeforeTotalPerfect();

        int combo = m_GameStatistics.ReturnTotalComboCount() - m_GameStatistics.GetBeforeTotallCombo();
        #region 游戏结算
        // Unlike the fever settlement, this row carries the rebirth value exactly as
        // GetRebirthTimeInThisRound returns it, not the buy-way code.
        LogEvent("Game_Result_Settment_ForSecondTimePlay",
        GameStartWay,//玩法模式
          m_roleDate.level,//玩家等级
        FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
         m_savePoint.GetDifficultLevel(),
         m_GameStatistics.GetRebirthTimeInThisRound(),
        m_jinxService.GetLevelManager().GetCurrentLevel(),
        m_GameStatistics.GetCurrentRoundScore(),
        combo,
        killmonster,
         isLateFever, FeverMode, feverlevel
        );
        #endregion

    }

    /// <summary>
    /// Logs the fever config fields after both gates pass.
    /// </summary>
    public static void Game_Result_ClickNextBtn_ForSecondTimePlay()
    {

        if (!NeedRecFlurry) { return; }

        if (!isSecondTimePlayGame) { return; }
        LogEvent("Game_Result_ClickNextBtn_ForSecondTimePlay", isLateFever, FeverMode, feverlevel);

    }


    /// <summary>
    /// The Step argument is not part of the row; only the fever config fields are logged.
    /// </summary>
    public static void Home_CompeleteFreeCoin_GetWuShiDao(int Step)
    {

        if (!NeedRecFlurry) { return; }

        if (!isCompeleteFreeCoinGetWushi) { return; }
        LogEvent("Home_CompeleteFreeCoin_GetWuShiDao", isLateFever, FeverMode, feverlevel);

    }



    //主页打点: 小额补助广告完成之后， 直接开始game
    //CCFreeCoinWindow
    public static void Complete_FreeCoin_StartGame_Detail()
    {

        if (!NeedRecFlurry) { return; }


        // Once the statistics service reports the flow as done, the method returns, so the event
        // is recorded a single time per saved flag.
        if (m_GameStatistics.GetCompelteFreeCoinStartGame())//是否已经走了小额补助快速开始流程
        {
            return;
        }
        #region 主页打点: 小额补助广告完成之后， 直接开始game

        LogEvent("Complete_FreeCoin_StartGame_Detail",
             GameStartWay,//玩法模式
            m_roleDate.level,//玩家等级
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
             m_GameStatistics.GetMaxTravel(""),
            IsCompleteFeverGuide(),
            IsCompleteBuyWeaponGuide(),
            IsCompleteFreeCoin(),
            IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
        // The flag is set only after a successful log inside the guard, so while the guard is off
        // the flag stays false.
        m_GameStatistics.SetCompelteFreeCoinStartGame(true);
        #endregion


    }


    //买状态
    public static void Game_ReBirthe()
    {

        if (!NeedRecFlurry)
        {
            return;
        }
        #region 游戏 买状态
        // Converts the rebirth value and maps it to the buy-way code; the inline comments on the
        // logged argument give the meaning of each code.
        int rebiretime = FaLaoHuHang.JieFaLaoZheng(m_GameStatistics.GetRebirthTimeInThisRound());

        int buyway = 0;
        switch (rebiretime)
        {
            case 1111:
                buyway = 1;
                break;
            case 2222:
                buyway = 2;
                break;
            case 3333:
                buyway = 3;
                break;
            case 9999:
                buyway = 0;
                break;
        }
        LogEvent("Game_ReBirthe",

            GameStartWay,//玩法模式
            HuoBiDataService.GetDiamondCount(),//愿力币
            buyway //1 1111 点击看广告
                   //2 2222 点击花愿力币
                   //3 3333 免费
                   //0 9999 nomarl
            , IsCompleteFeverGuide(),
            IsCompleteBuyWeaponGuide(),
            IsCompleteFreeCoin(),
            IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel
            );
        #endregion
    }


    //买状态
    public static void Game_ReBirthe_detail(string RebirtheCost)
    {
        if (!NeedRecFlurry)
        {
            return;
        }
        // Same mapping as Game_ReBirthe; this row adds difficulty, current level and the cost
        // string passed in.
        int rebiretime = FaLaoHuHang.JieFaLaoZheng(m_GameStatistics.GetRebirthTimeInThisRound());

        int buyway = 0;
        switch (rebiretime)
        {
            case 1111:
                buyway = 1;
                break;
            case 2222:
                buyway = 2;
                break;
            case 3333:
                buyway = 3;
                break;
            case 9999:
                buyway = 0;
                break;
        }

        #region 游戏复活打点
        LogEvent("Game_ReBirthe_detail",
        GameStartWay,//玩法模式   
         m_savePoint.GetDifficultLevel(),//难度等级
        buyway,
        m_jinxService.GetLevelManager().GetCurrentLevel(),//关卡号
        RebirtheCost, IsCompleteFeverGuide(),
        IsCompleteBuyWeaponGuide(),
        IsCompleteFreeCoin(),
        IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel
            );
        m_levelManager.GetCurrentLevel();
        #endregion
    }


    /// <summary>
    /// The death cause goes in as its enum name, after level, weapon value, current level and
    /// difficulty.
    /// </summary>
    public static void Game_PlayerDie(DIEWAY PDieWay)
    {


        if (!NeedRecFlurry) { return; }
        #region 游戏 游戏结算状态


        LogEvent("Game_PlayerDie"
                , m_roleDate.level
               , FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi)
               , m_levelManager.GetCurrentLevel()
               , m_savePoint.GetDifficultLevel()
               , PDieWay.ToString()
               , IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel
               );
        #endregion
    }

    /// <summary>
    /// Fever-only death row; it adds current blood where Game_PlayerDie has the death cause.
    /// </summary>
    public static void Game_PlayerDie_ForFever()
    {

        if (!NeedRecFlurry) { return; }

        if (!isFeverLevel) { return; }
        #region 游戏 游戏结算状态


        LogEvent("Game_PlayerDie_ForFever"

                , m_roleDate.level
               , FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi)
               , m_levelManager.GetCurrentLevel()
               , m_savePoint.GetDifficultLevel()
               , m_mgrInGameData.getBlood(), IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel
               );
        #endregion
    }

    /// <summary>
    /// Second-play death row with the same columns as the fever variant.
    /// </summary>
    public static void Game_PlayerDie_ForSecondTimePlay()
    {

        if (!NeedRecFlurry) { return; }

        if (!isSecondTimePlayGame) { return; }
        #region 游戏 游戏结算状态


        LogEvent("Game_PlayerDie_ForSecondTimePlay"

                , m_roleDate.level
               , FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi)
               , m_levelManager.GetCurrentLevel()
               , m_savePoint.GetDifficultLevel()
               , m_mgrInGameData.getBlood(), IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel
               );
        #endregion
    }


    #endregion
    #region   具体分类
    //更换角色   男女更换发型或者皮肤不会触发这里，这里只会更换男或者女触发
    //ClickCharacterSex  点击更换男女会触发
    public static void Girls_Click_Skin(string body)
    {
        // Logs only the chosen body value, without the header-based extra fields the progress
        // events carry.
        if (NeedRecFlurry)
        {
            #region
            LogEventNoLogSelf("Girls_Click_Skin",
            body);
            #endregion
        }

    }

    public static void Girls_Click_Hair(string HairID)
    {
        if (NeedRecFlurry)
        {
            #region
            LogEventNoLogSelf("Girls_Click_Hair",
                HairID);
            #endregion
        }

    }




    //AR系统
    public static void AR_Click_AR_Info(int showAR, int TakePhotos, int ARChangeCameraTimes)
    {

        // The first call also logs FistshowAR with login days, level, battle count and home-stay
        // count, then stores K_F_AR so that part runs once; the three counters passed in are
        // logged on every call.
        if (NeedRecFlurry)
        {
            #region 记录个首次进入AR系统的时间
            if (!SunnyPlayerPrefs.HasKey(GMKeys.K_F_AR))//firstshowar fistshowAR
            {
                LogEventNoLogSelf("FistshowAR",
             m_GameStatistics.GetLogInTotalDays(),//登录次数
            m_roleDate.level,//玩家等级
            GetTotlGameTimes,
            GetSumTime(GMKeys.K_STAYHOME)
            );

                SunnyPlayerPrefs.SetBool(GMKeys.K_F_AR, true, true);
            }

            LogEventNoLogSelf("AR_Click_AR_Info",
                showAR, TakePhotos, ARChangeCameraTimes);
            #endregion
        }
    }
    /// <summary>
    /// Each share and save method records one click through ClickButtonDoCallBackOnlyClick, so the
    /// event name is "ClickButton_" followed by the literal given.
    /// </summary>
    public static void Share_From_AR()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_From_AR");
        }
    }

    public static void Share_From_GAMERESULT()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_From_GAMERESULT");
        }
    }
    public static void Share_From_WuJinRank()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_From_WuJinRank");
        }
    }
    public static void Share_From_EventRank()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_From_EventRank");
        }
    }
    public static void Share_Get_GoldTicks()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_Get_GoldTicks");
        }
    }
    public static void Share_FaceBook()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_FaceBook");
        }
    }
    public static void Share_Ins()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_Ins");
        }
    }
    public static void Share_WeChat()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_WeChat");
        }
    }

    public static void Share_DouYin()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_DouYin");
        }
    }


    public static void Save_Photo()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Save_Photo");
        }
    }


    public static void Save_Video()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Save_Video");
        }
    }


    public static void Share_Video_Douyin()
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlyClick("Share_Video_Douyin");
        }
    }


    //  WeaponClickWeaponUI  weapon
    public static void Weapon_Click_Weapons(int WeaponID)//武器穿戴
    {
        // Logs the chosen weapon id only.
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Weapon_Click_Weapons",
            WeaponID);
        }
    }

    public static void Weapon_Click_Equip(int BeforeWeaponID, int CurrectWeaponID)//武器穿戴
    {
        // Logs both weapon ids, each paired with the MeiLi value stored in prefs for that weapon.
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Weapon_Click_Equip",
               BeforeWeaponID, m_mgrWeapon.GetZuoLuoMeiLiInPref(BeforeWeaponID),
               CurrectWeaponID, m_mgrWeapon.GetZuoLuoMeiLiInPref(CurrectWeaponID));
        }
    }
    public static void Weapon_Click_Enhance(int WeaponID)//武器强化
    {
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Weapon_Click_Enhance",
               WeaponID, m_mgrWeapon.GetZuoLuoMeiLiInPref(WeaponID));
        }
    }
    public static void Weapon_Click_Buy(int WeaponID, string Type = "coin")//打点买武器
    {
        // Type defaults to "coin" when the caller does not say how the weapon was bought.
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Weapon_Click_Buy",
                WeaponID, Type);
        }
    }


    public static void Get_Weapon_Success_Detail(int WeaponID, string Type = "coin")//打点买武器
    {
        if (NeedRecFlurry)
        {
            // Uses LogEvent, so unlike the click events around it this one is also posted through
            // _LogSelf.
            LogEvent("Get_Weapon_Success_Detail",
                    WeaponID, Type);
        }
    }

    public static void Weapon_HuanHua_Success(int WeaponID)//换装武器
    {
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Weapon_HuanHua_Success",
                  WeaponID);
        }
    }


    /// <summary>
    /// 皮肤系统
    /// </summary>
    /// <param name="SuitsPartID"></param>
    public static void Suits_Click_Suits(string SuitsPartID)
    {
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Suits_Click_Suits",
                    SuitsPartID);
        }
    }


    public static void Get_Suits_Success_Detail(string partId, string className, string funcName)
    {

    }
    /// <summary>
    /// 节日BOOS系统
    /// </summary>
    /// <param name="EVENTID"></param>
    public static void Eventlist_Click_Eventlist(int EVENTID)
    {
        if (NeedRecFlurry)
        {
            // The event id becomes part of the key, giving one ClickButton_ event name per event
            // id.
            ClickButtonDoCallBackOnlyClick("Eventlist" + EVENTID.ToString());
        }
    }
    public static void Eventdeatil_ClickRank_times(int EVENTID)
    {
        if (NeedRecFlurry)
        {
            // Also puts the event id into the event name and logs a fixed count of 1.
            LogEventNoLogSelf("Eventdeatil_ClickRank_times" + EVENTID.ToString(),
               1);
        }
    }

    public static void Eventdeatil_Click_Buy_AddtionEquip(int EVENTID, string EquipmentWeaponID, int BuyWay, int Success)
    {
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Eventdeatil_Click_Buy_AddtionEquip",
                EVENTID, EquipmentWeaponID, BuyWay, Success);
        }
    }

    public static void Eventdeatil_Click_Start_EquipAddtionEquipinfo(int EVENTID, string[] AddtionEquipName, bool[] IsEquipAddtionEquip)
    {
        if (NeedRecFlurry)
        {

            // Logs one event per add-on entry; IsEquipAddtionEquip must have at least as many
            // items as AddtionEquipName, or indexing past its end throws.
            for (int i = 0; i < AddtionEquipName.Length; i++)
            {
                LogEventNoLogSelf("Eventdeatil_Click_Start_EquipAddtionEquipinfo",
                   EVENTID, AddtionEquipName[i], IsEquipAddtionEquip[i]);
            }
        }
    }

    /// <summary>
    /// 设置界面   
    /// </summary>
    /// <param name="showTimes"> 进入次数</param>
    /// <param name="ChooseUserIconTimes">修改头像次数</param>
    /// <param name="LogOutTimes"></param>
    /// <param name="LoginTimes"></param>
    /// <param name="siguptimes"></param>
    public static void Setting_Btn_Signup_info(int showTimes = 0, int ChooseUserIconTimes = 0, int LogOutTimes = 0, int LoginTimes = 0, int siguptimes = 0)
    {
        if (NeedRecFlurry)
        {
            // Logged under the name Setting_Windows_Detail, with the four counters followed by
            // login days and level.
            LogEventNoLogSelf("Setting_Windows_Detail",
              showTimes,
                ChooseUserIconTimes,
              LogOutTimes,
              LoginTimes,
              m_GameStatistics.GetLogInTotalDays(),//登录次数
              m_roleDate.level);//玩家等级
        }
    }

    /// <summary>
    /// 设置   点击了修改了用户的头像
    /// </summary>
    /// <param name="HeadiconID"></param>
    public static void Setting_Btn_PickAvatarItem(string HeadiconID)
    {
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Setting_Btn_PickAvatarItem",
               HeadiconID);
        }
    }
    /// <summary>
    /// 设置  点击了提交后修改了昵称
    /// </summary>
    public static void Setting_Btn_UpdateName()
    {
        if (NeedRecFlurry)
        {



            // Logs level, user id and whether the nickname has changed.
            LogEventNoLogSelf("Setting_Btn_UpdateName",
             m_roleDate.level,//玩家等级
             m_mgrUserInfo.GetJinxUserId(),
             m_mgrUserInfo.GetNickNameIsChange());
        }
    }

    #endregion

    public static void Result_Playerinfo()
    {
        // These two values are read before the guard is checked, so m_savePoint is accessed even
        // when nothing will be logged.
        int alltimes = GetSumTime(GMKeys.K_F_CTPLAYN);
        int CurrectMode = m_savePoint.GetDifficultLevel();


        if (NeedRecFlurry)
        {
            // Per-round perfect and combo counts, computed as current totals minus the totals
            // stored at the start of the round.
            int killmonster = m_GameStatistics.ReturnTotalPerfectCount() - m_GameStatistics.GetBeforeTotalPerfect();

            int combo = m_GameStatistics.ReturnTotalComboCount() - m_GameStatistics.GetBeforeTotallCombo();
            #region 游戏结算打点服
            // The first column is the round score times 0.1f, so 1234 is logged as 123.4; the
            // unscaled score appears again further along the row.
            LogEvent("Resault_Playerinfo",
             (m_GameStatistics.GetCurrentRoundScore()) * 0.1f,//当局得分
             m_GameStatistics.GetPlayerLevelByStartGame(),//游戏开始时候的等级
             m_GameStatistics.GetPlayerLevelByEndGame(),//游戏结束的等级其实是当前用户的等级
             CurrectMode,
             FaLaoHuHang.JieFaLaoZheng(m_savePoint.GetFinalTrophyData().coinCount),
            FaLaoHuHang.JieFaLaoZheng(m_savePoint.GetFinalTrophyData().diamondCount),
            m_savePoint.GetFinalTrophyData().trophyTreasureChest.Count,
           m_GameStatistics.GetCurrentRoundScore(),
           combo,
           killmonster,
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),

            m_GameStatistics.GetMaxTravel(""),

            GetTotlGameTimes,
            GetSumTime(GMKeys.K_STAYHOME),
            alltimes,
            GetSumTime(GMKeys.K_F_EVT_DETAILS)

            , IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel
            );
            #endregion
        }
    }

    //等级礼包弹窗
    //LevelGiftWindow
    public static void LevelGift_Click_Btn(int showtimes, int ClickGetitTimes)
    {

        // Logs the level along with the shown and claimed counters passed in by the caller.
        if (NeedRecFlurry)
        {
            #region 免费等级礼包弹窗
            LogEvent("LevelGift_Click_Btn",
            m_roleDate.level,//当前玩家等级
            showtimes,//显示面板次数
            ClickGetitTimes);//点击获得次数
            #endregion
        }
    }
    //    免费愿力币打点：
    //FreeCoinWindow
    public static void FreeCoin_Click_Btn(int showtimes, int ClickWatchTimes, int ClickBuyTimes)
    {

        if (NeedRecFlurry)
        {
            #region 免费愿力币弹窗
            // Logged under FreeCoin_Window_Click_Detail, not under the method's name.
            LogEvent("FreeCoin_Window_Click_Detail",
            showtimes,//显示面板次数
            ClickWatchTimes,//点击看广告次数
           ClickBuyTimes);//点击购买次数
            #endregion
        }
    }

    public static void BuyNoAds_On_FreecoinWindow(int times, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // Records the outcome as ClickButton_BuyNoAdsOnFreecoinWindow with the count and the
            // success flag.
            ClickButtonDoCallBack("BuyNoAdsOnFreecoinWindow", times, _issuccess);
        }
    }
    // 签到界面
    //
    //SignInWindow
    public static void Signin_Click_Btn(int type)
    {
        if (NeedRecFlurry)
        {
            #region 签到按钮
            // The inline comment gives the meaning of the type values; login days and level
            // follow.
            LogEvent("Signin_Click_Btn",
           type,//0 signIn 1 reward
          m_GameStatistics.GetLogInTotalDays(),//登录次数
          m_roleDate.level);//玩家等级
            #endregion
        }
    }

    //改变名字按钮
    //ChangeName
    public static void ChangeName_Click_Btn(int _isCheck)
    {
        if (NeedRecFlurry)
        {
            LogEvent("ChangeName_Click_Btn", _isCheck);
        }
    }
    //显示剧情

    public static void ShowStory_info(int _info)
    {
        if (NeedRecFlurry)
        {
            #region 打剧情
            LogEvent("ShowStory_info",
                _info);
            #endregion
        }
    }
    /// <summary>
    /// 进入商店的次数
    /// </summary>

    //S   结算界面
    //R   复活界面
    //M   主页面
    //L   花礼物弹窗
    //P   体力购买
    //H   换装中心
    public static void FirstClickShopBtTimes()
    {
        if (NeedRecFlurry)
        {
            #region 进入商店的次数
            // Logs ClickButton_ followed by the K_F_SHOP key the first time, then stores that key
            // so later calls skip it.
            if (!SunnyPlayerPrefs.HasKey(GMKeys.K_F_SHOP))
            {
                ClickButtonDoCallBackOnlyClick(GMKeys.K_F_SHOP);
                SunnyPlayerPrefs.SetBool(GMKeys.K_F_SHOP, true, true);
            }
            #endregion
        }
    }
    /// <summary>
    /// 点击商店入口的次数
    /// </summary>
    public static void ShopClickAllBthDetail(int ShowSalePage, int ShowPandaPage, int ShowCoinSalePage)
    {
        // Logs the three page-show counters passed in.
        if (NeedRecFlurry)
        {
            #region 点击商店入口的次数
            LogEventNoLogSelf("ShopClickAllBthDetail", ShowSalePage, ShowPandaPage, ShowCoinSalePage);
            #endregion
        }
    }
    public static void ShopPandaPageAllBthDetail(int BuyInfinitePower, int BuyNoADsFreecoin, int BuyNoADsRebirth)
    {
        if (NeedRecFlurry)
        {

            #region 打小熊猫的3个按钮的点击
            LogEventNoLogSelf("ShopClickAllBthDetail", BuyInfinitePower, BuyNoADsFreecoin, BuyNoADsRebirth);
            #endregion
        }

    }


    public static void ShopClickItmeBuyInfo(string billingid, int times = 1, bool _issuccess = false)
    {
        if (NeedRecFlurry)
        {

            #region 点击商店指定项目
            // The billing id is appended to the event name, giving one ClickButton_ event per
            // item.
            ClickButtonDoCallBack("ShopClickItmeBuyInfo_" + billingid, times, _issuccess);
            #endregion
        }
    }

    /// <summary>
    /// 完成结算界面的买愿力币包
    /// </summary>
    /// <param name="Gifttype"></param>
    /// <param name="times"></param>
    /// <param name="_issuccess"></param>
    public static void BuyDiamondDailyInRebir_Click_Bth(string Gifttype, int times, bool _issuccess)
    {
        if (NeedRecFlurry)
        {

            #region 完成结算界面的买愿力币包
            // The gift type is concatenated without a separator onto the event key.
            ClickButtonDoCallBack("BuyDiamondDailyInRebir_Click_Bth" + Gifttype, times, _issuccess);
            #endregion
        }
    }

    public static void HomeBuySaleGift_Click_Bth(string Gifttype, int times, bool _issuccess)
    {
        if (NeedRecFlurry)
        {

            #region 购买轻氪和氪金包
            // Same pattern as the rebirth diamond pack: the gift type suffixes the key, with the
            // count and success logged.
            ClickButtonDoCallBack("Home_BuySaleGift_Click_Bth" + Gifttype, times, _issuccess);
            #endregion
        }
    }
    //EventBuyTicksWindow
    public static void EventBuyTicks_Click_Bth(int showtimes, int ClickWatchTimes, int ClickBuyTimes)
    {

        if (NeedRecFlurry)
        {
            #region 节日BOSS入场倒计时按钮
            // Logs the three ticket-window counters passed in.
            LogEvent("EventBuyTicksWindow_Click_Detail",
            showtimes,//显示面板次数
            ClickWatchTimes,//点击看广告次数
           ClickBuyTimes);//点击购买次数
            #endregion
        }
    }

    public static void EventPayRMBBuyTicks_Click_Bth(int time, bool _success)
    {
        if (NeedRecFlurry)
        {
            // Records ClickButton_EventPayRMBBuyTicks with the count and the success flag.
            ClickButtonDoCallBack("EventPayRMBBuyTicks", time, _success);
        }
    }


    public static void EventGoldTicks_SuccessPay(int time, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // Two rows go out under the same ClickButton_ name: first with the count and the
            // success flag, then again with time 0 and the same success flag.
            ClickButtonDoCallBack("EventGoldTicks_SuccessPay", time, _issuccess);

            ClickButtonDoCallBackOnlySuccess("EventGoldTicks_SuccessPay", _issuccess);
        }
    }
    #region 每天首次启动打点和主要资源打点
    /// <summary>
    /// 每天进入游戏的打点
    /// </summary>
    public static void Home_LanchGame_FirstTimeEveryday()
    {

            // No NeedRecFlurry check here, so this summary is logged on every call. Counts that
            // come back through FaLaoHuHang.JieFaLaoZheng are converted before use.
            int OwnWeaponCount = FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnAllWeaponCount());
            int OwnEquipmentZB = FaLaoHuHang.JieFaLaoZheng(m_mgrEquip.OwnZBPartCount);
            int OwnEquipmentFX = FaLaoHuHang.JieFaLaoZheng(m_mgrEquip.OwnFXCount);
            string Characterid = m_roleDate.characterId;
            int Child1MaxLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuFeiCount(Characterid);
            int Child2MaxLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuFeiZuiCount(Characterid);
            int Child3MaxLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuVelveRenCount(Characterid);
            int Child4MaxLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuFeiYYCount(Characterid);
            // Total of the four counts for the current character; for example 2, 0, 1 and 3 log 6.
            int OwnChildCount = Child1MaxLevel + Child2MaxLevel + Child3MaxLevel + Child4MaxLevel;
            int CurrentLevelID = leiLiDataManager.GetCurHuiZhangLevel();
            #region 日志
            // Long summary row in a fixed column order; the inline comments mark most columns, and
            // anyone reading it must count from the tenth column because of the header.
            LogEvent("Home_LanchGame_FirstTimeEveryday",
            m_GameStatistics.GetLogInTotalDays(),//登录次数  
            m_roleDate.level,//玩家等级
             FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),//智力值
             m_GameStatistics.GetMaxTravel(""),//无尽历史最大值
             HuoBiDataService.GetCoinCount(),//愿力币数量
             HuoBiDataService.GetDiamondCount(),//愿力钻数量
             OwnWeaponCount,//拥有武器数量
             OwnEquipmentZB,//拥有装备数量
             OwnEquipmentFX,
           PreviewLabs.SunnyPlayerPrefs.GetString(Flurry_Icon),   //当前头像
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.FaXing).UniqueId,
            m_roleDate.curSkinId, //当前穿戴的皮肤
            OwnChildCount,
            m_GameStatistics.GetCharacterBasicScoreMultiplier(),
            m_GameStatistics.GetWeaponBasicScoreMultiplier(),//武器
            m_GameStatistics.GetEquipmentBasicScoreMultiplier(),//装备
            m_GameStatistics.GetHistoryMaxScore(),//历史最大分
            GetSumTime(GMKeys.K_F_CTPLAYN),//一般模式模式次数
            GetSumTime(GMKeys.K_F_EVT_DETAILS),//时间模式次数
            GetSumTime(GMKeys.K_F_CTPLAYD),//暗金模式次数
            m_GameLevelModeStatisticsService.GetcurDarkModeLevel(),//暗金模式关卡等级
          m_GameLevelModeStatisticsService.GetDarkModeUnlcokIndex(),//暗金模式到达关卡
            m_GameStatistics.GetWatchADLeijiTimes(),

            GetTotlGameTimes,
            GetSumTime(GMKeys.K_STAYHOME),
            m_mgrUserInfo.GetUserChongzhi(),

            IsCompleteFeverGuide(),
             IsCompleteBuyWeaponGuide(),
            IsCompleteFreeCoin(),
            IsCompleteUpgradeWeaponGuide(),
            m_GameLevelModeStatisticsService.GetcurGoldCityModeLevel(),
            m_GameLevelModeStatisticsService.GetGoldCityModeUnlcokIndex(),

                  isLateFever, FeverMode, feverlevel
            ,CurrentLevelID);
            #endregion

            // Always followed by the newer summary event, so one call produces two rows.
            Home_LanchGame_NewFirstTimeEveryday();

    }
    /// <summary>
    /// 第二天开始启动游戏
    /// </summary> 
    public static void Home_LanchGame_NewFirstTimeEveryday()
    {
        // Returns before reading anything when the user id is empty or "-1"; the token below
        // depends on a real user id.
        string userId = JinxServiceFactory.SharedJinxServiceFactory()
                    .GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        int OwnMaxWeapon = FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi);
        // Each of m1 to m3 is 0 when the ZuoLuo with that id is owned and 1 when it is not.
        int m1 = m_mgrWeapon.GetZuoLuoData(213).IsOwnForSort ? 0 : 1;
        int m2 = m_mgrWeapon.GetZuoLuoData(307).IsOwnForSort ? 0 : 1;
        int m3 = m_mgrWeapon.GetZuoLuoData(214).IsOwnForSort ? 0 : 1;

        ShanZhiData mData1 = m_mgrEquip.GetShanZhiData(16);
        int m4 = 1;
        // m4 to m7 start at 1 and drop to 0 as soon as any part in that ShanZhiData's list is
        // owned; an empty list leaves the value at 1.
        for (int i = 0; i < mData1.PartDataList.Count; i++)
        {
            if (mData1.PartDataList[i].IsOwnForSort)
            {
                m4 = 0;
                break;
            }
        }
        ShanZhiData mData2 = m_mgrEquip.GetShanZhiData(10);

        int m5 = 1;
        for (int i = 0; i < mData2.PartDataList.Count; i++)
        {
            if (mData2.PartDataList[i].IsOwnForSort)
            {
                m5 = 0;
                break;
            }
        }
        ShanZhiData mData3 = m_mgrEquip.GetShanZhiData(21);

        int m6 = 1;
        for (int i = 0; i < mData3.PartDataList.Count; i++)
        {
            if (mData3.PartDataList[i].IsOwnForSort)
            {
                m6 = 0;
                break;
            }
        }
        ShanZhiData mData4 = m_mgrEquip.GetShanZhiData(42);

        int m7 = 1;
        for (int i = 0; i < mData4.PartDataList.Count; i++)
        {
            if (mData4.PartDataList[i].IsOwnForSort)
            {
                m7 = 0;
                break;
            }
        }
        // Same 0-owned, 1-not-owned flag, here for single parts looked up by part id.
        int m8 = m_mgrEquip.GetPartDataByPartId("h00_48").IsOwnForSort ? 0 : 1;
        int m9 = m_mgrEquip.GetPartDataByPartId("h00_79").IsOwnForSort ? 0 : 1;
        int m10 = m_mgrEquip.GetPartDataByPartId("h00_83").IsOwnForSort ? 0 : 1;
        int CurrentLevelID = leiLiDataManager.GetCurHuiZhangLevel();
        // The token is produced by QiaoGeNiuBi.LianHuaQingWenstr from the value GetQiaoYeBiC
        // returns; every occurrence of the current key string is then removed with Replace before
        // logging.
        string PlayerddToken = QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetQiaoYeBiC());
        string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurMiYAO();
        PlayerddToken = PlayerddToken.Replace(miyao, "");
        #region 日志
        // Column order matters to readers: login days, level, max weapon, m1 to m10, coins,
        // diamonds, token, six converted item counts, six fixed zeros, top-up amount and the
        // current level id.
        LogEvent("Home_LanchGame_NewFirstTimeEveryday",
       m_GameStatistics.GetLogInTotalDays(),//登录次数  
        m_roleDate.level,//玩家等级
        OwnMaxWeapon,//智力最大数
        m1,
        m2,
        m3,
        m4,//披肩
        m5,//眼镜
        m6,//饰品
        m7,
        m8,
        m9,
        m10,
        HuoBiDataService.GetCoinCount(),//愿力币数量
        HuoBiDataService.GetDiamondCount(),//愿力钻数量

        PlayerddToken,
        FaLaoHuHang.JieFaLaoZheng(BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount()),//御人币
        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()),//护师宝箱
        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanYaoCount()),//护士蓝药水
        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseHongYaoCount()),//护师红药水
        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount()),//护师蓝红药水
        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount()),//护师金药水

         0,
         0,
         0,
         0,
         0,
         0,
         m_mgrUserInfo.GetUserChongzhi(),//获取玩家当前的充值金额
         CurrentLevelID


       );
        #endregion
    }
    /// <summary>
    /// 是否完成总引导
    /// </summary>
    private static int IsComeplelteTotalGuide()
    {
        // Returns 1 when guide 1 has occurred and 0 otherwise, the same int form as the guide
        // flags attached to events.
        if (!JinxServiceFactory.SharedJinxServiceFactory()
                .GetNewbieGuideService().IsGuideOccured(1))
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// 得到是否完成第一次指引
    /// </summary>
    private static int IsComeplelteLevelTaskGuide()
    {
        // Same 0/1 form for guide 7.
        if (!JinxServiceFactory.SharedJinxServiceFactory()
                .GetNewbieGuideService().IsGuideOccured(7))
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// AOE指引的观察
    /// </summary>
    private static int IsComeplelteAOEGuide()
    {
        // Same 0/1 form for guide 18.
        if (!JinxServiceFactory.SharedJinxServiceFactory().
            GetNewbieGuideService().IsGuideOccured(18))
        {
            return 0;
        }
        return 1;
    }
    #endregion
    #region 角色等级
    public static void Result_Level_Total()
    {

        if (NeedRecFlurry)
        {
        #region 日志
        // Logs login days, level, battle count, home-stay count and the normal and event play
        // counters.
        LogEvent("RoleLevel_info",
             m_GameStatistics.GetLogInTotalDays(),//登录次数
            m_roleDate.level,//玩家等级
               GetTotlGameTimes,
              GetSumTime(GMKeys.K_STAYHOME),
              GetSumTime(GMKeys.K_F_CTPLAYN),
              GetSumTime(GMKeys.K_F_EVT_DETAILS)
          );
        #endregion
        }

    }
    #endregion

    #region 旅程  City
    public static void Result_Game_MaxTravel_Info()
    {

        if (NeedRecFlurry)
        {
        #region 日志
        // The weapon column is the MeiLi stored in prefs for the default weapon, whose id is first
        // converted through FaLaoHuHang.JieFaLaoZheng.
        LogEvent("Game_MaxTravel_Info",
             m_GameStatistics.GetLogInTotalDays(),//登录次数
             m_roleDate.level,//玩家等级
             m_GameStatistics.GetMaxTravel(""),// 当前最大travel
             m_mgrWeapon.GetZuoLuoMeiLiInPref(FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetDefaultZuoLuoId())),
             GetTotlGameTimes,
            GetSumTime(GMKeys.K_STAYHOME),
            GetSumTime(GMKeys.K_F_CTPLAYN),
            GetSumTime(GMKeys.K_F_EVT_DETAILS)
             );
        #endregion
        }
    }
    #endregion

    #region !!!!!!!!!!!!! 用途打点
    /// <summary>
    /// 花钻石的用途打点
    /// </summary>
    /// <param name="SUM"></param>
    //花掉钻石用于重新复活 RebirthFromDiaomond
    public static void Diamond_Use_Way_Rebirth(int SUM)
    {
        // The Diamond_Use_Way_* methods each log just the amount under their own event name,
        // through LogEventNoLogSelf.
        if (NeedRecFlurry)
        {
            #region 买道具使用钻石  
            LogEventNoLogSelf("Diamond_Use_Way_Rebirth",
           SUM);
            #endregion
        }
    }

    //花掉钻石用于购买新的皮肤 BuyNewSkinInShopByDiamond
    public static void Diamond_Use_Way_BuySkin(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买道具使用愿力币  
            LogEventNoLogSelf("Diamond_Use_Way_BuySkin",
           SUM);
            #endregion
        }
    }

    //花掉钻石用于购买道具
    public static void Diamond_Use_Way_NormalGamePreTool(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买道具使用愿力币  
            LogEventNoLogSelf("Diamond_Use_Way_NormalGamePreTool",
           SUM);
            #endregion
        }
    }

    //花掉钻石用于购买道具
    public static void Diamond_Use_Way_EventGamePreTool(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买道具使用愿力币  
            LogEventNoLogSelf("Diamond_Use_Way_EventGamePreTool",
           SUM);
            #endregion
        }
    }
    //花掉钻石去购买节日门票 BuyEventTicksUseDiomond
    public static void Diamond_Use_Way_BuyTicks(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买门票
            LogEventNoLogSelf("Diamond_Use_Way_BuyTicks",
          SUM);
            #endregion
        }
    }

    //花掉钻石去购买修改名字 BuyChangeNameUseDiomond
    public static void Diamond_Use_Way_BuyChangeName(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买道具使用愿力币  
            LogEventNoLogSelf("Diamond_Use_Way_BuyChangeName",
          SUM);
            #endregion
        }
    }
    //花掉钻石去购买修改性别 BuyChange1SexUseDiomond
    public static void Diamond_Use_Way_BuyChangeGender(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region
            LogEventNoLogSelf("Diamond_Use_Way_BuyChangeGender",
          SUM);
            #endregion
        }
    }

    //花掉钻石去购买换发色的道具  BuyHairTrial1CostDiomond
    public static void Diamond_Use_Way_BuyHuanHua(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买愿力币
            LogEventNoLogSelf("Diamond_Use_Way_BuyHuanHua",
          SUM);
            #endregion
        }
    }

    //花掉钻石用于跳过免费愿力币倒计时  BuyInstallFreePowerUseDiomond
    public static void Diamond_Use_Way_SkipFreeCoinDaoJiShi(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 买愿力币
            LogEventNoLogSelf("Diamond_Use_Way_SkipFreeCoinDaoJiShi",
          SUM);
            #endregion
        }
    }


    /// <summary>
    /// 花掉愿力币用于重新复活 PayCoinForRebirth
    /// </summary>
    public static void Coin_Use_Way_Rebirth(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花费愿力币复活
            // The Coin_Use_Way_* methods use LogEvent, so unlike the diamond use events they also
            // reach _LogSelf.
            LogEvent("Coin_Use_Way_Rebirth",
          SUM);
            #endregion
        }

    }



    //花掉愿力币去购买新的武器 PayCoinForBuyWeapon
    public static void Coin_Use_Way_BuyWeapon(int SUM)
    {

        if (NeedRecFlurry)
        {
            #region 花费愿力币买武器
            // Logged under Coin_Use_Way_Weapon, not the method's name.
            LogEvent("Coin_Use_Way_Weapon",
          SUM);
            #endregion
        }
    }


    //花掉愿力币购买装备 BuyEquipmentSAFUse
    public static void Coin_Use_Way_Equip(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花费愿力币买装备
            LogEvent("Coin_Use_Way_Equip",
          SUM);
            #endregion
        }
    }


    //花掉愿力币购买新的皮肤 BuyNewSkinInShopByCoin
    public static void Coin_Use_Way_Skin(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花费愿力币买新的皮肤
            LogEvent("Coin_Use_Way_Skin",
         SUM);
            #endregion
        }
    }



    //花掉愿力币 用于强化武器 PayCoinForEnhanceWeapon  武器强化
    public static void Coin_Use_Way_WeaponLevelUp(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花费愿力币强化武器
            LogEvent("Coin_Use_Way_WeaponLevelUp",
         SUM);
            #endregion
        }
    }

    /// <summary>
    ///  花掉愿力币用于额外加倍节日BOSS活动每日奖励 BuyEventBonus
    /// </summary>
    public static void Coin_Use_Way_BuyEventBonus(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花费愿力币额外增加一倍奖励
            LogEvent("Coin_Use_Way_BuyEventBonus",
         SUM);
            #endregion
        }
    }

    /// <summary>
    /// 花御人币打开护师宝箱  OpenYuRenChestWithSuperCoin
    /// </summary>
    /// <param name="SUM"></param>
    public static void YRCoin_Use_Way_OpenYRChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花御人币开护理宝箱
            // Logs the amount spent opening the chest.
            LogEvent("YRCoin_Use_Way_OpenYRChest", SUM);
            #endregion
        }
    }
    public static void YRCoin_Use_Way_DuiHuanItem(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 花御人币兑换护理物品
            LogEvent("YRCoin_Use_Way_DuiHuanItem", SUM);
            #endregion
        }
    }

    #endregion
    #region !!!!!!!!!!!! 获得打点
    //获得钻石 总数
    public static void Diamond_Total_Get(int SUM, int after, string ClassName, string FunName)
    {
        if (NeedRecFlurry)
        {
            #region
            // The after argument is not logged; the row is the amount followed by the class and
            // function names that made the change.
            LogEvent("Diamond_Total_Get",
           SUM, ClassName, FunName);
            #endregion
        }
    }
    //花费钻石 总数
    public static void Diamond_Total_USE(int SUM, int after, string ClassName, string FunName)
    {
        if (NeedRecFlurry)
        {
            #region 花费钻石
            // Same columns as Diamond_Total_Get, and like it there is no check on the amount's
            // sign.
            LogEvent("Diamond_Total_USE",
           SUM, ClassName, FunName);
            #endregion
        }
    }

    //点击get Diamond 奖励界面点击领取钻石
    public static void Diamond_Get_Way_Reward(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 直接领取领取Diamond奖励
            // Logs the amount with no positive check, unlike the Diamond_Get_Way_* methods further
            // down.
            LogEventNoLogSelf("Diamond_Get_Way_Reward",
           SUM
          );
            #endregion
        }
    }

    /// <summary>
    /// 点击获得进度奖励的的钻石奖励     
    /// </summary>
    /// <param name="SUM"></param>
    public static void Diamond_Get_Way_EventProgressReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 点击获得进度奖励的的钻石奖励
            LogEventNoLogSelf("Diamond_Get_Way_EventProgressReward",
          SUM
          );
            #endregion
        }
    }
    /// <summary>
    /// 旅程提升获得钻石数量
    /// </summary>
    public static void Diamond_Get_Way_LevelUp(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region 旅程提升获得钻石
            LogEventNoLogSelf("Diamond_Get_Way_LevelUp",
          SUM
          );
            #endregion
        }
    }
    //GM号获得的钻石
    public static void Diamond_Get_Way_GM(int SUM)
    {
        if (NeedRecFlurry)
        {
            #region GM号获得的钻石
            LogEventNoLogSelf("Diamond_Get_Way_GM",
          SUM
          );
            #endregion
        }
    }

    //获得钻石用于FeverChest
    public static void Diamond_Get_Way_FeverChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            // A zero or negative amount is skipped here and in the Get_Way methods that follow, so
            // only real gains are recorded.
            if (SUM > 0)
            {
                #region  killmonster
                LogEventNoLogSelf("Diamond_Get_Way_FeverChest",
                 SUM
                );
                #endregion
            }
        }
    }

    //获得钻石用于killmonster CommonkillMonsterDiamond
    public static void Diamond_Get_Way_KillMonster(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  killmonster
                LogEventNoLogSelf("Diamond_Get_Way_KillMonster",
                 SUM
                );
                #endregion
            }
        }
    }


    //获得愿力币 用于绩效排名奖励 NormalPerformRankGetRewardByGold
    public static void Diamond_Get_Way_NormalRank(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 普通绩效排行榜奖励
                LogEventNoLogSelf("Diamond_Get_Way_NormalRank",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  EvenPerformRankGetRewardByGold
    public static void Diamond_Get_Way_EVENTRank(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region EventPerformRankReward
                // Unlike its neighbours this one uses LogEvent, so it is also posted.
                LogEvent("Diamond_Get_Way_EVENTRank",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  SignInWithTheCoin
    public static void Diamond_Get_Way_SignIn(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region signIn
                LogEventNoLogSelf("Diamond_Get_Way_SignIn",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  OpenDailyDiaomondTodayDiaondGift
    public static void Diamond_Get_Way_LevelGiftChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region Diaondgift
                LogEventNoLogSelf("Diamond_Get_Way_LevelGiftChest",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  DailyMissionreward
    public static void Diamond_Get_Way_TASK(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region dailyMission
                LogEventNoLogSelf("Diamond_Get_Way_TASK",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  GetDiamondItemByRMB  ,BuySalePackGetDiamond
    public static void Diamond_Get_Way_RMB(int SUM, bool isafterAdd = true)
    {
        if (NeedRecFlurry)
        {
            // isafterAdd is not used in the row; only the positive amount is logged.
            if (SUM > 0)
            {
                #region RMB
                LogEventNoLogSelf("Diamond_Get_Way_RMB",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  GetDiamondItemByRMB  ,BuySalePackGetDiamond
    public static void Diamond_Get_Way_BUYRMBSAL(int SUM)
    {


        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RMB
                // Posted through LogEvent, while Diamond_Get_Way_RMB beside it uses the no-post
                // variant.
                LogEvent("Diamond_Get_Way_BUYRMBSAL",
               SUM
              );
                #endregion
            }
        }
    }


    ////获得愿力币输  GetFreedomRewardChest  
    public static void Diamond_Get_Way_FREECHEST(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region FREECHEST
                LogEventNoLogSelf("Diamond_Get_Way_FREECHEST",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  CDefPorCenterNormalSale.LevelGiftDialog_DoClickGetIt  PackUseChest EquipGetBtnClickEvent
    public static void Diamond_Get_Way_YRCHEST(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region YRCHEST
                LogEventNoLogSelf("Diamond_Get_Way_YRCHEST",
               SUM
              );
                #endregion
            }
        }
    }

    //Diamond MAIIL
    //邮件里面领取钻石
    public static void Diamond_Get_Way_FromMail(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem
                LogEventNoLogSelf("Diamond_Get_Way_FromMail",
               SUM
              );
                #endregion
            }
        }
    }


    //从每日免费看广告获得
    public static void Diamond_Get_Way_FroDialyDiamondWatchAD(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem
                // Logged as Diamond_Get_DDiamond_FWatchAD, so it has to be looked up under that
                // name and not the method's.
                LogEventNoLogSelf("Diamond_Get_DDiamond_FWatchAD",
               SUM
              );
                #endregion
            }
        }
    }



    //从新手指导
    public static void Diamond_Get_Way_SettingSignUp(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem
                LogEventNoLogSelf("Diamond_Get_Way_SettingSignUp",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  CommonDuplicateItemChange
    public static void Diamond_Get_Way_DuplicateItemChange(int SUM, string ItemName)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 同名进化武器
                // Logged as Diamond_Get_Way_SameEquipChange; ItemName is not included.
                LogEventNoLogSelf("Diamond_Get_Way_SameEquipChange",
               SUM
              );
                #endregion
            }
        }
    }


    //获得系统奖励 CompleteEpisode
    public static void Diamond_Get_Way_DarkReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 暗金模式关卡通过奖励
                LogEventNoLogSelf("Diamond_Get_Way_DarkReward",
              SUM
             );
                #endregion
            }
        }
    }


    //获得系统奖励 CompleteEpisode
    public static void Diamond_Get_Way_GoldCityReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 暗金模式关卡通过奖励
                LogEventNoLogSelf("Diamond_Get_Way_GoldCityReward",
              SUM
             );
                #endregion
            }
        }
    }
    //获得愿力币总数
    public static void Coin_Total_Get(int SUM, int after, string ClassName, string FunName)
    {
        if (NeedRecFlurry)
        {
            // Only positive gains are logged; Coin_Total_Use below logs without that check.
            if (SUM > 0)
            {
                #region
                LogEvent("Coin_Total_Get",
               SUM, ClassName, FunName);
                #endregion
            }
        }
    }
    //消耗愿力币总数
    public static void Coin_Total_Use(int SUM, int after, string ClassName, string FunName)
    {
        if (NeedRecFlurry)
        {
            #region
            // Logs the amount, class and function name; after is not included.
            LogEvent("Coin_Total_Use",
           SUM, ClassName, FunName);
            #endregion
        }
    }

    //获得愿力币输  GM测试
    public static void Coin_Get_Way_GMButton(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region GM按钮
                // The Coin_Get_Way_* methods log a positive amount under their own name through
                // LogEvent.
                LogEvent("Coin_Get_Way_GMButton",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  ClickLQJLGetcoin
    public static void Coin_Get_Way_EventProgressReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  点击领取获得进度愿力币
                LogEvent("Coin_Get_Way_EventProgressReward",
               SUM
              );
                #endregion
            }
        }
    }

    public static void Coin_Get_Way_KillMonster(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 普通
                LogEvent("Coin_Get_Way_KillMonster",
               SUM
              );
                #endregion
            }
        }
    }



    public static void Coin_Get_Way_KillFeverMonster(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {

                #region 杀掉FEVER怪物获得
                LogEvent("Coin_Get_Way_KillFeverMonster",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输 CompletePatternNormalLevel CompleteMode
    public static void Coin_Get_Way_GamePassCheckPoint(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 完成愿力币
                LogEvent("Coin_Get_Way_GamePassCheckPoint",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  CraeteCoinFromGameByJinXGetCoin CraeteCoinFromGame CommonkillMonster
    public static void Coin_Get_Way_FromGame(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  游戏里面
                LogEvent("Coin_Get_Way_FromGame",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  CommonSilver
    public static void Coin_Get_Way_FeverChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region feverChest
                LogEvent("Coin_Get_Way_FeverChest",
               SUM
              );
                #endregion
            }
        }
    }



    public static void Coin_Get_Way_GamePickDarKMode(int SUM)
    {
        if (NeedRecFlurry)
        {

            if (SUM > 0)
            {
                #region 暗金模式
                LogEvent("Coin_Get_Way_GamePickDarKMode",
               SUM
              );
                #endregion
            }
        }
    }

    public static void Coin_Get_Way_GamePickGoldCity(int SUM)
    {
        if (NeedRecFlurry)
        {

            if (SUM > 0)
            {
                #region 暗金模式
                LogEvent("Coin_Get_Way_GamePickGoldCity",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  ClickFreeCRBtn
    public static void Coin_Get_Way_Freecoin(int SUM,
        int times, bool isAd, bool isRich)
    {
        if (NeedRecFlurry)
        {
            // Only the amount is logged; the count and the ad and rich flags are not in the row.
            if (SUM > 0)
            {
                #region 点击免费愿力币按钮
                LogEvent("Coin_Get_Way_Freecoin",
               SUM
              );
                #endregion
            }
        }
    }
    public static void Coin_Get_Way_FreecoinGuide(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 点击免费愿力币按钮
                LogEvent("Coin_Get_Way_FreecoinGuide",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  ClickGiveYesterdayCoin
    public static void Coin_Get_Way_YesterdayFreecoin(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 昨天的免费愿力币
                LogEvent("Coin_Get_Way_YesterdayFreecoin",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  //ClickReceiveGiftGetYuanLiBi
    public static void Coin_Get_Way_LevelGiftChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  点击ClickReceiveGiftGetYuanLiBi
                LogEvent("Coin_Get_Way_LevelGiftChest",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输 CraeteCoinFromCountry   CraeteCoinFromConutry
    public static void Coin_Get_Way_RMB(bool IsAfterAdd, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 充值CraeteCoinFromCountry CraeteCoinFromConutry
                // IsAfterAdd is not part of the row; the positive amount alone is logged.
                LogEvent("Coin_Get_Way_RMB",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  SignInEveryDayCoinGetCell
    public static void Coin_Get_Way_SignIn(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region signIn
                LogEvent("Coin_Get_Way_SignIn",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  ClickEvenPerformRankGetRewardByGold
    public static void Coin_Get_Way_EVENTRank(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region EventPerformRankReward
                LogEvent("Coin_Get_Way_EVENTRank",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  GetFreedomRewardChest
    public static void Coin_Get_Way_FREECHEST(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region FREECHEST
                LogEvent("Coin_Get_Way_FREECHEST",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  OpenYuRenChestWithSuperCoin
    public static void Coin_Get_Way_YRCHEST(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region YRCHEST
                LogEvent("Coin_Get_Way_YRCHEST",
               SUM
              );
                #endregion
            }
        }
    }

    /// <summary>
    /// 邮件里面
    /// </summary>
    /// <param name="SUM"></param>
    public static void Coin_Get_Way_FromMail(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region YRCHEST
                LogEvent("Coin_Get_Way_FromMail",
               SUM
              );
                #endregion
            }
        }
    }



    //获得愿力币输  ReplaceWeapon   DuplicateWeapon
    public static void Coin_Get_Way_DuplicateItemChange(int SUM, string ItemName)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 重复武器转化 ReplaceWeapon   DuplicateWeapon
                // Logged under Coin_Get_Way_SmaeWeaponChange, without the item name.
                LogEvent("Coin_Get_Way_SmaeWeaponChange",
               SUM
              );
                #endregion
            }
        }
    }
    //获得系统奖励 CompleteEpisode
    public static void Coin_Get_Way_DarkReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 暗金模式关卡通过奖励
                LogEvent("Coin_Get_Way_DarkReward",
              SUM
             );
                #endregion
            }
        }
    }



    //获得系统奖励 CompleteEpisode
    public static void Coin_Get_Way_GoldCityReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 暗金模式关卡通过奖励
                LogEvent("Coin_Get_Way_GoldCityReward",
              SUM
             );
                #endregion
            }
        }
    }
    //获得愿力币输  GetDiamondItemByRMB  ,BuySalePackGetDiamond
    public static void Coin_Get_Way_BUYRMBSAL(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RMB

                LogEvent("Coin_Get_Way_BUYRMBSAL",
               SUM
              );
                #endregion
            }
        }
    }



    //获得愿力币输   CommonKillMonsterAddNurseRebirthCoin
    public static void YRCoin_Get_Way_KillFeverMonster(int SUM)
    {
        if (NeedRecFlurry)
        {
            // The YRCoin_Get_Way_* methods follow the coin pattern: positive amounts only, posted
            // through LogEvent.
            if (SUM > 0)
            {
                #region JINXiao

                LogEvent("YRCoin_Get_Way_KillFeverMonster",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  CClick_Treasure_Btn  CClick_LvUp_Btn   CCamara
    public static void YRCoin_Get_Way_GamePassCheckPoint(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 通过检查点
                LogEvent("YRCoin_Get_Way_GamePassCheckPoint",
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输  CommonNurseLevelUpToGetNurseReward  HelixDestroy
    public static void YRCoin_Get_Way_InGame(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 游戏过程

                LogEvent("YRCoin_Get_Way_InGame",
              SUM
              );
                #endregion
            }
        }
    }



    //获得御人币输  OpenChestObtainToken OpenChestObtainToken2
    public static void YRCoin_Get_Way_YRChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region 节日宝箱
                LogEvent("YRCoin_Get_Way_YRChest",
               SUM
              );
                #endregion
            }
        }
    }


    //获得御人币输     OpenGiftBag
    public static void YRCoin_Get_Way_YRSale(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region YRCHEST

                LogEvent("YRCoin_Get_Way_YRSale",
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  ClickEvenPerformRankGetRewardByGold
    public static void YRCoin_Get_Way_EVENTRank(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region EventPerformRankReward

                LogEvent("YRCoin_Get_Way_EVENTRank",
               SUM
              );
                #endregion
            } 
        }
    }


    //获得愿力币输  ClickLQJLGetcoin
    public static void YRCoin_Get_Way_EventProgressReward(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  点击领取获得进度愿力币

                LogEvent("YRCoin_Get_Way_EventProgressReward",
               SUM
              );
                #endregion
            }
        }
    }


    //获得道具CommonGetRandomProbabilityDoubleRarityPack
    public static void Tool_Get_Way_EVENTRank(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            // Tool gains log the tool name before the amount, and only when the amount is
            // positive.
            if (SUM > 0)
            {
                #region EVENT

                LogEvent("Tool_Get_Way_EVENTRank",
                toolname,
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  ClickLQJLGetcoin
    public static void Tool_Get_Way_EventProgressReward(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  点击领取获得进度愿力币

                LogEvent("Tool_Get_Way_EventProgressReward",
                toolname,
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  //ClickReceiveGiftGetYuanLiBi
    public static void Tool_Get_Way_LevelGiftChest(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region  点击ClickReceiveGiftGetYuanLiBi  CScratchPanel
                LogEvent("Tool_Get_Way_LevelGiftChest",
                  toolname,
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  //CommonSilver
    public static void Tool_Get_Way_FeverChest(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region feverChest

                LogEvent("Tool_Get_Way_FeverChest",
                toolname,
               SUM
              );
                #endregion
            }
        }
    }



    //获得愿力币输  //DoPayment   DoPaymentSpecialSale
    public static void Tool_Get_Way_RMBSale(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region YRCHEST

                LogEvent("Tool_Get_Way_RMBSale",
                toolname,
               SUM
              );
                #endregion
            }
        }
    }


    //获得愿力币输GetFreedomRewardChest
    public static void Tool_Get_Way_FREECHEST(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region FREECHEST

                LogEvent("Tool_Get_Way_FREECHEST",
                 toolname,
               SUM
              );
                #endregion
            }
        }
    }

    //获得愿力币输  ClickOpenChestGetYuanli
    public static void Tool_Get_Way_YRCHEST(string toolname, int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region YRCHEST

                LogEvent("Tool_Get_Way_YRCHEST",
                 toolname,
               SUM
              );
                #endregion
            }
        }
    }




    //获得换装的ID    Buy1HairIDByCoin   Buy1HairIDByDaimond   DLG27022111 CHKShow281  ,
    //    ClickOkToRegChangeName      tweenOutPFinish          CheckBoxBuyHair
    //    ,SetBought   CAfterGame  CBtn7Ads
    //    CBtn77Ads  CGetHCh CChange7Suits  ComMp37
    //    ComMp572  CSetBhHDLG  DLGMngr22700037

    public static void HuanHua_Get_Way_Sale_Buy(int SUM, string GetWay)
    {
        if (NeedRecFlurry)
        {
            // Only the positive amount is logged; GetWay is not included.
            if (SUM > 0)
            {
                #region HuanHuaGetWay
                LogEvent("HuanHua_Get_Way_Sale_Buy",
               SUM//获取物品类型
              );
                #endregion
            }
        }
    }
    //获得换装的ID    BuySuit0
    public static void HuanHua_Get_Way_Weapon_Buy(int SUM, string GetWay)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region HuanHuaGetWay
                LogEvent("HuanHua_Get_Way_Weapon_Buy",
               SUM//获取物品类型
              );
                #endregion
            }
        }
    }
    //获得换装的ID   OpenChestObtainToken OpenChestObtainToken2
    public static void HuanHua_Get_Way_YR_Chest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region HuanHuaGetWay

                LogEvent("HuanHua_Get_Way_YR_Chest",
                SUM//获取物品类型
              );
                #endregion
            }
        }
    }

    //获得REBIRTHITEM   PayCoinForRebirth
    public static void RebirthItem_Get(int SUM)
    {
        if (NeedRecFlurry)
        {
            // Rebirth item gains and uses log the positive amount only.
            if (SUM > 0)
            {
                #region RebirthItem
                LogEvent("RebirthItem_Get",
                  SUM//获取物品类型
                  );
                #endregion
            }
        }
    }

    //使用REBIRTHITEM  RebirthFromDiaomond  ClickGoInLoveRebirth
    public static void RebirthItem_Use(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem2
                LogEvent("RebirthItem_Use",
                  SUM//获取物品类型
                  );
                #endregion
            }
        }
    }



    //获得REBIRTHITEM   ClickRewardOKButtonY ClickRewardOKButtonPropX ClickRewardOKButtonPropN
    public static void RebirthItem_Get_Way_FromMail(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem  ClickRewardOKButtonPropX
                LogEvent("RebirthItem_Get_Way_FromMail",
               SUM//获取物品类型
              );
                #endregion
            }
        }
    }

    //获得REBIRTHITEM   ClickGetGMPropN  //ClickGetGMPropX
    public static void RebirthItem_Get_Way_GMButton(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem
                LogEvent("RebirthItem_Get_Way_GMButton",
               SUM//获取物品类型
              );
                #endregion
            }
        }
    }

    //获得REBIRTHITEM   Buy1SalerebirtheCost
    public static void RebirthItem_Get_Way_BuySale(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem
                LogEvent("RebirthItem_Get_Way_BuySale",
               SUM//获取物品类型
              );
                #endregion
            }
        }
    }

    //使用REBIRTHITEM  RSMUseUpCloth
    public static void HuanHua_Use_Way_BrokenWeapon(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region HuanHua_Use_Way_BrokenWeapon
                LogEvent("HuanHua_Use_Way_BrokenWeapon",
                  SUM//获取物品类型
                  );
                #endregion
            }
        }
    }


    //使用道具ClickLastPropOKButton
    public static void Tool_Use_Way_Normal(string toolid)
    {
        if (NeedRecFlurry)
        {
            #region Tool_Use_Way_Normal
            // Logs the tool id with no amount check, since the only argument is the id.
            LogEvent("Tool_Use_Way_Normal",
           toolid
          );
            #endregion
        }
    }
    //使用道具ClickRefreshBtn
    public static void Tool_Use_Way_Event(string toolid)
    {
        if (NeedRecFlurry)
        {
            #region Tool_Use_Way_Normal
            LogEvent("Tool_Use_Way_Event",
           toolid
          );
            #endregion
        }
    }

    //使用REBIRTHITEM  ClickLastPropOKButton
    public static void RebirthItem_Use_Way_Rebirth(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                #region RebirthItem
                LogEvent("RebirthItem_Use_Way_Rebirth",
                  SUM//获取物品类型
                  );
                #endregion
            }
        }
    }

    #endregion

    #region 看广告打点
    public static void WatchAD_Rebirth_FromEvent(int EventID, bool _issuccess)
    {
        // The outer check repeats the one inside LogForGameLevelDetail; the level or event id and
        // the success flag fill its second and third columns.
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_Rebirth_FromEvent", EventID, _issuccess);
        }
    }

    public static void WatchAD_Rebirth_FromDarkMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_Rebirth_FromDarkMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_Rebirth_FromGoldCityMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_Rebirth_FromGoldCityMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_Rebirth_FromNormal(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // Records ClickButton_WatchAD_Rebirth_FromNormal with time 0 and the success flag, so
            // reading the row separates watched from failed ads.
            ClickButtonDoCallBackOnlySuccess("WatchAD_Rebirth_FromNormal", _issuccess);
        }
    }

    public static void WatchAD_FreeCoin(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_FreeCoin", _issuccess);
        }
    }

    public static void WatchAD_FreeChest(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_FreeChest", _issuccess);
        }
    }

    public static void WatchAD_GetDoubleLastFreeCoin(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetDoubleLastFreeCoin", _issuccess);
        }
    }

    public static void WatchAD_GetYRGift(bool _issuccess, int GetCount = 0)
    {
        if (NeedRecFlurry)
        {
            // GetCount is not logged; only the success flag is recorded.
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetYRGift", _issuccess);
        }
    }

    public static void WatchAD_GetTicks(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetEVENTTicks", _issuccess);
        }
    }

    public static void WatchAD_FreeTili(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_FreeTili", _issuccess);
        }
    }

    public static void WatchAD_FreePower(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_FreePower", _issuccess);
        }
    }

    public static void WatchAD_EventAdditionEquip(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_EventAdditionEquip", _issuccess);
        }
    }

    public static void WatchAD_SignInEveryDay(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_SignInEveryDay", _issuccess);
        }
    }

    public static void WatchAD_GetWeapon(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetWeapon", _issuccess);
        }
    }

    public static void WatchAD_GetWeaponDetail(int _weaponID)
    {
        if (NeedRecFlurry)
        {
            // Logs the weapon id alone, after the header.
            LogEvent("WatchAD_GetWeaponDetail", _weaponID);
        }
    }

    public static void WatchAD_DoubleReward_FromDarkMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_DoubleReward_FromDarkMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_DoubleReward_FromGoldCityMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_DoubleReward_FromGoldCityMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_DoubleReward_FromEvent(int EventID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_DoubleReward_FromEvent", EventID, _issuccess);
        }
    }

    public static void WatchAD_DoubleReward_FromNormal(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_DoubleReward_FromNormal", _issuccess);
        }
    }

    public static void WatchAD_addATK(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_addATK", _issuccess);
        }
    }

    public static void WatchAD_addBlood_FromDarkMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addBlood_FromDarkMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_addBlood_FromGoldCityMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addBlood_FromGoldCityMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_addNewSheid_FromDarkMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addNewSheid_FromDarkMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_addNewSheid_FromGoldCityMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addNewSheid_FromGoldCityMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_addATK_FromEvent(int EventID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addATK_FromEvent", EventID, _issuccess);
        }
    }

    public static void WatchAD_addATK_FromDarkMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addATK_FromDarkMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_addATK_FromGoldCityMode(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_addATK_FromGoldCityMode", LevelID, _issuccess);
        }
    }

    public static void WatchAD_addATK_FromNormal(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_addATK_FromNormal", _issuccess);
        }
    }

    public static void WatchAD_TryCloth(string name, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // The item name suffixes the key, giving one ClickButton_WatchAD_TryCloth_ event per
            // item.
            ClickButtonDoCallBackOnlySuccess("WatchAD_TryCloth_" + name, _issuccess);
        }
    }

    public static void WatchAD_GetHuanHUAFromShop(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetHuanHUAShop", _issuccess);
        }
    }

    public static void WatchAD_GetHuanHUAFromWeaponUI(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetHuanHUAWeaponUI", _issuccess);
        }
    }

    public static void WatchAD_GetWushiDao(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetWushiDao", _issuccess);
        }
    }

    public static void WatchAD_GetPiKa(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetPiKa", _issuccess);
        }
    }

    public static void WatchAD_GetDailyDiamondFromShop(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_DailyDiamondShop", _issuccess);
        }
    }

    public static void WatchAD_GetDailyDiamondFromEventRebirth(int EventID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_GetDailyDiamondFromEventRebirth", EventID, _issuccess);
        }
    }

    public static void WatchAD_GetDailyDiamondFromDarkRebirth(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_GetDailyDiamondFromDarkRebirth", LevelID, _issuccess);
        }
    }

    public static void WatchAD_GetDailyDiamondFromGoldCityRebirth(int LevelID, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_GetDailyDiamondFromGoldCityRebirth", LevelID, _issuccess);
        }
    }

    public static void WatchAD_GetDailyDiamondFromNormalRebirth(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetDailyDiamondFromNormalRebirth", _issuccess);
        }
    }

    public static void WatchAD_GetDailyDiamondFromEventTicks(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetDailyDiamondFromEventTicks", _issuccess);
        }
    }

    public static void WatchAD_GetSkin(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetSkin", _issuccess);
        }
    }

    public static void WatchAD_GetLvGift(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetLvGift", _issuccess);
        }
    }

    public static void WatchAD_GetSkinDetail(string SkinName, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // Logs the skin name and the raw success bool.
            LogEvent("WatchAD_GetSkinDetail", SkinName, _issuccess);
        }
    }

    public static void WatchAD_GetDarkModeReward(string LevelIndex, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // The level index arrives as a string and is logged as given.
            LogEvent("WatchAD_GetDarkModeReward", LevelIndex, _issuccess);
        }
    }

    public static void WatchAD_GetGoldCityModeReward(string LevelIndex, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogEvent("WatchAD_GetGoldCityModeReward", LevelIndex, _issuccess);
        }
    }

    public static void WatchAD_UnlockDarkModeLevel(int level, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // The level number is passed as the ID column of LogForGameLevelDetail.
            LogForGameLevelDetail("WatchAD_UnlockDarkModeLevel", level, _issuccess);
        }
    }

    public static void WatchAD_UnlockGoldCityModeLevel(int level, bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            LogForGameLevelDetail("WatchAD_UnlockGoldCityModeLevel", level, _issuccess);
        }
    }

    public static void WatchAD_GetHuShiJinYao(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_GetHuShiJinYao", _issuccess);
        }
    }

    public static void WatchAD_GetDarkCiShu(bool _issuccess)
    {
    }

    /// <summary>
    /// Test price settings from the factory, appended to purchase events together with the fever
    /// config fields.
    /// </summary>
    static string TestSuitPrice
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().testSuitSalePrice; }
    }

    static string testWeaponSalePrice
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().testWeaponSalePrice; }
    }

    public static void Total_WatchjiliAD()
    {
        if (NeedRecFlurry)
        {
            // Logs login days, level, max travel, battle count and home-stay count; the
            // interstitial variant below has the same columns.
            LogEvent("Total_WatchjiliAD",
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_STAYHOME));
        }
    }

    public static void Total_WatchInstlAD()
    {
        if (NeedRecFlurry)
        {
            LogEvent("Total_WatchInstlAD",
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_STAYHOME));
        }
    }
    #endregion

    #region 充值打点
    public static void RecordOnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
    }

    public static void RecordOnChargeSuccess(string orderId)
    {
    }

    public static void First_UseMoney(string USERMBCount, string IOSCode, string _LocalMoneyUse, string _billingID)
    {
        if (NeedRecFlurry)
        {
            // Logs an event named after the K_F_COST key the first time only, then stores that key
            // so later purchases skip it.
            if (!SunnyPlayerPrefs.HasKey(GMKeys.K_F_COST))
            {
                LogEvent(GMKeys.K_F_COST,
                    USERMBCount,
                    _LocalMoneyUse,
                    IOSCode,
                    _billingID,
                    m_GameStatistics.GetLogInTotalDays(),//登录次数
                    m_roleDate.level,//玩家等级
                    m_GameStatistics.GetMaxTravel(""),
                    GetTotlGameTimes,
                    GetSumTime(GMKeys.K_STAYHOME),
                    isLateFever, FeverMode, TestSuitPrice, testWeaponSalePrice, feverlevel);
                SunnyPlayerPrefs.SetBool(GMKeys.K_F_COST, true, true);
            }
        }
    }

    public static void OnePurchseID_Total_UseMoney(string USERMBCount, string IOSCode, string _LocalMoneyUse, string _billingID)
    {
        if (NeedRecFlurry)
        {
            // Logs every purchase; the billing id leads here, where it comes last in
            // First_UseMoney.
            LogEvent("OnePurchseID_Total_UseMoney_ALL",
                _billingID,
                USERMBCount,
                _LocalMoneyUse,
                IOSCode,
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_STAYHOME),
                isLateFever, FeverMode, TestSuitPrice, testWeaponSalePrice, feverlevel);
        }
    }

    public static void RMBUSE_CoinBuyIcon(string USERMBCount, string IOSCode, string _LocalMoneyUse)
    {
        if (NeedRecFlurry)
        {
            LogEvent("RMBUSE_CoinBuyIcon", USERMBCount, IOSCode, _LocalMoneyUse);
        }
    }

    public static void RMBUSE_CoinBuyWeapon(string USERMBCount, string IOSCode, string _LocalMoneyUse)
    {
        if (NeedRecFlurry)
        {
            LogEvent("RMBUSE_CoinBuyWeapon", USERMBCount, IOSCode, _LocalMoneyUse);
        }
    }

    public static void RMBUSE_CoinEnhanceWeapon(string USERMBCount, string IOSCode, string _LocalMoneyUse)
    {
        if (NeedRecFlurry)
        {
            // Only the amount string is logged; IOSCode and the local amount are not in the row.
            LogEvent("RMBUSE_CoinEnhanceWeapon", USERMBCount);
        }
    }

    public static void RMBUSE_CoinRebirth(string USERMBCount, string IOSCode, string _LocalMoneyUse)
    {
        if (NeedRecFlurry)
        {
            // Logs only the amount string, as the enhance variant does.
            LogEvent("RMBUSE_CoinRebirth", USERMBCount);
        }
    }

    public static void RMBBuySalePlaceDetail(string _billingID, int _place, int showtime, int clicktimes, int issuccess)
    {
        if (NeedRecFlurry)
        {
            // Logs the sale id, its place and the three counters, followed by the config and
            // test-price fields.
            LogEvent("RMBBuySalePlaceDetail",
                _billingID, _place, showtime, clicktimes, issuccess,
                isLateFever, FeverMode, TestSuitPrice, testWeaponSalePrice, feverlevel);
        }
    }
    #endregion

    #region 新手引导打点
    public static void Guide_FirstLevelCompleteOrNot(int iscompelete)
    {
        if (NeedRecFlurry)
        {
            // Logs the completion value as given.
            LogEvent("Guide_FirstLevelCompleteOrNot", iscompelete);
        }
    }

    public static void Guide_CompleteLvGift(int iscompelete)
    {
        if (NeedRecFlurry)
        {
            LogEvent("Guide_CompleteLvGift", iscompelete);
        }
    }

    public static void Guide_CompleteHomeTips(int iscompelete)
    {
        if (NeedRecFlurry)
        {
            LogEvent("Guide_CompleteHomeTips", iscompelete);
        }
    }

    public static void Guide_VelveRenZouBiLevel(int iscompelete)
    {
        // No NeedRecFlurry check, so this and Guide_AOELevel log every call.
        LogEvent("Guide_VelveRenZouBiLevel", iscompelete);
    }

    public static void Guide_AOELevel(int iscompelete)
    {
        LogEvent("Guide_AOELevel", iscompelete);
    }

    public static void Guide_SeeHomeUI()
    {
        if (NeedRecFlurry)
        {
            // Logs once, then SetFirstSeeHome stores the key that blocks later calls.
            if (!SunnyPlayerPrefs.HasKey(FirstSeeHome))
            {
                LogEvent("Guide_SeeHomeUI", 1);
                SetFirstSeeHome();
            }
        }
    }

    public static void Guide_TapToPlay()
    {
        if (NeedRecFlurry)
        {
            // Logs while the K_F_TPLAY counter is still 0 and writes nothing, so it keeps firing
            // until Home_Tap_to_Play_Times has incremented that counter.
            if (GetSumTime(GMKeys.K_F_TPLAY) == 0)
            {
                LogEvent("Guide_TapToPlay", 1);
            }
        }
    }

    public static void Guide_Log(string _stepName, int status, long diffTicks, object msg = null)
    {
    }

    public static void LevelMode_startDetail(int LevelIndex)
    {
        if (NeedRecFlurry)
        {
            // The level index is appended to the key and success is fixed to true, so the row
            // counts starts per level.
            ClickButtonDoCallBackOnlySuccess("LevelMode_startDetail" + LevelIndex.ToString(), true);
        }
    }

    public static void YuRenShop_FirstEnter()
    {
        if (NeedRecFlurry)
        {
            // Logs once and stores FIRST_ENTRY_YUREN right after.
            if (!SunnyPlayerPrefs.HasKey(FIRST_ENTRY_YUREN))
            {
                LogEvent("YuRenShop_FirstEnter");
                SunnyPlayerPrefs.SetBool(FIRST_ENTRY_YUREN, true, true);
            }
        }
    }

    public static void Guide_Comeplete_FirstLevel_TapToplayGuide()
    {
        if (NeedRecFlurry)
        {
            // Logs progress fields at the moment the first-level tap guide ends.
            LogEvent("Guide_Comeplete_FirstLevel_TapToplayGuide",
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Guide_Comeplete_SecondTime_TapToStartGameByMode(string curplaymode)
    {
        if (NeedRecFlurry)
        {
            // The mode string passed in leads the row, ahead of the same progress fields.
            LogEvent("Guide_Comeplete_SecondTime_TapToStartGameByMode",
                curplaymode,
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Guide_Comeplete_SecondTime_TapToPlay()
    {
        if (NeedRecFlurry)
        {
            LogEvent("Guide_Comeplete_SecondTime_TapToPlay",
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Guide_FeverLevel_Step(int step, string Contral)
    {
        if (NeedRecFlurry)
        {
            // Step and control name lead the row, followed by current blood and the usual progress
            // fields.
            LogEvent("Guide_FeverLevel_Step",
                step,
                Contral,
                m_mgrInGameData.getBlood(),
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Guide_UpgradeWeaponNextDO_Step(string stepname)
    {
        // Runs once: only while the stored next-step flag is unset, guide 10202 (the id
        // IsCompleteUpgradeWeaponGuide checks) has occurred and guide 25 has not.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetUpGradeWeaponFlurryNextStep()
            && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202)
            && !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(25))
        {
            if (NeedRecFlurry)
            {
                LogEvent("Guide_UpgradeWeaponNextDO_Step",
                    stepname,
                    m_roleDate.level,//玩家等级
                    FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                    m_GameStatistics.GetMaxTravel(""),
                    GetTotlGameTimes,
                    GetSumTime(GMKeys.K_F_CTPLAYN),
                    GetSumTime(GMKeys.K_F_EVT_DETAILS));
            }
            // The flag is set even when NeedRecFlurry blocks the log, so the one-time slot is used
            // up either way.
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetUpGradeWeaponFlurryNextStep(true);
        }
    }

    public static void Guide_UpgradeWeaponStartGame(string StartName)
    {
        // Same once-only pattern keyed on guide 27 and a separate stored flag, which is likewise
        // set whether or not the log ran.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetUpGradeWeaponStartGameUpDataFlurry()
            && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202)
            && !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(27))
        {
            if (NeedRecFlurry)
            {
                LogEvent("Guide_UpgradeWeaponStartGame",
                    StartName,
                    m_roleDate.level,//玩家等级
                    FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                    m_GameStatistics.GetMaxTravel(""),
                    GetTotlGameTimes,
                    GetSumTime(GMKeys.K_F_CTPLAYN),
                    GetSumTime(GMKeys.K_F_EVT_DETAILS));
            }
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetUpGradeWeaponStartGameUpDataFlurry(true);
        }
    }

    public static void LOVE_GETTIMES(int _CLICKLOVETIMES)
    {
        if (NeedRecFlurry)
        {
            // Logs the count passed in; the two methods below do the same under their own names.
            LogEvent("LOVE_GETTIMES", _CLICKLOVETIMES);
        }
    }

    public static void WuShiDao_GETTIMES(int _CLICKLOVETIMES)
    {
        if (NeedRecFlurry)
        {
            LogEvent("WuShiDao_GETTIMES", _CLICKLOVETIMES);
        }
    }

    public static void PiKa_GETTIMES(int _CLICKLOVETIMES)
    {
        if (NeedRecFlurry)
        {
            LogEvent("PiKa_GETTIMES", _CLICKLOVETIMES);
        }
    }
    #endregion

    #region 护士活动打点
    public static void HuShiChest_Get_Way_KillMonster(int SUM)
    {
        if (NeedRecFlurry)
        {
            // HuShiChest gains and uses log only positive amounts.
            if (SUM > 0)
            {
                LogEvent("HuShiChest_Get_Way_KillMonster", SUM);
            }
        }
    }

    public static void HuShiChest_Get_Way_OpenFeverChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                LogEvent("HuShiChest_Get_Way_OpenFeverChest", SUM);
            }
        }
    }

    public static void HuShiChest_Get_Way_OpenLvGiftChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                LogEvent("HuShiChest_Get_Way_OpenLvGiftChest", SUM);
            }
        }
    }

    public static void HuShiChest_Get_Way_OpenFreeChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                LogEvent("HuShiChest_Get_Way_OpenFreeChest", SUM);
            }
        }
    }

    public static void HuShiChest_Get_Way_OpenJorkerChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                LogEvent("HuShiChest_Get_Way_OpenJorkerChest", SUM);
            }
        }
    }

    public static void HuShiChest_Get_Way_BuyHuShiSale(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                LogEvent("HuShiChest_Get_Way_BuyHuShiSale", SUM);
            }
        }
    }

    public static void HuShiEvent_OpenHuShiChest(int OwnChestCount)
    {
        if (NeedRecFlurry)
        {
            // Logs the chest count passed in.
            LogEvent("HuShiEvent_OpenHuShiChest", OwnChestCount);
        }
    }

    public static void HuShiEvent_OpenFreeHuShiChest(int OwnChestCount)
    {
        if (NeedRecFlurry)
        {
            LogEvent("HuShiEvent_OpenFreeHuShiChest", OwnChestCount);
        }
    }

    public static void HuShiEvent_ClickDuiHuanBth(string DuiHuanRewardID)
    {
        if (NeedRecFlurry)
        {
            // The reward id is appended to the event name, so each reward has its own event and
            // the row has no extra fields.
            LogEvent("HuShiEvent_ClickDuiHuanBth" + DuiHuanRewardID);
        }
    }

    public static void HuShiEvent_SuccessDuiHuanReward(string DuiHuanRewardID)
    {
        if (NeedRecFlurry)
        {
            LogEvent("HuShiEvent_SuccessDuiHuanReward" + DuiHuanRewardID);
        }
    }

    public static void HuShiEvent_FirstShowHushiBtn()
    {
        if (NeedRecFlurry)
        {
            // Logged under HuShiEvent_FirstShowHushiPage once, after which FIRST_SHOW_HUSHI is
            // stored.
            if (!SunnyPlayerPrefs.HasKey(FIRST_SHOW_HUSHI))
            {
                LogEvent("HuShiEvent_FirstShowHushiPage");
                SunnyPlayerPrefs.SetBool(FIRST_SHOW_HUSHI, true, true);
            }
        }
    }

    public static void HuShiEvent_FirstEntryHushiPage()
    {
        if (NeedRecFlurry)
        {
            // Logs once, then stores FIRST_ENTRY_HUSHI.
            if (!SunnyPlayerPrefs.HasKey(FIRST_ENTRY_HUSHI))
            {
                LogEvent("HuShiEvent_FirstEntryHushiPage");
                SunnyPlayerPrefs.SetBool(FIRST_ENTRY_HUSHI, true, true);
            }
        }
    }

    public static void HuShiEvent_EntryHushiPage()
    {
        if (NeedRecFlurry)
        {
            // Logs every entry, with no once-only key.
            LogEvent("HuShiEvent_EntryHushiPage");
        }
    }

    public static void HuShiChest_Use_Way_OpenChest(int SUM)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                // Logs the positive number of chests opened.
                LogEvent("HuShiChest_Use_Way_OpenChest", SUM);
            }
        }
    }

    public static void HuShiPill_Get_Way_Detail(string PillId, int SUM, string BuyWay)
    {
        if (NeedRecFlurry)
        {
            // Maps the pill id to a colour label for the row; an unknown id leaves the label
            // empty.
            if (SUM > 0)
            {
                string pillName = "";
                switch (PillId)
                {
                    case "nurse1":
                        pillName = "blue";
                        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanYaoCount());
                        break;
                    case "nurse2":
                        pillName = "pink";
                        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseHongYaoCount());
                        break;
                    case "nurse3":
                        pillName = "gold";
                        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount());
                        break;
                    case "nurse4":
                        pillName = "double";
                        FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount());
                        break;
                }
                LogEvent("HuShiPill_Get_Way_Detail", pillName, SUM);
            }
        }
    }

    public static void HuShiPill_Use_Way_Detail(string PillId, int SUM, string BuyWay)
    {
        if (NeedRecFlurry)
        {
            if (SUM > 0)
            {
                int ownCount = 0;
                string pillName = "";
                // Maps nurse1 to nurse4 to a label and the converted owned count; an unknown id
                // logs an empty label and a count of 0.
                switch (PillId)
                {
                    case "nurse1":
                        pillName = "blue";
                        ownCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanYaoCount());
                        break;
                    case "nurse2":
                        pillName = "pink";
                        ownCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseHongYaoCount());
                        break;
                    case "nurse3":
                        pillName = "gold";
                        ownCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount());
                        break;
                    case "nurse4":
                        pillName = "double";
                        ownCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount());
                        break;
                }
                LogEvent("HuShiPill_Use_Way_Detail", pillName, SUM, ownCount);
            }
        }
    }
    #endregion

    /// <summary>
    /// Third argument true matches the other once-only writes in this class.
    /// </summary>
    private static void SetFirstSeeHome()
    {
        SunnyPlayerPrefs.SetBool(FirstSeeHome, true, true);
    }

    /// <summary>
    /// Guide flags appended to many rows as 1 or 0: guide 8 here, then 10201, 10202 and 10200
    /// below.
    /// </summary>
    private static int IsCompleteFeverGuide()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory()
                .GetNewbieGuideService().IsGuideOccured(8))
        {
            return 0;
        }
        return 1;
    }

    private static int IsCompleteBuyWeaponGuide()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory()
                .GetNewbieGuideService().IsGuideOccured(10201))
        {
            return 0;
        }
        return 1;
    }

    private static int IsCompleteUpgradeWeaponGuide()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory()
                .GetNewbieGuideService().IsGuideOccured(10202))
        {
            return 0;
        }
        return 1;
    }

    private static int IsCompleteFreeCoin()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory()
                .GetNewbieGuideService().IsGuideOccured(10200))
        {
            return 0;
        }
        return 1;
    }

    #region 促销打点
    public static void Func_Home_FirstShowsale()
    {
        if (NeedRecFlurry)
        {
            // Logs progress fields and guide flags when a sale is shown on the home page.
            LogEvent("Func_Home_FirstShowsale",
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Func_Home_SaleFirstBuy(string SaleID)
    {
        if (NeedRecFlurry)
        {
            // The sale id leads the row, ahead of the same progress fields and guide flags.
            LogEvent("Func_Home_SaleFirstBuy",
                SaleID,
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Func_Home_SaleBuy(string SaleID)
    {
        if (NeedRecFlurry)
        {
            LogEvent("Func_Home_SaleBuy",
                SaleID,
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS),
                IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Sale_Buy_Local(string SaleID, int Local)
    {
        if (NeedRecFlurry)
        {
            // Sale id and place lead the row; no guide or config flags are attached.
            LogEvent("Sale_Buy_Local",
                SaleID,
                Local,
                m_roleDate.level,//玩家等级
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetTotlGameTimes,
                GetSumTime(GMKeys.K_F_CTPLAYN),
                GetSumTime(GMKeys.K_F_EVT_DETAILS));
        }
    }
    #endregion

    #region 每日任务打点
    public static void Get_DailyWeapon_Success_Detail(int WeaponId)
    {
        if (NeedRecFlurry)
        {
            // Logs the weapon id with progress fields and the count of completed daily missions.
            LogEvent("Get_DailyWeapon_Success_Detail",
                WeaponId,
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""),
                GetSumTime(GMKeys.K_F_CTPLAYN),
                m_mgrUserInfo.GetUserCompleteDailyMissionCount());
        }
    }

    public static void DailyMission_Complete_Detail(string MissionType, int MissionCost)
    {
        if (NeedRecFlurry)
        {
            // Logs the mission type and its cost.
            LogEvent("DailyMission_Complete_Detail", MissionType, MissionCost);
        }
    }

    /// <summary>
    /// The first read of a missing key stores false and returns true; later reads return that
    /// stored false, so the caller gets true once.
    /// </summary>
    private static bool IsFirstTimeEnterDailyTaskPage()
    {
        if (!SunnyPlayerPrefs.HasKey(FIRST_ENTER_DAILYTASK))
        {
            SunnyPlayerPrefs.SetBool(FIRST_ENTER_DAILYTASK, false, true);
            return true;
        }
        return SunnyPlayerPrefs.GetBool(FIRST_ENTER_DAILYTASK);
    }

    private static bool IsFirstTimeCompleteDailyTask()
    {
        if (!SunnyPlayerPrefs.HasKey(FIRST_COMPLETE_DAILYTASK))
        {
            SunnyPlayerPrefs.SetBool(FIRST_COMPLETE_DAILYTASK, false, true);
            return true;
        }
        return SunnyPlayerPrefs.GetBool(FIRST_COMPLETE_DAILYTASK);
    }

    private static bool IsFirstTimeUnlockDailyTask()
    {
        if (!SunnyPlayerPrefs.HasKey(FIRST_UNLOCK_DAILYTASK))
        {
            SunnyPlayerPrefs.SetBool(FIRST_UNLOCK_DAILYTASK, false, true);
            return true;
        }
        return SunnyPlayerPrefs.GetBool(FIRST_UNLOCK_DAILYTASK);
    }

    public static void Guide_FirstTimeUnlockDailyTask()
    {
        // Because of short-circuit evaluation, the first-time helper runs only when NeedRecFlurry
        // is true, so the flag is not consumed while the guard is off.
        if (NeedRecFlurry && IsFirstTimeUnlockDailyTask())
        {
            LogEvent("Guide_FirstTimeUnlockDailyTask",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }

    public static void Guide_FirstTimeCompleteDailyTask(int TaskLevel, int TaskShuXing)
    {
        // Same short-circuit as above: the one-time flag is consumed only when logging is enabled.
        if (NeedRecFlurry && IsFirstTimeCompleteDailyTask())
        {
            LogEvent("Guide_FirstTimeCompleteDailyTask",
                TaskLevel,
                TaskShuXing,
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }

    public static void Guide_FirstTimeEnterDailyTaskPage(bool IsUnlock)
    {
        // IsUnlock leads the row; the flag is consumed only when NeedRecFlurry passes.
        if (NeedRecFlurry && IsFirstTimeEnterDailyTaskPage())
        {
            LogEvent("Guide_FirstTimeEnterDailyTaskPage",
                IsUnlock,
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }
    #endregion

    #region 黄金城打点
    public static void Func_Home_Click_Btn_TapToPlay_GoldCity()
    {
        // Unconditionally adds 1 to the gold city play counter; nothing is logged here.
        Sum(GMKeys.K_F_CTPLAYG, 1);
    }

    public static void Guide_FirstTimeUnlockGoldCity()
    {
        // Short-circuit order means IsFirstTimeUnlockGoldCity is consumed only when the guard
        // passes.
        if (NeedRecFlurry && IsFirstTimeUnlockGoldCity())
        {
            LogEvent("Guide_FirstTimeUnlockGoldCity",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }

    public static void GoldCityLevelMode_startDetail(int LevelIndex)
    {
        if (NeedRecFlurry)
        {
            // Same per-level start pattern as LevelMode_startDetail, for gold city levels.
            ClickButtonDoCallBackOnlySuccess("GoldCityLevelMode_startDetail" + LevelIndex.ToString(), true);
        }
    }

    /// <summary>
    /// Consumed by Guide_FirstTimeEnterGodlCityPage, which calls it without the NeedRecFlurry
    /// check.
    /// </summary>
    private static bool IsFirstTimeEnterGodlCityPage()
    {
        if (!SunnyPlayerPrefs.HasKey(FIRST_ENTER_GOLDCITY))
        {
            SunnyPlayerPrefs.SetBool(FIRST_ENTER_GOLDCITY, false, true);
            return true;
        }
        return SunnyPlayerPrefs.GetBool(FIRST_ENTER_GOLDCITY);
    }

    private static bool IsFirstTimeStarGoldCityLevel()
    {
        if (!SunnyPlayerPrefs.HasKey(FIRST_STAR_GOLDCITYLEVEL))
        {
            SunnyPlayerPrefs.SetBool(FIRST_STAR_GOLDCITYLEVEL, false, true);
            return true;
        }
        return SunnyPlayerPrefs.GetBool(FIRST_STAR_GOLDCITYLEVEL);
    }

    private static bool IsFirstTimeUnlockGoldCity()
    {
        if (!SunnyPlayerPrefs.HasKey(FIRST_UNLOCK_GOLDCITY))
        {
            SunnyPlayerPrefs.SetBool(FIRST_UNLOCK_GOLDCITY, false, true);
            return true;
        }
        return SunnyPlayerPrefs.GetBool(FIRST_UNLOCK_GOLDCITY);
    }
    #endregion

    #region 盲盒打点
    /// <summary>
    /// Returns 0 when the key is missing; EnterSuperBox relies on that for the first entry.
    /// </summary>
    private static int EnterSuperBoxPageTimes
    {
        get
        {
            if (!SunnyPlayerPrefs.HasKey(ENTER_BOXPAGE_TIMES))
            {
                return 0;
            }
            return SunnyPlayerPrefs.GetInt(ENTER_BOXPAGE_TIMES);
        }
    }

    /// <summary>
    /// False when the key is missing, so Guide_UnlockSuperBox logs until it stores true.
    /// </summary>
    private static bool IsRecordUnlockSuperBox
    {
        get
        {
            if (!SunnyPlayerPrefs.HasKey(RECORD_UNLOCK_SUPERBOX))
            {
                return false;
            }
            return SunnyPlayerPrefs.GetBool(RECORD_UNLOCK_SUPERBOX);
        }
    }

    /// <summary>
    /// Per-type push counter under USER_TOTAL_PUSH + the type's name; 0 when missing.
    /// </summary>
    private static int GetUserTotalPushTimes(OpenBoxType type)
    {
        string key = USER_TOTAL_PUSH + type.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// Per-level open counter under USER_TOTAL_OPENBOX + the level's name; 0 when missing.
    /// </summary>
    public static int GetUserTotalOpenBoxCount(BlindBoxLevel level)
    {
        string key = USER_TOTAL_OPENBOX + level.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(key);
    }

    public static int GetUserTotalOpenBoxCount(string boxName)
    {
        BlindBoxLevel level;
        // BlindBox1 maps to S, BlindBox2 to A, and both BlindBox3 and BlindBox4 to B; any other
        // name counts as C.
        switch (boxName)
        {
            case "BlindBox1":
                level = BlindBoxLevel.S;
                break;
            case "BlindBox2":
                level = BlindBoxLevel.A;
                break;
            case "BlindBox3":
                level = BlindBoxLevel.B;
                break;
            case "BlindBox4":
                level = BlindBoxLevel.B;
                break;
            default:
                level = BlindBoxLevel.C;
                break;
        }
        return GetUserTotalOpenBoxCount(level);
    }

    public static void EnterSuperBox()
    {
        if (NeedRecFlurry)
        {
            // Checked before the increment, so a stored 0 triggers the first-time event, then 1 is
            // stored and logged.
            if (EnterSuperBoxPageTimes < 1)
            {
                FirstTime_EnterSuperBox();
            }
            // The counter is re-read after the write, so the row shows the new total.
            SunnyPlayerPrefs.SetInt(ENTER_BOXPAGE_TIMES, EnterSuperBoxPageTimes + 1, true);
            LogEvent("EnterSuperBox",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                EnterSuperBoxPageTimes);
        }
    }

    private static void FirstTime_EnterSuperBox()
    {
        if (NeedRecFlurry)
        {
            // Logs level, login days, weapon value and max travel on the first super box entry.
            LogEvent("Guide_FirstTime_EnterSuperBox",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }

    public static void Guide_UnlockSuperBox()
    {
        if (NeedRecFlurry && !IsRecordUnlockSuperBox)
        {
            LogEvent("Guide_UnlockSuperBox",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
            // Set after the log so the unlock event is recorded once.
            SunnyPlayerPrefs.SetBool(RECORD_UNLOCK_SUPERBOX, true, true);
        }
    }

    public static void SuperBox_PushBox(OpenBoxType type, int Xbox, int Abox, int Bbox, int Cbox)
    {
        if (NeedRecFlurry)
        {
            // Increments the per-type push counter before logging, so the last column is the new
            // total.
            SunnyPlayerPrefs.SetInt(USER_TOTAL_PUSH + type.ToString(), GetUserTotalPushTimes(type) + 1, true);
            // Big pushes are labelled push_15 and any other type push_3; the label is both a
            // column here and the GetWay of the follow-up events.
            string pushWay = "push_3";
            if (type == OpenBoxType.Big)
            {
                pushWay = "push_15";
            }
            LogEvent("SuperBox_PushBox",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                pushWay,
                Xbox,
                Abox,
                Bbox,
                Cbox,
                GetUserTotalPushTimes(type));
            // One follow-up event per box level; SuperBox_GetWay skips any level whose count is 0
            // or less.
            SuperBox_GetWay(pushWay, BlindBoxLevel.S, Xbox);
            SuperBox_GetWay(pushWay, BlindBoxLevel.A, Abox);
            SuperBox_GetWay(pushWay, BlindBoxLevel.B, Bbox);
            SuperBox_GetWay(pushWay, BlindBoxLevel.C, Cbox);
        }
    }

    public static void SuperBoxUseCount(int count)
    {
        if (NeedRecFlurry)
        {
            // Logs the count passed in.
            LogEvent("SuperBoxUseCount", count);
        }
    }

    public static void SuperBox_GetWay(string GetWay, string boxName, int Sum)
    {
        // BlindBox1 to BlindBox4 map in order to S, A, B and C; any other name logs nothing.
        switch (boxName)
        {
            case "BlindBox1":
                SuperBox_GetWay(GetWay, BlindBoxLevel.S, Sum);
                break;
            case "BlindBox2":
                SuperBox_GetWay(GetWay, BlindBoxLevel.A, Sum);
                break;
            case "BlindBox3":
                SuperBox_GetWay(GetWay, BlindBoxLevel.B, Sum);
                break;
            case "BlindBox4":
                SuperBox_GetWay(GetWay, BlindBoxLevel.C, Sum);
                break;
        }
    }

    public static void SuperBox_GetWay(string GetWay, BlindBoxLevel level, int Sum)
    {
        if (NeedRecFlurry && Sum > 0)
        {
            // Event name is built from the level, for example SuperBox_S_GetWay, and only positive
            // counts are logged.
            LogEvent("SuperBox_" + level.ToString() + "_GetWay", GetWay, Sum);
        }
    }

    public static void SuperBox_OpenBox(BlindBoxLevel level, int OpenCount)
    {
        // No NeedRecFlurry check: the per-level open total always grows by OpenCount and the event
        // is always logged. Stored 3 plus 2 opens stores and logs 5.
        SunnyPlayerPrefs.SetInt(USER_TOTAL_OPENBOX + level.ToString(), GetUserTotalOpenBoxCount(level) + OpenCount, true);
        LogEvent("SuperBox_OpenBox_" + level.ToString(),
            m_roleDate.level,//玩家等级
            m_GameStatistics.GetLogInTotalDays(),//登录次数
            OpenCount,
            GetUserTotalOpenBoxCount(level));
    }

    public static void SuperCoin_GetWay_SuperBox(int SUM, string Way)
    {
        if (NeedRecFlurry)
        {
            // Way is appended to the event name with an underscore, so each source has its own
            // event.
            LogEvent("SuperCoin_GetWay_SuperBox_" + Way, SUM);
        }
    }

    public static void SuperCoin_UseWay_SuperBox(int SUM, string Way = "")
    {
        if (NeedRecFlurry)
        {
            // Way defaults to an empty string, which leaves a trailing underscore in the event
            // name.
            LogEvent("SuperCoin_UseWay_SuperBox_" + Way, SUM);
        }
    }

    public static void Diamonds_UseWay_RefreshBoxDuiHuanList(int SUM)
    {
        if (NeedRecFlurry)
        {
            // Logs the diamonds spent refreshing the exchange list.
            LogEvent("Diamonds_UseWay_RefreshBoxDuiHuanList", SUM);
        }
    }

    public static void GoldFish_GetWay_SuperBox(int SUM, string Way)
    {
        if (NeedRecFlurry)
        {
            LogEvent("GoldFish_GetWay_SuperBox_" + Way, SUM);
        }
    }

    public static void GoldFish_UseWay_DuiHuan(int SUM, string reward, int count)
    {
        if (NeedRecFlurry)
        {
            // Logs the cost, the reward name and its count.
            LogEvent("GoldFish_UseWay_DuiHuan", SUM, reward, count);
        }
    }

    public static void RebirthTool_GetWay_SuperBox(int SUM, string Way)
    {
        // The super box gain methods below log only positive amounts, with Way appended to the
        // event name.
        if (NeedRecFlurry && SUM > 0)
        {
            LogEvent("RebirthTool_GetWay_SuperBox_" + Way, SUM);
        }
    }

    public static void YRcoin_GetWay_SuperBox(int SUM, string Way)
    {
        if (NeedRecFlurry && SUM > 0)
        {
            LogEvent("YRcoin_GetWay_SuperBox_" + Way, SUM);
        }
    }

    public static void GoldTick_GetWay_SuperBox(int SUM, string Way)
    {
        if (NeedRecFlurry && SUM > 0)
        {
            LogEvent("GoldTick_GetWay_SuperBox_" + Way, SUM);
        }
    }

    public static void Tool_GetWay_SuperBox(string toolname, int SUM, string Way)
    {
        if (NeedRecFlurry && SUM > 0)
        {
            LogEvent("Tool_GetWay_SuperBox_" + Way, toolname, SUM);
        }
    }

    public static void Coin_GetWay_SuperBox(int SUM, string Way)
    {
        if (NeedRecFlurry && SUM > 0)
        {
            LogEvent("Coin_GetWay_SuperBox_" + Way, SUM);
        }
    }

    public static void Diamond_GetWat_SuperBox(int SUM, string Way)
    {
        if (NeedRecFlurry && SUM > 0)
        {
            // Logged under Diamond_GetWat_SuperBox_ plus Way.
            LogEvent("Diamond_GetWat_SuperBox_" + Way, SUM);
        }
    }
    #endregion

    /// <summary>
    /// 检查安装包签名，不符合渠道签名时上报并退出
    /// </summary>
    public static void BaoQianMing()
    {
        // Any exception inside the check still leads to the same report event in the catch block.
        try
        {
            // An empty value skips the comparison entirely and goes straight to the report event.
            if (!string.IsNullOrEmpty(ShiBuShiWoDe.BaoQianMing))
            {
                // This value returns at once, before the report event, so nothing is logged for
                // it.
                if (ShiBuShiWoDe.BaoQianMing == "681203063")
                {
                    return;
                }
                // needCheck stays true only for the channels listed below; for any other channel
                // no comparison is made.
                bool needCheck = true;
                string rightHash = "1514717037";
                // Each listed channel is compared against its own expected string; TapTap_Global
                // and Mooncake_Android_Global share one value.
                switch (AppConstant.SunnyChannel)
                {
                    case SunnyChannel.TapTap:
                        rightHash = "1514717037";
                        break;
                    case SunnyChannel.Google:
                        rightHash = "-570827454";
                        break;
                    case SunnyChannel.TapTap_Global:
                    case SunnyChannel.Mooncake_Android_Global:
                        rightHash = "1798664704";
                        break;
                    case SunnyChannel.Mooncake_Android_Qoo:
                        rightHash = "-563956592";
                        break;
                    default:
                        needCheck = false;
                        break;
                }
                // On a mismatch the value is reported through ChatMe and Application.Quit is
                // called; the report event below is still reached, since Quit does not return
                // early from this method.
                if (needCheck && ShiBuShiWoDe.BaoQianMing != rightHash)
                {
                    ChatMe("PoJieBao==hash==" + ShiBuShiWoDe.BaoQianMing);
                    Application.Quit();
                }
            }
            LogEvent(AndroidAPK_BaoQianMing, ShiBuShiWoDe.BaoQianMing);
        }
        catch
        {
            LogEvent(AndroidAPK_BaoQianMing, ShiBuShiWoDe.BaoQianMing);
        }
    }

    #region 新手流程打点
    public static void NewbieStartGame(string step)
    {
        // No guard: logs the step name every call; the methods below feed it fixed labels.
        LogEvent("NewbieStartGame", step);
    }

    public static void Guide_ShowLoadingPage()
    {
        // Logs only while there is no user id yet, meaning empty or "-1".
        if (string.IsNullOrEmpty(m_mgrUserInfo.GetJinxUserId()) || "-1".Equals(m_mgrUserInfo.GetJinxUserId()))
        {
            LogEvent("Guide_ShowLoadingPage", 1);
            NewbieStartGame("Loading Page");
        }
    }

    public static void GuideStory(int start)
    {
        LogEvent("NEWGuideStory", start);
        // start 0 labels the newbie step Start Story; any other value labels it Finish Story.
        // NEWGuideStory itself records the raw value.
        if (start == 0)
        {
            NewbieStartGame("Start Story");
            return;
        }
        NewbieStartGame("Finish Story");
    }

    public static void GuideLieLian(int start)
    {
        // Logs the start value passed in; GuideBattle below does the same.
        LogEvent("NEWGuideLieLian", start);
    }

    public static void GuideBattle(int start)
    {
        LogEvent("NEWGuideBattle", start);
    }

    public static void Guide_NewbieTravel_ClickResultNext(int Complete)
    {
        // Logs the completion code and the current level; the nested class below names one of the
        // codes.
        LogEvent("NEWGuide_FirstBattle_ClickResultNext", Complete, m_roleDate.level);
    }

    //Guide_NewbieTravel_ClickResultNext 的参数：0 按引导回主页
    public static class Guide_NewbieTravel_ClickResultNextStep
    {
        /// <summary>
        /// Code passed as Complete when the player leaves the newbie travel flow.
        /// </summary>
        public const int GiveUpNewbieTravel = 1;
    }

    public static void Guide_CompleteBuyWeapon(int step)
    {
        LogEvent("NEWGuide_CompleteBuyWeapon", step);
    }

    public static void Guide_CompleteBuyWeaponFirstTapChooseGame(int step)
    {
        LogEvent("NEWGuide_CompleteBuyWeaponFirstTapChooseGame", step);
    }

    public static void Guide_FirstFreeGoBattle(GAMEPLAYMODE CurPlayModel)
    {
        // Logs the mode as its enum name.
        LogEvent("NEWGuide_FirstFreeGoBattle", CurPlayModel.ToString());
    }

    public static void Guide_FirstFreeBattleDieInfo(int Times, DIEWAY PDieWay, int BaiFenBi, GAMEPLAYMODE CurPlayModel)
    {
        // No guard: logs level state, the times count, the death cause name, the percentage as a
        // string, the mode, both currencies and the guide and config flags.
        LogEvent("NEWGuide_FirstFreeBattleDieInfo",
            m_roleDate.level,
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
            m_levelManager.GetCurrentLevel(),
            m_savePoint.GetDifficultLevel(),
            Times,
            PDieWay.ToString(),
            BaiFenBi.ToString(),
            CurPlayModel.ToString(),
            HuoBiDataService.GetCoinCount(),
            HuoBiDataService.GetDiamondCount(),
            IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
    }

    public static void Guide_FirstFreeBattleRebirthInfo(int Times, int Doway, GAMEPLAYMODE CurPlayModel)
    {
        // Same columns as the die info, with Doway in place of the death cause and percentage.
        LogEvent("NEWGuide_FirstFreeBattleRebirthInfo",
            m_roleDate.level,
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
            m_levelManager.GetCurrentLevel(),
            m_savePoint.GetDifficultLevel(),
            Times,
            Doway,
            CurPlayModel.ToString(),
            HuoBiDataService.GetCoinCount(),
            HuoBiDataService.GetDiamondCount(),
            IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
    }

    public static void Guide_FirstInResultPage(GAMEPLAYMODE CurPlayModel)
    {
        // Logs mode, coins and diamonds on the first result page; the next methods share these
        // columns.
        LogEvent("NEWGuide_FirstInResultPage", CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
    }

    public static void Guide_FirstInResultPageShowNextBtn(GAMEPLAYMODE CurPlayModel)
    {
        LogEvent("NEWGuide_FirstInResultPageShowNextBtn", CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
    }

    public static void Guide_CompleteUpgradeWeapon(int iscompelete)
    {
        LogEvent("Guide_CompleteUpgradeWeapon", iscompelete);
    }

    public static void Guide_SecondFreeGoBattle(GAMEPLAYMODE CurPlayModel)
    {
        LogEvent("NEWGuide_SecondFreeGoBattle", CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
    }

    public static void Guide_SecondFreeBattleDieInfo(int Times, DIEWAY PDieWay, int BaiFenBi, GAMEPLAYMODE CurPlayModel)
    {
        LogEvent("NEWGuide_SecondFreeBattleDieInfo",
            m_roleDate.level,
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
            m_levelManager.GetCurrentLevel(),
            m_savePoint.GetDifficultLevel(),
            Times,
            PDieWay.ToString(),
            BaiFenBi.ToString(),
            CurPlayModel.ToString(),
            HuoBiDataService.GetCoinCount(),
            HuoBiDataService.GetDiamondCount(),
            IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
    }

    public static void Guide_SecondFreeBattleRebirthInfo(int Times, int Doway, GAMEPLAYMODE CurPlayModel)
    {
        LogEvent("NEWGuide_SecondFreeBattleRebirthInfo",
            m_roleDate.level,
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
            m_levelManager.GetCurrentLevel(),
            m_savePoint.GetDifficultLevel(),
            Times,
            Doway,
            CurPlayModel.ToString(),
            HuoBiDataService.GetCoinCount(),
            HuoBiDataService.GetDiamondCount(),
            IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
    }

    public static void Guide_SecondInResultPage(GAMEPLAYMODE CurPlayModel)
    {
        LogEvent("NEWGuide_SecondInResultPage", CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
    }

    public static void Guide_SecondInResultPageShowNextBtn(GAMEPLAYMODE CurPlayModel)
    {
        LogEvent("NEWGuide_SecondInResultPageShowNextBtn", CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
    }

    public static void Guide_GoBattleTimesInfo(GAMEPLAYMODE CurPlayModel)
    {
        // Runs only while the start-battle count is at most MaxTime, and that count is appended to
        // the name; a count of 3 logs NEWGuide_SecondFreeGoBattle3, while 21 logs nothing.
        if (m_GameStatistics.GetStartBattleTimes() <= MaxTime)
        {
            LogEvent("NEWGuide_SecondFreeGoBattle" + m_GameStatistics.GetStartBattleTimes().ToString(),
                CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
        }
    }

    public static void Guide_FreeBattleDieInfo(int Times, DIEWAY PDieWay, int BaiFenBi, GAMEPLAYMODE CurPlayModel)
    {
        // Same cap; the count suffix separates rows for each early battle.
        if (m_GameStatistics.GetStartBattleTimes() <= MaxTime)
        {
            LogEvent("NEWGuide_FreeBattleDieInfo" + m_GameStatistics.GetStartBattleTimes().ToString(),
                m_roleDate.level,
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_levelManager.GetCurrentLevel(),
                m_savePoint.GetDifficultLevel(),
                Times,
                PDieWay.ToString(),
                BaiFenBi.ToString(),
                CurPlayModel.ToString(),
                HuoBiDataService.GetCoinCount(),
                HuoBiDataService.GetDiamondCount(),
                IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Guide_FreeBattleRebirthInfo(int Times, int Doway, GAMEPLAYMODE CurPlayModel)
    {
        if (m_GameStatistics.GetStartBattleTimes() <= MaxTime)
        {
            // Same cap, with an underscore before the count in this event name.
            LogEvent("NEWGuide_FreeBattleRebirthInfo_" + m_GameStatistics.GetStartBattleTimes().ToString(),
                m_roleDate.level,
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_levelManager.GetCurrentLevel(),
                m_savePoint.GetDifficultLevel(),
                Times,
                Doway,
                CurPlayModel.ToString(),
                HuoBiDataService.GetCoinCount(),
                HuoBiDataService.GetDiamondCount(),
                IsCompleteFeverGuide(), IsCompleteBuyWeaponGuide(), IsCompleteFreeCoin(), IsCompleteUpgradeWeaponGuide(), isLateFever, FeverMode, feverlevel);
        }
    }

    public static void Guide_FreeBattleInResultPage(GAMEPLAYMODE CurPlayModel)
    {
        // Same cap; logs mode and currencies on the result page.
        if (m_GameStatistics.GetStartBattleTimes() <= MaxTime)
        {
            LogEvent("NEWGuide_InResultPage" + m_GameStatistics.GetStartBattleTimes().ToString(),
                CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
        }
    }

    public static void Guide_FreeBattlePageShowNextBtn(GAMEPLAYMODE CurPlayModel)
    {
        // Same cap; the count suffix goes on the NEWGuide_SecondInResultPageShowNextBtn name.
        if (m_GameStatistics.GetStartBattleTimes() <= MaxTime)
        {
            LogEvent("NEWGuide_SecondInResultPageShowNextBtn" + m_GameStatistics.GetStartBattleTimes().ToString(),
                CurPlayModel.ToString(), HuoBiDataService.GetCoinCount(), HuoBiDataService.GetDiamondCount());
        }
    }

    public static void Show_ShiChuan()
    {
        // Logs a plain event when shown; the choice event below adds the config id.
        if (NeedRecFlurry)
        {
            LogEvent("NEWGuide_Show_ShiChuan");
        }
    }

    public static void Show_ShiChuanChoose(int ShiChuanConfigID)
    {
        if (NeedRecFlurry)
        {
            LogEvent("NEWGuide_Show_ShiChuanChoose", ShiChuanConfigID);
        }
    }

    public static void Guide_FirstTimeEnterGodlCityPage()
    {
        // Not behind the master switch, so the first call consumes the flag and logs.
        if (IsFirstTimeEnterGodlCityPage())
        {
            LogEvent("Guide_FirstTimeEnterGodlCityPage",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }

    public static void Guide_FirstTimeStarGoldCityLevel()
    {
        // Same unguarded once-only pattern for the first gold city star.
        if (IsFirstTimeStarGoldCityLevel())
        {
            LogEvent("Guide_FirstTimeStarGoldCityLevel",
                m_roleDate.level,//玩家等级
                m_GameStatistics.GetLogInTotalDays(),//登录次数
                FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
                m_GameStatistics.GetMaxTravel(""));
        }
    }

    public static void GuideLightCompleteJindu(int level)
    {
        // Logs the level passed in; the unlock variant below does the same.
        LogEvent("NEWGuideLightCompleteJindu", level);
    }

    public static void GuideLightUnlockJindu(int level)
    {
        LogEvent("NEWGuideLightUnlockJindu", level);
    }

    public static void Guide_BuyWeapChoseWeapon(int Weapid)
    {
        // Logs the chosen weapon id.
        LogEvent("Guide_BuyWeapChoseWeapon", Weapid);
    }

    public static void GuideUnlockTravel(int start)
    {
        // Logs the step value; the nested class below names the result-page steps.
        LogEvent("NEWGuideUnlockTravel", start);
    }

    //GuideUnlockTravel 在结算页的步骤（1~4 见 GuideUnlockIntoBattle）
    public static class GuideUnlockTravelStep
    {
        public const int UItravel2Differenceanimation = 5;
        public const int BtnNext = 6;
    }

    public static void Guide_CompleteLevelTask()
    {
        // Logs a bare event with header fields only.
        LogEvent("Guide_CompleteLevelTask");
    }

    public static void Guide_CompleteFeverGuide(int iscompelete)
    {
        // Adds the normal-mode play count next to the completion value.
        LogEvent("Guide_CompleteFeverGuide", iscompelete, GetSumTime(GMKeys.K_F_CTPLAYN));
    }

    public static void Guide_EnterFeverGuide()
    {
        // Logs blood, level, weapon value, max travel, counts and fever config when the fever
        // guide is entered.
        LogEvent("Guide_EnterFeverGuide",
            m_mgrInGameData.getBlood(),
            m_roleDate.level,//玩家等级
            FaLaoHuHang.JieFaLaoZheng(m_mgrWeapon.GetOwnMaxLevelZuoLuo().MeiLi),
            m_GameStatistics.GetMaxTravel(""),
            GetTotlGameTimes,
            GetSumTime(GMKeys.K_F_CTPLAYN),
            GetSumTime(GMKeys.K_F_EVT_DETAILS),
            isLateFever, FeverMode, feverlevel);
    }

    public static void Guide_CompleteHugeMonster(int iscompelete)
    {
        // Logs the completion value; the next three guide methods do the same.
        LogEvent("Guide_CompleteHugeMonster", iscompelete);
    }

    public static void Guide_CompleteFYZBANDFlyMonster(int iscompelete)
    {
        LogEvent("Guide_CompleteFYZBANDFlyMonster", iscompelete);
    }

    public static void Guide_CompleteAoeMonster(int iscompelete)
    {
        LogEvent("Guide_CompleteAoeMonster", iscompelete);
    }

    public static void Guide_CompleteEvent(int iscompelete)
    {
        LogEvent("Guide_CompleteEvent", iscompelete);
    }

    //赛季引导（Guide_CompleteEvent）的步骤：先显示加成标题，最后完成加成道具
    public const int Event_Detail_Guide_AddtionTitle = 0;
    public const int Event_Detail_Guide_AddtionItem = 1;

    public static void Guide_isStartDarkMode()
    {
        // Recorded as a ClickButton_ event with time 0 and success fixed to true.
        ClickButtonDoCallBackOnlySuccess("Guide_isStartDarkMode", true);
    }

    public static void Guide_CompleteFreeCoin(int iscompelete)
    {
        LogEvent("Guide_CompleteFreeCoin", iscompelete);
    }

    public static void Guide_BlaBlaBla(string guideName)
    {
        // Logs the guide name passed in.
        LogEvent("Guide_BlaBlaBla", guideName);
    }
    #endregion

    #region 隐私授权弹窗
    public static void FlurryShowAttYsWindow()
    {
        // The consent-window events log bare rows with header fields only, each under its own
        // short name.
        LogEvent("ShowAttYs");
    }

    public static void FlurryAgreeAttYsWindow()
    {
        LogEvent("AgreeAttYs");
    }

    public static void FlurryRefuseAttYsWindow()
    {
        LogEvent("RefuseAttYs");
    }

    public static void FlurryCloseAttYsInSettingWindow()
    {
        LogEvent("CloseAttYs");
    }

    public static void FlurryUnkonwAttYsWindow()
    {
        LogEvent("UnkonwAttYs");
    }
    #endregion

    public static void BlackAShop_BlackACountChange(string LM, string FFM, int brfore, int add, int after)
    {
        // Logs the source labels and the before, added and after counts for a balance change.
        LogEvent("BlackAShop_BlackACountChange",
            LM,
            FFM,
            brfore,
            add,
            after
            );
    }

    public static void BlackAShop_ChangeReward(string rewardType, int cost)
    {
    }

    #region 支付和校验打点
    public static void UserPayOnSuccess(string way, string itemID, int price, string receipt, string step)
    {
        // Logs the pay channel, item id, price, receipt and step.
        LogEvent("UserPayOnSuccess", way, itemID, price, receipt, step);
    }

    public static void XiuGaiZhiFuID(string BeforeItemID, string AfterItemID, string GoodsID)
    {
        // Logs the before and after item ids and the goods id.
        LogEvent("Purchase_XiuGaiBilil", BeforeItemID, AfterItemID, GoodsID);
    }

    public static void XiuGaiRecept(string _recept)
    {
        LogEvent("Purchase_XiuGaiRecept", _recept);
    }

    public static void PurchaseInfo(string ItemID, string ClassName, string functionName)
    {
        LogEvent("Purchase_info", ItemID, ClassName, functionName);
    }

    public static void PurchaseInfoStep(string ItemID, int Step, bool success = true, string Messgae = "")
    {
        // The message column is added only when it is non-empty, so rows have three or four caller
        // fields.
        if (string.IsNullOrEmpty(Messgae))
        {
            LogEvent("Purchase_infoStep", ItemID, Step, success);
            return;
        }
        LogEvent("Purchase_infoStep", ItemID, Step, success, Messgae);
    }

    public static void RewriteCoin(int MainCoin, int NorMalCoin, int TotleCoin, int YanZhengCoin)
    {
        // Logs the four coin values side by side so they can be compared; the methods below do the
        // same for other currencies.
        LogEvent("ZuoBi_Coin", MainCoin, NorMalCoin, TotleCoin, YanZhengCoin);
    }

    public static void RewriteDiamond(int MainDiamond, int NorMalDiamond, int TotleDiamond, int YanZhengDiamond)
    {
        LogEvent("ZuoBi_Diamond", MainDiamond, NorMalDiamond, TotleDiamond, YanZhengDiamond);
    }

    public static void RewriteYRCoin(int TotleYRCoin, int YanZhengYRCoin)
    {
        LogEvent("ZuoBi_YRCoin", TotleYRCoin, YanZhengYRCoin);
    }

    public static void RewriteSuperCoin(int TotleSuperCoin, int YanZhengSuperCoin)
    {
        LogEvent("ZuoBi_SuperCoin", TotleSuperCoin, YanZhengSuperCoin);
    }

    public static void RewriteADCoin(int TotleADCoin, int YanZhengADCoin)
    {
        LogEvent("ZuoBi_ADCoin", TotleADCoin, YanZhengADCoin);
    }

    public static void GaoChengGGetReward(string ItemID, string ClassName, string functionName)
    {
        // Logs item id, class and function for a reward granted after purchase.
        LogEvent("Purchase_SuccessGetReward", ItemID, ClassName, functionName);
    }

    public static void RewriteWeaponLevel(int ID, int BeforeLevel, int YanLevel)
    {
        // Logs weapon id, stored level and checked level.
        LogEvent("ZuoBi_WeaponLevel", ID, BeforeLevel, YanLevel);
    }

    public static void RewriteWeaponOwner(int ID)
    {
        LogEvent("ZuoBi_WeaponOwner", ID);
    }

    public static void ChatMe(string Reason)
    {
        // Logs the reason string; BaoQianMing passes a labelled value here.
        LogEvent("ZuoBi_ChatMe", Reason);
    }

    public static void RewriteEquipOwner(string EquipID)
    {
        // Logs the equip id.
        LogEvent("ZuoBi_EquipOwner", EquipID);
    }
    #endregion

    #region 节日BOSS打点
    public static void NianShouOnBuyLiBaoSuccess(int LiBaoID, int count, int killBossCount)
    {
        // Logs pack id, count and boss kill count.
        LogEvent("HolidayBoss_OnBuyLiBaoSuccess", LiBaoID, count, killBossCount);
    }

    public static void NianShouOnStart()
    {
        LogEvent("HolidayBoss_OnStart");
    }

    public static void NianShouFirstEnter()
    {
        // No guard: logs once and then stores Key_EnterNianShou.
        if (!SunnyPlayerPrefs.HasKey(Key_EnterNianShou))
        {
            LogEvent("HolidayBoss_FirstEnter");
            SunnyPlayerPrefs.SetBool(Key_EnterNianShou, true, true);
        }
    }

    public static void NianShouGetChest(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        // The holiday boss gain and use methods log only positive amounts, with the type, two
        // names and a count.
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_GetChest", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouUseChest(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_UseChest", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouGetCoin(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_GetCoin", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouUseCoin(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_UseCoin", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouGetTool(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_GetTool", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouUseTool(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_UseTool", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouGetLC(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            // Gain and use both log under HolidayBoss_LuckyChest.
            LogEvent("HolidayBoss_LuckyChest", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouUseLC(string rewardtype, int Sum, string WoDeMingZi, string NiDeMingzi, int count)
    {
        if (Sum > 0)
        {
            LogEvent("HolidayBoss_LuckyChest", rewardtype, Sum, WoDeMingZi, NiDeMingzi, count);
        }
    }

    public static void NianShouOnKillBoss()
    {
        // Logs a bare event for each boss kill.
        LogEvent("HolidayBoss_OnKillBoss");
    }
    #endregion

    #region 充值奖励打点
    public static void GetRechargeReward(string biaoShi, int curAmount)
    {
        if (NeedRecFlurry)
        {
            // Logs the tag and amount when the guard passes.
            LogEvent("GetRechargeReward", biaoShi, curAmount);
        }
    }

    public static void Recharge_SingleAmount(int amount_cent, string PurchasID)
    {
        if (NeedRecFlurry)
        {
            // Logs the amount in cents and the purchase id.
            LogEvent("Recharge_SingleAmount", amount_cent, PurchasID);
        }
    }

    public static void Recharge_GetRewardSuccess(string eventID, string grade, int total_amount)
    {
        if (NeedRecFlurry)
        {
            // Logs event id, grade and total amount.
            LogEvent("Recharge_GetRewardSuccess", eventID, grade, total_amount);
        }
    }
    #endregion

    #region 春节模式打点
    public static void Game_ReBirthe_detail_ChunJieMode(int times, string cost)
    {
        if (NeedRecFlurry)
        {
            // Logs the rebirth count and cost string.
            LogEvent("Game_ReBirthe_detail_ChunJieMode", times, cost);
        }
    }

    public static void ChunJieMode_WatchADTimePlus()
    {
        if (NeedRecFlurry)
        {
            LogEvent("ChunJieMode_WatchADTimePlus");
        }
    }

    public static void WatchAD_addATK_FromChunJie(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            // Recorded as ClickButton_WatchAD_addATK_FromChunJie with time 0 and the success flag.
            ClickButtonDoCallBackOnlySuccess("WatchAD_addATK_FromChunJie", _issuccess);
        }
    }

    public static void WatchAD_PreTimePlus_FromChunJie(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_PreTimePlus_FromChunJie", _issuccess);
        }
    }

    public static void ChunJieMode_TapToPlay()
    {
        if (NeedRecFlurry)
        {
            // Logs a bare start event.
            LogEvent("ChunJieMode_TapToPlay");
        }
    }

    public static void WatchAD_StartChunJieMode(bool _issuccess)
    {
        if (NeedRecFlurry)
        {
            ClickButtonDoCallBackOnlySuccess("WatchAD_StartChunJieMode", _issuccess);
        }
    }
    #endregion

    #region 活动货币打点
    public static void HuoWen_Unlock()
    {
        // Both conditions must hold; the key is stored only after a successful log.
        if (NeedRecFlurry && !SunnyPlayerPrefs.HasKey(HuoWenUnlockFlurry))
        {
            LogEvent("HuoWen_Unlock");
            SunnyPlayerPrefs.SetBool(HuoWenUnlockFlurry, true, true);
        }
    }

    public static void HuoWen_Start()
    {
        if (NeedRecFlurry)
        {
            LogEvent("HuoWen_Start");
        }
    }

    public static void HuoWen_UseCoin(string way, int count)
    {
        // The amount is checked first, so a zero or negative amount returns before the guard is
        // read.
        if (count > 0 && NeedRecFlurry)
        {
            LogEvent("HuoWen_UseCoin", way, count);
        }
    }

    public static void HuoWen_GetCoin(string way, int count)
    {
        if (count > 0 && NeedRecFlurry)
        {
            LogEvent("HuoWen_GetCoin", way, count);
        }
    }

    public static void HuoWen_ChouJiangGetRewared(string rewardType, int rewardCount, int LeiJiChouTimes)
    {
        if (NeedRecFlurry)
        {
            // Logged under HuoWen_GetZhuangBie with reward type, count and the running draw total.
            LogEvent("HuoWen_GetZhuangBie", rewardType, rewardCount, LeiJiChouTimes);
        }
    }

    public static void HuoWen_DuiHuanGetReward(JinxReward reward, int beforCost, int cost, int AfterCost)
    {
        if (NeedRecFlurry)
        {
            // Shares the HuoWen_GetZhuangBie name and adds the balance before, the cost and the
            // balance after.
            LogEvent("HuoWen_GetZhuangBie", reward.rewardType, reward.rewardCount, beforCost, cost, AfterCost);
        }
    }

    public static void HuoWen_BuySale(int saleID, int times)
    {
        if (NeedRecFlurry)
        {
            // Logs sale id and times.
            LogEvent("HuoWen_BuySale", saleID, times);
        }
    }

    public static void HuodongCoin_UseCoin(string way, string HuoBiName, int count)
    {
        if (NeedRecFlurry)
        {
            // Logs source, currency name and count; the next three methods share this shape.
            LogEvent("HuoDong_UseCoin", way, HuoBiName, count);
        }
    }

    public static void HuodongCoin_GetCoin(string way, string HuoBiName, int count)
    {
        if (NeedRecFlurry)
        {
            LogEvent("HuoDong_GetCoin", way, HuoBiName, count);
        }
    }

    public static void HuodongChest_UseChest(string way, string ChestName, int count)
    {
        if (NeedRecFlurry)
        {
            LogEvent("HuoDong_UseChest", way, ChestName, count);
        }
    }

    public static void HuodongChest_GetChest(string way, string ChestName, int count)
    {
        if (NeedRecFlurry)
        {
            LogEvent("HuoDong_GetChest", way, ChestName, count);
        }
    }

    public static void GongChang_AddBattleBi(string LM, string FFM, string Yong)
    {
        // No guard: the amount arrives as a string and is converted through
        // FaLaoHuHang.JieFaLaoZheng before logging.
        LogEvent("GongChang_AddBattleBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void GongChang_AddJiaSuBi(string LM, string FFM, string Yong)
    {
        LogEvent("GongChang_AddJiaSuBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void GongChang_AddDuiHuanBi(string LM, string FFM, string Yong)
    {
        LogEvent("GongChang_AddDuiHuanBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void GongChang_BuySale(string LM, string FFM, int saleID, string PurId)
    {
        // Logs labels, sale id and purchase id.
        LogEvent("GongChang_BuySale", LM, FFM, saleID, PurId);
    }

    public static void GongChang_DuiHuan(string LM, string FFM, int duiHuanId, string cost, string You)
    {
        // Both the cost and the remaining balance are converted before logging.
        LogEvent("GongChang_DuiHuan", LM, FFM, duiHuanId, FaLaoHuHang.JieFaLaoZheng(cost), FaLaoHuHang.JieFaLaoZheng(You));
    }

    public static void GongChang_AdJiaCang()
    {
        // Logs a bare event.
        LogEvent("GongChang_AdJiaCang");
    }

    public static void GongChang_WatchAd(string You)
    {
        // Logs the converted balance.
        LogEvent("GongChang_WatchAd", FaLaoHuHang.JieFaLaoZheng(You));
    }

    public static void JXDG_AddDuiHuanBi(string LM, string FFM, string Yong)
    {
        // The JXDG methods follow the same string-to-int conversion before logging.
        LogEvent("JXDG_AddDuiHuanBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void JXDG_AddSJBi(string LM, string FFM, string Yong)
    {
        LogEvent("JXDG_AddSJBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void JXDG_AddSJBiFromGuaJiGetCoin(string LM, string FFM, string Yong)
    {
        LogEvent("JXDG_AddSJBiFromGuaJiGetCoin", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void JXDG_AddBattleCoin(string LM, string FFM, string Yong)
    {
        LogEvent("JXDG_AddBattleCoin", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void JXDG_KillBoss(string Level)
    {
        // The level string is converted the same way before logging.
        LogEvent("JXDG_KillBoss", FaLaoHuHang.JieFaLaoZheng(Level));
    }

    public static void DuiHuanEvent_DuiHuanSuccess(int duiHuanId, string LM, string FFM, int costC, int costB, int costA, int costS)
    {
        // Logs the exchange id, labels and the four tier costs.
        LogEvent("DuiHuanEvent_DuiHuanSuccess", duiHuanId, LM, FFM, costC, costB, costA, costS);
    }

    public static void DuiHuanEvent_GetDuiHuanBi(string LM, string FFM, int costC, int costB, int costA, int costS)
    {
        // Logs labels and four tier amounts.
        LogEvent("DuiHuanEvent_GetDuiHuanBi", LM, FFM, costC, costB, costA, costS);
    }

    public static void XunBao_AddZhanChangBi(string LM, string FFM, string Yong)
    {
        // Converts the amount through FaLaoHuHang.JieFaLaoZheng before logging.
        LogEvent("XunBao_AddZhanChangBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void XunBao_AddHeiMaoBi(string LM, string FFM, string Yong)
    {
        // Converted through JieFaLaoChang rather than JieFaLaoZheng, and logged with the no-post
        // helper.
        LogEventNoLogSelf("XunBao_AddHeiMaoBi", LM, FFM, FaLaoHuHang.JieFaLaoChang(Yong));
    }

    public static void XunBao_AddBaiMaoBi(string LM, string FFM, string Yong)
    {
        LogEvent("XunBao_AddBaiMaoBi", LM, FFM, FaLaoHuHang.JieFaLaoZheng(Yong));
    }

    public static void WuSuoPu_AddZhanChangBi(string LM, string FFM, int Yong)
    {
        // The WuSuoPu amounts arrive as ints and are logged unconverted; the GuaJi and XinNeng
        // variants use the no-post helper.
        LogEvent("WuSuoPu_AddZhanChangBi", LM, FFM, Yong);
    }

    public static void WuSuoPu_AddGuaJiBi(string LM, string FFM, int Yong)
    {
        LogEventNoLogSelf("WuSuoPu_AddGuaJiBi", LM, FFM, Yong);
    }

    public static void WuSuoPu_AddXinNengBi(string LM, string FFM, int Yong)
    {
        LogEventNoLogSelf("WuSuoPu_AddXinNengBi", LM, FFM, Yong);
    }

    public static void WuSuoPu_AddDuiHuanBi(string LM, string FFM, int Yong)
    {
        LogEvent("WuSuoPu_AddDuiHuanBi", LM, FFM, Yong);
    }
    #endregion

    public static void HeiDong_AddHeiDongCoinCount(string LM, string FFM, int count, int total)
    {
        // Logs the labels, the amount added and the new total.
        LogEvent("HeiDong_AddHeiDongCoinCount",
            LM,
            FFM,
            count,
            total
            );
    }

    public static void HeiDong_AddHeiDongExchangeCoinCount(string LM, string FFM, int count, int total)
    {
        // Same columns as above, for the exchange currency.
        LogEvent("HeiDong_AddHeiDongExchangeCoinCount",
            LM,
            FFM,
            count,
            total
            );
    }

    public static void HeiDong_ChouJiang(int shanZhiId, HeiDongOpenType openType, int dailyTime, int totalTime, List<HeiDongKaiJiangRewardData> rewards)
    {
        // Builds two parallel JSON arrays so that index i in each refers to the same draw.
        JArray points = new JArray();
        JArray exchangepoints = new JArray();
        for (int i = 0; i < rewards.Count; i++)
        {
            // Each reward becomes an object keyed by its type; a draw of type a with count 1 adds
            // {"a":1}.
            points.Add(new JObject() { { rewards[i].rewardType, rewards[i].rewardCount } });
            if (rewards[i].ChangeReward != null)
            {
                exchangepoints.Add(new JObject() { { rewards[i].ChangeReward.rewardType, rewards[i].ChangeReward.rewardCount } });
            }
            else
            {
                // A reward with no exchange still adds an empty object, so the two arrays stay the
                // same length; rewards where only the second has one log as [{},{"c":3}].
                exchangepoints.Add(new JObject());
            }
        }
        // points uses JArray.ToString() with its default formatting, while exchangepoints is
        // written compact with Formatting.None; dailyTime is not logged.
        LogEvent("HeiDong_ChouJiang",
            shanZhiId,
            openType.ToString(),
            totalTime,
            points.ToString(),
            exchangepoints.ToString(Formatting.None)
            );
        // Also sends a lottery record named "HeiDong_" plus the id, with count 1 for a single open
        // and 10 otherwise.
        _LogUserLotteryRecord(string.Format("HeiDong_{0}",shanZhiId),openType == HeiDongOpenType.One?1:10);
    }
    /// <summary>
    /// 新手引导中的抽奖
    /// </summary>
    /// <param name="openCount"></param>
    /// <param name="rewards"></param>
    public static void HeiDong_GuideChouJiang(int openCount, List<HeiDongKaiJiangRewardData> rewards)
    {
        // Same parallel-array build as HeiDong_ChouJiang, here logged with the open count.
        JArray points = new JArray();
        JArray exchangepoints = new JArray();
        for (int i = 0; i < rewards.Count; i++)
        {
            points.Add(new JObject() { { rewards[i].rewardType, rewards[i].rewardCount } });
            if (rewards[i].ChangeReward != null)
            {
                exchangepoints.Add(new JObject() { { rewards[i].ChangeReward.rewardType, rewards[i].ChangeReward.rewardCount } });
            }
            else
            {
                exchangepoints.Add(new JObject());
            }
        }
        LogEvent("HeiDong_GuideChouJiang",
            openCount,
            points.ToString(),
            exchangepoints.ToString()
            );
    }

    public static void HeiDong_GouMaiCuXiao(string LM, string FFM, int saleId,int total)
    {
        // Logs labels, sale id and total.
        LogEvent("HeiDong_GouMaiCuXiao",
            LM,
            FFM,
            saleId,
            total
            );
    }

    public static void HeiDong_DuiHuanJiangLi(HeiDongDuiHuanRewardData rewardData, int refreshTimes, int cost)
    {
        // Reward written as "type,count"; the commas in it become extra columns once _LogSelf
        // joins the row.
        string originalReward = string.Format("{0},{1}", rewardData.OriginalReward.rewardType, rewardData.OriginalReward.rewardCount);
        // When there is no exchange reward the column holds the literal "0".
        string changeReward = rewardData.ChangeReward == null ? "0" : string.Format("{0},{1}", rewardData.ChangeReward.rewardType, rewardData.ChangeReward.rewardCount);
        LogEvent("HeiDong_DuiHuanJiangLi",
            cost,
            originalReward,
            changeReward
            );
    }
    /// <summary>
    /// 第一次启动游戏并且点击下一步才算完成
    /// </summary>
    /// <param name="step"></param>
    /// <param name="args"></param>
    public static void FlurryNewbieLogin(int step, params object[] args)
    {
        // Puts step in front of the extra values: step 3 with ("a", 5) logs [3, "a", 5], and no
        // extra values log [3].
        object[] arg = new object[args.Length + 1];
        for (int i = 0; i < arg.Length; i++)
        {
            if (i == 0)
            {
                arg[i] = step;
            }
            else
            {
                arg[i] = args[i - 1];
            }
        }
        LogEvent("FlurryNewbieLogin", arg);
    }

    public static void DianQuan_GetDianQuan(string LM, string FFM, int brfore, int add, int after)
    {
        // Logs labels with the before, added and after counts.
        LogEvent("DianQuan_GetDianQuan",
            LM,
            FFM,
            brfore,
            add,
            after
            );
    }
    /// <summary>
    /// 购买zhiFuId 商品是消费多少愿力币
    /// </summary>
    /// <param name="zhiFuId"></param>
    /// <param name="LM"></param>
    /// <param name="FFM"></param>
    public static void DianQuan_DianQuanZhiFu(string zhiFuId, string LM, string FFM)
    {
        // Looks up the price of zhiFuId from the manager and logs it next to the id and labels.
        int count = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanUiJiaGe(zhiFuId);
        LogEvent("DianQuan_DianQuanZhiFu",
            zhiFuId,
            LM,
            FFM,
            count
            );
    }

    public static void DianQuan_LingQuLeiChong(string LM, string FFM, int targetCount, int ownJiFenCount, string lingQuCount)
    {
        string miYao = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanLeiChongMiYao();
        // The accumulated total is produced by QiaoGeNiuBi.LianHuaQingWenstr, stripped of the
        // current key string and parsed with IntTool.Parse before it is logged.
        int ownCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanLeiChongC()).Replace(miYao, ""));
        LogEvent("DianQuan_LingQuLeiChong",
            targetCount,
            ownJiFenCount,
            ownCount,
            lingQuCount,
            LM,
            FFM
            );
    }
    /// <summary>
    ///  领取累充奖励 记录当前玩家领取的奖励和累计充值数量   reward 是0就是不领取
    /// </summary>
    /// <param name="LM"></param>
    /// <param name="FFM"></param>
    /// <param name="leiChongId"></param>
    /// <param name="rewardCount"></param>
    public static void DianQuan_LingQuJinLi(string LM, string FFM, string leiChongId, string rewardType, int rewardCount)
    {
        string miYao = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanLeiChongMiYao();
        // Same unwrap-and-parse step as DianQuan_LingQuLeiChong; the row holds the reward id, that
        // total, the reward type and count, then the labels.
        int ownCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanLeiChongC()).Replace(miYao, ""));
        LogEvent("DianQuan_LingQuJinLi",
            leiChongId,
            ownCount,
            rewardType,
            rewardCount,
            LM,
            FFM
            );
    }

    /// <summary>
    /// LM= "关发放礼物",FFM = （key的名字 事件是关卡通过就关卡通过，expInMission就是expInMission）
    /// </summary>
    /// <param name="LM"></param>
    /// <param name="FFM"></param>
    /// <param name="brfore"></param>
    /// <param name="add"></param>
    /// <param name="after"></param>
    public static void DianQuan_ZengJiaLeiChong(string LM, string FFM, int brfore, int add, int after)
    {
        // Logs labels with before, added and after amounts.
        LogEvent("DianQuan_ZengJiaLeiChong",
            LM,
            FFM,
            brfore,
            add,
            after
            );
    }

    //为了方便记录RMB和愿力币购买的打点, 记录下购买类型和标签
    public static void ZhiFuSuccess(bool isRMB, string tag)
    {
        // Labels the payment RMB or DianQuan from the flag, then sends a promo record for the tag
        // with the default count of 1.
        LogEvent("ZhiFuSuccess", isRMB ? "RMB" : "DianQuan", tag);
        _LogUserPromoRecord(tag);
    }

    public static void LeiLi_GetExp(int leiLiLeve, string expForm, bool isLevelUp, bool isYueKa)
    {
    }

    /// <summary>
    /// LeiLi
    /// </summary>
    /// <param name="LM"></param>
    /// <param name="FFM"></param>
    /// <param name="brfore"></param>
    /// <param name="after"></param>
    public static void LeiLi_LevelUp(string LM, string FFM, int brfore, int after)
    {
        // Logs labels with the level before and after.
        LogEvent("LeiLi_LevelUp",
            LM,
            FFM,
            brfore,
            after
            );
    }

    public static void LeiLi_RenWuJieSuo(LeiLiRenWuType renWuType, int RenWuID)
    {
        // Only the task id is logged; the task type is not part of the row.
        LogEvent("LeiLi_RenWuJieSuo",
            RenWuID);
    }

    public static void LeiLi_RenWuComplete(LeiLiRenWuType renWuType, LeiLiRenWuConfigData data)
    {
        // Logs the task id read from the config data.
        LogEvent("LeiLi_RenWuComplete",
            data.RenWuId
            );
    }
}
