/*
 * Loads three tables through ConfigTool.LoadConfig, where each row reaches a callback as a string
 * array read column by column. The getters build a table on first request while its field is still
 * null. ZuoLuo rows resolve their two dao guang columns through GetDaoGuangConfig, so loading them
 * also loads the dao guang table if it is not loaded yet. Upgrade rows are chained through Next in
 * file order and keyed by MeiLi. Dao guang rows are split into a selectable list and a per-PinJie
 * default map.
 */
using System.Collections.Generic;
using BrireRel;

public class ZuoLuoConfigService : SingleTon<ZuoLuoConfigService>
{
    private List<ZuoLuoConfig> ZuoLuoConfigs;

    /// <summary>
    /// Keyed by each row's converted MeiLi value; the same objects are also chained through Next in
    /// table order.
    /// </summary>
    private Dictionary<string, ZuoLuoUpgradeConfig> ZuoLuoUpgradeConfig;

    private Dictionary<string, ZuoLuoDaoGuangConfig> ZuoLuoDaoGuangConfigs;//所有的道光配置
    private List<ZuoLuoDaoGuangConfig> ZuoLuoDaoGuangConfigChooseList;//可供玩家选择的道光配置

    /// <summary>
    /// Filled only from rows whose id starts with DaoGuang_Default, keyed by the PinJie named after
    /// the id's last underscore.
    /// </summary>
    private Dictionary<ItemPinJie, ZuoLuoDaoGuangConfig> ZuoLuoDefaultDaoGuang;

    public override void OnInitService() { }

    public void InitZuoLuoConfig()
    {
        ZuoLuoConfigs = new List<ZuoLuoConfig>();
        // Records every id seen, including rows later dropped by the channel filter, so a repeated
        // id is skipped even when its first row was not kept.
        HashSet<int> tempIds = new HashSet<int>();
        ConfigTool.LoadConfig("ZuoLuoConfig", (string[] columns) =>
        {
            int index = 0;
            // Columns are read strictly in table order through index++, so inserting or reordering
            // a column shifts every later field.
            int UniqueIdInt = int.Parse(columns[index++]);
            // Example: 7 becomes w007 and 1234 becomes w1234; this string is also the key for the
            // goods lookup below.
            var UniqueId = string.Format("w{0:D3}", UniqueIdInt);

            if (!tempIds.Add(UniqueIdInt))
            {
                return;
            }

            ZuoLuoConfig config = new ZuoLuoConfig();

            var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(UniqueId);

            config.UniqueId = UniqueId;
            config.UniqueIdInt = UniqueIdInt;
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++]);
            config.PartPrefabPath = GoodsConfigService.ShareSingleTon.GetRealResLuJin(goodsInfo);
            config.PartName = goodsInfo.localizedName;
            config.ChuShiXXDJ = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.ZuiDaXXDJ = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.ChuShiMeiLi = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.ZuiDaMeiLi = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.FSJCChuShiMeiLi = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.FSJCZuiDaMeiLi = FaLaoHuHang.JiaFaLao(columns[index++]);
            // Looking up a dao guang id loads that table on first use; an id not in it leaves the
            // field null.
            config.DaoGuangConfig = GetDaoGuangConfig(columns[index++]);
            config.HuoDongDaoGuangConfig = GetDaoGuangConfig(columns[index++]);
            config.AttackAudio = columns[index++];
            config.UIAudio = columns[index++];
            config.UIAudioVolume = float.Parse(columns[index++], JinxServerTimeServiceImpl.cultureInfo);
            config.YouQianRenType = EnumGetter<NewBuffType>.GetEnum(columns[index++]);
            config.YouQianRen = FaLaoHuHang.JiaFaLao(int.Parse(columns[index++]));
            config.YouQianRenDes = columns[index++];
            config.RoleModelEquipPrefabId = UniqueIdInt.ToString();
            config.PartIntro = columns[index++];
            config.SortIndex = int.Parse(columns[index++]);
            config.HeChengSuiPianCost = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.ReturnXinPian = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.ReturnYuBi = FaLaoHuHang.JiaFaLao(columns[index++]);
            config.OnlyShowInOwn = bool.Parse(columns[index++]);
            // True only when the column is true and GameGate.LockByPower is also true.
            config.HideInGreen = bool.Parse(columns[index++]) && GameGate.LockByPower;

            string Channel = columns[index++];
            // Row 334 is forced to OnlyShowInOwn on one channel, whatever its column says.
            if (UniqueIdInt == 334 && AppConstant.SunnyChannel == SunnyChannel.Mooncake_Android_Qoo)
            {
                config.OnlyShowInOwn = true;
            }

            // Rows for other channels end here, after earlier fields are parsed but before the
            // unlock columns are read, so they never reach the list.
            if (!Channel.Equals("All") && !Channel.Equals("qixun"))
            {
                return;
            }

            var UnlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            var UnlockCost = columns[index++];
            var Desc = columns[index++];
            var JumpButtonName = columns[index++];
            var TypeSpriteName = columns[index++];
            var AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[index++]);
            var JumpWay = EnumGetter<JumpWay>.GetEnum(columns[index++]);

            // TapQianDao rows are shown as Other, with fixed text keys, icon and atlas and no
            // jump.
            if (UnlockType == ItemUnlockType.TapQianDao)
            {
                UnlockType = ItemUnlockType.Other;
                Desc = "LaoDongJieYouJianHuoQu";
                JumpButtonName = "LaoDongJieYouJianHuoQu";
                TypeSpriteName = "Player_Icon_Gantanhao";
                AtlasType = AtlasTypes.Jinx_UI_Player0824;
                JumpWay = JumpWay.None;
            }

            // The renamed string is used both for the converted UnlockCost and as the raw
            // UIUnlockCost.
            if (UnlockCost.Equals("TapTap"))
            {
                UnlockCost = "TapTap_Global";
            }

            config.UnlockConfig = new ItemUnlockConfig()
            {
                UnlockType = UnlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(UnlockCost),
                UIUnlockCost = UnlockCost,
                Desc = Desc,
                JumpButtonName = JumpButtonName,
                TypeSpriteName = TypeSpriteName,
                AtlasType = AtlasType,
                JumpWay = JumpWay,
            };

            ZuoLuoConfigs.Add(config);
        });
    }

    public void InitZuoLuoUpgradeConfig()
    {
        ZuoLuoUpgradeConfig = new Dictionary<string, ZuoLuoUpgradeConfig>();
        // Holds the previous row across callbacks so each new row can be linked from it.
        ZuoLuoUpgradeConfig config = null;
        ZuoLuoUpgradeConfig temp = null;
        ConfigTool.LoadConfig("ZuoLuoUpgradeConfig", (string[] columns) =>
        {
            int index = 0;
            temp = new ZuoLuoUpgradeConfig();
            if (config != null)
            {
                // Links the previous row to this one; the later Next = null clears only the new
                // row's link, so the last row ends the chain.
                config.Next = temp;
            }
            config = temp;
            config.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++]);
            config.MeiLi = FaLaoHuHang.JiaFaLao(int.Parse(columns[index++]));
            config.MeiLiUpXHType = EnumGetter<ItemUnlockType>.GetEnum(columns[index++]);
            int upCost = int.Parse(columns[index++]);
            config.MeiLiUpXH = FaLaoHuHang.JiaFaLao(upCost);
            config.UIMeiLiUpXH = upCost;

            var scoreMuti = float.Parse(columns[index++], JinxServerTimeServiceImpl.cultureInfo);
            config.FSJC = FaLaoHuHang.JiaFaLao(scoreMuti);
            config.UIFSJC = scoreMuti;

            var atk = int.Parse(columns[index++]);
            config.GuiChe = FaLaoHuHang.JiaFaLao(atk);
            config.UIGuiChe = atk;

            //下一级
            config.Next = null;

            // On a repeated MeiLi the first row stays in the map, though the later one still
            // remains in the chain.
            this.ZuoLuoUpgradeConfig.TryAdd(config.MeiLi, config);
        });
    }

    public void InitDaoGuangConfig()
    {
        ZuoLuoDaoGuangConfigs = new Dictionary<string, ZuoLuoDaoGuangConfig>();
        ZuoLuoDaoGuangConfigChooseList = new List<ZuoLuoDaoGuangConfig>();
        ZuoLuoDefaultDaoGuang = new Dictionary<ItemPinJie, ZuoLuoDaoGuangConfig>();
        // Slot 0 is the no dao guang choice, so real entries start at index 1.
        ZuoLuoDaoGuangConfigChooseList.Add(null);//第一个是没有道光
        ConfigTool.LoadConfig("ZuoLuoDaoGuangConfig", (string[] columns) =>
        {
            int index = 0;
            var config = new ZuoLuoDaoGuangConfig();
            config.DaoGuangId = columns[index++];
            config.DaoGuangName = columns[index++];
            config.DaoGuangPrefab = columns[index++];
            config.TuoWeiPrefab = columns[index++];
            // An unparseable column leaves IsSpecial false.
            if (!bool.TryParse(columns[index++], out config.IsSpecial))
            {
                config.IsSpecial = false;
            }

            // A repeated id keeps the first row in the map, yet each copy still goes to the choose
            // list or default map below.
            if (!ZuoLuoDaoGuangConfigs.ContainsKey(config.DaoGuangId))
            {
                ZuoLuoDaoGuangConfigs.Add(config.DaoGuangId, config);
            }
            if (!config.DaoGuangId.StartsWith("DaoGuang_Default"))//是否是默认道光
            {
                ZuoLuoDaoGuangConfigChooseList.Add(config);
            }
            else
            {
                // Example: DaoGuang_Default_X gives X as the PinJie name; Dictionary.Add throws if
                // two default rows name the same PinJie.
                var temp = config.DaoGuangId.Split("_");
                ZuoLuoDefaultDaoGuang.Add(EnumGetter<ItemPinJie>.GetEnum(temp[temp.Length - 1]), config);
            }
        });
    }

    public List<ZuoLuoConfig> GetZuoLuoConfigs()
    {
        // Null means not yet loaded; an empty table yields an empty list and is not reloaded.
        if (ZuoLuoConfigs == null)
        {
            InitZuoLuoConfig();
        }

        return ZuoLuoConfigs;
    }

    public ZuoLuoUpgradeConfig GetMeiLiInfo(string meiLi)
    {
        if (this.ZuoLuoUpgradeConfig == null)
        {
            this.InitZuoLuoUpgradeConfig( );
        }

        // Returns null for a MeiLi not in the table.
        return this.ZuoLuoUpgradeConfig.GetValueOrDefault( meiLi );
    }

    public ZuoLuoDaoGuangConfig GetDaoGuangConfig(string configId)
    {
        // Each of the three dao guang getters checks only its own field, but InitDaoGuangConfig
        // rebuilds all three together.
        if (ZuoLuoDaoGuangConfigs == null)
        {
            InitDaoGuangConfig();
        }

        return ZuoLuoDaoGuangConfigs.GetValueOrDefault(configId);
    }

    public List<ZuoLuoDaoGuangConfig> GetDaoGuangConfigList()
    {
        if (ZuoLuoDaoGuangConfigChooseList == null)
        {
            InitDaoGuangConfig();
        }

        return ZuoLuoDaoGuangConfigChooseList;
    }

    public ZuoLuoDaoGuangConfig GetMoRenDaoGuang(ItemPinJie pinJie)
    {
        if (ZuoLuoDefaultDaoGuang == null)
        {
            InitDaoGuangConfig();
        }

        // Null when no default row names this PinJie.
        return ZuoLuoDefaultDaoGuang.GetValueOrDefault(pinJie);
    }
}
