/*
 * Loads the event's tab- or space-separated tables from the download server when the singleton
 * service starts, then hands the parsed records to callers. OnInitService runs six loaders in
 * turn. Each loader splits its table into lines, skips the header row, stops at the first blank
 * line and fills private fields that the getters return later. Boss rows and attribute-level rows
 * are keyed by level and linked to the next level after loading. Exchange rows are ordered by
 * SortIndex into a linked list, and sale rows are split into four lists by type. Most getters log
 * a message and still return null when their table has not been loaded.
 */
using System;
using System.Collections.Generic;
using static JinxBlaBlaBla;
using BrireRel;
using UnityEngine;
public class JXDGConfigDataService : SingleTon<JXDGConfigDataService>
{
    /// <summary>
    /// Filled from row 1 of JXDGBaseConfig by initeBaseConfigData and null until OnInitService has
    /// run. DuiHuanBi and ShengJiBi dereference it without a check, so they throw if read before
    /// loading.
    /// </summary>
    private JXDGBaseData _curJXDGBaseData;

    /// <summary>
    /// There is one dictionary per LuXian value (1, 2 or 3). Each is keyed by the int that
    /// FaLaoHuHang.JieFaLaoZheng returns for a row's BossLevel, and GetJXDGBossDataList selects
    /// among them.
    /// </summary>
    private Dictionary<int, JXDGBossData> _type1BossConfigDatas;
    private Dictionary<int, JXDGBossData> _type2BossConfigDatas;
    private Dictionary<int, JXDGBossData> _type3BossConfigDatas;

    /// <summary>
    /// Holds the exchange rows in ascending SortIndex order, as built by initeDuiHuanConfig.
    /// </summary>
    private LinkedList<JXDGDuiHuanData> _curLinkedDuiHuanDatas;
    private List<JXDGYiChuDuiHuanData> _curYiChuDuiHuanDatas;

    private ModelInfo _BlaBlaEquip;
    public InGameTryEquipment InGameTry = new InGameTryEquipment("e128_0", "e128_1", "e128_2", "e128_3", "h169_4", -1);
    /// <summary>
    /// This list and the three below are filled by initeSaleCoinfg according to each row's
    /// JXDGSaleType, and GetSaleConfig chooses among them.
    /// </summary>
    private List<JXDGSaleData> _JXDGShuXingLevelUpCoinSale;

    private List<JXDGSaleData> _JXDGDuiHuanCoinSale;

    private List<JXDGSaleData> _XianShiCoinSale;
    private List<JXDGSaleData> _DailySale;

   private BrownTouZiConfig _curBrownTouZiConfig;


    /// <summary>
    /// These five tables are created with the instance rather than by a loader. Before loading,
    /// GetLevelConfigByShuXingType therefore returns an empty dictionary, not null.
    /// </summary>
    private Dictionary<int, JXDGShuXingConfigLevelData> _ATKLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    private Dictionary<int, JXDGShuXingConfigLevelData> _poJiaLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    private Dictionary<int, JXDGShuXingConfigLevelData> _mingZhongJiaLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    private Dictionary<int, JXDGShuXingConfigLevelData> _luckyAttackLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    private Dictionary<int, JXDGShuXingConfigLevelData> _baoZouJiaChengLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();




    /// <summary>
    /// Each loader reads its own table, so their order only decides which field is filled first. A
    /// malformed row throws out of this method, and the loaders after it do not run.
    /// </summary>
    public override void OnInitService()
    {
            
        initeBaseConfigData();
        initeDuiHuanConfig();
        InitYiChuDuiHuanConfig();
        initeShuXingConfigData();
        initeSaleCoinfg();
        initeBossDataConfig();
    }

    private void initeBaseConfigData()
    {
        // Only row 1 is read: row 0 is the header and any later rows are ignored.
        string[] configDatas = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JXDGBaseConfig", true).Split('\n');

        _curJXDGBaseData = new JXDGBaseData();
        // Columns are read by position in a fixed order of 17 values, so a shorter row throws
        // IndexOutOfRangeException partway through filling _curJXDGBaseData.
        var lineValue = configDatas[1].Split(new char[2] { '\t', ' ' });
        lineValue = DeleteStringBlank.DeleteBlank(lineValue);
        int index = 0;
        _curJXDGBaseData.EventName = lineValue[index++];
        _curJXDGBaseData.PrefabPath =  lineValue[index++];
        // This is the fallback for either date that fails to parse: a DateTime built from the
        // server time after FaLaoHuHang.JieFaLaoChang.
        DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Columns are split on spaces, so a date and its time must sit in one column joined by an
        // underscore. The underscore is turned back into a space before parsing with the server's
        // culture.
        bool tryParseValue = DateTime.TryParse(lineValue[index++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out _curJXDGBaseData.StartTime);
        if (!tryParseValue)
        {
            _curJXDGBaseData.StartTime = nowTime;
            Debug.LogError("DateTime强转出错");
        }
        tryParseValue = DateTime.TryParse(lineValue[index++].Replace("_", " "),  JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out _curJXDGBaseData.EndTime);
        if (!tryParseValue)
        {
            _curJXDGBaseData.EndTime = nowTime;
            Debug.LogError("DateTime强转出错");
        }

        // The remaining columns are stored in FaLaoHuHang.JiaFaLao form, except
        // ChongCiQiStartDays, which goes through int.Parse, and HuoBiGoodsId, which is kept as the
        // raw string.
        _curJXDGBaseData.BattleKeepDays = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.ChongCiQiStartDays = int.Parse(lineValue[index++]);
        _curJXDGBaseData.HuoBiGoodsId =lineValue[index++];
        _curJXDGBaseData.MaxEtraBattleGetCoin = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.MaxBattleGetCoin = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.GuaJiSuDu = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.HuoBi2GoodsId = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.ChongZhiShuXingCost = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.KuangBaoMaxTimes = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.KuangBaoStatJianGeTimes = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.RestShuXingADMaxTimes = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.StartSongLeiJiShouYI = FaLaoHuHang.JiaFaLao(lineValue[index++]);
        _curJXDGBaseData.GuaJiJianGE = FaLaoHuHang.JiaFaLao(lineValue[index++]);
    }

    /// <summary>
    /// Returns null after logging an error when the base table has not been loaded yet.
    /// </summary>
    public JXDGBaseData GetJXDGBaseData()
    {
        if (_curJXDGBaseData == null)
        {
            Debug.LogError("未加载基础配置表====");
        }
        return _curJXDGBaseData;
    }

    public GoodsInfo DuiHuanBi
    {
        // HuoBi2GoodsId was stored through JiaFaLao, so it is passed through JieFaLaoZi before the
        // goods lookup. ShengJiBi's id was stored raw and is passed as is.
        get => GoodsConfigService.ShareSingleTon.GetGoodsInfo(FaLaoHuHang.JieFaLaoZi(_curJXDGBaseData.HuoBi2GoodsId));
    }

    public GoodsInfo ShengJiBi
    {
        get => GoodsConfigService.ShareSingleTon.GetGoodsInfo(_curJXDGBaseData.HuoBiGoodsId);
    }

    private void initeBossDataConfig()
    {
        int index = 0;
        _type1BossConfigDatas = new Dictionary<int, JXDGBossData>();
        _type2BossConfigDatas = new Dictionary<int, JXDGBossData>();
        _type3BossConfigDatas = new Dictionary<int, JXDGBossData>();

        // Rows carry the route in column 0 and nine values after it, all in JiaFaLao form.
        string[] configDatas = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JXDGBossConfigs", true).Split('\n');
        for (var i = 1; i < configDatas.Length; i++)
        {
            // This break ends the table at the first blank line, which includes the empty string
            // left by a trailing newline. Any rows after a blank line are ignored.
            if (configDatas[i].Trim().Length == 0)
            {
                break;
            }
            var singleConfigStr = configDatas[i].Split(new char[2] { '\t', ' ' });
            singleConfigStr = DeleteStringBlank.DeleteBlank(singleConfigStr);
            index = 0;
            JXDGBossData bossConfigData = new JXDGBossData();
            bossConfigData.LuXian = IntTool.Parse(singleConfigStr[index++]);
            bossConfigData.BossLevel = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.BossHp = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.BossHuJia = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.BossLucky = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.BossShanBi = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.BossGuaJiCount = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.BaoZouHurtOnceSY = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.TotlTimes = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            bossConfigData.DuiHuanBiCount = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            // The plain int form of the level becomes the dictionary key used both here and in the
            // linking pass below.
            var level = FaLaoHuHang.JieFaLaoZheng(bossConfigData.BossLevel);
            // A row whose LuXian is not 1, 2 or 3 is dropped. A repeated level within one route
            // makes Dictionary.Add throw ArgumentException.
            switch (bossConfigData.LuXian)
            {
                case 1:
                    _type1BossConfigDatas.Add(level, bossConfigData);
                    break;
                case 2:
                    _type2BossConfigDatas.Add(level, bossConfigData);
                    break;
                case 3:
                    _type3BossConfigDatas.Add(level, bossConfigData);
                    break;
            }
        }

        // Links each boss to the next level on the same route. With levels 1, 2 and 3 the Count is
        // 3, so 1 links to 2 and 2 links to 3, while 3 keeps no NextBoss. The lookup needs level+1
        // to exist, so levels are expected to run from 1 to Count without gaps.
        foreach (var item in _type1BossConfigDatas)
        {
            var level = FaLaoHuHang.JieFaLaoZheng(item.Value.BossLevel);
            if (level < _type1BossConfigDatas.Count)
            {
                item.Value.NextBoss = _type1BossConfigDatas[level + 1];
            }
        }

        foreach (var item in _type2BossConfigDatas)
        {
            var level = FaLaoHuHang.JieFaLaoZheng(item.Value.BossLevel);
            if (level < _type2BossConfigDatas.Count)
            {
                item.Value.NextBoss = _type2BossConfigDatas[level + 1];
            }
        }
        foreach (var item in _type3BossConfigDatas)
        {
            var level = FaLaoHuHang.JieFaLaoZheng(item.Value.BossLevel);
            if (level < _type3BossConfigDatas.Count)
            {
                item.Value.NextBoss = _type3BossConfigDatas[level + 1];
            }
        }
    }

    /// <summary>
    /// Any route other than 2 or 3 falls back to the route-1 dictionary. Null is returned only when
    /// the boss table has not been loaded.
    /// </summary>
    public Dictionary<int, JXDGBossData> GetJXDGBossDataList(int luXian)
    {
        Dictionary<int, JXDGBossData> tempLuXianBossData;
        switch (luXian)
        {
            case 1:
                tempLuXianBossData = _type1BossConfigDatas;
                break;
            case 2:
                tempLuXianBossData = _type2BossConfigDatas;
                break;
            case 3:
                tempLuXianBossData = _type3BossConfigDatas;
                break;
            default:
                tempLuXianBossData = _type1BossConfigDatas;
                break;
        }

        if (tempLuXianBossData == null)
        {
            Debug.LogError("Boss战斗配置表未加载====");
        }
        return tempLuXianBossData;
    }


    private void initeDuiHuanConfig()
    {
        int index = 0;
        List<JXDGDuiHuanData> tempDuiHuanDatas = new List<JXDGDuiHuanData>();
        _curLinkedDuiHuanDatas = new LinkedList<JXDGDuiHuanData>();

        // Rows are gathered in file order first and only placed into the linked list after
        // sorting.
        string[] configDatas = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JXDGDuiHuanConfigs", true).Split('\n');
        for (var i = 1; i < configDatas.Length; i++)
        {
            if (configDatas[i].Trim().Length == 0)
            {
                break;
            }
            var singleConfigStr = configDatas[i].Split(new char[2] { '\t', ' ' });
            singleConfigStr = DeleteStringBlank.DeleteBlank(singleConfigStr);
            index = 0;
            JXDGDuiHuanData data = new JXDGDuiHuanData();
            data.DuiHuanID = IntTool.Parse(singleConfigStr[index++]);

            // Column 1 holds one "type,count" pair, which becomes the single reward shown in the
            // UI.
            var uiduihuanShuXingStrs = singleConfigStr[index++].Split(',');
            var addReward = new JinxReward();
            addReward.rewardType = uiduihuanShuXingStrs[0];
            addReward.rewardCount = IntTool.Parse(uiduihuanShuXingStrs[1]);
            data.UIDuiHuanReward = addReward;

            // Column 2 holds pairs separated by semicolons. For example, "x,5;y,2" yields two
            // JinxReward entries with counts 5 and 2.
            data.DuiHuanRewards = GetRewards(singleConfigStr[index++].Split(';'));
            var uiCostCount = IntTool.Parse(singleConfigStr[index++]);
            // Both forms of the cost are kept: the JiaFaLao form in CostCountMi and the plain
            // parsed int in UICostCount.
            data.CostCountMi = FaLaoHuHang.JiaFaLao(uiCostCount);
            data.UICostCount = uiCostCount;
            data.SortIndex = IntTool.Parse(singleConfigStr[index]);
            tempDuiHuanDatas.Add(data);
        }

        // List.Sort is not stable, so rows sharing a SortIndex may end up in any order relative to
        // each other.
        tempDuiHuanDatas.Sort(delegate (JXDGDuiHuanData x, JXDGDuiHuanData y) { return x.SortIndex.CompareTo(y.SortIndex); });
       
        // This local function is declared after the loop that calls it, which C# allows. A pair
        // without a comma throws IndexOutOfRangeException.
        List<JinxReward> GetRewards(string[] rewards)
        {
            var tempList = new List<JinxReward>();
            for (int i = 0; i < rewards.Length; i++)
            {
                var singleReward = rewards[i].Split(',');
                tempList.Add(new JinxReward() { rewardType = singleReward[0], rewardCount = int.Parse(singleReward[1]) });
            }

            return tempList;
        }

        // Copies the sorted rows so the linked list runs from the lowest SortIndex to the highest.
        foreach (var item in tempDuiHuanDatas)
        {
            _curLinkedDuiHuanDatas.AddLast(item);
        }
    }

    /// <summary>
    /// Each row holds a raw int id followed by five values kept in JiaFaLao form. The last column
    /// is read without advancing index.
    /// </summary>
    private void InitYiChuDuiHuanConfig()
    {
        _curYiChuDuiHuanDatas = new List<JXDGYiChuDuiHuanData>();
        string[] configDatas = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JXDGYiChuDuiHuanData", true).Split('\n');
        for (var i = 1; i < configDatas.Length; i++)
        {
            if (configDatas[i].Trim().Length == 0)
            {
                break;
            }
            var singleConfigStr = configDatas[i].Split(new char[2] { '\t', ' ' });
            singleConfigStr = DeleteStringBlank.DeleteBlank(singleConfigStr);
            int index = 0;
            JXDGYiChuDuiHuanData data = new JXDGYiChuDuiHuanData();
            data.DuiHuanId = IntTool.Parse(singleConfigStr[index++]);
            data.DuiHuanCostTypeMi = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            data.DuiHuanCostCountMi = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            data.DuiHuanRewardTypeMi = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            data.DuiHuanRewardCountMi = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            data.DuiHuanLimitTimesMi = FaLaoHuHang.JiaFaLao(singleConfigStr[index]);
            _curYiChuDuiHuanDatas.Add(data);
        }
    }


    /// <summary>
    /// Logs with Debug.Log rather than LogError, and returns null when the exchange table has not
    /// been loaded.
    /// </summary>
    public LinkedList<JXDGDuiHuanData> GetLikedListDuiHuanData()
    {
        if (_curLinkedDuiHuanDatas == null)
        {
            Debug.Log("兑换配置表未加载=====");
        }
        return _curLinkedDuiHuanDatas;
    }


    public List<JXDGYiChuDuiHuanData> GetYiChuDuiHuanDatas()
    {
        if (_curYiChuDuiHuanDatas == null)
        {
            Debug.Log("兑换配置表未加载=====");
        }
        return _curYiChuDuiHuanDatas;
    }

    /// <summary>
    /// Built on first read and cached in _BlaBlaEquip, so every later read returns the same
    /// instance.
    /// </summary>
    public ModelInfo BlaBlaEquip
    {
        get
        {
            if (_BlaBlaEquip==null)
            {
                _BlaBlaEquip= new ModelInfo("h169_4", "e128_0", "e128_1", "e128_2", "e128_3", "k000", "FD_zui00_10", "FD_eyesball5_frog", "FD_eyesball5_frog","FD_yanying00_1", 1);
            }
            return _BlaBlaEquip;
        }
    }

    /// <summary>
    /// Always returns the same constant key.
    /// </summary>
    public string BlaBlaDuiHuaName
    {
        get
        {
            return "e128_name";
        }
    }
  
    /// <summary>
    /// Rows carry seven columns. The last column names the JXDGSaleType that decides which list
    /// receives the row.
    /// </summary>
    private void initeSaleCoinfg()
    {
        int index = 0;

        _DailySale = new List<JXDGSaleData>();
        _JXDGShuXingLevelUpCoinSale = new List<JXDGSaleData>();
        _JXDGDuiHuanCoinSale = new List<JXDGSaleData>();
        _XianShiCoinSale = new List<JXDGSaleData>();

        string[] configDatas = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JXDGSaleConfigs", true).Split('\n');
        for (var i = 1; i < configDatas.Length; i++)
        {
            if (configDatas[i].Trim().Length == 0)
            {
                break;
            }
            var singleConfigStr = configDatas[i].Split(new char[2] { '\t', ' ' });
            singleConfigStr = DeleteStringBlank.DeleteBlank(singleConfigStr);
            index = 0;
            JXDGSaleData data = new JXDGSaleData();
            data.SaleID = int.Parse(singleConfigStr[index++]);
            data.PurchaseID = singleConfigStr[index++];
            data.XianShiMiao = int.Parse(singleConfigStr[index++]);
            data.ZheKouKey =singleConfigStr[index++];
            data.NormalReward= ConfigTool.GetRewards(singleConfigStr[index++].Split(';'));
            data.MaxSongTimes = int.Parse(singleConfigStr[index++]);
            // A type matching none of the four cases below is ignored, and its row is dropped.
            var saleType = EnumGetter<JXDGSaleType>.GetEnum(singleConfigStr[index++]);
            switch (saleType)
            {
                case JXDGSaleType.Daily:
                    _DailySale.Add(data);
                    break;
                case JXDGSaleType.DuiHuan:
                    _JXDGDuiHuanCoinSale.Add(data);
                    break;
                case JXDGSaleType.Limit:
                    _XianShiCoinSale.Add(data);
                    break;
                case JXDGSaleType.ShuXingBi:
                    _JXDGShuXingLevelUpCoinSale.Add(data);
                    break;
            }
        }
    }

    /// <summary>
    /// Any other type falls back to the ShuXingBi list. Null is returned only before
    /// initeSaleCoinfg has run.
    /// </summary>
    public List<JXDGSaleData> GetSaleConfig(JXDGSaleType curSaleType)
    {
        List<JXDGSaleData> datas;
        switch (curSaleType)
        {
            case JXDGSaleType.Daily:
                datas = _DailySale;
                break;
            case JXDGSaleType.DuiHuan:
                datas = _JXDGDuiHuanCoinSale;
                break;
            case JXDGSaleType.Limit:
                datas = _XianShiCoinSale;
                break;
            case JXDGSaleType.ShuXingBi:
                datas = _JXDGShuXingLevelUpCoinSale;
                break;
            default:
                datas = _JXDGShuXingLevelUpCoinSale;
                break;
        }
        if (datas == null)
        {
            Debug.LogError("促销配置表未加载====");
        }
        return datas;
    }

    /// <summary>
    /// Built once on first call from fixed values rather than from a table. Each value is stored
    /// both in JiaFaLao form and as the plain int for display.
    /// </summary>
    public BrownTouZiConfig GetTouZiConfig()
    {
        if (_curBrownTouZiConfig == null)
        {
            int TouZiCost = 40000;
            int TouZiReWardBase = 40000;
            int TouZiReWardExtra = 20000;
            _curBrownTouZiConfig = new BrownTouZiConfig()
            {
                TouZiCost = FaLaoHuHang.JiaFaLao(TouZiCost),
                UITouZiCost = TouZiCost,
                TouZiReturnBase = FaLaoHuHang.JiaFaLao(TouZiReWardBase),
                UITouZiReturnBase= TouZiReWardBase,
                TouZiReturnExtra = FaLaoHuHang.JiaFaLao(TouZiReWardExtra),
                UITouZiReturnExtra = TouZiReWardExtra
            };
        }
        return _curBrownTouZiConfig;
    }

    /// <summary>
    /// Recomputed on every read by passing the constant 3 through JiaFaLao.
    /// </summary>
    public string MaxAdTimes
    {
        get
        {
            var times = 3;
            return FaLaoHuHang.JiaFaLao(times);
        }
    }

    /// <summary>
    /// Loads one level table per attribute type into the matching dictionary that
    /// GetLevelConfigByShuXingType returns.
    /// </summary>
    private void initeShuXingConfigData()
    {
           
        initeLevelDataConfig("JXDGATKLevel", _ATKLevelData);
        initeLevelDataConfig("JXDGPoJiaLevel", _poJiaLevelData);
        initeLevelDataConfig("JXDGMingZhongLevel", _mingZhongJiaLevelData);
        initeLevelDataConfig("JXDGLuckyAttackLevel", _luckyAttackLevelData);
        initeLevelDataConfig("JXDGBaoZouJiaLevel", _baoZouJiaChengLevelData);

    }

    /// <summary>
    /// Fills the dictionary passed in place. Calling this again on a populated dictionary throws on
    /// the first repeated level, because Add rejects duplicate keys.
    /// </summary>
    private void initeLevelDataConfig(string biaoName, Dictionary<int, JXDGShuXingConfigLevelData> DicJXDGShuXingConfig)
    {
        int index = 0;
        JXDGShuXingConfigLevelData levelConfigData;
        string[] configDatas = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(biaoName, true).Split('\n');
        for (var i = 1; i < configDatas.Length; i++)
        {
            if (configDatas[i].Trim().Length == 0)
            {
                break;
            }
            var singleConfigStr = configDatas[i].Split(new char[2] { '\t', ' ' });
            singleConfigStr = DeleteStringBlank.DeleteBlank(singleConfigStr);
            index = 0;
            levelConfigData = new JXDGShuXingConfigLevelData();
            // Level, value and cost are all kept in JiaFaLao form, and the key is the plain int
            // that JieFaLaoZheng returns for Level.
            levelConfigData.Level = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            levelConfigData.NowLevelValue = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            levelConfigData.LevelUpCost = FaLaoHuHang.JiaFaLao(singleConfigStr[index++]);
            DicJXDGShuXingConfig.Add(FaLaoHuHang.JieFaLaoZheng(levelConfigData.Level), levelConfigData);
        }


        // Links each level to the one above it, as with the boss routes: with 5 rows, levels 1 to
        // 4 get NextLevelData and level 5 gets none. A gap in the levels makes the lookup throw
        // KeyNotFoundException.
        foreach (var item in DicJXDGShuXingConfig)
        {
            var level = FaLaoHuHang.JieFaLaoZheng(item.Value.Level);
            if (level < DicJXDGShuXingConfig.Count)
            {
                item.Value.NextLevelData = DicJXDGShuXingConfig[level + 1];
            }
        }
    }


    /// <summary>
    /// The argument is passed through JieFaLaoZi before the enum lookup, and any unmatched type
    /// falls back to the ATK table.
    /// </summary>
    public Dictionary<int, JXDGShuXingConfigLevelData> GetLevelConfigByShuXingType(string curShuXingTypeM)
    {
        Dictionary<int, JXDGShuXingConfigLevelData> datas;
        ShuXingType curShuXingType = EnumGetter<ShuXingType>.GetEnum(FaLaoHuHang.JieFaLaoZi(curShuXingTypeM));
        switch (curShuXingType)
        {
            case ShuXingType.ATK:
                datas = _ATKLevelData;
                break;
            case ShuXingType.PoJia:
                datas = _poJiaLevelData;
                break;
            case ShuXingType.MinZhong:
                datas = _mingZhongJiaLevelData;
                break;
            case ShuXingType.LuckyAttack:
                datas = _luckyAttackLevelData;
                break;
            case ShuXingType.BaoZouDiaoLuo:
                datas = _baoZouJiaChengLevelData;
                break;
            default:
                datas = _ATKLevelData;
                break;
        }
        if (datas == null)
        {
            Debug.LogError($"{curShuXingType}类型的属性配置表未加载====");
        }
        return datas;
    }
}
