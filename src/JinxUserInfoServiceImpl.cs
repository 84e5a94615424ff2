/*
 * Stores and reads per-player state in SunnyPlayerPrefs: profile JSON and user id, audio ratios,
 * strength, event tickets and counters, sale push bookkeeping, monthly card data, coffee, and pay
 * and recharge totals. The key names come from GMKeys or from literal strings. The component is a
 * lazily created singleton whose Awake runs a first-run check 0.1 s later and starts a
 * once-per-second loop that flushes prefs every tenth tick while a UiPlayer exists. Many getters
 * write a default when their key is missing. Capped counters go through SetHaveMaxTimeCount, which
 * clamps them to a per-counter maximum.
 */
using Core.Kernel.Cipher;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PreviewLabs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JinxUserInfoServiceImpl : MonoBehaviour, JinxUserInfoService
{
	/// <summary>
	/// The key-name properties return a GMKeys member on every access. Static fields such as
	/// GET_LOVECHEST_TIME_KEY instead capture their GMKeys value once, at type initialization.
	/// </summary>
	private static string JINX_USER_DATA_ID_KEY
	{
		get
		{
			return GMKeys.K_USER_DATA;
		}
	}

	public static string FIRST_RUN_KEY
	{
		get
        {
			return GMKeys.K_F_RUN;
		}
	}

	private static string TOTAL_STRENGTH_KEY
	{
		get
		{
			return GMKeys.K_TOT_STR;
		}
	}

	private static string FREE_STRENGTH_KEY
	{
		get
		{
			return GMKeys.K_FS_TIMES;
		}
	}

	public static string JINX_EVENT_BUY_DAILYTICK_TIME_POINT_KEY = "JINX_EVENT_BUY_DAILYTICK_TIME_POINT_KEY";
	public static string GET_LOVECHEST_TIME_KEY = GMKeys.K_T_LOVE_C;
	public static string GET_HUANHUA_CARD_TIME_KEY
	{
		get
		{
			return GMKeys.K_HH_AD_T;
		}
	}
	public static string JINX_EVENT_WATCHAD_TIME_POINT_KEY 
	{ 
		get 
		{
			return GMKeys.K_EVT_AD_DATE;
		}
	}
	public static string isPush_Student_InHome = GMKeys.K_P_ST;
	public static string GET_WEAPON_WATCHAD_TODAY_KEY = GMKeys.K_TD_W_AD_;

	private static string JINX_USER_ID_KEY
    {
		get
        {
			return GMKeys.K_UID;
		}
	}
	private static string JINX_USER_INFO_KEY
    {
		get
        {
			return GMKeys.K_UINFO;
		}
	}

	private static string JINX_NICK_NAME_CHANGE_KEY
    {
		get
        {
			return GMKeys.K_N_IC;
		}
	}

	private static string JINX_EVENT_CAN_JOIN_COUNT
	{
		get
		{
			return GMKeys.K_FREE_EVT;
		}
	}

	private static string JINX_BGM_RATIO_KEY = GMKeys.K_B_RV;

	private static string JINX_AUDIO_EFFECT_RATIO_KEY = GMKeys.K_A_RV;

	private static string JINX_EVENT_WATCHAD_TIMES_KEY
	{
		get
		{
			return GMKeys.K_NW_EVT;
		}
	}
	/// <summary>
	/// These daily caps are the maxima passed to SetHaveMaxTimeCount. They are also the values
	/// returned when a counter key has never been written.
	/// </summary>
	public static int eventWatchADMaxTimesAday = 1;
	public static int eventBuyTicksTimesAday = 1;
	public static int eventGetDailyDiamondMaxTimes = 1;


	private static string JINX_EVENT_DAILYBUY_TIMES_KEY = "JINX_EVENT_DAILYBUY_TIMES_KEY";
	private static string RESET_KEY = "RESET_KEY";

	private static string JINX_EVENT_GOLD_JOINTICK_KEY {
		get { return GMKeys.K_EVT_GT; }
	}

	public static string SALE_REFRESH_TIME_POINT_KEY
	{
		get
		{
			return GMKeys.K_T_SALE_R;
		}
	}
	public static string SALE_FINISH_TIME_POINT_KEY
	{
		get
		{
			return GMKeys.K_END_SALE;
		}
	}
	public static string SALE_PUSH_MARKETSALE_ID_KEY
	{ 
		get 
		{
			return GMKeys.K_SALE_ID_O;
		} 
	}
	public static string SALE_PUSH_MARKETSALE_ID_KEY_NEW
	{
		get {
			return GMKeys.K_SALE_ID;
		}
	}
	public static string SALE_LAST_PUSH_MARKETSALE_ID_KEY_NEW
	{
		get
		{
			return GMKeys.K_SALE_LID;
		}
	}
	public static string SALE_LAST_PUSH_MARKETSALE_ID_KEY
	{ 
		get 
		{
			return GMKeys.K_SALE_LID_O;
		}
	}
	private static string SALE_SHOW_INHOME_TODAY {
		get
		{
			return GMKeys.K_D_VSALE;
		}
	}
	private static string WUSHIDAO_SALE_ISSHOW
	{
		get
		{
		 return GMKeys.K_VS_WSD;
		}
	}

	private static string SALE_COIN_IS_SEED
	{
		get
		{
			return GMKeys.K_C_SALE;
		}
	}

	private static string SALE_COIN_SHOW_INHOME
	{
		get
		{
			return GMKeys.K_VS_C;
		}
	}
	

	public static string BUY_DIAMONDDAILY_DAY_KEY
	{
		get
		{
			return GMKeys.K_T_BDD;
		}
	}

	private static string JINX_TOTAL_USE_MONEY_KEY
	{
		get
		{
			return GMKeys.K_TOT_RMB;
		}
	}

	private static string JINX_COIN_SALE_GIFT_BUY_NEW
	{
		get
		{
			return GMKeys.K_COIN_SALE;
		}
	}

	/// <summary>
	/// These instance fields hold key names. Each coin-sale and gem-sale entry is stored under its
	/// key concatenated with the sale ID, so every sale gets its own bool.
	/// </summary>
	private string JINX_GEM_SALE_GIFT_BUY_NEW = GMKeys.K_GEM_SALE;

	public static string NOT_UPDATEWUJIN_SCROE_KEY
	{
		get
		{
			return GMKeys.K_NUP;
		}
	}

	/// <summary>
	/// The time service is fetched through the factory on every access. Because of the `as` cast,
	/// it is null if the factory returns some other type.
	/// </summary>
	private TimeService gmTime { 
		get
        {
			return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService;
		} 
	}

	private string GET_SEE_MARKETCOINPAGE_DATETIME = GMKeys.K_MCP_DT;
	private string MARKETCOINPAGE_ISSEED = GMKeys.K_MCP_S;

	private static JinxUserInfoServiceImpl _sharedInstance;

	public static JinxUserInfoService SharedJinxUserInfoService
	{
		get
		{
			// Unity's overloaded bool check also treats a destroyed instance as missing, so a
			// fresh GameObject is created in that case. AddComponent runs Awake at once, which
			// starts both coroutines.
			if (!_sharedInstance) 
			{
				jinxUserInfoServiceObject = new GameObject("Default JinxUserInfoService");
				_sharedInstance = jinxUserInfoServiceObject.AddComponent<JinxUserInfoServiceImpl> ();
			}
			return _sharedInstance;
		}
	}

	private AdvertisingCollectionServiceImpl advertisingCollectionService 
	{ 
		get 
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();
		} 
	}

	static GameObject jinxUserInfoServiceObject;

	public static string BUY_YUEKA_DAY_KEY
	{
		get
		{
			return GMKeys.K_BMC_D;
		}
	}
	private string USER_HAVE_YUEKA_ = GMKeys.K_UH_YK;
	private string USER_BUY_YUEKA_TIMES_ = GMKeys.K_UB_YKT;
	private string FREECOINS_TRIPLE_CARD = GMKeys.K_FCTC_C;
	private string USER_HAVE_COFFEECOUNT = GMKeys.K_UH_CC;
	private string TOTAL_REBIRTHITEM_KEY = GMKeys.K_TOT_RI;
	private string USER_DAILYMISSION_COMPLETECOUNT = GMKeys.K_U_DM_CC;
	private string USER_ISOWN_SUBSCRIPTION = GMKeys.K_U_IO_SUB;
	private string OWNMOUTH_MEMORY = "K_OM_M";
	private string OWNEYES_MEMORY = GMKeys.K_OE_M;
	private string USER_PAYTIMES = GMKeys.K_U_PT;
	private string TotalRechargeAmount4AdCoin = GMKeys.K_TRA_AC;
	private static string key_Can_Get_DailyDiamond_num = GMKeys.K_DD_NUM;

	public static int MaxEventJoinCountOneDay
	{
		get
		{
			// This cap is recomputed on every read as the default character's AddMaxEventTicks
			// plus YueKaAddTickCount (currently 0) plus 2. For example, AddMaxEventTicks 1 gives a
			// cap of 3.
			int temp = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddMaxEventTicks + JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().YueKaAddTickCount() + 2;
			return temp;
		}
	}

	/// <summary>
	/// 86400 seconds is 24 hours.
	/// </summary>
	public static float SalelimitTimeSecond = 86400f;
	/// <summary>
	/// This array is the pool of refresh delays that RestSaleRfreshtime picks from.
	/// </summary>
	public static float[] SaleRefreshSecond = new float[] {3f };

	/// <summary>
	/// Counts one-second ticks of PulseRecordLoop, and only while a UiPlayer exists.
	/// </summary>
	int pulseCount;
	/// <summary>
	/// Day length used both by GetYueKaTimeEnd and GetYueCarEndDateTime.
	/// </summary>
	private int yuekaLimiteDays = 31;

	void Awake()
	{
		// The coroutine is started by its method name, so renaming DelayCheckFirstRunDelay would
		// silently stop the first-run check.
		StartCoroutine("DelayCheckFirstRunDelay");
		StartCoroutine(PulseRecordLoop());
	}

	private IEnumerator PulseRecordLoop()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			
			if (UiPlayer.sharedPlayer() != null) 
			{
				pulseCount++;
				// Every tenth counted tick triggers a flush, which is about every 10 seconds while
				// a player exists. Seconds without a player post JINX_ROAD_RETURN instead and do
				// not advance the count.
				if (pulseCount % 10 == 0) 
				{
					SunnyPlayerPrefs.Flush ();
				}
			} 
			else 
			{
				NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_ROAD_RETURN);
			}
		}
	}

	private IEnumerator DelayCheckFirstRunDelay()
	{
		// The 0.1 s wait means CheckFirstRun runs a short moment after Awake rather than inside
		// it.
		yield return new WaitForSeconds(0.1f);
		
		CheckFirstRun();
	}

	private void JinxUserInfoInitialize()
	{

	}

	public void SetCooldown(string TimeType, string time)
    {
		SunnyPlayerPrefs.SetString(TimeType, time, false);
    }

	private void CheckFirstRun() {
		// Only the first run, when FIRST_RUN_KEY is missing, writes that key and registers the two
		// sign-in daily offsets with arguments 1 and 2. The flush below runs on every call.
		if (!SunnyPlayerPrefs.HasKey(FIRST_RUN_KEY)) {
			SunnyPlayerPrefs.SetInt (FIRST_RUN_KEY, 0, false);
			//执行第一次
			gmTime.RegisterDailyAmountOffSet(JinxSignInServiceImpl.SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY, 1, 2);//默认是2开始
			gmTime.RegisterDailyAmountOffSet(JinxSignInServiceImpl.SIGN_IN_IS_COMPLETE_KEY, 1, 2);//默认是2开始
			IOSLocalNotification.FirstRun();
		}
		SunnyPlayerPrefs.Flush ();
	}

	public void CheckAndResetData()
	{
		// The chest countdown is registered only when no record exists under
		// TimeService.countLastTime plus the chest key, so an existing countdown is not restarted.
		if (!SunnyPlayerPrefs.HasKey(TimeService.countLastTime + JinxMarketChest.CD_CHEST_0_KEY))
		{
			gmTime.RegisterCountDown(JinxMarketChest.CD_CHEST_0_KEY, TimeService.CHEST_0_CD, 0);
		}

		// This applies only once the character's level is strictly above the unlock level for
		// "s011". If the open service reports the function as open, SetFunctionOpenStatus is
		// called and the method returns. Otherwise the literal "EVENT" reset key is deleted.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level > JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetUnlockSystemFunctionLevel("s011"))
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s011"))
            {
				JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().SetFunctionOpenStatus("s011");
				return;
            }
			SunnyPlayerPrefs.DeleteKey(RESET_KEY + "EVENT", true);
        }
	}

	public int GetRebirthItemCount()
    {
		// A missing key is seeded with 0 and the user data is saved remotely before the count is
		// returned.
		if (!SunnyPlayerPrefs.HasKey(TOTAL_REBIRTHITEM_KEY))
		{
			SunnyPlayerPrefs.SetInt(TOTAL_REBIRTHITEM_KEY, 0, true);
			JinxHttpClien.SharedJinxHttpClien().SaveUserData();
		}

		return SunnyPlayerPrefs.GetInt(TOTAL_REBIRTHITEM_KEY);
	}

	public void AddRebirthItemCount(int delta)
    {
		SunnyPlayerPrefs.SetInt(TOTAL_REBIRTHITEM_KEY, SunnyPlayerPrefs.GetInt(TOTAL_REBIRTHITEM_KEY) + delta, true);
		// Positive deltas are reported as gains. Zero and negative deltas go to RebirthItem_Use,
		// with the negative value passed as is. The total is saved remotely after either branch.
		if (delta > 0)
		{
			FlurryStatisticsGame.RebirthItem_Get(delta);
        }
		else
		{
			FlurryStatisticsGame.RebirthItem_Use(delta);
		}

		JinxHttpClien.SharedJinxHttpClien().SaveUserData();
	}

	//编辑器调用
	public bool GetJinxCoinSaleIsBuy(string _CoinSaleID)
	{
		// An ID that was never written reads as not bought.
		if (!SunnyPlayerPrefs.HasKey(JINX_COIN_SALE_GIFT_BUY_NEW + _CoinSaleID))
		{
			return false;
		}
		return SunnyPlayerPrefs.GetBool(JINX_COIN_SALE_GIFT_BUY_NEW + _CoinSaleID);
	}
	public void SetCoinSaleIsBuy(string _CoinSaleID, bool _isBuy)
	{
		SunnyPlayerPrefs.SetBool(JINX_COIN_SALE_GIFT_BUY_NEW + _CoinSaleID, _isBuy, true);
	}

	public bool GetJinxGemSaleIsBuy(string _CoinSaleID)
	{
		if (!SunnyPlayerPrefs.HasKey(JINX_GEM_SALE_GIFT_BUY_NEW + _CoinSaleID))
		{
			return false;
		}
		return SunnyPlayerPrefs.GetBool(JINX_GEM_SALE_GIFT_BUY_NEW + _CoinSaleID);
	}
	public void SetGemSaleIsBuy(string _CoinSaleID, bool _isBuy)
	{
		SunnyPlayerPrefs.SetBool(JINX_GEM_SALE_GIFT_BUY_NEW + _CoinSaleID, _isBuy, true);
	}

	public float GetBgmRatioValue()
	{
		float defaultRatio = 1;
		// A missing ratio key is derived from the K_B_IO bool. If that key is missing or true, the
		// ratio is 1; if it is false, the ratio is 0. That bool key is then deleted, and the
		// derived ratio is stored so this path runs only once.
		if (!SunnyPlayerPrefs.HasKey(JINX_BGM_RATIO_KEY))
		{
			// 新用户 - 状态缺失 - 读取初始化丢失的历史数据
			bool historyData = true;
			string oldKey = GMKeys.K_B_IO;
			if (SunnyPlayerPrefs.HasKey(oldKey))
            {
				historyData = SunnyPlayerPrefs.GetBool(oldKey);
				SunnyPlayerPrefs.DeleteKey(oldKey, false);
            }

			if (!historyData)
				defaultRatio = 0;

			SunnyPlayerPrefs.SetFloat(JINX_BGM_RATIO_KEY, defaultRatio, true);

			return defaultRatio;
		}
		else
		{
			return SunnyPlayerPrefs.GetFloat(JINX_BGM_RATIO_KEY);
		}
	}

	public void SetBgmRatioValue(float ratio, bool refreshNow = true)
	{
		// After storing the ratio, both the settings binder and the mixer are updated, so UI and
		// playback follow the new value.
		SunnyPlayerPrefs.SetFloat(JINX_BGM_RATIO_KEY, ratio, refreshNow);
		
		SettingDataBinder.ChangeBgmRatio(ratio);

		AudioMixerManager.ShareSingleTon.SetBgmVolume(ratio);
	}

	public float GetAudioEffectRatioValue()
	{
		float defaultRatio = 1;
		// Same one-time derivation as the BGM ratio, reading K_A_IO instead. A stored false there
		// yields 0, and anything else yields 1.
		if (!SunnyPlayerPrefs.HasKey(JINX_AUDIO_EFFECT_RATIO_KEY))
		{
			// 新用户 - 状态缺失 - 读取初始化丢失的历史数据
			bool historyData = true;
			string oldKey = GMKeys.K_A_IO;
			if (SunnyPlayerPrefs.HasKey(oldKey))
			{
				historyData = SunnyPlayerPrefs.GetBool(oldKey);
				SunnyPlayerPrefs.DeleteKey(oldKey, false);
			}

			if (!historyData)
				defaultRatio = 0;
			
			SunnyPlayerPrefs.SetFloat(JINX_AUDIO_EFFECT_RATIO_KEY, defaultRatio, true);

			return defaultRatio;
		}
		else
		{
			return SunnyPlayerPrefs.GetFloat(JINX_AUDIO_EFFECT_RATIO_KEY);
		}
	}

	public void SetAudioEffectRatioValue(float ratio, bool refreshNow = true)
	{
		SunnyPlayerPrefs.SetFloat(JINX_AUDIO_EFFECT_RATIO_KEY, ratio, refreshNow);	

		SettingDataBinder.ChangeSoundRatio(ratio);
		
		AudioMixerManager.ShareSingleTon.SetSoundVolume(ratio);
	}

	public string GetJinxUserId()
	{
		// An absent user ID is stored as "-1", so callers get "-1" rather than an empty value
		// before one is set.
		if(!SunnyPlayerPrefs.HasKey(JINX_USER_ID_KEY))
		{
			SunnyPlayerPrefs.SetString(JINX_USER_ID_KEY, "-1", false);
		}

		return SunnyPlayerPrefs.GetString(JINX_USER_ID_KEY);
	}

	public void SetJinxUserId(string userId)
	{
		SunnyPlayerPrefs.SetString(JINX_USER_ID_KEY, userId);
	}

	public string GetJinxUserInfo()
	{
		// An absent profile entry is stored as an empty string. GetUserIsLogIn, GetSelfIConName
		// and GetSelfNickName treat an empty string as having no profile.
		if(!SunnyPlayerPrefs.HasKey(JINX_USER_INFO_KEY))
		{
			SunnyPlayerPrefs.SetString(JINX_USER_INFO_KEY, "", false);
		}

		return SunnyPlayerPrefs.GetString(JINX_USER_INFO_KEY);
	}

	public void SetJinxUserInfo(string userInfo)
	{
		SunnyPlayerPrefs.SetString(JINX_USER_INFO_KEY, userInfo, true);
	}

	public void DeletJinxUserDataId()
    {
		SunnyPlayerPrefs.DeleteKey(JINX_USER_DATA_ID_KEY);
    }

	public bool GetNickNameIsChange()
	{
		if (!SunnyPlayerPrefs.HasKey(JINX_NICK_NAME_CHANGE_KEY))
		{
			SunnyPlayerPrefs.SetBool(JINX_NICK_NAME_CHANGE_KEY, false, true);
		}
		return SunnyPlayerPrefs.GetBool(JINX_NICK_NAME_CHANGE_KEY);
	}
	public void SetNickNameIsChange(bool isChange)
	{
		SunnyPlayerPrefs.SetBool(JINX_NICK_NAME_CHANGE_KEY, isChange, true);
	}

	//累加用户充值RMB的总数
	public void SaveUserMoney(int Money,bool NeedAddAdCoinRecharge = true, bool canFlush = true)
	{
		// Money is added in full to the total, while the ad-coin total gets Money / 100 in integer
		// division. For example, 1999 adds 1999 to the total and 19 to the ad-coin amount, and 99
		// adds 0.
		if (NeedAddAdCoinRecharge)
        {
			AddRechargeAmount4AdCoin( Money / 100);
        }

		SunnyPlayerPrefs.SetInt(JINX_TOTAL_USE_MONEY_KEY, SunnyPlayerPrefs.GetInt(JINX_TOTAL_USE_MONEY_KEY) + Money, canFlush);
	}

	public int GetUserChongzhi()
	{
		int totalRecharge = 0;
		if (SunnyPlayerPrefs.HasKey(JINX_TOTAL_USE_MONEY_KEY))
        {
			totalRecharge = SunnyPlayerPrefs.GetInt(JINX_TOTAL_USE_MONEY_KEY);
		}
		return totalRecharge;
	}

	/// <summary>
	/// 获取星星数量
	/// </summary>
	/// <returns></returns>
	public int GetStrengthCount()
	{
		// The initializer seeds a missing total with 5 before it is read.
		CheckAndInitializeStrength();
		return SunnyPlayerPrefs.GetInt(TOTAL_STRENGTH_KEY);
	}

	/// <summary>
	/// 增加星星数量
	/// </summary>
	/// <param name="delta">+增加 -减少</param>
	public void AddStrengthCount(int delta,bool type)
	{
		// Initializing first means a fresh user's first add builds on 5; for example, a delta of 3
		// gives 8. No lower bound is applied, so deltas can take the total below zero.
		CheckAndInitializeStrength();

		int strength = SunnyPlayerPrefs.GetInt(TOTAL_STRENGTH_KEY);

        // The `type` argument is passed straight through as the third SunnyPlayerPrefs argument.
        SunnyPlayerPrefs.SetInt(TOTAL_STRENGTH_KEY, strength + delta, type);
	}

	private void CheckAndInitializeStrength()
	{
		if(!SunnyPlayerPrefs.HasKey(TOTAL_STRENGTH_KEY))
		{
			SunnyPlayerPrefs.SetInt(TOTAL_STRENGTH_KEY, 5, true);
		}
	}

	/// <summary>
	/// 星星免费领取状态
	/// </summary>
	/// <returns></returns>
	public bool GetFreeState()
	{
		if (!SunnyPlayerPrefs.HasKey(FREE_STRENGTH_KEY))
		{
			SunnyPlayerPrefs.SetBool(FREE_STRENGTH_KEY, false, true);
		}
		return SunnyPlayerPrefs.GetBool(FREE_STRENGTH_KEY);
	}

	/// <summary>
	/// 设置星星免费领取状态
	/// </summary>
	/// <param name="value"></param>
	public void SetFreeState(bool value)
	{
		SunnyPlayerPrefs.SetBool(FREE_STRENGTH_KEY, value, true);
	}

	private int GetHaveMaxTimeCount(string _KEY,int StartNum)
	{
		// A missing key returns StartNum without storing it.
		if (!SunnyPlayerPrefs.HasKey(_KEY))
		{
			return StartNum;
		}
		return SunnyPlayerPrefs.GetInt(_KEY);
	}

	private void SetHaveMaxTimeCount(string _KEY,int MaxNum,int num)
	{
		// Values are clamped only from above. With MaxNum 1, num 3 stores 1, while num -2 is
		// stored unchanged as -2.
		if (num >= MaxNum)
		{
			SunnyPlayerPrefs.SetInt(_KEY, MaxNum, true);
		}
		else
		{
			SunnyPlayerPrefs.SetInt(_KEY, num, true);
		}
	}

	public int GetCanGetDailyDiamondTimes()
	{
		// The counter reads as 1 when it has never been set.
		return GetHaveMaxTimeCount(key_Can_Get_DailyDiamond_num, eventGetDailyDiamondMaxTimes);
	}

	public void SetCanGetDailyDiamondTimes(int num)
	{
		SetHaveMaxTimeCount(key_Can_Get_DailyDiamond_num, eventGetDailyDiamondMaxTimes, num);
	}


	#region event
	/// <summary>
	/// 活动给的票
	/// </summary>
	/// //返回活动门票
	public int GetEventGoldTicksCount()
	{
        return SunnyPlayerPrefs.GetInt(JINX_EVENT_GOLD_JOINTICK_KEY);

	}

	/// <summary>
	/// 设置报名活动门票
	/// </summary>
	/// <param name="num"></param>
	public void SetEventGoldTicksCount(int num)
    {
		if (!SunnyPlayerPrefs.HasKey(JINX_EVENT_GOLD_JOINTICK_KEY))
		{
			SunnyPlayerPrefs.SetInt(JINX_EVENT_GOLD_JOINTICK_KEY, 0, true);
		}
		SunnyPlayerPrefs.SetInt(JINX_EVENT_GOLD_JOINTICK_KEY, num, true);


	}

	/// <summary>
	/// 设置每日能从商店购买的次数
	/// </summary>
	/// <param name="num"></param>
	public void SetEventDailyBuyCount(int num)
	{
		SetHaveMaxTimeCount(JINX_EVENT_DAILYBUY_TIMES_KEY, eventBuyTicksTimesAday, num);
	}

	/// <summary>
	/// 获取每日能从商店购买的次数
	/// </summary>
	/// <returns></returns>
	public int GetEventDailyBuyCount()
	{
		return GetHaveMaxTimeCount(JINX_EVENT_DAILYBUY_TIMES_KEY, eventBuyTicksTimesAday);
	}

	public int GetEventWatchADCount()
	{
		// A stored value above the cap, for example 5 with cap 1, is rewritten to the cap and then
		// reread, so the result never exceeds eventWatchADMaxTimesAday.
		if (GetHaveMaxTimeCount(JINX_EVENT_WATCHAD_TIMES_KEY, eventWatchADMaxTimesAday) > eventWatchADMaxTimesAday)
		{
			SetEventWatchADCount(eventWatchADMaxTimesAday);
			return GetHaveMaxTimeCount(JINX_EVENT_WATCHAD_TIMES_KEY, eventWatchADMaxTimesAday);
		}
		return GetHaveMaxTimeCount(JINX_EVENT_WATCHAD_TIMES_KEY, eventWatchADMaxTimesAday);
	}

	public void SetEventWatchADCount(int num)
	{
		SetHaveMaxTimeCount(JINX_EVENT_WATCHAD_TIMES_KEY, eventWatchADMaxTimesAday, num);
	}

	public int GetEventCanJoinCount()
	{
        // Same cap-and-rewrite as the ad counter, but the cap is MaxEventJoinCountOneDay. That cap
        // is recomputed through the role service on every call here.
        if (GetHaveMaxTimeCount(JINX_EVENT_CAN_JOIN_COUNT, MaxEventJoinCountOneDay) > MaxEventJoinCountOneDay)
        {
			SetEventCanJoinCount(MaxEventJoinCountOneDay);
			return GetHaveMaxTimeCount(JINX_EVENT_CAN_JOIN_COUNT, MaxEventJoinCountOneDay);
        }
		return GetHaveMaxTimeCount(JINX_EVENT_CAN_JOIN_COUNT, MaxEventJoinCountOneDay);
	}

	public void SetEventCanJoinCount(int num)
    {
		SetHaveMaxTimeCount(JINX_EVENT_CAN_JOIN_COUNT, MaxEventJoinCountOneDay, num);
	}

	public void RefreshEventCanJoinCount()
    {
		// Only the judge timestamp under JinxEventListPageController.KEY_EVENT_JOIN_COUNT_JUGDE is
		// updated; the count itself is not reset here.
		gmTime.SetLastDateTime(JinxEventListPageController.KEY_EVENT_JOIN_COUNT_JUGDE);
	}

	#endregion

	#region sale
	//Sale
	public string GetSalePushID()
    {
		// The entry under SALE_PUSH_MARKETSALE_ID_KEY is deleted on every read and write, so only
		// the _NEW key ever holds the push ID. "-1" means no push is set.
		SunnyPlayerPrefs.DeleteKey(SALE_PUSH_MARKETSALE_ID_KEY);
		if (SunnyPlayerPrefs.HasKey(SALE_PUSH_MARKETSALE_ID_KEY_NEW))
		{
			return SunnyPlayerPrefs.GetString(SALE_PUSH_MARKETSALE_ID_KEY_NEW);
		}
		return "-1";
	}

	public void SetSalePushID(string _value)
	{
		SunnyPlayerPrefs.DeleteKey(SALE_PUSH_MARKETSALE_ID_KEY);
		SunnyPlayerPrefs.SetString(SALE_PUSH_MARKETSALE_ID_KEY_NEW, _value);
		// Setting a push ID also records it as the last pushed ID and clears the home-shown flag,
		// so the new sale can be shown in home again.
		SetLastSalePushID(_value);
		SetSaleIsShowInHome(false);
	}

	public string GetSaleLastPushID()
	{
		SunnyPlayerPrefs.DeleteKey(SALE_LAST_PUSH_MARKETSALE_ID_KEY);
		if (SunnyPlayerPrefs.HasKey(SALE_LAST_PUSH_MARKETSALE_ID_KEY_NEW))
		{
			return SunnyPlayerPrefs.GetString(SALE_LAST_PUSH_MARKETSALE_ID_KEY_NEW);
		}
		return "-1";
	}
	//保存上一次推荐的ID
	private void SetLastSalePushID(string _value)
	{
		SunnyPlayerPrefs.DeleteKey(SALE_LAST_PUSH_MARKETSALE_ID_KEY);
		SunnyPlayerPrefs.SetString(SALE_LAST_PUSH_MARKETSALE_ID_KEY_NEW, _value);
	}

	public long GetSaleFinshTime()
	{
		// Both time getters return -1 for an unset key. The stored longs are DateTime ticks, as
		// RestSaleRfreshtime writes them.
		if (SunnyPlayerPrefs.HasKey(SALE_FINISH_TIME_POINT_KEY))
		{
			return SunnyPlayerPrefs.GetLong(SALE_FINISH_TIME_POINT_KEY);
		}
		return -1;
	}

	public void SetSaleFinshTime(long _value)
	{
		SunnyPlayerPrefs.SetLong(SALE_FINISH_TIME_POINT_KEY, _value);
	}


	public long GetSaleRefreshTime()
	{
		if (SunnyPlayerPrefs.HasKey(SALE_REFRESH_TIME_POINT_KEY))
		{
			return SunnyPlayerPrefs.GetLong(SALE_REFRESH_TIME_POINT_KEY);
		}
		return -1;
	}

	public void SetSaleRefreshTime(long _value)
	{
		SunnyPlayerPrefs.SetLong(SALE_REFRESH_TIME_POINT_KEY, _value);
	}

	public void RestSaleRfreshtime()
	{
		// The current server time goes through FaLaoHuHang.JieFaLaoChang, and its result is used
		// as the tick count for the DateTime constructor.
		DateTime t = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));

		DateTime nr;

		if (SaleRefreshSecond != null)
        {
			// With the single-entry array, Range(0, 0) returns 0, so the delay is 3 seconds. The
			// 180-second fallback is used only when the array is null.
			int randoindex = UnityEngine.Random.Range(0, SaleRefreshSecond.Length - 1);
			nr = t.AddSeconds(SaleRefreshSecond[randoindex]);
		}
		else
        {
			nr = t.AddSeconds(180);
		}

		SetSaleRefreshTime(nr.Ticks);
		// After the next refresh point is stored, the finish time and the current push ID are
		// cleared, so no sale counts as active until a new one is pushed.
		SunnyPlayerPrefs.DeleteKey(SALE_FINISH_TIME_POINT_KEY);
		SunnyPlayerPrefs.DeleteKey(SALE_PUSH_MARKETSALE_ID_KEY_NEW);
	}

	public void DeleteRefreshKEY()
	{
		SunnyPlayerPrefs.DeleteKey(SALE_REFRESH_TIME_POINT_KEY);
	}

	public bool GetSaleIsShowInHome()
	{
		// Each of these show flags reads as false until it has been explicitly set to true.
		return SunnyPlayerPrefs.HasKey(SALE_SHOW_INHOME_TODAY) && SunnyPlayerPrefs.GetBool(SALE_SHOW_INHOME_TODAY);
	}

	public void SetSaleIsShowInHome(bool _isShow)
	{
		SunnyPlayerPrefs.SetBool(SALE_SHOW_INHOME_TODAY, _isShow);
	}
	public void SetWushiDaoIsShowInHome(bool _isShow)
	{
		SunnyPlayerPrefs.SetBool(WUSHIDAO_SALE_ISSHOW, _isShow);
	}

	public bool GettWushiDaoIsShowInHome()
	{
		return SunnyPlayerPrefs.HasKey(WUSHIDAO_SALE_ISSHOW) && SunnyPlayerPrefs.GetBool(WUSHIDAO_SALE_ISSHOW);
	}

	public void SetSaleCoinIsShowInHome(bool _isShow)
	{
		SunnyPlayerPrefs.SetBool(SALE_COIN_SHOW_INHOME, _isShow);
	}

	public bool GettSaleCoinIsShowInHome()
	{
		return SunnyPlayerPrefs.HasKey(SALE_COIN_SHOW_INHOME) && SunnyPlayerPrefs.GetBool(SALE_COIN_SHOW_INHOME);
	}

	public bool isNeedInitSaleCoin()
	{
		IList<JinxMarketSaleCoin> List = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketSaleCoinData();
		// The method returns true as soon as any configured coin sale is unbought. It returns
		// false when all are bought or the list is empty.
		for (int i = 0; i < List.Count; i++)
		{
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxCoinSaleIsBuy(List[i].CoinID))
			{
				return true;
			}
		}
		return false;
	}
	public bool isSaleCoinIsEnoughBuy(int NeedCoin)
	{
		IList<JinxMarketSaleCoin> List = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketSaleCoinData();
		for (int i = 0; i < List.Count; i++)
		{
			// An entry qualifies when it is unbought and its RewardCount plus SongRewardCount
			// reaches NeedCoin. For example, 800 + 200 qualifies for NeedCoin 1000, but 800 + 100
			// does not.
			if (List[i].RewardCount + List[i].SongRewardCount >= NeedCoin && !JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxCoinSaleIsBuy(List[i].CoinID))
			{
				return true;
			}
		}
		return false;
	}

	public bool isNeedInitSaleGem()
	{
		IList<JinxMarketSaleGemData> List = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllGemsSaleData();
		for (int i = 0; i < List.Count; i++)
		{
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxGemSaleIsBuy(List[i].GemID))
			{
				return true;
			}
		}
		return false;
	}

	public bool GetisSeeCoinSale()
	{
		return SunnyPlayerPrefs.HasKey(SALE_COIN_IS_SEED) && SunnyPlayerPrefs.GetBool(SALE_COIN_IS_SEED) ;

	}

	public void SetisSeeCoinSale(bool _isShow)
	{
		SunnyPlayerPrefs.SetBool(SALE_COIN_IS_SEED, _isShow);
	}

	public bool GetisNotUpScroe()
	{
		return SunnyPlayerPrefs.HasKey(NOT_UPDATEWUJIN_SCROE_KEY) && SunnyPlayerPrefs.GetBool(NOT_UPDATEWUJIN_SCROE_KEY) ;
	}
	public void SetisNotUpScroee(bool _isShow)
	{
		SunnyPlayerPrefs.SetBool(NOT_UPDATEWUJIN_SCROE_KEY, _isShow);
	}

	#endregion
	public bool GetIsSeedMarketCoinPageToday()
    {
		// When the stored date is past per IsAfterLastTime, the flag is first reset to false, so
		// the read below returns false. A missing key also reads as false.
		if (SunnyPlayerPrefs.HasKey(MARKETCOINPAGE_ISSEED))
        {
			if (CanSeeMarketCoinPage())
            {
				SetIsSeedMarketCoinPageToday(false);
			}
			return SunnyPlayerPrefs.GetBool(MARKETCOINPAGE_ISSEED);
        }
		else
        {
			return false;
        }
    }

	public void SetIsSeedMarketCoinPageToday(bool IsSeed)
	{
		SunnyPlayerPrefs.SetBool(MARKETCOINPAGE_ISSEED, IsSeed);
		// Only a true value stamps the view time, which the next day-check in
		// GetIsSeedMarketCoinPageToday compares against.
		if (IsSeed)
        {
			SetSeeMarketCoinPageTime();
		}
	}

	private void SetSeeMarketCoinPageTime()
    {
		gmTime.SetLastDateTime(GET_SEE_MARKETCOINPAGE_DATETIME);
	}

	private bool CanSeeMarketCoinPage()
    {
		return gmTime.IsAfterLastTime(GET_SEE_MARKETCOINPAGE_DATETIME);
	}

	public bool GetUserIsLogIn()
    {
		JObject json = null;
		string jsonStr = GetJinxUserInfo();
		// Empty or unparsable profile JSON leaves json null, and the result then depends only on
		// m_isThird. A parsed profile counts as logged in when isSign converts to the string
		// "true", or when m_isThird is set.
		if (!string.IsNullOrEmpty(jsonStr))
		{
			try
			{
				json = JObject.Parse(jsonStr);
			}
			catch (Exception ex)
			{
				Debug.Log("ex==="+ex);
			}
		}
		if (json != null)
		{
			string m_IsSign = "";
			if (json["isSign"] != null)
			{
				m_IsSign = json["isSign"].ToObject<string>();
			}
			return "true".Equals(m_IsSign) || SDKGameCenter.sharedInstance.m_isThird;
		}
		return SDKGameCenter.sharedInstance.m_isThird;
	}

	public bool GetUserHaveVipCard() 
	{
		// The flag written by SetUserHaveVipCard is not read here.
		return false;  //去月卡
	}

	public void SetUserHaveVipCard(bool Have)
	{
		SunnyPlayerPrefs.SetBool(USER_HAVE_YUEKA_, Have);
	}

	public int GetUserBuyYueKaTimes()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_BUY_YUEKA_TIMES_))
        {
			return 0;
		}
		return SunnyPlayerPrefs.GetInt(USER_BUY_YUEKA_TIMES_);
	}

	public void AddUserBuyYueKaTimes()
	{
		SunnyPlayerPrefs.SetInt(USER_BUY_YUEKA_TIMES_, GetUserBuyYueKaTimes()+1);
	}

	public int YueKaAddTickCount()
	{
		return 0;
	}

	public int YueKaAddFreeChestTimes()
	{
		return 0;
	}

	public int YueKaAddHuanHuaCount()
	{
		return 0;
	}

	public int GetFreeCoinsTripleCardCount()
	{ 
		return 0;
	}

	public void AddFreeCoinsTripleCardCount(int count)
	{
		// Because GetFreeCoinsTripleCardCount returns 0, this stores count itself rather than a
		// running sum.
		SunnyPlayerPrefs.SetInt(FREECOINS_TRIPLE_CARD, GetFreeCoinsTripleCardCount() + count);
	}

	void SetBuyYueKaDaysTime()
    {
		gmTime.SetLastDateTime(BUY_YUEKA_DAY_KEY);
	}

	public bool GetYueKaTimeEnd()
    {
		// The card counts as ended once DistanceDayLastTime from the recorded buy day exceeds 31,
		// so day 31 itself is still active.
		return (gmTime.DistanceDayLastTime(BUY_YUEKA_DAY_KEY)>yuekaLimiteDays);
	}

	public DateTime GetYueCarEndDateTime()
    {
		DateTime dateTime = gmTime.GetLastDateTime(BUY_YUEKA_DAY_KEY);
		DateTime curtime = dateTime.AddDays(yuekaLimiteDays);
		// The date is rebuilt as an "M/D/Y 0:00:00 AM" string and parsed with the server culture.
		// This drops the time of day, so a buy at 14:30 on day D yields midnight of day D+31.
		return Convert.ToDateTime(curtime.Month + "/" + curtime.Day + "/" + curtime.Year + " 0:00:00 AM", JinxServerTimeServiceImpl.cultureInfo);
	}

    public void SetMonthlyCardFunctionActive(bool Active)
    {
		SetUserHaveVipCard(Active);
        if (Active)
        {
			// Only activation stamps the buy day and increments the purchase count.
			SetBuyYueKaDaysTime();
			AddUserBuyYueKaTimes();
        }
		// YueKaAddTickCount and YueKaAddFreeChestTimes both return 0, so these lines rewrite the
		// current values. The join count passes through SetHaveMaxTimeCount and is clamped to
		// MaxEventJoinCountOneDay.
		SetEventCanJoinCount(GetEventCanJoinCount() + YueKaAddTickCount());
		advertisingCollectionService.SetCanGetFreeChestTimes(advertisingCollectionService.GetCanGetFreeChestTimes + YueKaAddFreeChestTimes());
    }

	/// <summary>
	/// 获取当前持有的Coffee数量
	/// </summary>
	/// <returns></returns>
	public int GetUserHaveCoffeeCount()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_HAVE_COFFEECOUNT))
		{
			return 0;
		}
		return SunnyPlayerPrefs.GetInt(USER_HAVE_COFFEECOUNT);
	}

	/// <summary>
	/// 增加咖啡数量
	/// </summary>
	/// <param name="Count"></param>
	public void AddUserCoffeeCount(int Count)
	{
		// Coffee, daily-mission and pay counters read as 0 when missing and grow by simple
		// read-add-write, with no cap.
		SunnyPlayerPrefs.SetInt(USER_HAVE_COFFEECOUNT, GetUserHaveCoffeeCount() + Count);
	}

	public void CleanUserGotCoffee()
    {
		SunnyPlayerPrefs.SetInt(USER_HAVE_COFFEECOUNT, 0);
	}

	public int GetUserCompleteDailyMissionCount()
	{
		if(!SunnyPlayerPrefs.HasKey(USER_DAILYMISSION_COMPLETECOUNT))
		{
			return 0;
		}
		return SunnyPlayerPrefs.GetInt(USER_DAILYMISSION_COMPLETECOUNT);
	}

	public void AddUserCompleteDailyMissionCount()
	{
		SunnyPlayerPrefs.SetInt(USER_DAILYMISSION_COMPLETECOUNT, GetUserCompleteDailyMissionCount() + 1);
	}
	public int GetUserPayTimes()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_PAYTIMES))
        {
			return 0;
        }
		return SunnyPlayerPrefs.GetInt(USER_PAYTIMES);
	}

	/// <summary>
	/// 累计用户购买的次数
	/// </summary>
	/// <param name="times"></param>
	public void AddUserPayTimes(int times)
	{
		int UPTimer = GetUserPayTimes() + times;
		SunnyPlayerPrefs.SetInt(USER_PAYTIMES, UPTimer);
	}

	#region AD

	public int GetRechargeAmount4AdCoin()
	{
		if(!SunnyPlayerPrefs.HasKey(TotalRechargeAmount4AdCoin))
        {
			// A missing amount is stored as 0 before reading, so AddRechargeAmount4AdCoin always
			// adds to a stored value.
			SetRechargeAmount4AdCoin(0);
		}
		return SunnyPlayerPrefs.GetInt(TotalRechargeAmount4AdCoin);

	}

	private void SetRechargeAmount4AdCoin(int amount)
    {
		SunnyPlayerPrefs.SetInt(TotalRechargeAmount4AdCoin, amount);
	}

	public void AddRechargeAmount4AdCoin(int amount)
    {
		SetRechargeAmount4AdCoin(GetRechargeAmount4AdCoin() + amount);
	}

	#endregion

	/// <summary>
	/// 获取自己的头像
	/// </summary>
	/// <returns></returns>
	public string GetSelfIConName()
	{
		// The default icon is GetMoRenICON(0), replaced by picString when the profile has one.
		// Exceptions thrown inside the try are logged and the default is kept.
		string ICON = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0);
		string jsonStr = GetJinxUserInfo();
		if (!string.IsNullOrEmpty(jsonStr))
		{
			JObject json = JObject.Parse(jsonStr);

			try
			{
				if (json["picString"] != null)
				{
					ICON = json["picString"].ToObject<string>();
				}
			}
			catch (Exception ex)
			{
				Debug.Log("ex==="+ex);
			}
			
		}
		return ICON;
	}
	/// <summary>
	/// 获取自己的昵称
	/// </summary>
	/// <returns></returns>
	public string GetSelfNickName()
	{
		string NICKNAME = "Doris";
		string jsonStr = GetJinxUserInfo();
		if (!string.IsNullOrEmpty(jsonStr))
		{
			JObject json = JObject.Parse(jsonStr);

			try
			{
				if (json["nickName"] != null)
				{
					// The nickName value passes through Base64Ex.Decode with newlines removed. On
					// a missing field or an exception, the fixed default name is returned.
					NICKNAME = Base64Ex.Decode(json["nickName"].ToObject<string>()).Replace("\n", "");
				}
			}
			catch (Exception ex)
			{
				Debug.Log("ex==="+ex);
			}
		}
		return NICKNAME;
	}

	public string GetCurRenLeiLevel(string JiaMiShiShiJianHaoMiao)
	{
		int userchongzhi=GetUserChongzhi();
		CountryLevel countryLevel= UserLocation.CountryLevel;
		// With an unknown country, only the recharge total decides: above 3000 gives A, above 600
		// gives B, otherwise C. For example, 700 gives "B|" plus the argument, passed to
		// FaLaoHuHang.JiaFaLao.
		if (countryLevel== CountryLevel.Unknown)
        {
            if (userchongzhi > 3000)
            {
				return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.A,JiaMiShiShiJianHaoMiao));
			}
			else if (userchongzhi > 600)
			{
				return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.B, JiaMiShiShiJianHaoMiao));
			}
			else
			{
				return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.C, JiaMiShiShiJianHaoMiao));
			}
		}
        else
        {
			int logintime = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays();
			// A recharge total above 3000 gives A regardless of country. Country A also gives A.
			if (userchongzhi > 3000)
			{
				return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.A,JiaMiShiShiJianHaoMiao));
			}
			else if (countryLevel == CountryLevel.A)
			{
				return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.A,JiaMiShiShiJianHaoMiao));
			}
			else if (countryLevel == CountryLevel.B)
			{
				// For country B, login days then decide. Above 600 with at most 45 days gives A,
				// and above 45 days gives B. At most 600 with more than 15 days gives C, and
				// otherwise B. For example, 700 with 30 days gives A, and 500 with 20 days gives
				// C.
				if (userchongzhi > 600)
				{
					if (logintime > 45)
					{
						return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.B, JiaMiShiShiJianHaoMiao));
					}
					else
					{
						return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.A, JiaMiShiShiJianHaoMiao));
					}
				}
				else if (logintime > 15)
				{
					return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.C, JiaMiShiShiJianHaoMiao));
				}
				else
				{
					return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.B, JiaMiShiShiJianHaoMiao));
				}
			}
			else
			{
				// Any other known country gives B above 600 and C otherwise.
				if (userchongzhi > 600)
				{
					return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.B, JiaMiShiShiJianHaoMiao));
				}
				else
				{
					return FaLaoHuHang.JiaFaLao(string.Format("{0}|{1}", CountryLevel.C, JiaMiShiShiJianHaoMiao));
				}
			}
		}
	}
}
