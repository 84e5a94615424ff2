/*
 * Loads the holiday boss event's tables as text through the download service and keeps the parsed
 * rows in cached fields for the rest of the game to read. Each table is split into lines, the
 * first line is skipped as a header, and each row is split on tabs and spaces and read by column
 * position in a fixed order, so moving a column shifts every later field. OnInitService runs every
 * loader in turn, and most getters also run their loader on first use while the cached field is
 * still null. One loader call refills every field that its table feeds. The class also builds a
 * weighted pool of personal reward costs, fixed wager amounts, and a random bomb name drawn from
 * hard-coded number bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireRel;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Globalization;
using Random = System.Random;

/// <summary>
/// 小节日刷新需求
/// </summary>
public class HolidayBossConfigService : SingleTon<HolidayBossConfigService>
{
    #region 变量缓存

    /// <summary>
    /// Event-wide settings, filled by InitHolidayBossEventBaseConfig from the second line of its
    /// table only.
    /// </summary>
    private HolidayBossEventBaseConfig mHolidayBossEventBaseConfig;

    private List<HolidayBossBombToolConfig> mBossBombToolConfigs;
    /// <summary>
    /// Bomb tools indexed first by AttackBombType and then by Property; each pair may appear only
    /// once, because a repeated pair makes Dictionary.Add throw while loading.
    /// </summary>
    private Dictionary<ZhaDanLevel, Dictionary<BossProperty, HolidayBossBombToolConfig>> mDicBossBombToolDuiHuanConfigs;
    private List<HolidayBossConfig> mBossConfig;

    private List<HolidayBossSaleConfig> mHolidayBossAllSaleConfigs; //所有月卡
    private List<HolidayBossSaleConfig> mHolidayBossNormalSaleConfigs; //所有月卡
    private List<HolidayBossSaleConfig> mHolidayBossLimitSaleConfigs; //所有月卡
    /// <summary>
    /// Daily, Rich and Poor each keep a single row. When several rows share a buy type, the last
    /// one read wins; when no row has it, the empty instance created at the start of loading
    /// remains.
    /// </summary>
    private HolidayBossSaleConfig mHolidayBossDailySaleConfigs; // 限购
    private HolidayBossSaleConfig mRichHolidayBossSaleConfig; //土豪
    private HolidayBossSaleConfig mPoorHolidayBossSaleConfig; //非土豪
    private List<HolidayBossRewardConfig> mHolidayBossRewardConfigs; //个人奖池
    private List<HolidayBossRewardConfig> mHolidayBossServerRewardConfigs; //全服奖池
    /// <summary>
    /// Filled lazily by GetDicSelfKillBossReward and never refreshed after that, even when the
    /// reward table is loaded again.
    /// </summary>
    private Dictionary<int, JinxReward> DicSelfkillBossRewards;
    
    /// <summary>
    /// Personal reward rows keyed by Cost, filled alongside mHolidayBossRewardConfigs.
    /// </summary>
    private Dictionary<int,HolidayBossRewardConfig> mDicSelfHolidayBossRewardConfig;
    /// <summary>
    /// Highest Cost among the server reward rows; it stays 0 when there are no such rows.
    /// </summary>
    private int QuanFuRewardMaxKillCount=0;
    private BrownTouZiConfig brownTouZiConfig;
    private List<BrownLuckyConfig> brownLuckyConfigs;
    /// <summary>
    /// Weighted draw list: each personal row's Cost is repeated by its weight, with -1 entries
    /// after each copy, and the list is padded with -1 up to 20000 entries.
    /// </summary>
    private List<int> LuckGiftPool;

    #endregion
    #region 接口

    #region Properties

    /// <summary>
    /// Like the other lazy getters here, a null field runs the table's loader, and that loader also
    /// rebuilds every other field it owns.
    /// </summary>
    public List<HolidayBossBombToolConfig> BossBombToolConfigs
    {
        get
        {
            if (mBossBombToolConfigs == null)
            {
                InitHolidayBossBombToolConfig();
            }

            return mBossBombToolConfigs;
        }
    }

    public List<HolidayBossConfig> BossConfigs
    {
        get
        {
            if (mBossConfig == null)
            {
                InitBossConfig();
            }

            return mBossConfig;
        }
    }

    public List<HolidayBossSaleConfig> HolidayBossAllSaleConfigs
    {
        get
        {
            if (mHolidayBossAllSaleConfigs == null)
            {
                InitHolidayBossSaleConfig();
            }

            return mHolidayBossAllSaleConfigs;
        }
    }
    public List<HolidayBossSaleConfig> HolidayBossNormalSaleConfigs
    {
        get
        {
            if (mHolidayBossNormalSaleConfigs == null)
            {
                InitHolidayBossSaleConfig();
            }

            return mHolidayBossNormalSaleConfigs;
        }
    }
    public List<HolidayBossSaleConfig> HolidayBossLimitSaleConfigs
    {
        get
        {
            if (mHolidayBossLimitSaleConfigs == null)
            {
                InitHolidayBossSaleConfig();
            }

            return mHolidayBossLimitSaleConfigs;
        }
    }

    public HolidayBossSaleConfig HolidayBossDailySaleConfigs
    {
        get
        {
            if (mHolidayBossDailySaleConfigs == null)
            {
                InitHolidayBossSaleConfig();
            }

            return mHolidayBossDailySaleConfigs;
        }
    }

    public HolidayBossSaleConfig RichHolidayBossSaleConfig
    {
        get
        {
            if (mRichHolidayBossSaleConfig == null)
            {
                InitHolidayBossSaleConfig();
            }

            return mRichHolidayBossSaleConfig;
        }
    }

    public HolidayBossSaleConfig PoorHolidayBossSaleConfig
    {
        get
        {
            if (mPoorHolidayBossSaleConfig == null)
            {
                InitHolidayBossSaleConfig();
            }

            return mPoorHolidayBossSaleConfig;
        }
    }

    public List<HolidayBossRewardConfig> HolidayBossRewardConfigs
    {
        get
        {
            if (mHolidayBossRewardConfigs == null)
            {
                InitHolidayBossRewardConfig();
            }

            return mHolidayBossRewardConfigs;
        }
    }

    public List<HolidayBossRewardConfig> HolidayBossServerRewardConfigs
    {
        get
        {
            if (mHolidayBossServerRewardConfigs == null)
            {
                InitHolidayBossRewardConfig();
            }

            return mHolidayBossServerRewardConfigs;
        }
    }

    /// <summary>
    /// Maps each personal reward's Cost to its Reward, with a comparison of keys in ascending order
    /// passed to SortByKey. It reads mHolidayBossRewardConfigs directly, so the reward table must
    /// already be loaded, as OnInitService does. ToDictionary throws if two personal rows share a
    /// Cost.
    /// </summary>
    public Dictionary<int, JinxReward> GetDicSelfKillBossReward
    {
        get
        {
            if (DicSelfkillBossRewards == null)
            {
                DicSelfkillBossRewards = mHolidayBossRewardConfigs
                    .ToDictionary(x => x.Cost, x => x.Reward)
                    .SortByKey((x, y) => x.CompareTo(y));
            }

            return DicSelfkillBossRewards;
        }
    }

    public Dictionary<int, HolidayBossRewardConfig> DicSelfHolidayBossRewardConfig
    {
        get
        {
            if (mDicSelfHolidayBossRewardConfig == null)
            {
                InitHolidayBossRewardConfig();
            }

            return mDicSelfHolidayBossRewardConfig;
        }
    }

    public HolidayBossEventBaseConfig HolidayBossEventBaseConfig
    {
        get
        {
            if (mHolidayBossEventBaseConfig == null)
            {
                InitHolidayBossEventBaseConfig();
            }

            return mHolidayBossEventBaseConfig;
        }
    }
    /// <summary>
    /// Both are plain reads with no lazy loading. QuanFuRewardMaxKillCount is set during reward
    /// loading, and brownTouZiConfig is set only by InitBrownTouZiConfig, so GetTouZiCost is null
    /// until OnInitService has run.
    /// </summary>
    public int GetQuanFuMaxKillCount=>this.QuanFuRewardMaxKillCount;
    public BrownTouZiConfig GetTouZiCost =>this.brownTouZiConfig ;
    #endregion
    public List<BrownLuckyConfig> GetBrownLuckyConfigs()
    {
        if (brownLuckyConfigs == null)
        {
            InitBrownLuckyConfig();
        }
        return this.brownLuckyConfigs;
    }
    /// <summary>
    /// When the pool is null, this reruns the whole reward loader, which also replaces the
    /// personal, server and dictionary reward collections.
    /// </summary>
    public List<int> GetLuckGiftPool()
    {
        if (LuckGiftPool == null)
        {
            InitHolidayBossRewardConfig();
        }
        return this.LuckGiftPool;
    }
    /// <summary>
    /// Two-level lookup by bomb grade and then by property. It returns null and logs when either
    /// key is absent, so callers must handle null.
    /// </summary>
    public HolidayBossBombToolConfig GetBossBombToolConfig(ZhaDanLevel pinJie, BossProperty property)
    {
        if (mDicBossBombToolDuiHuanConfigs == null)
        {
            InitHolidayBossBombToolConfig();
        }

        if (mDicBossBombToolDuiHuanConfigs.TryGetValue(pinJie, out var DuiHuanDic) && DuiHuanDic.TryGetValue(property, out var conf))
        {
            return conf;
        }

        UnityEngine.Debug.Log($"没有配置这个品阶==={pinJie}");
        return null;
    }
    
    /// <summary>
    /// 最大广告次数
    /// </summary>
    public string MaxAdTimes => 3.JiaFaLao();
    #region 试穿装
    /// <summary>
    /// Set only by InitInGameTryEquipment, so InGameTry stays null until OnInitService has run.
    /// </summary>
    private InGameTryEquipment inGameTry;
    public InGameTryEquipment InGameTry => inGameTry;

    private JinxBlaBlaBla.ModelInfo _BlaBlaEquip;//小丑猫装扮
    /// <summary>
    /// Built once on first read from fixed part names and a trailing 1, then the same instance is
    /// returned on every later read.
    /// </summary>
    public JinxBlaBlaBla.ModelInfo BlaBlaEquip
    {
        get
        {
            if (_BlaBlaEquip == null)
            {
                _BlaBlaEquip = new JinxBlaBlaBla.ModelInfo("h88_4", "e55_0", "e55_1", "e55_2",
    "e55_3", "k000", "FD_zui00_1", "FD_eyesball0_1",
    "FD_eyesball0_1", "FD_yanying00_1", 1);
            }
            return _BlaBlaEquip;
        }
    }
    public string BlaBlaDuiHuaName => "e55_name";

    #endregion
    #endregion

    #region 配置表路径

    /// <summary>
    /// Table names passed to the download service's Load, or to ConfigTool.LoadConfig for the lucky
    /// gift table.
    /// </summary>
    private string HolidayBossEventBaseConfigName => "HolidayBossEventBaseConfig";
    private string HolidayBossBombToolConfigName => "HolidayBossBombToolConfig";
    private string HolidayBossConfigName => "HolidayBossConfig";
    private string HolidayBossSaleConfigName => "HolidayBossSaleConfig";
    private string HolidayBossRewardConfigName => "HolidayBossRewardConfig";

    private string HolidayBossLuckyGiftConfigName => "HolidayBossLuckyGiftConfig";
    #endregion

    public ElmeTiaXiaoBaiModule XiaoBiaModule => ElmeTiaXiaoBaiModule.HolidayBoss;
    public ElmeTiaXiaoBaiModule RewardPageXiaoBiaModule => ElmeTiaXiaoBaiModule.HolidayBossRewardPage;
  
    /// <summary>
    /// Always false, so anything gated on this flag stays off whatever the server reward table
    /// holds.
    /// </summary>
    public bool IsOpenQuanFu
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Runs every loader in a fixed order. Each loader replaces its fields with freshly parsed
    /// data, so calling this again reloads every table.
    /// </summary>
    public override void OnInitService()
    {
        InitHolidayBossEventBaseConfig();
        InitHolidayBossBombToolConfig();
        InitBossConfig();
        InitHolidayBossSaleConfig();
        InitHolidayBossRewardConfig();
        InitBrownTouZiConfig();
        InitBrownLuckyConfig();
        InitInGameTryEquipment();
    }

    //初始化 活动基本配置
    private void InitHolidayBossEventBaseConfig()
    {
        // The row is read by position: event name, prefab path, start, end, two day counts, two
        // goods lookups, chest and tag names, four boss prefabs, two reward-rain rewards, the
        // guide chest name and its rewards.
        var downLoadServer = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer();
        var config = downLoadServer.Load(HolidayBossEventBaseConfigName);

        var split = config.Split('\n');
        mHolidayBossEventBaseConfig = new HolidayBossEventBaseConfig();

        // Only the second line is parsed. Because fields are split on spaces as well as tabs, no
        // field may contain a space.
        var data = split[1].Split(new[] { '\t', ' ' });
        data = DeleteStringBlank.DeleteBlank(data);

        int index = 0;
        mHolidayBossEventBaseConfig.EventName = data[index++];
        mHolidayBossEventBaseConfig.PrefabPath = data[index++];
        
        var zuZhiTimeOffset = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        var dt2 = new DateTime(zuZhiTimeOffset.JieFaLaoChang());
        
        // Underscores stand in for spaces inside the date text and are turned back before parsing
        // with the server culture. If parsing fails, the current server time converted through
        // JieFaLaoChang is used and an error is logged.
        if (!DateTime.TryParse(data[index++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None,
                out mHolidayBossEventBaseConfig.StartTime))
        {
            mHolidayBossEventBaseConfig.StartTime = dt2;
            UnityEngine.Debug.LogError("DateTime强转出错");
        }
        if (!DateTime.TryParse(data[index++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None,
                out mHolidayBossEventBaseConfig.EndTime))
        {
            mHolidayBossEventBaseConfig.EndTime = dt2;
            UnityEngine.Debug.LogError("DateTime强转出错");
        }

        // int.Parse throws on a non-numeric cell, which aborts the whole load.
        mHolidayBossEventBaseConfig.BattleKeepDays = int.Parse(data[index++]);
        mHolidayBossEventBaseConfig.ChongCiQiStartDays = int.Parse(data[index++]);
        // These two columns are resolved through GoodsConfigService rather than stored as raw
        // text.
        mHolidayBossEventBaseConfig.HuoBiGoodsId = GoodsConfigService.ShareSingleTon.GetGoodsInfo(data[index++]);
        mHolidayBossEventBaseConfig.ChestName = GoodsConfigService.ShareSingleTon.GetGoodsInfo(data[index++]);
        mHolidayBossEventBaseConfig.LuckyChestName = data[index++];
        mHolidayBossEventBaseConfig.BoomToolTagName = data[index++];

        mHolidayBossEventBaseConfig.ShuiBossPrefabName = data[index++];
        mHolidayBossEventBaseConfig.HuoBossPrefabName = data[index++];
        mHolidayBossEventBaseConfig.MuBossPrefabName = data[index++];
        mHolidayBossEventBaseConfig.XuanBossPrefabName = data[index++];
        
        //奖励雨
        mHolidayBossEventBaseConfig.LowHair = GetHairReward(data[index++]);
        mHolidayBossEventBaseConfig.HightHair = GetHairReward(data[index++]);
        //教学宝箱
        mHolidayBossEventBaseConfig.GuideChestName = data[index++];
        // This is the last column, so index is not advanced. It holds ';'-separated "type,count"
        // pairs, and pairs with the same type are summed.
        mHolidayBossEventBaseConfig.GuideChestReward = BuildDicRewards(data[index].Split(';'));
    }
    /// <summary>
    /// "0" means no reward and yields null; any other value must be "type,count", for example
    /// "gold,500".
    /// </summary>
    private JinxReward GetHairReward(string value) 
    {
        JinxReward reward = null;
        if (!value.Equals("0"))
        {
            reward = BuildRewardConfigs(value.Split(','));
        }

        return reward;
    }
    //初始化 炸弹道具
    private void InitHolidayBossBombToolConfig()
    {
        // Both collections are recreated first, so a reload never mixes old and new rows.
        mBossBombToolConfigs = new List<HolidayBossBombToolConfig>();
        mDicBossBombToolDuiHuanConfigs = new Dictionary<ZhaDanLevel, Dictionary<BossProperty, HolidayBossBombToolConfig>>();
        var downLoadServer = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer();
        string configTxt = downLoadServer.Load(HolidayBossBombToolConfigName);

        int index = 0;
        var lines = configTxt.Split('\n');

        //lines[0]是注释，跳过
        for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
        {
            // Stops at the first blank or whitespace-only line, so any rows after a gap are
            // ignored.
            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            var data = lines[lineIndex].Split('\t', ' ');
            data = DeleteStringBlank.DeleteBlank(data);
            index = 0;

            var roleConfig = new HolidayBossBombToolConfig();
            // Twelve columns read in order; a row with fewer cells throws
            // IndexOutOfRangeException.
            roleConfig.ID = data[index++];
            roleConfig.ToolGoodsID = data[index++];
            roleConfig.Property = EnumGetter<BossProperty>.GetEnum(data[index++]);
            roleConfig.Atk_Low = int.Parse(data[index++]);
            roleConfig.Atk_Normal = int.Parse(data[index++]);
            roleConfig.Atk_Hight = int.Parse(data[index++]);
            roleConfig.AttackPrefabPath = data[index++];
            roleConfig.AttackProbability = int.Parse(data[index++]);
            roleConfig.AttackRandomMax = int.Parse(data[index++]);
            roleConfig.AttackChestName = data[index++];
            roleConfig.AttackBombType = EnumGetter<ZhaDanLevel>.GetEnum(data[index++]);
            roleConfig.AttackBombPath = data[index++];
            mBossBombToolConfigs.Add(roleConfig);

            // Creates the inner dictionary the first time a bomb grade is seen. Every later tool
            // of that grade is added to the same inner dictionary.
            if (!mDicBossBombToolDuiHuanConfigs.TryGetValue(roleConfig.AttackBombType, out var DuiHuanDic))
            {
                DuiHuanDic = new Dictionary<BossProperty, HolidayBossBombToolConfig>();
                mDicBossBombToolDuiHuanConfigs.Add(roleConfig.AttackBombType, DuiHuanDic);
            }

            DuiHuanDic.Add(roleConfig.Property, roleConfig);
        }
    }

    //初始化 BOSS配置
    private void InitBossConfig()
    {
        mBossConfig = new List<HolidayBossConfig>();
        var downLoadServer =JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer();
        string configTxt = downLoadServer.Load(HolidayBossConfigName);

        int index = 0;
        var lines = configTxt.Split('\n');

        //lines[0]是注释，跳过
        for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
        {
            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            var data = lines[lineIndex].Split('\t', ' ');
            data = DeleteStringBlank.DeleteBlank(data);
            index = 0;

            var roleConfig = new HolidayBossConfig();
            roleConfig.Index = int.Parse(data[index++]);
            roleConfig.BossMaxHp= data[index++].JiaFaLao();
            roleConfig.GuDingProperty= data[index++];

            // Parsed with NumberStyles.Any and the server culture; an unparsable cell gives 0
            // probability instead of throwing.
            if (!float.TryParse(data[index++],NumberStyles.Any,JinxServerTimeServiceImpl.cultureInfo,out roleConfig.LowRewardProbability))
            {
                roleConfig.LowRewardProbability = 0;
            }

            if (!float.TryParse(data[index++],NumberStyles.Any,JinxServerTimeServiceImpl.cultureInfo,out roleConfig.HightRewardProbability))
            {
                roleConfig.HightRewardProbability = 0;
            }

            mBossConfig.Add(roleConfig);
        }

        // Sorted by Index so that list order matches the Index column, whatever order the rows had
        // in the file.
        mBossConfig.Sort((x, y) => x.Index.CompareTo(y.Index));
    }

    //初始化 月卡配置
    private void InitHolidayBossSaleConfig()
    {
        // All six fields are replaced at once. The three single-row slots start as empty
        // instances, so their getters do not reload again when the table lacks that buy type.
        mHolidayBossAllSaleConfigs = new List<HolidayBossSaleConfig>();
        mHolidayBossNormalSaleConfigs = new List<HolidayBossSaleConfig>();
        mHolidayBossLimitSaleConfigs = new List<HolidayBossSaleConfig>();
        mHolidayBossDailySaleConfigs = new HolidayBossSaleConfig();
        mRichHolidayBossSaleConfig = new HolidayBossSaleConfig();
        mPoorHolidayBossSaleConfig = new HolidayBossSaleConfig();
        var downLoadServer = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer();
        string configTxt = downLoadServer.Load(HolidayBossSaleConfigName);

        int index = 0;
        var lines = configTxt.Split('\n');

        string buyType = "";
        //lines[0]是注释，跳过
        for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
        {
            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            var data = lines[lineIndex].Split('\t', ' ');
            data = DeleteStringBlank.DeleteBlank(data);
            index = 0;

            var roleConfig = new HolidayBossSaleConfig();
            roleConfig.SaleID = int.Parse(data[index++]);
            roleConfig.SaleRewards = BuildRewards(data[index++].Split(';'));
            roleConfig.HuoBiCount = int.Parse(data[index++]);
            roleConfig.Mu_ToolCount = int.Parse(data[index++]);
            roleConfig.Shui_ToolCount = int.Parse(data[index++]);
            roleConfig.Huo_ToolCount = int.Parse(data[index++]);
            roleConfig.Xuan_ToolCount = int.Parse(data[index++]);
            roleConfig.RealMoneyId = data[index++];
            roleConfig.BuyLimintTimes = int.Parse(data[index++]);
            roleConfig.LimitTime = int.Parse(data[index++]);
            buyType = data[index++];
            // The match is exact and case-sensitive. "Poor", "Rich" and "Daily" overwrite their
            // slot, "Limit" appends to the limited list, and any other text, including "daily",
            // lands in the normal list.
            switch (buyType)
            {
                case "Poor":
                    mPoorHolidayBossSaleConfig = roleConfig;
                    break;
                case "Rich":
                    mRichHolidayBossSaleConfig = roleConfig;
                    break;
                case "Daily":
                    mHolidayBossDailySaleConfigs = roleConfig;
                    break;
                case "Limit":
                    mHolidayBossLimitSaleConfigs.Add(roleConfig);
                    break;
                default:
                    mHolidayBossNormalSaleConfigs.Add(roleConfig);
                    break;
            }

            // Every row also goes into the all-rows list, whatever its buy type.
            mHolidayBossAllSaleConfigs.Add(roleConfig);
        }
    }
    
    // 按列读取配置表
    private void InitBrownLuckyConfig()
    {
        int index;
        BrownLuckyConfig temp;
        brownLuckyConfigs = new List<BrownLuckyConfig>();
        // ConfigTool hands each row to this callback as an array of columns: id, reward type,
        // reward count and purchase id, in that order.
        ConfigTool.LoadConfig(HolidayBossLuckyGiftConfigName, columns =>
        {
            index = 0;
            temp = new BrownLuckyConfig();
            temp.ConfigId = int.Parse(columns[index++]);
            temp.ChestReward = new JinxReward()
            {
                rewardType = columns[index++],
                rewardCount = int.Parse(columns[index++])
            };
            temp.PurchaseID = columns[index++];

            brownLuckyConfigs.Add(temp);
        }, true);
    }
    private void InitHolidayBossRewardConfig()
    {
        mHolidayBossRewardConfigs = new List<HolidayBossRewardConfig>();
        mHolidayBossServerRewardConfigs = new List<HolidayBossRewardConfig>();
        mDicSelfHolidayBossRewardConfig = new Dictionary<int, HolidayBossRewardConfig>();
        LuckGiftPool = new List<int>();
        var downLoadServer = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer();
        string configTxt = downLoadServer.Load(HolidayBossRewardConfigName);


        var index = 0;
        var lines = configTxt.Split('\n');
        HolidayBossRewardConfig temp;
        //lines[0]是注释，跳过
        for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
        {
            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            var data = lines[lineIndex].Split('\t', ' ');
            data = DeleteStringBlank.DeleteBlank(data);
            index = 0;

            temp = new HolidayBossRewardConfig();
            // 奖池列表ID
            temp.ID = int.Parse(data[index++]);
            // 击杀购买次数（这个作为一个特殊标记吧）
            temp.Cost = int.Parse(data[index++]);
            // 获得奖励类型（这个作为一个特殊标记吧）
            temp.Reward = BuildRewardConfigs(data[index++].Split(','));
            // 是否是大奖
            if (!bool.TryParse(data[index++], out temp.IsBig))
            {
                temp.IsBig = false;
            }
            //渠道标签
            string tag = data[index++];
            // The tag decides which pool a row joins: "0" is personal, "1" is the whole server,
            // and anything else is logged and the row is dropped.
            switch (tag)
            {
                case "0"://个人
                    mHolidayBossRewardConfigs.Add(temp);
                    // Dictionary.Add throws when two personal rows share a Cost, which stops the
                    // load.
                    mDicSelfHolidayBossRewardConfig.Add(temp.Cost,temp);
                    //增加个人奖池权重
                    var weight=int.Parse(data[index++]);
                    if (weight <= 0)
                    {
                        continue;
                    }
                    // Each unit of weight adds one Cost entry and eight -1 entries. For example, a
                    // weight of 3 adds 3 copies of Cost and 24 -1 entries, 27 in total.
                    for (int i = 0; i < weight; i++)
                    {
                        LuckGiftPool.Add(temp.Cost);
                        //额外增加水晶权重
                        for (int j = 0; j < 8; j++)
                        {
                            LuckGiftPool.Add(-1);
                        }
                    }
                    break;
                // Server rows are read without a weight column and never enter LuckGiftPool.
                case "1"://全服
                    mHolidayBossServerRewardConfigs.Add(temp);
                    // 这里没有加入奖池权重
                    break;
                default:
                    Debug.LogError("有配置表配错奖励的渠道了，0是个人，1是全服，配置的是："+tag);
                    continue;
            }
            
        }

        // Both lists are sorted by ascending Cost, and GetDicSelfKillBossReward builds its
        // dictionary from the personal list.
        mHolidayBossRewardConfigs.Sort((x, y) => x.Cost.CompareTo(y.Cost));
        mHolidayBossServerRewardConfigs.Sort((x, y) => x.Cost.CompareTo(y.Cost));
        // Called after the server list is complete, so the maximum covers every server row.
        IniteQuanFuMaxKillCount();

        // Pads with -1 until the pool holds 20000 entries. For example, total weight 100 gives 900
        // entries and 19100 padding entries; a pool already at 20000 or more gets no padding.
        for (int i = LuckGiftPool.Count; i < 20000; i++)
        {
            LuckGiftPool.Add(-1);
        }
    }

    /// <summary>
    /// Takes ';'-split entries and skips empty ones, such as the one after a trailing ';'. Each
    /// remaining entry must be "type,count".
    /// </summary>
    private List<JinxReward> BuildRewards(string[] rewards)
    {
        var list = new List<JinxReward>();
        for (int i = 0; i < rewards.Length; i++)
        {
            if (!string.IsNullOrEmpty(rewards[i]))
            {
                var reward = rewards[i].Split(',');
                list.Add(BuildRewardConfigs(reward));
            }
        }

        return list;
    }

    /// <summary>
    /// Merges entries by reward type. For example, "a,2;a,3;b,1" gives a with 5 and b with 1.
    /// </summary>
    private Dictionary<string, JinxReward> BuildDicRewards(string[] rewards)
    {
        var dic = new Dictionary<string, JinxReward>();
        for (int i = 0; i < rewards.Length; i++)
        {
            if (!string.IsNullOrEmpty(rewards[i]))
            {
                var reward = rewards[i].Split(',');
                var config = BuildRewardConfigs(reward);
                // The count is added in place to the first object created for that type; that
                // object was built fresh by BuildRewardConfigs, so no shared data changes.
                if (dic.TryGetValue(config.rewardType, out var exittedconfig))
                {
                    exittedconfig.rewardCount += config.rewardCount;
                }
                else
                {
                    dic.Add(config.rewardType,config);
                }
            }
        }

        return dic;
    }
    
    //初始化最大击杀次数
    private void IniteQuanFuMaxKillCount()
    {
        // Starts from the field's current value, 0 on a new instance, and uses >= so equal costs
        // still count. Negative costs never lower it.
        for (int i = 0; i < mHolidayBossServerRewardConfigs.Count; i++)
        {
            if (mHolidayBossServerRewardConfigs[i].Cost >= QuanFuRewardMaxKillCount)
            {
                QuanFuRewardMaxKillCount = mHolidayBossServerRewardConfigs[i].Cost;
            }
        }
    }
    /// <summary>
    /// The first part is the type and the second the count. Fewer than two parts throws
    /// IndexOutOfRangeException, and a non-integer count throws FormatException.
    /// </summary>
    private JinxReward BuildRewardConfigs(string[] reward)
    {
        return new JinxReward()
        {
            rewardType = reward[0],
            rewardCount = int.Parse(reward[1])
        };
    }

    //初始化 摇输赢投注配置
    private void InitBrownTouZiConfig()
    {
        // Fixed amounts rather than table values. Each is kept raw in a UI field and, after
        // JiaFaLao, in its matching non-UI field.
        var uiTouZiCost = 40000;//点击投注金额 
        var uiTouZiReturnBase = 40000;//投注瞳孔
        var uiTouZiReturnExtra = 20000;//额外赠送瞳孔
        brownTouZiConfig = new BrownTouZiConfig()
        {
            TouZiCost = uiTouZiCost.JiaFaLao(),
            UITouZiCost = uiTouZiCost,
            TouZiReturnBase = uiTouZiReturnBase.JiaFaLao(),
            UITouZiReturnBase = uiTouZiReturnBase,
            TouZiReturnExtra = uiTouZiReturnExtra.JiaFaLao(),
            UITouZiReturnExtra = uiTouZiReturnExtra
        };
    }
    

    public string GetluckyZhaDanRand()
    {
        //玄10% 水30% 木30% 火30%
        BoomShuXing shuxing;
        // Draws 0–99 give Xuan, 100–399 Water, 400–699 Wood, and every other value Fire. For
        // example, 523 gives Wood.
        int randId = RandomEx.ForLoopNext(0,1001);
        if (0 <= randId && randId < 100)
        {
            shuxing = BoomShuXing.Xuan;
        }
        else if (100 <= randId && randId < 400)
        {
            shuxing = BoomShuXing.Water;
        }
        else if (400 <= randId && randId < 700)
        {
            shuxing = BoomShuXing.Wood;
        }
        else
        {
            shuxing = BoomShuXing.Fire;
        }

        XingHao xingHao;
        // A second, independent draw picks the size. Small covers 10–209, 390–589 and 700–899;
        // Middle covers 220–269, 290–389, 600–699 and 900–989; Big covers 0–9, 210–219, 280–289,
        // 590–599 and any value no band matches, such as 995.
        int randTemId = RandomEx.ForLoopNext(0,1001);
        if (0 <= randTemId && randTemId < 10)
        {
            xingHao = XingHao.Big;
        }
        else if (10 <= randTemId && randTemId < 210)
        {
            xingHao = XingHao.Small;
        }
        else if (210 <= randTemId && randTemId < 220)
        {
            xingHao = XingHao.Big;
        }
        else if (220 <= randTemId && randTemId < 270)
        {
            xingHao = XingHao.Middle;
        }
        else if (280 <= randTemId && randTemId < 290)
        {
            xingHao = XingHao.Big;
        }
        else if (290 <= randTemId && randTemId < 390)
        {
            xingHao = XingHao.Middle;
        }
        else if (390 <= randTemId && randTemId < 590)
        {
            xingHao = XingHao.Small;
        }
        else if (590 <= randTemId && randTemId < 600)
        {
            xingHao = XingHao.Big;
        }
        else if (600 <= randTemId && randTemId < 700)
        {
            xingHao = XingHao.Middle;
        }
        else if (700 <= randTemId && randTemId < 900)
        {
            xingHao = XingHao.Small;
        }
        else if (900 <= randTemId && randTemId < 990)
        {
            xingHao = XingHao.Middle;
        }
        else
        {
            xingHao = XingHao.Big;
        }

        // The size letter comes before the property digit. For example, Big with Water gives
        // "JokerBossBombA1", and Small with Xuan gives "JokerBossBombC4".
        string zhadan = "JokerBossBomb" + GetXingHao(xingHao) + GetZhaDanType(shuxing);
        return zhadan;
    }

    /// <summary>
    /// Big maps to "A", Middle to "B" and Small to "C"; any other value gives an empty string.
    /// </summary>
    private string GetXingHao(XingHao Temp)
    {
        string zhadan = "";
        switch (Temp)
        {
            case XingHao.Big:
                zhadan = "A";
                break;
            case XingHao.Middle:
                zhadan = "B";
                break;
            case XingHao.Small:
                zhadan = "C";
                break;
            default:
                break;
        }

        return zhadan;
    }

    /// <summary>
    /// Water maps to "1", Fire to "2", Wood to "3" and Xuan to "4"; the digits do not follow the
    /// enum's own order.
    /// </summary>
    private string GetZhaDanType(BoomShuXing ShuXing)
    {
        string zhadan = "";
        switch (ShuXing)
        {
            case BoomShuXing.Fire:
                zhadan = "2";
                break;
            case BoomShuXing.Water:
                zhadan = "1";
                break;
            case BoomShuXing.Wood:
                zhadan = "3";
                break;
            case BoomShuXing.Xuan:
                zhadan = "4";
                break;
            default:
                break;
        }

        return zhadan;
    }

    private void InitInGameTryEquipment()
    {
        // Uses the same four e55 parts and h88_4 as BlaBlaEquip, with the BlaBla model size.
        inGameTry = new InGameTryEquipment("e55_0", "e55_1",
            "e55_2", "e55_3",
            "h88_4", JinxModelSizeDefine.BlaBla);
    }

    /// <summary>
    /// Used only by GetluckyZhaDanRand and GetZhaDanType to pick the property digit.
    /// </summary>
    private enum BoomShuXing
    {
        Water = 0,
        Fire,
        Wood,
        Xuan
    }

    private enum XingHao
    {
        Big = 0,
        Middle,
        Small
    }
}
