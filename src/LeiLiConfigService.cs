/*
 * Builds badge configuration records from the "LeiLiConfig" text and serves them by level.
 * InitLeiLiConfigs parses each row. It hands the reward columns to CalaculateRewardConfigs, which
 * returns a keyed reward track and adds up the row's experience, and the weekly column to
 * ParseJinxRequireReward. Rows go into a level-keyed dictionary and a level-sorted list, so
 * InitLeiLiConfigs must run before either getter.
 */
using System.Collections.Generic;

/// <summary>
/// One step of a badge's reward track: the reward, if any, and its experience cost as a string
/// passed through JiaFaLao.
/// </summary>
public class LeiLiRewardConfig
{
    public JinxReward Reward;
    public string JingYanCost;
    public bool isBigReward;
}

public class LeiLiConfigService
{
    private List<LeiLiConfigData> mLeiLiConfigs;
    /// <summary>
    /// Keyed by Level, not UniqueID, so lookups named "ByID" take a level.
    /// </summary>
    private Dictionary<int, LeiLiConfigData> mDicLeiLiConfigs;
    
    public void InitLeiLiConfigs()
    {
        mLeiLiConfigs = new List<LeiLiConfigData>();
        mDicLeiLiConfigs = new Dictionary<int, LeiLiConfigData>();
        var strGiftBagLineList = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LeiLiConfig", true);
        var allLines = strGiftBagLineList.Split('\n');
        // Row 0 is skipped as a header, and the first blank line ends parsing, so rows after it
        // are ignored.
        for (var i = 1; i < allLines.Length; ++i)
        {
            if (allLines[i].Trim().Length == 0)
            {
                break;
            }

            var strContents = allLines[i].Split(new[] { '\t', ' ' });
            strContents = DeleteStringBlank.DeleteBlank(strContents);
            var index = 0;
            var renwuTotalExp = 0;
            LeiLiConfigData curHuiZhangData = new();
            curHuiZhangData.UniqueID = IntTool.Parse(strContents[index++]);
            curHuiZhangData.Level = IntTool.Parse(strContents[index++]);
            curHuiZhangData.IconName = strContents[index++];
            curHuiZhangData.StarCount = IntTool.Parse(strContents[index++]);
            // Columns in order: UniqueID, Level, IconName, StarCount, semicolon-separated rewards,
            // closing experience cost, weekly rewards; renwuTotalExp collects every cost from the
            // two reward columns.
            curHuiZhangData.RewardConfigs = CalaculateRewardConfigs(strContents[index++].Split(';'),strContents[index++],ref renwuTotalExp);
            curHuiZhangData.TargetExp = renwuTotalExp.JiaFaLao();
            curHuiZhangData.WeekRewards = ParseJinxRequireReward(strContents[index].Split(';'));
            
            // A duplicate Level keeps the first row, and the later one is left out of both
            // collections.
            if (mDicLeiLiConfigs.TryAdd(curHuiZhangData.Level, curHuiZhangData))
            {
                mLeiLiConfigs.Add(curHuiZhangData);
            }
        }
        mLeiLiConfigs.Sort((LeiLiConfigData x, LeiLiConfigData y)=> x.Level.CompareTo(y.Level));
    }
    
    public List<LeiLiConfigData> GetAllHuiZhangInfo()
    {
        if (mLeiLiConfigs == null)
        {
            UnityEngine.Debug.Log("徽章配置表未初始化");
        }

        return mLeiLiConfigs;
    }
    
    /// <summary>
    /// An unknown level falls back to the level-1 entry, and the indexer throws
    /// KeyNotFoundException if level 1 is absent too.
    /// </summary>
    public LeiLiConfigData GetHuiZhangConfigByID(int number)
    {
        if (mDicLeiLiConfigs == null)
        {
            UnityEngine.Debug.Log("徽章配置表未初始化");
        }
        // 如果查到了，ok返回
        if (mDicLeiLiConfigs.TryGetValue(number, out var result))
            return result;
        else
        {
            // 否则，返回默认
            return mDicLeiLiConfigs[1];
        }
    }
    
    /// <summary>
    /// Each reward reads "type,count,cost" and is keyed by its position through JiaFaLao, with the
    /// last listed one marked big; a closing entry with a null Reward and the cost from `last`
    /// follows at key rewards.Count. For "a,1,10;b,2,20" and last "30", the track has three
    /// entries, entry 1 is big, and renwuTotalExp grows by 60.
    /// </summary>
    private Dictionary<string, LeiLiRewardConfig> CalaculateRewardConfigs(IReadOnlyList<string> rewards,string last,ref int renwuTotalExp)
    {
        Dictionary<string, LeiLiRewardConfig> rewardDic = new Dictionary<string, LeiLiRewardConfig>();
        int needExp = 0;
        int lenth = rewards.Count;
        for (var i = 0; i < rewards.Count; ++i)
        {
            string[] strRewards = rewards[i].Split(',');
            needExp = IntTool.Parse(strRewards[2]);
            renwuTotalExp += needExp;
            rewardDic.Add(i.JiaFaLao(), new LeiLiRewardConfig()
            {
                Reward = new JinxReward()
                {
                    rewardType = strRewards[0],
                    rewardCount = IntTool.Parse(strRewards[1])
                },
                JingYanCost = needExp.JiaFaLao(),
                isBigReward = i == lenth-1,
            });
        }

        needExp = IntTool.Parse(last);
        renwuTotalExp += needExp;
        rewardDic.Add(rewardDic.Count.JiaFaLao(),new LeiLiRewardConfig() { Reward = null,JingYanCost = needExp.JiaFaLao(),isBigReward = false});
        return rewardDic;
    }
    
    /// <summary>
    /// Reads "type,count" pairs; fields past the second are ignored.
    /// </summary>
    internal static List<JinxReward> ParseJinxRequireReward(IReadOnlyList<string> rewards)
    {
        List<JinxReward> requires = new List<JinxReward>();
        for (var i = 0; i < rewards.Count; ++i)
        {
            string[] strRewards = rewards[i].Split(',');
            requires.Add(new JinxReward()
            {
                rewardType = strRewards[0],
                rewardCount = IntTool.Parse(strRewards[1])
            });
        }

        return requires;
    }
}
