/*
 * Stores the returning-user sign-in event state: activation time and count, countdown start time,
 * signed day index, last sign date and 7-day reward index. Dates go through the time service, and
 * plain integers go through SunnyPlayerPrefs. The same key string serves both stores in two cases.
 * Key_SignActiveTimes holds both the activation date and the activation count. Key_SignDayIndex
 * holds both the day index and the last sign date.
 */
using System;
using PreviewLabs;

public static class UserReturnEventDataService
{
	/// <summary>
	/// Resolves the time service from the factory on every access instead of caching it.
	/// </summary>
	private static ITimeService mTimeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

	private static string Key_SignActiveTimes => GMKeys.K_URE_SAT;

	private static string Key_SignStartTime => GMKeys.K_URE_SST;

	/// <summary>
	/// Unlike the properties above, this field and the next read their GMKeys value once, at static
	/// initialization.
	/// </summary>
	private static string Key_SignDayIndex = GMKeys.K_URE_SDI;

	private static string Key_7DayRewardIndex = GMKeys.K_URE_7DRI;

	public static void ActiveSignEvent()
	{
		mTimeService.SetLastDateTimeOnlyOnece(Key_SignActiveTimes);
	}

	public static bool IsActiveSignEvent()
	{
		return mTimeService.isHasLastDateTimeKey(Key_SignActiveTimes);
	}

	public static void DeleteActiveDate()
	{
		mTimeService.DeletLastTimeKEY(Key_SignActiveTimes);
	}

	public static int GetActiveTimes()
	{
		// Reads an int under the same key the time service uses for the activation date.
		return SunnyPlayerPrefs.GetInt(Key_SignActiveTimes);
	}

	public static void SetActiveTimes(int times)
	{
		SunnyPlayerPrefs.SetInt(Key_SignActiveTimes, times);
	}

	public static void StartSignEventDaoJiShi()
	{
		mTimeService.SetLastDateTimeOnlyOnece(Key_SignStartTime);
	}

	public static bool IsStartSignEventDaoJiShi()
	{
		return mTimeService.isHasLastDateTimeKey(Key_SignStartTime);
	}

	public static DateTime GetSignStartTime()
	{
		return mTimeService.GetLastDateTime(Key_SignStartTime);
	}

	public static void DeleteSignStartTime()
	{
		mTimeService.DeletLastTimeKEY(Key_SignStartTime);
	}

	public static int GetSignDayIndex()
	{
		return SunnyPlayerPrefs.GetInt(Key_SignDayIndex);
	}

	public static void SetSignDayIndex(int index)
	{
		SunnyPlayerPrefs.SetInt(Key_SignDayIndex, index);
	}

	public static void DeleteSignDayIndex()
	{
		// Deletes only the SunnyPlayerPrefs int. Any date the time service stored under this key
		// is not removed here.
		SunnyPlayerPrefs.DeleteKey(Key_SignDayIndex);
	}

	public static void SetLastSignDate()
	{
		// Passes the day-index key to the time service, so IsAfterLastSignDate compares against
		// the date written here.
		mTimeService.SetLastDateTime(Key_SignDayIndex);
	}

	public static bool IsAfterLastSignDate()
	{
		return mTimeService.IsAfterLastTime(Key_SignDayIndex);
	}

	public static int Get7DayRewardIndex()
	{
		return SunnyPlayerPrefs.GetInt(Key_7DayRewardIndex);
	}

	public static bool Has7DayRewardIndex()
	{
		// Lets callers tell an absent reward index apart from a stored value.
		return SunnyPlayerPrefs.HasKey(Key_7DayRewardIndex);
	}

	public static void Delete7DayRewardIndex()
	{
		SunnyPlayerPrefs.DeleteKey(Key_7DayRewardIndex);
	}

	public static void Set7DayRewardIndex(int index)
	{
		SunnyPlayerPrefs.SetInt(Key_7DayRewardIndex, index);
	}
}
