/*
 * Loads holiday sale and cumulative-recharge configs from downloaded text tables into
 * dictionaries, built on first use or at service init. Rows are split on tabs and spaces and read
 * by fixed column order. The service also holds fixed groups of sale ids: the base list, the
 * numbered old groups, and a map of sale ids to purchase ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using BrireRel;

/// <summary>
/// One cumulative-recharge node read from the HolidayLeiChongData table, with rewards, prefab and
/// audio names, an active window and weighted sale ids.
/// </summary>
[Serializable]
public class HolidayLeiChongData : LeiChongDataBase
{
    public List<JinxReward> NormalReward;
    public string AudioName;
    public string PerfeabName;
    public string HomePerfeabName;
    public DateTime StartActiveTime, EndActiveTime;//节点的开始和结束时间
}

/// <summary>
/// 节日促销商店数据管理器
/// </summary>
public class HolidaySaleConfigService : SingleTon<HolidaySaleConfigService>
{
    /// <summary>
    /// Keyed by SaleID; it is null until InitSaleDatas runs.
    /// </summary>
    private Dictionary<string, JinxMarketHolidaySaleData> mCurSaleDatas;
    private Dictionary<string, HolidayLeiChongData> mCurLeiChongDatas;
    
    /// <summary>
    /// Groups of four sale ids keyed 0, 1 and 2; TryGetOldHolidaySaleIndex returns the key of the
    /// group that holds an id.
    /// </summary>
    private Dictionary<int, List<string>> oldSaleId = new Dictionary<int, List<string>>()
    {
        {
            0, new List<string>()
            {
                "MeiMo",
                "KaMen",
                "CiTou",
                "MuRong"
            }
        },
        {
            1, new List<string>()
            {
                "NiuZai",
                "YuanShen",
                "PaiQiu",
                "RenOu"
            }
        },
        {
            2, new List<string>()
            {
                "Raimei",
                "DJ",
                "XiaoChou",
                "Lily"
            }
        }
    };

    /// <summary>
    /// BaseHolidaySaleHomeBtn stores positions in this list, so reordering it changes which sale an
    /// index points to.
    /// </summary>
    private List<string> baseHolidaySaleId = new List<string>()
    {
        "MaoMao",
        "e79",
        "HongTu",
        "MeiShaoNv"
    };
    
    /// <summary>
    /// 非随机的商店
    /// </summary>
    public readonly Dictionary<string, string> ChunJieLimitPurchaseIDs = new Dictionary<string, string>()
    {
        { "e126", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "MaoMao", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "e79", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "HongTu", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "MeiShaoNv", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "PaiQiu", "SALE_CHUNJIE_BOX_LIMIT_0" },
        { "RenOu", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "DJ", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "NiuZai", "SALE_CHUNJIE_BOX_LIMIT_0" },
        { "KaMen", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "CiTou", "SALE_CHUNJIE_BOX_LIMIT_0" },
        { "Lily", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "MuRong", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "Raimei", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "XiaoChou", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "YuanShen", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "MeiMo", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "W003", "WUSHIDAO_BUY_LimitSale" },
        { "XUESHENG", "SALE_XUESHENGFU_YUANJIA" },
        { "W214", "HOLIDAYSALE_YINGHUO_CUXIAO" },
        { "LIZI", "SALE_CHUNJIE_BOX_LIMIT_0" },
        { "W213", "SALE_HUOZHUAZHUA_LimitSale" },
        
        //两个都有
        { "LOVE", "SALE_LOVE_LimitSale" },
        { "W202", "PiKaQiu_LimitSale" },
        { "TIANSHI", "TianShi_LimitSale" },
        { "W307", "SALE_XINSHOUMAOZHUA_LimitSale" },
        { "HuGanGift", "SALE_HUGANGIFT_CHUNJIE" },
        
        //十三幺
        {"Alpha", "HOLIDAYSALE_SHISANYAO_CUXIAO"},
    };

    /// <summary>
    /// 初始化
    /// </summary>
    public override void OnInitService()
    {
        //促销商品
        InitSaleDatas();
        //累充活动
        InitLeiChongDatas();
    }
    
    #region SaleDatas
    
    /// <summary>
    /// Builds the table on first access if service init has not run yet; returns null for an
    /// unknown id.
    /// </summary>
    public JinxMarketHolidaySaleData GetSaleDataBySaleID(string SaleID)
    {
        if (mCurSaleDatas == null)
        {
            InitSaleDatas();
        }

        return mCurSaleDatas.GetValueOrDefault(SaleID);
    }

    public List<JinxMarketHolidaySaleData> GetSaleDatas()
    {
        if (mCurSaleDatas == null)
        {
            InitSaleDatas();
        }
        // Returns a new list of the current values on each call.
        return mCurSaleDatas.ToList(x => x.Value);
    }
    
    public HolidayLeiChongData GetLeiChongDataByID(string id)
    {
        if (mCurLeiChongDatas == null)
        {
            InitLeiChongDatas();
        }
        return mCurLeiChongDatas.GetValueOrDefault(id);
    }

    public Dictionary<string, HolidayLeiChongData> GetLeiChongDatas()
    {
        if (mCurLeiChongDatas == null)
        {
            InitLeiChongDatas();
        }

        // Returns the stored dictionary itself, so changes made by callers affect later lookups.
        return mCurLeiChongDatas;
    }

    /// <summary>
    /// The config text is split on newlines. Row 0 is skipped as a header, and reading stops at the
    /// first blank row, so any rows after a blank line are ignored.
    /// </summary>
    private void InitSaleDatas()
    {
        mCurSaleDatas = new Dictionary<string, JinxMarketHolidaySaleData>();
        
        var tempConfig = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(nameof(JinxMarketHolidaySaleData), true);
        var results = tempConfig.Split('\n');
        for (var i = 1; i < results.Length; i++)
        {
            if (results[i].Trim().Length == 0) break ;
            
            // Spaces also split columns, so no field may contain a space; dates use '_' in place
            // of the space, which is restored below.
            var arrs = results[i].Split('\t',' ');
            arrs = DeleteStringBlank.DeleteBlank(arrs);

            var data = new JinxMarketHolidaySaleData();
            var curIndex = 0;
            data.SaleID = arrs[curIndex++];
            data.NormalReward = GetRewardList(arrs[curIndex++].Split(';'));
            data.PurchaseID = arrs[curIndex++];
            data.YuanJiaPurchaseID = arrs[curIndex++];
            data.YouHuiDays = IntTool.Parse(arrs[curIndex++]);
            data.SaleDays = IntTool.Parse(arrs[curIndex++]);
            data.PerfeabName = arrs[curIndex++];
            data.HomePerfeabName = arrs[curIndex++];
            data.AudioName = arrs[curIndex++];
            var attime = arrs[curIndex++];
            // An empty field or "0" means the sale has no fixed start time.
            if (string.IsNullOrEmpty(attime)||attime=="0")
            {
                data.StartActiveTime = null;
            }
            else
            {
                data.StartActiveTime = attime.Replace("_"," ").TryParse2DateTimeEx();
            }

            var endtime = arrs[curIndex++];
            if (string.IsNullOrEmpty(endtime)||endtime=="0")
            {
                data.EndActiveTime = null;
            }
            else
            {
                data.EndActiveTime = endtime.Replace("_"," ").TryParse2DateTimeEx();
            }
            // A field that does not parse as a bool leaves the flag false.
            if (!bool.TryParse(arrs[curIndex++], out data.isPossibleExceedEndTime))
                data.isPossibleExceedEndTime = false;
            if (!bool.TryParse(arrs[curIndex++], out data.CanRefreshStartTime))
                data.CanRefreshStartTime = false;
            data.Icon = arrs[curIndex++];
            
            // Dictionary.Add throws on a duplicate SaleID, which stops the load at that row.
            mCurSaleDatas.Add(data.SaleID, data);
        }
    }
    
    /// <summary>
    /// Same row format as the sale table, with different columns.
    /// </summary>
    private void InitLeiChongDatas()
    {
        mCurLeiChongDatas = new Dictionary<string, HolidayLeiChongData>();
        
        var tempConfig = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(nameof(HolidayLeiChongData), true);
        var results = tempConfig.Split('\n');
        for (var i = 1; i < results.Length; i++)
        {
            if (results[i].Trim().Length == 0) break ;
            
            var arrs = results[i].Split('\t', ' ');
            arrs = DeleteStringBlank.DeleteBlank(arrs);

            var data = new HolidayLeiChongData();
            var curIndex = 0;
            data.UniqueId = arrs[curIndex++];
            data.NormalReward = GetRewardList(arrs[curIndex++].Split(';'));
            data.UILeiChongTarget = IntTool.Parse(arrs[curIndex++]);
            // LeiChongTarget is derived from the displayed target through FaLaoHuHang.JiaFaLao.
            data.LeiChongTarget = FaLaoHuHang.JiaFaLao(data.UILeiChongTarget);
            
            data.PerfeabName = arrs[curIndex++];
            data.HomePerfeabName = arrs[curIndex++];
            data.AudioName = arrs[curIndex++];
            // Unlike sale rows, there is no "0" or empty check here, so both times are always
            // parsed.
            data.StartActiveTime = arrs[curIndex++].Replace("_"," ").TryParse2DateTimeEx();
            data.EndActiveTime = arrs[curIndex++].Replace("_"," ").TryParse2DateTimeEx();
            data.SaleIDs = GetSaleIds(arrs[curIndex++].Split(';'));

            mCurLeiChongDatas.Add(data.UniqueId, data);
        }
    }
    
    /// <summary>
    /// Each entry is "type,count". For example, "Gold,100" gives rewardType "Gold" and rewardCount
    /// 100. NumberStyles.None rejects signs and surrounding whitespace, so entries such as
    /// "Gold,-5" or ones with a single part are skipped.
    /// </summary>
    private List<JinxReward> GetRewardList(string[] arrs)
    {
        var list = new List<JinxReward>();
        for (int j = 0, length = arrs.Length; j < length ; j++)
        {
            var strArray2 = arrs[j].Split(',');
            if (strArray2.Length >= 2 && int.TryParse(strArray2[1], System.Globalization.NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var num))
            {
                list.Add(new JinxReward()
                {
                    rewardType = strArray2[0],
                    rewardCount = num
                });
            }
        }
        return list;
    }
    
    //获取商品id
    //返回的是 商品id 参与权重
    private Dictionary<string, int> GetSaleIds(string[] values)
    {
        // Maps each sale id to its weight; empty entries and entries with fewer than two parts or
        // a failed parse are skipped, and a repeated id throws on Add.
        var ids = new Dictionary<string, int>();
        foreach (var valueStr in values)
        {
            if(string.IsNullOrEmpty(valueStr))
                continue;
            var valueArr = valueStr.Split(',');
            if (valueArr.Length >= 2 && IntTool.TryParse(valueArr[1],System.Globalization.NumberStyles.AllowLeadingSign, out var num))
            {
                ids.Add(valueArr[0],num);
            }
        }
        return ids;
    }
    
    //根据列表下标获取活动配置
    public List<string> GetOldHolidaySale(int index)
    {
        // The indexer throws KeyNotFoundException for any index other than 0, 1 or 2.
        return oldSaleId[index];
    }
    
    public List<string> GetBaseHolidaySale()
    {
        // Returns the live list, not a copy.
        return baseHolidaySaleId;
    }
    
    //活动id是否在基础活动列表中
    public bool IsBaseHolidaySaleIndex(string saleId)
    {
        return baseHolidaySaleId.IndexOf(saleId) >= 0;
    }
    
    //根据活动id获取列表下标
    public bool TryGetOldHolidaySaleIndex(string saleId, out int index)
    {
        // Returns the first group that contains the id; none of the hard-coded groups share an id.
        foreach (var kv in oldSaleId)
        {
            if (kv.Value.Contains(saleId))
            {
                index = kv.Key;
                return true;
            }
        }
        
        // -1 signals that the id is in no old group.
        index = -1;
        return false;
    }
    
    public int GetOldHolidaySaleListCount()
    {
        return oldSaleId.Count;
    }
    #endregion
}
