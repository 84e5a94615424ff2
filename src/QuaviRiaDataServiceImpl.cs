/*
 * Loads the game's configuration tables as text through the download server from
 * JinxServiceFactory, parses them into typed records and caches each result in a field, so most
 * tables are parsed only on first use. Almost every parser follows one pattern: split the text on
 * newlines, skip row 0 as a header, stop at the first blank row, split each row on tabs and
 * spaces, pass the pieces through DeleteStringBlank.DeleteBlank and read columns by position.
 * SharedGameDataService creates the single instance on a persistent GameObject and runs InitData,
 * which fills several caches at once; the rest fill on their first getter call. Getters that
 * return a field without loading it depend on InitData having run first.
 */
using ArabicSupport;
using BrireRel;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 获取游戏内相关数据
/// </summary>
public class QuaviRiaDataServiceImpl : MonoBehaviour, QuaviRiaDataService
{
    /// <summary>
    /// Each market list below stays null until its getter first parses the matching table. Null,
    /// not emptiness, marks a table as not yet loaded, so a table with no data rows is cached as an
    /// empty list and is not read again.
    /// </summary>
    private IList<JinxMarketToolData> marketToolDataList;
    private IList<JinxMarketChestData> marketChestDataList;
    private IList<JinxMarketCoinData> marketCoinDataList;
    private IList<JinxMarketCoinData> marketDiamondDataList;
    private IList<JinxMarketFunctionData> marketFuctionDataList;
    private IList<JinxWeaponLiBaoData> marketWeaponSaleDataList;
    private IDictionary<string, JinxWeaponLiBaoData> DicmarketWeaponSaleDataList;
    private IList<JinxMarketDiamondData> marketDiamondList;
    private IList<JinxMarketSaleCoin> marketCoinSaleList;
    private IList<JinxMarketSaleGemData> marketGemSaleList;
    /// <summary>
    /// Filled by GetMarketDiamondDailyData; one record per data row, in file order.
    /// </summary>
    private IList<jinxmarketDaimondDaily> marketDaimondDailyList;
    /// <summary>
    /// Character levels whose level-up row names a reward box, in the order those rows appear in
    /// the table. GetCurrGiveLvl and GetLevelGiftCount scan it front to back and treat that order
    /// as ascending level order.
    /// </summary>
    private List<int> listLvlGives = new List<int>();
    /// <summary>
    /// Highest level in listLvlGives. Because it starts at -1, a table with no gift rows makes
    /// GetCurrGiveLvl return -1 and GetLevelGiftCount return 0 for any lastLvfGift of -1 or more.
    /// </summary>
    private int maxLevelGive = -1;
    /// <summary>
    /// Per-area groupings of the dark-mode level rewards, keyed by area index. Only areas that have
    /// at least one reward row get an entry; see
    /// GetDicLevelModeTravelRewardDataListTongYongByTravel.
    /// </summary>
    private IDictionary<int, JinxLevelModeTravelRewardDataList> DarkTravelRewardList;
    private IDictionary<int, JinxLevelModeTravelRewardDataList> GoldCityTravelRewardList;
    /// <summary>
    /// Dark-mode level rewards keyed by LevelIndex, parsed once from JinxLevelModeRewardData and
    /// then shared by the single-level lookup and the per-area grouping.
    /// </summary>
    private IDictionary<int, JinxLevelModeRewardData> DicJinxDarkLevelModeRewardDataList;
    private IDictionary<int, JinxLevelModeGongLueData> DicJinxLevelModeGongLueDataList;
    private IDictionary<int, JinxLevelModeRewardData> DicJinxGoldCityLevelModeRewardDataList;
    /// <summary>
    /// Particle names per game object, keyed by the first column of the ParticalManager table.
    /// </summary>
    private IDictionary<string, GameParticalInfo> GameParticalInfoList;
    /// <summary>
    /// Fetched through the static accessor on every access instead of being stored, so this class
    /// holds no reference of its own to the level-mode statistics service.
    /// </summary>
    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get
        {
            return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        }
    }
    /// <summary>
    /// Like the property above, resolved through the factory on each access; used only when
    /// building the home sale list.
    /// </summary>
    private GameStatisticsService m_GameStatistics
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }
    /// <summary>
    /// Filled by InitChestProbability together with the next three chest fields. The public chest
    /// getters dereference these fields directly, so they are non-null only after InitData has run.
    /// </summary>
    private IDictionary<string, IList<string>> chestProbability;
    private IDictionary<int, JinxFreeChestData> FreeChestConfig;
    /// <summary>
    /// Weighted reward lists keyed by group id: a reward appears once for each unit of its weight,
    /// so its share of the list matches its weight.
    /// </summary>
    private IDictionary<string, IList<JinxReward>> chestProbabilityGroups;
    /// <summary>
    /// Same groups as chestProbabilityGroups, but with every reward whose type starts with "e" left
    /// out.
    /// </summary>
    private IDictionary<string, IList<JinxReward>> chestProbabilityGroupsNotIncludeEquipment;
    private IDictionary<string, IList<string>> levelChestConfiguration;
    /// <summary>
    /// Monster tuning values keyed by monster name; a repeated name keeps the last row.
    /// </summary>
    private Dictionary<string, MonsterParameter> monsterNameToParameter;
    /// <summary>
    /// Level-up rows keyed by character level; built once, and its null state guards the rebuild of
    /// listLvlGives, maxLevelGive and maxLevelUpLevel.
    /// </summary>
    private Dictionary<int, JinxLevelUpConfiguredData> dicLevelUpConfiguredData;
    /// <summary>
    /// Localization records keyed by text key, filled from four tables plus any records passed to
    /// AddJinxLocalizationData.
    /// </summary>
    private IDictionary<string, JinxLocalization> Language;
    private IDictionary<int, JinxSignInData> dicJinxSignInData;
    /// <summary>
    /// Dark-mode level data keyed by its Index column; holds the same objects as
    /// JinxDarkLevelModeDataList.
    /// </summary>
    private IDictionary<int, JinxLevelModeData> dicJinxLevelModeData;
    private IDictionary<int, JinxLevelModeData> dicJinxGoldCityLevelModeData;
    /// <summary>
    /// Dark-mode level data in file order; CurLevelList reads indexes from it in this order.
    /// </summary>
    private List<JinxLevelModeData> JinxDarkLevelModeDataList;
    private List<JinxLevelModeData> JinxGoldCityLevelModeDataList;
    private List<HomeSaleItemInfo> JinxHomeSaleItemList;
    /// <summary>
    /// Highest level seen in the level-up table, starting at 0. GetCharacterLevelUpData clamps
    /// requests down to it, and getMaxLevelUp returns it.
    /// </summary>
    private int maxLevelUpLevel;
    /// <summary>
    /// Largest WeaponATK key in FreeChestConfig, starting at 0; GetFreeChestConfig clamps its
    /// argument down to it.
    /// </summary>
    private int maxWeaponATK;
    /// <summary>
    /// 缓存当前说使用的服务器的类以及函数
    /// </summary>
    private IDictionary<string, RegionServerData> dicJinxRegionServerData;
    /// <summary>
    /// 缓存所有正常关卡的速度
    /// </summary>
    private Dictionary<int, float> NorMalModeLevelRoleMoveSpeed;
    /// <summary>
    /// Same shape as the normal-mode speeds: keyed by the row's position in its table, not by a
    /// column value.
    /// </summary>
    private Dictionary<int, float> EasyModeLevelRoleMoveSpeed;
    private Dictionary<int, float> HellModeLevelRoleMoveSpeed;
    /// <summary>
    /// Two-column text pairs read from the asset bundle pool, not from the download server.
    /// </summary>
    private Dictionary<string, string> assetBunleInfoList;
    /// <summary>
    /// Function id and level name pairs in file order, built by GetFunctionLevelDic.
    /// </summary>
    private List<FunctionLevel> functionList;

    private static bool isIniteSSWords;
    private static QuaviRiaDataServiceImpl _sharedInstance;
    private static GameObject gameDataServiceObject;
    /// <summary>
    /// Setting-screen button definitions, built once by GetToolBtnItemData.
    /// </summary>
    private IList<ToolBtnItem> toolBtnItems;

    /// <summary>
    /// Creates the instance on first access and on any access after it has been destroyed, and
    /// returns it already initialized.
    /// </summary>
    public static QuaviRiaDataService SharedGameDataService
    {
        get
        {
            // UnityEngine.Object overloads the bool conversion, so a destroyed instance tests as
            // false here and a new GameObject and component are created and initialized again.
            if (!_sharedInstance)
            {
                gameDataServiceObject = new GameObject("Default GameDataService");
                // Keeps the host object alive across scene loads, so the cached tables survive
                // scene changes.
                UnityEngine.Object.DontDestroyOnLoad(gameDataServiceObject);
                _sharedInstance = gameDataServiceObject.AddComponent<QuaviRiaDataServiceImpl>();
                // InitData runs before the instance is handed out. As a result, getters that read
                // a field without loading it, such as GetWeaponLocate or GetChestProbability, find
                // it filled when reached through this property.
                _sharedInstance.InitData();
            }
            return _sharedInstance;
        }
    }

    /// <summary>
    /// Runs the eager part of loading in a set order. Localization loads first, so InitTipsData's
    /// GetLanguage calls find the dictionary already built. The level data and reward dictionaries
    /// are also built here, so later getters find them ready. Some getters called here have their
    /// results discarded and are called only to fill their caches.
    /// </summary>
    public void InitData()
    {
        this.InitJinxLocalizationData();
        this.InitChestProbability();
        this.InitNomarlModeLevelSpeed();
        this.IniteEasyModeLRoleLevelSpeed();
        this.IniteHellModeLRoleLevelSpeed();
        this.InitWeaponLocate();
        this.InitTipsData();
        this.InitEquipmentLocate();
        this.InitCharacterLevelUpConfiguredData();
        this.InitFreeChestConfigData();
        this.InitGameParticalInfoData();
        this.InitJinxDarkModeLevelModeData();
        // Called only to fill the dark-mode reward cache; the returned dictionary is ignored. The
        // guide table and gold-city rewards below are loaded the same way.
        this.GetDicJinxDarkLevelModeRewardDataByLevelIndex();
        this.GetDicLevelModeGongLueDataByLevelIndex();
        this.InitJinxGoldCityLevelModeData();
        this.GetDicJinxGoldCityLevelModeRewardDataByLevelIndex();
        ElmeTiaNeiHan.IniteElmeTia();
        // Fills the monster table now so later callers get the cached dictionary; the return value
        // is dropped.
        this.GetMonsterParameter();
    }

    private Dictionary<int, WeaponLocate> weaponLocateDic;
    /// <summary>
    /// Returns the cache as it stands, without loading. It is null until InitWeaponLocate runs,
    /// which InitData does for the shared instance.
    /// </summary>
    public Dictionary<int, WeaponLocate> GetWeaponLocate()
    {
        return this.weaponLocateDic;
    }
    /// <summary>
    /// Each data row holds a weapon id, the icon position as x,y,z, the icon angles as x,y,z and
    /// one scale number. A repeated id overwrites the earlier row because the indexer is used
    /// instead of Add. The null check makes repeated calls return at once, which TryGetWeaponLocate
    /// relies on.
    /// </summary>
    private void InitWeaponLocate()
    {
        if (this.weaponLocateDic != null)
        {
            return;
        }
        this.weaponLocateDic = new Dictionary<int, WeaponLocate>();
        WeaponLocate weaponLocate;
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("WeaponLocate", true).Split('\n', StringSplitOptions.None);
        for (int i = 1; i < array.Length; i++)
        {
            // Reading stops at the first blank row, so any rows placed after a blank row in the
            // table are never loaded. The same rule holds in every table loop in this class.
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            weaponLocate = new WeaponLocate();
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            // The row is split on both tabs and spaces, so a cell cannot hold a literal space.
            // Column indexes from here on count positions in the array DeleteBlank returns.
            text = DeleteStringBlank.DeleteBlank(text);
            weaponLocate.IconPocation = this.GetVector3FromStringArray(text[1].Split(',', StringSplitOptions.None));
            weaponLocate.IconAngles = this.GetVector3FromStringArray(text[2].Split(',', StringSplitOptions.None));
            // The scale falls back to 1 when it does not parse with
            // JinxServerTimeServiceImpl.cultureInfo. For example, "0.5" gives (0.5, 0.5, 0.5),
            // while a malformed cell gives (1, 1, 1). Position and angles have no fallback and
            // throw instead.
            float num;
            if (!float.TryParse(text[3], NumberStyles.Any, JinxServerTimeServiceImpl.cultureInfo, out num))
            {
                num = 1f;
            }
            weaponLocate.IconScale = new Vector3(num, num, num);
            // int.Parse on the id column throws on a non-numeric id, which stops the whole table
            // load.
            this.weaponLocateDic[int.Parse(text[0])] = weaponLocate;
        }
    }

    /// <summary>
    /// 此方法必须对应位置数据表
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    private Vector3 GetVector3FromStringArray(string[] array)
    {
        // Parses the first three entries with the en-US culture, so the decimal separator is a
        // period whatever the device locale. For example, "1.5","0","-2" gives (1.5, 0, -2). Fewer
        // than three entries throw IndexOutOfRangeException, and entries beyond the third are
        // ignored.
        return new Vector3(float.Parse(array[0], new CultureInfo("en-US")), float.Parse(array[1], new CultureInfo("en-US")), float.Parse(array[2], new CultureInfo("en-US")));
    }

    private Dictionary<string, EquipmentLocate> equipmentLocateDic;
    /// <summary>
    /// Returns the cache without loading; it is null until InitEquipmentLocate has run, which
    /// InitData does for the shared instance.
    /// </summary>
    public Dictionary<string, EquipmentLocate> GetEquipmentLocate()
    {
        return this.equipmentLocateDic;
    }

    /// <summary>
    /// Uses the same row layout as InitWeaponLocate, but keys by the id string as written. It
    /// parses the scale with float.Parse, so a malformed scale cell throws instead of falling back
    /// to 1.
    /// </summary>
    private void InitEquipmentLocate()
    {
        if (this.equipmentLocateDic != null)
        {
            return;
        }
        this.equipmentLocateDic = new Dictionary<string, EquipmentLocate>();
        EquipmentLocate equipmentLocate;
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("EquipmentLocate", true).Split('\n', StringSplitOptions.None);
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            equipmentLocate = new EquipmentLocate();
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            string[] coordinates = text[1].Split(',', StringSplitOptions.None);
            equipmentLocate.IconPocation = new Vector3(float.Parse(coordinates[0], new CultureInfo("en-US")), float.Parse(coordinates[1], new CultureInfo("en-US")), float.Parse(coordinates[2], new CultureInfo("en-US")));
            coordinates = text[2].Split(',', StringSplitOptions.None);
            equipmentLocate.IconAngles = new Vector3(float.Parse(coordinates[0], new CultureInfo("en-US")), float.Parse(coordinates[1], new CultureInfo("en-US")), float.Parse(coordinates[2], new CultureInfo("en-US")));
            float num = float.Parse(text[3], new CultureInfo("en-US"));
            equipmentLocate.IconScale = new Vector3(num, num, num);
            this.equipmentLocateDic[text[0]] = equipmentLocate;
        }
    }
    /// <summary>
    /// Built on first call to GetFreeCoinBasePrice, not by InitData.
    /// </summary>
    private FreeCoinTypePriceInfo FreecoinBasePriceInfo;
    private List<LanguageData> JinxLanguageData;


    /// <summary>
    /// Unlike the other tables, this one has one value per row. Rows 1 to 8 each hold a single
    /// integer, assigned in that order to the eight base prices. The table therefore needs at least
    /// nine rows, and row order alone decides which price each number becomes.
    /// </summary>
    private void InitFreecoinBasePriceInfo()
    {
        this.FreecoinBasePriceInfo = new FreeCoinTypePriceInfo();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxFreeCoinBasePrice", true).Split(new char[]
        {
            '\n'
        });
        this.FreecoinBasePriceInfo.Basefreecoin = int.Parse(array[1]);
        this.FreecoinBasePriceInfo.Baseequipcoin = int.Parse(array[2]);
        this.FreecoinBasePriceInfo.BaseHaircoin = int.Parse(array[3]);
        this.FreecoinBasePriceInfo.BasewhiteWeaponcoin = int.Parse(array[4]);
        this.FreecoinBasePriceInfo.BasegreenWeaponcoin = int.Parse(array[5]);
        this.FreecoinBasePriceInfo.BaseblueWeaponcoin = int.Parse(array[6]);
        this.FreecoinBasePriceInfo.BasepurpleWeaponcoin = int.Parse(array[7]);
        this.FreecoinBasePriceInfo.BaseglodWeaponcoin = int.Parse(array[8]);
    }

    /// <summary>
    /// Each row gives a language name and a display name. Because spaces separate columns, display
    /// names store spaces as underscores, which are turned back into spaces here; for example, a
    /// cell written as Simplified_Chinese is shown as "Simplified Chinese".
    /// </summary>
    private void InitLanguageData()
    {
        if (this.JinxLanguageData != null)
        {
            return;
        }
        this.JinxLanguageData = new List<LanguageData>();
        LanguageData item;
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LanguageData", true).Split('\n', StringSplitOptions.None);
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            int num = 0;
            text = DeleteStringBlank.DeleteBlank(text);
            item = new LanguageData();
            item.LanguageName = text[num++];
            item.ShowName = text[num].Replace("_", " ");
            this.JinxLanguageData.Add(item);
        }
    }

    /// <summary>
    /// Loads the language table on first call; InitData does not load it.
    /// </summary>
    public List<LanguageData> GetLanguageDataList()
    {
        if (this.JinxLanguageData == null)
        {
            this.InitLanguageData();
        }
        return this.JinxLanguageData;
    }

    /// <summary>
    /// Lazily parses the base price table, so the first call reads the file and later calls return
    /// the same object.
    /// </summary>
    public FreeCoinTypePriceInfo GetFreeCoinBasePrice()
    {
        if (this.FreecoinBasePriceInfo == null)
        {
            this.InitFreecoinBasePriceInfo();
        }
        return this.FreecoinBasePriceInfo;
    }

    /// <summary>
    /// Calls InitWeaponLocate first, which returns at once when the cache exists, so this works
    /// even on an instance whose InitData has not run. When the id is missing, locate is left at
    /// its default and false is returned.
    /// </summary>
    public bool TryGetWeaponLocate(int weaponId, out WeaponLocate locate)
    {
        this.InitWeaponLocate();
        if (!this.weaponLocateDic.TryGetValue(weaponId, out locate))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same pattern as TryGetWeaponLocate, with string ids matched exactly as they appear in the
    /// first column.
    /// </summary>
    public bool TryGetEquipmentLocate(string equipmentId, out EquipmentLocate locate)
    {
        this.InitEquipmentLocate();
        if (!this.equipmentLocateDic.TryGetValue(equipmentId, out locate))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Columns by position: id, name, icon, model, description, cost type and price, all kept as
    /// raw strings with no number parsing.
    /// </summary>
    public IList<JinxMarketToolData> GetAllMarketToolData()
    {
        if (this.marketToolDataList == null)
        {
            this.marketToolDataList = new List<JinxMarketToolData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketToolData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketToolData item = new JinxMarketToolData();
                item.id = text[0];
                item.name = text[1];
                item.icon = text[2];
                item.model = text[3];
                item.desc = text[4];
                item.costType = text[5];
                item.price = text[6];
                this.marketToolDataList.Add(item);
            }
        }
        return this.marketToolDataList;
    }

    public IList<JinxMarketChestData> GetAllMarketChestData()
    {
        if (this.marketChestDataList == null)
        {
            this.marketChestDataList = new List<JinxMarketChestData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketChestData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketChestData item = new JinxMarketChestData();
                item.id = text[0];
                item.name = text[1];
                item.icon = text[2];
                item.model = text[3];
                // The description cell stores line breaks as the two characters \n, and stores
                // spaces as % or _ because a literal space would split the cell. All three are
                // turned back here; other cells of this table are kept as written.
                item.desc = text[4].Replace("\\n", "\n").Replace("%", " ").Replace("_", " ");
                item.costType = text[5];
                item.price = text[6];
                this.marketChestDataList.Add(item);
            }
        }
        return this.marketChestDataList;
    }

    /// <summary>
    /// Thirteen columns per row, all kept as strings, from count through reward type. RewarkType is
    /// what GetNeedMarketCoinData matches against its currency argument.
    /// </summary>
    public IList<JinxMarketCoinData> GetAllMarketCoinData()
    {
        if (this.marketCoinDataList == null)
        {
            this.marketCoinDataList = new List<JinxMarketCoinData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketCoinData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketCoinData item = new JinxMarketCoinData();
                item.count = text[0];
                item.icon = text[1];
                item.model = text[2];
                item.costType = text[3];
                item.price = text[4];
                item.realmoneytype = text[5];
                item.Describe1 = text[6];
                item.Size1 = text[7];
                item.Describe2 = text[8];
                item.Size2 = text[9];
                item.ItemName = text[10];
                item.InfoDetail = text[11];
                item.RewarkType = text[12];
                // index records the row's position in the file, so the first data row gets 1, not
                // 0.
                item.index = i;
                this.marketCoinDataList.Add(item);
            }
        }
        return this.marketCoinDataList;
    }

    /// <summary>
    /// Reads a different table into the same JinxMarketCoinData shape, with the same thirteen
    /// columns and the same 1-based index.
    /// </summary>
    public IList<JinxMarketCoinData> GetAllMarkeSaletDiamondData()
    {
        if (this.marketDiamondDataList == null)
        {
            this.marketDiamondDataList = new List<JinxMarketCoinData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinMarketSaleDiamondData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketCoinData item = new JinxMarketCoinData();
                item.count = text[0];
                item.icon = text[1];
                item.model = text[2];
                item.costType = text[3];
                item.price = text[4];
                item.realmoneytype = text[5];
                item.Describe1 = text[6];
                item.Size1 = text[7];
                item.Describe2 = text[8];
                item.Size2 = text[9];
                item.ItemName = text[10];
                item.InfoDetail = text[11];
                item.RewarkType = text[12];
                item.index = i;
                this.marketDiamondDataList.Add(item);
            }
        }
        return this.marketDiamondDataList;
    }

    /// <summary>
    /// Fourteen columns: compared with the coin layout, each size column is split into a Chinese
    /// and an English column, and there is no reward type column.
    /// </summary>
    public IList<JinxMarketFunctionData> GetAllMarketFuctionData()
    {
        if (this.marketFuctionDataList == null)
        {
            this.marketFuctionDataList = new List<JinxMarketFunctionData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketFuctionDataNeiGou", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketFunctionData item = new JinxMarketFunctionData();
                item.count = text[0];
                item.icon = text[1];
                item.model = text[2];
                item.costType = text[3];
                item.price = text[4];
                item.realmoneytype = text[5];
                item.Describe1 = text[6];

                item.ChineseSize1 = text[7];
                item.EnglishSize1 = text[8];

                item.Describe2 = text[9];

                item.ChineseSize2 = text[10];
                item.EnglishSize2 = text[11];

                item.ItemName = text[12];
                item.InfoDetail = text[13];
                item.index = i;
                this.marketFuctionDataList.Add(item);
            }
        }
        return this.marketFuctionDataList;
    }

    /// <summary>
    /// Loads the function table if needed and returns the first row, in file order, whose
    /// realmoneytype equals the argument exactly (case-sensitive ordinal comparison). It returns
    /// null when no row matches.
    /// </summary>
    public JinxMarketFunctionData GetMarketFuctionDataFromRealMoneyType(string _RealMoneyType)
    {
        IList<JinxMarketFunctionData> list = this.GetAllMarketFuctionData();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].realmoneytype == _RealMoneyType)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Columns: gem id, real money type, price, reward count, bonus count and discount. The
    /// discount is parsed with the en-US culture, so it uses a period as decimal point; a malformed
    /// number in any parsed column throws.
    /// </summary>
    public IList<JinxMarketSaleGemData> GetAllGemsSaleData()
    {
        if (this.marketGemSaleList == null)
        {
            this.marketGemSaleList = new List<JinxMarketSaleGemData>();
            int num = -1;
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketGEMSaleData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketSaleGemData item = new JinxMarketSaleGemData();
                List<JinxReward> list = new List<JinxReward>();
                JinxReward jinxReward = new JinxReward();
                // The column cursor restarts at 0 for every row.
                num = 0;
                item.GemID = text[num++];
                item.realmoneytype = text[num++];
                item.price = text[num++];
                item.RewardCount = int.Parse(text[num++]);
                item.SongRewardCount = int.Parse(text[num++]);
                item.Zhekou = float.Parse(text[num++], new CultureInfo("en-US"));
                this.marketGemSaleList.Add(item);
            }
        }
        return this.marketGemSaleList;
    }

    /// <summary>
    /// Five string columns per row: count, icon, model, cost type and price.
    /// </summary>
    public IList<JinxMarketDiamondData> GetAllMarketDiamondData()
    {
        if (this.marketDiamondList == null)
        {
            this.marketDiamondList = new List<JinxMarketDiamondData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketDiamondData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketDiamondData item = new JinxMarketDiamondData();
                item.count = text[0];
                item.icon = text[1];
                item.model = text[2];
                item.costType = text[3];
                item.price = text[4];
                this.marketDiamondList.Add(item);
            }
        }
        return this.marketDiamondList;
    }

    /// <summary>
    /// Same column layout and parsing rules as GetAllGemsSaleData, applied to the coin sale table.
    /// </summary>
    public IList<JinxMarketSaleCoin> GetAllMarketSaleCoinData()
    {
        if (this.marketCoinSaleList == null)
        {
            this.marketCoinSaleList = new List<JinxMarketSaleCoin>();
            int num = -1;
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketCoinSaleData", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                JinxMarketSaleCoin item = new JinxMarketSaleCoin();
                num = 0;
                item.CoinID = text[num++];
                item.realmoneytype = text[num++];
                item.price = text[num++];
                item.RewardCount = int.Parse(text[num++]);
                item.SongRewardCount = int.Parse(text[num++]);
                item.Zhekou = float.Parse(text[num++], new CultureInfo("en-US"));
                this.marketCoinSaleList.Add(item);
            }
        }
        return this.marketCoinSaleList;
    }
    /// <summary>
    /// Two columns per row, function id and level name, kept in file order. Duplicates are kept,
    /// since entries go into a list, not a dictionary.
    /// </summary>
    public List<FunctionLevel> GetFunctionLevelDic()
    {
        if (this.functionList == null)
        {
            this.functionList = new List<FunctionLevel>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("FunctionLevelConfigure", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                FunctionLevel item = new FunctionLevel();
                item.functionId = text[0];
                item.levelName = text[1];
                this.functionList.Add(item);
            }
        }
        return this.functionList;
    }

    /// <summary>
    /// Returns the first row, in file order, whose count times
    /// FreeCoinWindowViewModel.GetCanFreeCoin() reaches needCount and whose RewarkType equals
    /// _huobiType. For example, with counts 10, 50 and 100, a multiplier of 2 and needCount 90, the
    /// rows give 20, 100 and 200, so the second row is returned.
    /// </summary>
    public JinxMarketCoinData GetNeedMarketCoinData(int needCount, string _huobiType)
    {
        IList<JinxMarketCoinData> allMarketCoinData = this.GetAllMarketCoinData();
        for (int i = 0; i < allMarketCoinData.Count; i++)
        {
            if (int.Parse(allMarketCoinData[i].count) * FreeCoinWindowViewModel.GetCanFreeCoin() >= needCount && _huobiType == allMarketCoinData[i].RewarkType)
            {
                return allMarketCoinData[i];
            }
        }
        // When no row qualifies, the last row is returned whatever its reward type. This fallback
        // needs the table to have at least one data row.
        return allMarketCoinData[allMarketCoinData.Count - 1];
    }

    /// <summary>
    /// Builds three chest tables, each guarded by its own null check: chest probabilities, weighted
    /// reward groups (in two variants) and per-level chest ids. Duplicate keys in any of them make
    /// Dictionary.Add throw during loading.
    /// </summary>
    private void InitChestProbability()
    {
        if (this.chestProbability == null)
        {
            this.chestProbability = new Dictionary<string, IList<string>>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ChestProbability", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                // Columns from index 2 onward become the chest's list; column 1 is read past and
                // not stored.
                IList<string> list = new List<string>();
                for (int j = 2; j < text.Length; j++)
                {
                    list.Add(text[j]);
                }
                this.chestProbability.Add(text[0], list);
            }
        }
        if (this.chestProbabilityGroups == null)
        {
            this.chestProbabilityGroups = new Dictionary<string, IList<JinxReward>>();
            this.chestProbabilityGroupsNotIncludeEquipment = new Dictionary<string, IList<JinxReward>>();
            string[] groupLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ChestProbabilityGroups", true).Split(new char[]
            {
                '\n'
            });
            int weight = 1;
            // This loop starts at row 0, so the groups table has no header row and its first row
            // is parsed as data.
            for (int k = 0; k < groupLines.Length; k++)
            {
                if (groupLines[k].Trim().Length == 0)
                {
                    break;
                }
                string[] groupFields = groupLines[k].Split(new char[]
                {
                    '\t',
                    ' '
                });
                groupFields = DeleteStringBlank.DeleteBlank(groupFields);
                IList<JinxReward> groupRewards = new List<JinxReward>();
                IList<JinxReward> groupRewardsWithoutEquipment = new List<JinxReward>();
                // After the group id in column 1, fields come in triples: reward type, reward
                // count, weight. The field count from column 2 on must be a multiple of three, or
                // the l + 1 or l + 2 index runs past the array.
                for (int l = 2; l < groupFields.Length; l += 3)
                {
                    JinxReward jinxReward = new JinxReward();
                    jinxReward.rewardType = groupFields[l];
                    this.CheckGroupsTextIsRight(groupFields[l]);
                    jinxReward.rewardCount = Convert.ToInt32(groupFields[l + 1]);
                    weight = Convert.ToInt32(groupFields[l + 2]);
                    // The same JinxReward object is added weight times. For example, a group with
                    // t000 count 5 weight 3 and e010 count 1 weight 1 yields a full list of 4
                    // entries, three of which are t000. A weight of 0 leaves the reward out of
                    // both lists.
                    for (int m = 0; m < weight; m++)
                    {
                        groupRewards.Add(jinxReward);
                    }
                    // Rewards whose type starts with "e" are left out of the second list. In the
                    // example above, that list holds only the three t000 entries. Substring(0, 1)
                    // throws on an empty type.
                    if (jinxReward.rewardType.Substring(0, 1) != "e")
                    {
                        for (int n = 0; n < weight; n++)
                        {
                            groupRewardsWithoutEquipment.Add(jinxReward);
                        }
                    }
                }
                // Both dictionaries use column 1 as the group key; column 0 is not stored.
                this.chestProbabilityGroups.Add(groupFields[1], groupRewards);
                this.chestProbabilityGroupsNotIncludeEquipment.Add(groupFields[1], groupRewardsWithoutEquipment);
            }
        }
        if (this.levelChestConfiguration == null)
        {
            this.levelChestConfiguration = new Dictionary<string, IList<string>>();
            string[] levelChestLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LevelChestConfiguration", true).Split(new char[]
            {
                '\n'
            });
            for (int lineIndex = 1; lineIndex < levelChestLines.Length; lineIndex++)
            {
                if (levelChestLines[lineIndex].Trim().Length == 0)
                {
                    break;
                }
                string[] levelChestFields = levelChestLines[lineIndex].Split(new char[]
                {
                    '\t',
                    ' '
                });
                levelChestFields = DeleteStringBlank.DeleteBlank(levelChestFields);
                IList<string> chestIds = new List<string>();
                // Everything after the key column is kept as the chest id list for that key.
                for (int column = 1; column < levelChestFields.Length; column++)
                {
                    chestIds.Add(levelChestFields[column]);
                }
                this.levelChestConfiguration.Add(levelChestFields[0], chestIds);
            }
        }
    }

    /// <summary>
    /// 检查宝箱中的内容是否符合规则
    /// </summary>
    private void CheckGroupsTextIsRight(string rewardType)
    {
        // Branches on the id's first letter. For an id starting with e, the two characters after
        // the e and the last character are parsed as integers; "e013" gives 1 from "01" and 3 from
        // "3". For an id starting with w, the three characters after the w are parsed. Non-digits
        // make int.Parse throw, and an id too short makes Substring throw, so either stops
        // InitChestProbability.
        if (rewardType.Substring(0, 1).Equals("t"))
        {
            if (rewardType == "t000" || rewardType == "t001" || rewardType == "t002" || rewardType == "t003" ||
                rewardType == "t004" || rewardType == "t005" || rewardType == "t006" || rewardType == "t007" ||
                rewardType == "t008")
            {

            }
            else
            {

            }
        }
        else if (rewardType.Substring(0, 1).Equals("q"))
        {
            if (rewardType == "q000" || rewardType == "q001" || rewardType == "q003")
            {

            }
            else
            {

            }
        }
        else if (rewardType.Substring(0, 1).Equals("e"))
        {
            int sex = int.Parse(rewardType.Substring(rewardType.Length - 1, 1));
            if (sex < 0 && sex > 3)
            {

                return;
            }
            int part = int.Parse(rewardType.Substring(1, 2));
            if (part < 0)
            {

                return;
            }


        }
        else if (rewardType.Substring(0, 1).Equals("w"))
        {
            int index = int.Parse(rewardType.Substring(1, 3));
            if (index < 0)
            {

            }

        }
    }

    /// <summary>
    /// 获取不同类型开头的宝箱的概率
    /// </summary>
    /// <returns></returns>
    public IDictionary<string, IList<string>> GetChestProbability()
    {
        // Logs "Null" when the table produced no rows but still returns the empty dictionary. The
        // field is dereferenced directly, so InitChestProbability must already have run.
        if (this.chestProbability.Count == 0)
        {
            Debug.LogError("Null");
        }
        return this.chestProbability;
    }
    /// <summary>
    /// 获取在00ID下直接获取的内容
    /// </summary>
    /// <returns></returns>
    public IDictionary<string, IList<JinxReward>> GetChestProbabilityGroups()
    {
        // Same rule as GetChestProbability: logs on an empty table and needs InitChestProbability
        // to have run.
        if (this.chestProbabilityGroups.Count == 0)
        {
            Debug.LogError("Null");
        }
        return this.chestProbabilityGroups;
    }

    public JinxFreeChestData GetFreeChestConfig(int _WeaponATK)
    {
        // Loads the table on demand, which also sets maxWeaponATK before it is used as the clamp.
        if (this.FreeChestConfig == null)
        {
            this.InitFreeChestConfigData();
        }
        // Values above the largest table key are clamped down to it. For example, with rows for 0,
        // 10 and 20, an argument of 35 becomes 20.
        _WeaponATK = ((_WeaponATK > maxWeaponATK) ? maxWeaponATK : _WeaponATK);
        // The indexer throws KeyNotFoundException when the value is not a key. Callers must
        // therefore pass an attack value listed in the table, or one above the largest.
        return this.FreeChestConfig[_WeaponATK];
    }

    /// <summary>
    /// Builds one dictionary from four tables in a fixed order. When a key appears in more than one
    /// table, or twice in one, the first row read wins and each later copy is logged as an error.
    /// </summary>
    private void InitJinxLocalizationData()
    {
        if (this.Language != null)
        {
            return;
        }
        // The local function writes into this.Language, so the dictionary must be created before
        // the first call, as is done below.
        void AddLocal(string localTxtName)
        {
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(localTxtName, true).Split(new char[]
            {
                '\n'
            });
            int lineCount = array.Length;
            string[] text;

            for (int i = 1; i < lineCount; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                int column = 0;
                string key = text[column++];
                // Duplicate keys are reported and skipped instead of overwritten, so the earliest
                // row keeps its text.
                if (this.Language.ContainsKey(key))
                {
                    Debug.LogError("JinxLocalizationData相同的数据 key = " + key);
                }
                else
                {
                    JinxLocalization jinxLocalization = new JinxLocalization();
                    jinxLocalization.KEY = key;
                    // Cells store spaces as underscores, because spaces split columns, and store
                    // line breaks as the two characters \n; both are turned back into real
                    // characters for every language column.
                    jinxLocalization.English = text[column++].Replace("_", " ").Replace("\\n", "\n");

                    jinxLocalization.ChineseSimplified = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.ChineseTraditional = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.Korean = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.Japanese = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.German = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.French = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.Portuguese = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.Spanish = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.Arabic = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    jinxLocalization.Russian = text[column++].Replace("_", " ").Replace("\\n", "\n");
                    // Thirteen columns in all: key, then English, Simplified Chinese, Traditional
                    // Chinese, Korean, Japanese, German, French, Portuguese, Spanish, Arabic,
                    // Russian and Vietnamese. A row with fewer columns throws.
                    jinxLocalization.Vietnamese = text[column].Replace("_", " ").Replace("\\n", "\n");
                    this.Language[key] = jinxLocalization;
                }
            }
        }
        // Table order sets precedence: JinxLocalizationData first, then the LeiLi, Guide and
        // Notification tables.
        this.Language = new Dictionary<string, JinxLocalization>();
        AddLocal("JinxLocalizationData");
        AddLocal("JinxLocalizationData_LeiLi");
        AddLocal("JinxLocalizationData_Guide");
        AddLocal("JinxLocalizationData_Notification");
    }

    /// <summary>
    /// Adds records supplied at run time with the same first-wins rule as the tables, so these
    /// records cannot replace existing text. Language must already exist; the shared instance
    /// ensures this through InitData.
    /// </summary>
    public void AddJinxLocalizationData(List<JinxLocalization> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            var data = datas[i];
            if (!this.Language.TryAdd(data.KEY, data))
            {
                Debug.LogError("JinxLocalizationData相同的数据 key = " + data.KEY);
            }
        }
    }

    /// <summary>
    /// Looks up the text for the current language and passes it with args to StringTool.Format. An
    /// unknown key is formatted as the key itself.
    /// </summary>
    public string GetFormatLanguage(string key, params object[] args)
    {
        return StringTool.Format(GetLanguage(key), args);
    }

    public string GetLanguage(string key)
    {
        // Uses the language name held in GameLanguageIP.sysLanguage at the moment of the call.
        return GetLanguage(key, GameLanguageIP.sysLanguage);
    }

    public string GetLanguage(string key, string _sysLanguage)
    {
        if (this.Language == null)
        {
            InitJinxLocalizationData();
        }
        // A missing key, or a null record under it, returns the key unchanged, so untranslated
        // text shows up as its key instead of failing.
        if (!this.Language.TryGetValue(key, out var jinxLocalization) || jinxLocalization == null)
        {
            return key;
        }

        string result; switch (_sysLanguage)
        {
            // Chinese, Chines and def_cn all map to Simplified Chinese.
            case "Chinese":
            case "Chines":
            case "def_cn":
                result = jinxLocalization.ChineseSimplified;
                break;
            case "ChineseTraditional":
                result = jinxLocalization.ChineseTraditional;
                break;
            case "Japanese":
                result = jinxLocalization.Japanese;
                break;
            case "Korean":
                result = jinxLocalization.Korean;
                break;
            case "German":
                result = jinxLocalization.German;
                break;
            case "French":
                result = jinxLocalization.French;
                break;
            case "Spanish":
                result = jinxLocalization.Spanish;
                break;
            case "Portuguese":
                result = jinxLocalization.Portuguese;
                break;
            case "Arabic":
                // Arabic text goes through ArabicFixer.Fix from the ArabicSupport library, with
                // both flags false, before it is returned. Every other language returns the stored
                // string as it is.
                result = ArabicFixer.Fix(jinxLocalization.Arabic, false, false);
                break;
            case "English":
                result = jinxLocalization.English;
                break;
            case "Russian":
                result = jinxLocalization.Russian;
                break;
            case "Vietnamese":
                result = jinxLocalization.Vietnamese;
                break;
            // Any language name not listed falls back to English.
            default:
                result = jinxLocalization.English;
                break;
        }
        return result;
    }

    /// <summary>
    /// Unlike most tables here, rows are split on commas. Each row gives a weapon attack value and
    /// a chest id; a repeated attack value overwrites the earlier row.
    /// </summary>
    private void InitFreeChestConfigData()
    {
        if (this.FreeChestConfig != null)
        {
            return;
        }
        this.FreeChestConfig = new Dictionary<int, JinxFreeChestData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("FreeChestConfig", true).Split(new char[]
        {
            '\n'
        });
        int lineCount = array.Length;
        int weaponAtk = -1;
        int column = -1;
        string text = "";
        JinxFreeChestData jinxFreeChestData = null;
        for (int i = 1; i < lineCount; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] fields = DeleteStringBlank.DeleteBlank(array[i].Split(',', StringSplitOptions.None));
            column = 0;
            text = fields[column++];
            weaponAtk = int.Parse(text);
            jinxFreeChestData = new JinxFreeChestData();
            jinxFreeChestData.WeaponATK = weaponAtk;
            text = fields[column++];
            // An empty chest id, or the value -1, leaves ChestID unset on the record.
            if (!string.IsNullOrEmpty(text) && !"-1".Equals(text))
            {
                jinxFreeChestData.ChestID = text;
            }
            // Tracks the largest attack key so GetFreeChestConfig can clamp larger requests to it.
            if (weaponAtk > this.maxWeaponATK)
            {
                this.maxWeaponATK = weaponAtk;
            }
            this.FreeChestConfig[weaponAtk] = jinxFreeChestData;
        }
    }

    /// <summary>
    /// Nine columns per row: two backgrounds, two descriptions, type, count, cost type, price and a
    /// discount. Only the discount is parsed, with the en-US culture; the rest stay strings.
    /// </summary>
    public IList<jinxmarketDaimondDaily> GetMarketDiamondDailyData()
    {
        if (this.marketDaimondDailyList == null)
        {
            this.marketDaimondDailyList = new List<jinxmarketDaimondDaily>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketDiamondDaily", true).Split(new char[]
            {
                '\n'
            });
            int lineCount = array.Length;
            int column = -1;
            string[] fields = null;
            jinxmarketDaimondDaily jinxmarketDaimondDaily = null;
            for (int i = 1; i < lineCount; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                fields = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                fields = DeleteStringBlank.DeleteBlank(fields);
                column = 0;
                jinxmarketDaimondDaily = new jinxmarketDaimondDaily();
                jinxmarketDaimondDaily.BG1 = fields[column++];
                jinxmarketDaimondDaily.BG2 = fields[column++];
                jinxmarketDaimondDaily.Describe1 = fields[column++];
                jinxmarketDaimondDaily.Describe2 = fields[column++];
                jinxmarketDaimondDaily.Type = fields[column++];
                jinxmarketDaimondDaily.Count = fields[column++];
                jinxmarketDaimondDaily.costType = fields[column++];
                jinxmarketDaimondDaily.price = fields[column++];
                jinxmarketDaimondDaily.ZheKou = float.Parse(fields[column++], new CultureInfo("en-US"));
                this.marketDaimondDailyList.Add(jinxmarketDaimondDaily);
            }
        }
        return this.marketDaimondDailyList;
    }

    /// <summary>
    /// Columns: object name, then normal, fever and special particle names. The first column is
    /// also the key, and Add throws on a repeated name.
    /// </summary>
    private void InitGameParticalInfoData()
    {
        if (this.GameParticalInfoList != null)
        {
            return;
        }
        this.GameParticalInfoList = new Dictionary<string, GameParticalInfo>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ParticalManager", true).Split(new char[]
        {
            '\n'
        });
        int lineCount = array.Length;
        int column = -1;
        string[] fields = null;
        GameParticalInfo gameParticalInfo = null;
        for (int i = 1; i < lineCount; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            fields = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            fields = DeleteStringBlank.DeleteBlank(fields);
            column = 0;
            gameParticalInfo = new GameParticalInfo();
            gameParticalInfo.GameObjecName = fields[column++];
            gameParticalInfo.NormalParticaName = fields[column++];
            gameParticalInfo.FeverParticaName = fields[column++];
            gameParticalInfo.SpecialParticaName = fields[column++];
            this.GameParticalInfoList.Add(fields[0], gameParticalInfo);
        }
    }

    /// <summary>
    /// Loads the table if needed and returns null for a name with no row.
    /// </summary>
    public GameParticalInfo GetGameParticalInfoFromGobjName(string name)
    {
        if (this.GameParticalInfoList == null)
        {
            this.InitGameParticalInfoData();
        }
        if (this.GameParticalInfoList.TryGetValue(name, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Same checks as GetChestProbabilityGroups: logs on an empty table and needs
    /// InitChestProbability to have run.
    /// </summary>
    public IDictionary<string, IList<JinxReward>> GetChestProbabilityGroupsNotIncludeEquipment()
    {
        if (this.chestProbabilityGroupsNotIncludeEquipment.Count == 0)
        {
            Debug.LogError("Null");
        }
        return this.chestProbabilityGroupsNotIncludeEquipment;
    }

    /// <summary>
    /// Logs when the level chest table produced nothing, then returns it anyway; it also needs
    /// InitChestProbability to have run.
    /// </summary>
    public IDictionary<string, IList<string>> GetLevelChestConfiguration()
    {
        if (this.levelChestConfiguration.Count == 0)
        {
            Debug.LogError("Null");
        }
        return this.levelChestConfiguration;
    }

    private void IniteMonsterParameter()
    {

    }

    /// <summary>
    /// Columns after the name: advance distance, advance Z velocity, blood offset, monster blood
    /// and flying follow height. All are parsed with the en-US culture, and a repeated name keeps
    /// the last row.
    /// </summary>
    public Dictionary<string, MonsterParameter> GetMonsterParameter()
    {
        if (this.monsterNameToParameter == null)
        {
            this.monsterNameToParameter = new Dictionary<string, MonsterParameter>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("MonsterParameter", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                MonsterParameter monsterParameter = new MonsterParameter();
                monsterParameter.advanceDistance = float.Parse(text[1], new CultureInfo("en-US"));
                monsterParameter.advanceVelcityZ = float.Parse(text[2], new CultureInfo("en-US"));
                monsterParameter.haveBloodOffset = float.Parse(text[3], new CultureInfo("en-US"));
                monsterParameter.monsterBlood = int.Parse(text[4], new CultureInfo("en-US"));
                monsterParameter.flyMonsterStartFollowY = float.Parse(text[5], new CultureInfo("en-US"));
                this.monsterNameToParameter[text[0]] = monsterParameter;
            }
        }
        return this.monsterNameToParameter;
    }

    /// <summary>
    /// Besides the level dictionary, this fills listLvlGives, maxLevelGive and maxLevelUpLevel. It
    /// runs only while the dictionary is null, so those values are computed once and never appended
    /// twice.
    /// </summary>
    private void InitCharacterLevelUpConfiguredData()
    {
        if (this.dicLevelUpConfiguredData != null)
        {
            return;
        }
        this.dicLevelUpConfiguredData = new Dictionary<int, JinxLevelUpConfiguredData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CharacterLevelUpConfiguredDataNeiGou", true).Split(new char[]
        {
            '\n'
        });
        int level = -1;
        JinxLevelUpConfiguredData jinxLevelUpConfiguredData = null;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            jinxLevelUpConfiguredData = new JinxLevelUpConfiguredData();
            int column = 0;
            level = int.Parse(text[column++]);
            jinxLevelUpConfiguredData.level = level;
            jinxLevelUpConfiguredData.upGradeExp = int.Parse(text[column++]);
            // The score multiplier is the only float column; like other decimals here, it is
            // parsed with the en-US culture.
            jinxLevelUpConfiguredData.scoreMultiper = float.Parse(text[column++], new CultureInfo("en-US"));
            jinxLevelUpConfiguredData.upGradeCostDiamondCount = int.Parse(text[column++]);
            jinxLevelUpConfiguredData.upGradeCostCoinCount = int.Parse(text[column++]);
            jinxLevelUpConfiguredData.upgradeUnlockFunctionId = text[column++];
            jinxLevelUpConfiguredData.diamondCount = int.Parse(text[column++]);
            // The reward box column is always consumed. Only a value other than empty or -1 marks
            // the row's level as a gift level, appended in file order, and updates maxLevelGive.
            string rewardBoxId = text[column++];
            if (!string.IsNullOrEmpty(rewardBoxId) && !"-1".Equals(rewardBoxId))
            {
                jinxLevelUpConfiguredData.rwd_box_id = rewardBoxId;
                this.listLvlGives.Add(level);
                if (level > this.maxLevelGive)
                {
                    this.maxLevelGive = level;
                }
            }
            // freeCoin follows the reward box column; a row that is too short throws here.
            jinxLevelUpConfiguredData.freeCoin = int.Parse(text[column++]);
            this.dicLevelUpConfiguredData[level] = jinxLevelUpConfiguredData;
            // For example, rows for levels 1 to 60 leave maxLevelUpLevel at 60.
            if (level > this.maxLevelUpLevel)
            {
                this.maxLevelUpLevel = level;
            }
        }
    }

    /// <summary>
    /// The empty dictionary assigned first is immediately replaced by the parsed one; the parse
    /// runs only while the field is null.
    /// </summary>
    private IDictionary<int, JinxLevelModeRewardData> GetDicJinxDarkLevelModeRewardDataByLevelIndex()
    {
        if (this.DicJinxDarkLevelModeRewardDataList == null)
        {

            this.DicJinxDarkLevelModeRewardDataList = new Dictionary<int, JinxLevelModeRewardData>();
            this.DicJinxDarkLevelModeRewardDataList = GetDicLevelModeRewardDataByLevelIndexTongYong("JinxLevelModeRewardData");
        }
        return this.DicJinxDarkLevelModeRewardDataList;
    }

    /// <summary>
    /// Strategy-link data keyed by level index, loaded once through the shared parser.
    /// </summary>
    private IDictionary<int, JinxLevelModeGongLueData> GetDicLevelModeGongLueDataByLevelIndex()
    {
        if (this.DicJinxLevelModeGongLueDataList == null)
        {
            this.DicJinxLevelModeGongLueDataList = new Dictionary<int, JinxLevelModeGongLueData>();
            this.DicJinxLevelModeGongLueDataList = GetDicLevelModeGongLueDataByLevelIndexTongYong("JinxLevelModeGongLueData");
        }
        return this.DicJinxLevelModeGongLueDataList;
    }


    /// <summary>
    /// Groups dark-mode rewards by area, up to
    /// GameLevelModeStatisticsServiceImpl.DarkModeMaxAreaIndex, and caches the result. It loads the
    /// reward dictionary first if needed.
    /// </summary>
    private IDictionary<int, JinxLevelModeTravelRewardDataList> GetDicDrakTravelRewardDataListByAreaIndex()
    {
        if (this.DarkTravelRewardList == null)
        {
            this.DarkTravelRewardList = new Dictionary<int, JinxLevelModeTravelRewardDataList>();
            int MaxAreaIndex = GameLevelModeStatisticsServiceImpl.DarkModeMaxAreaIndex;
            IDictionary<int, JinxLevelModeRewardData> CheckDicLevelModeRewardData = this.GetDicJinxDarkLevelModeRewardDataByLevelIndex();
            this.DarkTravelRewardList = GetDicLevelModeTravelRewardDataListTongYongByTravel(MaxAreaIndex, CheckDicLevelModeRewardData);
        }
        return this.DarkTravelRewardList;
    }

    /// <summary>
    /// Returns null for an area with no rewards or an area above the maximum area index.
    /// </summary>
    public JinxLevelModeTravelRewardDataList GetDarkModeTravelRewardDataList(int AreaIndex)
    {
        if (this.GetDicDrakTravelRewardDataListByAreaIndex().TryGetValue(AreaIndex, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns null when the level has no strategy row.
    /// </summary>
    public JinxLevelModeGongLueData GetLevelModeGongLueDataByLevelIndex(int index)
    {
        if (this.GetDicLevelModeGongLueDataByLevelIndex().TryGetValue(index, out var result))
        {
            return result;
        }
        return null;
    }

    public JinxLevelModeRewardData GetJinxCurLevelRewardData(int LevelNumb)
    {
        // Called so the cache exists before the lookup; the null check below only guards the
        // lookup itself.
        this.GetDicJinxDarkLevelModeRewardDataByLevelIndex();
        if (this.DicJinxDarkLevelModeRewardDataList != null && this.DicJinxDarkLevelModeRewardDataList.TryGetValue(LevelNumb, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// This has no null guard, so each call parses the table again and replaces both the list and
    /// the dictionary. The dictionary holds the same record objects as the list.
    /// </summary>
    private void InitJinxDarkModeLevelModeData()
    {
        this.dicJinxLevelModeData = new Dictionary<int, JinxLevelModeData>();
        this.JinxDarkLevelModeDataList = new List<JinxLevelModeData>();
        this.JinxDarkLevelModeDataList = this.InitLevelModeDataListTongYong("JinxLevelModeDataList");
        this.dicJinxLevelModeData = this.InitDicLevelModeDataByLevelIndexTongYong(this.JinxDarkLevelModeDataList);
    }

    /// <summary>
    /// Returns a new list of level indexes in table order on each call, so callers can change it
    /// without affecting the cache.
    /// </summary>
    public IList<int> CurLevelList()
    {
        List<int> levelIndexes = new List<int>();
        if (this.JinxDarkLevelModeDataList == null)
        {
            this.InitJinxDarkModeLevelModeData();
        }

        IList<JinxLevelModeData> levelModeDataList = this.JinxDarkLevelModeDataList;
        for (int i = 0; i < levelModeDataList.Count; i++)
        {
            levelIndexes.Add(levelModeDataList[i].Index);
        }
        return levelIndexes;
    }

    /// <summary>
    /// Looks up the level whose Index equals the dark-mode index reported by the statistics
    /// service, and returns null when no level has that index.
    /// </summary>
    public JinxLevelModeData GetCurJinxLevelModeData()
    {
        if (this.dicJinxLevelModeData == null)
        {
            InitJinxDarkModeLevelModeData();
        }
        int darkModeIndex = this.m_GameLevelModeStatisticsService.GetDarkModeIndex();
        if (this.dicJinxLevelModeData.TryGetValue(darkModeIndex, out var result))
        {
            return result;
        }
        return null;
    }
    /// <summary>
    /// Levels above the table maximum are clamped to it; for example, a maximum of 60 and a request
    /// for 75 return level 60's row. A level below the table's range, or missing from it, returns
    /// null.
    /// </summary>
    public JinxLevelUpConfiguredData GetCharacterLevelUpData(int level)
    {
        if (this.dicLevelUpConfiguredData == null)
        {
            this.InitCharacterLevelUpConfiguredData();
        }
        level = ((level > maxLevelUpLevel) ? maxLevelUpLevel : level);
        if (this.dicLevelUpConfiguredData.TryGetValue(level, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns 0 until the level-up table has been loaded.
    /// </summary>
    public int getMaxLevelUp()
    {
        return maxLevelUpLevel;
    }
    /// <summary>
    /// Returns the next gift level after lastLvfGift and sets isCanGet when curLvl has reached it.
    /// For example, with gift levels 5, 10 and 20, lastLvfGift 5 and curLvl 12, it returns 10 with
    /// isCanGet true. When lastLvfGift is 0 or less it returns the first gift level, and once
    /// lastLvfGift reaches the last gift level it returns -1.
    /// </summary>
    public int GetCurrGiveLvl(int curLvl, int lastLvfGift, ref bool isCanGet)
    {
        isCanGet = false;
        if (lastLvfGift >= maxLevelGive)
        {
            return -1;
        }
        if (lastLvfGift <= 0)
        {
            isCanGet = curLvl >= listLvlGives[0];
            return listLvlGives[0];
        }
        for (int i = 0; i < listLvlGives.Count; i++)
        {
            if (listLvlGives[i] > lastLvfGift)
            {
                isCanGet = curLvl >= listLvlGives[i];
                return listLvlGives[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Counts gift levels above lastLvfGift and at most curLvl. For example, with gift levels 5, 10
    /// and 20, lastLvfGift 5 and curLvl 25 gives 2 (levels 10 and 20). It returns 0 once
    /// lastLvfGift reaches the last gift level.
    /// </summary>
    public int GetLevelGiftCount(int curLvl, int lastLvfGift)
    {
        int res = 0;
        if (lastLvfGift >= maxLevelGive)
        {
            return res;
        }
        for (int i = 0; i < listLvlGives.Count; i++)
        {
            if (listLvlGives[i] > lastLvfGift && listLvlGives[i] <= curLvl)
            {
                res++;
            }
        }
        return res;
    }

    /// <summary>
    /// Returns the level of the first row found whose unlock function id equals the argument, and 0
    /// when none does. Rows are visited in the dictionary's enumeration order.
    /// </summary>
    public int GetUnlockSystemFunctionLevel(string systemFunctionId)
    {
        if (this.dicLevelUpConfiguredData == null)
        {
            this.InitCharacterLevelUpConfiguredData();
        }
        using (Dictionary<int, JinxLevelUpConfiguredData>.ValueCollection.Enumerator enumerator = this.dicLevelUpConfiguredData.Values.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.upgradeUnlockFunctionId == systemFunctionId)
                {
                    return enumerator.Current.level;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Only the second column is read; the key is the row's position in the file, so the first data
    /// row becomes level 1 whatever its first column says. For example, a second data row with
    /// speed 7.5 is stored under key 2.
    /// </summary>
    private void InitNomarlModeLevelSpeed()
    {
        if (this.NorMalModeLevelRoleMoveSpeed != null)
        {
            return;
        }
        this.NorMalModeLevelRoleMoveSpeed = new Dictionary<int, float>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LevelSpeed_NormalMode", true).Split(new char[]
        {
            '\n'
        });
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            this.NorMalModeLevelRoleMoveSpeed[i] = float.Parse(text[1], new CultureInfo("en-US"));
        }
    }

    /// <summary>
    /// Returns the cache without loading; it is filled by InitData for the shared instance.
    /// </summary>
    public Dictionary<int, float> GetNormalModeLevelSpeed()
    {
        return this.NorMalModeLevelRoleMoveSpeed;
    }

    /// <summary>
    /// Same layout and row-position keys as the normal-mode speed table, read from the easy-mode
    /// table.
    /// </summary>
    private void IniteEasyModeLRoleLevelSpeed()
    {
        if (this.EasyModeLevelRoleMoveSpeed != null)
        {
            return;
        }
        this.EasyModeLevelRoleMoveSpeed = new Dictionary<int, float>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LevelSpeed_EasyMode", true).Split(new char[]
        {
            '\n'
        });
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            this.EasyModeLevelRoleMoveSpeed[i] = float.Parse(text[1], new CultureInfo("en-US"));
        }
    }

    /// <summary>
    /// Returns the easy-mode cache as is; InitData fills it.
    /// </summary>
    public Dictionary<int, float> GetEasyModeLevelSpeed()
    {
        return this.EasyModeLevelRoleMoveSpeed;
    }

    /// <summary>
    /// Same layout and row-position keys as the normal-mode speed table, read from the hell-mode
    /// table.
    /// </summary>
    private void IniteHellModeLRoleLevelSpeed()
    {
        if (this.HellModeLevelRoleMoveSpeed != null)
        {
            return;
        }
        this.HellModeLevelRoleMoveSpeed = new Dictionary<int, float>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LevelSpeed_HellMode", true).Split(new char[]
        {
            '\n'
        });
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            this.HellModeLevelRoleMoveSpeed[i] = float.Parse(text[1], new CultureInfo("en-US"));
        }
    }

    /// <summary>
    /// Returns the hell-mode cache as is; InitData fills it.
    /// </summary>
    public Dictionary<int, float> GetHellModeLevelSpeed()
    {
        return this.HellModeLevelRoleMoveSpeed;
    }

    private List<HomePopupWindowType> HomePopupOrder_Game;

    /// <summary>
    /// List order follows the table's row order. Each row's first column is turned into a
    /// HomePopupWindowType by EnumGetter, with 0 passed as its second argument.
    /// </summary>
    public List<HomePopupWindowType> GetHomePopupOrder_Game()
    {
        if (this.HomePopupOrder_Game == null)
        {
            this.HomePopupOrder_Game = new List<HomePopupWindowType>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HomePopupOrder_Game", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                this.HomePopupOrder_Game.Add(EnumGetter<HomePopupWindowType>.GetEnum(text[0], 0));
            }
        }
        return this.HomePopupOrder_Game;
    }
    private List<HomePopupWindowType> HomePopupOrder_Home;

    /// <summary>
    /// Same parsing as GetHomePopupOrder_Game, applied to the home table.
    /// </summary>
    public List<HomePopupWindowType> GetHomePopupOrder_Home()
    {
        if (this.HomePopupOrder_Home == null)
        {
            this.HomePopupOrder_Home = new List<HomePopupWindowType>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HomePopupOrder_Home", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                this.HomePopupOrder_Home.Add(EnumGetter<HomePopupWindowType>.GetEnum(text[0], 0));
            }
        }
        return this.HomePopupOrder_Home;
    }

    private List<HomePopupWindowType> HomePopupOrder_Load;

    /// <summary>
    /// Same parsing as GetHomePopupOrder_Game, applied to the load table.
    /// </summary>
    public List<HomePopupWindowType> GetHomePopupOrder_Load()
    {
        if (this.HomePopupOrder_Load == null)
        {
            this.HomePopupOrder_Load = new List<HomePopupWindowType>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HomePopupOrder_Load", true).Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                this.HomePopupOrder_Load.Add(EnumGetter<HomePopupWindowType>.GetEnum(text[0], 0));
            }
        }
        return this.HomePopupOrder_Load;
    }
    /// <summary>
    /// Reads its text from AssetBundelPool, not the download server. An empty string caches an
    /// empty dictionary, so later calls do not retry. A repeated first column makes Add throw.
    /// </summary>
    public Dictionary<string, string> GetAssetBundleInfoList()
    {
        if (this.assetBunleInfoList == null)
        {
            this.assetBunleInfoList = new Dictionary<string, string>();
            string text = AssetBundelPool.GetTxtFileWithName("dynamicUpdataData");
            if (text != "")
            {
                string[] array = text.Split(new char[]
                {
                    '\n'
                });
                for (int i = 1; i < array.Length; i++)
                {
                    if (array[i].Trim().Length == 0)
                    {
                        break;
                    }
                    string[] fields = array[i].Split(new char[]
                    {
                        '\t',
                        ' '
                    });
                    fields = DeleteStringBlank.DeleteBlank(fields);
                    this.assetBunleInfoList.Add(fields[0], fields[1]);
                }
            }
        }
        return this.assetBunleInfoList;
    }

    List<string> tipsData;
    /// <summary>
    /// Each row is a localization key, and the list holds its text in the language current at load
    /// time. The list is not rebuilt when the language changes later.
    /// </summary>
    public void InitTipsData()
    {
        if (this.tipsData != null)
        {
            return;
        }
        tipsData = new List<string>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("TipsData", true).Split(new char[]
        {
            '\n'
        });
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            // Carriage returns are stripped so keys from files with Windows line endings still
            // match localization keys. Keys without text come back as the key itself.
            string item = GetLanguage(array[i].Replace("\r", ""));
            tipsData.Add(item);
        }
    }

    public List<string> GetTipsData()
    {
        if (tipsData == null)
            InitTipsData();
        return tipsData;
    }
    //下载界面提示语
    List<string> downLoadingTipsData;
    /// <summary>
    /// Loads once; RealInitDownLoadingTipsData rebuilds the list unconditionally.
    /// </summary>
    private void InitDownLoadingTipsData()
    {
        if (this.downLoadingTipsData != null)
        {
            return;
        }
        this.RealInitDownLoadingTipsData();
    }

    /// <summary>
    /// Public and unguarded, so calling it directly rebuilds the download tips in the language
    /// current at that moment.
    /// </summary>
    public void RealInitDownLoadingTipsData()
    {
        downLoadingTipsData = new List<string>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("DownLoadingTipsData", true).Split(new char[]
        {
            '\n'
        });
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string item = GetLanguage(array[i].Replace("\r", ""));
            downLoadingTipsData.Add(item);
        }
    }

    public List<string> GetDownLoadTipsData()
    {
        if (downLoadingTipsData == null)
            InitDownLoadingTipsData();
        return downLoadingTipsData;
    }
    private void InitStrengthData()
    {

    }

    private DarkJoinTimesData JinxDarkJoinTimesData;

    /// <summary>
    /// Reads only data row 1, so the table must hold a single row of seven values: maximum, used,
    /// recover, time per added entry, paid count, paid type and ad count.
    /// </summary>
    private void InitDarkJoinTimesData()
    {
        if (this.JinxDarkJoinTimesData == null)
        {
            this.JinxDarkJoinTimesData = new DarkJoinTimesData();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("DarkJoinTimesData", true).Split(new char[]
            {
                '\n'
            });
            int num = 0;
            string[] text = array[1].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            this.JinxDarkJoinTimesData.maxJoinTimes = int.Parse(text[num++]);
            this.JinxDarkJoinTimesData.JoinUseTimes = int.Parse(text[num++]);
            this.JinxDarkJoinTimesData.RecoverTimes = int.Parse(text[num++]);
            this.JinxDarkJoinTimesData.AddOneTimeNeedTime = int.Parse(text[num++]);
            this.JinxDarkJoinTimesData.RMBBuyTimes = int.Parse(text[num++]);
            this.JinxDarkJoinTimesData.RMBType = text[num++];
            this.JinxDarkJoinTimesData.ADGetTimes = int.Parse(text[num++]);
        }
    }

    public DarkJoinTimesData GetDarkJoinTimeData()
    {
        if (this.JinxDarkJoinTimesData == null)
        {
            this.InitDarkJoinTimesData();
        }
        return this.JinxDarkJoinTimesData;
    }

    /// <summary>
    /// Nine columns: day number, then reward type and count pairs for the normal, ad, new-way and
    /// new-way ad rewards. Day is the key, and a repeated day makes Add throw.
    /// </summary>
    private void InitJinxSignInData()
    {
        if (this.dicJinxSignInData != null)
        {
            return;
        }
        this.dicJinxSignInData = new Dictionary<int, JinxSignInData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxSignInListNew", true).Split(new char[]
        {
            '\n'
        });
        JinxSignInData jinxSignInData = null;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            jinxSignInData = new JinxSignInData();
            int num = 0;
            jinxSignInData.Days = int.Parse(text[num++]);
            jinxSignInData.SIRType = text[num++];
            jinxSignInData.SIRCount = int.Parse(text[num++]);
            jinxSignInData.WatchADRewardType = text[num++];
            jinxSignInData.WatchADRewardCount = int.Parse(text[num++]);

            jinxSignInData.NewWaySIRType = text[num++];
            jinxSignInData.NewWaySIRCount = int.Parse(text[num++]);
            jinxSignInData.NewWayWatchADRewardType = text[num++];
            jinxSignInData.NewWayWatchADRewardCount = int.Parse(text[num++]);
            this.dicJinxSignInData.Add(jinxSignInData.Days, jinxSignInData);
        }
    }

    public IDictionary<int, JinxSignInData> GetJinxSignInDataList()
    {
        if (this.dicJinxSignInData == null)
        {
            this.InitJinxSignInData();
        }
        return this.dicJinxSignInData;
    }

    //取得服务器相应国家的数据
    public IDictionary<string, RegionServerData> GetDicRegionServerDataFromCountryCode()
    {
        // Columns: country name, country code and server name. The code is the key, and a repeated
        // code makes Add throw.
        if (this.dicJinxRegionServerData == null)
        {
            this.dicJinxRegionServerData = new Dictionary<string, RegionServerData>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("RegionServerDataConfig", true).Split(new char[]
            {
                '\n'
            });
            int num = -1;
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                num = 0;
                RegionServerData regionServerData = new RegionServerData();
                regionServerData.CountryName = text[num++];
                regionServerData.CountryCode = text[num++];
                regionServerData.ServerName = text[num++];
                this.dicJinxRegionServerData.Add(regionServerData.CountryCode, regionServerData);
            }
        }
        return this.dicJinxRegionServerData;
    }
    /// <summary>
    /// Builds the home-screen sale list once. It takes unowned outfit bundles, then unowned weapon
    /// bundles, then one fixed entry, and sorts them with HomeSaleItemInfoIndexComparerByPrice.
    /// Later ownership changes do not rebuild it; entries are removed through
    /// DeleteTheHomeSaleItemInfo.
    /// </summary>
    public List<HomeSaleItemInfo> GetJinxHomeSaleItemList()
    {
        if (this.JinxHomeSaleItemList == null)
        {
            IList<JinxMarketLiBaoData> list = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().GetInHomeSaleLiBaoDataList();
            IList<JinxWeaponLiBaoData> list2 = JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService().GetAllMarketWeaponSaleData();
            this.JinxHomeSaleItemList = new List<HomeSaleItemInfo>();
            HomeSaleItemInfo homeSaleItemInfo;
            ZuoLuoData zuoLuoData = null;
            for (int i = 0; i < list.Count; i++)
            {
                // Outfit bundles already owned according to the role service are skipped.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(list[i].SaleID))
                {
                    homeSaleItemInfo = new HomeSaleItemInfo();
                    homeSaleItemInfo.ItemID = list[i].SaleID;
                    homeSaleItemInfo.ItemName = list[i].PerfeabName;
                    // When testSuitSalePrice equals "price_low", the normal money type's price is
                    // shown; otherwise the sale money type's price is.
                    if (JinxServiceFactory.SharedJinxServiceFactory().testSuitSalePrice == "price_low")
                    {
                        homeSaleItemInfo.ItemPrice = JinxBillingService.SharedJinxBillingService.GetPriceForTestUnity(list[i].NormalMoneyType);
                    }
                    else
                        homeSaleItemInfo.ItemPrice = JinxBillingService.SharedJinxBillingService.GetPriceForTestUnity(list[i].SaleMoneytype);
                    homeSaleItemInfo.ItemisShowInHome = this.m_GameStatistics.GetBannerIsShownInHome(list[i].SaleID);
                    homeSaleItemInfo.SaleType = SaleItemType.ClothSaleItem;
                    this.JinxHomeSaleItemList.Add(homeSaleItemInfo);
                }
            }
            for (int j = 0; j < list2.Count; j++)
            {
                zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(list2[j].WeaponID);
                // A weapon bundle is listed only when FaLaoHuHang.JieFaLaoZi applied to IsOwn
                // differs from the weapon's UniqueId followed by the suffix written here.
                if (!FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsOwn).Equals(zuoLuoData.UniqueId + "_8888"))
                {
                    homeSaleItemInfo = new HomeSaleItemInfo();
                    homeSaleItemInfo.ItemID = list2[j].SaleID;
                    homeSaleItemInfo.ItemName = list2[j].PerfeabName;
                    // The same test-price switch as for outfits, keyed on testWeaponSalePrice
                    // equal to "fire_30".
                    if (JinxServiceFactory.SharedJinxServiceFactory().testWeaponSalePrice == "fire_30")
                    {
                        homeSaleItemInfo.ItemPrice = JinxBillingService.SharedJinxBillingService.GetPriceForTestUnity(list2[j].NormalMoneyType);
                    }
                    else
                        homeSaleItemInfo.ItemPrice = JinxBillingService.SharedJinxBillingService.GetPriceForTestUnity(list2[j].SaleMoneytype);
                    homeSaleItemInfo.ItemisShowInHome = this.m_GameStatistics.GetBannerIsShownInHome(list2[j].SaleID);
                    homeSaleItemInfo.SaleType = SaleItemType.WeaponSaleItem;
                    this.JinxHomeSaleItemList.Add(homeSaleItemInfo);
                }
            }
            // A fixed entry with id "WuShiDao" is added under the same ownership test, using the
            // record GetZuoLuoData(3) and priced by WuShiDaoPurID.
            zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(3);
            if (!FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsOwn).Equals(zuoLuoData.UniqueId + "_8888"))
            {
                homeSaleItemInfo = new HomeSaleItemInfo();
                homeSaleItemInfo.ItemID = "WuShiDao";
                homeSaleItemInfo.ItemName = "MarketWushidao_home_pay";
                homeSaleItemInfo.ItemPrice = JinxBillingService.SharedJinxBillingService.GetPriceForTestUnity(JinxBillingService.SharedJinxBillingService.WuShiDaoPurID);
                homeSaleItemInfo.ItemisShowInHome = this.m_GameStatistics.GetBannerIsShownInHome("WuShiDao");
                homeSaleItemInfo.SaleType = SaleItemType.WuShiDao;
                this.JinxHomeSaleItemList.Add(homeSaleItemInfo);
            }
            this.JinxHomeSaleItemList.Sort(new HomeSaleItemInfoIndexComparerByPrice());
        }
        return this.JinxHomeSaleItemList;
    }

    /// <summary>
    /// Removes the first entry whose ItemID matches. It dereferences the cached list, so
    /// GetJinxHomeSaleItemList must have built it first.
    /// </summary>
    public void DeleteTheHomeSaleItemInfo(string _SaleID)
    {
        for (int i = 0; i < this.JinxHomeSaleItemList.Count; i++)
        {
            if (this.JinxHomeSaleItemList[i].ItemID == _SaleID)
            {
                this.JinxHomeSaleItemList.Remove(this.JinxHomeSaleItemList[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Builds the list if needed and sets the show flag on the first matching entry. The cached
    /// object changes, so later callers of GetJinxHomeSaleItemList see the flag.
    /// </summary>
    public void SetHomeShowItemIsPush(string SaleID)
    {
        List<HomeSaleItemInfo> list = this.GetJinxHomeSaleItemList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ItemID.Equals(SaleID))
            {
                list[i].ItemisShowInHome = true;
                break;
            }
        }
    }

    private JinxMarketVipSaleData MarketVipSaleData;

    /// <summary>
    /// Each row replaces MarketVipSaleData, so only the last data row is kept. A table with no data
    /// rows returns the blank instance created before the loop.
    /// </summary>
    public JinxMarketVipSaleData GetJinxMarketVipSaleData()
    {
        if (this.MarketVipSaleData == null)
        {
            this.MarketVipSaleData = new JinxMarketVipSaleData();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("MarketVipSaleData", true).Split(new char[]
            {
                '\n'
            });
            int num = -1;
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                num = 0;
                JinxMarketVipSaleData jinxMarketVipSaleData = new JinxMarketVipSaleData();
                jinxMarketVipSaleData.SaleID = text[num++];
                jinxMarketVipSaleData.HomeICONName = text[num++];
                jinxMarketVipSaleData.PerfeabName = text[num++];
                jinxMarketVipSaleData.AddEventTicketLimit = int.Parse(text[num++]);
                jinxMarketVipSaleData.AddWatchAdHuanHua = int.Parse(text[num++]);
                jinxMarketVipSaleData.AddFreeChestTimes = int.Parse(text[num++]);
                List<JinxReward> list = new List<JinxReward>();
                JinxReward jinxReward;
                // The reward cell is a semicolon-separated list of type,count pairs; for example,
                // t000,5;q001,2 gives two rewards. An entry without a comma-separated count
                // throws.
                string[] rewardEntries = text[num++].Split(';', StringSplitOptions.None);
                for (int j = 0; j < rewardEntries.Length; j++)
                {
                    jinxReward = new JinxReward();
                    string[] rewardParts = rewardEntries[j].Split(',', StringSplitOptions.None);
                    jinxReward.rewardType = rewardParts[0];
                    jinxReward.rewardCount = int.Parse(rewardParts[1]);
                    list.Add(jinxReward);
                }
                jinxMarketVipSaleData.SaleRewardlist = list;
                jinxMarketVipSaleData.costType = text[num++];
                jinxMarketVipSaleData.price = text[num++];
                jinxMarketVipSaleData.realmoneytype = text[num++];
                this.MarketVipSaleData = jinxMarketVipSaleData;
            }
        }
        return this.MarketVipSaleData;
    }

    /// <summary>
    /// Columns: object name, button name, click handler name, colour, then eleven font sizes. Rows
    /// are kept in file order.
    /// </summary>
    public IList<ToolBtnItem> GetToolBtnItemData()
    {
        if (this.toolBtnItems == null)
        {
            this.toolBtnItems = new List<ToolBtnItem>();
            string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("SettingToolButtonData_qixun", true).Split(new char[]
            {
                '\n'
            });
            int num = -1;
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] text = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                text = DeleteStringBlank.DeleteBlank(text);
                num = 0;
                ToolBtnItem toolBtnItem = new ToolBtnItem();
                toolBtnItem.GameObjName = text[num++];
                toolBtnItem.ButtonName = text[num++];
                toolBtnItem.OnClickName = text[num++];
                // The colour cell holds four comma-separated integers, r,g,b,a. Each is cast to a
                // byte, so values must lie in 0 to 255 to keep their meaning.
                string[] rgba = text[num++].Split(',', StringSplitOptions.None);
                int r = int.Parse(rgba[0]);
                int g = int.Parse(rgba[1]);
                int b = int.Parse(rgba[2]);
                int a = int.Parse(rgba[3]);
                toolBtnItem.ButtonBgColor = new Color32((byte)r, (byte)g, (byte)b, (byte)a);
                // Font sizes follow in this column order: English, Simplified Chinese, Traditional
                // Chinese, Korean, Japanese, German, French, Portuguese, Spanish, Arabic, Russian.
                toolBtnItem.FontSize_En = int.Parse(text[num++]);
                toolBtnItem.FontSize_Cn = int.Parse(text[num++]);
                toolBtnItem.FontSize_CnT = int.Parse(text[num++]);
                toolBtnItem.FontSize_KO = int.Parse(text[num++]);
                toolBtnItem.FontSize_JP = int.Parse(text[num++]);
                toolBtnItem.FontSize_GE = int.Parse(text[num++]);
                toolBtnItem.FontSize_FR = int.Parse(text[num++]);
                toolBtnItem.FontSize_PO = int.Parse(text[num++]);
                toolBtnItem.FontSize_SP = int.Parse(text[num++]);
                toolBtnItem.FontSize_AR = int.Parse(text[num++]);
                toolBtnItem.FontSize_RU = int.Parse(text[num++]);
                this.toolBtnItems.Add(toolBtnItem);

            }
        }
        return this.toolBtnItems;
    }

    /// <summary>
    /// Gold-city counterpart of the dark-mode reward cache, sharing the same parser and row layout.
    /// </summary>
    private IDictionary<int, JinxLevelModeRewardData> GetDicJinxGoldCityLevelModeRewardDataByLevelIndex()
    {
        if (this.DicJinxGoldCityLevelModeRewardDataList == null)
        {
            this.DicJinxGoldCityLevelModeRewardDataList = new Dictionary<int, JinxLevelModeRewardData>();
            this.DicJinxGoldCityLevelModeRewardDataList = GetDicLevelModeRewardDataByLevelIndexTongYong("JinxGoldCityRewardData");
        }
        return this.DicJinxGoldCityLevelModeRewardDataList;
    }

    /// <summary>
    /// Groups gold-city rewards by area, up to
    /// GameLevelModeStatisticsServiceImpl.GoldCityModeMaxAreaIndex, caching the result after the
    /// first call.
    /// </summary>
    private IDictionary<int, JinxLevelModeTravelRewardDataList> GetDicGoldCityTravelRewardDataListByTravel()
    {
        if (this.GoldCityTravelRewardList == null)
        {
            this.GoldCityTravelRewardList = new Dictionary<int, JinxLevelModeTravelRewardDataList>();
            int MaxAreaIndex = GameLevelModeStatisticsServiceImpl.GoldCityModeMaxAreaIndex;
            IDictionary<int, JinxLevelModeRewardData> CheckDicLevelModeRewardData = this.GetDicJinxGoldCityLevelModeRewardDataByLevelIndex();
            this.GoldCityTravelRewardList = this.GetDicLevelModeTravelRewardDataListTongYongByTravel(MaxAreaIndex, CheckDicLevelModeRewardData);
        }
        return this.GoldCityTravelRewardList;
    }

    /// <summary>
    /// Returns null for an area with no rewards or above the gold-city maximum area index.
    /// </summary>
    public JinxLevelModeTravelRewardDataList GetGoldCityTravelRewardDataByTravel(int AreaIndex)
    {
        if (this.GetDicGoldCityTravelRewardDataListByTravel().TryGetValue(AreaIndex, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Ensures the gold-city reward cache exists, then returns the row for that level index, or
    /// null.
    /// </summary>
    public JinxLevelModeRewardData GetJinxGoldCityCurLevelRewardData(int LevelNumb)
    {
        this.GetDicJinxGoldCityLevelModeRewardDataByLevelIndex();
        if (this.DicJinxGoldCityLevelModeRewardDataList != null && this.DicJinxGoldCityLevelModeRewardDataList.TryGetValue(LevelNumb, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Like the dark-mode version, this has no null guard and re-reads the table on each call.
    /// </summary>
    private void InitJinxGoldCityLevelModeData()
    {
        this.dicJinxGoldCityLevelModeData = new Dictionary<int, JinxLevelModeData>();
        this.JinxGoldCityLevelModeDataList = new List<JinxLevelModeData>();
        this.JinxGoldCityLevelModeDataList = this.InitLevelModeDataListTongYong("JinxGoldCityLevelModeDataList");
        this.dicJinxGoldCityLevelModeData = this.InitDicLevelModeDataByLevelIndexTongYong(this.JinxGoldCityLevelModeDataList);
    }

    /// <summary>
    /// Returns a new list of gold-city level indexes in table order on each call.
    /// </summary>
    public IList<int> CurGoldCityLevelList()
    {
        List<int> levelIndexes = new List<int>();
        if (this.JinxGoldCityLevelModeDataList == null)
        {
            this.InitJinxGoldCityLevelModeData();
        }
        IList<JinxLevelModeData> levelModeDataList = this.JinxGoldCityLevelModeDataList;
        for (int i = 0; i < levelModeDataList.Count; i++)
        {
            levelIndexes.Add(levelModeDataList[i].Index);
        }
        return levelIndexes;
    }

    /// <summary>
    /// Looks up the level matching the gold-city index from the statistics service, and returns
    /// null when none matches.
    /// </summary>
    public JinxLevelModeData GetCurGoldCityJinxLevelModeData()
    {
        if (this.dicJinxGoldCityLevelModeData == null)
        {
            this.InitJinxGoldCityLevelModeData();
        }
        int goldCityModeIndex = this.m_GameLevelModeStatisticsService.GetGoldCityModeIndex();
        if (this.dicJinxGoldCityLevelModeData.TryGetValue(goldCityModeIndex, out var result))
        {
            return result;
        }
        return null;
    }

    //取得黑暗模式和金币模式的关卡的奖励
    private IDictionary<int, JinxLevelModeRewardData> GetDicLevelModeRewardDataByLevelIndexTongYong(string PeizhiName)
    {
        // Columns: reward id, unlock travel, level index, big-reward flag, reward type, reward
        // count, then optional position, rotation and scale cells written as x;y;z, and finally
        // the area number. A repeated level index makes Add throw.
        IDictionary<int, JinxLevelModeRewardData> dictionary = new Dictionary<int, JinxLevelModeRewardData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(PeizhiName, true).Split(new char[]
        {
            '\n'
        });
        int lineCount = array.Length;
        int column;
        string[] fields;
        JinxLevelModeRewardData jinxLevelModeRewardData;
        JinxReward jinxReward;
        for (int i = 1; i < lineCount; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            fields = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            fields = DeleteStringBlank.DeleteBlank(fields);
            column = 0;
            jinxLevelModeRewardData = new JinxLevelModeRewardData();
            jinxReward = new JinxReward();
            jinxLevelModeRewardData.LevelModeRewardID = int.Parse(fields[column++]);
            jinxLevelModeRewardData.UnlockTravel = int.Parse(fields[column++]);
            jinxLevelModeRewardData.LevelIndex = int.Parse(fields[column++]);
            // bool.Parse accepts True or False in any letter case and throws on anything else.
            jinxLevelModeRewardData.iSBigReward = bool.Parse(fields[column++]);
            jinxReward.rewardType = fields[column++];
            jinxReward.rewardCount = int.Parse(fields[column++]);
            // Each vector cell is read only when non-empty; a cell with fewer than three parts
            // yields Vector3.zero through GetVcetor3fromStrings.
            if (!string.IsNullOrEmpty(fields[column]))
            {
                jinxLevelModeRewardData.LocalPos = GetVcetor3fromStrings(fields[column++]);
            }
            if (!string.IsNullOrEmpty(fields[column]))
            {
                jinxLevelModeRewardData.localRot = GetVcetor3fromStrings(fields[column++]);
            }
            if (!string.IsNullOrEmpty(fields[column]))
            {
                jinxLevelModeRewardData.localScale = GetVcetor3fromStrings(fields[column++]);
            }
            jinxLevelModeRewardData.levelRewards = jinxReward;
            // The area number comes after the optional cells and decides which travel group the
            // reward joins.
            jinxLevelModeRewardData.Area = int.Parse(fields[column++]);
            dictionary.Add(jinxLevelModeRewardData.LevelIndex, jinxLevelModeRewardData);
        }
        return dictionary;
    }
    //取得黑暗模式和金币模式的关卡攻略Id和Url
    private IDictionary<int, JinxLevelModeGongLueData> GetDicLevelModeGongLueDataByLevelIndexTongYong(string PeizhiName)
    {
        // Columns: level index, TapMoment id, TapMoment url and FB url. A repeated level index
        // makes Add throw.
        IDictionary<int, JinxLevelModeGongLueData> dictionary = new Dictionary<int, JinxLevelModeGongLueData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(PeizhiName, true).Split(new char[]
        {
            '\n'
        });
        int lineCount = array.Length;
        int column;
        string[] fields;
        JinxLevelModeGongLueData jinxLevelModeGongLueData;
        for (int i = 1; i < lineCount; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            fields = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            fields = DeleteStringBlank.DeleteBlank(fields);
            column = 0;
            jinxLevelModeGongLueData = new JinxLevelModeGongLueData();
            jinxLevelModeGongLueData.LevelIndex = int.Parse(fields[column++]);
            jinxLevelModeGongLueData.TapMomentId = fields[column++];
            jinxLevelModeGongLueData.TapMomentUrl = fields[column++];
            jinxLevelModeGongLueData.FBUrl = fields[column++];
            dictionary.Add(jinxLevelModeGongLueData.LevelIndex, jinxLevelModeGongLueData);
        }
        return dictionary;
    }

    //按关卡索引建立黑暗模式和金币模式的关卡数据字典
    private Dictionary<int, JinxLevelModeData> InitDicLevelModeDataByLevelIndexTongYong(List<JinxLevelModeData> CurJinxLevelModeData)
    {
        // Keys each record by its Index; two levels with the same index make Add throw. The
        // dictionary holds the same objects as the list, so a change made through one is seen
        // through the other.
        Dictionary<int, JinxLevelModeData> dictionary = new Dictionary<int, JinxLevelModeData>();
        for (int i = 0; i < CurJinxLevelModeData.Count; i++)
        {
            JinxLevelModeData curInd = new JinxLevelModeData();
            curInd = CurJinxLevelModeData[i];
            dictionary.Add(curInd.Index, curInd);
        }
        return dictionary;
    }

    //黑暗模式和金币模式的数据列表
    private List<JinxLevelModeData> InitLevelModeDataListTongYong(string PeiZhiName)
    {
        // Columns: index, optional semicolon-separated level names, speed, monster blood, texture
        // colour number, relive count, checkpoint coins, optional semicolon-separated FudaoNames
        // list, and a big-level flag.
        List<JinxLevelModeData> list = new List<JinxLevelModeData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(PeiZhiName, true).Split(new char[]
        {
            '\n'
        });
        JinxLevelModeData jinxLevelModeData = null;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            jinxLevelModeData = new JinxLevelModeData();
            int num = 0;
            jinxLevelModeData.Index = int.Parse(text[num++]);
            if (!string.IsNullOrEmpty(text[num]))
            {
                // For example, a cell a;b;c gives the list ["a", "b", "c"]; when the cell is
                // empty, LevelName stays unset.
                string[] levelNameParts = text[num++].Split(';', StringSplitOptions.None);
                int levelNameCount = levelNameParts.Length;
                List<string> levelNames = new List<string>();
                for (int j = 0; j < levelNameCount; j++)
                {
                    levelNames.Add(levelNameParts[j]);
                }
                jinxLevelModeData.LevelName = levelNames;
            }
            // Speed is the only decimal column and uses the en-US culture.
            jinxLevelModeData.LevelSpeed = float.Parse(text[num++], new CultureInfo("en-US"));
            jinxLevelModeData.MonsterBlood = int.Parse(text[num++]);
            jinxLevelModeData.MainTexcureColorNum = int.Parse(text[num++]);
            jinxLevelModeData.ReliveTimes = int.Parse(text[num++]);
            jinxLevelModeData.CheckPointCoin = int.Parse(text[num++]);
            if (!string.IsNullOrEmpty(text[num]))
            {
                string[] fudaoNameParts = text[num++].Split(';', StringSplitOptions.None);
                int fudaoNameCount = fudaoNameParts.Length;
                List<string> fudaoNames = new List<string>();
                for (int k = 0; k < fudaoNameCount; k++)
                {
                    fudaoNames.Add(fudaoNameParts[k]);
                }
                jinxLevelModeData.FudaoNames = fudaoNames;
            }
            // TryParse leaves isBigLevel false when the cell is missing from the text or not a
            // boolean, so the flag is optional.
            bool.TryParse(text[num], out jinxLevelModeData.isBigLevel);
            list.Add(jinxLevelModeData);
        }
        return list;
    }
    //取得黑暗模式和金币模式对应的关卡奖励的区域数
    private IDictionary<int, JinxLevelModeTravelRewardDataList> GetDicLevelModeTravelRewardDataListTongYongByTravel(int MaxAreaIndex, IDictionary<int, JinxLevelModeRewardData> CheckDicLevelModeRewardData)
    {
        // For each area from 0 through MaxAreaIndex inclusive, scans every reward. Rows flagged
        // big become the area's big reward, and the rest join its small list in dictionary order.
        // Rows with an area above MaxAreaIndex are ignored. For example, with MaxAreaIndex 2 and
        // rewards only in areas 0 and 2, the result has keys 0 and 2.
        IDictionary<int, JinxLevelModeTravelRewardDataList> dictionary = new Dictionary<int, JinxLevelModeTravelRewardDataList>();
        JinxLevelModeTravelRewardDataList jinxLevelModeTravelRewardDataList;
        IDictionary<int, JinxLevelModeRewardData> levelModeRewardDatas = CheckDicLevelModeRewardData;
        bool flag = false;
        if (levelModeRewardDatas != null)
        {
            for (int i = 0; i <= MaxAreaIndex; i++)
            {
                jinxLevelModeTravelRewardDataList = new JinxLevelModeTravelRewardDataList();
                jinxLevelModeTravelRewardDataList.CurTavelSmallList = new List<JinxLevelModeRewardData>();
                // An area with no big-reward row keeps this blank record as its big reward.
                jinxLevelModeTravelRewardDataList.CurTravelBigReward = new JinxLevelModeRewardData();
                jinxLevelModeTravelRewardDataList.Area = i;
                foreach (JinxLevelModeRewardData jinxLevelModeRewardData in levelModeRewardDatas.Values)
                {
                    if (jinxLevelModeRewardData.Area == i)
                    {
                        flag = true;
                        if (jinxLevelModeRewardData.iSBigReward)
                        {
                            // If an area has several big rows, the last one visited wins.
                            jinxLevelModeTravelRewardDataList.CurTravelBigReward = jinxLevelModeRewardData;
                        }
                        else
                        {
                            jinxLevelModeTravelRewardDataList.CurTavelSmallList.Add(jinxLevelModeRewardData);
                        }
                    }
                }
                // Only areas that received at least one row are added; the flag is reset for the
                // next area.
                if (flag)
                {
                    dictionary.Add(i, jinxLevelModeTravelRewardDataList);
                    flag = false;
                }
            }
        }
        return dictionary;
    }
    //得到格式为X;X;X的严格Vector3格式
    public static Vector3 GetVcetor3fromStrings(string m_arrColumns)
    {
        // Splits on semicolons and needs at least three parts; "1;2.5;0" gives (1, 2.5, 0), while
        // "1;2" gives Vector3.zero. Every part is parsed with the en-US culture even beyond the
        // third, so an extra part that is not a number still throws.
        string[] parts = m_arrColumns.Split(';', StringSplitOptions.None);
        float[] values = null;
        int count = parts.Length;
        Vector3 vector = Vector3.zero;
        if (count > 2)
        {
            values = new float[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = float.Parse(parts[i], new CultureInfo("en-US"));
            }
            vector = new Vector3(values[0], values[1], values[2]);
        }
        return vector;
    }

    //获取Ios的订阅信息
    public JinxMarketIosSubscriptionData GetIOSSubscriptionData(IosSubscriptionType type)
    {
        // Loads on first call; the dictionary indexer throws KeyNotFoundException when the table
        // has no row for that type.
        if (this.m_iosSubscriptionData == null)
        {
            this.InitJinxMarketIosSubscriptionData();
        }
        return this.m_iosSubscriptionData[type];
    }

    private IDictionary<IosSubscriptionType, JinxMarketIosSubscriptionData> m_iosSubscriptionData;

    /// <summary>
    /// Columns: sale id, home icon, one-time rewards as type,count pairs separated by semicolons,
    /// coin, gem and revive-tool counts, cost type, price and real money type.
    /// </summary>
    private void InitJinxMarketIosSubscriptionData()
    {
        this.m_iosSubscriptionData = new Dictionary<IosSubscriptionType, JinxMarketIosSubscriptionData>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("IosSubscriptionData", true).Split(new char[]
        {
            '\n'
        });
        JinxMarketIosSubscriptionData jinxMarketIosSubscriptionData = null;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            jinxMarketIosSubscriptionData = new JinxMarketIosSubscriptionData();
            int num = 0;
            jinxMarketIosSubscriptionData.SaleID = text[num++];
            jinxMarketIosSubscriptionData.HomeICONName = text[num++];
            List<JinxReward> list = new List<JinxReward>();
            JinxReward jinxReward;
            string[] rewardEntries = text[num++].Split(';', StringSplitOptions.None);
            for (int j = 0; j < rewardEntries.Length; j++)
            {
                jinxReward = new JinxReward();
                string[] rewardParts = rewardEntries[j].Split(',', StringSplitOptions.None);
                jinxReward.rewardType = rewardParts[0];
                jinxReward.rewardCount = int.Parse(rewardParts[1]);
                list.Add(jinxReward);
            }
            jinxMarketIosSubscriptionData.OneTimeReward = list;
            jinxMarketIosSubscriptionData.CoinCount = int.Parse(text[num++]);
            jinxMarketIosSubscriptionData.GemCount = int.Parse(text[num++]);
            jinxMarketIosSubscriptionData.RebToolCount = int.Parse(text[num++]);
            jinxMarketIosSubscriptionData.costType = text[num++];
            jinxMarketIosSubscriptionData.price = text[num++];
            jinxMarketIosSubscriptionData.realmoneytype = text[num++];
            // The key comes from the sale id, so two rows mapping to the same type make Add throw.
            this.m_iosSubscriptionData.Add(this.GetIosSubscriptionType(jinxMarketIosSubscriptionData.SaleID), jinxMarketIosSubscriptionData);
        }
    }

    private IosSubscriptionType GetIosSubscriptionType(string SaleID)
    {
        // MonthCard and WeekCard map to month and week; any other id, or null, maps to month.
        IosSubscriptionType result = IosSubscriptionType.month;
        string text = SaleID;
        if (text != null)
        {
            if (!(text == "MonthCard"))
            {
                if (text == "WeekCard")
                {
                    result = IosSubscriptionType.week;
                }
            }
            else
            {
                result = IosSubscriptionType.month;
            }
        }
        return result;
    }

    //不同渠道的第三方相关的内容
    private Dictionary<string, List<Disanfang>> dicDiSanfangList;
    /// <summary>
    /// Columns: app channel, platform channel, type and icon. Rows are grouped under the two
    /// channel strings joined together, keeping table order within each group.
    /// </summary>
    private void IniteDisanfangDate()
    {
        if (this.dicDiSanfangList != null)
        {
            return;
        }
        this.dicDiSanfangList = new Dictionary<string, List<Disanfang>>();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("Disanfang", true).Split(new char[]
        {
            '\n'
        });
        Disanfang disanfang = null;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] text = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            text = DeleteStringBlank.DeleteBlank(text);
            disanfang = new Disanfang();
            int num = 0;
            disanfang.App_Chn = text[num++];
            disanfang.Pla_Chn = text[num++];
            disanfang.DiSanFangType = text[num++];
            disanfang.ICON = text[num++];
            string key = disanfang.App_Chn + disanfang.Pla_Chn;
            if (!this.dicDiSanfangList.TryGetValue(key, out var value))
            {
                value = new List<Disanfang>();
                this.dicDiSanfangList.Add(key, value);
            }
            value.Add(disanfang);
        }
    }
    //取得渠道应该现实的第三方
    public List<Disanfang> GetDisanfangFromQudaoPla(string App_Chn, string Pla_Chn)
    {
        // Loads on first call. The indexer throws KeyNotFoundException when no row has this
        // channel pair, so callers need a pair present in the table.
        if (this.dicDiSanfangList == null)
        {
            this.IniteDisanfangDate();
        }
        string key = App_Chn + Pla_Chn;
        return this.dicDiSanfangList[key];
    }

    //以下这段代码全是为了简单难度通关后体验好一点的奖励
    private EasyTravelCompleteRewardConfig mEasyTravelCompleteConfig;

    /// <summary>
    /// Builds the configuration on first call and returns the same object afterwards.
    /// </summary>
    public EasyTravelCompleteRewardConfig GetEasyTravelCompleteConfig()
    {
        if (mEasyTravelCompleteConfig == null)
        {
            InitEasyTravelCompleteConfig();
        }
        return mEasyTravelCompleteConfig;
    }

    private void InitEasyTravelCompleteConfig()
    {
        // Reads only data row 1. Its columns are an equipment name, five part ids (hair, top,
        // hands, bottoms, shoes), a weapon id, two icon ids and a description. Each id other than
        // "none" records its prefab or icon and adds a reward of count 1, in that column order.
        mEasyTravelCompleteConfig = new EasyTravelCompleteRewardConfig();
        string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("EasyTravelCompleteReward", true).Split(new char[]
        {
            '\n'
        });
        if (array.Length == 0)
        {
            return;
        }
        string[] text = array[1].Split(new char[]
        {
            '\t',
            ' '
        });
        text = DeleteStringBlank.DeleteBlank(text);
        int num = 0;
        mEasyTravelCompleteConfig.EquipmentName = text[num++];
        string hairPartId = text[num++];
        string topPartId = text[num++];
        string handsPartId = text[num++];
        string bottomsPartId = text[num++];
        string shoesPartId = text[num++];
        string weaponId = text[num++];
        string iconId1 = text[num++];
        string iconId2 = text[num++];
        mEasyTravelCompleteConfig.Des = text[num++];
        mEasyTravelCompleteConfig.Rewards = new List<JinxReward>();
        if (!hairPartId.Equals("none"))
        {
            // Part ids are resolved through the ShanZhi data service; each found part's
            // RoleModelEquipPrefabId is stored for its slot.
            IPartData hairPart = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(hairPartId);
            mEasyTravelCompleteConfig.HairID = hairPart.RoleModelEquipPrefabId;
            int num2 = int.Parse(hairPartId.Substring(1, 2));
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(hairPartId, 1));
        }
        if (!topPartId.Equals("none"))
        {
            IPartData topPart = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(topPartId);
            mEasyTravelCompleteConfig.Equip_Top = topPart.RoleModelEquipPrefabId;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(topPartId, 1));
        }
        if (!handsPartId.Equals("none"))
        {
            IPartData handsPart = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(handsPartId);
            mEasyTravelCompleteConfig.Equip_Hands = handsPart.RoleModelEquipPrefabId;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(handsPartId, 1));
        }
        if (!bottomsPartId.Equals("none"))
        {
            IPartData bottomsPart = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(bottomsPartId);
            mEasyTravelCompleteConfig.Equip_Bottons = bottomsPart.RoleModelEquipPrefabId;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(bottomsPartId, 1));
        }
        if (!shoesPartId.Equals("none"))
        {
            IPartData shoesPart = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(shoesPartId);
            mEasyTravelCompleteConfig.Equip_Shose = shoesPart.RoleModelEquipPrefabId;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(shoesPartId, 1));
        }
        if (!weaponId.Equals("none"))
        {
            // The weapon is resolved through the ZuoLuo data service by its id string, not by the
            // number used in the home sale list.
            ZuoLuoData zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(weaponId);
            mEasyTravelCompleteConfig.WeaponId = zuoLuoData.RoleModelEquipPrefabId;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(weaponId, 1));
        }
        if (!iconId1.Equals("none"))
        {
            // Icon ids need no lookup; the id itself is stored and becomes the reward type.
            mEasyTravelCompleteConfig.IconId1 = iconId1;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(iconId1, 1));
        }
        if (!iconId2.Equals("none"))
        {
            mEasyTravelCompleteConfig.IconId2 = iconId2;
            mEasyTravelCompleteConfig.Rewards.Add(BuildReward(iconId2, 1));
        }
    }

    /// <summary>
    /// Wraps a type and count in a new JinxReward; every call site here passes a count of 1.
    /// </summary>
    private JinxReward BuildReward(string rewardType, int rewardCount)
    {
        return new JinxReward
        {
            rewardType = rewardType,
            rewardCount = rewardCount
        };
    }
}
