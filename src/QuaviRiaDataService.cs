/*
 * Contract for game configuration tables. It covers market tools, chests, coins and diamonds,
 * chest probability groups and monster parameters. It also covers level-up and unlock levels, mode
 * speeds, weapon and equipment locations, localised text, sign-in and level-mode rewards, home
 * sale items and popup orders. Beyond reads, it can add localisation data and mark home sale items
 * as pushed or delete them by sale id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using YooAsset;

public interface QuaviRiaDataService
{
    void InitData();

    IList<JinxMarketToolData> GetAllMarketToolData();

    IList<JinxMarketChestData> GetAllMarketChestData();

    IList<JinxMarketCoinData> GetAllMarketCoinData();

    IList<JinxMarketDiamondData> GetAllMarketDiamondData();

    int GetLevelGiftCount(int curLvl, int lastLvfGift);

    /// <summary>
    /// Takes a needed count and a currency type string and returns one coin table entry.
    /// </summary>
    JinxMarketCoinData GetNeedMarketCoinData(int needCount, string HuobiType);

    IDictionary<string, IList<string>> GetChestProbability();

    IDictionary<string, IList<JinxReward>> GetChestProbabilityGroups();

    IDictionary<string, IList<JinxReward>> GetChestProbabilityGroupsNotIncludeEquipment();

    IDictionary<string, IList<string>> GetLevelChestConfiguration();

    /// <summary>
    /// The free chest config is picked by an int weapon attack value.
    /// </summary>
    JinxFreeChestData GetFreeChestConfig(int _WeaponATK);

    Dictionary<string, MonsterParameter> GetMonsterParameter();

    JinxLevelUpConfiguredData GetCharacterLevelUpData(int level);

    int GetUnlockSystemFunctionLevel(string systemFunctionId);

    Dictionary<int, float> GetNormalModeLevelSpeed();


    Dictionary<string, string> GetAssetBundleInfoList();

    List<FunctionLevel> GetFunctionLevelDic();


    Dictionary<int, WeaponLocate> GetWeaponLocate();

    /// <summary>
    /// The Try forms return a bool and hand the location back through out, beside the getters that
    /// return whole dictionaries.
    /// </summary>
    bool TryGetWeaponLocate(int weaponId, out WeaponLocate locate);

    Dictionary<string, EquipmentLocate> GetEquipmentLocate();

    bool TryGetEquipmentLocate(string equipmentId, out EquipmentLocate locate);

    /// <summary>
    /// 获取所有的初次载入游戏时的或者疯狂游历tip操作方式文本
    /// </summary>
    List<string> GetTipsData();

    List<string> GetDownLoadTipsData();

    void AddJinxLocalizationData(List<JinxLocalization> datas);

    /// <summary>
    /// Takes params object[] args, so format values are passed inline after the key.
    /// </summary>
    string GetFormatLanguage(string key, params object[] args);

    string GetLanguage(string key);

    /// <summary>
    /// This overload also takes a language string next to the key.
    /// </summary>
    string GetLanguage(string key,string _sysLanguage);

    int getMaxLevelUp();


    IList<jinxmarketDaimondDaily> GetMarketDiamondDailyData();

    FreeCoinTypePriceInfo GetFreeCoinBasePrice();


    IList<JinxMarketSaleCoin> GetAllMarketSaleCoinData();

    IList<JinxMarketSaleGemData> GetAllGemsSaleData();

    IList<JinxMarketFunctionData> GetAllMarketFuctionData();


    GameParticalInfo GetGameParticalInfoFromGobjName(string name);

    JinxMarketFunctionData GetMarketFuctionDataFromRealMoneyType(string _RealMoneyType);


    IDictionary<int, JinxSignInData> GetJinxSignInDataList();

    JinxLevelModeData GetCurJinxLevelModeData();

    JinxLevelModeRewardData GetJinxCurLevelRewardData(int LevelNumb);

    JinxLevelModeTravelRewardDataList GetDarkModeTravelRewardDataList(int Travel);

    JinxLevelModeGongLueData GetLevelModeGongLueDataByLevelIndex(int index);

    IList<int> CurLevelList();

    void RealInitDownLoadingTipsData();

    List<LanguageData> GetLanguageDataList();

    DarkJoinTimesData GetDarkJoinTimeData();

    IList<JinxMarketCoinData> GetAllMarkeSaletDiamondData();


    /// <summary>
    /// Region server data is keyed by country code string.
    /// </summary>
    IDictionary<string, RegionServerData> GetDicRegionServerDataFromCountryCode();

    void SetHomeShowItemIsPush(string SaleID);

    List<HomeSaleItemInfo> GetJinxHomeSaleItemList();

    void DeleteTheHomeSaleItemInfo(string _SaleID);

    JinxMarketVipSaleData GetJinxMarketVipSaleData();

    IList<ToolBtnItem> GetToolBtnItemData();

    /// <summary>
    /// The gold city lookups mirror the level-mode ones above and use the same return types.
    /// </summary>
    JinxLevelModeTravelRewardDataList GetGoldCityTravelRewardDataByTravel(int Travel);

    JinxLevelModeRewardData GetJinxGoldCityCurLevelRewardData(int LevelNumb);

    IList<int> CurGoldCityLevelList();

    JinxLevelModeData GetCurGoldCityJinxLevelModeData();


    JinxMarketIosSubscriptionData GetIOSSubscriptionData(IosSubscriptionType type);

    /// <summary>
    /// Returns a level and also reports through ref isCanGet, so callers must pass an assigned
    /// bool.
    /// </summary>
    int GetCurrGiveLvl(int curLvl, int lastLvfGift, ref bool isCanGet);

    EasyTravelCompleteRewardConfig GetEasyTravelCompleteConfig();

    /// <summary>
    /// Easy and hell speeds share the int-to-float dictionary shape of GetNormalModeLevelSpeed.
    /// </summary>
    Dictionary<int, float> GetEasyModeLevelSpeed();

    Dictionary<int, float> GetHellModeLevelSpeed();

    /// <summary>
    /// There are three popup orders, one each for game, home and load, all as HomePopupWindowType
    /// lists.
    /// </summary>
    List<HomePopupWindowType> GetHomePopupOrder_Game();

    List<HomePopupWindowType> GetHomePopupOrder_Home();

    List<HomePopupWindowType> GetHomePopupOrder_Load();
    
}
