/*
 * Loads and holds the game's configuration tables and hands them out through getter methods.
 * OnInitService builds the base, role, idle, battlefield, skill, exchange and sale configs in
 * turn. Each table-backed loader fetches text from the download server and splits it into lines.
 * It skips the first line, stops at the first blank line, and splits each row on tabs and spaces.
 * The getters log an error when their field is still null, but they return the field either way.
 * The investment config is built lazily on its first request instead of during init.
 */
using System;
using System.Collections.Generic;
using static JinxBlaBlaBla;
using BrireRel;
using UnityEngine;

/// <summary>
/// 配置数据服务
/// </summary>
public class WuSuoPuConfigService : SingleTon<WuSuoPuConfigService>
{
    //基础配置
    private WuSuoPuBaseConfig baseConfig;
    // 角色配置
    private WuSuoPuRoleConfig roleConfig;
    // 挂机配置
    private WuSuoPuGuaJiConfig guaJiConfig;
    // 角色模型配置
    private ModelInfo blablablaModelInfo;
    // 战场配置
    private WuSuoPuZhanChangConfig zhanChangConfig;

    //兑换配置
    private LinkedList<WuSuoPuDuiHuanConfig> _curLinkedDuiHuanDatas; //兑换的配置 从小到大alg排序
    //挂机币上线
    private long mGuaJiBiShangXian;


    //金币数量配置
    private Dictionary<string, WuSuoPuJiNengConfig> cnConfigs;
    //角色数量配置
    private Dictionary<string, WuSuoPuJiNengConfig> rcConfigs;
    //fever技能配置
    private Dictionary<string, WuSuoPuJiNengConfig> xnConfigs;
    //元素概率配置
    private Dictionary<string, WuSuoPuJiNengConfig> gvConfigs;
    //仓库技能配置
    private Dictionary<string, WuSuoPuJiNengConfig> ckConfigs;

    //购买体力挂机引导次数
    private int unlockTravel = 4;

    /// <summary>
    /// Stays null until GetTouZiConfig first runs, then is cached.
    /// </summary>
    private BrownTouZiConfig _curBrownTouZiConfig;

    //战场和兑换 比币促销
    private List<WuSuoPuCuXiaoConfig> ZhanChangBiSaleConfigs;
    private List<WuSuoPuCuXiaoConfig> DuiHuanBiSaleConfigs;
    private WuSuoPuCuXiaoDailyAdConfig DailyAdConfig; //每日返利
    private WuSuoPuCuXiaoDailySaleConfig DailySaleConfig; //每日大礼包
    //限购
    private List<WuSuoPuCuXiaoLimitSaleConfig> LimitSaleConfigs;

    /// <summary>
    /// Each Init method overwrites or re-creates its fields, so calling this again reloads every
    /// table from the download server.
    /// </summary>
    public override void OnInitService()
    {
        InitBaseConfig();
        InitRoleConfig();
        InitGuaJiConfig();
        InitZhanChangConfig();
        InitJiNengConfig();
        InitDuiHuanConfig();
        InitSaleConfig();
    }

    //初始化基础配置
    private void InitBaseConfig()
    {
        baseConfig = new WuSuoPuBaseConfig();
    }

    //初始化角色配置
    private void InitRoleConfig()
    {
        roleConfig = new WuSuoPuRoleConfig();
        // Needs roleConfig to exist first, because it is built from that object and its
        // MeiMaoIndex.
        blablablaModelInfo = new ModelInfo(roleConfig, roleConfig.MeiMaoIndex);
    }

    //挂机配置
    private void InitGuaJiConfig()
    {
        guaJiConfig = new WuSuoPuGuaJiConfig();
    }

    //战场配置
    private void InitZhanChangConfig()
    {
        zhanChangConfig = new WuSuoPuZhanChangConfig();
    }

    //获取基础配置
    public WuSuoPuBaseConfig GetBaseConfig()
    {
        if (baseConfig == null)
        {
            Debug.LogError("未初始化配置表");
        }

        return baseConfig;
    }


    //获取角色配置
    public WuSuoPuRoleConfig GetRoleConfig()
    {
        if (roleConfig == null)
        {
            Debug.LogError("未初始化配置表");
        }

        return roleConfig;
    }


    //获取挂机配置
    public WuSuoPuGuaJiConfig GetGuaJiConfig()
    {
        if (guaJiConfig == null)
        {
            Debug.LogError("未初始化配置表");
        }

        return guaJiConfig;
    }

    //获取角色模型配置
    public ModelInfo GetBlaBlaBlaModelInfo()
    {
        if (blablablaModelInfo == null)
        {
            Debug.LogError("未初始化配置表");
        }

        return blablablaModelInfo;
    }

    public WuSuoPuZhanChangConfig GetWuSuoPuZhanChangConfig()
    {
        if (zhanChangConfig == null)
        {
            Debug.LogError("未初始化配置表");
        }

        return zhanChangConfig;
    }

    //购买体力挂机引导次数
    public int UnlockTravel()
    {
        return unlockTravel;
    }

    private void InitDuiHuanConfig()
    {
        // The column cursor is reset to 0 for every row and advanced as each field is read.
        int reserved = 0; //列索引
        List<WuSuoPuDuiHuanConfig> dataList = new List<WuSuoPuDuiHuanConfig>();
        _curLinkedDuiHuanDatas = new LinkedList<WuSuoPuDuiHuanConfig>();
        WuSuoPuDuiHuanConfig info;
        JinxReward duiHuanReward;

        // Uses long so that the sum, and the times-100 cap derived from it, have more headroom
        // than the per-row int costs.
        long costHeJi = 0; //消费合计

        string biaoName = "WuSuoPuDuiHuanConfig";
        //读取配置文件
        string[] _lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
            .Load(biaoName)
            .Split('\n');
        // Starts at 1 so the header line is skipped, and break rather than continue means no rows
        // after the first blank line are read.
        for (int i = 1; i < _lines.Length; i++)
        {
            string strLine = _lines[i];
            if (strLine.Trim().Length == 0)
                break;
            string[] _columns = strLine.Split(new Char[] { '\t', ' ' });
            // Column positions are counted on the array DeleteBlank returns, not on the raw split.
            _columns = DeleteStringBlank.DeleteBlank(_columns);

            reserved = 0;
            info = new WuSuoPuDuiHuanConfig();
            info.DuiHuanID = IntTool.Parse(_columns[reserved++]);
            // The second column must hold "type,count"; a missing comma leaves duiHuanRewards[1]
            // out of range and throws.
            string[] duiHuanRewards = _columns[reserved++].Split(',');
            duiHuanReward = new JinxReward();
            duiHuanReward.rewardType = duiHuanRewards[0];
            duiHuanReward.rewardCount = IntTool.Parse(duiHuanRewards[1]);
            info.UIDuiHuanReward = duiHuanReward;
            // The third column is a semicolon-separated list of "type,count" pairs; for example,
            // "a,3;b,7" yields two rewards, a with 3 and b with 7.
            info.DuiHuanRewards = GetRewards(_columns[reserved++].Split(';'));
            var costCount = IntTool.Parse(_columns[reserved++]);
            // The converted value is stored for logic, and the raw integer is kept separately as
            // UICostCount for display.
            info.CostCountMi = FaLaoHuHang.JiaFaLao(costCount);
            info.UICostCount = costCount;
            info.SortIndex = IntTool.Parse(_columns[reserved]);

            dataList.Add(info);

            // Adds the raw cost, not the converted one; for example, rows costing 10, 20 and 30
            // give 60.
            costHeJi += costCount;
        }

        //排序
        dataList.Sort((x, y) => x.SortIndex.CompareTo(y.SortIndex));

        // A local function, so it can be called above where it is declared; it uses int.Parse, so
        // a bad count throws instead of going through IntTool.
        List<JinxReward> GetRewards(string[] rewards)
        {
            var _rewards = new List<JinxReward>();
            for (int i = 0; i < rewards.Length; i++)
            {
                var reward = rewards[i].Split(',');
                _rewards.Add(new JinxReward() { rewardType = reward[0], rewardCount = int.Parse(reward[1]) });
            }

            return _rewards;
        }

        foreach (var item in dataList)
        {
            _curLinkedDuiHuanDatas.AddLast(item);
        }

        // Continuing the example above, 60 gives a cap of 6000.
        mGuaJiBiShangXian = costHeJi * 100;
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect every other reader.
    /// </summary>
    public LinkedList<WuSuoPuDuiHuanConfig> GetCurDuiHuanConfigs()
    {
        if (_curLinkedDuiHuanDatas == null)
        {
            Debug.LogError("兑换配置表未加载=====");
        }

        return _curLinkedDuiHuanDatas;
    }

    public long GetGuaJiBiShangXian()
    {
        return mGuaJiBiShangXian;
    }

    private void InitJiNengConfig()
    {
        // Builds one skill table. Each row becomes a level node, and each node after the first is
        // attached as NextLevelData of the node before it. The result is a dictionary for direct
        // lookup by level that also forms a forward chain in file order.
        Dictionary<string, WuSuoPuJiNengConfig> LoadConfig(string biaoName, WuSuoPuJiNengType jiNengType)
        {
            Dictionary<string, WuSuoPuJiNengConfig> result = new Dictionary<string, WuSuoPuJiNengConfig>();

            // Holds the previous row's node across iterations; it is null only before the first
            // data row, which therefore becomes the chain head.
            WuSuoPuJiNengConfig tempInfo = null;
            //读取配置文件
            string[] _lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
                .Load(biaoName)
                .Split(new Char[] { '\n' });
            for (int i = 1; i < _lines.Length; i++)
            {
                string strLine = _lines[i];
                if (strLine.Trim().Length == 0)
                    break;

                string[] _columns = strLine.Split(new Char[] { '\t', ' ' });
                _columns = DeleteStringBlank.DeleteBlank(_columns);

                int reserved = 0;
                if (tempInfo != null)
                {
                    // Linking happens before the new node's fields are set, so the chain keeps
                    // file order, not level order.
                    tempInfo.NextLevelData = new WuSuoPuJiNengConfig();
                    tempInfo = tempInfo.NextLevelData;
                }
                else
                {
                    tempInfo = new WuSuoPuJiNengConfig();
                }

                tempInfo.JiNengType = jiNengType;
                // Level is used as the dictionary key below, so its value from JiaFaLao must be
                // unique per table.
                tempInfo.Level = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
                tempInfo.NowLevelValue = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
                tempInfo.LevelUpCost = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
                // The fourth column is optional; when it is absent, NowLevelValue2 keeps whatever
                // default the config type gives it.
                if (reserved < _columns.Length)
                {
                    tempInfo.NowLevelValue2 = FaLaoHuHang.JiaFaLao(_columns[reserved]);
                }

                // Dictionary.Add throws on a repeated level, which aborts loading that table and
                // every table after it in this method.
                result.Add(tempInfo.Level, tempInfo);
            }

            return result;
        }

        // The five tables load in this order, so a failure in one leaves the later dictionaries
        // unassigned.
        cnConfigs = LoadConfig("WuSuoPuJNChanNeng", WuSuoPuJiNengType.ChanNeng);
        rcConfigs = LoadConfig("WuSuoPuJNRoleCount", WuSuoPuJiNengType.RoleCount);
        xnConfigs = LoadConfig("WuSuoPuJNXinNeng", WuSuoPuJiNengType.XinNeng);
        gvConfigs = LoadConfig("WuSuoPuJNGaiLv", WuSuoPuJiNengType.GaiLv);
        ckConfigs = LoadConfig("WuSuoPuJNCangKu", WuSuoPuJiNengType.CangKu);
    }

    public WuSuoPuJiNengConfig GetChanNengJiNengConfigs(string level)
    {
        if (cnConfigs == null)
        {
            Debug.LogError("金币数量配置链表未初始化");
        }

        // On a miss, TryGetValue sets config to its default of null, so an unknown level logs an
        // error and returns null.
        if (!cnConfigs.TryGetValue(level, out var config))
        {
            Debug.LogError("技能等级参数错误");
        }

        return config;
    }

    public WuSuoPuJiNengConfig GetRoleCountJiNengConfigs(string level)
    {
        if (rcConfigs == null)
        {
            Debug.LogError("角色数量配置链表未初始化");
        }

        if (!rcConfigs.TryGetValue(level, out var config))
        {
            Debug.LogError("技能等级参数错误");
        }

        return config;
    }

    public WuSuoPuJiNengConfig GetXinNengJiNengConfigs(string level)
    {
        if (xnConfigs == null)
        {
            Debug.LogError("fever配置链表未初始化");
        }

        if (!xnConfigs.TryGetValue(level, out var config))
        {
            Debug.LogError("技能等级参数错误");
        }

        return config;
    }

    public WuSuoPuJiNengConfig GetGaiLvJiNengConfigs(string level)
    {
        if (gvConfigs == null)
        {
            Debug.LogError("概率配置链表未初始化");
        }

        if (!gvConfigs.TryGetValue(level, out var config))
        {
            Debug.LogError("技能等级参数错误");
        }

        return config;
    }

    public WuSuoPuJiNengConfig GetCangKuJiNengConfigs(string level)
    {
        if (ckConfigs == null)
        {
            Debug.LogError("仓库配置链表未初始化");
        }

        if (!ckConfigs.TryGetValue(level, out var config))
        {
            Debug.LogError("技能等级参数错误");
        }

        return config;
    }

    private void InitSaleConfig()
    {
        // All row handlers start reading at column 1, because column 0 holds the type tag that the
        // switch below dispatches on.
        void AddLimitSaleConfig(string[] _columns) //限购促销
        {
            int reserved = 1;
            WuSuoPuCuXiaoLimitSaleConfig temp = new WuSuoPuCuXiaoLimitSaleConfig();
            temp.SaleID = int.Parse(_columns[reserved++]);
            temp.PurchaseID = _columns[reserved++];
            temp.HuoBiCount = int.Parse(_columns[reserved++]);
            temp.HuoBiCount2 = int.Parse(_columns[reserved++]);
            temp.BuyTimes = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
            temp.NormalReward = ConfigTool.GetRewards(_columns[reserved++].Split(';'));
            LimitSaleConfigs.Add(temp);
        }

        void AddZhanChangBiSaleConfig(string[] _columns)
        {
            int reserved = 1;
            WuSuoPuCuXiaoConfig temp = new WuSuoPuCuXiaoConfig();
            temp.SaleID = int.Parse(_columns[reserved++]);
            temp.PurchaseID = _columns[reserved++];
            temp.HuoBiCount = int.Parse(_columns[reserved++]);
            // Column 4 is skipped for battlefield sales; only limit, daily and AD rows read it as
            // HuoBiCount2.
            reserved++;
            temp.MaxSongTimes = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
            temp.NormalReward = ConfigTool.GetRewards(_columns[reserved++].Split(';'));
            ZhanChangBiSaleConfigs.Add(temp);
        }

        void AddDuiHuanBiSaleConfig(string[] _columns)
        {
            int reserved = 1;
            WuSuoPuCuXiaoConfig temp = new WuSuoPuCuXiaoConfig();
            temp.SaleID = int.Parse(_columns[reserved++]);
            temp.PurchaseID = _columns[reserved++];
            temp.HuoBiCount = int.Parse(_columns[reserved++]);
            reserved++;
            temp.MaxSongTimes = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
            temp.NormalReward = ConfigTool.GetRewards(_columns[reserved++].Split(';'));
            DuiHuanBiSaleConfigs.Add(temp);
        }

        // Replaces DailySaleConfig rather than adding to a list, so when several Daily rows exist
        // only the last one is kept.
        void SetDailySaleConfig(string[] _columns) //每日大礼包
        {
            int reserved = 1;
            DailySaleConfig = new WuSuoPuCuXiaoDailySaleConfig();
            DailySaleConfig.SaleID = int.Parse(_columns[reserved++]);
            DailySaleConfig.PurchaseID = _columns[reserved++];
            DailySaleConfig.HuoBiCount = int.Parse(_columns[reserved++]);
            DailySaleConfig.HuoBiCount2 = int.Parse(_columns[reserved++]);
            DailySaleConfig.DailyBuyTimes = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
            DailySaleConfig.NormalReward = ConfigTool.GetRewards(_columns[reserved++].Split(';'));
        }

        // Like the daily config, a later AD row overwrites an earlier one.
        void SetDailyAdConfig(string[] _columns) //每日广告礼包
        {
            int reserved = 1;
            DailyAdConfig = new WuSuoPuCuXiaoDailyAdConfig();
            DailyAdConfig.SaleID = int.Parse(_columns[reserved++]);
            DailyAdConfig.PurchaseID = _columns[reserved++];
            DailyAdConfig.HuoBiCount = int.Parse(_columns[reserved++]);
            DailyAdConfig.HuoBiCount2 = int.Parse(_columns[reserved++]);
            DailyAdConfig.DailyAdTimes = FaLaoHuHang.JiaFaLao(_columns[reserved++]);
            DailyAdConfig.NormalReward = ConfigTool.GetRewards(_columns[reserved++].Split(';'));
        }

        // The lists are re-created on every load, so rows from a previous load never pile up; the
        // daily and AD fields stay as they were if the new table has no such rows.
        ZhanChangBiSaleConfigs = new List<WuSuoPuCuXiaoConfig>();
        DuiHuanBiSaleConfigs = new List<WuSuoPuCuXiaoConfig>();
        LimitSaleConfigs = new List<WuSuoPuCuXiaoLimitSaleConfig>();
        string biaoName = "WuSuoPuCuXiaoConfig";
        //读取配置文件
        string[] _lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
            .Load(biaoName)
            .Split(new Char[] { '\n' });
        for (int i = 1; i < _lines.Length; i++)
        {
            string strLine = _lines[i];
            if (strLine.Trim().Length == 0)
                break;

            string[] _columns = strLine.Split(new Char[] { '\t', ' ' });
            _columns = DeleteStringBlank.DeleteBlank(_columns);
            // Rows whose tag matches none of the cases are ignored without any log, and tags are
            // matched case-sensitively.
            switch (_columns[0])
            {
                case "ZhanChang":
                    AddZhanChangBiSaleConfig(_columns);
                    break;
                case "DuiHuan":
                    AddDuiHuanBiSaleConfig(_columns);
                    break;
                case "Limit":
                    AddLimitSaleConfig(_columns);
                    break;
                case "Daily":
                    SetDailySaleConfig(_columns);
                    break;
                case "AD":
                    SetDailyAdConfig(_columns);
                    break;
            }
        }
    }

    /// <summary>
    /// Built once on first call and then cached, so later calls return the same object. Each amount
    /// is stored twice, once converted through JiaFaLao and once as the raw UI number.
    /// </summary>
    public BrownTouZiConfig GetTouZiConfig()
    {
        if (_curBrownTouZiConfig == null)
        {
            int touZiCostUI = 60000;
            int touZiReturnBaseUI = 60000;
            int touZiReturnExtraUI = 30000;
            _curBrownTouZiConfig = new BrownTouZiConfig()
            {
                TouZiCost = FaLaoHuHang.JiaFaLao(touZiCostUI), UITouZiCost = touZiCostUI,
                TouZiReturnBase = FaLaoHuHang.JiaFaLao(touZiReturnBaseUI), UITouZiReturnBase = touZiReturnBaseUI,
                TouZiReturnExtra = FaLaoHuHang.JiaFaLao(touZiReturnExtraUI), UITouZiReturnExtra = touZiReturnExtraUI,
            };
        }

        return _curBrownTouZiConfig;
    }

    //战场比促销配置
    public List<WuSuoPuCuXiaoConfig> GetZhanChangBiSaleConfigs()
    {
        if (ZhanChangBiSaleConfigs == null)
        {
            Debug.LogError("促销配置表未加载====");
        }

        // Returns the live list; callers that modify it change what later callers see.
        return ZhanChangBiSaleConfigs;
    }

    //兑换比促销配置
    public List<WuSuoPuCuXiaoConfig> GetDuiHuanBiSaleConfigs()
    {
        if (DuiHuanBiSaleConfigs == null)
        {
            Debug.LogError("促销配置表未加载====");
        }

        return DuiHuanBiSaleConfigs;
    }

    //限购促销配置
    public List<WuSuoPuCuXiaoLimitSaleConfig> GetLimitSaleConfigs()
    {
        if (LimitSaleConfigs == null)
        {
            Debug.LogError("促销配置表未加载====");
        }

        return LimitSaleConfigs;
    }

    //每日大礼包促销配置
    public WuSuoPuCuXiaoDailySaleConfig GetDailySaleConfig()
    {
        if (DailySaleConfig == null)
        {
            Debug.LogError("促销配置表未加载====");
        }

        return DailySaleConfig;
    }

    //每日返利配置
    public WuSuoPuCuXiaoDailyAdConfig GetDailyAdConfig()
    {
        if (DailyAdConfig == null)
        {
            Debug.LogError("促销配置表未加载====");
        }

        return DailyAdConfig;
    }
}
