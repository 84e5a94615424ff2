/*
 * Keeps a sign-in run of four config days plus a fifth special day. The run is opened by a stored
 * flag rather than by a time window: CheckNeedOpenCodeTQianDao sets the flag under Key_IsOpen, and
 * IsCodeTQianDao reads it. Progress is a day count in SunnyPlayerPrefs plus a time-service mark
 * under Key_DayIndex, and only SignToday advances them. InitService must run first so that the
 * config exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using PreviewLabs;

public class CodeTQianDaoService
{
	private string Key_DayIndex = GMKeys.K_CTS_SDI;
	private string Key_IsOpen = GMKeys.K_CTS_IO;
	public static CodeTQianDaoService ShareSingleTon => JinxServiceFactory.SharedJinxServiceFactory().GetCodeTQianDaoService();
	ITimeService timeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();


	public void InitService()
	{
		InitCodeTQianDaoConfig();
	}

	private Dictionary<string, string> CodeTQianDaoConfig;
	private int mMaxDayIndex;
	private void InitCodeTQianDaoConfig()
	{
		CodeTQianDaoConfig = new Dictionary<string, string>();
		int i = 1;
		// Days 1 to 4 each get 300. Because i ends at 5, mMaxDayIndex is 5, the day that SignToday
		// handles outside the config.
		CodeTQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
        CodeTQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
        CodeTQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
        CodeTQianDaoConfig.Add(FaLaoHuHang.JiaFaLao(i++), FaLaoHuHang.JiaFaLao(300));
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

    public bool IsCodeTQianDao()
    {
        // Stays false until CheckNeedOpenCodeTQianDao has stored true.
        return SunnyPlayerPrefs.GetBool(Key_IsOpen, false);
    }

    public void CheckNeedOpenCodeTQianDao()
    {
        var zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(322);
        var shanzhiData= JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(127);
        // This method only ever sets the flag to true. It does so when ZuoLuo item 322 reports
        // IsOwnForSort and ShanZhi item 127 does not report IsGetALL.
        if (zuoLuoData.IsOwnForSort && !shanzhiData.IsGetALL)
        {
            SunnyPlayerPrefs.SetBool(Key_IsOpen, true, true);
        }
    }

	/// <summary>
	/// 签到
	/// </summary>
	/// <returns>奖励ID与数量</returns>
	public string[] SignToday()
	{
		// On a new day the stored count goes up by one. Nothing is written and an empty array
		// comes back when no new day has begun or when the next day is past 5.
		if (timeService.IsAfterLastTime(Key_DayIndex))
		{
            int toDayIndex = FaLaoHuHang.JieFaLaoZheng(GetSignDays()) + 1;
			string toDayKey = FaLaoHuHang.JiaFaLao(toDayIndex);
            #region 发放奖励
            // Day 5 grants ShanZhi item 127 with count 1, which the manager expands into its parts
            // plus a pose reward.
            if (toDayIndex == 5)
            {
                timeService.SetLastDateTime(Key_DayIndex);
                SunnyPlayerPrefs.SetString(Key_DayIndex, toDayKey, true);
                return new string[] { FaLaoHuHang.JiaFaLao(127), FaLaoHuHang.JiaFaLao(1) };
            }
            else if (CodeTQianDaoConfig.TryGetValue(toDayKey, out string count))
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
		// For example, with a stored count of 4 this returns 5 on a new day and 4 on the same day.
		if (timeService.IsAfterLastTime(Key_DayIndex))
			++toDayIndex;
		return toDayIndex;
	}

	public int GetRewardCount(int days)
	{
		// Days outside 1 to 4, day 5 included, return 0.
		if (CodeTQianDaoConfig.TryGetValue(FaLaoHuHang.JiaFaLao(days), out string count))
		{
			return FaLaoHuHang.JieFaLaoZheng(count);
		}
		return 0;
    }

    public bool TodayIsDone()
    {
        return IsAllDone() || !timeService.IsAfterLastTime(Key_DayIndex);
    }

    public bool IsAllDone()
    {
        // True once GetToDayIndex passes 5, which needs day 5 signed and then another new day.
        return GetToDayIndex() > mMaxDayIndex;
    }
}
