using Core.Kernel;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//下面可以修改活动时间、礼包道具名称 或是修改opt页面文本
public static class HolidaySignConfigService
{
    // 当前服务器时间
    private static string CurSvTime => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
    private static HolidaySignConfig _Config;

    //双倍签到
    private static List<HolidaySignRewardConfig> _SignRewards;
    //天数累计礼物
    private static Dictionary<int, HolidaySignRewardConfig> _BeiYongRewardConfig;



    private static HolidaySignConfig mConfig
    {
        get
        {
            if (_Config == null)
            {
                // Every Get method except GetBeiYongRewardConfig goes through here, so the first
                // one called triggers the file load.
                InitSignConfig();

            }
            return _Config;
        }
    }

    public static List<HolidaySignRewardConfig> SignRewards
    {
        get
        {
            if (_SignRewards == null)
            {
                //最后签到表
                InitSignRewards();
            }
            return _SignRewards;
        }
    }

    private static Dictionary<int, HolidaySignRewardConfig> BeiYongRewardConfig
    {
        get
        {
            if (_BeiYongRewardConfig == null)
            {
                //最后签到表
                InitSignRewards();
            }
            return _BeiYongRewardConfig;
        }
    }


    private static void InitSignConfig()
    {

        // The object is assigned before parsing, so if a parse below throws, later reads return it
        // as it stands, because mConfig reloads only when _Config is null.
        _Config = new HolidaySignConfig(); 
        int i = 0;

        //默认活动时间防止字段读取错误
        DateTime FaLao = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));

        string strFileName = "HolidaySignConfig";
        var str = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(strFileName,true);

        string[] strArray = str.Split(new char[]{'\n'});
        // Every non-blank line writes the same _Config fields, so with several data lines the last
        // one read wins.
        for (int m = 1; m < strArray.Length; m++)
        {
            if (strArray[m].Trim().Length == 0)
            {
                break;
            }
            string strTemp = strArray[m];
            // Spaces also split columns, so date values in the file join date and time with an
            // underscore, which is turned back into a space before parsing.
            string[] strLineArray = strTemp.Split(new char[]{'\t',' '});
            strLineArray = DeleteStringBlank.DeleteBlank(strLineArray);
            
			// Columns in order are name, unlock type, unlock cost, big-sign points cost, sale ids,
			// start, end, normal make-up cost, big make-up cost and prefab path. int.Parse throws
			// on a non-numeric cost, and a short line throws IndexOutOfRangeException.
			i = 0;
            _Config.HolidayName = strLineArray[i++];
            _Config.UnlockType = strLineArray[i++];
            _Config.UnlockCost = int.Parse(strLineArray[i++]);
            _Config.UnlockBigSignJiFenCost = int.Parse(strLineArray[i++]);
            _Config.UnlockBigSignJiFenSaleIds = GetSaleIds(strLineArray[i++].Split(';'));

            if (!DateTime.TryParse(strLineArray[i++].Replace("_", " "),JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out _Config.AllStartTime))
            {
                _Config.AllStartTime = FaLao;
                UnityEngine.Debug.LogError("DateTime强转出错");
            }

            if (!DateTime.TryParse(strLineArray[i++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out _Config.AllEndTime))
            {
                _Config.AllEndTime = FaLao;
                UnityEngine.Debug.LogError("DateTime强转出错");
            }
            
            _Config.NormaoBuQianCost = int.Parse(strLineArray[i++]);
            _Config.BigBuQianCost = int.Parse(strLineArray[i++]);
            _Config.PrefabPath = strLineArray[i++];

        }

    }
    
    /// <summary>
    /// Parses entries such as "a,12" and "b,7" (already split on ';') into {a:12, b:7}. Empty
    /// entries, entries without a comma and ids that fail to parse are skipped, and
    /// NumberStyles.None rejects signs and surrounding whitespace. A repeated key makes Add throw
    /// ArgumentException.
    /// </summary>
    private static Dictionary<string, int> GetSaleIds(string[] values)
    {
        Dictionary<string, int> ids = new Dictionary<string, int>();
        foreach (string value in values)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string[] list = value.Split(',');
                if (list.Length >= 2 && int.TryParse(list[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out int id))
                {
                    ids.Add(list[0], id);
                }
            }
        }
        return ids;
    }

    private static void InitSignRewards()
    {
        // 每日奖励
        _SignRewards = new List<HolidaySignRewardConfig>();
        //累计奖励
        _BeiYongRewardConfig = new Dictionary<int, HolidaySignRewardConfig>();

        int i = 0;


        HolidaySignRewardConfig holidayItem;

        string strFileName = "HolidaySignRewardConfig";

        var str = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(strFileName, true);

        string[] strArray = str.Split(new char[]{'\n'});
        for (int m = 1; m < strArray.Length; m++) 
        {
            if (strArray [m].Trim ().Length == 0) 
            {
                break;
            }	
            if (m != 13)
            {
                string strTemp = strArray [m];

                string[] strLineArray = strTemp.Split (new char[]{'\t', ' '});
                strLineArray = DeleteStringBlank.DeleteBlank (strLineArray);

                i = 0;

                holidayItem = new HolidaySignRewardConfig();
                // Columns are the day index, then the normal reward type and count, then the big
                // reward type and count.
                holidayItem.DayIndex = int.Parse(strLineArray[i++]);

                holidayItem.NormalReward = new JinxReward
                {
                    rewardType = strLineArray[i++],
                    rewardCount = int.Parse(strLineArray[i++])
                };

                holidayItem.BigReward = new JinxReward 
                {
                    rewardType = strLineArray[i++],
                    rewardCount = int.Parse(strLineArray[i++])
                };

                if (m < 13)
                {
                    _SignRewards.Add(holidayItem);
                }
                else if (m > 13)
                {
                    // A DayIndex that repeats among lines after 13 makes Add throw
                    // ArgumentException.
                    _BeiYongRewardConfig.Add(holidayItem.DayIndex, holidayItem);
                }
            }
        }
    }

    #region private

    //活动名称
    public static string GetHolidayName()
    {
        return mConfig.HolidayName;
    }

    public static string GetUnlockType()
    {
        return mConfig.UnlockType;
    }

    public static int GetUnlockCost()
    {
        return mConfig.UnlockCost;
    }
    
    public static int GetUnlockBigSignJiFenCost()
    {
        return mConfig.UnlockBigSignJiFenCost;
    }

    public static Dictionary<string, int> GetUnlockBigSignJiFenSaleIds()
    {
        return mConfig.UnlockBigSignJiFenSaleIds;
    }
    
    // 活动开始时间
    public static DateTime GetAllStartTime()
    {
        return mConfig.AllStartTime;
    }

    //活动结束时间
    public static DateTime GetAllEndTime()
    {
        return mConfig.AllEndTime;
    }

    //补签单价
    public static int GetNormaoBuQianCost()
    {
        return mConfig.NormaoBuQianCost;
    }
    
    //大签补签单价
    public static int GetBigBuQianCost()
    {
        return mConfig.BigBuQianCost;
    }

    // 预制体路径
    public static string GetPrefabPath()
    {
        return mConfig.PrefabPath;
    }

    public static HolidaySignRewardConfig GetBeiYongRewardConfig(int dayIndex)
    {
        // Returns null when no accumulated reward is configured for dayIndex, so callers must
        // check the result.
        if (BeiYongRewardConfig.TryGetValue(dayIndex, out HolidaySignRewardConfig config))
        {
            return config;
        }
        return null;
    }

    #endregion
}
