/*
 * Loads the event's configuration tables through the download server and exposes them from a
 * singleton. HuoWen_SaleData parses one sale row and keeps its purchase ID and three counts behind
 * getters that check an MD5Ex digest on every read, throwing when the stored value no longer
 * matches. HuoWen_ConfigService.OnInitService loads the sale, exchange, base and reward tables in
 * turn and builds a fixed TouZi cost config. The sale and exchange lists also load lazily on first
 * access, but base data, reward data and TouZiConfig exist only after OnInitService has run.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using BrireRel;
using UnityEngine;

/// <summary>
/// 售卖配置数据
/// </summary>
public class HuoWen_SaleData
{
    public int SaleID;

    #region 防替换
    /// <summary>
    /// Digest of _purchaseID taken in the setter; the getter recomputes it and throws if the two
    /// differ, so _purchaseID must only be written through the property.
    /// </summary>
    private string _md5_purchaseID = "";
    private string _purchaseID;
    public string purchaseID
    {
        get
        {
            if (!_md5_purchaseID.Equals(MD5Ex.encrypt(_purchaseID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _purchaseID;
        }
        private set
        {
            _purchaseID = value;
            _md5_purchaseID = MD5Ex.encrypt(_purchaseID);
        }
    }
    public string goodListID;
    private string _md5_RewardCount = "";
    /// <summary>
    /// Holds the count XORed with _RewardCountKey, never the plain value.
    /// </summary>
    private int _RewardCount;
    private int _RewardCountKey;
    public int RewardCount
    {
        get
        {
            if (!_md5_RewardCount.Equals(MD5Ex.encrypt(_RewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _RewardCount ^ _RewardCountKey;
        }
        private set
        {
            // Each write draws a new key from 0 to 65534, because the int overload of Random.Range
            // excludes the maximum, and stores value ^ key. For example, value 100 with key 5
            // stores 97, and the getter returns 97 ^ 5 = 100. The digest is taken over the XORed
            // number.
            _RewardCountKey = UnityEngine.Random.Range(0, 65535);
            _RewardCount = value ^ _RewardCountKey;
            _md5_RewardCount = MD5Ex.encrypt(_RewardCount);
        }
    }
    private string _md5_SongRewardCount = "";
    private int _SongRewardCount;
    private int _SongRewardCountKey;
    /// <summary>
    /// Same XOR-and-digest scheme as RewardCount, with its own key.
    /// </summary>
    public int SongRewardCount
    {
        get
        {
            if (!_md5_SongRewardCount.Equals(MD5Ex.encrypt(_SongRewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SongRewardCount ^ _SongRewardCountKey;
        }
        private set
        {
            _SongRewardCountKey = UnityEngine.Random.Range(0, 65535);
            _SongRewardCount = value ^ _SongRewardCountKey;
            _md5_SongRewardCount = MD5Ex.encrypt(_SongRewardCount);
        }
    }
    private string _md5_MaxSongTimes = "";
    private int _MaxSongTimes;
    private int _MaxSongTimesKey;
    /// <summary>
    /// Same XOR-and-digest scheme as RewardCount, with its own key.
    /// </summary>
    public int MaxSongTimes
    {
        get
        {
            if (!_md5_MaxSongTimes.Equals(MD5Ex.encrypt(_MaxSongTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _MaxSongTimes ^ _MaxSongTimesKey;
        }
        private set
        {
            _MaxSongTimesKey = UnityEngine.Random.Range(0, 65535);
            _MaxSongTimes = value ^ _MaxSongTimesKey;
            _md5_MaxSongTimes = MD5Ex.encrypt(_MaxSongTimes);
        }
    }

    #endregion
    public int XianShiMiao;
    public string ZheKouKey;
    public SaleType SType;
    public enum SaleType
    {
        Normal,
        Daily,
        Limit
    }

    /// <summary>
    /// Reads columns strictly by position: SaleID, purchaseID, goodListID, RewardCount,
    /// SongRewardCount, MaxSongTimes, XianShiMiao, SaleType, ZheKouKey. A short row throws
    /// IndexOutOfRangeException, and a non-numeric count makes int.Parse throw FormatException.
    /// </summary>
    public static HuoWen_SaleData GetSaleData(string[] columns)
    {
        var index = 0;
        var saleID = int.Parse(columns[index++]);
        var purchaseID = columns[index++];
        var goodListID = columns[index++];
        var rewardCount = int.Parse(columns[index++]);
        var songrewardCount = int.Parse(columns[index++]);
        var maxsongtimes = int.Parse(columns[index++]);
        var xianShiMiao = int.Parse(columns[index++]);
        var saletype = EnumGetter<SaleType>.GetEnum(columns[index++]);
        var zheKou = columns[index++];
        // The object initializer runs the private setters, so each protected value gets its key
        // and digest here.
        HuoWen_SaleData item = new HuoWen_SaleData()
        {
            SaleID = saleID,
            purchaseID = purchaseID,
            goodListID = goodListID,
            RewardCount = rewardCount,
            SongRewardCount = songrewardCount,
            MaxSongTimes = maxsongtimes,
            XianShiMiao = xianShiMiao,
            SType = saletype,
            ZheKouKey = zheKou,
        };
        return item;
    }
}
/// <summary>
/// 配置表加载相关
/// </summary>
public class HuoWen_ConfigService : SingleTon<HuoWen_ConfigService>
{
    private string HuoWenSaleConfigName => "HuoWenSale";
    private string HuoWenDuiHuanConfigName => "HuoWenDuiHuanConfig";
    private string HuoWenRewardConfigName => "HuoWenReward";
    private string HuoWenBaseConfigName => "HuoWenBaseData";

    private HuoWenBaseData CurHuoWenBaseData;

    private List<HuoWen_SaleData> mHuoWenSaleDatas;
    /// <summary>
    /// A null list triggers InitSaleData, which rebuilds all three sale lists at once, so reading
    /// any one of these properties fills the other two as well.
    /// </summary>
    public List<HuoWen_SaleData> HuoWenSaleDatas
    {
        get
        {
            if(mHuoWenSaleDatas == null)
            {
                InitSaleData();
            }
            return mHuoWenSaleDatas;
        }
    }

    private List<HuoWen_SaleData> mHuoWenLimitSaleDatas;

    public List<HuoWen_SaleData> HuoWenLimitSaleDatas
    {
        get
        {
            if (mHuoWenLimitSaleDatas == null)
            {
                InitSaleData();
            }
            return mHuoWenLimitSaleDatas;
        }
    }
    

    private List<HuoWen_SaleData> mHuoWenDailySaleDatas;
    public List<HuoWen_SaleData> HuoWenDailySaleDatas
    {
        get
        {
            if (mHuoWenDailySaleDatas == null)
            {
                InitSaleData();
            }
            return mHuoWenDailySaleDatas;
        }
    }

    private List<HuoWenDuiHuanConfig> mDuiHuanConfig;
    /// <summary>
    /// Loads the exchange table on the first call and returns the same list on later calls.
    /// </summary>
    public List<HuoWenDuiHuanConfig> GetDuiHuanConfig()
    {
        if (mDuiHuanConfig == null)
        {
            InitDuiHuanConfig();
        }
        return mDuiHuanConfig;
    }



    /// <summary>
    /// Assigned only in OnInitService, so RewardData returns null before that; there is no lazy
    /// load as with the sale lists.
    /// </summary>
    private HuoWenReward_DataContainer data_Reward;

    public HuoWenReward_DataContainer RewardData
    {
        get { return data_Reward; }
    }

    private BrownTouZiConfig touZiCost;

    public BrownTouZiConfig TouZiConfig
    {
        get { return touZiCost; }
    }

    public ElmeTiaXiaoBaiModule XiaoBiaModule
    {
        get { return ElmeTiaXiaoBaiModule.HuoWen; }
    }

    /// <summary>
    /// CurHuoWenBaseData is created only in LoadHuoWenBase_Data, so these getters throw
    /// NullReferenceException if called before OnInitService.
    /// </summary>
    public string GetEventName()
    {
        return CurHuoWenBaseData.EventName;
    }
    public DateTime GetCloseTime()
    {
        return CurHuoWenBaseData.CloseTime;
    }

    public DateTime GetStartTime()
    {
        return CurHuoWenBaseData.StartTime;
    }

    public int GetHuoChiDoubleAfterStartTime()
    {
        return CurHuoWenBaseData.huoChiDoubleStartday;
    }

    public int GethuoBattleChiXuDays()
    {
        return CurHuoWenBaseData.huoBattleChiXuDays;
    }

    public string GetHuoWenCost()
    {
        return CurHuoWenBaseData.huoWenCost;
    }

    public string GetXingYLBMaoTai()
    {
        return CurHuoWenBaseData.XingYLBMaoTai;
    }

    public int GetXingYLBSPCount()
    {
        return CurHuoWenBaseData.XingYLBSPCount;
    }

    public override void OnInitService()
    {
        // InitSaleData and InitDuiHuanConfig are called directly, so any lists the lazy getters
        // already built are replaced with freshly loaded ones.
        InitSaleData();

        InitDuiHuanConfig();

        LoadHuoWenBase_Data();

        data_Reward = new HuoWenReward_DataContainer(HuoWenRewardConfigName);
        // The UI fields keep the raw numbers, while the other fields hold FaLaoHuHang.JiaFaLao of
        // the same numbers; for example, UITouZiCost is 60000 and TouZiCost comes from 60000.
        var touzi = 60000;
        var touziBack = 60000;
        var touziBackExtra = 30000;
        touZiCost =new BrownTouZiConfig
        {
            TouZiCost = FaLaoHuHang.JiaFaLao(touzi),
            UITouZiCost = touzi,
            TouZiReturnBase = FaLaoHuHang.JiaFaLao(touziBack),
            UITouZiReturnBase = touziBack,
            TouZiReturnExtra = FaLaoHuHang.JiaFaLao(touziBackExtra),
            UITouZiReturnExtra = touziBackExtra,
        };
    }
    private void LoadHuoWenBase_Data()
    {
        var lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(HuoWenBaseConfigName).Split('\n');
        // One object is reused for every data row, so when the table has several rows, the values
        // from the last row are the ones kept.
        CurHuoWenBaseData = new HuoWenBaseData();
        for (uint i = 1; i < lines.Length; i++)
        {
            var index = 0;
            string[] columns = lines[i].Split('\t', ' ');
            columns = columns.DeleteBlank();
            CurHuoWenBaseData.EventName = columns[index++];
            // Underscores in the date text are turned back into spaces because space is a column
            // separator. If parsing fails, TryParse leaves DateTime.MinValue.
            DateTime.TryParse(columns[index++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out CurHuoWenBaseData.CloseTime);
            DateTime.TryParse(columns[index++].Replace("_"," "), JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out  CurHuoWenBaseData.StartTime);
            CurHuoWenBaseData.huoBattleChiXuDays = int.Parse(columns[index++]);
            CurHuoWenBaseData.huoChiDoubleStartday = int.Parse(columns[index++]);
            // The cost is kept as the string FaLaoHuHang.JiaFaLao returns, not parsed into a
            // number.
            CurHuoWenBaseData.huoWenCost = FaLaoHuHang.JiaFaLao(columns[index++]);
            CurHuoWenBaseData.XingYLBMaoTai = columns[index++];
            CurHuoWenBaseData.XingYLBSPCount = int.Parse(columns[index++]);

        }
    }

    /// <summary>
    /// 初始化售卖配置
    /// </summary>
    private void InitSaleData()
    {
        mHuoWenSaleDatas = new List<HuoWen_SaleData>();
        mHuoWenLimitSaleDatas = new List<HuoWen_SaleData>();
        mHuoWenDailySaleDatas = new List<HuoWen_SaleData>();
        var lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(HuoWenSaleConfigName).Split('\n');
        // Starts at 1 to skip the header row.
        for (uint i = 1; i < lines.Length; i++)
        {
            string[] columns = lines[i].Split('\t', ' ');
            var item = HuoWen_SaleData.GetSaleData(columns.DeleteBlank());
            // Rows are routed by SaleType; a value outside the three cases is parsed but kept in
            // no list.
            switch (item.SType)
            {
                case HuoWen_SaleData.SaleType.Normal:
                    mHuoWenSaleDatas.Add(item);
                    break;
                case HuoWen_SaleData.SaleType.Daily:
                    mHuoWenDailySaleDatas.Add(item);
                    break;
                case HuoWen_SaleData.SaleType.Limit:
                    mHuoWenLimitSaleDatas.Add(item);
                    break;
                default:
                    break;
            }
        }
    }

    private void InitDuiHuanConfig()
    {
        mDuiHuanConfig = new List<HuoWenDuiHuanConfig>();
        var lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(HuoWenDuiHuanConfigName).Split('\n');
        for (uint i = 1; i < lines.Length; i++)
        {
            string[] columns = lines[i].Split('\t', ' ');
            columns = columns.DeleteBlank();
            // Parsing each row is left to HuoWenDuiHuanConfig.GetConfig, and the list keeps table
            // order.
            mDuiHuanConfig.Add(HuoWenDuiHuanConfig.GetConfig(columns));
        }
    }

}
