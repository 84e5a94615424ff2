/*
 * Reads tab-separated config tables into in-memory lookups for LuFei skins and their detail items.
 * OnInitService loads the three detail tables first, and each one appends its GoodListIDs to the
 * shared LuFeiCheckNewDetailList. It then loads the second-get-way table and last the skin table,
 * whose rows pick up those lists as CheckNewList. A detail row is indexed under every skin id in
 * its skin column, so one config object can sit in several lists. The public getters load their
 * table on first use if it is still null, and they return null for unknown keys.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using Core.Kernel.Cipher;

/// <summary>
/// Holds one skin row. UniqueId, CharacterId and SkinTextureName each store an MD5Ex.encrypt digest
/// when set. Their getters recompute the digest and throw if it differs, so these values must only
/// change through the setters.
/// </summary>
public class LuFeiConfig
{
    private string _id;
    public string UniqueId
    {
        get
        {
            if (!_md5_id.Equals(MD5Ex.encrypt(_id)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            _id = value;
            _md5_id = MD5Ex.encrypt(_id);
        }
    }
    private string _characterId;
    public string CharacterId
    {
        get
        {
            if (!_md5_characterId.Equals(MD5Ex.encrypt(_characterId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _characterId;
        }
        set
        {
            _characterId = value;
            _md5_characterId = MD5Ex.encrypt(_characterId);
        }
    }
    public string SkinIcon;
    private string _textrueID;
    public string SkinTextureName
    {
        get
        {
            if (!_md5_textrueID.Equals(MD5Ex.encrypt(_textrueID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _textrueID;
        }
        set
        {
            _textrueID = value;
            _md5_textrueID = MD5Ex.encrypt(_textrueID);
        }
    }
    public bool IsMoRen;
    public ItemUnlockConfig UnlockConfig;
    public string AnimatorName;
    public string MoRenYanQiu;
    public string MoRenYanYing;
    public string MoRenZui;
    /// <summary>
    /// Holds the same list object that LuFeiCheckNewDetailList has for this skin, not a copy, or
    /// null when no detail row names the skin.
    /// </summary>
    public List<string> CheckNewList;

    #region memory anticheat code


    private string _md5_id = "";
    private string _md5_characterId = "";
    private string _md5_textrueID = "";
    #endregion
}


//细节配置文件

public class LuFeiConfigService : SingleTon<LuFeiConfigService>
{
    /// <summary>
    /// Skin configs keyed by UniqueId; when ids repeat, the first row is kept.
    /// </summary>
    private Dictionary<string, LuFeiConfig> mLuFeiConfigs;
    /// <summary>
    /// Detail configs keyed by skin id. Each list holds rows in load order, and the same row object
    /// may appear under several skins.
    /// </summary>
    private Dictionary<string, List<LuFeiDetailConfig_Eyesball>> LuFeiDetailConfigs_Eyesball;
    private Dictionary<string, List<LuFeiDetailConfig_EyesShadow>> LuFeiDetailConfigs_EyesShadow;
    private Dictionary<string, List<LuFeiDetailConfig_Mouth>> LuFeiDetailConfigs_Mouth;

    /// <summary>
    /// Maps a skin id, taken from a detail row's check column, to the GoodListIDs of detail rows of
    /// all three kinds. The three detail loaders fill it and InitLuFeiConfig reads it.
    /// </summary>
    private Dictionary<string, List<string>> LuFeiCheckNewDetailList;
    //路飞速获配置
    private Dictionary<string, ItemUnlockConfig> LuFeiSecondGetWays;
    //路飞最大细节装扮数量
    public int MaxDetialItemCount;
    /// <summary>
    /// InitLuFeiConfig must run after the detail loaders because it reads LuFeiCheckNewDetailList
    /// for each skin. Run earlier, it would find the map null and every CheckNewList would be null.
    /// </summary>
    public override void OnInitService()
    {
        //初始化细节配置文件表
        InitLuFeiDetailConfig_Eyesball();
        InitLuFeiDetailConfig_EyesShadow();
        InitLuFeiDetailConfig_Mouth();
        InitSecondGetWay();
        //初始化皮肤配置表
		InitLuFeiConfig();
    }


    /// <summary>
    /// Each row needs 14 columns in this order: UniqueId, CharacterId, SkinIcon, SkinTextureName,
    /// unlock type, unlock cost, Desc, TypeSpriteName, AtlasType, JumpWay, JumpButtonName, then
    /// MoRenYanQiu, MoRenYanYing and MoRenZui.
    /// </summary>
    private void InitLuFeiConfig()
    {
        // The dictionary is recreated on every call, so calling again drops skins loaded before.
        mLuFeiConfigs = new Dictionary<string, LuFeiConfig>();
        ConfigTool.LoadConfig("LuFeiConfig", (columns) =>
        {
            int index = 0;
			LuFeiConfig config = new LuFeiConfig();
            config.UniqueId = columns[index++];
            config.CharacterId = columns[index++];
            config.SkinIcon = columns[index++];
            config.SkinTextureName = columns[index++];
            // AnimatorName has no column of its own; it reuses the texture name, so a row with
            // texture "X" animates with "X".
            config.AnimatorName =  config.SkinTextureName;
            ItemUnlockType UnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            // The raw cost string is kept in UIUnlockCost, while UnlockCost holds
            // FaLaoHuHang.JiaFaLao's result for it.
            string UnlockCost = columns[index++];
            // Initializer members are evaluated in written order, so index runs through Desc,
            // TypeSpriteName, AtlasType, JumpWay and then JumpButtonName. The detail tables read
            // these columns in a different order.
            config.UnlockConfig = new ItemUnlockConfig
            {
                UnlockType = UnlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(UnlockCost),
                UIUnlockCost = UnlockCost,
                Desc = columns[index++],
                TypeSpriteName = columns[index++],
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]),
                JumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++]),
                JumpButtonName = columns[index++]
            };
            config.MoRenYanQiu = columns[index++];
            config.MoRenYanYing = columns[index++];
            config.MoRenZui = columns[index++];
            // Reads the map filled by the detail loaders, so the result depends on the call order
            // in OnInitService.
            config.CheckNewList = GetLuFeiCheckDetailList(config.UniqueId);

			// A repeated UniqueId keeps the first row and drops the later ones without notice.
			if(!mLuFeiConfigs.ContainsKey(config.UniqueId))
				mLuFeiConfigs.Add(config.UniqueId , config);
        }, true);
    }

    /// <summary>
    /// 一次性初始化所有细节物品
    /// </summary>
    private void InitLuFeiDetailConfig_Eyesball()
    {

        // Eyesball rows need 13 columns: GoodListID, DetailType, RightTextrueID, LeftTextrueID,
        // comma-separated skin ids, check skin id, unlock type, unlock cost, Desc, JumpButtonName,
        // TypeSpriteName, AtlasType and JumpWay.
        LuFeiDetailConfigs_Eyesball = new Dictionary<string, List<LuFeiDetailConfig_Eyesball>>();
        // The map is created only if absent because all three detail loaders share it and each
        // adds to it.
        if (LuFeiCheckNewDetailList == null)
            LuFeiCheckNewDetailList = new Dictionary<string, List<string>>();
        // The callback captures this counter and increments it per row, so SortIndex is the row's
        // zero-based position in this table.
        int sortIndex = 0;
        ConfigTool.LoadConfig("LuFeiDetailConfig_Eyesball", (columns) =>
         {
             int index = 0;
             LuFeiDetailConfig_Eyesball config = new LuFeiDetailConfig_Eyesball();
             config.GoodListID = columns[index++];
             config.DetailType = EnumGetter<LuFeiDetailType>.GetEnum(columns[index++]); 
             config.RightTextrueID = columns[index++];
             config.LeftTextrueID = columns[index++];
             // A cell of "a,b" yields two skin ids and the row is listed under both. Split does
             // not trim, so " b" would be a key of its own.
             string[] skinList = columns[index++].Split(',');
            string checkSkin = columns[index++];
             //图标
             GoodsInfo goods = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.GoodListID);
             // The icon comes from the goods entry with the same GoodListID, not from a table
             // column.
             config.SkinIcon = goods.spriteName;
             config.AnimatorName = "EyesBall";
            ItemUnlockType UnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            string UnlockCost = columns[index++];
            config.UnlockConfig = new ItemUnlockConfig
            {
                UnlockType = UnlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(UnlockCost),
                UIUnlockCost = UnlockCost,
                Desc = columns[index++],
                JumpButtonName = columns[index++],
                TypeSpriteName = columns[index++],
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]),
                JumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++])
            };
            config.SortIndex = sortIndex++;
            List<string> checkList;
            // Groups this row's GoodListID under its check skin and creates the list the first
            // time that skin is seen.
            if (!LuFeiCheckNewDetailList.TryGetValue(checkSkin, out checkList))
            {
                checkList = new List<string>();
                LuFeiCheckNewDetailList.Add(checkSkin, checkList);
            }
            checkList.Add(config.GoodListID);
             for (int i = 0; i < skinList.Length; i++)
             {
                 List<LuFeiDetailConfig_Eyesball> tempList;
                 if (!LuFeiDetailConfigs_Eyesball.TryGetValue(skinList[i], out tempList))
                 {
                     tempList = new List<LuFeiDetailConfig_Eyesball>();
                     LuFeiDetailConfigs_Eyesball.Add(skinList[i], tempList);
                 }
                 tempList.Add(config);
             }
         }, true);
    }


    /// <summary>
    /// 一次性初始化所有细节物品
    /// </summary>
    private void InitLuFeiDetailConfig_EyesShadow()
    {
        // Same layout as the eyesball table, but the two texture columns fill TextrueID and
        // LianTextrueID, giving 13 columns per row.
        LuFeiDetailConfigs_EyesShadow = new Dictionary<string, List<LuFeiDetailConfig_EyesShadow>>();

        if (LuFeiCheckNewDetailList == null)
            LuFeiCheckNewDetailList = new Dictionary<string, List<string>>();
        // Starts again at zero, so SortIndex values only order rows within this one table.
        int sortIndex = 0;
        ConfigTool.LoadConfig("LuFeiDetailConfig_EyesShadow", (columns) =>
        {
            int index = 0;
            LuFeiDetailConfig_EyesShadow config = new LuFeiDetailConfig_EyesShadow();
            config.GoodListID = columns[index++];
            config.DetailType = EnumGetter<LuFeiDetailType>.GetEnum(columns[index++]);
            config.TextrueID = columns[index++];
            config.LianTextrueID = columns[index++];
            string[] skinList = columns[index++].Split(',');
            string checkSkin = columns[index++];
            //图标
             GoodsInfo goods = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.GoodListID);
             config.SkinIcon = goods.spriteName;
             config.AnimatorName = "YanYing";
            ItemUnlockType UnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            string UnlockCost = columns[index++];
            config.UnlockConfig = new ItemUnlockConfig
            {
                UnlockType = UnlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(UnlockCost),
                UIUnlockCost = UnlockCost,
                Desc = columns[index++],
                JumpButtonName = columns[index++],
                TypeSpriteName = columns[index++],
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]),
                JumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++])
            };
            config.SortIndex = sortIndex++;
            List<string> checkList;
            if (!LuFeiCheckNewDetailList.TryGetValue(checkSkin, out checkList))
            {
                checkList = new List<string>();
                LuFeiCheckNewDetailList.Add(checkSkin, checkList);
            }
            // Appends to the same per-skin list the eyesball loader filled, so one list mixes
            // GoodListIDs of several detail kinds.
            checkList.Add(config.GoodListID);
            for (int i = 0; i < skinList.Length; i++)
            {
                List<LuFeiDetailConfig_EyesShadow> tempList;
                if (!LuFeiDetailConfigs_EyesShadow.TryGetValue(skinList[i], out tempList))
                {
                    tempList = new List<LuFeiDetailConfig_EyesShadow>();
                    LuFeiDetailConfigs_EyesShadow.Add(skinList[i], tempList);
                }
                tempList.Add(config);
            }
        }, true);
    }


    /// <summary>
    /// 一次性初始化所有细节物品
    /// </summary>
    private void InitLuFeiDetailConfig_Mouth()
    {

        // Mouth rows have a single texture column, so each row needs 12 columns and every later
        // field sits one index earlier than in the other detail tables.
        LuFeiDetailConfigs_Mouth = new Dictionary<string, List<LuFeiDetailConfig_Mouth>>();

        if (LuFeiCheckNewDetailList == null)
            LuFeiCheckNewDetailList = new Dictionary<string, List<string>>();
        int sortIndex = 0;
        ConfigTool.LoadConfig("LuFeiDetailConfig_Mouth", (columns) =>
        {
            int index = 0;
            LuFeiDetailConfig_Mouth config = new LuFeiDetailConfig_Mouth();
            config.GoodListID = columns[index++];
            config.DetailType = EnumGetter<LuFeiDetailType>.GetEnum(columns[index++]);
            config.TextrueID = columns[index++];
            string[] skinList = columns[index++].Split(',');
            string checkSkin = columns[index++];
            //图标
             GoodsInfo goods = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.GoodListID);
             config.SkinIcon = goods.spriteName;
             config.AnimatorName = "Mouth";
            ItemUnlockType UnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            string UnlockCost = columns[index++];
            config.UnlockConfig = new ItemUnlockConfig
            {
                UnlockType = UnlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(UnlockCost),
                UIUnlockCost = UnlockCost,
                Desc = columns[index++],
                JumpButtonName = columns[index++],
                TypeSpriteName = columns[index++],
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]),
                JumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++])
            };
            config.SortIndex = sortIndex++;
            List<string> checkList;
            if (!LuFeiCheckNewDetailList.TryGetValue(checkSkin, out checkList))
            {
                checkList = new List<string>();
                LuFeiCheckNewDetailList.Add(checkSkin, checkList);
            }
            checkList.Add(config.GoodListID);
            for (int i = 0; i < skinList.Length; i++)
            {
                 List<LuFeiDetailConfig_Mouth> tempList;
                 if (!LuFeiDetailConfigs_Mouth.TryGetValue(skinList[i], out tempList))
                 {
                     tempList = new List<LuFeiDetailConfig_Mouth>();
                     LuFeiDetailConfigs_Mouth.Add(skinList[i], tempList);
                 }
                 tempList.Add(config);
            }
         }, true);
    }

    /// <summary>
    /// Reads the LuFeiSecondGetWayConfig text through the download server and parses it here
    /// instead of through ConfigTool.
    /// </summary>
    private void InitSecondGetWay()
    {
        LuFeiSecondGetWays = new Dictionary<string, ItemUnlockConfig>();
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer().Load("LuFeiSecondGetWayConfig", true).Split('\n');

        // Starts at 1 to skip the header line and stops at the first blank line, so lines after a
        // blank one are never read.
        for (int line = 1; line < lines.Length; line++)
        {
            if (lines[line].Trim().Length == 0)
            {
                break;
            }
            // Splits on both tabs and spaces, so a cell containing a space turns into extra
            // columns and shifts every later field.
            string[] columns = lines[line].Split(new char[] { '\t', ' ' });
            columns = DeleteStringBlank.DeleteBlank(columns);
            int index = 0;
            string GoodId = columns[index++];
            // Rows need 8 columns: GoodId, unlock type, cost, Desc, JumpButtonName,
            // TypeSpriteName, AtlasType and JumpWay. A repeated GoodId keeps the first row, and
            // the rest of the later line is not parsed.
            if (!LuFeiSecondGetWays.ContainsKey(GoodId))
            {
                ItemUnlockType itemUnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
                string cost = columns[index++];
                LuFeiSecondGetWays.Add(GoodId, new ItemUnlockConfig
                {
                    UnlockType = itemUnlockType,
                    UnlockCost = FaLaoHuHang.JiaFaLao(cost),
                    UIUnlockCost = cost,
                    Desc = columns[index++],
                    JumpButtonName = columns[index++],
                    TypeSpriteName = columns[index++],
                    AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]),
                    JumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++])
                });
            }
        }
    }

    /// <summary>
    /// Loads the table on first call if OnInitService has not run yet. It returns the live
    /// dictionary, so changes made by callers affect every other caller.
    /// </summary>
    public Dictionary<string, LuFeiConfig> GetLuFeiConfigs()
    {
        if (mLuFeiConfigs == null)
        {
            InitLuFeiConfig();
        }
        return mLuFeiConfigs;
    }

    /// <summary>
    /// Returns the shared list for skinId, or null when no eyesball row names that skin. A lazy
    /// load here fills only this one table.
    /// </summary>
    public List<LuFeiDetailConfig_Eyesball> GetEyesballConfigs(string skinId)
    {
        if (LuFeiDetailConfigs_Eyesball == null)
        {
            InitLuFeiDetailConfig_Eyesball();
        }
        List<LuFeiDetailConfig_Eyesball> config;
        if (LuFeiDetailConfigs_Eyesball.TryGetValue(skinId, out config))
        {
            return config;
        }
        return null;
    }

    /// <summary>
    /// Same as the eyesball lookup: null means no eye shadow row lists skinId.
    /// </summary>
    public List<LuFeiDetailConfig_EyesShadow> GetEyesShadowConfigs(string skinId)
    {
        if (LuFeiDetailConfigs_EyesShadow == null)
        {
            InitLuFeiDetailConfig_EyesShadow();
        }
        List<LuFeiDetailConfig_EyesShadow> config;
        if (LuFeiDetailConfigs_EyesShadow.TryGetValue(skinId, out config))
        {
            return config;
        }
        return null;
    }


    /// <summary>
    /// Same as the other lookups: null means no mouth row lists skinId.
    /// </summary>
    public List<LuFeiDetailConfig_Mouth> GetMouthConfigs(string skinId)
    {
        if (LuFeiDetailConfigs_Mouth == null)
        {
            InitLuFeiDetailConfig_Mouth();
        }
        List<LuFeiDetailConfig_Mouth> config;
        if (LuFeiDetailConfigs_Mouth.TryGetValue(skinId, out config))
        {
            return config;
        }
        return null;
    }

    /// <summary>
    /// Returns null both when the map has not been built yet, after logging, and when no detail row
    /// lists skinId.
    /// </summary>
    private List<string> GetLuFeiCheckDetailList(string skinId)
    {
        if (LuFeiCheckNewDetailList != null)
        {
            List<string> config;
            if (LuFeiCheckNewDetailList.TryGetValue(skinId, out config))
            {
                return config;
            }
        }
        else
            Debug.Log("未加载配置表");
        return null;
    }



    /// <summary>
    /// When luFeiId has no row, this returns false and getWay receives its default value.
    /// </summary>
    public bool GetSecondGetWay(string luFeiId, out ItemUnlockConfig getWay)
    {
        if (LuFeiSecondGetWays == null)
        {
            InitSecondGetWay();
        }
        return LuFeiSecondGetWays.TryGetValue(luFeiId, out getWay);
    }


}
