/*
 * Parses three downloaded tables ("RechargeLevelData", "RechargeData" and "RechargeBaseData") into
 * recharge reward lists, recharge tiers and one set of base event settings, building each set on
 * first use. The reward table must exist before tiers are built, because every tier row attaches
 * the reward list for its level; InitRechargeData gets it through the
 * rechargeRewardDatasByRechargeLevel property, which loads it if OnInitService has not. Tier data
 * sits in static fields shared by all instances, while reward and base data are per instance.
 * Every table treats its first line as a header and skips it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


public class RechargeConfigService : BrireRel.SingleTon<RechargeConfigService>
{
    /// <summary>
    /// Holds every parsed tier, duplicates included, sorted by decoded totalAmount with the highest
    /// first.
    /// </summary>
    private static List<RechargeData> mRechargeConfigs;
    /// <summary>
    /// Maps level to the first tier row read for that level; it is filled together with
    /// mRechargeConfigs, so checking either one for null is enough.
    /// </summary>
    private static Dictionary<int, RechargeData> mDicRechargeDatas;

    private Dictionary<int, List<RechargeRewardData>> mDicRechargeRewardDatasByRechargeLevel;

    private RechargeBaseData mRechargeBaseData;

    public List<RechargeData> RechargeConfigs
    {
        get
        {
            if (mRechargeConfigs == null)
            {
                InitRechargeData();
            }

            return mRechargeConfigs;
        }
    }

    public Dictionary<int, List<RechargeRewardData>> rechargeRewardDatasByRechargeLevel
    {
        get
        {
            if (mDicRechargeRewardDatasByRechargeLevel == null)
            {
                InitRechargeRewardData();
            }

            return mDicRechargeRewardDatasByRechargeLevel;
        }
    }

    public RechargeBaseData GetRechargeBaseData()
    {
        if (mRechargeBaseData == null)
        {
            InitRechargeBaseData();
        }
        return mRechargeBaseData;
    }

    /// <summary>
    /// Only the reward table is loaded eagerly; tiers and base data stay lazy until first asked
    /// for.
    /// </summary>
    public override void OnInitService()
    {
        InitRechargeRewardData();
    }

    /// <summary>
    /// Returns null when no tier row has this level.
    /// </summary>
    public RechargeData GetRechargeData(int level)
    {
        if (mDicRechargeDatas == null)
        {
            InitRechargeData();
        }

        if (mDicRechargeDatas.TryGetValue(level, out RechargeData data))
        {
            return data;
        }

        return null;
    }


    private void InitRechargeData()
    {
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
            .Load("RechargeData", true).Split('\n');


        mRechargeConfigs = new List<RechargeData>();
        mDicRechargeDatas = new Dictionary<int, RechargeData>();

        string[] rechargetemp;
        RechargeData rechargeData = null;
        int count = 0;

        // Starting at 1 skips the header line; blank lines, including a bare "\r", are skipped.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;

            rechargetemp = lines[i].Split('\t', ' ');
            rechargetemp = DeleteStringBlank.DeleteBlank(rechargetemp);
            if (rechargetemp.Length < 1)
            {
                continue;
            }

            // Columns are read by position: level, total amount, dataBiaoShi, sale IDs, suit name,
            // model type, then hair, four equip, weapon and audio names.
            count = 0;

            rechargeData = new RechargeData();

            rechargeData.level = int.Parse(rechargetemp[count++]);
            // The amount is stored in the form returned by GanSiNiGeSB.Encryp; RechargeDataSrot
            // turns it back with DecrypToInt when sorting.
            rechargeData.totalAmount = BrireRel.GanSiNiGeSB.Encryp(int.Parse(rechargetemp[count++]));
            rechargeData.dataBiaoShi = rechargetemp[count++];
            rechargeData.SaleIDs = GetSaleIds(rechargetemp[count++].Split(';'));
            rechargeData.suitName = GetNeedString(rechargetemp[count++]);
            rechargeData.ModelType = BrireRel.EnumGetter<ShowModelType>.GetEnum(rechargetemp[count++]);
            rechargeData.ShowHairName = GetNeedString(rechargetemp[count++]);
            rechargeData.ShowEquip0Name = GetNeedString(rechargetemp[count++]);
            rechargeData.ShowEquip1Name = GetNeedString(rechargetemp[count++]);
            rechargeData.ShowEquip2Name = GetNeedString(rechargetemp[count++]);
            rechargeData.ShowEquip3Name = GetNeedString(rechargetemp[count++]);
            rechargeData.ShowWeaponName = GetNeedString(rechargetemp[count++]);
            rechargeData.ShowAudioName = GetNeedString(rechargetemp[count++]);
            // Every level in RechargeData needs at least one row in RechargeLevelData, or the
            // indexer throws KeyNotFoundException; the tier holds the same list object that the
            // reward dictionary holds.
            rechargeData.rechargeRewards = rechargeRewardDatasByRechargeLevel[rechargeData.level];

            mRechargeConfigs.Add(rechargeData);


            // With a duplicate level, both rows stay in the list but lookups by level return the
            // first one.
            if (!mDicRechargeDatas.ContainsKey(rechargeData.level))
            {
                mDicRechargeDatas.Add(rechargeData.level, rechargeData);
            }
        }

        // Sorting runs once after all rows are added, so the list order is not the file order.
        mRechargeConfigs.Sort(new RechargeDataSrot());
    }


    private void InitRechargeRewardData()
    {
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
            .Load("RechargeLevelData", true).Split('\n');

        // The dictionary is rebuilt from scratch on each call, replacing any earlier one.
        mDicRechargeRewardDatasByRechargeLevel = new Dictionary<int, List<RechargeRewardData>>();

        string[] rechargetemp;
        RechargeRewardData rechargeRewardData = null;
        int count = 0;

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;

            rechargetemp = lines[i].Split('\t', ' ');
            rechargetemp = DeleteStringBlank.DeleteBlank(rechargetemp);
            if (rechargetemp.Length < 5)
            {
                continue;
            }

            count = 0;

            // Columns by position: level, reward type, reward count, change reward type, change
            // reward count, dataBiaoShi.
            rechargeRewardData = new RechargeRewardData()
            {
                level = int.Parse(rechargetemp[count++]),
                rewardType = rechargetemp[count++],
                rewardCount = int.Parse(rechargetemp[count++]),
                changeRewardType = rechargetemp[count++],
                changeRewardCount = int.Parse(rechargetemp[count++]),
                dataBiaoShi = rechargetemp[count++],
            };

            // Rows are grouped by level and keep their file order inside each group.
            if (!mDicRechargeRewardDatasByRechargeLevel.TryGetValue(rechargeRewardData.level,
                    out var temp))
            {
                temp = new List<RechargeRewardData>();

                mDicRechargeRewardDatasByRechargeLevel.Add(rechargeRewardData.level, temp);
            }

            temp.Add(rechargeRewardData);
        }
    }


    private void InitRechargeBaseData()
    {
        mRechargeBaseData = new RechargeBaseData();
        
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
            .Load("RechargeBaseData", true).Split('\n');

    


        // Only the first line after the header is read, so any further lines are ignored.
        string[] rechargetemp = lines[1].Split('\t', ' ');
        
        rechargetemp = DeleteStringBlank.DeleteBlank(rechargetemp);

        int count = 0;
        
        mRechargeBaseData.EventName = rechargetemp[count++];
        
        // Spaces separate columns, so the time is written with "_" where the space goes; if
        // parsing fails, TryParse leaves DateTime's default value and throws nothing.
        DateTime.TryParse(rechargetemp[count++].Replace("_", " "),
            JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out mRechargeBaseData.StartTime);
        
        DateTime.TryParse(rechargetemp[count++].Replace("_", " "),
            JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out mRechargeBaseData.EndTime);
        
        // Unlike the times, these numbers use Int32.Parse and throw on text that is not a number.
        mRechargeBaseData.ChiXuDays = System.Int32.Parse(rechargetemp[count++]);

        mRechargeBaseData.SingleRechargeTargetAmount = System.Int32.Parse(rechargetemp[count++]);
        
        mRechargeBaseData.SingleRechargePurchaseIDs = GetSaleIds(rechargetemp[count++].Split(';'));
        
        mRechargeBaseData.SingleRechargeReward = BuildRewards(rechargetemp[count++].Split(';'));
    }

    /// <summary>
    /// Turns entries like "A,2" into key "A" with count 2; for "A,2;B,x;C" only A is kept.
    /// NumberStyles.None rejects signs and spaces, so "-1" is skipped, parts after the second are
    /// ignored, and a repeated ID makes Add throw.
    /// </summary>
    private Dictionary<string, int> GetSaleIds(string[] values)
    {
        var src = new Dictionary<string, int>();
        foreach (var text in values)
        {
            if (string.IsNullOrEmpty(text)) continue;

            var saleIDCount = text.Split(',');
            if (saleIDCount.Length >= 2)
            {
                if (System.Int32.TryParse(saleIDCount[1], NumberStyles.None,
                        JinxServerTimeServiceImpl.cultureInfo, out int count))
                {
                    src.Add(saleIDCount[0], count);
                }
            }
        }

        return src;
    }
    
    /// <summary>
    /// Empty entries, such as the one after a trailing ';', are skipped; every other entry becomes
    /// one reward in order.
    /// </summary>
    private List<JinxReward> BuildRewards(string[] rewards)
    {
        List<JinxReward> src = new List<JinxReward>();
        for (int i = 0; i < rewards.Length; i++)
        {
            if (string.IsNullOrEmpty(rewards[i])) continue;
            string[] reward = rewards[i].Split(',');

            src.Add(BuildRewardConfigs(reward));
        }

        return src;
    }

  

    /// <summary>
    /// Needs at least two comma-separated parts, and the second must parse as an int, or this
    /// throws.
    /// </summary>
    private JinxReward BuildRewardConfigs(string[] reward)
    {
        JinxReward jinxReward = new JinxReward()
        {
            rewardType = reward[0],
            rewardCount = int.Parse(reward[1])
        };

        return jinxReward;
    }
    

    /// <summary>
    /// Only the exact text "0" means none and becomes ""; "00" or " 0" pass through unchanged.
    /// </summary>
    private string GetNeedString(string text)
    {
        if (text.Equals("0"))
        {
            return "";
        }

        return text;
    }
}
