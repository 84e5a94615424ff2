/*
 * Loads three tab-separated tables through the download server's Load call, each into a
 * string-keyed dictionary, and answers lookups against them. OnInitService builds the goods table
 * first, then chests, then find-way rows. The find-way loader copies sprite and atlas data from
 * the goods table, so goods rows must be loadable when it runs. The table getters also load their
 * own table lazily if its dictionary is still null. The remaining methods derive values from goods
 * ids: whether an id is usable, its real resource path, its save key and its equipment data.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 道具配置的service。管理背包里的 各种可显示的道具的信息表，方便从背包里找到对应的信息显示。
/// </summary>
public class GoodsConfigService : SingleTon<GoodsConfigService>
{
    /// <summary>
    /// 所有道具的数据表格
    /// </summary>
    private Dictionary<string, GoodsInfo> AllGoodsInfo;

    /// <summary>
    /// Chest rows keyed by ChestName, the first column of the ChestsInfo table.
    /// </summary>
    private Dictionary<string, ChestsInfo> AllChestsInfo;
    
    /// <summary>
    /// Find-way rows keyed by GoodsId, each carrying the sprite and atlas copied from the goods row
    /// with the same id.
    /// </summary>
    private Dictionary<string, GoodsFindWayConfig> GoodsFindWayConfigs;

    public override void OnInitService()
    {
        InitAllGoods();
        InitAllChestsInfo();
        InitGoodsFindWayConfig();
    }

    void InitAllGoods()
    {
        // A fresh dictionary is built on every call, so a reload replaces earlier rows instead of
        // adding to them; a repeated id in the table makes Add throw ArgumentException.
        AllGoodsInfo = new Dictionary<string, GoodsInfo>();
        // 按 '\n' 一行一行的处理，再用 tab 和空格切割
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("goodsList").Split(
            '\n');
        // Row 0 is the header and is skipped; with lines header, A, B only A and B are read.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                // Parsing stops at the first blank or whitespace-only line, so any rows after it
                // are ignored; this also drops the empty string left by a trailing newline.
                break;
            }

            // Because both tab and space separate columns, no value may contain a space; a
            // multi-word value would spread over several columns and shift every later field.
            string[] columns = lines[i].Split('\t',' ');//表格里的 tab = 4个space
            columns = DeleteStringBlank.DeleteBlank(columns);
            // Columns are read strictly by position: id, name, model path, sprite, item type,
            // atlas type, description. A row with fewer than seven tokens throws
            // IndexOutOfRangeException.
            int cIndex = 0;
            GoodsInfo rGoodsModel = new GoodsInfo()
            {
                goodListID = columns[cIndex++],
                localizedName = columns[cIndex++],
                modelResourcePath = columns[cIndex++],
                spriteName = columns[cIndex++],
                itemType = EnumGetter<ItemTag>.GetEnum(columns[cIndex++]),
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[cIndex++]),
                GoodsDec = columns[cIndex++],
            };
            // A description written as 0 in the table is stored as an empty string.
            if (rGoodsModel.GoodsDec == "0")
            {
                rGoodsModel.GoodsDec = "";
            }
            AllGoodsInfo.Add(rGoodsModel.goodListID, rGoodsModel);
        }
    }

    /// <summary>
    /// 初始化宝箱数据表
    /// </summary>
    void InitAllChestsInfo()
    {
        // Same row rules as InitAllGoods: the header is skipped, parsing stops at the first blank
        // line, tokens are split on tab and space, and a repeated ChestName makes Add throw.
        AllChestsInfo = new Dictionary<string, ChestsInfo>();
        ChestsInfo rChestsGoodsInfo;
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ChestsInfo")
            .Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }

            string[] columns = lines[i].Split('\t',' ');//表格里的 tab = 4个space
            columns = DeleteStringBlank.DeleteBlank(columns);
            int cIndex = 0;
            
            // Nine columns are expected: name, model path, in-game model path, three vectors in
            // x,y,z form, reward way, open audio name and animator state name.
            rChestsGoodsInfo = new ChestsInfo()
            {
                ChestName = columns[cIndex++],
                ChestModelPath = columns[cIndex++],
                InGameChestModelPath = columns[cIndex++],
                LocalPos = GetVector3(columns[cIndex++]),
                LocalEA = GetVector3(columns[cIndex++]),
                LocalScale = GetVector3(columns[cIndex++]),
                Way = EnumGetter<GetRewardWay>.GetEnum(columns[cIndex++]),
                OpenAudioName = columns[cIndex++],
                ChestAnimatorStatusName = columns[cIndex],
            };
            AllChestsInfo.Add(rChestsGoodsInfo.ChestName, rChestsGoodsInfo);
        }
    }

    void InitGoodsFindWayConfig()
    {
        // Only the first three tokens are used, so Contents must be a single token with no tab or
        // space; any text after it is not stored.
        GoodsFindWayConfigs = new Dictionary<string, GoodsFindWayConfig>();
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("GoodsFindWayConfig")
            .Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }

            string[] columns = lines[i].Split('\t',' ');//表格里的 tab = 4个space
            columns = DeleteStringBlank.DeleteBlank(columns);
            int cIndex = 0;

            GoodsFindWayConfig findWay = new GoodsFindWayConfig()
            {
                GoodsId = columns[cIndex++],
                Title = columns[cIndex++],
                Contents = columns[cIndex],
            };

            // GetGoodsInfo loads the goods table if needed. The id must exist there, because the
            // result is dereferenced without a null check.
            findWay.IconSpriteName = GetGoodsInfo(findWay.GoodsId).spriteName;
            findWay.AtlasType = GetGoodsInfo(findWay.GoodsId).AtlasType;
            GoodsFindWayConfigs.Add(findWay.GoodsId, findWay);
        }
    }

    /// <summary>
    /// 从表格里解析 offset的向量
    /// </summary>
    /// <param name="column"></param>
    /// <returns></returns>
    private static Vector3 GetVector3(string column)
    {
        // Splits on commas and parses the first three parts with the shared culture; 0,1.5,-2
        // gives (0, 1.5, -2). Fewer than three parts throws and extra parts are ignored. The
        // column must contain no spaces, or the row split breaks it apart first.
        string[] females = column.Split(',');
        return new Vector3(float.Parse(females[0], JinxServerTimeServiceImpl.cultureInfo),
            float.Parse(females[1], JinxServerTimeServiceImpl.cultureInfo),
            float.Parse(females[2], JinxServerTimeServiceImpl.cultureInfo)
        );
    }

    /// <summary>
    /// 根据goodListID 获取道具的信息
    /// </summary>
    /// <param name="idKey"></param>
    /// <returns></returns>
    public GoodsInfo GetGoodsInfo(string idKey)
    {
        // Lazy load for callers that arrive before OnInitService has run.
        if (AllGoodsInfo == null)
        {
            InitAllGoods();
        }

        // Returns null, not an exception, when the table has no rows, the key is null or empty, or
        // the id is unknown, so callers must handle null.
        if (AllGoodsInfo == null || AllGoodsInfo.Count <= 0)
        {
            return null;
        }

        if (string.IsNullOrEmpty(idKey))
        {
            return null;
        }

        if (AllGoodsInfo.TryGetValue(idKey, out GoodsInfo rGoodsInfo))
        {
            return rGoodsInfo;
        }

        return null;
    }

    /// <summary>
    /// Unknown ids are never usable. Ids starting with e, h, w or a also need data from the
    /// matching service, and any other known id counts as usable.
    /// </summary>
    public bool CheckGoodsCanUse(string idKey)
    {
        var goodsInfo = GetGoodsInfo(idKey);
        if (goodsInfo == null)
        {
            return false;
        }

        // Prefix tests are case-sensitive. For w ids every letter w is removed before the number
        // is parsed, so w12 is looked up as 12.
        if (idKey.StartsWith("e") || idKey.StartsWith("h"))
        {
            //可能还没解锁
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(idKey) != null;
        }
        else if (idKey.StartsWith("w"))
        {
            //可能还没解锁这个武器 比如 武士刀
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
                .GetZuoLuoData(IntTool.Parse(idKey.Replace("w", ""))) != null;
        }
        else if (idKey.StartsWith("a"))
        {
            //可能还没解锁 头像
            return JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(idKey) != null;
        }

        return true;
    }    
    /// <summary>
    /// 根据宝箱的kind key 获取宝箱配置表
    /// </summary>
    /// <param name="chestId"></param>
    /// <returns></returns>
    public ChestsInfo GetChestsInfo(string chestId)
    {
        if (AllChestsInfo == null)
        {
            InitAllChestsInfo();
        }

        // chestId must not be null, because Dictionary.TryGetValue throws ArgumentNullException on
        // a null key; an unknown id returns null.
        if (AllChestsInfo.TryGetValue(chestId, out ChestsInfo chestsInfo))
        {
            return chestsInfo;
        }

        return null;
    }

    public Dictionary<string, ChestsInfo> GetAllChestsInfo()
    {
        if (AllChestsInfo == null)
        {
            InitAllChestsInfo();
        }

        // Returns the cached dictionary itself, so changes a caller makes to it also change what
        // GetChestsInfo returns.
        return AllChestsInfo;
    }

    public string GetDaOjUCunCJianJiMi(string idKey)
    {
        GoodsInfo rGoodsInfo = GetGoodsInfo(idKey);
        if (rGoodsInfo != null)
        {
            // Reading SaveKey throws when its stored hash no longer matches, so this call can
            // throw; null is returned only for unknown ids.
            return rGoodsInfo.SaveKey;
        }

        return null;
    }

    /// <summary>
    /// 获取道具的真实的资源路径
    /// </summary>
    /// <param name="RGoodsInfo"></param>
    /// <param name="iSUI"></param>
    /// <returns></returns>
    public string GetRealResLuJin(GoodsInfo RGoodsInfo, bool iSUI = true)
    {
        // RGoodsInfo must be non-null and have a non-empty goodListID, because its first character
        // is read with Substring.
        string GoodsID = RGoodsInfo.goodListID;
        string resLuJin = RGoodsInfo.modelResourcePath;

        // Only the first character decides. With e or E the path gets InGameCharacters/ in front,
        // so id e101 with path Body01 gives InGameCharacters/Body01. With h or H the same prefix
        // is used, plus _UI when iSUI is true, so Hair01 becomes InGameCharacters/Hair01_UI. Ids
        // starting with NC go under BigEvent/NurseShopPre/, and any other id keeps the table path
        // unchanged.
        if (GoodsID.Substring(0, 1).Equals("e") || GoodsID.Substring(0, 1).Equals("E"))
        {
            resLuJin = "InGameCharacters/" + resLuJin;
        }
        else if (GoodsID.Substring(0, 1).Equals("h") || GoodsID.Substring(0, 1).Equals("H"))
        {
            if (iSUI)
            {
                resLuJin = "InGameCharacters/" + resLuJin + "_UI";
            }
            else
            {
                resLuJin = "InGameCharacters/" + resLuJin;
            }
        }
        else if (GoodsID.StartsWith("NC"))
        {
            resLuJin = "BigEvent/NurseShopPre/" + resLuJin;
        }

        return resLuJin;
    }

    /// <summary>
    /// 获取道具的真实的资源路径
    /// </summary>
    /// <param name="GoodsID"></param>
    /// <param name="iSUI"></param>
    /// <returns></returns>
    public string GetRealResLuJin(string GoodsID, bool iSUI = true)
    {
        // An unknown or empty id makes GetGoodsInfo return null, which the overload below cannot
        // accept, so the id must exist in the goods table.
        GoodsInfo rGoodsInfo = GetGoodsInfo(GoodsID);
        return GetRealResLuJin(rGoodsInfo, iSUI);
    }

    public GoodsFindWayConfig GetGoodsFindWayConfig(string GoodsId)
    {
        if (GoodsFindWayConfigs == null)
        {
            // Lazy load; this also loads the goods table if it is needed. GoodsId must not be null
            // for TryGetValue.
            InitGoodsFindWayConfig();
        }

        if (GoodsFindWayConfigs.TryGetValue(GoodsId, out GoodsFindWayConfig findWayConfig))
        {
            return findWayConfig;
        }

        return null;
    }

    public IZBBaseData GetZBGoodsData(string GoodsId)
    {
        // Case-sensitive routing: w ids pass the whole id string to GetZuoLuoData, e and h ids go
        // to GetPartDataByPartId, and anything else gives null. Unlike CheckGoodsCanUse, the goods
        // table is not checked first.
        if (GoodsId.StartsWith("w"))
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
                .GetZuoLuoData(GoodsId);
        }
        else if (GoodsId.StartsWith("e") || GoodsId.StartsWith("h"))
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(GoodsId);
        }

        return null;
    }
}
