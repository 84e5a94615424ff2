/*
 * Schedules the game's local notifications and decides when to show the app-rating prompt. The
 * singleton is created on first access through SharedJinxPushNotificationService, and Init must
 * run before anything is scheduled so that the Android channel, or the iOS notification layer,
 * exists. CheckPushNotificationAndGrade then does three kinds of work: it queues a one-time batch
 * of dated reminders, re-arms the weekly and daily repeating ones, and flags a rating condition.
 * Every scheduling path turns a clock-time string for a future day into a delay in seconds from
 * UnbiasedTime, then passes it to a platform branch keyed by a fixed integer ID. Rating
 * eligibility comes from a rolling three-day play counter in SunnyPlayerPrefs and from in-memory
 * canGrade flags, and a shown prompt re-opens after thirty days.
 */
using System;
using System.Collections;
using PreviewLabs;
using UnityEngine;

using System.Globalization;
using Google.Play.Review;
using Unity.Notifications.Android;

public class JinxPushNotificationService : MonoBehaviour {
	
	// ======= 单例Instance 
	static JinxPushNotificationService _sharedInstance = null;
	/// <summary>
	/// Holds the host GameObject created by the singleton getter; the object is kept alive across
	/// scene loads.
	/// </summary>
	static GameObject JinxPushNotificationServiceObject = null;
	// ====================
	private CultureInfo cultureInfo => JinxServerTimeServiceImpl.cultureInfo;
	
	// 表示暂时只能触发一次卡比巴拉的最大天数，4进5，6进7，8停止。防止多次登录重复触发。
	private int MaxDaysYIBAPUSH = 4; 
	// 表示暂时只能触发一次无事营业的天数
	private int MaxDaysWuShiPUSH = 2; 
	//Harem eternal 防止继续触发35天
	private int MaxDaysDorisLovePUSH = 35;

	// 触发条件 1.两天玩了3轮以上 2.触发事件第一次增加4轮 3.其他玩法要两天第三天都三轮以上 4.3天 12小时以上不有好评弹窗
	private bool[] canGrade = new bool[4];

	/// <summary>
	/// Must be set to true by outside code before CheckCanSendGradePopups will show anything; that
	/// method clears it again, so each arming allows at most one prompt.
	/// </summary>
	public bool CanShowGrade;
	public bool CanShowAgreenYS;

	//Local the json should add this:
	public const int EVENT_REFRESH_PUSH = 105;
	/// <summary>
	/// Notification IDs below double as the Android explicit ID and, through ToString, the iOS
	/// identifier, so cancelling by the same number targets the same scheduled entry.
	/// </summary>
	public const int FREE_COIN_PUSH = 103;
	public const int FULL_TILI_PUSH = 104;
	public const int Everyday_MIDDAY_Tishi_PUSH = 108;
	public const int JORKER_EVENT_END_PUSH = 109; // 小丑结束推送
	public const int JORKER_EVENT_START_PUSH = 110; // 小丑开始推送
	public const int GIRL_EVENT_START_PUSH = 111; // 美女事件推送
	//===============================================

	/// <summary>
	/// 默认一天推送一次的推送id
	/// </summary>
	public const int SEVEN_DAYS_PUSH = 113;
	
	/// <summary>
	/// IDs in the 202–208 range are consecutive on purpose: PushListInfoForSomeDays adds the loop
	/// index to a start ID, so DAY_WUSHI_PUSH_3 plus one gives DAY_WUSHI_PUSH_4, and
	/// DAY_YIBA_PUSH_5 plus 0..3 gives 205..208.
	/// </summary>
	public const int DAY_PIFU_PUSH = 202; //Day _2 推送 2天
	public const int DAY_WUSHI_PUSH_3 = 203; //Day _3~4 推送 2天
	public const int DAY_WUSHI_PUSH_4 = 204; //同上
	public const int DAY_YIBA_PUSH_5 = 205; //Day _4~7 推送卡比巴拉 4天
	public const int DAY_YIBA_PUSH_6 = 206;
	public const int DAY_YIBA_PUSH_7 = 207;
	public const int DAY_YIBA_PUSH_8 = 208;
	
	//eternal harem 推送
	public const int DORIS_LOVE_PUSH_DAYS_1 = 701;
	/// <summary>
	/// CheckDorisLoveEveryDayPush computes these as DORIS_LOVE_PUSH_DAYS_1 + i for i from 0 to 34,
	/// so the 35 constants must stay contiguous from 701 to 735.
	/// </summary>
	public const int DORIS_LOVE_PUSH_DAYS_2 = 702;
	public const int DORIS_LOVE_PUSH_DAYS_3 = 703;
	public const int DORIS_LOVE_PUSH_DAYS_4 = 704;
	public const int DORIS_LOVE_PUSH_DAYS_5 = 705;
	public const int DORIS_LOVE_PUSH_DAYS_6 = 706;
	public const int DORIS_LOVE_PUSH_DAYS_7 = 707;
	public const int DORIS_LOVE_PUSH_DAYS_8 = 708;
	public const int DORIS_LOVE_PUSH_DAYS_9 = 709;
	public const int DORIS_LOVE_PUSH_DAYS_10 = 710;
	public const int DORIS_LOVE_PUSH_DAYS_11 = 711;
	public const int DORIS_LOVE_PUSH_DAYS_12 = 712;
	public const int DORIS_LOVE_PUSH_DAYS_13 = 713;
	public const int DORIS_LOVE_PUSH_DAYS_14 = 714;
	public const int DORIS_LOVE_PUSH_DAYS_15 = 715;
	public const int DORIS_LOVE_PUSH_DAYS_16 = 716;
	public const int DORIS_LOVE_PUSH_DAYS_17 = 717;
	public const int DORIS_LOVE_PUSH_DAYS_18 = 718;
	public const int DORIS_LOVE_PUSH_DAYS_19 = 719;
	public const int DORIS_LOVE_PUSH_DAYS_20 = 720;
	public const int DORIS_LOVE_PUSH_DAYS_21 = 721;
	public const int DORIS_LOVE_PUSH_DAYS_22 = 722;
	public const int DORIS_LOVE_PUSH_DAYS_23 = 723;
	public const int DORIS_LOVE_PUSH_DAYS_24 = 724;
	public const int DORIS_LOVE_PUSH_DAYS_25 = 725;
	public const int DORIS_LOVE_PUSH_DAYS_26 = 726;
	public const int DORIS_LOVE_PUSH_DAYS_27 = 727;
	public const int DORIS_LOVE_PUSH_DAYS_28 = 728;
	public const int DORIS_LOVE_PUSH_DAYS_29 = 729;
	public const int DORIS_LOVE_PUSH_DAYS_30 = 730;
	public const int DORIS_LOVE_PUSH_DAYS_31 = 731;
	public const int DORIS_LOVE_PUSH_DAYS_32 = 732;
	public const int DORIS_LOVE_PUSH_DAYS_33 = 733;
	public const int DORIS_LOVE_PUSH_DAYS_34 = 734;
	public const int DORIS_LOVE_PUSH_DAYS_35 = 735;
	//====================================

	// 只推送过一次的推送 init为false，都推送过后init设为true, 以后不再推送
	public static string JINX_DORIS_LOVE_IS_PUSH_KEY => GMKeys.K_P_DL;
	/// <summary>
	/// Persistent SunnyPlayerPrefs key names, resolved through GMKeys each time they are read.
	/// </summary>
	public static string JINX_SECONDDAY_IS_PUSH_KEY => GMKeys.K_P_NSE;
	public static string JINX_SEVENDAY_IS_PUSH_KEY => GMKeys.K_P_NSV;
	public static string JINX_SECONDDAY_ACTIVE_KEY => GMKeys.K_P_NAC;
	public static string JINX_LAST_LEAVE_TIME => GMKeys.K_T_LEAVE;
	public static string JINX_GRADE_IS_PUSH_KEY => GMKeys.K_GRADE_IS;
	public static string Day_BeforeYesterday => GMKeys.K_D_BY;
	public static string Day_Yesterday => GMKeys.K_D_Y;
	public static string Day_Today => GMKeys.K_D_T;
	public static string Day_Date => GMKeys.K_DATE;
	/// <summary>
	/// 推送title
	/// </summary>
	public static string Title_FREE_COIN_PUSH() {
		// Each Title_/Cont_ helper returns the localized string for a fixed key, so the text
		// follows the current language at the moment of scheduling.
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_FreeCoin_Title");
	}

	public static string Cont_FREE_COIN_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_FreeCoin_INFO_1");
	}

	public static string Cont_FREE_COIN_TIMEUP_PUSH()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_FreeCoin_TimeUp_INFO");
	}

	public static string Title_SECOND_DAY_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Second_Day_Push_Title");
	}

	public static string Cont_SECOND_DAY_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Second_Day_Push_INFO_1");
	}

	public static string Title_SEVEN_DAY_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Seven_Day_Push_Title");
	}

	public static string Cont_SEVEN_DAY_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Seven_Day_Push_INFO");
	}

	public static string Title_FOUR_DAY_YIBA_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Fourth_Day_Push_Title");
	}
	public static string Cont_FOUR_DAY_YIBA_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Fourth_Day_Push_INFO");
	}
	
	public static string Title_TWO_DAY_WUSHI_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Three_Day_Push_Title");
	}
	
	public static string Cont_TWO_DAY_WUSHI_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Three_Day_Push_INFO");
	}

	public static string Title_DORIS_LOVE_PUSH()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Every_Day_Push_Title");
	}
	
	/// <summary>
	/// Maps a day number onto seven rotating message keys: 1..7 map to themselves, 8 gives 1, 14
	/// gives 7 (14 % 7 is 0 and is turned into 7), and 35 gives 7.
	/// </summary>
	public static string Cont_DORIS_LOVE_PUSH(int i)
	{
		int day = i % 7;
		if (day == 0) day = 7;
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Every_Day_Push_INFO_" + day);
	}

	public static string Title_EVERYDAY_MIDDAY_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Every_Noon_Day_Push_Title");
	}
	public static string Cont_EVERYDAY_MIDDAY_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Every_Noon_Day_Push_INFO");
	}

	public static string Title_JOKER_EVNET_END_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_JOKER_EVNET_END_Push_Title");
	}
	public static string Cont_JOKER_EVNET_END_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_JOKER_EVNET_END_Push_INFO");
	}

	public static string Title_JOKER_EVNET_START_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_JOKER_EVNET_START_Push_Title");
	}
	public static string Cont_JOKER_EVNET_START_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_JOKER_EVNET_START_Push_INFO");
	}

	public static string Title_GIRL_EVNET_START_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_GIRL_EVNET_START_Push_Title");
	}
	public static string Cont_GIRL_EVNET_START_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_GIRL_EVNET_START_Push_INFO");
	}

	public static string Title_EVENT_REFRESH_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Event_Reward_Push_Title");
	}
	public static string Cont_EVENT_REFRESH_PUSH() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PushNotification_Event_Reward_Push_INFO_1");
	}
	
	/// <summary>
	/// 单例模式
	/// </summary>
	/// <value>The shared jinx push notification service.</value>
	public static JinxPushNotificationService SharedJinxPushNotificationService {
		// Builds the instance lazily: it makes a persistent GameObject, attaches this component,
		// and switches push permission on in the user service.
		get {
			// Uses Unity's overloaded bool test, so a destroyed instance also counts as missing
			// and gets rebuilt.
			if (!_sharedInstance) {
				JinxPushNotificationServiceObject = new UnityEngine.GameObject("Default JinxPushNotificationService");
				UnityEngine.Object.DontDestroyOnLoad(JinxPushNotificationServiceObject);
				_sharedInstance = JinxPushNotificationServiceObject.AddComponent<JinxPushNotificationService>();
				
				// 设置开启推送
				JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetCanSendPushRequist(true);
			}
			return _sharedInstance;
		}
	}

    /// <summary>
    /// service启动，不在这个函数调用
    /// </summary>
    public void Init() {
	    // Registers the notification channel first, then rolls the three-day play counters forward
	    // to today.
	    InitPushNotificationService();
	    IniteEnterGameCount();
    }

    /// <summary>
    /// Call after Init; the channel must already be registered before any of these scheduling steps
    /// post a notification.
    /// </summary>
    public void CheckPushNotificationAndGrade() {
	    CheckOneTimePush();
	    CheckSpeceilEventOpenPush();
	    CheckJokerEventEndPush();
	    CheckRefreshEventPush();
	    CheckEverydayMiddlePush();
	    // Sets rating condition 0 when the player played at least three rounds on each of the last
	    // three tracked days.
	    if (GetThreeDayContinuePlay()) {
		    SetCanGrade(0);
	    }
	}

	// Android的推送通道，iOS走IOSLocalNotification
	private const string PUSH_CHANNEL_ID = "jinx_push";
	/// <summary>
	/// Every platform except iPhone takes the Android notification path.
	/// </summary>
	private bool IsIOS => Application.platform == RuntimePlatform.IPhonePlayer;

	/// <summary>
	/// Called again from SetCanSendPushRequist(true), so registering the channel has to be safe to
	/// repeat.
	/// </summary>
	private void InitPushNotificationService() {
		if (IsIOS) {
			IOSLocalNotification.InitNotification();
			return;
		}
		// Every Android notification below is sent to this single channel ID.
		AndroidNotificationCenter.RegisterNotificationChannel(
			new AndroidNotificationChannel(PUSH_CHANNEL_ID, "Jinx", "Jinx", Importance.Default));
	}

	/// <summary>
	/// The delay is in seconds and is added to UnbiasedTime's clock; the default of 5 fires almost
	/// at once.
	/// </summary>
	public void ScheduleLocalNotification(int _id, string _title, string _body, int _delay = 5)
	{
		DateTime fireTime = UnbiasedTime.Instance.Now().AddSeconds(_delay);
		// On iOS the last argument is false, so the entry fires once.
		if (IsIOS)
			IOSLocalNotification.NotificationMessage(_id.ToString(), _title, _body, fireTime, false);
		else
			AndroidNotificationCenter.SendNotificationWithExplicitID(new AndroidNotification(_title, _body, fireTime), PUSH_CHANNEL_ID, _id);
	}

	public void ScheduleLocalNotificationisRepeatDay(int _id, string _title, string _body, int _delay = 5)
	{
		// Fixes the repeat interval at one day, which is the only interval that repeats on iOS.
		ScheduleRepeatingNotification(_id, _title, _body, _delay, TimeSpan.FromDays(1));
	}

	// iOS's calendar trigger repeats only daily: a longer interval fires once there
	private void ScheduleRepeatingNotification(int _id, string _title, string _body, int _delay, TimeSpan _interval)
	{
		// The first firing is the delay from now; on Android, later firings follow at _interval.
		DateTime fireTime = UnbiasedTime.Instance.Now().AddSeconds(_delay);
		if (IsIOS)
			IOSLocalNotification.NotificationMessage(_id.ToString(), _title, _body, fireTime, _interval == TimeSpan.FromDays(1));
		else
			AndroidNotificationCenter.SendNotificationWithExplicitID(
				new AndroidNotification(_title, _body, fireTime, _interval), PUSH_CHANNEL_ID, _id);
	}

	/// <summary>
	/// Scheduling paths call this with the same ID before re-scheduling, so repeated calls leave
	/// one pending entry instead of stacking.
	/// </summary>
	public void CancelActiveLocalNotification(int _id)
	{
		if (IsIOS)
			IOSLocalNotification.CancelLoaclNotificationById(_id.ToString());
		else
			AndroidNotificationCenter.CancelNotification(_id);
	}

	public void CancelAllActiveLocalNotification()
	{
		if (IsIOS)
			IOSLocalNotification.CleanAllLoaclNotification();
		else
			AndroidNotificationCenter.CancelAllNotifications();
	}

	/// <summary>
	/// Returns the absolute difference between the two times, so the order of the arguments does
	/// not matter. Example: 10:00 and 20:00 on the same day give 10 hours, or 36000 seconds.
	/// </summary>
	private TimeSpan GetTimeSpan(DateTime _time1, DateTime _time2)
	{
		TimeSpan span1 = new TimeSpan(_time1.Ticks);
		TimeSpan span2 = new TimeSpan(_time2.Ticks);
		// Duration() drops the sign of the difference.
		return span1.Subtract(span2).Duration();
	}
	
	/// <summary>
	/// Debug dump of push and rating state; it indexes arr[2], so Day_Date must already hold the
	/// three-part string written by IniteEnterGameCount.
	/// </summary>
	public void CheckLog() {
		Debug.Log("推送弹窗----------------------------------------------------------------------------------");
		Debug.Log("是否推送过:" + GetCanSendPushRequist());
		Debug.Log("是否新手引导过：" + JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(1));
		Debug.Log("是否进过:" + (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10008)
		                             || JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10001)));
		Debug.Log("评分弹窗----------------------------------------------------------------------------------");
		Debug.Log("是否推送过:" + GetGradeIsPushed());
		Debug.Log("触发条件:" + canGrade[0] + "," +  canGrade[1] + "," + canGrade[2] + "," +  canGrade[3]);
		Debug.Log("下载游戏后第几天：" + JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetDownLoadGameDays());
		// Day_Date holds three day-of-month numbers in the order day before yesterday, yesterday,
		// today.
		string[] arr = SunnyPlayerPrefs.GetString(Day_Date).Split(',');
		Debug.Log("今天" + arr[2] + "玩:" + SunnyPlayerPrefs.GetInt(Day_Today) + " 昨天" + arr[1] + "玩" + SunnyPlayerPrefs.GetInt(Day_Yesterday) +
		          " 前天" + arr[0] + "玩" + SunnyPlayerPrefs.GetInt(Day_BeforeYesterday));
	}
	
	/// <summary>
	/// Returns the same diagnostics as CheckLog as one newline-separated string, and has the same
	/// need for a three-part Day_Date.
	/// </summary>
	public string GetLog() {
		string[] arr = SunnyPlayerPrefs.GetString(Day_Date).Split(',');
		return "是否推送过:" + GetGradeIsPushed() + "\n" + "条件:" +  canGrade[0] + "," +  canGrade[1] + "," + canGrade[2] + "," +  canGrade[3]
		 	+ "\n下载游戏后第几天：" + JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetDownLoadGameDays() +
		    "\n是否连续玩3天:" + GetThreeDayContinuePlay()+
		    "\n今天" + arr[2] + "玩:" + SunnyPlayerPrefs.GetInt(Day_Today) + " 昨天" + arr[1] + "玩" + SunnyPlayerPrefs.GetInt(Day_Yesterday) +
		    " 前天" + arr[0] + "玩" + SunnyPlayerPrefs.GetInt(Day_BeforeYesterday);
	}

	/// <summary>
	/// Queues a whole batch of dated reminders once per install: the persisted
	/// JINX_DORIS_LOVE_IS_PUSH_KEY flag is set after the batch, and later calls return early.
	/// </summary>
	private void CheckOneTimePush()
	{
		// Nothing is scheduled, and the flag is not set, while push is disabled, so the batch is
		// still pending once push is enabled.
		if (GetCanSendPushRequist() == false)
			return;
		
		if (SunnyPlayerPrefs.GetBool(JINX_DORIS_LOVE_IS_PUSH_KEY)) return;
		SevenDayPush();
		CheckPiKaSalePush();
		CheckWuShiSalePush();
		CheckDorisLoveEveryDayPush();
		CheckSkinPush();
		// Set only after every sub-step returns; each sub-step catches its own parse errors, so
		// one failure does not stop the flag from being written.
		SunnyPlayerPrefs.SetBool(JINX_DORIS_LOVE_IS_PUSH_KEY, true, true);
	}

	/// <summary>
	/// Queues one reminder for 8 PM on the calendar day six days from now. Example: at 10:00 on day
	/// D the delay is 6×86400 + 10×3600 = 554400 seconds.
	/// </summary>
	private void SevenDayPush()
	{
		if (GetCanSendPushRequist() == false)
			return;

		DateTime now = UnbiasedTime.Instance.Now();
		// AddDays keeps the time of day; only the month, day and year of the result are used to
		// build the target.
		DateTime nextFriday = now.AddDays(6);
		try
		{
			// Builds a month/day/year string with an AM/PM clock and parses it with the shared
			// cultureInfo, so the parse depends on that culture accepting this layout; any
			// exception is logged and nothing is queued.
			DateTime nextFriday7Pm =
				Convert.ToDateTime(nextFriday.Month + "/" + nextFriday.Day + "/" + nextFriday.Year + " 8:00:00 PM", cultureInfo);
			int nextFriday7PmSeconds = (int) GetTimeSpan(now, nextFriday7Pm).TotalSeconds;
			ScheduleLocalNotification(SEVEN_DAYS_PUSH,
				Title_SEVEN_DAY_PUSH(), Cont_SEVEN_DAY_PUSH(),
				nextFriday7PmSeconds);
		}
		catch (Exception ex)
		{
			Debug.Log("ex===" + ex);
		}
	}
	/// <summary>
	/// Queues 35 one-shot reminders at 9 PM, one for each of the next 35 days, with IDs 701..735
	/// and message texts cycling through seven keys.
	/// </summary>
	private void CheckDorisLoveEveryDayPush()
	{
		if (GetCanSendPushRequist() == false)
			return;
		DateTime now = UnbiasedTime.Instance.Now(); 
		DateTime tomorrow = now.AddDays(1);
		try
		{
			DateTime tomorrow7Pm =
				Convert.ToDateTime(tomorrow.Month + "/" + tomorrow.Day + "/" + tomorrow.Year + " 9:00:00 PM", cultureInfo);
			// The value parsed before the loop is overwritten on the first iteration; each
			// iteration reads a fresh now and computes its own target.
			int tomorrow7PMSeconds = 0;
			//明天起34天，连续35天推送
			for (int i = 0; i < MaxDaysDorisLovePUSH; i++)
			{
				now = UnbiasedTime.Instance.Now(); 
				// i+1 days ahead, so the first reminder lands tomorrow and the last one 35 days
				// out.
				tomorrow = now.AddDays(i+1);
				tomorrow7Pm =
					Convert.ToDateTime(tomorrow.Month + "/" + tomorrow.Day + "/" + tomorrow.Year + " 9:00:00 PM", cultureInfo);
				tomorrow7PMSeconds = (int) GetTimeSpan(now, tomorrow7Pm).TotalSeconds;
				// Passing i+1 makes Cont_DORIS_LOVE_PUSH cycle texts 1..7 over the 35 days.
				ScheduleLocalNotification(DORIS_LOVE_PUSH_DAYS_1 + i,
					Title_DORIS_LOVE_PUSH(), Cont_DORIS_LOVE_PUSH(i+1),
					tomorrow7PMSeconds);
			}
		}
		catch (Exception ex)
		{
			Debug.Log("ex===" + ex);
		}
	}
	/// <summary>
	/// Queues one reminder (ID 202) for 7 PM tomorrow, using the second-day title and text.
	/// </summary>
	private void CheckSkinPush()
	{
		if (GetCanSendPushRequist() == false)
			return;
		
		// startDays 1 with one push means only tomorrow is covered.
		int startIndex = DAY_PIFU_PUSH;
		int startDays = 1;
		int maxPUSH = 1;  
		PushListInfoForSomeDays(startIndex, startDays,maxPUSH, Title_SECOND_DAY_PUSH(), Cont_SECOND_DAY_PUSH());
	}
	
	
	/// <summary>
	/// Queues MaxDaysYIBAPUSH reminders (four by default) at 7 PM on days +4 through +7, with IDs
	/// 205 through 208.
	/// </summary>
	private void CheckPiKaSalePush() {
		
		if (GetCanSendPushRequist() == false)
			return;

		// Raising MaxDaysYIBAPUSH above 4 would run past ID 208 into IDs that have no constant
		// here.
		int startIndex = DAY_YIBA_PUSH_5;
		int startDays = 4;
		PushListInfoForSomeDays(startIndex, startDays, MaxDaysYIBAPUSH, Title_FOUR_DAY_YIBA_PUSH(), Cont_FOUR_DAY_YIBA_PUSH());
	}
	
	/// <summary>
	/// Queues MaxDaysWuShiPUSH reminders (two by default) at 7 PM on days +2 and +3, with IDs 203
	/// and 204.
	/// </summary>
	private void CheckWuShiSalePush() {
		
		if (GetCanSendPushRequist() == false)
			return;
		
		int startIndex = DAY_WUSHI_PUSH_3;
		int startDays = 2;
		PushListInfoForSomeDays(startIndex, startDays, MaxDaysWuShiPUSH, Title_TWO_DAY_WUSHI_PUSH(), Cont_TWO_DAY_WUSHI_PUSH());
	}

	/// <summary>
	/// Schedules MaxTimes one-shot reminders starting StartDays days from now, one per day at
	/// Clock, with IDs StartIndex..StartIndex+MaxTimes-1. Example: start 203, days 2 and times 2
	/// give ID 203 two days ahead and 204 three days ahead.
	/// </summary>
	private void PushListInfoForSomeDays(int StartIndex, int StartDays, int MaxTimes, string PushTiltle, string PushInfo, string Clock = " 7:00:00 PM")
	{
		//自从登录游戏的第三天，每天第四天的每天固定时候推送的信息
		// 暂时只能触发一次推送
		DateTime now = UnbiasedTime.Instance.Now(); 
		// Clock must begin with a space, since it is concatenated straight after the year.
		DateTime tomorrow = now.AddDays(1);
		try
		{
			DateTime tomorrow7Pm =
				Convert.ToDateTime(tomorrow.Month + "/" + tomorrow.Day + "/" + tomorrow.Year + Clock, cultureInfo);
			int tomorrow7PMSeconds = 0;
			// A parse failure inside the loop stops the rest of the batch, but the entries already
			// queued stay scheduled.
			for (int i = 0; i < MaxTimes; i++)
			{
				now = UnbiasedTime.Instance.Now(); 
				// Each iteration re-reads now so that the delay matches the clock at the moment of
				// scheduling.
				tomorrow = now.AddDays(StartDays + i);
				tomorrow7Pm =
					Convert.ToDateTime(tomorrow.Month + "/" + tomorrow.Day + "/" + tomorrow.Year + Clock, cultureInfo);
				tomorrow7PMSeconds = (int) GetTimeSpan(now, tomorrow7Pm).TotalSeconds;
				ScheduleLocalNotification(StartIndex + i, PushTiltle, PushInfo,
					tomorrow7PMSeconds);
			}
		}
		catch (Exception ex)
		{
			Debug.Log("ex===" + ex);
		}
	}
	
	/// <summary>
	/// Arms the two weekly event-start reminders; each one cancels and re-queues its own ID, so
	/// calling this again does not duplicate them.
	/// </summary>
	private void CheckSpeceilEventOpenPush()
	{
		CheckGirlEventStartPush();
		CheckJokerEventStartPush();
	}


	private void CheckGirlEventStartPush()
	{
		//只有进过新手引导才做推送
		if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(12) == false)	return;
		// Weekly reminder for Thursday at the default 8 PM, only after guide step 12 has occurred.
		GetLoopPushBydayofweek((int)DayOfWeek.Thursday, GIRL_EVENT_START_PUSH, Title_GIRL_EVNET_START_PUSH(), Cont_GIRL_EVNET_START_PUSH());
	}

	private void CheckJokerEventStartPush()
	{
		if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(12) == false)	return;
		// Overrides the default 8 PM with 2 PM for the Saturday reminder.
		string Clock = " 2:00:00 PM";
		GetLoopPushBydayofweek((int)DayOfWeek.Saturday, JORKER_EVENT_START_PUSH, Title_JOKER_EVNET_START_PUSH(), Cont_JOKER_EVNET_START_PUSH(), Clock);
	}

	private void CheckJokerEventEndPush()
	{
		//只有进过新手引导才做推送
		if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(12) == false)	return;
		// Weekly reminder for Monday at 8 PM, also gated on guide step 12.
		GetLoopPushBydayofweek((int)DayOfWeek.Monday, JORKER_EVENT_END_PUSH, Title_JOKER_EVNET_END_PUSH(), Cont_JOKER_EVNET_END_PUSH());
	}

	/// <summary>
	/// The DayOfWeek parameter is an int where Sunday is 0, matching System.DayOfWeek; the target
	/// always falls in the coming 1 to 13 days, never today.
	/// </summary>
	private void GetLoopPushBydayofweek(int DayOfWeek, int PushIdex, string PushTitle, string PushINFO, string Clock = " 8:00:00 PM" )
	{
		if (GetCanSendPushRequist() == false)
			return;
		
		// Clears any pending entry with this ID first, so re-arming replaces it.
		CancelActiveLocalNotification(PushIdex);
		
		DateTime now = UnbiasedTime.Instance.Now();
		// The "d" format yields the enum's number. Example: today is Wednesday (3) and the target
		// is Thursday (4), so 4 − 3 + 7 = 8 days ahead; today is Saturday (6) and the target is
		// Monday (1), so 1 − 6 + 7 = 2 days ahead.
		DateTime nextWeek = now.AddDays(DayOfWeek - Convert.ToInt32(now.DayOfWeek.ToString("d")) + 7);
		try
		{
			DateTime nextWeek7Pm =
				Convert.ToDateTime(nextWeek.Month + "/" + nextWeek.Day + "/" + nextWeek.Year + Clock, cultureInfo);
			int nextWeek7PmSeconds = (int) GetTimeSpan(now, nextWeek7Pm).TotalSeconds;
			
			// Requests a seven-day repeat; on iOS this interval is not daily, so the entry fires
			// only once until the next re-arm.
			ScheduleRepeatingNotification(PushIdex, PushTitle, PushINFO, nextWeek7PmSeconds, TimeSpan.FromDays(7));
		}
		catch (Exception ex)
		{
			Debug.Log("ex===" + ex);
		}
	}

	/// <summary>
	/// Daily counterpart of the weekly helper: it cancels the ID, then schedules a first firing
	/// tomorrow at Clock that repeats every day. This method has no try/catch, so a parse exception
	/// reaches the caller.
	/// </summary>
	private void GetLoopPushEveryDay(int PushIdex, string PushTitle, string PushINFO, string Clock)
	{
		if (GetCanSendPushRequist() == false)
			return;
		
		CancelActiveLocalNotification(PushIdex);
		
		DateTime now = UnbiasedTime.Instance.Now();
		// The first firing is always tomorrow, even when Clock is still ahead today.
		DateTime tomorrow = now.AddDays(1);
		DateTime tomorrow7Pm =
			Convert.ToDateTime(tomorrow.Month + "/" + tomorrow.Day + "/" + tomorrow.Year + Clock, cultureInfo);
		int tomorrow7PmSeconds = (int) GetTimeSpan(now, tomorrow7Pm).TotalSeconds;
		
		// Goes through the one-day repeat, which repeats on both platforms.
		ScheduleLocalNotificationisRepeatDay(PushIdex, PushTitle, PushINFO,
			tomorrow7PmSeconds);
	}

	/// <summary>
	/// Daily reminder at the start of the day, gated on guide step 12.
	/// </summary>
	private void CheckRefreshEventPush()
	{
		if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(12) == false)	return;
		// The hour is written as 0 together with an AM/PM designator; whether that parses depends
		// on cultureInfo.
		string Clock = " 0:00:00 AM";
		GetLoopPushEveryDay(EVENT_REFRESH_PUSH, Title_EVENT_REFRESH_PUSH(), Cont_EVENT_REFRESH_PUSH(), Clock);
	}

	/// <summary>
	/// Daily midday reminder; unlike the event reminders, it is not gated on any guide step, only
	/// on push permission inside GetLoopPushEveryDay.
	/// </summary>
	private void CheckEverydayMiddlePush()
	{
		// Like the refresh clock, this uses hour 0 with PM, and it relies on the culture's parser
		// to read it.
		string Clock = " 0:30:00 PM";
		GetLoopPushEveryDay(Everyday_MIDDAY_Tishi_PUSH, Title_EVERYDAY_MIDDAY_PUSH(), Cont_EVERYDAY_MIDDAY_PUSH(), Clock);
	}

	/// <summary>
	/// On first read, seeds the stored leave time with the current time formatted with cultureInfo,
	/// so the value returned is never missing.
	/// </summary>
	private string GetLastLeaveTime()
	{
		// The seed write passes false as its third argument, while SetLastLevaeTime passes true.
		if (!SunnyPlayerPrefs.HasKey(JINX_LAST_LEAVE_TIME))
		{
			SunnyPlayerPrefs.SetString(JINX_LAST_LEAVE_TIME, UnbiasedTime.Instance.Now().ToString(cultureInfo), false);
		}
		return SunnyPlayerPrefs.GetString(JINX_LAST_LEAVE_TIME);
	}

	/// <summary>
	/// Overwrites the stored leave time with the current unbiased time, in the same culture format
	/// that GetLastLeaveTime reads.
	/// </summary>
	private void SetLastLevaeTime()
	{

		SunnyPlayerPrefs.SetString(JINX_LAST_LEAVE_TIME, UnbiasedTime.Instance.Now().ToString(cultureInfo), true);
	}

	/// <summary>
	/// Enabling registers the platform channel again before the flag is stored, so notifications
	/// scheduled right afterwards have a channel.
	/// </summary>
	public void SetCanSendPushRequist(bool _canSend = true) 
	{
		// Disabling only stores the flag; reminders already queued are not cancelled here.
		if (_canSend)
		{
			InitPushNotificationService();
		}
		
		// The flag lives in the user service and is read back by every scheduling gate through
		// GetCanSendPushRequist.
		JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetCanSendPushRequist(_canSend);
	}

	/// <summary>
	/// Checked at the top of nearly every scheduling path; false turns those paths into no-ops.
	/// </summary>
	public bool GetCanSendPushRequist() {
		return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().GetCanSendPushRequist();
	}
	
	public void OpenGradeAppPage()
	{
	}
	
	/// <summary>
	/// Sets one of the four in-memory conditions; it does nothing while a rating prompt is still
	/// marked as shown, and the flags are lost when the app restarts.
	/// </summary>
	public void SetCanGrade(int _index) {
		// GetGradeIsPushed can also clear an expired shown flag, so this call may re-enable
		// conditions after thirty days.
		if (GetGradeIsPushed()) {
			return;
		}
		canGrade[_index] = true;
	}
	
	/// <summary>
	/// Returns "-1" while a prompt is marked as shown, otherwise "1" or "0" for the requested flag;
	/// _index must be 0 to 3.
	/// </summary>
	public string GetCanGrade(int _index) {
		if (GetGradeIsPushed()) {
			return "-1";
		}
		if (canGrade[_index]) {
			return "1";
		}
		else {
			return "0";
		}
	}
	/// <summary>
	/// 设置是否已经推送
	/// </summary>
	/// <param name="_canGrade"></param>
	public void SetGradeIsPushed(bool _canGrade) {
		JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetGradeIsPushed(_canGrade);
	}
	
	/// <summary>
	/// 设置是否可以在首页展示评分提示
	/// </summary>
	/// <param name="_canGrade"></param>
	public void SetGradeCanPushInHome(bool _canGrade)
	{
		JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetGradeCanPushInHome(_canGrade);
	}

	/// <summary>
	/// 是否可以在首页展示评分提示
	/// </summary>
	/// <returns></returns>
	public bool GetGradeCanPushInHome()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().GetGradeCanPushInHome();
	}
	
	/// <summary>
	/// Stores the tick value given by the caller; GetGradeIsPushed later reads it back through new
	/// DateTime(...), so it must be in DateTime ticks.
	/// </summary>
	public void SetLastShowGradeTime(long tick)
	{
		JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetLastShowGradeTime(tick);
	}

	/// <summary>
	/// 获取是否已经推送过评分
	/// </summary>
	/// <returns></returns>
	public bool GetGradeIsPushed()
	{
		// This getter has side effects: it may write a last-show time, or clear the shown flag
		// once it has expired.
		bool isPush = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().GetGradeIsPushed();
		if (isPush)
		{
			// A shown flag without a stored time gets the current server time, which starts its
			// thirty-day window now.
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().IsSetLastShowGradeTime())
			{
				//之前Bug不会存储，初始化存进去
				SetLastShowGradeTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.
					GetCurSvDateTime()));
			}
			else
			{
				// Truncated to midnight, so the window counts from the start of the day the prompt
				// was last shown.
				DateTime lastTime = 
					new DateTime(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().GetLastShowGradeTime()).Date;
				long nowTimeTick = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.
					SharedJinxServerTimeService.GetCurSvDateTime());
				// Example: shown at 15:00 on day D, the flag clears once the current ticks pass
				// 00:00 on day D+30, even if that is earlier than 15:00.
				if (lastTime.AddDays(30).Ticks < nowTimeTick)
				{
					// Clears the persisted flag so that later rating checks may show the prompt
					// again.
					SetGradeIsPushed(false);
					isPush = false;
				}
			}
		}
		return isPush;
	}

	/// <summary>
	/// 检测评分弹窗
	/// </summary>
	public void CheckCanSendGradePopups(string openWay, bool canShowWuQiHaoPing = false, Action onOpenHaoPing = null, Action _backBtnCallBack = null) {
		// Three gates: the caller must have armed CanShowGrade, no prompt may be shown within the
		// thirty-day window, and the remote setting IsCloseReview must be false.
		if (CanShowGrade == false || GetGradeIsPushed() == true || GameGate.sharedInstance.getCfgValBool("IsCloseReview"))
		{
			return;
		}
		// Disarmed before the popup opens, so a callback that re-enters this method returns at the
		// first gate.
		CanShowGrade = false;
		PopupHaoPingView(openWay, canShowWuQiHaoPing, onOpenHaoPing, _backBtnCallBack);
		// Marks the prompt as shown and stamps the server time; together these block further
		// prompts until GetGradeIsPushed's thirty-day check clears them.
		SetGradeIsPushed(true);
		SetGradeCanPushInHome(true);
		SetLastShowGradeTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
	}

	/// <summary>
	/// Chooses the rating UI by distribution channel: the game's own rating window, the system App
	/// Store prompt, or the Google Play in-app review flow.
	/// </summary>
	private void PopupHaoPingView(string openWay, bool canShowWuQiHaoPing, Action onOpenHaoPing, Action _backBtnCallBack)
	{
		// onOpenHaoPing is invoked only on branches that open the game's own window; the Google
		// and the global iOS branches never call it.
		switch (AppConstant.SunnyChannel)
		{
			// On TapTap the callback fires before either window opens.
			case SunnyChannel.TapTap:
			{
				// Runs before the branch choice, so callers are notified even when the default
				// window is used.
				onOpenHaoPing?.Invoke();
				if (canShowWuQiHaoPing && GameGate.sharedInstance.getCfgValBool("canShowWuQiHaoPing") && needShowWuQiHaoPing)
				{
					JinxCommonPopup.jinxCommonPopupInstance.ShowWuQiHaoPingWindows(openWay, _backBtnCallBack); //2023.6.13 五七刚上线的逻辑
				}
				else
				{
					JinxCommonPopup.jinxCommonPopupInstance.ShowHaoPingWindows(openWay, _backBtnCallBack); //2023.6.13 之前原来的逻辑
				}
				break;
			}
			// On iOS the callback fires only together with the game's own window; the system
			// appraise branch skips it.
			case SunnyChannel.iOS:
			{
				// needShowWuQiHaoPing returns false in this class, so this condition is false and
				// the system appraise path runs.
				if (canShowWuQiHaoPing && GameGate.sharedInstance.getCfgValBool("canShowWuQiHaoPing") && needShowWuQiHaoPing)
				{
					onOpenHaoPing?.Invoke();
					JinxCommonPopup.jinxCommonPopupInstance.ShowWuQiHaoPingWindows(openWay, _backBtnCallBack);
				}
				else
				{
					//苹果内置评分
					IOSHelper.shareInstance.ShowIOSAppraise();
				}
				break;
			}
			// Starts the Play in-app review coroutine; errors there are reported through popups,
			// not back to this caller.
			case SunnyChannel.Google:
			{
				// Google评分
				ShowGoogleGradePopups();
				break;
			}
			// Both global iOS channels go straight to the system rating prompt.
			case SunnyChannel.iOS_Global:
			case SunnyChannel.Mooncake_iOS_Global:
			{
				//苹果内置评分
				IOSHelper.shareInstance.ShowIOSAppraise();
				break;
			}
			// These Android channels always use the game's own rating window and notify the caller
			// first.
			case SunnyChannel.TapTap_Global:
			case SunnyChannel.Mooncake_Android_Global:
			case SunnyChannel.Mooncake_Android_Qoo:
			{
				onOpenHaoPing?.Invoke();
				JinxCommonPopup.jinxCommonPopupInstance.ShowHaoPingWindows(openWay, _backBtnCallBack); //2023.6.13 之前原来的逻辑;
				break;
			}
			// The mini-game channel only logs; no rating UI is opened.
			case SunnyChannel.Minigame: //Wechat
			{
				Debug.Log("微信小程序未实现");
				break;
			}
			default:
				Debug.Log("弹出了好评");
				break;
		}
	}

	/// <summary>
	/// true : 下架五七和天天 false : 什么都不做
	/// </summary>
	private bool needShowWuQiHaoPing => false;

	/// <summary>
	/// Starts the coroutine by its name string, so renaming GoogleReview without updating this
	/// string means the coroutine is never started.
	/// </summary>
	public void ShowGoogleGradePopups()
	{
		// Requires this component to be active, because StartCoroutine runs on this MonoBehaviour.
		StartCoroutine("GoogleReview");
	}
	
	/// <summary>
	/// Play review objects are kept in fields only for the length of one review flow.
	/// </summary>
	ReviewManager _reviewManager;
	PlayReviewInfo _playReviewInfo;
	/// <summary>
	/// Runs the two-step Play review: it first requests a review flow, then launches it with the
	/// returned info, and stops with a localized error popup if either step reports an error.
	/// </summary>
	IEnumerator GoogleReview()
	{
		// A new manager is made for each run.
		_reviewManager = new ReviewManager();

		// Request a review flow.
		var requestFlowOperation = _reviewManager.RequestReviewFlow();
		yield return requestFlowOperation;
		// A failed request ends the flow before launch, with the network-check message.
		if (requestFlowOperation.Error != ReviewErrorCode.NoError)
		{
		    Debug.LogError("Request flow Failed谷歌应用内评论：请求流程失败，" + requestFlowOperation.Error);
			string popupText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().
				GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork");
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupText);
			yield break;
		}

		// The launch step needs the review info returned by the request step, so the two steps
		// must run in this order.
		_playReviewInfo = requestFlowOperation.GetResult();
		// Launch the review flow.
		var launchFlowOperation = _reviewManager.LaunchReviewFlow(_playReviewInfo);
		yield return launchFlowOperation;
		// Both references are released once the launch completes, whether or not it succeeded.
		_playReviewInfo = null; // Reset the object
		_reviewManager = null;
		if (launchFlowOperation.Error != ReviewErrorCode.NoError)
		{
		    Debug.LogError("Launch flow Failed谷歌应用内评论：打开界面流程失败，" + launchFlowOperation.Error);
			string popupText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().
				GetLanguage("JinxCommonPopup_SimplePopup_GetPlayerInfoFail");
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupText);
		    yield break;
		}
		// The flow has finished. The API does not indicate whether the user
		// reviewed or not, or even whether the review dialog was shown. Thus, no
		// matter the result, we continue our app flow.
	}
	//===========================================
    
    public int GetTodayIsPlayedTurn()
    {
        // Number of rounds counted today by AddTodayPlayCount; it reads zero after the day rolls
        // over in IniteEnterGameCount.
        return SunnyPlayerPrefs.GetInt(Day_Today);
    }


    /// <summary>
    /// Keeps a rolling window of play counts for the last three calendar days, keyed only by
    /// day-of-month numbers in Day_Date, and returns early while a rating prompt is marked as
    /// shown.
    /// </summary>
    private void IniteEnterGameCount()
    {
    	// While skipped, the counters and dates keep their old values until the shown flag
    	// expires.
    	if (GetGradeIsPushed()) {
			return;
		}
    	DateTime now = UnbiasedTime.Instance.Now();
    	string DateArr;
    	// First run: dates are seeded as the days of month for now−2, now−1 and now, and all three
    	// counts start at zero.
    	if (!SunnyPlayerPrefs.HasKey(Day_Date)) {
    		// Example: on the 10th this stores "8,9,10".
    		DateArr= now.AddDays(-2).Day +","+ now.AddDays(-1).Day +"," + now.Day;
    		SunnyPlayerPrefs.SetString(Day_Date, DateArr, false);
    		SunnyPlayerPrefs.SetInt(Day_BeforeYesterday, 0, false);
    		SunnyPlayerPrefs.SetInt(Day_Yesterday, 0, false);
    		SunnyPlayerPrefs.SetInt(Day_Today, 0, false);
    	}
    	// From here on Day_Date is expected to split into exactly three integer parts.
    	DateArr = SunnyPlayerPrefs.GetString(Day_Date);
    	string[] DateArray = DateArr.Split(',');
    	// The window shifts only when the stored today differs from the current day of month;
    	// same-day calls leave it unchanged.
    	if (int.Parse(DateArray[2]) != now.Day) {
    		// Consecutive-day case. Example: stored "3,4,5" and now the 6th: 4 equals 6−2, so the
    		// counts move back one slot, and yesterday's slot then takes today's old count again,
    		// which gives "4,5,6".
    		if (int.Parse(DateArray[1]) == now.AddDays(-2).Day) {
    			DateArray[0] = DateArray[1];
    			DateArray[1] = DateArray[2];
    			SunnyPlayerPrefs.SetInt(Day_BeforeYesterday, SunnyPlayerPrefs.GetInt(Day_Yesterday), false);
    			SunnyPlayerPrefs.SetInt(Day_Yesterday, SunnyPlayerPrefs.GetInt(Day_Today), false);
    		} else {
    			// Gap case: the before-yesterday slot is reset to zero and re-dated to now−2.
    			DateArray[0] = now.AddDays(-2).Day +"";
    			SunnyPlayerPrefs.SetInt(Day_BeforeYesterday, 0, false);
    		}
    		// Still compares the stored today, not the shifted array, against yesterday's date.
    		if (int.Parse(DateArray[2]) == now.AddDays(-1).Day) {
    			DateArray[1] = DateArray[2];
    			SunnyPlayerPrefs.SetInt(Day_Yesterday, SunnyPlayerPrefs.GetInt(Day_Today), false);
    		} else {
    			// Example: stored "3,4,5" and now the 8th: 4 is not 6 and 5 is not 7, so the
    			// result is "6,7,8" with every count zero.
    			DateArray[1] = now.AddDays(-1).Day +"";
    			SunnyPlayerPrefs.SetInt(Day_Yesterday, 0, false);
    		}
    		// Today's count always restarts at zero on a new day.
    		DateArray[2] = now.Day +"";
    		SunnyPlayerPrefs.SetInt(Day_Today, 0, false);
    	}
    	// Written back and flushed even when nothing changed.
    	DateArr = string.Join(",", DateArray);
    	SunnyPlayerPrefs.SetString(Day_Date, DateArr, false);
    	SunnyPlayerPrefs.Flush();
    }
    /// <summary>
    /// Call once per finished round; the count is incremented and saved before CheckGamecount reads
    /// it.
    /// </summary>
    public void AddTodayPlayCount() {
    	int tmpInt = SunnyPlayerPrefs.GetInt(Day_Today);
    	tmpInt ++;
    	SunnyPlayerPrefs.SetInt(Day_Today, tmpInt, true);
    	// Depends on the count just written, so the increment has to stay before this call.
    	CheckGamecount();
    }
    /// <summary>
    /// Session-only counter of qualifying normal rounds; it is not persisted and it restarts at
    /// zero whenever an event round is recorded.
    /// </summary>
    int normalGameCount = 0;
    /// <summary>
    /// Sets rating condition 2 for any event round once today's count exceeds 3, and condition 1
    /// after the third normal round counted while today's count is above 3.
    /// </summary>
    private void CheckGamecount() {
	    // Decides by how the last game was started, not by anything passed to this method.
	    if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLastStartGameByWay() == GAMEPLAYMODE.JINXEVENT) {
		    normalGameCount = 0;
		    // "> 3" means the fourth round of the day or later, since the count already includes
		    // this round.
		    if (GetTodayIsPlayedTurn() > 3) {
		    	SetCanGrade(2);
		    }
	    } else {
		    if (GetTodayIsPlayedTurn() > 3) {
			    normalGameCount++;
		    	// Example: today's rounds 4, 5 and 6, all normal and in one session, bring
		    	// normalGameCount to 1, 2 and 3, so condition 1 is set on the sixth round.
		    	if (normalGameCount >2 ) {
		    		SetCanGrade(1);
		    	}
		    }
	    }
    }

    /// <summary>
    /// Zeros all three daily counts but leaves the Day_Date string unchanged, so the next day
    /// rollover still shifts normally.
    /// </summary>
    public void ResetCondition()
    {
    	SunnyPlayerPrefs.SetInt(Day_BeforeYesterday, 0, false);
    	SunnyPlayerPrefs.SetInt(Day_Yesterday, 0, false);
    	SunnyPlayerPrefs.SetInt(Day_Today, 0, false);
    	SunnyPlayerPrefs.Flush();
    }
    
    // 检测打开app前近2天是否连续玩
    private bool GetThreeDayContinuePlay() {
    	// True only when every tracked day, including today, has more than two rounds, that is at
    	// least three each.
    	bool isSet = false;
    	string DateArr = SunnyPlayerPrefs.GetString(Day_Date);
    	string[] DateArray = DateArr.Split(',');
    	// The dates are not checked here; the window's alignment relies on IniteEnterGameCount
    	// having run for the current day.
    	if (SunnyPlayerPrefs.GetInt(Day_Today) > 2 && SunnyPlayerPrefs.GetInt(Day_Yesterday) > 2 && SunnyPlayerPrefs.GetInt(Day_BeforeYesterday) > 2) {
    		isSet = true;
    	}
    	return isSet;
    }

    /// <summary>
    /// Resolved through the service factory on each access.
    /// </summary>
    private AdvertisingCollectionServiceImpl advertisingCollectionService =>
	    JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();

    /// <summary>
    /// 免费商店箱子推送
    /// </summary>
    public void notifyFreeMarketBox()
    {
	    // Replaces the free-coin reminder: it needs push permission and guide step 10200, then
	    // cancels the old entry and schedules a new one based on when the free coin becomes
	    // available.
	    if (GetCanSendPushRequist() == false)
		    return;
	    if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10200) == false)
		    return;
	    // Cancelled before the branch, so when no reminder is scheduled below, the old one is left
	    // cancelled.
	    CancelActiveLocalNotification(FREE_COIN_PUSH);
	    int FiveMinutes = 300;
	    int totalSeconds;
	    // Coin available now: remind in five minutes with the standard text.
	    if (FreeCoinWindowViewModel.CanGetFreeCoin)
	    {
		    totalSeconds = FiveMinutes;
		    ScheduleLocalNotification(FREE_COIN_PUSH, 
			    Title_FREE_COIN_PUSH(), Cont_FREE_COIN_PUSH(), totalSeconds);
	    }
	    else
	    {
		    // Uses the names as they stand: the claimed count is compared against the length of
		    // limitTimeSecond, and no reminder is set once the count reaches that length or the
		    // next time is negative.
		    int limitSecond = advertisingCollectionService.GetNumFreecoin;
		    int limitDays = AdvertisingCollectionServiceImpl.limitTimeSecond.Length;
		    if (limitSecond < limitDays && advertisingCollectionService.GetNextFreeCoinDateTime >= 0)
		    {
			    long pointTime = advertisingCollectionService.GetNextFreeCoinDateTime;
			    // The stored value is read as DateTime ticks and compared with the unbiased clock.
			    TimeSpan time = new DateTime(pointTime) - UnbiasedTime.Instance.Now();
			    int seconds = (int)time.TotalSeconds;
			    if (seconds > 0)
			    {
				    // Example: the coin unlocks in 600 seconds, so the reminder fires after 300 +
				    // 600 = 900 seconds; a time already passed (seconds ≤ 0) schedules nothing.
				    int delay = FiveMinutes + seconds;
				    ScheduleLocalNotification(FREE_COIN_PUSH,
					    Title_FREE_COIN_PUSH(),
					    Cont_FREE_COIN_TIMEUP_PUSH(), delay);
			    }
		    }
	    }
    }

    /// <summary>
    /// Stores whether the privacy consent was accepted; the value lives only in the user service.
    /// </summary>
    public void SeYinSiIsAgree(bool _canGetYS)//是否点击了同意隐私权限
    {
	    JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetYINSIIsPushed(_canGetYS);
    }

    /// <summary>
    /// Reads back the consent flag stored by SeYinSiIsAgree.
    /// </summary>
    public bool GetYinSiAgreeISPush()
    {
	    return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().GetYinSiIsPushed();
    }
}
