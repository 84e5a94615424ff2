/*
 * Runs a daily ad-coin sign-in streak. At init it builds a reward table keyed by day number,
 * converted with JiaFaLao, and the day index is saved in SunnyPlayerPrefs under Key_DayIndex. The
 * time service decides whether a new sign-in is allowed: SignToday moves the saved index forward
 * one day only when the time service allows it and the next day exists in the table.
 */
using System.Collections.Generic;
using PreviewLabs;
using BrireRel;

public class AdCoinQianDaoService : SingleTon<AdCoinQianDaoService>
{
	private string Key_DayIndex = GMKeys.K_ADS_SDI;

	private Dictionary<string, string> AdCoinQianDaoConfig;

	private int mMaxDayIndex;

	private ITimeService timeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

	public override void OnInitService()
	{
		InitAdCoinQianDaoConfig();
	}

	private void InitAdCoinQianDaoConfig()
	{
		AdCoinQianDaoConfig = new Dictionary<string, string>();
		int num = 1;
		// Adds days 1 to 8, each paired with 3. After the final Add num is 8, which becomes
		// mMaxDayIndex.
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add((num++).JiaFaLao(), 3.JiaFaLao());
		AdCoinQianDaoConfig.Add(num.JiaFaLao(), 3.JiaFaLao());
		mMaxDayIndex = num;
	}

	private string GetSignDays()
	{
		if (!SunnyPlayerPrefs.HasKey(Key_DayIndex))
		{
			// With no saved key the count is zero, so the first sign-in looks up day 1.
			return 0.JiaFaLao();
		}
		return SunnyPlayerPrefs.GetString(Key_DayIndex);
	}

	public string SignToday()
	{
		if (timeService.IsAfterLastTime(Key_DayIndex))
		{
			// For example, a saved index of 2 makes text the key for day 3.
			string text = (GetSignDays().JieFaLaoZheng() + 1).JiaFaLao();
			if (AdCoinQianDaoConfig.TryGetValue(text, out var value))
			{
				// The time is stamped and the index saved only when the day is in the table, so
				// past day 8 nothing is stored and "" is returned.
				timeService.SetLastDateTime(Key_DayIndex);
				SunnyPlayerPrefs.SetString(Key_DayIndex, text, true);
				return value;
			}
		}
		return "";
	}

	public int GetToDayIndex()
	{
		int num = GetSignDays().JieFaLaoZheng();
		// Gives the day that SignToday would claim now, one past the saved count once the time
		// service allows a new sign-in.
		if (timeService.IsAfterLastTime(Key_DayIndex))
		{
			return num + 1;
		}
		return num;
	}

	public int GetRewardCount(int days)
	{
		if (AdCoinQianDaoConfig.TryGetValue(days.JiaFaLao(), out var value))
		{
			return value.JieFaLaoZheng();
		}
		return 0;
	}

	public bool TodayIsDone()
	{
		return true;
	}

	public bool IsAllDone()
	{
		// True once the next claimable day would pass 8.
		return GetToDayIndex() > mMaxDayIndex;
	}
}
