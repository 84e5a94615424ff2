/*
 * Holds the same kind of HeiDongRandomRewardConfig entries in three forms: lists keyed by
 * HeiDongRewardLevel, dictionaries keyed by int and then by string, and a flat list named
 * CanDingGuiList.
 */
using System.Collections.Generic;
public class HeiDongChestProbabilityUpGroupConfig
{
    public Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>> RewardGaiLvUpPoolByLevel;

    public Dictionary<int, Dictionary<string, HeiDongRandomRewardConfig>> AllGaiLvUpRandomRewardConfigs;

    public List<HeiDongRandomRewardConfig> CanDingGuiList;
}
