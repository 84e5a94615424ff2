/*
 * Loads and holds the XunBao configuration as a singleton service. OnInitService builds every
 * table once. Some tables come from config-class constructors. The rest are parsed here from text
 * that the download server's Load call returns, split into rows on '\n' and into cells on tabs or
 * spaces. Parsed rows are stored as lists, a linked list or dictionaries in private fields, and
 * the public getters hand out those same instances. Getters load nothing themselves: most only log
 * an error and return null when called before initialization. The investment config is the
 * exception, since it is built on first request.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class XunBaoConfigService : BrireRel.SingleTon<XunBaoConfigService>
{
    //基础配置
    private XunBaoBaseConfig baseConfig;
    //概率 角色配置  
    private XunBaoRoleConfig roleConfig;
    private XunBaoGuaJiConfig guaJiConfig;
    private JinxBlaBlaBla.ModelInfo blablablaModelInfo;
    private XunBaoZhanChangConfig zhanChangConfig;
    //鱼类配置
    private List<XunBaoYuConfig> YuConfigs;
    /// <summary>
    /// Maps each XunBaoYuConfig row's YuId value to its YuBiaoShi column, for lookup by GetYuIcon.
    /// </summary>
    private Dictionary<string, string> YuIcons;
    //兑换训宝球配置
    private LinkedList<XunBaoDuiHuanConfig> _curLinkedDuiHuanDatas;//取兑换配置
    /// <summary>
    /// Total of all exchange costs times 1000, in FaLaoHuHang.JiaFaLao form; set at the end of
    /// InitDuiHuanConfig.
    /// </summary>
    private string mHeiMaoBiShangXian;
    //技能配置
    private int unlockTravel = 4;
    /// <summary>
    /// Each skill table is keyed by the Level string as produced by FaLaoHuHang.JiaFaLao. Every
    /// entry except the last links to the next row's entry through NextLevelData.
    /// </summary>
    private Dictionary<string, XunBaoJiNengConfig> cnConfigs;   //产能配置
    private Dictionary<string, XunBaoJiNengConfig> ypConfigs;   //鱼铺配置
    private Dictionary<string, XunBaoJiNengConfig> gjscConfigs; //市场配置
    private Dictionary<string, XunBaoJiNengConfig> xmbConfigs;  //商业配置
    private Dictionary<string, XunBaoJiNengConfig> yckConfigs;  //仓库配置
    //投资配置
    private BrownTouZiConfig _curBrownTouZiConfig;
    
    //寻宝促销
    private List<XunBaoCuXiaoConfig> ZhanChangBiSaleConfigs;
    private List<XunBaoCuXiaoConfig> DuiHuanBiSaleConfigs;
    /// <summary>
    /// The Daily and AD entries are single objects: the last matching row wins, and each stays null
    /// if the table has no such row.
    /// </summary>
    private XunBaoCuXiaoDailyAdConfig DailyAdConfig;
    private XunBaoCuXiaoDailySaleConfig DailySaleConfig;
    private List<XunBaoCuXiaoLimitSaleConfig> LimitSaleConfigs;

    /// <summary>
    /// An exception in any step, such as a malformed row, stops the steps after it, leaving their
    /// fields null.
    /// </summary>
    public override void OnInitService()
    {
        InitBaseConfig();
        InitRoleConfig();
        InitGuaJiConfig();
        InitZhanChangConfig();
        InitJiNengConfig();
        InitYuConfigs();
        InitDuiHuanConfig();
        InitSaleConfig();
    }
    private void InitBaseConfig()//基础表接口
    {
        baseConfig = new XunBaoBaseConfig();
    }
    
    private void InitRoleConfig()//概率角色表接口
    {
        roleConfig = new XunBaoRoleConfig();
        // MeiMaoIndex is read from the role config built on the line above, so this must follow
        // that constructor call.
        blablablaModelInfo = new JinxBlaBlaBla.ModelInfo(roleConfig, roleConfig.MeiMaoIndex);
    }
    
    private void InitGuaJiConfig()//主界面收入 挂机之王
    {
        guaJiConfig = new XunBaoGuaJiConfig();
    }
    
    private void InitZhanChangConfig()//战场表
    {
        zhanChangConfig = new XunBaoZhanChangConfig();
    }

    private void InitYuConfigs()
    {
        YuConfigs = new  List<XunBaoYuConfig>();
        YuIcons = new Dictionary<string, string>();
        // Row 0 of the table is a header, so parsing starts at row 1.
        string[] parserRows = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer().Load("XunBaoYuConfig", true).Split('\n');
        for (int i = 1; i < parserRows.Length; i++)
        {
            if (parserRows[i].Trim().Length == 0)
            {
                // The first blank or whitespace-only row ends the table; any rows after it are
                // ignored.
                break;
            }
            // Cells split on spaces as well as tabs, so a value containing a space shifts every
            // later column. Columns are read by position: unlock level, YuId, MaiJiaGe, then the
            // YuBiaoShi value that GetYuIcon returns.
            string[] parserRow = parserRows[i].Split(new char[] {'\t', ' '});
            parserRow = DeleteStringBlank.DeleteBlank(parserRow);
            int column = 0;
            XunBaoYuConfig config = new XunBaoYuConfig();
            config.UnlockLevel = IntTool.Parse(parserRow[column++]);
            config.YuId = FaLaoHuHang.JiaFaLao(parserRow[column++]);
            config.MaiJiaGe = FaLaoHuHang.JiaFaLao(parserRow[column++]);
            config.YuBiaoShi = parserRow[column++];

            YuConfigs.Add(config);
            // Dictionary.Add throws on a repeated YuId, aborting the rest of the load.
            YuIcons.Add(config.YuId, config.YuBiaoShi);
        }

        // Ascending by UnlockLevel; List.Sort is not stable, so rows with equal levels may change
        // order.
        YuConfigs.Sort((x,y)=>x.UnlockLevel.CompareTo(y.UnlockLevel));
    }
    
    //获取基础配置
    public XunBaoBaseConfig GetBaseConfig()
    {
        // Like the other getters here, this only logs when the table is missing and still returns
        // the null field.
        if (baseConfig == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }
        return baseConfig;
    }
    
    //获取概率表
    public XunBaoRoleConfig GetRoleConfig()
    {
        if (roleConfig == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }
        return roleConfig;
    }

    public XunBaoGuaJiConfig GetGuaJiConfig()
    {
        if (guaJiConfig == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }
        return guaJiConfig;
    }
    
    public List<XunBaoYuConfig> GetYuConfigs()
    {
        if (YuConfigs == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }
        return YuConfigs;
    }
    public string GetYuIcon(string yuIdMi)
    {
        if (YuIcons == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }

        if (YuIcons.TryGetValue(yuIdMi, out var icon))
        {
            return icon;
        }
        // An unknown id yields an empty string rather than null.
        return "";
    }
    //获取blablabla 信息
    public JinxBlaBlaBla.ModelInfo GetBlaBlaBlaModelInfo()
    {
        if (blablablaModelInfo == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }

        return blablablaModelInfo;
    }
    //获取战场配置
    public XunBaoZhanChangConfig GetXunBaoZhanChangConfig()
    {
        if (zhanChangConfig == null)
        {
            UnityEngine.Debug.LogError("未初始化配置表");
        }
        return zhanChangConfig;
    }
    
    //技能解锁旅行时间
    public int UnlockTravel()
    {
        return unlockTravel;
    }
    
    //兑换训宝球表接口
    private void InitDuiHuanConfig()
    {
        // UICostCount here is only the column cursor, reset to 0 for each row; it is unrelated to
        // parser.UICostCount.
        int UICostCount = 0;
        List<XunBaoDuiHuanConfig> _XunBaoDuiHuanConfigs = new List<XunBaoDuiHuanConfig>();
        _curLinkedDuiHuanDatas = new LinkedList<XunBaoDuiHuanConfig>();
        // Sum of every row's cost, kept as a long so that the later multiplication by 1000 is done
        // in 64 bits.
        long gongJiXunBaoCount = 0;
        string[] parserRows = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer().Load("XunBaoDuiHuanConfig", true).Split('\n');
        for (int i = 1; i < parserRows.Length; i++)
        {
            if (parserRows[i].Trim().Length == 0)
            {
                break;
            }
            string[] parserRow = parserRows[i].Split(new char[] { '\t', ' ' });
            parserRow = DeleteStringBlank.DeleteBlank(parserRow);
            UICostCount = 0;
            XunBaoDuiHuanConfig parser = new XunBaoDuiHuanConfig();
            parser.DuiHuanID = IntTool.Parse(parserRow[UICostCount++]);
            // The second column is one reward written as type,count; for example, A,5 gives
            // rewardType A and rewardCount 5.
            string[] pr = parserRow[UICostCount++].Split(',');
            JinxReward jp = new JinxReward();
            jp.rewardType = pr[0];
            jp.rewardCount = IntTool.Parse(pr[1]);
            parser.UIDuiHuanReward = jp;
            // The third column lists rewards separated by ';', each written as type,count, and is
            // parsed by the local GetRewards below.
            parser.DuiHuanRewards = GetRewards(parserRow[UICostCount++].Split(';'));
            // The cost is kept twice: as the plain int in UICostCount and in FaLaoHuHang.JiaFaLao
            // form in CostCountMi.
            int cost = IntTool.Parse(parserRow[UICostCount++]);
            parser.CostCountMi = FaLaoHuHang.JiaFaLao(cost);
            parser.UICostCount = cost;
            // The last column is read without advancing the cursor; its value decides the order of
            // the linked list.
            parser.SortIndex =IntTool.Parse( parserRow[UICostCount]);
            _XunBaoDuiHuanConfigs.Add(parser);
            gongJiXunBaoCount += cost;
        }
        // Sorting happens before the linked list is filled, so the list walks rows in SortIndex
        // order, not file order.
        _XunBaoDuiHuanConfigs.Sort((x,y) =>x.SortIndex.CompareTo(y.SortIndex));
        // int.Parse throws FormatException on a non-numeric count, and a part without a comma
        // makes s[1] throw IndexOutOfRangeException.
        List<JinxReward> GetRewards(string[] rewards)
        {
            List<JinxReward> minDataRewards = new List<JinxReward>();
            foreach (var reward in rewards)
            {
                var s = reward.Split(',');
                minDataRewards.Add(new JinxReward()
                {
                    rewardType = s[0],
                    rewardCount = int.Parse(s[1]),
                });
            }
            return minDataRewards;
        }
        foreach (var parser in _XunBaoDuiHuanConfigs)
        {
            _curLinkedDuiHuanDatas.AddLast(parser);
        }
        // Example: costs of 5, 10 and 20 sum to 35, so 35000 is passed to JiaFaLao and its result
        // stored.
        mHeiMaoBiShangXian = FaLaoHuHang.JiaFaLao(gongJiXunBaoCount * 1000);
    }
    
    //得到当前服的兑换信息
    public LinkedList<XunBaoDuiHuanConfig> GetCurDuiHuanConfigs()
    {
        if (_curLinkedDuiHuanDatas == null)
        {
            UnityEngine.Debug.LogError("兑换配置表未加载=====");
        }
        return _curLinkedDuiHuanDatas;
    }
    
    //获取总共需要的战场币
    public string GetHeiMaoBiShangXian()
    {
        if (string.IsNullOrEmpty(mHeiMaoBiShangXian))
        {
            // Before InitDuiHuanConfig has run, the field is null, so callers get the JiaFaLao
            // form of 0 instead.
            return FaLaoHuHang.JiaFaLao(0);
        }
        return mHeiMaoBiShangXian;
    }
    
    //技能配置
    private void InitJiNengConfig()
    {
        // The five tables share one row format and parser; only the table name and the skill type
        // differ.
        cnConfigs = LoadConfig("XunBaoJiNengCNConfig", XunBaoJiNengType.ChanNeng);
        ypConfigs = LoadConfig("XunBaoJiNengYPConfig", XunBaoJiNengType.YuPu);
        gjscConfigs = LoadConfig("XunBaoJiNengGJSCConfig", XunBaoJiNengType.ShiChang);
        xmbConfigs = LoadConfig("XunBaoJiNengXMBConfig", XunBaoJiNengType.ShangYe);
        yckConfigs = LoadConfig("XunBaoJiNengYCKConfig", XunBaoJiNengType.CangKu);
        
        // Builds a chain: each row after the first is created as the NextLevelData of the previous
        // row, so rows must appear in level order for the link to mean the next level. The
        // dictionary also indexes every node by its Level string.
        Dictionary<string, XunBaoJiNengConfig> LoadConfig(string biaoName, XunBaoJiNengType jiNengType)
        {
            var d = new Dictionary<string, XunBaoJiNengConfig>();
            XunBaoJiNengConfig previous = null;
        
            string[] parserRows = JinxServiceFactory.SharedJinxServiceFactory()
                .GetDownLoadServer().Load(biaoName, true).Split('\n');
            for (int i = 1; i < parserRows.Length; i++)
            {
                if (parserRows[i].Trim().Length == 0)
                {
                    break;
                }
                string[] cellsData = parserRows[i].Split(new char[] {'\t', ' '});
                cellsData = DeleteStringBlank.DeleteBlank(cellsData);
                int column = 0;
                if (previous != null)
                {
                    previous.NextLevelData = new XunBaoJiNengConfig();
                    previous = previous.NextLevelData;
                }
                else
                {
                    previous = new XunBaoJiNengConfig();
                }
                previous.JiNengType = jiNengType;
                // Columns are level, value at this level and upgrade cost, all stored in
                // FaLaoHuHang.JiaFaLao form.
                previous.Level = FaLaoHuHang.JiaFaLao( cellsData[column++]);
                previous.NowLevelValue =  FaLaoHuHang.JiaFaLao(cellsData[column++]);
                previous.LevelUpCost = FaLaoHuHang.JiaFaLao(cellsData[column++]);
                // A repeated level makes Add throw, aborting this table and every later load step.
                d.Add(previous.Level, previous);
            }
            return d;
        }
    }
    public XunBaoJiNengConfig GetChanNengJiNengConfigs(string level)
    {
        if (cnConfigs == null)
        {
            UnityEngine.Debug.LogError("配置表未初始化");
        }
        // The level must be given in the same JiaFaLao form that was used as the key; a missing
        // level logs an error and returns null.
        if (!cnConfigs.TryGetValue(level, out var levelConfig))
        {
            UnityEngine.Debug.LogError("技能等级参数错误");
        }
        return levelConfig;
    }
    /// <summary>
    /// Same lookup as GetChanNengJiNengConfigs, against the YuPu table.
    /// </summary>
    public XunBaoJiNengConfig GetYuPuJiNengConfigs(string level)
    {
        if (ypConfigs == null)
        {
            UnityEngine.Debug.LogError("配置表未初始化");
        }
        if (!ypConfigs.TryGetValue(level, out var levelConfig))
        {
            UnityEngine.Debug.LogError("技能等级参数错误");
        }
        return levelConfig;
    }

    /// <summary>
    /// Same lookup as GetChanNengJiNengConfigs, against the GJSC table.
    /// </summary>
    public XunBaoJiNengConfig GetGuaJiJiNengConfigs(string level)
    {
        if (gjscConfigs == null)
        {
            UnityEngine.Debug.LogError("配置表未初始化");
        }
        if (!gjscConfigs.TryGetValue(level, out var levelConfig))
        {
            UnityEngine.Debug.LogError("技能等级参数错误");
        }
        return levelConfig;
    }

    /// <summary>
    /// Same lookup as GetChanNengJiNengConfigs, against the XMB table.
    /// </summary>
    public XunBaoJiNengConfig GetShangYeJiNengConfigs(string level)
    {
        if (xmbConfigs == null)
        {
            UnityEngine.Debug.LogError("配置表未初始化");
        }
        if (!xmbConfigs.TryGetValue(level, out var levelConfig))
        {
            UnityEngine.Debug.LogError("技能等级参数错误");
        }
        return levelConfig;
    }

    /// <summary>
    /// Same lookup as GetChanNengJiNengConfigs, against the YCK table.
    /// </summary>
    public XunBaoJiNengConfig GetCangKuJiNengConfigs(string level)
    {
        if (yckConfigs == null)
        {
            UnityEngine.Debug.LogError("配置表未初始化");
        }
        if (!yckConfigs.TryGetValue(level, out var levelConfig))
        {
            UnityEngine.Debug.LogError("技能等级参数错误");
        }
        return levelConfig;
    }
    
    private void InitSaleConfig()
    {
        // The three lists are recreated here, but the Daily and AD entries are not reset.
        ZhanChangBiSaleConfigs = new List<XunBaoCuXiaoConfig>();
        DuiHuanBiSaleConfigs = new List<XunBaoCuXiaoConfig>();
        LimitSaleConfigs = new List<XunBaoCuXiaoLimitSaleConfig>();
        string[] parserRows = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer().Load("XunBaoCuXiaoConfig", true).Split('\n');
        for (int i = 1; i < parserRows.Length; i++)
        {
            if (parserRows[i].Trim().Length == 0)
            {
                break;
            }
            string[] _columns = parserRows[i].Split(new char[] { '\t', ' ' });
            _columns = DeleteStringBlank.DeleteBlank(_columns);
            // The first column tags the row type; rows with any other tag are skipped silently.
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

        void AddLimitSaleConfig(string[] _columns)
        {
            // Column 0 is the tag, so fields start at column 1: SaleID, PurchaseID, HuoBiCount,
            // HuoBiCount2, BuyTimes, then rewards separated by ';'.
            int column = 1;
            XunBaoCuXiaoLimitSaleConfig parser = new XunBaoCuXiaoLimitSaleConfig();
            parser.SaleID = int.Parse(_columns[column++]);
            parser.PurchaseID = _columns[column++];
            parser.HuoBiCount = int.Parse(_columns[column++]);
            parser.HuoBiCount2 = int.Parse(_columns[column++]);
            parser.BuyTimes = FaLaoHuHang.JiaFaLao( _columns[column++]);
            parser.NormalReward = ConfigTool.GetRewards(_columns[column++].Split(';'));
            LimitSaleConfigs.Add(parser);
        }
        void AddZhanChangBiSaleConfig(string[] _columns)
        {
            int column = 1;
            XunBaoCuXiaoConfig parser = new XunBaoCuXiaoConfig();
            parser.SaleID = int.Parse(_columns[column++]);
            parser.PurchaseID = _columns[column++];
            parser.HuoBiCount = int.Parse(_columns[column++]);
            // Skips column 4, which Limit, Daily and AD rows read as HuoBiCount2; ZhanChang rows
            // store nothing from it.
            column++;
            parser.MaxSongTimes = FaLaoHuHang.JiaFaLao(_columns[column++]);
            parser.NormalReward = ConfigTool.GetRewards(_columns[column++].Split(';'));
            ZhanChangBiSaleConfigs.Add(parser);
        }
        void AddDuiHuanBiSaleConfig(string[] _columns)
        {
            int column = 1;
            XunBaoCuXiaoConfig parser = new XunBaoCuXiaoConfig();
            parser.SaleID = int.Parse(_columns[column++]);
            parser.PurchaseID = _columns[column++];
            parser.HuoBiCount = int.Parse(_columns[column++]);
            // Skips the same column as ZhanChang rows do.
            column++;
            parser.MaxSongTimes =FaLaoHuHang.JiaFaLao(_columns[column++]);
            parser.NormalReward = ConfigTool.GetRewards(_columns[column++].Split(';'));
            DuiHuanBiSaleConfigs.Add(parser);
        }
        void SetDailySaleConfig(string[] _columns)
        {
            int column = 1;
            // Replaces any earlier Daily row, so only the last one in the table counts.
            DailySaleConfig = new XunBaoCuXiaoDailySaleConfig();
            DailySaleConfig.SaleID = int.Parse(_columns[column++]);
            DailySaleConfig.PurchaseID = _columns[column++];
            DailySaleConfig.HuoBiCount = int.Parse(_columns[column++]);
            DailySaleConfig.HuoBiCount2 = int.Parse(_columns[column++]);
            DailySaleConfig.DailyBuyTimes = FaLaoHuHang.JiaFaLao( _columns[column++]);
            DailySaleConfig.NormalReward = ConfigTool.GetRewards(_columns[column++].Split(';'));
        }
        void SetDailyAdConfig(string[] _columns)
        {
            int column = 1;
            // As with Daily, the last AD row in the table wins.
            DailyAdConfig = new XunBaoCuXiaoDailyAdConfig();
            DailyAdConfig.SaleID = int.Parse(_columns[column++]);
            DailyAdConfig.PurchaseID = _columns[column++];
            DailyAdConfig.HuoBiCount = int.Parse(_columns[column++]);
            DailyAdConfig.HuoBiCount2 = int.Parse(_columns[column++]);
            DailyAdConfig.DailyAdTimes = FaLaoHuHang.JiaFaLao(_columns[column++]);
            DailyAdConfig.NormalReward = ConfigTool.GetRewards(_columns[column++].Split(';'));
        }
    }
    public BrownTouZiConfig GetTouZiConfig()
    {
        if (_curBrownTouZiConfig== null)
        {
            // Built on first request from fixed numbers: cost 60000, base return 60000 and extra
            // return 30000. The UI fields hold the plain ints, and the others hold the JiaFaLao
            // form of the same values.
            _curBrownTouZiConfig =new BrownTouZiConfig()
            {
                TouZiCost = FaLaoHuHang.JiaFaLao(60000),
                UITouZiCost = 60000,
                TouZiReturnBase =FaLaoHuHang.JiaFaLao(60000),
                UITouZiReturnBase = 60000,
                TouZiReturnExtra = FaLaoHuHang.JiaFaLao(30000),
                UITouZiReturnExtra = 30000
            };
        }

        return _curBrownTouZiConfig;
    }

    public List<XunBaoCuXiaoConfig> GetZhanChangBiSaleConfigs()
    {
        // Null only before InitSaleConfig has run; a table without ZhanChang rows gives an empty
        // list instead.
        if (ZhanChangBiSaleConfigs == null)
        {
            UnityEngine.Debug.LogError("促销配置表未加载====");
        }
        return ZhanChangBiSaleConfigs;
    }
    public List<XunBaoCuXiaoConfig> GetDuiHuanBiSaleConfigs()
    {
        if (DuiHuanBiSaleConfigs == null)
        {
            UnityEngine.Debug.LogError("促销配置表未加载====");
        }
        return DuiHuanBiSaleConfigs;
    }

    public List<XunBaoCuXiaoLimitSaleConfig> GetLimitSaleConfigs()
    {
        if (LimitSaleConfigs == null)
        {
            UnityEngine.Debug.LogError("促销配置表未加载====");
        }
        return LimitSaleConfigs;
    }
    public XunBaoCuXiaoDailySaleConfig GetDailySaleConfig()
    {
        // Stays null even after loading if the table has no Daily row, so this log also fires in
        // that case.
        if (DailySaleConfig == null)
        {
            UnityEngine.Debug.LogError("促销配置表未加载====");
        }
        return DailySaleConfig;
    }
    public XunBaoCuXiaoDailyAdConfig GetDailyAdConfig()
    {
        // As with Daily, a table without an AD row leaves this null.
        if (DailyAdConfig == null)
        {
            UnityEngine.Debug.LogError("促销配置表未加载====");
        }
        return DailyAdConfig;
    }
}
