/*
 * Tracks the player's progress through two parallel level modes, the dark mode and the gold city
 * mode, and decides which of their levels are open, finished, rewarded or skippable. Per-level
 * completion, reward-claimed and start-count flags, plus one forward-only unlocked-level index per
 * mode, are stored in SunnyPlayerPrefs under GMKeys prefixes with the level number appended.
 * Unlock rules compare level reward data from the QuaviRia data service against values from the
 * ZuoLuo or game statistics services. Completing a level first tries to advance the unlock index
 * and then records the flag, and the status methods combine those stored values into a
 * TiaoZhanZhuangTai. A lazily created singleton on a load-surviving GameObject also holds
 * session-only flags for the active mode, the selected index and where a result screen came from.
 */
using System.Collections.Generic;
using PreviewLabs;
using BrireRel;
using BrireRel.GameCenter;
using UnityEngine;

public class GameLevelModeStatisticsServiceImpl : MonoBehaviour, GameLevelModeStatisticsService
{
	public static int UnlockGoldCityTravl
	{
		get
		{
			bool isTestFirstGoldCity = JinxServiceFactory.SharedJinxServiceFactory().isTestFirstGoldCity;
			return 1;
		}
	}

	/// <summary>
	/// With the test flag set the gold city mode opens at any maximum travel of 0 or more,
	/// otherwise at 2 or more (see isUnlockGoldCityMode).
	/// </summary>
	public static int UnlockGoldCityLessTravl
	{
		get
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().isTestFirstGoldCity)
			{
				return 0;
			}
			return 2;
		}
	}

	private static string DarkMode_GetReward = GMKeys.K_LM_GR;

	private static string DarkMode_Complete_HOMETIPS_Number = GMKeys.K_LM_HT;

	private static string DarkMode_Unlock_Level_Number = GMKeys.K_LM_UL;

	private static string DarkMode_Level_isComplete = GMKeys.K_LM_IC;

	private static string DarkMode_Level_StartTimes = GMKeys.K_LM_ST;

	/// <summary>
	/// Prefixes ending in an underscore and the others alike are joined directly with a level
	/// number to form one key per level.
	/// </summary>
	private static string GoldCityMode_GetReward_ = GMKeys.K_GC_GR_;

	private static string GoldCityMode_Complete_HOMETIPS_Number = GMKeys.K_GC_HT;

	private static string GoldCityMode_Unlock_Level_Number = GMKeys.K_GC_UL;

	private static string GoldCityMode_Level_isComplete_ = GMKeys.K_GC_IC_;

	private static string GoldCityMode_Level_StartTimes = GMKeys.K_GC_ST_;

	public static int DarkModeMaxAreaIndex = 9;

	public static int GoldCityModeMaxAreaIndex = 6;

	public static int DarkModeCanSkipStartTimes = 2;

	public static int GoldCityModeCanSkipStartTimes = 2;

	public static int UnlockDarkModeTravl = 4;

	public static int UnlockDarkModeATK = 7;

	/// <summary>
	/// Session-only state: these flags and indices live in memory and start at false or -1 after
	/// each launch.
	/// </summary>
	private bool isDarkMode;

	private int DarkModeIndex = -1;

	private bool isGoldCityMode;

	private int GoldCityModeIndex = -1;

	private bool ResultisFromDarkMode;

	private bool ResultisFromGoldCityMode;

	private static GameLevelModeStatisticsService _sharedInstance;

	private static GameObject GameLevelModeStatisticsObject;

	/// <summary>
	/// Cache for the highest dark level id; -1 means not yet computed.
	/// </summary>
	private int _Max = -1;

	private int _GoldCityMax = -1;

	/// <summary>
	/// Creates the host GameObject and component on first call; DontDestroyOnLoad keeps the same
	/// instance across scene loads.
	/// </summary>
	public static GameLevelModeStatisticsService SharedGameStatisticsService()
	{
		if (_sharedInstance == null)
		{
			GameLevelModeStatisticsObject = new GameObject("GameLevelModeStatistics");
			Object.DontDestroyOnLoad(GameLevelModeStatisticsObject);
			_sharedInstance = GameLevelModeStatisticsObject.AddComponent<GameLevelModeStatisticsServiceImpl>();
		}
		return _sharedInstance;
	}

	public bool isUnlockDarkMode()
	{
		if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= UnlockDarkModeATK)
		{
			return true;
		}
		return false;
	}

	public bool GetisDarkMode()
	{
		return isDarkMode;
	}

	public int GetDarkModeIndex()
	{
		return DarkModeIndex;
	}

	public void SetisDarkMode(bool _isDarkMode)
	{
		isDarkMode = _isDarkMode;
	}

	public void SetDarkModeIndex(int Index)
	{
		DarkModeIndex = Index;
	}

	/// <summary>
	/// Dark levels compare the owned ZuoLuo value, not travel, against the level's UnlockTravel.
	/// </summary>
	public bool GetDarkModeLevelTraveliSUnlock(int LevelNumb)
	{
		int unlockTravel = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxCurLevelRewardData(LevelNumb).UnlockTravel;
		if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= unlockTravel)
		{
			return true;
		}
		return false;
	}

	public bool GetDarkModeLevelisCompelet(int LevelNumb)
	{
		return SunnyPlayerPrefs.GetBool(DarkMode_Level_isComplete + LevelNumb);
	}

	public void SetDarkModeLevelisCompelet(int LevelNumb)
	{
		// The completion flag is read before it is written below, so the finish animation is
		// requested only the first time the highest level is completed.
		if (LevelNumb == GetDarkLevelModeMaxLevel() && !GetDarkModeLevelisCompelet(LevelNumb))
		{
			ElmeTiaDSer.SetNeedShowFinishDarkAnimation(needShow: true);
		}
		// Advancing the unlock index to LevelNumb + 1 only takes effect if that level passes the
		// checks in SetDarkModeUnlockIndex; completing the last level changes nothing here.
		SetDarkModeUnlockIndex(LevelNumb + 1);
		SunnyPlayerPrefs.SetBool(DarkMode_Level_isComplete + LevelNumb, pTrue: true, IsSave: true);
		MonoSingleton<SGGameCenter>.ShareSingleTon.ReportProgress(AchievementType.CompleteDarkLevel);
	}

	public bool GetDarkModeRewardisGet(int LevelNumb)
	{
		return SunnyPlayerPrefs.GetBool(DarkMode_GetReward + LevelNumb);
	}

	public void SetDarkModeRewardisGet(int LevelNumb)
	{
		SunnyPlayerPrefs.SetBool(DarkMode_GetReward + LevelNumb, pTrue: true, IsSave: true);
	}

	/// <summary>
	/// Example with unlock index 5: level 3 incomplete gives NOW, level 3 completed but unclaimed
	/// gives COMPLETED, completed and claimed gives PASS, and level 7 incomplete gives FEATURE.
	/// </summary>
	public TiaoZhanZhuangTai GetTiaoZhanZhuangTai(int LevelNumb)
	{
		bool darkModeLevelisCompelet = GetDarkModeLevelisCompelet(LevelNumb);
		bool darkModeRewardisGet = GetDarkModeRewardisGet(LevelNumb);
		// Any incomplete level at or below the unlock index counts as NOW, not only the level
		// equal to it.
		if (LevelNumb <= GetDarkModeUnlcokIndex() && !darkModeLevelisCompelet)
		{
			return TiaoZhanZhuangTai.NOW;
		}
		if (darkModeLevelisCompelet)
		{
			if (darkModeRewardisGet)
			{
				return TiaoZhanZhuangTai.PASS;
			}
			return TiaoZhanZhuangTai.COMPLETED;
		}
		GetDarkModeUnlcokIndex();
		return TiaoZhanZhuangTai.FEATURE;
	}

	public void SetisFromDarkModeResult(bool isTrue)
	{
		ResultisFromDarkMode = isTrue;
	}

	public bool GetisFromDarkModeResult()
	{
		return ResultisFromDarkMode;
	}

	public void SetHomeTipsDarkModeIndex(int Index)
	{
		SunnyPlayerPrefs.SetInt(DarkMode_Complete_HOMETIPS_Number, Index, true);
	}

	/// <summary>
	/// Missing key is seeded with 0 and saved, so later reads return that stored value.
	/// </summary>
	public int GetCompHomeTipsDarkModeIndex()
	{
		if (!SunnyPlayerPrefs.HasKey(DarkMode_Complete_HOMETIPS_Number))
		{
			SetHomeTipsDarkModeIndex(0);
		}
		return SunnyPlayerPrefs.GetInt(DarkMode_Complete_HOMETIPS_Number);
	}

	public void SetDarkModeUnlockIndex(int Index)
	{
		// The index only moves forward, stays within the configured level range and must meet the
		// level's unlock requirement; a failing call is silently ignored.
		if (Index >= GetDarkModeUnlcokIndex() && Index <= GetDarkLevelModeMaxLevel() && GetDarkModeLevelTraveliSUnlock(Index))
		{
			SunnyPlayerPrefs.SetInt(DarkMode_Unlock_Level_Number, Index, true);
		}
	}

	public int GetDarkModeUnlcokIndex()
	{
		// On first read the index is seeded with the first incomplete level from
		// GetcurDarkModeLevel and saved, so later reads no longer depend on completion flags.
		if (!SunnyPlayerPrefs.HasKey(DarkMode_Unlock_Level_Number))
		{
			SunnyPlayerPrefs.SetInt(DarkMode_Unlock_Level_Number, GetcurDarkModeLevel(), true);
		}
		return SunnyPlayerPrefs.GetInt(DarkMode_Unlock_Level_Number);
	}

	public bool CanWatchADUnlockDarkLevel(int Index)
	{
		// The highest level can never be skipped this way, since the comparison uses >=.
		if (Index >= GetDarkLevelModeMaxLevel())
		{
			return false;
		}
		// Skipping needs the level to be the current unlock index, its requirement met, and at
		// least DarkModeCanSkipStartTimes recorded starts (2 by default).
		if (GetDarkModeLevelTraveliSUnlock(Index) && Index == GetDarkModeUnlcokIndex() && GetDarkModeLevelStartTimes(Index) >= DarkModeCanSkipStartTimes)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Walks the configured list in its order and returns the first level not marked complete; when
	/// all are complete the last element is returned, so the list must be non-empty.
	/// </summary>
	public int GetcurDarkModeLevel()
	{
		IList<int> curLevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().CurLevelList();
		for (int i = 0; i < curLevelList.Count; i++)
		{
			if (!GetDarkModeLevelisCompelet(curLevelList[i]))
			{
				return curLevelList[i];
			}
		}
		return curLevelList[curLevelList.Count - 1];
	}

	public int GetDarkLevelModeMaxLevel()
	{
		// Scans the level list once and caches the largest id; if the list is empty the cache
		// stays -1 and the scan repeats on every call. Example: list [1, 4, 2] caches 4.
		if (_Max == -1)
		{
			IList<int> curLevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().CurLevelList();
			for (int i = 0; i < curLevelList.Count; i++)
			{
				if (curLevelList[i] > _Max)
				{
					_Max = curLevelList[i];
				}
			}
		}
		return _Max;
	}

	public void SetDarkModeLevelStartTimes(int level)
	{
		// The start count is capped at the skip threshold: with 2 it goes 0, 1, 2 and then stays
		// at 2.
		if (GetDarkModeLevelStartTimes(level) < DarkModeCanSkipStartTimes)
		{
			SunnyPlayerPrefs.SetInt(DarkMode_Level_StartTimes + level, GetDarkModeLevelStartTimes(level) + 1, true);
		}
	}

	private int GetDarkModeLevelStartTimes(int level)
	{
		return SunnyPlayerPrefs.GetInt(DarkMode_Level_StartTimes + level);
	}

	public bool isUnlockGoldCityMode()
	{
		// Unlike the dark mode gate, this compares the player's maximum travel from the game
		// statistics service.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("") >= UnlockGoldCityLessTravl)
		{
			return true;
		}
		return false;
	}

	public bool isCompeletGoldeCityFightBthGuide()
	{
		// Level 0 of the gold city mode serves as the completion marker for this check.
		return GetGoldCityModeLevelisCompelet(0);
	}

	public bool GetisGoldCityMode()
	{
		return isGoldCityMode;
	}

	public void SetisGoldCityMode(bool _isGoldCityMode)
	{
		isGoldCityMode = _isGoldCityMode;
	}

	public int GetGoldCityModeIndex()
	{
		return GoldCityModeIndex;
	}

	public void SetGoldCityModeIndex(int Index)
	{
		GoldCityModeIndex = Index;
	}

	/// <summary>
	/// Gold city levels compare maximum travel, not the ZuoLuo value used by dark levels.
	/// </summary>
	public bool GetGoldCityModeLevelTraveliSUnlock(int LevelNumb)
	{
		int Count = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxGoldCityCurLevelRewardData(LevelNumb).UnlockTravel;
		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("") >= Count)
		{
			return true;
		}
		return false;
	}

	public bool GetGoldCityModeLevelisCompelet(int LevelNumb)
	{
		return SunnyPlayerPrefs.GetBool(GoldCityMode_Level_isComplete_ + LevelNumb);
	}

	public void SetGoldCityModeLevelisCompelet(int LevelNumb)
	{
		// Reading the flag before it is set makes the finish animation fire only on the first
		// completion of the highest level.
		if (LevelNumb == GetGoldCityLevelModeMaxLevel() && !GetGoldCityModeLevelisCompelet(LevelNumb))
		{
			ElmeTiaDSer.SetNeedShowFinishGoldCityAnimation(needShow: true);
		}
		SetGoldCityModeUnlockIndex(LevelNumb + 1);
		SunnyPlayerPrefs.SetBool(GoldCityMode_Level_isComplete_ + LevelNumb, pTrue: true, IsSave: true);
		// Each completion is also reported to FlurryStatisticsGame with the level number,
		// including repeats of an already completed level.
		FlurryStatisticsGame.GuideLightCompleteJindu(LevelNumb);
	}

	public bool GetGoldCityModeRewardisGet(int LevelNumb)
	{
		return SunnyPlayerPrefs.GetBool(GoldCityMode_GetReward_ + LevelNumb);
	}

	public void SetGoldCityModeRewardisGet(int LevelNumb)
	{
		SunnyPlayerPrefs.SetBool(GoldCityMode_GetReward_ + LevelNumb, pTrue: true, IsSave: true);
	}

	public void SetisFromGoldCityModeResult(bool isTrue)
	{
		ResultisFromGoldCityMode = isTrue;
	}

	public bool GetisFromGoldCityModeResult()
	{
		return ResultisFromGoldCityMode;
	}

	public void SetHomeTipsGoldCityIndex(int Index)
	{
		SunnyPlayerPrefs.SetInt(GoldCityMode_Complete_HOMETIPS_Number, Index, true);
	}

	public int GetCompHomeTipsGoldCityIndex()
	{
		if (!SunnyPlayerPrefs.HasKey(GoldCityMode_Complete_HOMETIPS_Number))
		{
			SetHomeTipsGoldCityIndex(0);
		}
		return SunnyPlayerPrefs.GetInt(GoldCityMode_Complete_HOMETIPS_Number);
	}

	public int GetcurGoldCityModeLevel()
	{
		IList<int> curGoldCityLevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().CurGoldCityLevelList();
		for (int i = 0; i < curGoldCityLevelList.Count; i++)
		{
			if (!GetGoldCityModeLevelisCompelet(curGoldCityLevelList[i]))
			{
				return curGoldCityLevelList[i];
			}
		}
		return curGoldCityLevelList[curGoldCityLevelList.Count - 1];
	}

	public int GetGoldCityLevelModeMaxLevel()
	{
		if (_GoldCityMax == -1)
		{
			IList<int> curGoldCityLevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().CurGoldCityLevelList();
			for (int i = 0; i < curGoldCityLevelList.Count; i++)
			{
				if (curGoldCityLevelList[i] > _GoldCityMax)
				{
					_GoldCityMax = curGoldCityLevelList[i];
				}
			}
		}
		return _GoldCityMax;
	}

	public void SetGoldCityModeUnlockIndex(int Index)
	{
		// Same forward-only, in-range and requirement checks as the dark mode; an analytics unlock
		// event is sent only when the index is actually written.
		if (Index >= GetGoldCityModeUnlcokIndex() && Index <= GetGoldCityLevelModeMaxLevel() && GetGoldCityModeLevelTraveliSUnlock(Index))
		{
			SunnyPlayerPrefs.SetInt(GoldCityMode_Unlock_Level_Number, Index, true);
			FlurryStatisticsGame.GuideLightUnlockJindu(Index);
		}
	}

	public int GetGoldCityModeUnlcokIndex()
	{
		if (!SunnyPlayerPrefs.HasKey(GoldCityMode_Unlock_Level_Number))
		{
			// The first read seeds the index with the first incomplete gold city level and saves
			// it.
			SunnyPlayerPrefs.SetInt(GoldCityMode_Unlock_Level_Number, GetcurGoldCityModeLevel(), true);
		}
		return SunnyPlayerPrefs.GetInt(GoldCityMode_Unlock_Level_Number);
	}

	private int GetGoldCityModeLevelStartTimes(int level)
	{
		return SunnyPlayerPrefs.GetInt(GoldCityMode_Level_StartTimes + level);
	}

	public void SetGoldCityModeLevelStartTimes(int level)
	{
		// Caps the stored start count at GoldCityModeCanSkipStartTimes, so further starts leave it
		// unchanged.
		if (GetGoldCityModeLevelStartTimes(level) < GoldCityModeCanSkipStartTimes)
		{
			SunnyPlayerPrefs.SetInt(GoldCityMode_Level_StartTimes + level, GetGoldCityModeLevelStartTimes(level) + 1, true);
		}
	}

	public bool CanWatchADUnlockGoldCityLevel(int Index)
	{
		if (Index >= GetGoldCityLevelModeMaxLevel())
		{
			return false;
		}
		// True only for the current unlock index below the highest level, with its requirement met
		// and enough recorded starts.
		if (GetGoldCityModeLevelTraveliSUnlock(Index) && Index == GetGoldCityModeUnlcokIndex() && GetGoldCityModeLevelStartTimes(Index) >= GoldCityModeCanSkipStartTimes)
		{
			return true;
		}
		return false;
	}

	public TiaoZhanZhuangTai GetGoldCityTiaoZhanZhuangTai(int LevelNumb)
	{
		bool goldCityModeLevelisCompelet = GetGoldCityModeLevelisCompelet(LevelNumb);
		bool goldCityModeRewardisGet = GetGoldCityModeRewardisGet(LevelNumb);
		// Status follows the same rules as the dark mode: NOW for incomplete levels up to the
		// unlock index, PASS or COMPLETED by reward state, otherwise FEATURE.
		if (LevelNumb <= GetGoldCityModeUnlcokIndex() && !goldCityModeLevelisCompelet)
		{
			return TiaoZhanZhuangTai.NOW;
		}
		if (goldCityModeLevelisCompelet)
		{
			if (goldCityModeRewardisGet)
			{
				return TiaoZhanZhuangTai.PASS;
			}
			return TiaoZhanZhuangTai.COMPLETED;
		}
		GetGoldCityModeUnlcokIndex();
		return TiaoZhanZhuangTai.FEATURE;
	}

	/// <summary>
	/// Returns the raw requirement from reward data, which GetDarkModeLevelTraveliSUnlock compares
	/// against the ZuoLuo value.
	/// </summary>
	public int GetDarkLevelUnlockTravelFromLevel(int LvIndex)
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxCurLevelRewardData(LvIndex).UnlockTravel;
	}

	public int GetGoldCityLevelUnlockTravelFromLevel(int LvIndex)
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxGoldCityCurLevelRewardData(LvIndex).UnlockTravel;
	}
}
