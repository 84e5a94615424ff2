/*
 * Holds the state of a daily sign-in run: a config of day keys to reward counts, a day count in
 * SunnyPlayerPrefs, and a time-service mark under the same key that tells whether a new day has
 * begun. SignToday advances the count by one when the time service allows it, then returns a
 * reward pair. GetToDayIndex, TodayIsDone and IsAllDone read the same state without changing it.
 * IsChunJieQianDao compares the server time with a fixed start time and with
 * ChunJieQianDaoEndTime. InitService must run before SignToday or GetRewardCount, because both
 * read the config it builds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using BrireRel;
using PreviewLabs;

public class ChunJieQianDaoService
{
	/// <summary>
	/// This one key serves both as the SunnyPlayerPrefs key for the day count and as the
	/// time-service key for the last sign-in time.
	/// </summary>
	private string Key_DayIndex = GMKeys.K_HGS_SDI;
	public static ChunJieQianDaoService ShareSingleTon => JinxServiceFactory.SharedJinxServiceFactory().GetChunJieQianDaoService();
	ITimeService timeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();


	public void InitService()
	{
		InitChunJieQianDaoConfig();
	}

	private Dictionary<string, string> ChunJieQianDaoConfig;
	private int mMaxDayIndex;
	/// <summary>
	/// Seven entries are added, for days 1 to 7, each with a count of 300. Because i ends at 8,
	/// mMaxDayIndex is 8, the extra day that SignToday handles outside the config.
	/// </summary>
	private void InitChunJieQianDaoConfig()
	{
		ChunJieQianDaoConfig = new Dictionary<string, string>();
		int i = 1;
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
		ChunJieQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
        mMaxDayIndex = i;
    }

	private string GetSignDays()
	{
		if (!SunnyPlayerPrefs.HasKey(Key_DayIndex))
		{
			return FaLaoHuHang.JiaFaLao(0);
		}
		return SunnyPlayerPrefs.GetString(Key_DayIndex);
	}

    public bool IsChunJieQianDao()
    {
        DateTime.TryParse("2026-01-22 00:00:00", JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out var startTime);
        var endTime = ChunJieQianDaoEndTime();
		long curTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        // Both bounds are inclusive: a time that equals the start ticks or the end ticks still
        // counts as inside.
        if (curTicks < startTime.Ticks)
        {
            return false;
        }
        if (curTicks > endTime.Ticks)
        {
            return false;
        }
        return true;
    }

	public DateTime ChunJieQianDaoEndTime()
	{
		DateTime.TryParse("2026-02-23 00:00:00", JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out var endTime);
		return endTime;
	}

	/// <summary>
	/// 签到
	/// </summary>
	/// <returns>奖励ID与数量</returns>
	public string[] SignToday()
	{
		// Nothing is stored and an empty array comes back in two cases: when the time service
		// reports no new day, or when the next day matches neither the day-8 branch nor a config
		// entry, such as day 9.
		if (timeService.IsAfterLastTime(Key_DayIndex))
		{
            int toDayIndex = FaLaoHuHang.JieFaLaoZheng(GetSignDays()) + 1;
			string toDayKey = FaLaoHuHang.JiaFaLao(toDayIndex);
            #region 发放奖励
            // Day 8 is not in the config. It grants ShanZhi item 77 with count 1, or 1800 of
            // CJHeiDongBi if that item's data already reports IsGetALL.
            if (toDayIndex == 8)
            {
                // The time mark and the new count are written before the reward is returned, so a
                // failure in the caller afterwards does not undo the sign-in.
                timeService.SetLastDateTime(Key_DayIndex);
                SunnyPlayerPrefs.SetString(Key_DayIndex, toDayKey, true);                
				var shanDianData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(77);
				if (shanDianData.IsGetALL)
				{
                    return new string[] { FaLaoHuHang.JiaFaLao("CJHeiDongBi"), FaLaoHuHang.JiaFaLao(1800) };
                }
                else
				{
                    return new string[] { FaLaoHuHang.JiaFaLao(77), FaLaoHuHang.JiaFaLao(1) };
                }
            }
            else if (ChunJieQianDaoConfig.TryGetValue(toDayKey, out string count))
            {
                timeService.SetLastDateTime(Key_DayIndex);
                SunnyPlayerPrefs.SetString(Key_DayIndex, toDayKey, true);
                return new string[] { FaLaoHuHang.JiaFaLao("CJHeiDongBi"), count };
            }
            #endregion
        }
        return Array.Empty<string>();
	}

	/// <summary>
	/// 今天是第几天
	/// </summary>
	/// <returns>返回值不止是7天</returns>
	public int GetToDayIndex()
	{
		int toDayIndex = FaLaoHuHang.JieFaLaoZheng(GetSignDays());
		// Gives the day that would be signed next. For example, with a stored count of 3 this
		// returns 4 on a new day and stays 3 on the same day.
		if (timeService.IsAfterLastTime(Key_DayIndex))
			++toDayIndex;
		return toDayIndex;
	}

	public int GetRewardCount(int days)
	{
		// Returns 0 for day 8 and beyond, because only days 1 to 7 have config entries.
		if (ChunJieQianDaoConfig.TryGetValue(FaLaoHuHang.JiaFaLao(days), out string count))
		{
			return FaLaoHuHang.JieFaLaoZheng(count);
		}
		return 0;
    }

    public bool TodayIsDone()
    {
        // Done when every day is used up, or when the time service reports no new day since the
        // last sign-in.
        return IsAllDone() || !timeService.IsAfterLastTime(Key_DayIndex);
    }

    public bool IsAllDone()
    {
        // With mMaxDayIndex at 8, this becomes true once GetToDayIndex reaches 9, which happens
        // after day 8 is signed and a new day begins.
        return GetToDayIndex() > mMaxDayIndex;
    }
}
