/*
 * Loads two config tables for a timed sign-in activity. The per-day table yields reward rows
 * sorted by day, and the time table yields a start time and a window length. Both tables load in
 * OnInitService, and the getters reload a table when its cache is empty, so callers get data even
 * before init. The window end is computed on every access as start plus window days.
 */
using System;
using System.Collections.Generic;
using BrireRel;

public class EquipQDConfig
{
    public int TianShu;
    public JinxReward PuTongJiangLi;
    public JinxReward HadJiangLi;
    public bool IsBig;
}

public class EquipQDTimeConfig
{
    public DateTime StartTime;
    public int WindowDays;
}
public class EquipQDConfigService:SingleTon<EquipQDConfigService>
{
    private List<EquipQDConfig> EquipQDConfigs;
    private EquipQDTimeConfig mEquipQDTimeConfig;

    /// <summary>
    /// 限时活动开启时间
    /// </summary>
    public DateTime StartActiveTime => GetTimeConfig().StartTime;

    /// <summary>
    /// 限时活动窗口天数
    /// </summary>
    public int WindowDays => GetTimeConfig().WindowDays;

    /// <summary>
    /// 限时活动窗口结束时间
    /// </summary>
    public DateTime EndActiveWindowTime => StartActiveTime.AddDays(WindowDays);

    /// <summary>
    /// 获取限时活动时间配置，如果为空则重新初始化
    /// </summary>
    private EquipQDTimeConfig GetTimeConfig()
    {
        if (mEquipQDTimeConfig == null)
            ChuShiEquipQDTimeConfig();
        return mEquipQDTimeConfig;
    }
    public List<EquipQDConfig> GetEquipQDConfigs()
    {
        if (EquipQDConfigs == null)
            ChuShiEquipQDConfigs();
        return EquipQDConfigs;
    }

    /// <summary>
    /// A value of -1 marks the day table as not yet loaded. After loading it holds the largest
    /// TianShu.
    /// </summary>
    private int ZDTianshu = -1;
    public int GetZDTianshu()
    {
        if (ZDTianshu < 0)
            ChuShiEquipQDConfigs();
        return ZDTianshu;
    }

    public override void OnInitService()
    {
        ChuShiEquipQDConfigs();
        ChuShiEquipQDTimeConfig();
    }

    /// <summary>
    /// 初始化 EquipQDConfig
    /// </summary>
    private void ChuShiEquipQDConfigs()
    {
        // Each call builds a new list, so a reload replaces earlier rows instead of appending to
        // them.
        EquipQDConfigs = new List<EquipQDConfig>();
        
        ConfigTool.LoadConfig("EquipQDConfig", (string[] columns) =>
        {
            int i = 0;
            var config = new EquipQDConfig();
            // Each row is read in column order: day, normal reward type and count, had reward type
            // and count, and the big flag. That is six columns, and a non-numeric day or count
            // makes int.Parse throw.
            config.TianShu = int.Parse(columns[i++]);
            config.PuTongJiangLi = new JinxReward { rewardType = columns[i++], rewardCount = int.Parse(columns[i++]) };
            config.HadJiangLi = new JinxReward { rewardType = columns[i++], rewardCount = int.Parse(columns[i++]) };
            if (!bool.TryParse(columns[i++], out config.IsBig))
            {
                config.IsBig = false;
            }
            EquipQDConfigs.Add(config);
        }, true);
        // After sorting ascending by day, the last entry holds the largest day. For example, days
        // 3, 1 and 7 give 7. An empty table makes [^1] throw.
        EquipQDConfigs.Sort((EquipQDConfig x, EquipQDConfig y) => x.TianShu.CompareTo(y.TianShu));
        ZDTianshu = EquipQDConfigs[^1].TianShu;
    }

    /// <summary>
    /// 初始化 EquipQDTimeConfig
    /// </summary>
    private void ChuShiEquipQDTimeConfig()
    {
        // The converted server time is used as a tick count. It becomes the default start time and
        // also the fallback when parsing fails.
        var curSevTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        mEquipQDTimeConfig = new EquipQDTimeConfig
        {
            StartTime = curSevTime,
            WindowDays = 30
        };
        // The defaults hold when the table has no rows. When it has several rows, each one
        // overwrites the fields, so the last row wins.
        ConfigTool.LoadConfig("EquipQDTimeConfig", (string[] columns) =>
        {
            int i = 0;
            // Underscores become spaces so that a date and a time joined by an underscore parse as
            // one value.
            string startTimeStr = columns[i++].Replace("_", " ");
            if (!DateTime.TryParse(startTimeStr, JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out var startTime))
            {
                UnityEngine.Debug.LogError($"[EquipQDTimeConfig] 活动开启时间解析失败: {startTimeStr}");
                startTime = curSevTime;
            }
            mEquipQDTimeConfig.StartTime = startTime;
            // The window length is parsed strictly with int.Parse. Unlike the start time, it has
            // no fallback.
            mEquipQDTimeConfig.WindowDays = int.Parse(columns[i++]);
        },true);
    }
}
