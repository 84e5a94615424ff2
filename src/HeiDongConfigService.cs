/*
 * Parses a set of tab- or space-separated text tables, fetched by name from the download server,
 * into in-memory lists, dictionaries and preview linked lists, then serves them through getters.
 * Most getters log an error and return null when their field was never built. OnInitService fills
 * every table in a fixed order, because later steps read earlier results. The shared hinge is
 * currentHeiDongChestProbabilityConfig, picked from server time. Through its two name columns it
 * selects the up-group pools and the up-reward groups, which decide each IsUp flag and each Up
 * list. ReloadGaiLvUp re-picks that config and rebuilds everything that depends on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireRel;
using UnityEngine;

/// <summary>
/// Derives from SingleTon&lt;HeiDongConfigService&gt; and does all loading in the OnInitService
/// override. Fields are built once at start. Only the probability-up fields and Up lists are
/// rebuilt later, by ReloadGaiLvUp.
/// </summary>
public class HeiDongConfigService: SingleTon<HeiDongConfigService>
{
    
    #region HeiDongExchangeConfig
    /// <summary>
    /// Exchange rows in file order. Every string field holds the FaLaoHuHang.JiaFaLao result of its
    /// column, not the raw text.
    /// </summary>
    private List<HeiDongExchangeConfig> mHeiDongExchangeConfigs;
    /// <summary>
    /// Holds one "type,count,cost" key per exchange row, built from the same processed values that
    /// are stored on the row. CheckRemovedReward rebuilds this key for saved exchange data and
    /// looks it up here.
    /// </summary>
    private HashSet<string> ExchangeRewardChecker;
    #endregion
    #region HeiDongRewardConfig
    /// <summary>
    /// Every reward row from HeiDongRewardConfig, whatever its show times, sorted by Index
    /// ascending once loading ends.
    /// </summary>
    private List<HeiDongRewardConfig> AllRewardConfigList;
    /// <summary>
    /// Maps a reward type to the first row of that type that has a start or an end show time. Later
    /// rows of the same type are dropped by TryAdd.
    /// </summary>
    private Dictionary<string, HeiDongRewardConfig> HaveTimeLimitReward;
    /// <summary>
    /// Rewards whose show window contained the server time when InitSelectionList ran, grouped by
    /// the goods item tag. Hair is stored under Equipment.
    /// </summary>
    private Dictionary<ItemTag,HeiDongRewardList> mAllRewardListByTag;
    /// <summary>
    /// The same time-filtered rewards as mAllRewardListByTag, as one list in Index order.
    /// </summary>
    private HeiDongRewardList mAllRewardList;
    #endregion
    
    
    #region ReturnYuConfig
    private Dictionary<string, string> ReturnYuConfig; //跳过广告的时候返回玉的数值
    #endregion

    #region HeiDongYuLanConfig

    /// <summary>
    /// Full preview lists, one per preview table. The matching Up lists below hold only the entries
    /// whose IsUp flag is set.
    /// </summary>
    private HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> HeiDongShanZhiYuLanConfigs;
    private HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> HeiDongZuoLuoYuLanConfigs;
    private HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> HeiDongBothYuLanConfigs;
    #endregion

    #region HeiDongSignConfig

    /// <summary>
    /// Sign rows in file order, each holding a processed day index and reward count.
    /// </summary>
    private List<HeiDongMarketSignConfig> HeiDongMarketSignConfigs;

    #endregion

    #region HeiDongChestProbabilityConfig
    
    /// <summary>
    /// 1000 shuffled level entries, each replaced by JiaFaLao of its level name plus its position.
    /// Built once and never rebuilt by ReloadGaiLvUp.
    /// </summary>
    private List<string> RewardLevelPool;

    /// <summary>
    /// For each level, a shuffled list in which a reward config appears once per unit of its weight
    /// column. Picking a uniform index therefore favours heavier rewards.
    /// </summary>
    private Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>> RewardNormalPoolByLevel;
    
    /// <summary>
    /// Keyed by the file name of each of the three up-group tables.
    /// currentHeiDongChestProbabilityConfig.UpGroupConfigName selects one entry.
    /// </summary>
    private Dictionary<string,HeiDongChestProbabilityUpGroupConfig> HeiDongChestProbabilityUpGroupConfigs;
    
    /// <summary>
    /// Normal-pool configs keyed by their processed UniqueId. A later row with the same id is
    /// ignored.
    /// </summary>
    private Dictionary<string,HeiDongRandomRewardConfig> AllRandomRewardConfigs;
    
    /// <summary>
    /// File name of each up-reward table mapped to its rows grouped by index column. Each group is
    /// a set of reward types. UpRewardConfigName on the current period picks one file.
    /// </summary>
    private Dictionary<string, Dictionary<int, HashSet<string>>> rewardConfigGaiLvUps;
    /// <summary>
    /// ShanZhi preview entries whose hair value is an up reward under the current period.
    /// </summary>
    private HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> HeiDongUpShanZhiYuLanConfigs;

    private HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> HeiDongUpZuoLuoYuLanConfigs;

    private HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> HeiDongUpBothYuLanConfigs;

    /// <summary>
    /// Rewards from AllRewardConfigList that are up rewards under the current period, grouped by
    /// tag with Hair merged into Equipment. No show-time filter is applied.
    /// </summary>
    private Dictionary<ItemTag, HeiDongRewardList> mAllUpRewardListByTag;

    private HeiDongRewardList mAllUpRewardList;
    
    /// <summary>
    /// 黑洞的引导奖励
    /// </summary>
    private List<HeiDongRandomRewardConfig> guideRewardIds;
    
   
    /// <summary>
    /// Every probability-up period in file order. InitHeiDongUpChestProbabilityConfig picks the
    /// current one from this list.
    /// </summary>
    private List<HeiDongChestProbabilityConfig> HeiDongChestProbabilityConfigs;

    /// <summary>
    /// Null when the server time is outside every period. The up properties below then yield null,
    /// -1 or false.
    /// </summary>
    private HeiDongChestProbabilityConfig currentHeiDongChestProbabilityConfig; 


    #endregion

    #region HeiDongCuXiaoConfig
    /// <summary>
    /// Every promotion row of a recognised kind, in file order. Single-instance kinds can appear
    /// here more than once.
    /// </summary>
    private List<HeiDongCuXiaoConfigBase> AllCuXiaoConfigs;
    private List<HeiDongCuXiaoConfig> NormalCuXiaoConfigs;
    /// <summary>
    /// Each single-instance field holds the last row of its kind. It stays null when the table has
    /// no row of that kind.
    /// </summary>
    private HeiDongLimitCuXiaoConfig MeiZhouCuXiaoConfig;
    private HeiDongLimitCuXiaoConfig MeiYueCuXiaoConfig;
    /// <summary>
    /// Every "NewMeiZhou" row. This is separate from the single MeiZhouCuXiaoConfig filled by
    /// "MeiZhou" rows.
    /// </summary>
    private List<HeiDongLimitCuXiaoConfig> MeiZhouCuXiaoConfigs;
    private HeiDongLimitCuXiaoConfig SpecialCuXiaoConfig;
    private HeiDongLimitCuXiaoConfig FuPinCuXiaoConfig;
    private HeiDongLimitCuXiaoConfig MeiZhouFreeCuXiaoConfig;
    /// <summary>
    /// Every "LimitFish" row in file order.
    /// </summary>
    private List<HeiDongLimitCuXiaoConfig> LimitFishCuXiaoConfigs;
    #endregion
    /// <summary>
    /// The call order carries dependencies. InitRewardConfig must precede InitSelectionList, and
    /// InitHeiDongChestProbabilityConfigs must precede InitHeiDongUpChestProbabilityConfig. The
    /// current period and InitUpRewardConfig must both exist before InitUpGroupConfigs, the three
    /// preview inits and ReloadGaiLvUpRewardConfig, since all of these call GetIsGaiLvUpReward.
    /// </summary>
    public override void OnInitService()
    {
        InitRewardConfig();
        InitDuiHuanConfig();
        InitReturnYuConfig();
        InitCuXiaoConfig();
        InitRewardPinJiePool();
        InitHeiDongNormalCheckProbabilityConfig();
        InitHeiDongChestProbabilityConfigs();
        // Picks the current period early so the group-index lookups made while building up pools
        // and previews already see its up-reward file.
        InitHeiDongUpChestProbabilityConfig();
        // Must run before InitUpGroupConfigs: the rewardConfigGaiLvUp property dereferences
        // rewardConfigGaiLvUps whenever a current period exists.
        InitUpRewardConfig();
        InitUpGroupConfigs();

        // Builds the time-filtered reward lists from the sorted AllRewardConfigList, so it has to
        // follow InitRewardConfig.
        InitSelectionList();
        
        InitShanZhiYuLanConfig();
        InitZuoLuoYuLanConfig();
        InitBothYuLanConfig();
        
        InitMarketSignConfig();
        
        
        
        // Fills the up reward lists last, once the current period and the up-reward groups are in
        // place.
        ReloadGaiLvUpRewardConfig();
    }

    #region 黑洞的兑换模块

    /// <summary>
    /// 黑洞随机奖励（StateType）配置
    /// </summary>
    private void InitRewardConfig()
    {
        // Both collections are recreated, so calling this again discards earlier rows rather than
        // appending to them.
        AllRewardConfigList = new List<HeiDongRewardConfig>();
        HaveTimeLimitReward = new  Dictionary<string, HeiDongRewardConfig>();
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongRewardConfig", true);
        // Row 0 is the header and is skipped. The first empty or whitespace-only row ends parsing,
        // so any rows after it are ignored.
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            // Columns split on both tab and space, which means no field can contain a space. The
            // result then goes through DeleteBlank before fields are read by position.
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            var config = new HeiDongRewardConfig();
            // Column order is Index, PinJie, reward type, reward count, start show time, end show
            // time. An unrecognised PinJie falls back to HuiSe.
            config.Index = IntTool.Parse(columns[index++]);
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
            config.rewardType = columns[index++];
            config.rewardCount = IntTool.Parse(columns[index++]);

            // Times are written with an underscore where the space between date and time goes,
            // because a space would split the column. Replace restores the space before parsing.
            columns[index++].Replace("_", " ").TryParse2DateTimeEx(out config.StartShowTime);
            columns[index++].Replace("_", " ").TryParse2DateTimeEx(out config.EndShowTime);
            
            AllRewardConfigList.Add(config);
            
            // A row counts as time-limited when either bound parsed. Only the first such row per
            // reward type is kept.
            if (config.StartShowTime != null || config.EndShowTime != null)
            {
                HaveTimeLimitReward.TryAdd(config.rewardType, config);
            }
        }
        
        // Sorts by Index through ConfigSorter. List.Sort is not stable, so rows with equal Index
        // may end up in any order.
        AllRewardConfigList.Sort(ConfigSorter);
    }

    /// <summary>
    /// 黑洞商店兑换配置
    /// </summary>
    private void InitDuiHuanConfig()
    {
        // Recreates both the exchange list and its key set, so the two always describe the same
        // rows.
        mHeiDongExchangeConfigs = new List<HeiDongExchangeConfig>();
        ExchangeRewardChecker = new HashSet<string>();
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongExchangeConfig", true);
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }

            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            var checkData = new HeiDongExchangeConfig();
            // Column order is UniqueId, PinJie, reward type, reward count, cost, probability. All
            // of them except PinJie are stored as JiaFaLao results.
            checkData.UniqueId = FaLaoHuHang.JiaFaLao(columns[index++]);
            checkData.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
            checkData.RewardTypeMi = FaLaoHuHang.JiaFaLao(columns[index++]);
            checkData.RewardCountMi = FaLaoHuHang.JiaFaLao(columns[index++]);
            checkData.ExchangeCost = FaLaoHuHang.JiaFaLao(columns[index++]);
            checkData.ExchangeProbability = FaLaoHuHang.JiaFaLao(columns[index++]);

            mHeiDongExchangeConfigs.Add(checkData);
            
            // The key joins the processed type, count and cost with commas. For example, processed
            // values T, C and K give "T,C,K", and CheckRemovedReward must build exactly that
            // shape.
            ExchangeRewardChecker.Add($"{checkData.RewardTypeMi},{checkData.RewardCountMi},{checkData.ExchangeCost}");
        }
    }

    /// <summary>
    /// 跳过广告返回玉的比例
    /// </summary>
    private void InitReturnYuConfig()
    {
        // Keyed by processed reward type. Both key and value are JiaFaLao results of their
        // columns.
        ReturnYuConfig =  new Dictionary<string, string>();
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongReturnYuConfig", true);
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            string rewardTypeMi = FaLaoHuHang.JiaFaLao(columns[index++]);
            string returnPercent = FaLaoHuHang.JiaFaLao(columns[index++]);

            // With duplicate reward types, the first row wins and later rows are skipped.
            if (!ReturnYuConfig.ContainsKey(rewardTypeMi))
            {
                ReturnYuConfig.Add(rewardTypeMi,returnPercent);
            }
        }
    }

    #endregion
    
    #region 黑洞的预览配置

    /// <summary>
    /// Fills the full ShanZhi preview list and, in the same pass, its Up subset. It depends on the
    /// current period and the up-reward groups already being loaded.
    /// </summary>
    private void InitShanZhiYuLanConfig()
    {
        HeiDongShanZhiYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig>();
        HeiDongUpShanZhiYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig>();
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongShanZhiYuLanConfig", true);
      
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0) break;
            
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            var config = new HeiDongShanZhiYuLanConfig();
        
            // Columns are read by fixed position: PinJie, hair, four equipment slots, skin, mouth,
            // eyes, yanying, ZiTaiId, name, audio and volume, bgm and volume, start and end time.
            // A shorter row throws IndexOutOfRangeException.
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
            config.hair = columns[index++];
            config.equipment_0 = columns[index++];
            config.equipment_1 = columns[index++];
            config.equipment_2 = columns[index++];
            config.equipment_3 = columns[index++];
            config.skin = columns[index++];
            config.mouth = columns[index++];
            config.eyes = columns[index++];
            config.yanying = columns[index++];
            config.ZiTaiId = columns[index++];
            config.YuLanName = columns[index++];
            config.AudioName = columns[index++];
            config.AudioVo = floatTool.Parse(columns[index++]);
            config.BgmName = columns[index++];
            config.BgmVo = floatTool.Parse(columns[index++]);
            config.StartShowTime = columns[index++].Replace("_", " ").Parse2DateTimeEx();
            config.EndShowTime = columns[index++].Replace("_", " ").Parse2DateTimeEx();

            HeiDongShanZhiYuLanConfigs.Add(config);

            // The hair column is the key looked up in the up-reward groups. Any group containing
            // it sets IsUp.
            config.IsUp = GetIsGaiLvUpReward(config.hair);
            if (config.IsUp)
            {
                HeiDongUpShanZhiYuLanConfigs.Add(config);
            }
        }
    }

    /// <summary>
    /// 岚罗的预览配置
    /// </summary>
    private void InitZuoLuoYuLanConfig()
    {
        // Same pattern as InitShanZhiYuLanConfig, with a shorter column layout ending in start and
        // end times.
        HeiDongZuoLuoYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig>();
        HeiDongUpZuoLuoYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig>();
        
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongZuoLuoYuLanConfig", true);
      
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            var config = new HeiDongZuoLuoYuLanConfig();
        
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
            config.WeaponId = IntTool.Parse(columns[index++]);
            config.YuLanName = columns[index++];
            config.BgmName = columns[index++];
            config.BgmVo = floatTool.Parse(columns[index++]);
            config.StartShowTime = columns[index++].Replace("_", " ").Parse2DateTimeEx();
            config.EndShowTime = columns[index++].Replace("_", " ").Parse2DateTimeEx();

            HeiDongZuoLuoYuLanConfigs.Add(config);

            // Up status is looked up by "w" followed by WeaponId. WeaponId 12, for instance, is
            // checked as "w12".
            config.IsUp = GetIsGaiLvUpReward($"w{config.WeaponId}");
            if (config.IsUp)
            {
                HeiDongUpZuoLuoYuLanConfigs.Add(config);
            }
        }
    }

    /// <summary>
    /// 双皇的预览配置
    /// </summary>
    private void InitBothYuLanConfig()
    {
        // The widest preview layout: appearance columns, then weapon, icon, an OnlyWeapon flag,
        // audio, bgm and times. Its up status comes from the weapon, not the hair.
        HeiDongBothYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongBothYuLanConfig>();
        HeiDongUpBothYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongBothYuLanConfig>();
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongBothYuLanConfig", true);
      
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            var config = new HeiDongBothYuLanConfig();
        
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
            config.hair = columns[index++];
            config.equipment_0 = columns[index++];
            config.equipment_1 = columns[index++];
            config.equipment_2 = columns[index++];
            config.equipment_3 = columns[index++];
            config.skin = columns[index++];
            config.mouth = columns[index++];
            config.eyes = columns[index++];
            config.yanying = columns[index++];
            config.ZiTaiId = columns[index++];
            config.WeaponId = IntTool.Parse(columns[index++]);
            config.UserIcon = columns[index++];
            // Any text bool.TryParse rejects leaves OnlyWeapon false.
            if (!bool.TryParse(columns[index++], out config.OnlyWeapon))
            {
                config.OnlyWeapon = false;
            }
            config.YuLanName = columns[index++];
            config.AudioName = columns[index++];
            config.AudioVo = floatTool.Parse(columns[index++]);
            config.BgmName = columns[index++];
            config.BgmVo = floatTool.Parse(columns[index++]);
            config.StartShowTime = columns[index++].Replace("_", " ").Parse2DateTimeEx();
            config.EndShowTime = columns[index++].Replace("_", " ").Parse2DateTimeEx();

            HeiDongBothYuLanConfigs.Add(config);

            // Uses the same "w" plus WeaponId key as the ZuoLuo previews, so a weapon counted as
            // up shows in both Up lists.
            config.IsUp = GetIsGaiLvUpReward($"w{config.WeaponId}");
            if (config.IsUp)
            {
                HeiDongUpBothYuLanConfigs.Add(config);
            }
        }
    }

    #endregion

    #region Hei石商店配置

    #region HeiDongExchangeConfig
    public List<HeiDongExchangeConfig> GetHeiDongExchangeConfigs()
    {
        // Returns the live list, so a caller that modifies it changes what every later caller
        // sees.
        if (mHeiDongExchangeConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return mHeiDongExchangeConfigs;
    }

    /// <summary>
    /// Returns true when the saved exchange's type, count and cost no longer match any current
    /// exchange row. It also returns true when the table never loaded.
    /// </summary>
    public bool CheckRemovedReward(HeiDongExchangeData config)
    {
        if (ExchangeRewardChecker == null)
        {
            Debug.LogError("未加载配置表");
            return true; // 默认全都被移除
        }

        // Compares the same comma-joined processed strings as InitDuiHuanConfig. A change to any
        // one of the three fields makes the entry count as removed.
        return !ExchangeRewardChecker.Contains($"{config.RewardTypeMi},{config.RewardCountMi},{config.ExchangeCost}");
    }

    /// <summary>
    /// Returns the stored return value for a processed reward type. An unknown type, or a table
    /// that never loaded, gives JiaFaLao(0).
    /// </summary>
    public string GetReturnYu(string rewardTypeMi)
    {
        if (ReturnYuConfig == null)
        {
            Debug.LogError("未加载配置表");
            return FaLaoHuHang.JiaFaLao(0);
        }

        string returnYu;
        if (ReturnYuConfig.TryGetValue(rewardTypeMi,out returnYu))
        {
            return returnYu;
        }
        
        return FaLaoHuHang.JiaFaLao(0);
    }

    #endregion


    #region HeiDongYuLanConfig

    public HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> GetHeiDongShanZhiYuLanConfigs()
    {
        if (HeiDongShanZhiYuLanConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return HeiDongShanZhiYuLanConfigs;
    }
    
    public HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> GetHeiDongZuoLuoYuLanConfigs()
    {
        if (HeiDongZuoLuoYuLanConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return HeiDongZuoLuoYuLanConfigs;
    }
    
    public HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> GetHeiDongBothYuLanConfigs()
    {
        if (HeiDongBothYuLanConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return HeiDongBothYuLanConfigs;
    }
    

    #endregion

    #region HeiDongRewardConfig

    /// <summary>
    /// Returns the first time-limited row for the reward type, or null when the type has no start
    /// or end show time.
    /// </summary>
    public HeiDongRewardConfig GetHaveTimeLimitReward(string rewardType)
    {
        if (HaveTimeLimitReward == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return HaveTimeLimitReward.GetValueOrDefault(rewardType);
    }

   
    /// <summary>
    /// 按配置表中的Index从小到大排好序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    int ConfigSorter(HeiDongRewardConfig x,HeiDongRewardConfig y)
    {
        // Ascending by Index. A row with Index 3 sorts ahead of one with Index 7.
        return x.Index.CompareTo(y.Index);
    }
    
    /// <summary>
    /// Rebuilds the visible reward lists from AllRewardConfigList, keeping only rows whose show
    /// window contains the current server time. It runs only during init, so a window that opens or
    /// closes later does not change these lists.
    /// </summary>
    private void InitSelectionList()
    {
        if (AllRewardConfigList == null)
        {
            Debug.LogError("未加载配置表");
            return;
        }
        mAllRewardList = new HeiDongRewardList();
        mAllRewardListByTag = new Dictionary<ItemTag, HeiDongRewardList>();

        

        // The server time is turned into a long that is compared directly with DateTime.Ticks
        // below, so it must be on the same tick scale.
        long curSvTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang();
        
        for (int i = 0; i < AllRewardConfigList.Count; i++)
        {
            HeiDongRewardConfig config = AllRewardConfigList[i];

            // A missing bound puts no limit on that side. Both checks are inclusive, so a row
            // whose start or end equals the current tick value is kept.
            if (config.StartShowTime != null)
            {
                if (curSvTime < config.StartShowTime.Value.Ticks)
                {
                    continue;
                }
            }

            if (config.EndShowTime != null)
            {
                if (curSvTime > config.EndShowTime.Value.Ticks)
                {
                    continue;
                }
            }
            
            // The switch has only a default branch, so every row that passes the time filter is
            // added.
            switch (config.rewardType)
            {
                default:
                    mAllRewardList.Add(config);
                    // GetGoodsInfo must know every reward type here, because its itemType is read
                    // without a null check.
                    var itemTag = GoodsConfigService.ShareSingleTon.GetGoodsInfo(config.rewardType).itemType;

                    //发色按照装备排序
                    if (itemTag == ItemTag.Hair)
                    {
                        itemTag = ItemTag.Equipment;
                    }
                    
                    // A tag list is created the first time the tag appears. Rows join it in Index
                    // order, because AllRewardConfigList is already sorted.
                    if (!mAllRewardListByTag.TryGetValue(itemTag,out HeiDongRewardList list))
                    {
                        list = new ();
                        mAllRewardListByTag.Add(itemTag, list);
                    }
                    
                    list.Add(config);
                    break;
            }
        }
        
    }

    /// <summary>
    /// When the list is missing, this logs and still returns null.
    /// </summary>
    public HeiDongRewardList GetAllRewardList()
    {
        if (mAllRewardList == null)
        {
            Debug.LogError("未加载配置表");
        }
        return mAllRewardList;
    }

    /// <summary>
    /// The tag must have at least one visible reward, since the dictionary indexer throws
    /// KeyNotFoundException for an absent key.
    /// </summary>
    public HeiDongRewardList GetAllRewardListByItemTag(ItemTag itemTag)
    {
        if (mAllRewardListByTag == null)
        {
            Debug.LogError("未加载配置表");
        }
        return mAllRewardListByTag[itemTag];
    }
    
    #endregion
    
    
    #endregion
    
    #region 黑洞签到

    /// <summary>
    /// Each sign row carries two columns, a day index and a reward count, and both are stored as
    /// JiaFaLao results.
    /// </summary>
    private void InitMarketSignConfig()
    {
        HeiDongMarketSignConfigs = new List<HeiDongMarketSignConfig>();
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongMarketSignConfig", true);
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }

            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            var config = new HeiDongMarketSignConfig();
            config.DayIndex = FaLaoHuHang.JiaFaLao(columns[index++]);

            config.RewardCount = FaLaoHuHang.JiaFaLao(columns[index++]);
            
            HeiDongMarketSignConfigs.Add(config);
        }
    }
    
    /// <summary>
    /// Logs when the list is missing but returns the field either way.
    /// </summary>
    public List<HeiDongMarketSignConfig> GetHeiDongMarketSignConfigs()
    {
        if (HeiDongMarketSignConfigs == null)
        {
            Debug.LogError("未加载配置表");
        }
        return HeiDongMarketSignConfigs;
    }

    #endregion

    #region 地精盲盒

    #region 全平稀有

    // 奖励的抽取，第一组是根据稀有度的抽取，第二组是根据概率的抽取



    #region 概率提升

    private Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>> RewardGaiLvUpPoolByLevel
    {
        // Resolves the level pools of the up group named by the current period. It yields null
        // when there is no current period or the name matches none of the three loaded group
        // files.
        get
        {
            if (null != currentHeiDongChestProbabilityConfig &&
                HeiDongChestProbabilityUpGroupConfigs.TryGetValue(currentHeiDongChestProbabilityConfig.UpGroupConfigName, out var upConfig))
            {
                return upConfig.RewardGaiLvUpPoolByLevel;
            }
            return null;
        }
    }

    private Dictionary<int, Dictionary<string, HeiDongRandomRewardConfig>> AllGaiLvUpRandomRewardConfigs
    {
        // Same lookup as RewardGaiLvUpPoolByLevel, but it returns the up rewards of the group,
        // keyed by up-group index.
        get
        {
            if (null != currentHeiDongChestProbabilityConfig &&
                HeiDongChestProbabilityUpGroupConfigs.TryGetValue(currentHeiDongChestProbabilityConfig.UpGroupConfigName, out var upConfig))
            {
                return upConfig.AllGaiLvUpRandomRewardConfigs;
            }
            return null;
        }
    }

    private List<HeiDongRandomRewardConfig> CanDingGuiList
    {
        // Same lookup, returning the level-C up rewards collected for the current group.
        get
        {
            if (null != currentHeiDongChestProbabilityConfig &&
                HeiDongChestProbabilityUpGroupConfigs.TryGetValue(currentHeiDongChestProbabilityConfig.UpGroupConfigName, out var upConfig))
            {
                return upConfig.CanDingGuiList;
            }
            return null;
        }
    }
    
    private int RewardGaiLvUpBannerIndex
    {
        // Yields -1 when no period is current.
        get { return currentHeiDongChestProbabilityConfig?.RewardGaiLvUpBannerIndex ?? -1; }
    }

    private string RewardGaiLvUpBannerSpecialTagPath
    {
        get { return currentHeiDongChestProbabilityConfig?.RewardGaiLvUpBannerSpecialTagPath; }
    }

    private bool HaveKvWindow
    {
        // Yields false when no period is current.
        get { return currentHeiDongChestProbabilityConfig?.HaveKvWindow ?? false; }
    }

    /// <summary>
    /// The three banner id lists are null when no period is current.
    /// </summary>
    private List<int> BannerYuLanShanZhiId
    {
        get { return currentHeiDongChestProbabilityConfig?.BannerYuLanShanZhiId; }
    }

    private List<int> BannerYuLanZuoLuoId
    {
        get { return currentHeiDongChestProbabilityConfig?.BannerYuLanZuoLuoId; }
    }
    
    private List<string> BannerYuLanZiTaiId
    {
        get { return currentHeiDongChestProbabilityConfig?.BannerYuLanZiTaiId; }
    }

    private DateTime? ProbabilityUpEndTime
    {
        get { return currentHeiDongChestProbabilityConfig?.UpEndTime; }
    }
    
    private string GaiLvUpBiaoShi
    {
        get { return currentHeiDongChestProbabilityConfig?.GaiLvUpBiaoShi; }
    }
    
    private Dictionary<int, HashSet<string>> rewardConfigGaiLvUp
    {
        get
        {
            // Picks the up-reward group file named by the current period. It yields null, making
            // GetGaiLvUpRewardIndex return -1, when there is no current period or the name is
            // unknown.
            if (null != currentHeiDongChestProbabilityConfig && rewardConfigGaiLvUps.TryGetValue(currentHeiDongChestProbabilityConfig.UpRewardConfigName, out var upConfig))
            {
                return upConfig;
            }
            return null;
        }
    }
    #endregion
    /// <summary>
    /// 盲盒正常概率
    /// </summary>
    private void InitHeiDongNormalCheckProbabilityConfig()
    {
        // Builds the normal level pools, the id lookup and the guide reward list from one table in
        // a single pass.
        RewardNormalPoolByLevel = new Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>>();
        AllRandomRewardConfigs = new Dictionary<string, HeiDongRandomRewardConfig>();
        guideRewardIds = new List<HeiDongRandomRewardConfig>();
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongChestProbabilityGroupConfig", true);
      
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            // The row is split before the blank check, but the loop still stops at the first blank
            // row without reading its columns.
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);
			
            int index = 0;
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            var config = new HeiDongRandomRewardConfig();
			
            // Column order is UniqueId, level, PinJie, reward type, count, weight, full-screen
            // flag, guide flag, start time, hide time. An unknown level falls back to C.
            config.UniqueId = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.Level = EnumGetter<HeiDongRewardLevel>.GetEnum(columns[index++], HeiDongRewardLevel.C);
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
            var rewardType = columns[index++];
            var rewardCount = IntTool.Parse(columns[index++]);
                
            // Each config keeps both the processed forms (RewardTypeMi, RewardCountMi) and the raw
            // type and count.
            config.RewardTypeMi = FaLaoHuHang.JiaFaLao(rewardType);
            config.RewardCountMi = FaLaoHuHang.JiaFaLao(rewardCount);
                
            config.rewardType = rewardType;
            config.rewardCount = rewardCount;
            
            // A weight of 3 adds the same config object three times to its level pool. A weight of
            // 0 or less leaves it out of the pool, but it is still reachable by UniqueId.
            var weight = IntTool.Parse(columns[index++]);

            if (!bool.TryParse(columns[index++], out config.NeedPlayQuanPing))
            {
                config.NeedPlayQuanPing = false;
            }

            bool NeedGuide;
            if (!bool.TryParse(columns[index++], out NeedGuide))
            {
                NeedGuide = false;
            }
            
            string startTimeText = columns[index++];
            config.StartTime = startTimeText.Replace("_", " ").Parse2DateTimeEx();
            string hideTimeText = columns[index++];
            config.NeedHideTime = hideTimeText.Replace("_", " ").Parse2DateTimeEx();


            if (!RewardNormalPoolByLevel.TryGetValue(config.Level,out var normalPool))
            {
                normalPool = new List<HeiDongRandomRewardConfig>();
                RewardNormalPoolByLevel.Add(config.Level,normalPool);
            }
            
            //这里应该是用同一个config，这个随机的影响在于这个config会是当前的just会掉落的物品，其他时候不混乱状态
            for (int j = 0; j < weight; j++)
            {
                normalPool.Add(config);
            }
            
            // Runs once per row, after the weight loop, so the id lookup is independent of weight.
            AllRandomRewardConfigs.TryAdd(config.UniqueId,config);

            if (NeedGuide)
            {
                guideRewardIds.Add(config);
            }
        }
        
        // The fixed order of the guide rewards. Every guide row's reward type must be one of these
        // ten keys, or the sort below throws KeyNotFoundException.
        Dictionary<string, int> sort = new Dictionary<string, int>()
        {
            { "FD_zui02_5" , 0},
            { "a528" , 1},
            { "e49_3" , 2},
            { "e54_0" , 3},
            { "h00_105" , 4},
            { "e54_1" , 5},
            { "h00_45" , 6},
            { "e12_2" , 7},
            { "a568" , 8},
            { "FD_zui00_6" , 9},
        };
        
        // Orders guide rewards by their position in the table above, not by file order.
        guideRewardIds.Sort((x,y) => sort[x.rewardType].CompareTo(sort[y.rewardType]));

        // Shuffles each weighted pool so repeated copies of one config are spread through the
        // list.
        foreach (var poolList in RewardNormalPoolByLevel.Values)
        {
            RandomEx.Shuffle(poolList);
        }

    }

    /// <summary>
    /// Reads every probability-up period. Each row names the up-group file and the up-reward file
    /// to use while that period is current.
    /// </summary>
    void InitHeiDongChestProbabilityConfigs()
    {
        HeiDongChestProbabilityConfigs = new List<HeiDongChestProbabilityConfig>();
        
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongChestProbabilityConfig", true);
      
        var rows = txtContent.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);
			
            int index = 0;
            
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            var config = new HeiDongChestProbabilityConfig();
            // Column order is start, end, banner index, up-group file name, up-reward file name,
            // special tag path, KV window flag, then three comma-separated banner id lists.
            config.UpStartTime = columns[index++].Replace("_", " ").TryParse2DateTimeEx();
            config.UpEndTime = columns[index++].Replace("_", " ").TryParse2DateTimeEx();
            config.RewardGaiLvUpBannerIndex = IntTool.Parse(columns[index++]);
            var UpGroupConfigName = columns[index++];
            var UpRewardConfigName = columns[index++];
            config.UpGroupConfigName = UpGroupConfigName;
            config.UpRewardConfigName = UpRewardConfigName;
            config.RewardGaiLvUpBannerSpecialTagPath = columns[index++];
            // bool.Parse throws FormatException on anything other than true or false, ignoring
            // case, so this column must be filled.
            config.HaveKvWindow = bool.Parse(columns[index++]);
            // An id column of "3,5,8" becomes the list 3, 5, 8, indexed by GetBannerYuLanShanZhiId
            // and its siblings.
            config.BannerYuLanShanZhiId = columns[index++].Split(",").ToList(x => IntTool.Parse(x));  
            config.BannerYuLanZuoLuoId = columns[index++].Split(",").ToList(x => IntTool.Parse(x));  
            config.BannerYuLanZiTaiId = columns[index++].Split(",").ToList();  
            // GaiLvUpBiaoShi is derived from the up-reward file name, so periods that share that
            // file share this value.
            config.GaiLvUpBiaoShi = FaLaoHuHang.JiaFaLao(UpRewardConfigName);
            HeiDongChestProbabilityConfigs.Add(config);
        }
        
    }

    /// <summary>
    /// Loads all three up-reward tables, whichever period is current, so switching periods only
    /// needs a different name lookup.
    /// </summary>
    private void InitUpRewardConfig()
    {
        rewardConfigGaiLvUps = new Dictionary<string, Dictionary<int, HashSet<string>>>();
        foreach (var configFileName in new[] { "HeiDongGaiLvUpRewardConfig", "HeiDongGaiLvUpRewardConfig2", "HeiDongGaiLvUpRewardConfig3"})
        {
            var groupConfig = new Dictionary<int, HashSet<string>>();
            string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configFileName, true);

            var rows = txtContent.Split('\n');
            for (int i = 1; i < rows.Length; i++)
            {
                var columns = rows[i].Split('\t', ' ');
                columns = DeleteStringBlank.DeleteBlank(columns);

                if (rows[i].Trim().Length == 0)
                {
                    break;
                }
                int reIndex = 0;
                // Each row is an up-group index plus a reward type. Rows with the same index build
                // one set. For example, rows "1 rA", "1 rB" and "2 rC" give {1: {rA, rB}, 2:
                // {rC}}.
                var Index = IntTool.Parse(columns[reIndex++]);
                if (!groupConfig.TryGetValue(Index, out var rewardSet))
                {
                    rewardSet = new HashSet<string>();
                    groupConfig.Add(Index, rewardSet);
                }
                rewardSet.Add(columns[reIndex++]);
            }

            // Add throws ArgumentException if a file name repeats, so each name in the array must
            // be unique.
            rewardConfigGaiLvUps.Add(configFileName, groupConfig);
        }
    }

    /// <summary>
    /// Builds pools for all three up-group tables. Up-index classification and CanDingGuiList
    /// depend on the up-reward groups of the period current when this runs, which is why
    /// ReloadGaiLvUp calls it again.
    /// </summary>
    private void InitUpGroupConfigs()
    {
        // The dictionary is recreated, so a reload replaces every group instead of merging into
        // the old ones.
        HeiDongChestProbabilityUpGroupConfigs = new Dictionary<string, HeiDongChestProbabilityUpGroupConfig>();
        foreach (var configFileName in new[] { "HeiDongChestProbabilityUpGroupConfig", "HeiDongChestProbabilityUpGroupConfig2", "HeiDongChestProbabilityUpGroupConfig3"})
        {
            var newConfig = new HeiDongChestProbabilityUpGroupConfig();
            newConfig.RewardGaiLvUpPoolByLevel = new Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>>();
            newConfig.AllGaiLvUpRandomRewardConfigs = new Dictionary<int, Dictionary<string, HeiDongRandomRewardConfig>>();
            newConfig.CanDingGuiList = new List<HeiDongRandomRewardConfig>();
            string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configFileName, true);
            var rows = txtContent.Split('\n');
            for (int i = 1; i < rows.Length; i++)
            {
                var columns = rows[i].Split('\t', ' ');
                columns = DeleteStringBlank.DeleteBlank(columns);
			
                int index = 0;
                if (rows[i].Trim().Length == 0)
                {
                    break;
                }
                var config = new HeiDongRandomRewardConfig();
			
                // Column layout matches the normal pool table except for the guide column, which
                // this table lacks.
                config.UniqueId = FaLaoHuHang.JiaFaLao(columns[index++]);
                config.Level = EnumGetter<HeiDongRewardLevel>.GetEnum(columns[index++], HeiDongRewardLevel.C);
                config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++], ItemPinJie.HuiSe);
                var rewardType = columns[index++];
                var rewardCount = IntTool.Parse(columns[index++]);
                
                config.RewardTypeMi = FaLaoHuHang.JiaFaLao(rewardType);
                config.RewardCountMi = FaLaoHuHang.JiaFaLao(rewardCount);
                
                config.rewardType = rewardType;
                config.rewardCount = rewardCount;
            
                var weight = IntTool.Parse(columns[index++]);
                
                if (!bool.TryParse(columns[index++], out config.NeedPlayQuanPing))
                {
                    config.NeedPlayQuanPing = false;
                }

                
                string startTimeText = columns[index++];
                config.StartTime = startTimeText.Replace("_", " ").Parse2DateTimeEx();
                string hideTimeText = columns[index++];
                config.NeedHideTime = hideTimeText.Replace("_", " ").Parse2DateTimeEx();


                // Weighted the same way as the normal pools: one entry per unit of weight.
                if (!newConfig.RewardGaiLvUpPoolByLevel.TryGetValue(config.Level,out var normalPool))
                {
                    normalPool = new List<HeiDongRandomRewardConfig>();
                    newConfig.RewardGaiLvUpPoolByLevel.Add(config.Level,normalPool);
                }

                //这里应该是用同一个config，这个随机的影响在于这个config会是当前的just会掉落的物品，其他时候不混乱状态
                for (int j = 0; j < weight; j++)
                {
                    normalPool.Add(config);
                }

                // Rewards that are in the current up-reward groups are also indexed by group
                // number, so callers can list the up rewards of each group.
                var gaiLvUpIndex = GetGaiLvUpRewardIndex(config.rewardType);
                if (gaiLvUpIndex >= 0)
                {
                    if (!newConfig.AllGaiLvUpRandomRewardConfigs.TryGetValue(gaiLvUpIndex,
                            out var allGaiLvUpRewardsInGroup))
                    {
                        allGaiLvUpRewardsInGroup = new Dictionary<string, HeiDongRandomRewardConfig>();
                        newConfig.AllGaiLvUpRandomRewardConfigs.Add(gaiLvUpIndex, allGaiLvUpRewardsInGroup);
                    }

                    // A UniqueId repeated within the same group keeps its first config.
                    allGaiLvUpRewardsInGroup.TryAdd(config.UniqueId, config);
                }

                // Level-C rows that are up rewards go into CanDingGuiList once each, whatever
                // their weight.
                if (config.Level == HeiDongRewardLevel.C && GetIsGaiLvUpReward(config.rewardType))
                {
                    newConfig.CanDingGuiList.Add(config);
                }
            }

            foreach (var poolList in newConfig.RewardGaiLvUpPoolByLevel.Values)
            {
                RandomEx.Shuffle(poolList);
            }

            // Reassigns the group map to SortByKey's result under an ascending int comparison,
            // replacing the unsorted dictionary built above.
            newConfig.AllGaiLvUpRandomRewardConfigs = newConfig.AllGaiLvUpRandomRewardConfigs.SortByKey((x, y) => x.CompareTo(y));

            HeiDongChestProbabilityUpGroupConfigs.Add(configFileName,newConfig);
        }
        
        
    }

    /// <summary>
    /// Chooses the period whose window [UpStartTime, UpEndTime) contains the server time. Start is
    /// inclusive and end is exclusive.
    /// </summary>
    private void InitHeiDongUpChestProbabilityConfig()
    {
        DateTime curSvTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()
            .JieFaLaoChang());
        // Reset first, so no match leaves the field null rather than holding a stale period.
        currentHeiDongChestProbabilityConfig = null;
        for (int i = 0; i < HeiDongChestProbabilityConfigs.Count; i++)
        {
            var config = HeiDongChestProbabilityConfigs[i];
            // The loop does not break, so with overlapping windows the last matching row in file
            // order wins.
            if (config.UpStartTime.Ticks <= curSvTime.Ticks && config.UpEndTime.Ticks > curSvTime.Ticks)
            {
                currentHeiDongChestProbabilityConfig = config;
            }
        }
    }

    /// <summary>
    /// Rebuilds the ShanZhi Up list against the current up-reward groups, updating IsUp on every
    /// entry of the full list.
    /// </summary>
    private void ReloadGaiLvUpShanZhiYuLanConfig()
    {
        if (HeiDongShanZhiYuLanConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return;
        }
        
        HeiDongUpShanZhiYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig>();
        
        var heiDongShanZhiGaiLvUpNode = HeiDongShanZhiYuLanConfigs.GetFirst();

        // The do/while stops only when Next reaches the first node again, so it relies on the list
        // leading from its last node back to the first.
        do
        {
            heiDongShanZhiGaiLvUpNode.Value.IsUp = GetIsGaiLvUpReward(heiDongShanZhiGaiLvUpNode.Value.hair);
            if (heiDongShanZhiGaiLvUpNode.Value.IsUp)
            {
                HeiDongUpShanZhiYuLanConfigs.Add(heiDongShanZhiGaiLvUpNode.Value);
            }

            heiDongShanZhiGaiLvUpNode = heiDongShanZhiGaiLvUpNode.Next;
        } while (!HeiDongShanZhiYuLanConfigs.IsFirst(heiDongShanZhiGaiLvUpNode));
    }
    
    /// <summary>
    /// Same walk as the ShanZhi reload, keyed by "w" plus WeaponId.
    /// </summary>
    private void ReloadGaiLvUpZuoLuoYuLanConfig()
    {
        if (HeiDongZuoLuoYuLanConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return;
        }

        HeiDongUpZuoLuoYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig>();

        var heiDongZuoLuoUpNode = HeiDongZuoLuoYuLanConfigs.GetFirst();
        
        do
        {
            heiDongZuoLuoUpNode.Value.IsUp = GetIsGaiLvUpReward($"w{heiDongZuoLuoUpNode.Value.WeaponId}");
            if (heiDongZuoLuoUpNode.Value.IsUp)
            {
                HeiDongUpZuoLuoYuLanConfigs.Add(heiDongZuoLuoUpNode.Value);
            }
            heiDongZuoLuoUpNode = heiDongZuoLuoUpNode.Next;
        } while (!HeiDongZuoLuoYuLanConfigs.IsFirst(heiDongZuoLuoUpNode));
    }
    
    /// <summary>
    /// Same walk for the Both previews, keyed by "w" plus WeaponId.
    /// </summary>
    private void ReloadGaiLvUpBothYuLanConfig()
    {
        if (HeiDongBothYuLanConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return;
        }

        HeiDongUpBothYuLanConfigs = new HeiDongYuLanLinkedList<HeiDongBothYuLanConfig>();
        
        var heiDongBothUpNode = HeiDongBothYuLanConfigs.GetFirst();

        
        do
        {
            heiDongBothUpNode.Value.IsUp = GetIsGaiLvUpReward($"w{heiDongBothUpNode.Value.WeaponId}");
            if (heiDongBothUpNode.Value.IsUp)
            {
                HeiDongUpBothYuLanConfigs.Add(heiDongBothUpNode.Value);
            }

            heiDongBothUpNode = heiDongBothUpNode.Next;
        } while (!HeiDongBothYuLanConfigs.IsFirst(heiDongBothUpNode));
    }
    
    /// <summary>
    /// Rebuilds the up reward lists from every reward row. Unlike InitSelectionList, this applies
    /// no show-time filter.
    /// </summary>
    private void ReloadGaiLvUpRewardConfig()
    {
        if (AllRewardConfigList == null)
        {
            Debug.LogError("未加载配置表");
            return;
        }
        
        mAllUpRewardList = new HeiDongRewardList();
        mAllUpRewardListByTag = new Dictionary<ItemTag, HeiDongRewardList>();
        
        for (int i = 0; i < AllRewardConfigList.Count; i++)
        {
            HeiDongRewardConfig config = AllRewardConfigList[i];

            if (GetIsGaiLvUpReward(config.rewardType))
            {
                mAllUpRewardList.Add(config);
                var itemTag = GoodsConfigService.ShareSingleTon.GetGoodsInfo(config.rewardType).itemType;

                //发色按照装备排序
                if (itemTag == ItemTag.Hair)
                {
                    itemTag = ItemTag.Equipment;
                }
                    
                if (!mAllUpRewardListByTag.TryGetValue(itemTag,out HeiDongRewardList list))
                {
                    list = new ();
                    mAllUpRewardListByTag.Add(itemTag, list);
                }
                    
                list.Add(config);
            }
        }
        
    }
    
    /// <summary>
    /// Builds 1000 level entries: 480 C, 300 B, 150 A, 63 S and 7 SS. That gives a uniform pick
    /// shares of 48%, 30%, 15%, 6.3% and 0.7%.
    /// </summary>
    private void InitRewardPinJiePool()
    {
        RewardLevelPool = new List<string>();
            
        string pinji = HeiDongRewardLevel.C.ToString();
        for (int i = 0; i < 480; i++)
        {
            RewardLevelPool.Add(pinji);
        }
            
        pinji = HeiDongRewardLevel.B.ToString();
        for (int i = 0; i < 300; i++)
        {
            RewardLevelPool.Add(pinji);
        }
            
        pinji = HeiDongRewardLevel.A.ToString();
        for (int i = 0; i < 150; i++)
        {
            RewardLevelPool.Add(pinji);
        }
            
        pinji = HeiDongRewardLevel.S.ToString();
        for (int i = 0; i < 63; i++)
        {
            RewardLevelPool.Add(pinji);
        } 
            
        pinji = HeiDongRewardLevel.SS.ToString();
        for (int i = 0; i < 7; i++)
        {
            RewardLevelPool.Add(pinji);
        }
        
           
        // The shuffle comes before the position is appended, so each position number is tied to a
        // random level.
        RandomEx.Shuffle(RewardLevelPool);
            
        for (int i = 0; i < RewardLevelPool.Count; i++)
        {
            pinji = RewardLevelPool[i];
               
            // A B entry landing at position 5 is stored as JiaFaLao("B5"). Every entry is
            // therefore distinct even when the levels match.
            RewardLevelPool[i] = FaLaoHuHang.JiaFaLao($"{pinji}{i}");
        }
    }
    
    
    /// <summary>
    /// Returns the live list built once at init, so every caller sees the same shuffled order.
    /// </summary>
    public List<string> GetRewardPinJiePool()
    {
        if (RewardLevelPool == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return RewardLevelPool;
    }

    public Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>> GetRewardNormalPoolByLevel()
    {
        if (RewardNormalPoolByLevel == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }

        return RewardNormalPoolByLevel;
    }

    #region 通过唯一Id获取随机奖励
    /// <summary>
    /// Looks up a normal-pool config by its processed UniqueId, returning null when the id is
    /// unknown.
    /// </summary>
    public HeiDongRandomRewardConfig GetRandomRewardByUniqueId(string uniqueId)
    {
        if (AllRandomRewardConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }

        return AllRandomRewardConfigs.GetValueOrDefault(uniqueId);
    }

    #endregion


    /// <summary>
    /// Returns the guide rewards in the fixed order set by the ten-entry table.
    /// </summary>
    public List<HeiDongRandomRewardConfig> GetGuideRewardConfigs()
    {
        if (guideRewardIds == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return guideRewardIds;
    }
    

    #endregion




    #region 概率提升

    /// <summary>
    /// Returns null, after logging, when there is no current period or its group name is unknown.
    /// </summary>
    public Dictionary<int, Dictionary<string, HeiDongRandomRewardConfig>> GetAllGaiLvUpRandomRewardConfigs()
    {
        if (AllGaiLvUpRandomRewardConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }

        return AllGaiLvUpRandomRewardConfigs;
    }

    /// <summary>
    /// These getters pass through the up properties without logging, so callers must handle null,
    /// -1 and false.
    /// </summary>
    public Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>> GetRewardGaiLvUpPoolByLevel()
    {
        return RewardGaiLvUpPoolByLevel;
    }
    
    public List<HeiDongRandomRewardConfig> GetCanDingGuiList()
    {
        return CanDingGuiList;
    }

    public int GetRewardGaiLvUpBannerIndex()
    {
        return RewardGaiLvUpBannerIndex;
    }

    public string GetRewardGaiLvUpBannerSpecialTagPath()
    {
        return RewardGaiLvUpBannerSpecialTagPath;
    }

    public bool GetHaveKvWindow()
    {
        return HaveKvWindow;
    }
    
    
    /// <summary>
    /// Requires a current period and an index inside the parsed list. Otherwise the list access
    /// throws.
    /// </summary>
    public int GetBannerYuLanShanZhiId(int index)
    {
        return BannerYuLanShanZhiId[index];
    }

    public int GetBannerYuLanZuoLuoId(int index)
    {
        return BannerYuLanZuoLuoId[index];
    }
    
    public string GetBannerYuLanZiTaiId(int index)
    {
        return BannerYuLanZiTaiId[index];
    }


    /// <summary>
    /// Returns null when no period is current.
    /// </summary>
    public DateTime? GetRewardGaiLvUpEndTime()
    {
        return ProbabilityUpEndTime;
    }

    /// <summary>
    /// True when the reward type is in any group of the current period's up-reward file.
    /// </summary>
    public bool GetIsGaiLvUpReward(string rewardType)
    {
        return GetGaiLvUpRewardIndex(rewardType) >= 0;
    }

    // 返回配置表中该稀有物在同组内对应的序号
    private int GetGaiLvUpRewardIndex(string rewardType)
    {
        // Scans the groups in dictionary order and returns the key of the first group that holds
        // the type. With {1: {rA}, 2: {rB}}, rB gives 2 and an unlisted type gives -1.
        var groups = rewardConfigGaiLvUp;
        if (groups == null)
        {
            return -1;
        }

        foreach (var group in groups)
        {
            if (group.Value.Contains(rewardType))
            {
                return group.Key;
            }
        }

        return -1;
    }
    
    public string GetGaiLvUpBiaoShi()
    {
        return GaiLvUpBiaoShi;
    }

    /// <summary>
    /// Call this when the server time may have moved into or out of a period. It re-picks the
    /// period first, because every later step reads it.
    /// </summary>
    public void ReloadGaiLvUp()
    {
        HeiDongUpShanZhiYuLanConfigs = null;
        HeiDongUpZuoLuoYuLanConfigs = null;
        mAllUpRewardList = null;
        mAllUpRewardListByTag = null;
        
        InitHeiDongUpChestProbabilityConfig();
        // Up-index grouping and CanDingGuiList are computed against the current period, so the
        // group tables are rebuilt after re-picking it.
        InitUpGroupConfigs();
        ReloadGaiLvUpShanZhiYuLanConfig();
        ReloadGaiLvUpZuoLuoYuLanConfig();
        ReloadGaiLvUpBothYuLanConfig();
        ReloadGaiLvUpRewardConfig();
    }

    #region 概率上升的卡池

    public HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> GetHeiDongUpShanZhiYuLanConfigs()
    {
        return HeiDongUpShanZhiYuLanConfigs;
    }
    
    public HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> GetHeiDongUpZuoLuoYuLanConfigs()
    {
        return HeiDongUpZuoLuoYuLanConfigs;
    }
    
    public HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> GetHeiDongUpBothYuLanConfigs()
    {
        return HeiDongUpBothYuLanConfigs;
    }

    /// <summary>
    /// Returns the field as is, which is null before init or between the reset and rebuild in
    /// ReloadGaiLvUp.
    /// </summary>
    public HeiDongRewardList GetAllUpRewardList()
    {
        if (mAllUpRewardList == null)
        {
            return null;
        }
        return mAllUpRewardList;
    }

    /// <summary>
    /// Returns null only when the map is missing. An absent tag makes the dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public HeiDongRewardList GetAllUpRewardListByItemTag(ItemTag itemTag)
    {
        if (mAllUpRewardListByTag == null)
        {
            return null;
        }
        return mAllUpRewardListByTag[itemTag];
    }

    #endregion

    #endregion
    
    #endregion

    #region Sg打折

    #region 常规配置表
    /// <summary>
    /// Each row's first column names its kind, and the matching local function reads the rest from
    /// index 1. Rows of any other kind are skipped without error.
    /// </summary>
    private void InitCuXiaoConfig()
    {
        string txtContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HeiDongCuXiaoConfig", true);
      
        var rows = txtContent.Split('\n');
        NormalCuXiaoConfigs = new List<HeiDongCuXiaoConfig>();
        AllCuXiaoConfigs = new List<HeiDongCuXiaoConfigBase>();
        MeiZhouCuXiaoConfigs = new List<HeiDongLimitCuXiaoConfig>();
        LimitFishCuXiaoConfigs = new List<HeiDongLimitCuXiaoConfig>();
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0) break;
            
            var columns = rows[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            // Kinds fall into two groups. Normal, NewMeiZhou and LimitFish append to lists;
            // MeiZhou, MeiYue, Special, FuPin and Free overwrite one field each. Every recognised
            // row is also added to AllCuXiaoConfigs.
            switch (columns[0])
            {
                case "Normal":
                    AddNormalCuXiao(columns);
                    break;
                case "NewMeiZhou":
                    AddNewMeiZhouCuXiao(columns);
                    break;
                case "MeiZhou":
                    AddMeiZhouCuXiao(columns);
                    break;
                case "MeiYue":
                    AddMeiYueCuXiao(columns);
                    break;
                case "Special":
                    AddSpecialCuXiao(columns);
                    break;
                case "FuPin":
                    AddFuPinCuXiao(columns);
                    break;
                case "Free":
                    AddMeiZhouFreeCuXiao(columns);
                    break;
                case "LimitFish":
                    AddLimitFishCuXiao(columns);
                    break;
            }
            
            // Normal layout: SaleID, PurchaseID, currency count, gift times, gift count, one
            // skipped column, then ';'-separated rewards. int.Parse throws FormatException on a
            // non-integer SaleID or count.
            void AddNormalCuXiao(string[] _columns)
            {
                int index = 1;
                var config = new HeiDongCuXiaoConfig();

                config.SaleID = int.Parse(_columns[index++]);
                config.PurchaseID = _columns[index++];
                config.HuoBiCount = int.Parse(_columns[index++]);
                config.SongTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                config.SongCount = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                config.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                NormalCuXiaoConfigs.Add(config);
                AllCuXiaoConfigs.Add(config);
            }

            // Each MeiZhou row replaces the previous single config, so the last MeiZhou row is
            // what GetMeiZhouCuXiaoConfig returns. Every MeiZhou row still stays in
            // AllCuXiaoConfigs.
            void AddMeiZhouCuXiao(string[] _columns)
            {
                int index = 1;
                MeiZhouCuXiaoConfig = new HeiDongLimitCuXiaoConfig();

                MeiZhouCuXiaoConfig.SaleID = int.Parse(_columns[index++]);
                MeiZhouCuXiaoConfig.PurchaseID = _columns[index++];
                MeiZhouCuXiaoConfig.HuoBiCount = int.Parse(_columns[index++]);
                MeiZhouCuXiaoConfig.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                index++; //无时间
                MeiZhouCuXiaoConfig.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                AllCuXiaoConfigs.Add(MeiZhouCuXiaoConfig);
            }

            void AddMeiYueCuXiao(string[] _columns)
            {
                int index = 1;
                MeiYueCuXiaoConfig = new HeiDongLimitCuXiaoConfig();

                MeiYueCuXiaoConfig.SaleID = int.Parse(_columns[index++]);
                MeiYueCuXiaoConfig.PurchaseID = _columns[index++];
                MeiYueCuXiaoConfig.HuoBiCount = int.Parse(_columns[index++]);
                MeiYueCuXiaoConfig.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                index++; //无时间
                MeiYueCuXiaoConfig.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                AllCuXiaoConfigs.Add(MeiYueCuXiaoConfig);
            }

            // Same column layout as MeiZhou, but each row is kept in MeiZhouCuXiaoConfigs rather
            // than overwriting a field.
            void AddNewMeiZhouCuXiao(string[] _columns)
            {
                int index = 1;
                var config = new HeiDongLimitCuXiaoConfig();

                config.SaleID = int.Parse(_columns[index++]);
                config.PurchaseID = _columns[index++];
                config.HuoBiCount = int.Parse(_columns[index++]);
                config.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                index++; //无时间
                config.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                MeiZhouCuXiaoConfigs.Add(config);
                AllCuXiaoConfigs.Add(config);
            }

            // Special rows read XianShiMiao as an integer where the timeless kinds skip a column.
            // The last Special row wins.
            void AddSpecialCuXiao(string[] _columns)
            {
                int index = 1;
                SpecialCuXiaoConfig = new HeiDongLimitCuXiaoConfig();

                SpecialCuXiaoConfig.SaleID = int.Parse(_columns[index++]);
                SpecialCuXiaoConfig.PurchaseID = _columns[index++];
                SpecialCuXiaoConfig.HuoBiCount = int.Parse(_columns[index++]);
                SpecialCuXiaoConfig.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                SpecialCuXiaoConfig.XianShiMiao = int.Parse(_columns[index++]);
                SpecialCuXiaoConfig.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                AllCuXiaoConfigs.Add(SpecialCuXiaoConfig);
            }

            // Same layout as Special, including the XianShiMiao integer. The last FuPin row wins.
            void AddFuPinCuXiao(string[] _columns)
            {
                int index = 1;
                FuPinCuXiaoConfig = new HeiDongLimitCuXiaoConfig();

                FuPinCuXiaoConfig.SaleID = int.Parse(_columns[index++]);
                FuPinCuXiaoConfig.PurchaseID = _columns[index++];
                FuPinCuXiaoConfig.HuoBiCount = int.Parse(_columns[index++]);
                FuPinCuXiaoConfig.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                FuPinCuXiaoConfig.XianShiMiao = int.Parse(_columns[index++]);
                FuPinCuXiaoConfig.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                AllCuXiaoConfigs.Add(FuPinCuXiaoConfig);
            }


            // Same layout as MeiZhou. The row with kind "Free" fills MeiZhouFreeCuXiaoConfig, and
            // the last such row wins.
            void AddMeiZhouFreeCuXiao(string[] _columns)
            {
                int index = 1;
                MeiZhouFreeCuXiaoConfig = new HeiDongLimitCuXiaoConfig();

                MeiZhouFreeCuXiaoConfig.SaleID = int.Parse(_columns[index++]);
                MeiZhouFreeCuXiaoConfig.PurchaseID = _columns[index++];
                MeiZhouFreeCuXiaoConfig.HuoBiCount = int.Parse(_columns[index++]);
                MeiZhouFreeCuXiaoConfig.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                index++; //无时间
                MeiZhouFreeCuXiaoConfig.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                AllCuXiaoConfigs.Add(MeiZhouFreeCuXiaoConfig);
            }

            // Same layout as NewMeiZhou. Every LimitFish row is kept in LimitFishCuXiaoConfigs.
            void AddLimitFishCuXiao(string[] _columns)
            {
                int index = 1;
                var config = new HeiDongLimitCuXiaoConfig();

                config.SaleID = int.Parse(_columns[index++]);
                config.PurchaseID = _columns[index++];
                config.HuoBiCount = int.Parse(_columns[index++]);
                config.LimitTimes = FaLaoHuHang.JiaFaLao(_columns[index++]);
                index++; //用于区分跳转
                index++; //无时间
                config.NormalReward = ConfigTool.GetRewards(_columns[index++].Split(';'));

                LimitFishCuXiaoConfigs.Add(config);
                AllCuXiaoConfigs.Add(config);
            }
        }
    }

    /// <summary>
    /// Lists every recognised promotion row in file order, including overwritten single-instance
    /// rows.
    /// </summary>
    public List<HeiDongCuXiaoConfigBase> GetAllCuXiaoConfigs()
    {
        if (AllCuXiaoConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return AllCuXiaoConfigs;
    }
    
    public List<HeiDongCuXiaoConfig> GetNormalCuXiaoConfigs()
    {
        if (NormalCuXiaoConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return NormalCuXiaoConfigs;
    }

    /// <summary>
    /// The single-instance getters log and return null both before init and when the table simply
    /// has no row of that kind.
    /// </summary>
    public HeiDongLimitCuXiaoConfig GetMeiZhouCuXiaoConfig()
    {
        if (MeiZhouCuXiaoConfig == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }

        return MeiZhouCuXiaoConfig;
    }

    public List<HeiDongLimitCuXiaoConfig> GetMeiZhouCuXiaoConfigs()
    {
        if (MeiZhouCuXiaoConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return MeiZhouCuXiaoConfigs;
    }
    
    public List<HeiDongLimitCuXiaoConfig> GetLimitFishCuXiaoConfigs()
    {
        if (LimitFishCuXiaoConfigs == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return LimitFishCuXiaoConfigs;
    }

    public HeiDongLimitCuXiaoConfig GetMeiZhouFreeCuXiaoConfig()
    {
        if (MeiZhouFreeCuXiaoConfig == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }

        return MeiZhouFreeCuXiaoConfig;
    }

    public HeiDongLimitCuXiaoConfig GetMeiYueCuXiaoConfig()
    {
        if (MeiYueCuXiaoConfig == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return MeiYueCuXiaoConfig;
    }

    public HeiDongLimitCuXiaoConfig GetSpecialCuXiaoConfig()
    {
        if (SpecialCuXiaoConfig == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return SpecialCuXiaoConfig;
    }

    public HeiDongLimitCuXiaoConfig GetFuPinCuXiaoConfig()
    {
        if (FuPinCuXiaoConfig == null)
        {
            Debug.LogError("未加载配置表");
            return null;
        }
        return FuPinCuXiaoConfig;
    }

    #endregion

    #endregion
}
