/*
 * Parses downloaded text tables into dictionaries kept on this singleton: outfits, outfit parts,
 * QiaoBa hair parts, stat-entry groups, poses, per-pose special objects and per-pose weapon
 * placement. Each table has an Init method that builds a new dictionary from scratch and replaces
 * the stored one, and a getter that calls that Init when the field is still null. Tables therefore
 * load on first access, and a later explicit Init call reloads them. Part and hair rows take their
 * prefab path and display name from GoodsConfigService, so goods data must be loadable first. Key
 * lookups return null for absent keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

/// <summary>
/// OnInitService loads nothing, so no table is read until one of the getters or Init methods runs.
/// </summary>
public class ShanZhiConfigService : SingleTon<ShanZhiConfigService>
{
    /// <summary>
    /// 衣装的配置，Key 为衣装Id
    /// </summary>
    private Dictionary<int, ShanZhiConfig> ShanZhiConfigs;

    /// <summary>
    /// 衣装每一件部件的基础配置，其中Key为配饰的Id，由GoodConfigService获得
    /// </summary>
    private Dictionary<string, ShanZhiPartConfig> ShanZhiPartConfigs;

    /// <summary>
    /// 翘把部位配置
    /// </summary>
    private Dictionary<string, QiaoBaConfig> QiaoBaConfigs;

    /// <summary>
    /// 装备词条配置
    /// </summary>
    private Dictionary<int, Dictionary<int, ZBCTConfig>> CiTiaoConfigs;

    /// <summary>
    /// 装备展台的UI名称（这样方便拓展多套UI）
    /// </summary>
    private Dictionary<string, string> ShanZhiUiPrefabName;
    /// <summary>
    /// Keyed by pose id and filled by InitZiTaiConfig.
    /// </summary>
    private Dictionary<string, ShanZhiZiTaiConfig> ShanZhiZiTaiConfigs;    // 衣装资源
    /// <summary>
    /// Keyed by pose id; one pose can own several special objects.
    /// </summary>
    private Dictionary<string, List<ZiTaiSpecialObjConfig>> ZiTaiSpecialObjConfigs;       // 衣装展台特殊对象

    /// <summary>
    /// Outer key is the pose id and inner key is the weapon id; both levels are filled by
    /// InitShanZhiZiTaiWeaponLocateConfigs.
    /// </summary>
    private Dictionary<string, Dictionary<int, ShanZhiZiTaiWeaponLocateConfig>> ShanZhiZiTaiWeaponLocateConfigs; //武器的定位

    /// <summary>
    /// Holds the pose row whose id is exactly "Pose_default"; it is set only inside
    /// InitZiTaiConfig.
    /// </summary>
    private ShanZhiZiTaiConfig mMoRenZiTai;

    public override void OnInitService() { }


    /// <summary>
    /// 初始化配饰配置
    /// </summary>
    public void InitShanZhiConfigs()
    {
        // Columns are consumed in order through index++, so the table's column order must match
        // the order of reads below. Inserting a column anywhere shifts every later field.
        ShanZhiConfigs = new Dictionary<int, ShanZhiConfig>();
        ConfigTool.LoadConfig("ShanZhiConfig", (columns) => {
            int index = 0;
            int equipId = int.Parse(columns[index++]);
            // A repeated outfit id logs an error and drops the later row, so the first row for
            // that id wins.
            if (ShanZhiConfigs.ContainsKey(equipId))
            {
                Debug.LogError($"配置了重复的套装{equipId}");
                return;
            }
            var config = new ShanZhiConfig();
            config.EquipmentId = equipId;
            config.EquipmentName = columns[index++];
            config.EquipmentIntro = columns[index++];
            config.EquipmentBuffType = EnumGetter<NewBuffType>.GetEnum(columns[index++]);
            config.BuffAddCount = int.Parse(columns[index++]);
            config.BuffInfo = columns[index++];
            config.OnlyShowInOwn = bool.Parse(columns[index++]);
            config.HideInGreen = bool.Parse(columns[index++]);
            config.CiTiaoGroupId = int.Parse(columns[index++]);
            config.SortIndex = int.Parse(columns[index++]);
            config.FenShuJiaCheng = floatTool.Parse(columns[index++]).JiaFaLao();
            ShanZhiConfigs.Add(equipId, config);
        }, true);
    }

    /// <summary>
    /// 初始化配饰部位配置
    /// </summary>
    public void InitShanZhiPartConfigs()
    {
        ShanZhiPartConfigs = new Dictionary<string, ShanZhiPartConfig>();
        // The whole table arrives as one string from the download server and is split on newlines.
        // Row 0 is skipped as a header, and the first blank row ends parsing, so any rows after a
        // blank line are ignored.
        string[] ContentLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ShanZhiPartConfig", true).Split(new char[] { '\n' });
        for (int i = 1; i < ContentLines.Length; i++)
        {
            if (ContentLines[i].Trim().Length == 0)
            {
                break;
            }
            // Fields are separated by tabs or spaces, so no single field value can contain a
            // space.
            string[] columns = ContentLines[i].Split(new char[] { '\t', ' ' });
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            string partId = columns[index++];
            // The part id encodes its outfit and slot: the first character is dropped and the rest
            // is split on underscores. For example, an id shaped like x12_3 gives outfit 12 and
            // the ZBPartType whose value is 3.
            string[] encodedNum = partId.Substring(1).Split('_');
            int equipId = int.Parse(encodedNum[0]);
            ZBPartType partType = EnumGetter<ZBPartType>.GetEnum(int.Parse(encodedNum[1]));
            // The prefab path and name come from the goods entry with the same id, not from this
            // table, so every part id needs a matching goods entry.
            var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(partId);
            var config = new ShanZhiPartConfig();
            config.EquipmentId = equipId;
            config.UniqueId = partId;
            config.RoleModelEquipPrefabId = partId;
            config.PartPrefabPath = GoodsConfigService.ShareSingleTon.GetRealResLuJin(goodsInfo);
            config.PartPlusPrefabPath = columns[index++];
            config.RoleModelEquipPrefabPath = columns[index++];
            config.RoleModelEquipPlusPrefabPath = columns[index++]; 
            config.PartName = goodsInfo.localizedName;
            config.PartType = partType;
            config.PartIntro = columns[index++];
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++]);
            config.HeChengSuiPianCost = int.Parse(columns[index++]).JiaFaLao();
            config.ChuShiXXDJ = int.Parse(columns[index++]).JiaFaLao();
            config.ZuiDaXXDJ = int.Parse(columns[index++]).JiaFaLao();
            config.ReturnXinPian = int.Parse(columns[index++]).JiaFaLao();
            config.ReturnYuBi = int.Parse(columns[index++]).JiaFaLao();
            config.UpgradeGroupId = int.Parse(columns[index++]);
            config.CanControllSpecialBone = bool.Parse(columns[index++]);
            config.IsOpenSpecialBoneMoRenValue = bool.Parse(columns[index++]);
            // The unlock columns are read into locals first, so the override below can replace
            // them before the ItemUnlockConfig is built.
            ItemUnlockType itemUnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            
            string unlockCost = columns[index++];
            string desc = columns[index++];
            string jumpButtonName = columns[index++];
            string typeSpriteName = columns[index++];
            AtlasTypes atlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]);
            JumpWay jumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++]);
            
            
            // Rows with the TapQianDao unlock type are switched to Other, with a fixed
            // description, button label, icon and atlas and no jump, whatever the row itself
            // holds.
            if (itemUnlockType == ItemUnlockType.TapQianDao)
            {
                itemUnlockType = ItemUnlockType.Other;
                desc = "LaoDongJieYouJianHuoQu";
                jumpButtonName = "LaoDongJieYouJianHuoQu";
                typeSpriteName = "Player_Icon_Gantanhao";
                atlasType = AtlasTypes.Jinx_UI_Player0824;
                jumpWay = JumpWay.None;
            }

            // This one cost literal is replaced before both fields are set from it: UnlockCost
            // gets the JiaFaLao-converted value and UIUnlockCost gets the raw string.
            if (unlockCost.Equals("TapTap"))
            {
                unlockCost = "TapTap_Global";
            }

            config.UnlockConfig = new ItemUnlockConfig()
            {
                UnlockType = itemUnlockType,
                UnlockCost = unlockCost.JiaFaLao(),
                UIUnlockCost = unlockCost,
                Desc = desc,
                JumpButtonName = jumpButtonName,
                TypeSpriteName = typeSpriteName,
                AtlasType = atlasType,
                JumpWay = jumpWay
            };
            // These columns come after the whole unlock block in the row, so they are read only
            // after all unlock fields.
            config.isSiWa = bool.Parse(columns[index++]);

            config.NeeCheckPart = EnumGetter<ZBPartType>.GetEnum(columns[index++]);
            
            config.CanChangeUploadImageMateName = columns[index++];
            
            // Dictionary.Add throws on a repeated part id, unlike the outfit table, which logs and
            // skips.
            ShanZhiPartConfigs.Add(partId, config);
        }
    }
    
    /// <summary>
    /// 翘把编辑器数据
    /// </summary>
    public void InitQiaoBaConfigs()
    {
        QiaoBaConfigs = new Dictionary<string, QiaoBaConfig>();
        // The row has its own outfit id and part id columns, unlike the part table, which derives
        // the outfit from the id. It also carries extra face, visibility and buff columns.
        ConfigTool.LoadConfig("QiaoBaConfig", (columns) => {
            int index = 0;
            int equipId = int.Parse(columns[index++]);
            string partId = columns[index++];
            var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(partId);

            var config = new QiaoBaConfig();
            config.EquipmentId = equipId;
            config.UniqueId = partId;
            // Here the role model prefab id is its own column, while the part table copies the
            // part id into it.
            config.RoleModelEquipPrefabId = columns[index++];
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++]);
            config.SortIndex = int.Parse(columns[index++]);
            config.PartPrefabPath = GoodsConfigService.ShareSingleTon.GetRealResLuJin(goodsInfo);
            config.PartPlusPrefabPath = columns[index++];
            config.RoleModelEquipPrefabPath = columns[index++];
            config.RoleModelEquipPlusPrefabPath = columns[index++]; 
            config.PartName = goodsInfo.localizedName;
            // Every hair row gets the FaXing part type regardless of its id.
            config.PartType = ZBPartType.FaXing;
            config.PartIntro = columns[index++];
            
            config.HeChengSuiPianCost = int.Parse(columns[index++]).JiaFaLao();
            config.ChuShiXXDJ = int.Parse(columns[index++]).JiaFaLao();
            config.ZuiDaXXDJ = int.Parse(columns[index++]).JiaFaLao();
            config.ReturnXinPian = int.Parse(columns[index++]).JiaFaLao();
            config.ReturnYuBi = int.Parse(columns[index++]).JiaFaLao();
            config.UpgradeGroupId = int.Parse(columns[index++]);
            config.MakeUpNoFace = bool.Parse(columns[index++]);
            config.ShowfaceMode = bool.Parse(columns[index++]);
            config.OnlyShowInOwn = bool.Parse(columns[index++]);
            config.HideInGreen = bool.Parse(columns[index++]);
            config.BuffType = EnumGetter<NewBuffType>.GetEnum(columns[index++]);
            config.BuffAddCount = int.Parse(columns[index++]);
            config.BuffInfo = columns[index++];
            config.CanControllSpecialBone = bool.Parse(columns[index++]);
            config.IsOpenSpecialBoneMoRenValue = bool.Parse(columns[index++]);
            
            ItemUnlockType itemUnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            
            string unlockCost = columns[index++];
            string desc = columns[index++];
            string jumpButtonName = columns[index++];
            string typeSpriteName = columns[index++];
            AtlasTypes atlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]);
            JumpWay jumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++]);
            
            
            // This is the same unlock override and cost rewrite as in InitShanZhiPartConfigs, so
            // the two must be changed together.
            if (itemUnlockType == ItemUnlockType.TapQianDao)
            {
                itemUnlockType = ItemUnlockType.Other;
                desc = "LaoDongJieYouJianHuoQu";
                jumpButtonName = "LaoDongJieYouJianHuoQu";
                typeSpriteName = "Player_Icon_Gantanhao";
                atlasType = AtlasTypes.Jinx_UI_Player0824;
                jumpWay = JumpWay.None;
            }

            if (unlockCost.Equals("TapTap"))
            {
                unlockCost = "TapTap_Global";
            }

            config.UnlockConfig = new ItemUnlockConfig()
            {
                UnlockType = itemUnlockType,
                UnlockCost = unlockCost.JiaFaLao(),
                UIUnlockCost = unlockCost,
                Desc = desc,
                JumpButtonName = jumpButtonName,
                TypeSpriteName = typeSpriteName,
                AtlasType = atlasType,
                JumpWay = jumpWay
            };
            
            // A repeated part id throws here from Dictionary.Add.
            QiaoBaConfigs.Add(partId, config);
        }, true);
    }
    
    
    /// <summary>
    /// 初始化衣装词条
    /// </summary>
    public void InitCiTiaoConfigs()
    {
        // Rows are grouped by GroupId and then by StarLevel, and a group is created the first time
        // its id appears.
        CiTiaoConfigs = new Dictionary<int, Dictionary<int, ZBCTConfig>>();
        ConfigTool.LoadConfig("EquipmentCiTiaoConfig", (columns) =>
        {
            int index = 0;
            var cfg = new ZBCTConfig();
            cfg.GroupId = int.Parse(columns[index++]);
            cfg.StarLevel = int.Parse(columns[index++]);
            cfg.Type = EnumGetter<CiTiaoType>.GetEnum(columns[index++]);
            cfg.JiaChengType = EnumGetter<CiTiaoJiaChengType>.GetEnum(columns[index++]);
            cfg.JiaChengCount = int.Parse(columns[index++]);

            Dictionary<int, ZBCTConfig> group;
            if (!CiTiaoConfigs.TryGetValue(cfg.GroupId, out group))
            {
                group = new Dictionary<int, ZBCTConfig>();
                CiTiaoConfigs.Add(cfg.GroupId, group);
            }
            // For a repeated GroupId and StarLevel pair, the first row is kept and later ones are
            // dropped without a log.
            if (!group.ContainsKey(cfg.StarLevel))
            {
                group.Add(cfg.StarLevel, cfg);
            }
        }, true);

        // Once all rows are read, each group is passed to SortByKey with an ascending integer
        // comparison of star levels.
        foreach (var group in CiTiaoConfigs)
        {
            group.Value.SortByKey((x, y) => x.CompareTo(y));
        }
    }

    
    /// <summary>
    /// The pose table uses the same header skip, blank-line stop and space-or-tab split as the part
    /// table, and records the default pose as it goes.
    /// </summary>
    public void InitZiTaiConfig()
    {
        ShanZhiZiTaiConfigs = new Dictionary<string, ShanZhiZiTaiConfig>();
        string[] ContentLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ShanZhiZiTaiConfig", true).Split(new char[] { '\n' });
        
        for (int i = 1; i < ContentLines.Length; i++)
        {
            if (ContentLines[i].Trim().Length == 0)
            {
                break;
            }
            string[] columns = ContentLines[i].Split(new char[] { '\t', ' ' });
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            string ZiTaiId = columns[index++];
            var ZiTaiConfig = new ShanZhiZiTaiConfig();
            ZiTaiConfig.ZiTaiId = ZiTaiId;
            ZiTaiConfig.AnimatorType = EnumGetter<CharacterAnimatorType>.GetEnum(columns[index++]);
            ZiTaiConfig.AnimatorClipName = columns[index++];
            ZiTaiConfig.OnAnimatorCanShowWeapon = bool.Parse(columns[index++]);
            ZiTaiConfig.QianZhiAnimatorPath = columns[index++];
            // The time column is a plain float, while the cost column goes through
            // FaLaoHuHang.JiaFaLao on its raw string.
            ZiTaiConfig.ShowRealCharacterTime = floatTool.Parse(columns[index++]);
            ZiTaiConfig.HeChengSuiPianCost = FaLaoHuHang.JiaFaLao(columns[index++]);
            // Add throws on a repeated pose id, so at most one row can become the default below.
            ShanZhiZiTaiConfigs.Add(ZiTaiId, ZiTaiConfig);

            // Only an exact, case-sensitive id match sets the default pose.
            if (ZiTaiConfig.ZiTaiId == "Pose_default")
            {
                mMoRenZiTai = ZiTaiConfig;
            }
        }
    }

    /// <summary>
    /// 初始化衣装特殊对象（例如特定装备添加的背景版）
    /// </summary>
    public void InitZiTaiSpecialObjConfigs()
    {
        // Rows are appended to a per-pose list in file order instead of replacing each other, so
        // several rows with one pose id all survive.
        ZiTaiSpecialObjConfigs = new Dictionary<string, List<ZiTaiSpecialObjConfig>>();
        string[] ContentLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ZiTaiSpecialObjConfig", true).Split(new char[] { '\n' });
        
        for (int i = 1; i < ContentLines.Length; i++)
        {
            if (ContentLines[i].Trim().Length == 0)
            {
                break;
            }
            string[] columns = ContentLines[i].Split(new char[] { '\t', ' ' });
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            string ziTaiId = columns[index++];
            var ZiTaiSpecialObjConfig = new ZiTaiSpecialObjConfig();
            ZiTaiSpecialObjConfig.PrefabName = columns[index++];
            // TryParse leaves IsLimitPart false when the column is not a valid boolean, instead of
            // throwing.
            bool.TryParse(columns[index++], out ZiTaiSpecialObjConfig.IsLimitPart);
            // The ids column sits before ParentPath in the row, so it is read now but parsed only
            // after ParentPath is stored.
            var limitPartIdsStr = columns[index++];
            ZiTaiSpecialObjConfig.ParentPath = columns[index++];
            // An empty value or the literal 0 means no limiting parts and gives an empty array.
            // Otherwise the ids are split on semicolons, so a;b gives two ids.
            if (string.IsNullOrEmpty(limitPartIdsStr) || "0".Equals(limitPartIdsStr))
            {
                ZiTaiSpecialObjConfig.LimitPartIds = Array.Empty<string>();
            }
            else
            {
                ZiTaiSpecialObjConfig.LimitPartIds = limitPartIdsStr.Split(";");
            }
            if (!ZiTaiSpecialObjConfigs.TryGetValue(ziTaiId, out var list))
            {
                list = new List<ZiTaiSpecialObjConfig>();
                ZiTaiSpecialObjConfigs.Add(ziTaiId, list);
            }
            list.Add(ZiTaiSpecialObjConfig);
        }
    }

    public void InitShanZhiZiTaiWeaponLocateConfigs()
    {
        ShanZhiZiTaiWeaponLocateConfigs = new Dictionary<string, Dictionary<int, ShanZhiZiTaiWeaponLocateConfig>>();
        string[] ContentLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ShanZhiZiTaiWeaponLocateConfig", true).Split(new char[] { '\n' });
        
        for (int i = 1; i < ContentLines.Length; i++)
        {
            if (ContentLines[i].Trim().Length == 0)
            {
                break;
            }
            string[] columns = ContentLines[i].Split(new char[] { '\t', ' ' });
            columns = DeleteStringBlank.DeleteBlank(columns);

            int index = 0;
            string ziTaiId = columns[index++];
            int weaponId = int.Parse(columns[index++]);
            var wepLocateConfig = new ShanZhiZiTaiWeaponLocateConfig();
            // Position, rotation and scale each occupy one column of comma-separated numbers.
            // Because the row is already split on spaces and tabs, numbers within a vector must
            // not contain either.
            wepLocateConfig.Position = ConfigTool.GetVector3FromStringArray(columns[index++].Split((",")));
            wepLocateConfig.EulerAngles = ConfigTool.GetVector3FromStringArray(columns[index++].Split((",")));
            wepLocateConfig.Scale = ConfigTool.GetVector3FromStringArray(columns[index++].Split((",")));
            if (!ShanZhiZiTaiWeaponLocateConfigs.TryGetValue(ziTaiId, out var dic))
            {
                dic = new Dictionary<int, ShanZhiZiTaiWeaponLocateConfig>();
                ShanZhiZiTaiWeaponLocateConfigs[ziTaiId] = dic;
            }
            // The indexer overwrites, so a later row for the same pose and weapon replaces the
            // earlier one.
            dic[weaponId] = wepLocateConfig;
        }
    }


    /// <summary>
    /// Loads the outfit table on first use and returns the stored dictionary itself, so changes
    /// made by callers affect the shared table.
    /// </summary>
    public Dictionary<int, ShanZhiConfig> GetShanZhiConfigs()
    {
        if(ShanZhiConfigs == null)
        {
            InitShanZhiConfigs();
        }
        return ShanZhiConfigs;
    }

    /// <summary>
    /// Returns null for an unknown outfit id.
    /// </summary>
    public ShanZhiConfig GetShanZhiConfig(int shanZhiId)
    {
        if (GetShanZhiConfigs().TryGetValue(shanZhiId, out var shanZhi))
        {
            return shanZhi;
        }
        return null;
    }

    /// <summary>
    /// Loads the part table on first use and returns the stored dictionary.
    /// </summary>
    public Dictionary<string, ShanZhiPartConfig> GetShanZhiPartConfigs()
    {
        if(ShanZhiPartConfigs == null)
        {
            InitShanZhiPartConfigs();
        }
        return ShanZhiPartConfigs;
    }

    /// <summary>
    /// Returns null for an unknown part id. partId must not be null, because a string-keyed
    /// Dictionary throws on a null key in TryGetValue.
    /// </summary>
    public ShanZhiPartConfig GetShanZhiPartConfig(string partId)
    {
        if (GetShanZhiPartConfigs().TryGetValue(partId, out var part))
        {
            return part;
        }
        return null;
    }

    
    /// <summary>
    /// Loads the hair table on first use and returns the stored dictionary.
    /// </summary>
    public Dictionary<string, QiaoBaConfig> GetQiaoBaConfigs()
    {
        if(QiaoBaConfigs == null)
        {
            InitQiaoBaConfigs();
        }
        return QiaoBaConfigs;
    }

    /// <summary>
    /// Loads the hair table if needed and returns null for an unknown id.
    /// </summary>
    public QiaoBaConfig GetQiaoBaConfig(string partId)
    {
        if (QiaoBaConfigs == null)
        {
            InitQiaoBaConfigs();

        }
        if (GetQiaoBaConfigs().TryGetValue(partId, out var part))
        {
            return part;
        }
        return null;        
    }
    
    
    /// <summary>
    /// Unlike the other lookups, an unknown group id also logs an error before returning null.
    /// </summary>
    public Dictionary<int, ZBCTConfig> GetCiTiaoGroup(int groupId)
    {
        if (CiTiaoConfigs == null)
        {
            InitCiTiaoConfigs();
        }
        if (CiTiaoConfigs.TryGetValue(groupId, out var cfg))
        {
            return cfg;
        }
        else
        {
            Debug.LogError("传入的词条组Id错误===" + groupId);
        }
        return null;
    }

    /// <summary>
    /// A null or empty pose id returns null without any lookup, and so does an unknown id.
    /// </summary>
    public ShanZhiZiTaiConfig GetShanZhiZiTaiConfig(string ziTaiId)
    {
        if (ShanZhiZiTaiConfigs == null)
        {
            InitZiTaiConfig();
        }

        if (!string.IsNullOrEmpty(ziTaiId))
        {
            if (ShanZhiZiTaiConfigs.TryGetValue(ziTaiId, out var ziTaiConfig))
            {
                return ziTaiConfig;
            }
        }
        return null;
    }

    /// <summary>
    /// The result depends on InitZiTaiConfig finding the Pose_default row. Without that row the
    /// field stays null, so every call reloads the pose table and returns null.
    /// </summary>
    public ShanZhiZiTaiConfig GetShanZhiMoRenZiTaiConfig()
    {
        if (mMoRenZiTai == null)
            InitZiTaiConfig();

        return mMoRenZiTai;
    }
    
    /// <summary>
    /// Loads the pose table on first use and returns the stored dictionary.
    /// </summary>
    public Dictionary<string, ShanZhiZiTaiConfig> GetShanZhiZiTaiConfigs()
    {
        if (ShanZhiZiTaiConfigs == null)
        {
            InitZiTaiConfig();
        }
        return ShanZhiZiTaiConfigs;
    }
    
    /// <summary>
    /// A pose with no special objects has no key in the returned dictionary, rather than an empty
    /// list.
    /// </summary>
    public Dictionary<string, List<ZiTaiSpecialObjConfig>> GetZiTaiSpecialObjConfigs()
    {
        if (ZiTaiSpecialObjConfigs == null)
        {
            InitZiTaiSpecialObjConfigs();
        }
        return ZiTaiSpecialObjConfigs;
    }

    /// <summary>
    /// Returns null when the pose id is null or empty, when the pose has no placements, or when the
    /// weapon has no row for that pose.
    /// </summary>
    public ShanZhiZiTaiWeaponLocateConfig GetShanZhiZiTaiWeaponLocateConfig(string ziTaiId, int weaponId)
    {
        if (ShanZhiZiTaiWeaponLocateConfigs == null)
        {
            InitShanZhiZiTaiWeaponLocateConfigs();
        }

        if (!string.IsNullOrEmpty(ziTaiId) && ShanZhiZiTaiWeaponLocateConfigs != null)
        {
            if (ShanZhiZiTaiWeaponLocateConfigs.TryGetValue(ziTaiId, out var dic))
            {
                if (dic.TryGetValue(weaponId, out var locateCfg))
                {
                    return locateCfg;
                }
            }
        }
        return null;
    }
}
