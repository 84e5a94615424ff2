/*
 * Manages daily sign-in rewards and streak counters. All progress lives in SunnyPlayerPrefs keys,
 * and the time service decides whether a day's slot is still open. LoadSignInPrize must run before
 * any prize lookup, because both the seven-day and monthly modes index into the table it fills.
 * The monthly mode keeps each signed day as one bit of an integer, and CheckMonthChange clears
 * that record when the stored month differs from the current one. The seven-day mode counts
 * completed days and cycles through four prize groups of seven rows, while separate counters track
 * consecutive sign-ins per weapon id and consecutive logins with a best-ever value.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;

public class JinxSignInServiceImpl : JinxSignInService
{
	/// <summary>
	/// Stays null until LoadSignInPrize runs, so any prize lookup made before loading fails.
	/// </summary>
	private IList<SignInPrize> allSignInPrize;

	/// <summary>
	/// Looked up through the factory on every access rather than cached in a field.
	/// </summary>
	private ITimeService timeService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
		}
	}

	public static string SIGN_IN_IS_COMPLETE_KEY
	{
		get
		{
			return GMKeys.K_S_IC;
		}
	}

	public static string SIGN_IN_TOTAL_DAY_KEY
	{
		get
		{
			return GMKeys.K_S_TOT_D;
		}
	}

	public static string SIGN_IN_MONTH_KEY
	{
		get
		{
			return GMKeys.K_SIGN_M;
		}
	}

	public static string SIGN_IN_MONTH_RECORD_KEY
	{
		get
		{
			return GMKeys.K_S_MTH_R;
		}
	}

	public static string SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY
	{
		get
		{
			return GMKeys.K_S_CU_D7;
		}
	}

	public static string SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY
	{
		get
		{
			return GMKeys.K_SIGN_D7;
		}
	}

	public static string SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY
	{
		get
		{
			return GMKeys.K_S_PRIZE;
		}
	}

	private RenWuJianTingManager mRenWuJianTingManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
		}
	}

	/// <summary>
	/// Same service as timeService, cast with as, so it is null if the service is some other
	/// ITimeService implementation.
	/// </summary>
	private TimeService gmTime
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService;
		}
	}

	private string LIANXU_SIGNIN_TOTAL_DAY = GMKeys.K_S_L_TOT_D;

	private string LIANXU_LOGIN_TOTAL_DAY = GMKeys.K_L_LG_TOT_D;

	private string LIANXU_LOGIN_HISTORY_BEST_DAY = GMKeys.K_H_L_LG_BD;

	public static string SIGN_IN_TOTAL_DAY_NEW_KEY = GMKeys.K_S_TOT_D_N;

	public static string SIGN_IN_DAY_DATA_KEY_KEY = GMKeys.K_T_SI_DATA;

	public void LoadSignInPrize()
	{
		allSignInPrize = new List<SignInPrize>();
		string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("SignInList", true).Split('\n');
		int tableEnd = 0;
		// Finds where the table ends. At the first empty line, tableEnd becomes the index just
		// past it, or the array length if that line is last. With no empty line it equals
		// array.Length. For example, lines header, a, b, empty, empty give tableEnd 4.
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].Length == 0)
			{
				tableEnd = ((i + 1 < array.Length) ? (i + 1) : array.Length);
				break;
			}
			tableEnd = array.Length;
		}
		for (int j = 1; j < tableEnd; j++)
		{
			SignInPrize signInPrize = new SignInPrize();
			// Stops reading at the empty line that ended the table, or at a line holding only
			// whitespace.
			if (array[j].Trim().Length == 0)
			{
				break;
			}
			// Fields may be separated by tabs or spaces, and the split result is passed through
			// DeleteBlank before fields are read by position.
			char[] separator = new char[2] { '\t', ' ' };
			string[] fields = array[j].Split(separator);
			fields = DeleteStringBlank.DeleteBlank(fields);
			// Column order is prize type, count, ad reward type, ad reward count. int.Parse throws
			// if a count column is not a number.
			string prizeType = fields[0];
			signInPrize.prizeTypeNumber = prizeType;
			int prizeCount = int.Parse(fields[1]);
			signInPrize.count = prizeCount;
			signInPrize.WatchADRewardType = fields[2];
			signInPrize.WatchADRewardCount = int.Parse(fields[3]);
			allSignInPrize.Add(signInPrize);
		}
	}

	public IList<SignInPrize> GetAllSignInPrize()
	{
		return allSignInPrize;
	}

	public IList<SignInPrize> GetCurrentSevenDaysModeSignPrize()
	{
		IList<SignInPrize> list = new List<SignInPrize>();
		int sevenDaysModeSignInTotalDays = GetSevenDaysModeSignInTotalDays();
		if (GetSevenDaysModeTodayIsCanSignIn())
		{
		}
		int sevenDaysModePrizeGroup = GetSevenDaysModePrizeGroup();
		// Group g takes rows 7g to 7g+6, so group 2 gives rows 14 to 20 and group 3 needs at least
		// 28 rows. Any other group value yields an empty list.
		if (sevenDaysModePrizeGroup == 0)
		{
			for (int i = 0; i < 7; i++)
			{
				list.Add(allSignInPrize[i]);
			}
		}
		else if (sevenDaysModePrizeGroup == 1)
		{
			for (int j = 7; j < 14; j++)
			{
				list.Add(allSignInPrize[j]);
			}
		}
		else if (sevenDaysModePrizeGroup == 2)
		{
			for (int k = 14; k < 21; k++)
			{
				list.Add(allSignInPrize[k]);
			}
		}
		else if (sevenDaysModePrizeGroup == 3)
		{
			for (int l = 21; l < 28; l++)
			{
				list.Add(allSignInPrize[l]);
			}
		}
		return list;
	}

	public int GetSevenDaysModePrizeGroup()
	{
		// A missing key is seeded with group 0, so the first read returns the first seven prizes.
		if (!SunnyPlayerPrefs.HasKey(SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY))
		{
			SunnyPlayerPrefs.SetInt(SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY, 0, false);
		}
		return SunnyPlayerPrefs.GetInt(SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY);
	}

	public void ChangeSevenDaysModePrizeGroup()
	{
		int sevenDaysModePrizeGroup = GetSevenDaysModePrizeGroup();
		// Cycles 0, 1, 2, 3 and then wraps from 3 back to 0.
		if (sevenDaysModePrizeGroup < 3)
		{
			sevenDaysModePrizeGroup++;
		}
		else
		{
			sevenDaysModePrizeGroup = 0;
		}
		SunnyPlayerPrefs.SetInt(SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY, sevenDaysModePrizeGroup, false);
	}

	public bool GetSevenDaysModeTodayIsCanSignIn()
	{
		// The counter starts at 1 and rises once per sign-in, so after seven sign-ins it reads 8
		// and this mode stays closed until the counter is reset.
		if (GetSevenDaysModeSignInTotalDays() > 7)
		{
			return false;
		}
		// Sign-in is open only when the daily amount for the key is positive and the time service
		// also reports that the last stored time has passed.
		bool canSignIn = timeService.GetDailyAmountOffSet(SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY) > 0;
		if (canSignIn)
		{
			canSignIn = timeService.IsAfterLastTime(SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY);
		}
		return canSignIn;
	}

	private bool GetSevenDayIsCanReset()
	{
		return timeService.GetLastDailyToNowTime(SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY) >= 2;
	}

	public int GetSevenDaysModeSignInTotalDays()
	{
		// Seeded with 1 rather than 0, which is the value the seven-day check above counts from.
		if (!SunnyPlayerPrefs.HasKey(SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY))
		{
			SunnyPlayerPrefs.SetInt(SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, 1, false);
		}
		return SunnyPlayerPrefs.GetInt(SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY);
	}

	private void AddSevenDaysModeSignInTotalDays()
	{
		int sevenDaysModeSignInTotalDays = GetSevenDaysModeSignInTotalDays();
		sevenDaysModeSignInTotalDays++;
		SunnyPlayerPrefs.SetInt(SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, sevenDaysModeSignInTotalDays, false);
	}

	private void ResetSevenDaysModeSignInTotalDays()
	{
		SunnyPlayerPrefs.SetInt(SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, 1, false);
	}

	private void CollectSevenDaysModeSignPrize()
	{
	}

	public void SetSevenDaysModeSignIn()
	{
		if (GetSevenDaysModeTodayIsCanSignIn())
		{
			// The counter is raised and the key's daily amount is used together, and only when the
			// check above passes.
			AddSevenDaysModeSignInTotalDays();
			timeService.UseDailyAmountCountOffSet(SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY);
		}
	}

	private void ResetSignInRecordOfThisMonth()
	{
		SunnyPlayerPrefs.SetInt(SIGN_IN_MONTH_RECORD_KEY, 0, false);
	}

	private void SetTodaySignInToRecordOfThisMonth()
	{
		int todayDate = GetTodayDate();
		int signInRecordOfThisMonth = GetSignInRecordOfThisMonth();
		// Day d sets bit d-1. Signing on the 5th ORs in 1<<4 = 16, and day 31 uses bit 30, so
		// every day of a month fits in a signed int.
		signInRecordOfThisMonth |= 1 << todayDate - 1;
		SunnyPlayerPrefs.SetInt(SIGN_IN_MONTH_RECORD_KEY, signInRecordOfThisMonth, false);
	}

	private int GetSignInRecordOfThisMonth()
	{
		if (!SunnyPlayerPrefs.HasKey(SIGN_IN_MONTH_RECORD_KEY))
		{
			SunnyPlayerPrefs.SetInt(SIGN_IN_MONTH_RECORD_KEY, 0, false);
		}
		return SunnyPlayerPrefs.GetInt(SIGN_IN_MONTH_RECORD_KEY);
	}

	public int GetDaysOfCurrentMounth()
	{
		DateTime dateTime = UnbiasedTime.Instance.Now();
		return DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
	}

	public int GetSignInTotalDay()
	{
		if (!SunnyPlayerPrefs.HasKey(SIGN_IN_TOTAL_DAY_KEY))
		{
			// A missing total is seeded with 0 before it is read.
			SunnyPlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY, 0, true);
		}
		return SunnyPlayerPrefs.GetInt(SIGN_IN_TOTAL_DAY_KEY);
	}

	public int GetTodayDate()
	{
		DateTime dateTime = UnbiasedTime.Instance.Now();
		return dateTime.Day;
	}

	public bool GetMonthModeTodayIsCanSignIn()
	{
		return timeService.GetDailyAmountOffSet(SIGN_IN_IS_COMPLETE_KEY) > 0;
	}

	public bool GetMonthModeTargetDayIsSignIn(int targetDay)
	{
		int signInRecordOfThisMonth = GetSignInRecordOfThisMonth();
		// Shifts bit targetDay-1 down to the lowest place and masks it. For example, record 16
		// with targetDay 5 gives 1, meaning signed.
		int daySignedBit = 1 & (signInRecordOfThisMonth >> targetDay - 1);
		bool result = false;
		if (daySignedBit == 0)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	public void SetMonthlyModeSignIn()
	{
		// In order: bump the monthly total, mark today's bit, grant today's prize, then use the
		// daily amount.
		if (GetMonthModeTodayIsCanSignIn())
		{
			int signInTotalDay = GetSignInTotalDay();
			SunnyPlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY, signInTotalDay + 1, true);
			SetTodaySignInToRecordOfThisMonth();
			CollectMonthlyModeSignPrize();
			timeService.UseDailyAmountCountOffSet(SIGN_IN_IS_COMPLETE_KEY);
		}
	}

	public void CheckMonthChange()
	{
		DateTime dateTime = UnbiasedTime.Instance.Now();
		if (!SunnyPlayerPrefs.HasKey(SIGN_IN_MONTH_KEY))
		{
			SunnyPlayerPrefs.SetInt(SIGN_IN_MONTH_KEY, dateTime.Month, true);
		}
		// Only the month number is compared, not the year. On a change, the bit record and the
		// total are cleared and the new month is stored.
		if (SunnyPlayerPrefs.GetInt(SIGN_IN_MONTH_KEY) != dateTime.Month)
		{
			ResetSignInRecordOfThisMonth();
			SunnyPlayerPrefs.SetInt(SIGN_IN_MONTH_KEY, dateTime.Month, true);
			SunnyPlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY, 0, true);
		}
	}

	private void CollectMonthlyModeSignPrize()
	{
		// The prize row is the day of the month minus one, so the table needs as many rows as the
		// month has days, for example 31 rows for the 31st.
		SignInPrize signInPrize = GetAllSignInPrize()[GetTodayDate() - 1];
		JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaJinB(FaLaoHuHang.JiaFaLao(signInPrize.count), "JinxSignInServiceImpl", "CollectMonthlyModeSignPrize", true, true);
	}

	public void AddNewSignInTotalDays()
	{
		int newSignInTotalDays = GetNewSignInTotalDays();
		SunnyPlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_NEW_KEY, newSignInTotalDays + 1, true);
	}

	public int GetNewSignInTotalDays()
	{
		return SunnyPlayerPrefs.GetInt(SIGN_IN_TOTAL_DAY_NEW_KEY);
	}

	public bool CanSigUp()
	{
		// Open when the last stored time for the day data key has passed and the new total is
		// still below the count of the sign-in data list.
		return gmTime.IsAfterLastTime(SIGN_IN_DAY_DATA_KEY_KEY) && GetNewSignInTotalDays() < JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxSignInDataList().Count;
	}

	public void AddLianxuSigninDays(int WeaponID)
	{
		// Weapon id 3 uses the bare key, and any other id appends its number, so id 7 uses the key
		// followed by "7".
		string daysKey = LIANXU_SIGNIN_TOTAL_DAY;
		if (WeaponID != 3)
		{
			daysKey = LIANXU_SIGNIN_TOTAL_DAY + WeaponID.ToString();
		}
		// A gap of at most one day since the last stamp extends the streak, and a longer gap
		// restarts it at 1. Either way the stamp is then refreshed.
		if (gmTime.DistanceDayLastTime(daysKey) <= 1)
		{
			SunnyPlayerPrefs.SetInt(daysKey, GetLianxuSigninDays(WeaponID) + 1, true);
		}
		else
		{
			SunnyPlayerPrefs.SetInt(daysKey, 1, true);
		}
		gmTime.SetLastDateTime(daysKey, true);
	}

	public int GetLianxuSigninDays(int WeaponID)
	{
		string daysKey = LIANXU_SIGNIN_TOTAL_DAY;
		if (WeaponID != 3)
		{
			daysKey = LIANXU_SIGNIN_TOTAL_DAY + WeaponID.ToString();
		}
		// Reading also writes: a streak whose last stamp is more than one day old is stored as 0
		// before being returned.
		if (gmTime.DistanceDayLastTime(daysKey) > 1)
		{
			SunnyPlayerPrefs.SetInt(daysKey, 0, true);
		}
		return SunnyPlayerPrefs.GetInt(daysKey);
	}

	public void AddLianXuLogInDays()
	{
		string daysKey = LIANXU_LOGIN_TOTAL_DAY;
		// Counts at most once per period allowed by IsAfterLastTime. Inside it, a gap of at most
		// one day extends the streak and a longer gap restarts it at 1.
		if (gmTime.IsAfterLastTime(daysKey))
		{
			if (gmTime.DistanceDayLastTime(daysKey) <= 1)
			{
				SunnyPlayerPrefs.SetInt(daysKey, GetLianXuLogInDays() + 1, true);
			}
			else
			{
				SunnyPlayerPrefs.SetInt(daysKey, 1, true);
			}
			// The best value is raised only when the current streak exceeds it. Both values read
			// as 1 when their key is absent.
			if (GetLianXuLogInDays() > GetHistoryBestLianxuLoginDay())
			{
				SetHistoryBestLianxuLoginDay(GetLianXuLogInDays());
				updataLianXuLOGInForAdjust(GetLianXuLogInDays(), GetHistoryBestLianxuLoginDay());
			}
			gmTime.SetLastDateTime(daysKey, true);
			// Passes one login day, through FaLaoHuHang.JiaFaLao, to the manager's AddLogInDays
			// after the stamp is saved.
			mRenWuJianTingManager.AddLogInDays(FaLaoHuHang.JiaFaLao(1));
		}
	}

	private int GetLianXuLogInDays()
	{
		string daysKey = LIANXU_LOGIN_TOTAL_DAY;
		if (!SunnyPlayerPrefs.HasKey(daysKey))
		{
			// An absent key reads as 1, not 0.
			return 1;
		}
		return SunnyPlayerPrefs.GetInt(daysKey);
	}

	private void SetHistoryBestLianxuLoginDay(int days)
	{
		SunnyPlayerPrefs.SetInt(LIANXU_LOGIN_HISTORY_BEST_DAY, days, true);
	}

	private int GetHistoryBestLianxuLoginDay()
	{
		string text = LIANXU_LOGIN_HISTORY_BEST_DAY;
		if (!SunnyPlayerPrefs.HasKey(text))
		{
			return 1;
		}
		return SunnyPlayerPrefs.GetInt(text);
	}

	private void updataLianXuLOGInForAdjust(int NowLogInDay, int historybestLogInday)
	{
	}
}
