/*
 * Holds data only: a time window from UpStartTime to UpEndTime, the names of the group and reward
 * configs, a banner index, a tag path, and three lists of banner ids.
 */
using System;
using System.Collections.Generic;
public class HeiDongChestProbabilityConfig
{
    public DateTime UpStartTime;

    public DateTime UpEndTime;

    public int RewardGaiLvUpBannerIndex;

    public string UpGroupConfigName;

    public string UpRewardConfigName;

    public string RewardGaiLvUpBannerSpecialTagPath;

    public string GaiLvUpBiaoShi;

    //开箱UI专属相关
    public bool HaveKvWindow;
    public List<int> BannerYuLanShanZhiId;
    public List<int> BannerYuLanZuoLuoId;
    /// <summary>
    /// Holds string ids, while the two lists above hold ints; nothing here keeps the three lists
    /// the same length.
    /// </summary>
    public List<string> BannerYuLanZiTaiId;
}
