/*
 * Manages the player's characters and their skins. Each owned character's level, experience,
 * equipped skin, face parts and assorted flags live in a dictionary keyed by character id, and
 * SaveCharactersData writes that dictionary back to SunnyPlayerPrefs as one JSON array after most
 * changes. InitService must run first: it settles the selected character id (seeded as "c000") and
 * either parses the stored array through RefreshCharacter or writes a fresh level-1 record.
 * Experience gains go through SetCharacterExpNew or the single-step SetCharacterExp into
 * CharacterUpGrade, while leftover experience, pending upgrades and unopened chests are parked in
 * prefs and replayed by ClloctedleftDataLastTurn and GetChestLeft. Skin and part data come from a
 * cache that InitLuFeiDatas builds on first use from LuFeiConfigService and LuFeiDataService, and
 * item buffs are applied to the selected character's record in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using PreviewLabs;
using UnityEngine;
using BrireRel;
using Newtonsoft.Json;

public class JinxRoleServiceImpl : RoleService {
    /// <summary>
    /// In-memory copy of the selected character id. InitService, SetDefaultCharacter or
    /// GetdefaultCharacterId set it. GetDefaultCharacter, ResetNeedAddExp, ClloctedPrize and the
    /// skin-part setters read the field directly, so they rely on InitService having filled it.
    /// </summary>
    string defaultCharacterId = "";
    /// <summary>
    /// Owned characters keyed by characterId. Being present here is what GetRoleIsOwned treats as
    /// ownership. SaveCharactersData serializes exactly these values, and RefreshCharacter replaces
    /// the whole dictionary when it loads from prefs.
    /// </summary>
    Dictionary<string, RoleDetailData> characterDetailDatas;
    static string CHARACTER_DEFAULT_ID {
        get { return GMKeys.K_C_D_ID; }
    }   //本地存储主角色的KEY
    static string CHARACTER_DATA_KEY {
        get { return GMKeys.K_C_DATA; }
    }  //本地存储的角色KEY
    /// <summary>
    /// Chest ids gathered for the current round. InitService and ClloctedleftDataLastTurn clear it.
    /// ClloctedPrize and GetChestLeft append to it, and GetChestLeft hands out this same list
    /// instance rather than a copy.
    /// </summary>
    List<string> chestIdList = new List<string>();
    //获得的宝箱ID
    static string CHARACTER_DATA_NEED_ADD_EXP {
        get { return GMKeys.K_C_NEXP; }
    } //本地存储未升级经验的值
    static string CHARACTER_DATA_NEED_ADD_GRADE {
        get { return GMKeys.K_C_N_GRADE; }
    } //本地存储未升级的值
    static string MARKET_SALE_ID {
        get { return GMKeys.K_MSALE_ID; }
    }//标识礼包是否被购买过，如果购买过强行设为购买，防止出现新ID替代了老ID后再也买不了老的礼包情况，过段时间可以删除这段触发
    public static string GET_PANDA_FREE_GIFT {
        get { return GMKeys.K_GET_PFREE; }
    }          //是否领取过体验礼包
    public static string BUY_PANDA_FREEPOWER {
        get { return GMKeys.K_BUY_PFP; }
    }    //是否购买无限体力
    public static string BUY_PANDA_FREECOINNOAD {
        get { return GMKeys.K_BUY_PFCNAD; }
    }  //是否购买免广告之星币
    public static string BUY_PANDA_REBIRTHNOAD {
        get { return GMKeys.K_BUY_PRNAD; }
    }    //是否购买免广告之重生
    /// <summary>
    /// Ids of items whose buff is currently applied. OwnItemSetBuff and ResetItemBuff check it so
    /// that each item adds or removes its buff at most once. It is created lazily by whichever of
    /// the two runs first.
    /// </summary>
    private List<string> OnBuffItemName;
    static string CHARACTER_DATA_NOT_OPENED_CHEST {
        get { return GMKeys.K_C_NOCHEST; }
    }  //保存游戏过程中因升级得到的本场未开的宝箱
    /// <summary>
    /// Holds only the chest ids added through AddNeedOpenChest since this object was created or
    /// last cleared. AddNeedOpenChest rewrites the whole stored string from this list each time.
    /// </summary>
    List<string> chestNotOpened = new List<string>();
    //保存游戏过程中因升级得到的本场未开的宝箱
    public static event Action<int> onUpgradeLevel;

    // 缓存
    private Dictionary<string, List<LuFeiData>> LuFeiDatasByCharacterId;
    /// <summary>
    /// Skin cache keyed by the skin's GoodListID. All five cache collections are created together
    /// in InitLuFeiDatas. A null value means the cache is not built yet, and each lookup method
    /// tests one of them before building it.
    /// </summary>
    private Dictionary<string, LuFeiData> LuFeiDatas;
    /// <summary>
    /// When a character has several skins with IsMoRen set, the one processed last in
    /// InitLuFeiDatas wins, because the dictionary entry is overwritten.
    /// </summary>
    private Dictionary<string, LuFeiData> MoRenLuFeiDatasByCharacterId; //每个角色的默认皮肤
    /// <summary>
    /// Part objects keyed by part GoodListID. One instance is reused in every skin whose config
    /// lists it, so setting IsOwn on it shows up under all of those skins.
    /// </summary>
    private Dictionary<string, ILuFeiDetailData> LuFeiDetailDatas;
    /// <summary>
    /// Part ids flagged as new. InitLuFeiDatas loads it from LuFeiDataService, and
    /// Save_DressUpIsNew keeps it and the stored flags in step.
    /// </summary>
    private HashSet<string> DressUpIsNew;

    // 缓存
    private LuFeiConfigService configService {
        get { return SingleTon<LuFeiConfigService>.ShareSingleTon; }
    }
    private LuFeiDataService dataService {
        get { return SingleTon<LuFeiDataService>.ShareSingleTon; }
    }
    
    /// <summary>
    /// Largest number of configs of a single part kind that any one skin has. InitLuFeiDatas
    /// computes it, so it stays 0 until the skin cache has been built.
    /// </summary>
    int MaxDetialItemCount = 0;

    /// <summary>
    /// Must run before most other members. It makes sure the dictionary and the selected id exist,
    /// then loads saved characters or creates the first one.
    /// </summary>
    public void InitService() {
        if (characterDetailDatas == null) {
            characterDetailDatas = new Dictionary<string, RoleDetailData>();
        }
        // First launch: the selected id is seeded with "c000" before it is read back, so the read
        // that follows always finds a value.
        if (!SunnyPlayerPrefs.HasKey(CHARACTER_DEFAULT_ID)) {
            SunnyPlayerPrefs.SetString(CHARACTER_DEFAULT_ID, "c000", false);
        }
        this.defaultCharacterId = SunnyPlayerPrefs.GetString(CHARACTER_DEFAULT_ID);
        // Saved data present: RefreshCharacter rebuilds the dictionary from JSON. Otherwise a
        // level-1 record for the selected id is created and stored at once.
        if (SunnyPlayerPrefs.HasKey(CHARACTER_DATA_KEY)) {
            RefreshCharacter();
        } else {
            //默认配置
            var data = new RoleDetailData();
            data.characterId = defaultCharacterId;
            data.exp = 0;
            data.level = 1;
            data.skinIds = "";
            characterDetailDatas.Add(data.characterId, data);
            // Runs before serializing so that skins unlocked by default (MoRenOwn) are appended to
            // skinIds. This call also triggers building the skin cache through GetLuFeiDatas.
            CheckCharactorLuFei(data);
            // Copies the records into an array because the stored form must be a JSON array;
            // RefreshCharacter parses it with JArray. This is the same shape SaveCharactersData
            // produces.
            var datas = new RoleDetailData[characterDetailDatas.Count];
            var index = 0;
            foreach (var keyValue in characterDetailDatas) {
                datas[index++] = keyValue.Value;
            }
            var json = JsonConvert.SerializeObject(datas);
            SunnyPlayerPrefs.SetString(CHARACTER_DATA_KEY, json, false);
        }
        chestIdList.Clear();
    }

    /// <summary>
    /// Replays what an earlier session left pending. A positive stored experience is fed through
    /// the level-up path, and a nonzero stored upgrade count triggers one upgrade. chestIdList is
    /// emptied first, so chests earned during this replay start a fresh list.
    /// </summary>
    public void ClloctedleftDataLastTurn() {
        chestIdList.Clear();
        if (SunnyPlayerPrefs.GetInt(CHARACTER_DATA_NEED_ADD_EXP) > 0) {
            ResetNeedAddExp();
        }

        if (SunnyPlayerPrefs.GetInt(CHARACTER_DATA_NEED_ADD_GRADE) != 0) {
            ResetNeedAddGrade();
        }
    }

    //设置礼包购买状态
    public void SetMarketSaleisOwn(string _id, bool _isown) {
        // The storage key is the MARKET_SALE_ID prefix followed directly by the pack id, so each
        // pack gets its own flag.
        SunnyPlayerPrefs.SetBool(MARKET_SALE_ID + _id, _isown, true);
    }

    //获取礼包老方法，检测本地数据
    private bool GetMarketSaleisOwnByPlayerPrefs(string _id) {
        // Checking HasKey first makes a pack that was never recorded read as false, independently
        // of what GetBool returns for a missing key.
        if (!SunnyPlayerPrefs.HasKey(MARKET_SALE_ID + _id)) {
            return false;
        } else {
            return SunnyPlayerPrefs.GetBool(MARKET_SALE_ID + _id);
        }
    }

    //在角色服务中检验礼包是否已被购买
    public bool GetMarketSaleisOwn(string _id) {
        var result = true;
        bool haveZuanShi = false;   //记录是否含有钻石奖励

        var _json = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(_id);

        if (_json == null) {
            return true;
        }
        //判断是不是3TO1服,如果是这种情况，3to1服务已经不对外就走原来的判定流程
        if (_json.SaleID == "3TO1") {
            if (GetMarketSaleisOwnByPlayerPrefs("XUESHENG") ||
                GetMarketSaleisOwnByPlayerPrefs("SAMURAI") ||
                GetMarketSaleisOwnByPlayerPrefs("FU")
            ) {
                return true;
            }
        }

        //检测是不是老版本购买，如果是走特殊流程
        if (GetMarketSaleisOwnByPlayerPrefs(_id)) {
            return true;
        }

        //检测每个商品是不是已经被购买了。检测角色商品跟装饰外观商品的位置逻辑不同
        for (int i = 0; i < _json.SaleRewardlist.Count; i++) {
            //如果有一个没有被购买，则设置为false
            if (!GetItemIsOwn(_json.SaleRewardlist[i].rewardType)) {
                result = false;
            }
            if (_json.SaleRewardlist[i].rewardType.Substring(0, 1).ToLower() == "h" ||
                _json.SaleRewardlist[i].rewardType.Substring(0, 1).ToLower() == "w" ||
                _json.SaleRewardlist[i].rewardType.Substring(0, 1).ToLower() == "e" ||
                _json.SaleRewardlist[i].rewardType.Substring(0, 1).ToLower() == "k") {
                haveZuanShi = true;
            }
        }

        if (haveZuanShi) {
            if (!result) {
                result = false;
            }
        }


        return result;
    }

    //三方服的方法，检测某种类型的物品是不是已经被拥有
    bool GetItemIsOwn(string itemname) {
        if (itemname.Substring(0, 1) == "h" || itemname.Substring(0, 1) == "H") {
            var data = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
               .GetPartDataByPartId(itemname.ToLower());
            // Ownership holds only when the value FaLaoHuHang.JieFaLaoZi returns for the stored
            // IsOwn equals the record's UniqueId followed by "_8888"; any other value counts as
            // not owned.
            if (!FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888")) {
                return false;
            }
        } else if (itemname.Substring(0, 1) == "W" || itemname.Substring(0, 1) == "w") {
            var data = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
              .GetZuoLuoData(int.Parse(itemname.Substring(1, itemname.Length - 1)));
            if (!FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888")) {
                return false;
            }
        } else if (itemname.Substring(0, 1) == "e" || itemname.Substring(0, 1) == "E") {
            var data = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(itemname.ToLower());
            if (!FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888")) {
                return false;
            }
        } else if (itemname.Substring(0, 1) == "K" || itemname.Substring(0, 1) == "k") {
            // A "k" id is looked up in the skin cache under its full id, for example "k003", and
            // ownership then comes from the owning character's skinIds.
            var data = GetLuFeiData(itemname);
            if (!CheckIsGet(data)) {
                return false;
            }
        }
        return true;
    }

    //获得物品的商店ID
    string GetAddItemName(string ItemID) {
        if (ItemID.Substring(0, 1).ToLower() == "w") {
            return "W" + ItemID.Substring(1, ItemID.Length - 1);
        }
        if (ItemID.Substring(0, 1).ToLower() == "e") {
            return "e" + ItemID.Substring(1, ItemID.Length - 1);
        }
        if (ItemID.Substring(0, 1).ToLower() == "h") {
            return "h" + ItemID.Substring(1, ItemID.Length - 1);
        }

        return ItemID;
    }

    /// <summary>
    /// Works through stored leftover experience one level at a time. Example with stored 150,
    /// current exp 20, threshold 100 for the next level and 200 for the one after: the first pass
    /// returns 70 and an upgrade follows; the second pass adds 70, fits under 200 and returns -1,
    /// ending the loop. The stored value is then forced to 0.
    /// </summary>
    void ResetNeedAddExp() {
        int needaddExp = SunnyPlayerPrefs.GetInt(CHARACTER_DATA_NEED_ADD_EXP);

        while (true) {
            if (needaddExp < 0) {
                break;
            }

            // Passes the overflow from the previous pass, not the stored value. With reduceLeft
            // set, SetCharacterExp also lowers the stored value as it goes, so an interrupted run
            // leaves only the unapplied part stored.
            needaddExp = SetCharacterExp(defaultCharacterId, needaddExp, true);
            if (needaddExp < 0) {
                break;
            }
            // The upgrade happens here rather than in SetCharacterExp, which only zeroes exp and
            // reports overflow. A return of 0 (the level before the top) still leads to one more
            // upgrade.
            UpGradeLastTurn();
        }
        SetNeedAddExp(0);
    }

    /// <summary>
    /// Grants the reward in the config row for the next level and then raises the default character
    /// by one level. Unlocks and chests are given only when this character's level is at least
    /// maxLevel, the highest level of all owned characters, which includes this one. Otherwise only
    /// a "q001" row pays anything, namely its diamondCount through the currency service.
    /// </summary>
    void ClloctedPrize(int maxLevel, JinxLevelUpConfiguredData levelUpData, RoleDetailData roleDetailData) {
        if (roleDetailData.level >= maxLevel) {
            // On this branch, ids starting with "b" are chests and go to chestIdList. Any other id
            // except "0" is passed to the function-open service.
            if (levelUpData.upgradeUnlockFunctionId[0].ToString() == "b") {
                if (levelUpData.upgradeUnlockFunctionId == "b099") {
                    var chestNumber = 0;
                    for (var i = 0; i<chestNumber; i++) {
                        chestIdList.Add("b000");
                    }
                } else {
                    chestIdList.Add(levelUpData.upgradeUnlockFunctionId);
                }
            } else {
                if (levelUpData.upgradeUnlockFunctionId != "0") {
                    JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService()
                        .SetFunctionOpenStatus(levelUpData.upgradeUnlockFunctionId);
                }
            }
        } else {
            if (levelUpData.upgradeUnlockFunctionId == "q001") {
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-levelUpData.diamondCount), "JinxRoleServiceImpl", "ClloctedPrize", true, true, true);
                FlurryStatisticsGame.Diamond_Get_Way_LevelUp(levelUpData.diamondCount);
            }
        }
        // Runs after the reward in every branch, so the maxLevel comparison above always sees the
        // level from before this upgrade.
        CharacterUpGrade(defaultCharacterId);
    }

    /// <summary>
    /// One pending upgrade for the selected character. It does nothing once that character is at
    /// its topLevel, so neither a reward nor a level change happens there.
    /// </summary>
    void UpGradeLastTurn() {
        int maxLevel = GetMaxLevel();
        var roleDetailData = GetDefaultCharacter();
        JinxCharacterData jinxCharacterData =
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
                    .GetCharacterData(defaultCharacterId);
        // Reads the level-up row for level + 1, which is the row describing the level about to be
        // reached.
        if (roleDetailData.level < jinxCharacterData.topLevel) {
            JinxLevelUpConfiguredData levelUpData =
                  JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCharacterLevelUpData(
                      roleDetailData.level + 1);
            ClloctedPrize(maxLevel, levelUpData, roleDetailData);
        }
    }

    /// <summary>
    /// The stored value is only tested for being nonzero, so a stored 3 still yields a single
    /// upgrade. It is reset to 0 before the upgrade runs.
    /// </summary>
    void ResetNeedAddGrade() {
        SetNeedAddGrade(0);
        UpGradeLastTurn();
    }

    /// <summary>
    /// Moves stored unopened chests into chestIdList and clears the store, so a second call does
    /// not add them again. The returned list is the live field: later clears by InitService or
    /// ClloctedleftDataLastTurn empty what the caller holds.
    /// </summary>
    public List<string> GetChestLeft() {
        List<string> leftList = GetNeedOpenChest();
        // 读完清理缓存数据
        ClearNeedOpenChest();
        for (int i = 0; i < leftList.Count; i++) {
            chestIdList.Add(leftList[i]);
        }
        return chestIdList;
    }
    
    public void SetNeedAddGrade(int needAddGrade) {
        SunnyPlayerPrefs.SetInt(CHARACTER_DATA_NEED_ADD_GRADE, needAddGrade, true);
    }

    public void SetNeedAddExp(int needAddExp) {
        SunnyPlayerPrefs.SetInt(CHARACTER_DATA_NEED_ADD_EXP, needAddExp, true);
    }

    /// <summary>
    /// Subtracts with no lower bound. For example, stored 50 minus 70 leaves -20.
    /// ClloctedleftDataLastTurn only acts on values above 0, so a negative value is treated like
    /// nothing pending.
    /// </summary>
    public void ReduceNeedAddExp(int needReduceExp) {
        int nowNeedAddExp = SunnyPlayerPrefs.GetInt(CHARACTER_DATA_NEED_ADD_EXP);
        SunnyPlayerPrefs.SetInt(CHARACTER_DATA_NEED_ADD_EXP, nowNeedAddExp - needReduceExp, true);
    }

    /// <summary>
    /// Duplicates are kept. The whole list is re-joined with "/" on every call, so ["b001", "b000"]
    /// is stored as "b001/b000".
    /// </summary>
    public void AddNeedOpenChest(string chestId) {
        this.chestNotOpened.Add(chestId);
        string chestIds = "";
        for (int i = 0; i < this.chestNotOpened.Count; i++) {
            if (i == this.chestNotOpened.Count - 1) {
                chestIds = chestIds + this.chestNotOpened[i];
            } else {
                chestIds = chestIds + this.chestNotOpened[i] + "/";
            }
        }

        SunnyPlayerPrefs.SetString(CHARACTER_DATA_NOT_OPENED_CHEST, chestIds, true);
    }

    /// <summary>
    /// Stores an empty string instead of removing the key, so HasKey stays true afterwards.
    /// GetNeedOpenChest then depends on its blank-removal step to return an empty list.
    /// </summary>
    public void ClearNeedOpenChest() {
        SunnyPlayerPrefs.SetString(CHARACTER_DATA_NOT_OPENED_CHEST, "", true);
        if (this.chestNotOpened != null) {
            this.chestNotOpened.Clear();
        }
    }

    List<string> GetNeedOpenChest() {
        var chestIds = new List<string>();
        if (!SunnyPlayerPrefs.HasKey(CHARACTER_DATA_NOT_OPENED_CHEST)) {
            return chestIds;
        }
        // Splits on both '/' and space. An empty stored string splits into one empty entry, which
        // is why the result passes through DeleteBlank before it is copied.
        string[] chestIdsarray = SunnyPlayerPrefs.GetString(CHARACTER_DATA_NOT_OPENED_CHEST).Split('/', ' ');
        chestIdsarray = DeleteStringBlank.DeleteBlank(chestIdsarray);
        for (int i = 0; i < chestIdsarray.Length; i++) {
            chestIds.Add(chestIdsarray[i]);
        }

        return chestIds;
    }

    public List<RoleDetailData> GetAllCharacterList() {
        return this.characterDetailDatas.ToList(x => x.Value);
    }

    /// <summary>
    /// Ownership means having a record in the dictionary; the record's contents are not examined.
    /// </summary>
    public bool GetRoleIsOwned(string characterId) {
        if (characterDetailDatas.TryGetValue(characterId, out RoleDetailData data)) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Returns null for an id that is not owned. SetCharacterExp, CharacterUpGrade and the
    /// default-character helpers use the result without a null check, so they expect an owned id.
    /// </summary>
    public RoleDetailData GetCharacter(string characterId) {
        RoleDetailData roleDetailData;
        if (this.characterDetailDatas.TryGetValue(characterId, out roleDetailData)) {
            return roleDetailData;
        }
        return null;
    }

    /// <summary>
    /// Takes the tool's base duration from the static config of the selected character. Tool types
    /// not listed here return 0. It uses GetdefaultCharacterId, so it also works before the field
    /// has been filled.
    /// </summary>
    public float GetDefaultCharacterToolOriginTime(JINX_TOOL_TYPE toolType) {
        JinxCharacterData defaultCharacterData =
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
            .GetCharacterData(GetdefaultCharacterId());
        if (toolType == JINX_TOOL_TYPE.SHIELD) {
            return defaultCharacterData.shieldOriginTime;
        }
        if (toolType == JINX_TOOL_TYPE.FLY_MISSILE) {
            return defaultCharacterData.guiedMissleOriginTime;
        }
        if (toolType == JINX_TOOL_TYPE.DOUBLE_ENERGY) {
            return defaultCharacterData.doubleEnergyOriginTime;
        }
        if (toolType == JINX_TOOL_TYPE.ELECTRIC_KNIFE) {
            return defaultCharacterData.kniefOriginTime;
        }
        return 0;
    }

    public float GetDefaultCharacterClimpOriginTime() {
        JinxCharacterData defaultCharacterData =
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
            .GetCharacterData(GetdefaultCharacterId());
        return defaultCharacterData.climpOriginTime;
    }

    /// <summary>
    /// Adds up the scoreMultiper of the level-up row matching each owned character's current level.
    /// Two characters at levels 1 and 3 give row1 + row3. With no characters the result is 0.
    /// </summary>
    public float GetAllRoleScoreMuliter() {
        float scoreMul = 0.0f;
        foreach (var info in characterDetailDatas) {
            JinxLevelUpConfiguredData luconfig =
                   JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                       .GetCharacterLevelUpData(info.Value.level);
            scoreMul += luconfig.scoreMultiper;
        }
        return scoreMul;
    }

    /// <summary>
    /// Updates both memory and prefs. It does not check that the id is owned, so
    /// GetDefaultCharacter returns null until a record with that id exists.
    /// </summary>
    public void SetDefaultCharacter(string characterId) {
        defaultCharacterId = characterId;
        SunnyPlayerPrefs.SetString(CHARACTER_DEFAULT_ID, characterId, false);
    }

    /// <summary>
    /// Fills the field from prefs when it is empty, seeding "c000" the same way InitService does
    /// when no value is stored yet.
    /// </summary>
    public string GetdefaultCharacterId() {
        if (string.IsNullOrEmpty(this.defaultCharacterId)) {
            if (!SunnyPlayerPrefs.HasKey(CHARACTER_DEFAULT_ID)) {
                SunnyPlayerPrefs.SetString(CHARACTER_DEFAULT_ID, "c000", false);
            }
            defaultCharacterId = SunnyPlayerPrefs.GetString(CHARACTER_DEFAULT_ID);
        }
        return defaultCharacterId;
    }

    /// <summary>
    /// Reads the field directly rather than through GetdefaultCharacterId, so it returns null
    /// before InitService has run.
    /// </summary>
    public RoleDetailData GetDefaultCharacter() {
        return GetCharacter(defaultCharacterId);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the character is already owned. No default skins
    /// are added here, unlike InitService, which runs CheckCharactorLuFei. The new record is saved
    /// straight away.
    /// </summary>
    public void BuyCharacter(string characterId) {
        var data = new RoleDetailData();
        data.characterId = characterId;
        data.exp = 0;
        data.level = 1;
        characterDetailDatas.Add(data.characterId, data);
        SaveCharactersData();
    }

    /// <summary>
    /// Opens the function only when the given level has reached the highest level among owned
    /// characters.
    /// </summary>
    void UnlockFunction(int level, string unlockId) {
        if (level >= GetMaxLevel()) {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().SetFunctionOpenStatus(unlockId);
        }
    }

    /// <summary>
    /// Applies gained experience and performs every level-up it pays for. Example with level 3, exp
    /// 20, gain 300 and thresholds 100, 150 and 200 for levels 4, 5 and 6: 320 pays for level 4
    /// (220 left), 220 pays for level 5 (70 left), and 70 falls short of 200. The result is level 5
    /// with exp 70, and the rewards of both rows are queued.
    /// </summary>
    public void SetCharacterExpNew(string characterId, int exp) {
        // 此时升级数据已经被处理 需要 根据剩余要加的 对应Exp 升级获取剩余要加的
        var data = GetCharacter(characterId);
        JinxCharacterData jingxCharData =
               JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
                   .GetCharacterData(characterId);
        // At topLevel nothing happens, and the gained experience is not stored anywhere.
        if (data.level < jingxCharData.topLevel) {
            int idLevel = data.level;
            // idLevelUpExp is the experience pool still to spend. idLevel tracks the level whose
            // next row is being paid, and it runs one step ahead of data.level until that level is
            // caught up below.
            int idLevelUpExp = data.exp + exp;
            JinxLevelUpConfiguredData levelUpData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetCharacterLevelUpData(idLevel + 1);
            // If the threshold is not reached, the experience is just stored and saved, with no
            // reward or level change.
            if (idLevelUpExp < levelUpData.upGradeExp) {
                data.exp = idLevelUpExp;
                SaveCharactersData();
                return;
            }
            while (idLevelUpExp >= levelUpData.upGradeExp) {
                // Chest rewards are queued in prefs through AddNeedOpenChest: "b099" queues two
                // "b000" chests, and any other id starting with "b" queues itself. Unlike
                // ClloctedPrize, no highest-level check is made here.
                if (levelUpData.upgradeUnlockFunctionId == "b099") {
                    AddNeedOpenChest("b000");
                    AddNeedOpenChest("b000");
                } else {
                    if (levelUpData.upgradeUnlockFunctionId[0].ToString() == "b") {
                        AddNeedOpenChest(levelUpData.upgradeUnlockFunctionId);
                    }
                }

                // Every paid row's id is also passed to SetFunctionOpenStatus, chest ids included.
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService()
                    .SetFunctionOpenStatus(levelUpData.upgradeUnlockFunctionId);
                // When the row just paid takes the character to topLevel, exp is zeroed, the final
                // upgrade is saved and any remaining pool is discarded.
                if (data.level == jingxCharData.topLevel - 1) {
                    data.exp = 0;
                    CharacterUpGrade(characterId);
                    return;
                }
                idLevel = idLevel + 1;
                idLevelUpExp = idLevelUpExp - levelUpData.upGradeExp;
                levelUpData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetCharacterLevelUpData(idLevel + 1);

                // Looks ahead at the next row. The character is raised now, without saving, only
                // if the pool also covers that row; otherwise the loop ends and the last upgrade
                // happens below together with the leftover exp.
                bool isUpgrade = idLevelUpExp >= levelUpData.upGradeExp;
                if (data.level == jingxCharData.topLevel - 1) {
                    isUpgrade = false;
                }
                if (!isUpgrade) {
                    break;
                }
                data.exp = 0;
                CharacterUpGrade(characterId, false);
            }
            // The leftover pool becomes the exp inside the new level, and this CharacterUpGrade
            // saves the whole batch once.
            data.exp = idLevelUpExp;
            CharacterUpGrade(characterId);
        }
    }

    // 这个方法 不去修改 实际经验
    public int SetCharacterExp(string characterId, int exp, bool reduceLeft = false) {
        var data = GetCharacter(characterId);
        int left = -1;
        if (data.level < JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
            .GetCharacterData(characterId).topLevel) {
            var levelUpData =
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCharacterLevelUpData(
                    data.level + 1);
            if (data.exp + exp > levelUpData.upGradeExp) {
                // Overflow at the level just below the top is dropped and 0 is returned. With
                // reduceLeft set, the stored pending experience is cleared as well.
                if (data.level ==
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterId)
                        .topLevel - 1) {
                    GetCharacter(characterId).exp = 0;
                    left = 0;
                    if (reduceLeft) {
                        SetNeedAddExp(0);
                    }
                } else {
                    // With reduceLeft set, only the threshold spent is taken off the stored
                    // pending value; the overflow stays stored until the next pass deducts it.
                    left = data.exp + exp - levelUpData.upGradeExp;
                    if (reduceLeft) {
                        ReduceNeedAddExp(levelUpData.upGradeExp);
                    }
                    GetCharacter(characterId).exp = 0;
                }
            } else {
                GetCharacter(characterId).exp += exp;
                left = -1;
                if (reduceLeft) {
                    ReduceNeedAddExp(exp);
                }
            }
        } else {
            // Already at topLevel: nothing is added and -1 is returned. The stored pending value
            // is cleared so that ClloctedleftDataLastTurn does not keep retrying it.
            if (reduceLeft) {
                SetNeedAddExp(0);
            }
        }
        SaveCharactersData();
        return left;
    }

    /// <summary>
    /// Raises the level by one unless it is already at topLevel, where the call has no effect.
    /// needSaveData false lets SetCharacterExpNew raise several levels and save once at the end.
    /// </summary>
    public void CharacterUpGrade(string characterId, bool needSaveData = true) {
        var data = GetCharacter(characterId);
        if (data.level < JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
            .GetCharacterData(characterId).topLevel) {
            data.level += 1;
            onUpgradeLevel?.Invoke(data.level);
            // Sends the new level to SDKAlneNorTongJi; the local function captures data, so it
            // reads the level as it stands after the increment.
            void Log() {
                SDKAlneNorTongJi.AlneNorTongJiUploadLV(data.level);
            }
            Log();

            var strengthCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetStrengthCount();
            // Sets the strength count to 5 by adding the difference: current 2 adds 3, current 7
            // adds -2.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().AddStrengthCount(5 - strengthCount, false);
            if (needSaveData) {
                SaveCharactersData();
            }
        }
    }

    public bool GetIsCanNextLevel(string characterId) {
        RoleDetailData data = GetCharacter(characterId);
        return data.level < JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData()
                       .GetCharacterData(characterId).topLevel;
    }

    /// <summary>
    /// Rebuilds the dictionary from the stored JSON array. characterId, exp and level must be
    /// present in each entry, because their tokens are converted without a null check. A duplicate
    /// characterId makes Add throw. isSave collects every correction that should be written back
    /// once at the end.
    /// </summary>
    void RefreshCharacter() {
        var jsonAry = JArray.Parse(SunnyPlayerPrefs.GetString(CHARACTER_DATA_KEY));
        this.characterDetailDatas = new Dictionary<string, RoleDetailData>();

        var levelMax = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().getMaxLevelUp();
        var isSave = false;
        for (int i = 0; i < jsonAry.Count; i++) {
            var data = new RoleDetailData();
            var jsonData = jsonAry[i] as JObject;
            data.characterId = jsonData[nameof(data.characterId)].ToObject<string>();
            data.exp = jsonData[nameof(data.exp)].ToObject<int>();
            var level = jsonData[nameof(data.level)].ToObject<int>();

            // Levels above the configured maximum are clamped to it and saved back. A level of 0
            // becomes 1 in memory only, without setting isSave.
            if (level > levelMax) {
                isSave = true;
                level = levelMax;
            }
            if (level == 0) {
                level = 1;
            }
            data.level = level;
            var skinIds = jsonData[nameof(data.skinIds)];
            data.skinIds = skinIds == null ? "" : skinIds.ToString();
            var curSkinId = jsonData["curSkinId"];
            // Any stored skin id that is missing, "0", or not starting with "k" (for example
            // "c001") becomes "k000". This case does not set isSave either.
            if (curSkinId == null || curSkinId.ToString() == "0" || !curSkinId.ToString().StartsWith("k")) {
                data.curSkinId = "k000";
            } else {
                data.curSkinId = curSkinId.ToString();
            }
            var curEyeTexcutreId = jsonData["curEyeTexcutreId"];
            if (curEyeTexcutreId != null) {
                data.curEyeGoodsListId = curEyeTexcutreId.ToString();
                // The stored part must be usable by the equipped skin and of the right type.
                // Otherwise the skin's preferred part for that slot replaces it and the record is
                // saved. This is also the first call in loading that builds the skin cache.
                var def = GetLuFeiDetailDataIsNotCurLuFeiReturnDef(data.curEyeGoodsListId, data.curSkinId, LuFeiDetailType.EyeBall);
                if (!data.curEyeGoodsListId.Equals(def.GoodListID)) {
                    data.curEyeGoodsListId = def.GoodListID;
                    isSave = true;
                }
            } else {
                data.curEyeGoodsListId = "";
            }
            var curEye2TexcutreId = jsonData["curEye2TexcutreId"];
            if (curEye2TexcutreId != null) {
                data.curEye2GoodsListId = curEye2TexcutreId.ToString();
                var def = GetLuFeiDetailDataIsNotCurLuFeiReturnDef(data.curEye2GoodsListId, data.curSkinId, LuFeiDetailType.EyeBall2);
                if (!data.curEye2GoodsListId.Equals(def.GoodListID)) {
                    data.curEye2GoodsListId = def.GoodListID;
                    isSave = true;
                }
            } else {
                data.curEye2GoodsListId = "";
            }
            var curMouthTexcutreId = jsonData["curMouthTexcutreId"];
            if (curMouthTexcutreId != null) {
                data.curMouthGoodsListId = curMouthTexcutreId.ToString();
                var def = GetLuFeiDetailDataIsNotCurLuFeiReturnDef(data.curMouthGoodsListId, data.curSkinId, LuFeiDetailType.Mouth);
                if (!data.curMouthGoodsListId.Equals(def.GoodListID)) {
                    data.curMouthGoodsListId = def.GoodListID;
                    isSave = true;
                }
            } else {
                data.curMouthGoodsListId = "";
            }
            var curEyeShadowTexcutreId = jsonData["curEyeShadowTexcutreId"];
            if (curEyeShadowTexcutreId != null) {
                data.curEyeShadowGoodsListId = curEyeShadowTexcutreId.ToString();
                var def = GetLuFeiDetailDataIsNotCurLuFeiReturnDef(data.curEyeShadowGoodsListId, data.curSkinId, LuFeiDetailType.EyeShadow);
                if (!data.curEyeShadowGoodsListId.Equals(def.GoodListID)) {
                    data.curEyeShadowGoodsListId = def.GoodListID;
                    isSave = true;
                }
            } else {
                data.curEyeShadowGoodsListId = "";
            }
            // 新增角色属性数据  --
            var isINNoADsInFreecoinForTest = jsonData["IsINNoADsInFreecoinForTest"];
            // Each flag is set only when present and parseable. A missing or malformed token
            // leaves whatever value a new RoleDetailData already has.
            if (isINNoADsInFreecoinForTest != null && bool.TryParse(isINNoADsInFreecoinForTest.ToString(), out var iSINNADsInFreecoinIFT)) {
                data.IsINNoADsInFreecoinForTest = iSINNADsInFreecoinIFT;
            }
            var isInTripleInFreecoinForTest = jsonData["IsINTripleInFreecoinForTest"];
            if (isInTripleInFreecoinForTest != null && bool.TryParse(isInTripleInFreecoinForTest.ToString(), out var iSTriInFreecoinInTest)) {
                data.IsINTripleInFreecoinForTest = iSTriInFreecoinInTest;
            }
            var isInNoAdsRebirthForTest = jsonData["IsINNoADsRebirthForTest"];
            if (isInNoAdsRebirthForTest != null && bool.TryParse(isInNoAdsRebirthForTest.ToString(), out var iSINNAdsRebirthInTest)) {
                data.IsINNoADsRebirthForTest = iSINNAdsRebirthInTest;
            }
            var isInInfinitePowerForTest = jsonData["isInfinitePowerForTest"];
            if (isInInfinitePowerForTest != null && bool.TryParse(isInInfinitePowerForTest.ToString(), out var iSInInfinPowForTest)) {
                data.isInfinitePowerForTest = iSInInfinPowForTest;
            }
            var isINNoINSTLlADs = jsonData["IsNoINSTLlADs"];
            if (isINNoINSTLlADs != null && bool.TryParse(isINNoINSTLlADs.ToString(), out var iSNoINTLADs)) {
                data.IsNoINSTLlADs = iSNoINTLADs;
            }
            var lastLvfGift = jsonData["lastLvfGift"];
            // NumberStyles.None accepts digits only, so values such as "-1" or " 5" fail to parse
            // and the field keeps its default.
            if (lastLvfGift != null && int.TryParse(lastLvfGift.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var LvfGift)) {
                data.lastLvfGift = LvfGift;
            }
            var isINfreePowerDeletTime = jsonData["IsFreePowerDeletTime"];
            if (isINfreePowerDeletTime != null && long.TryParse(isINfreePowerDeletTime.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var iNFDelTime)) {
                data.IsFreePowerDeletTime = iNFDelTime;
            }
            var isINNoADsInFreecoinDeletTime = jsonData["IsINNoADsInFreecoinDeletTime"];
            if (isINNoADsInFreecoinDeletTime != null && long.TryParse(isINNoADsInFreecoinDeletTime.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var iNFrDelTime)) {
                data.IsINNoADsInFreecoinDeletTime = iNFrDelTime;
            }
            var isInTripleInFrecoinDelTime = jsonData["IsTripleInFreecoinDeletTime"];
            if (isInTripleInFrecoinDelTime != null && long.TryParse(isInTripleInFrecoinDelTime.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var inTrFrcoDelTime)) {
                data.IsTripleInFreecoinDeletTime = inTrFrcoDelTime;
            }
            var isInNoADsRebirthDeltTime = jsonData["IsINNoADsRebirthDeletTime"];
            if (isInNoADsRebirthDeltTime != null && long.TryParse(isInNoADsRebirthDeltTime.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var iNAdsRbdelTime)) {
                data.IsINNoADsRebirthDeletTime = iNAdsRbdelTime;
            }
            var subscriptionType0DeltTime = jsonData["subscription_type0DeletTime"];
            if (subscriptionType0DeltTime != null && long.TryParse(subscriptionType0DeltTime.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var subsTy0dlTime)) {
                data.subscription_type0DeletTime = subsTy0dlTime;
            }
            // Unlike the flags above, a missing key here sets an explicit value: false for this
            // flag and IsSpecialLevelModel, and 1 for TaskTreeCurOpenLevel.
            var isGmeOver3timeRwardNoAD = jsonData["IsGameOver3timeRewardNoAD"];
            if (isGmeOver3timeRwardNoAD != null) {
                if (bool.TryParse(isGmeOver3timeRwardNoAD.ToString(), out var b)) {
                    data.IsGameOver3timeRewardNoAD = b;
                }
            } else {
                data.IsGameOver3timeRewardNoAD = false;
            }
            var taskTreeCurOpenLevel = jsonData["TaskTreeCurOpenLevel"];
            if (taskTreeCurOpenLevel != null) {
                if (int.TryParse(taskTreeCurOpenLevel.ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var tasktrlvl)) {
                    data.TaskTreeCurOpenLevel = tasktrlvl;
                }
            } else {
                data.TaskTreeCurOpenLevel = 1;
            }
            var isSpecialLevelModel = jsonData["IsSpecialLevelModel"];
            if (isSpecialLevelModel != null) {
                if (bool.TryParse(isSpecialLevelModel.ToString(), out var b)) {
                    data.IsSpecialLevelModel = b;
                }
            } else {
                data.IsSpecialLevelModel = false;
            }

            // The record is added before CheckCharactorLuFei runs, so the skin check sees a
            // character that is already registered.
            this.characterDetailDatas.Add(data.characterId, data);
            // 添加新的可穿戴皮肤
            if (CheckCharactorLuFei(data)) {
                isSave = true;
            }
        }

        if (isSave) {
            SaveCharactersData();
        }
    }

    /// <summary>
    /// For each skin of the character: a skin whose id appears in skinIds is marked owned, and a
    /// default-owned (MoRenOwn) skin that is not listed is appended with a ";" separator and marked
    /// owned. Returns true only when skinIds changed. Matching uses IndexOf, so an id that appears
    /// inside a longer listed id also counts as listed.
    /// </summary>
    private bool CheckCharactorLuFei(RoleDetailData ret) {
        var isSave = false;
        var datas = GetLuFeiDatas(ret.characterId);
        for (var i = 0; i < datas.Count; i++) {
            var data = datas[i];
            if (ret.skinIds.IndexOf(data.GoodListID) >= 0) {
                SetLuFeiIsYou(data);
            } else if (data.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn) {
                // 添加一个默认盲盒
                if (ret.skinIds.Length == 0) {
                    ret.skinIds += data.GoodListID;
                } else {
                    ret.skinIds += ";" + data.GoodListID;
                }
                isSave = true;

                SetLuFeiIsYou(data);
            }
        }
        return isSave;
    }
    // 当前角色信息记录
    public void SaveCharactersData(bool flushNow = true) {
        var allData = new RoleDetailData[characterDetailDatas.Count];
        var index = 0;
        foreach (var keyValue in characterDetailDatas) {
            allData[index++] = keyValue.Value;
        }
        var json = JsonConvert.SerializeObject(allData);
        SunnyPlayerPrefs.SetString(CHARACTER_DATA_KEY, json, flushNow);
    }

    /// <summary>
    /// Highest level among owned characters, or 0 when none are owned.
    /// </summary>
    public int GetMaxLevel() {
        var levelMax = 0;
        foreach (var keyValue in characterDetailDatas) {
            if (keyValue.Value.level > levelMax) {
                levelMax = keyValue.Value.level;
            }
        }
        return levelMax;
    }

    // CurSkinId
    public void SetDefaultCharacterIdRoleCurSkin(string SkinID) {
        GetCharacter(defaultCharacterId).curSkinId = SkinID;
        SaveCharactersData();
    }
    public void SetDefaultCharacterIdRoleCurLeftEyeGoodsListID(string GoodsListID) {
        SetDefaultCharacterIdRoleSkinChildGoodsListID(LuFeiDetailType.EyeBall, GoodsListID);
    }
    public void SetDefaultCharacterIdRoleCurRightEyeGoodsListID(string GoodsListID) {
        SetDefaultCharacterIdRoleSkinChildGoodsListID(LuFeiDetailType.EyeBall2, GoodsListID);
    }
    public void SetDefaultCharacterIdRoleCurMouthGoodsListID(string GoodsListID) {
        SetDefaultCharacterIdRoleSkinChildGoodsListID(LuFeiDetailType.Mouth, GoodsListID);
    }
    public void SetDefaultCharacterIdRoleCurEyeShadowGoodsListID(string GoodsListID) {
        SetDefaultCharacterIdRoleSkinChildGoodsListID(LuFeiDetailType.EyeShadow, GoodsListID);
    }
    /// <summary>
    /// Part types outside the four cases change nothing but still cause a save.
    /// </summary>
    private void SetDefaultCharacterIdRoleSkinChildGoodsListID(LuFeiDetailType dataType, string GoodsListID) {
        var defaultCharacter = GetCharacter(defaultCharacterId);
        switch (dataType) {
            case LuFeiDetailType.EyeShadow:
                defaultCharacter.curEyeShadowGoodsListId = GoodsListID;
                break;
            case LuFeiDetailType.EyeBall:
                defaultCharacter.curEyeGoodsListId = GoodsListID;
                break;
            case LuFeiDetailType.EyeBall2:
                defaultCharacter.curEye2GoodsListId = GoodsListID;
                break;
            case LuFeiDetailType.Mouth:
                defaultCharacter.curMouthGoodsListId = GoodsListID;
                break;
        }
        SaveCharactersData();
    }
    public string GetDefaultCharacterCurLeftEyeGoodsListID() {
        return GetDefaultCharacterCurSkinChildGoodsListID(LuFeiDetailType.EyeBall);
    }

    public string GetDefaultCharacterCurRightEyeGoodsListID() {
        return GetDefaultCharacterCurSkinChildGoodsListID(LuFeiDetailType.EyeBall2);
    }

    public string GetDefaultCharacterCurMouthGoodsListID() {
        return GetDefaultCharacterCurSkinChildGoodsListID(LuFeiDetailType.Mouth);
    }

    public string GetDefaultCharacterCurEyeShadowGoodsListID() {
        return GetDefaultCharacterCurSkinChildGoodsListID(LuFeiDetailType.EyeShadow);
    }

    /// <summary>
    /// Makes the selected character's stored part match the current skin's preferred part for the
    /// slot. A stored id that is empty or different is overwritten and saved, so the returned value
    /// is always the preferred id. For example, preferred mouth "m2" with stored "m5" rewrites the
    /// stored value to "m2" and returns "m2". A skin id missing from the cache falls back to
    /// "k000".
    /// </summary>
    private string GetDefaultCharacterCurSkinChildGoodsListID(LuFeiDetailType dataType) {
        var defaultCharacter = GetCharacter(defaultCharacterId);
        // An empty or "0" skin id is replaced by "k000" and saved before the lookup.
        if (string.IsNullOrEmpty(defaultCharacter.curSkinId) || defaultCharacter.curSkinId == "0") {
            defaultCharacter.curSkinId = "k000";
            SaveCharactersData();
        }
        string defaultstr;
        string currentstr = "";
        var data = GetLuFeiData(defaultCharacter.curSkinId);
        if (data == null) {//依然为null
            data = GetLuFeiData("k000");
        }
        switch (dataType) {
            case LuFeiDetailType.EyeShadow:
                defaultstr = data.DetailPreference.EyeShadow0.GoodListID;
                currentstr = defaultCharacter.curEyeShadowGoodsListId;
                if (string.IsNullOrEmpty(currentstr) || currentstr != defaultstr) {
                    SetDefaultCharacterIdRoleCurEyeShadowGoodsListID(defaultstr);
                    currentstr = defaultstr;
                }
                break;
            case LuFeiDetailType.EyeBall:
                // The left eye slot maps to EyeBalls1 and the right eye slot to EyeBalls3, the
                // same pairing used in RecordDefLuFei and
                // GetLuFeiDetailDataIsNotCurLuFeiReturnDef.
                defaultstr = data.DetailPreference.EyeBalls1.GoodListID;
                currentstr = defaultCharacter.curEyeGoodsListId;
                if (string.IsNullOrEmpty(currentstr) || currentstr != defaultstr) {
                    SetDefaultCharacterIdRoleCurLeftEyeGoodsListID(defaultstr);
                    currentstr = defaultstr;
                }
                break;
            case LuFeiDetailType.EyeBall2:
                defaultstr = data.DetailPreference.EyeBalls3.GoodListID;
                currentstr = defaultCharacter.curEye2GoodsListId;
                if (string.IsNullOrEmpty(currentstr) || currentstr != defaultstr) {
                    SetDefaultCharacterIdRoleCurRightEyeGoodsListID(defaultstr);
                    currentstr = defaultstr;
                }
                break;
            case LuFeiDetailType.Mouth:
                defaultstr = data.DetailPreference.Mouth2.GoodListID;
                currentstr = defaultCharacter.curMouthGoodsListId;
                if (string.IsNullOrEmpty(currentstr) || currentstr != defaultstr) {
                    SetDefaultCharacterIdRoleCurMouthGoodsListID(defaultstr);
                    currentstr = defaultstr;
                }
                break;
        }
        return currentstr;
    }

    //道具物品的Buff效果

    public void OwnItemSetBuff(string itemId, NewBuffType type, int AddCount) {
        if (type == NewBuffType.NoStatusBuff) {
            return;
        }

        if (OnBuffItemName == null) {
            OnBuffItemName = new List<string>();
        }

        if (OnBuffItemName.IndexOf(itemId) >= 0) {
            return;
        }
        OnBuffItemName.Add(itemId);

        // 当前人物Buff
        var curCharactorRoleSkinSeverData = GetDefaultCharacter();

        switch (type) {
            case NewBuffType.PreBuffAddATKNoAD:
                curCharactorRoleSkinSeverData.PreBuffAddATKNoADS = true;
                break;

            //护罚 HuFa   
            case NewBuffType.AddGetNurseBoxGailv:
                curCharactorRoleSkinSeverData.AddGetNurseBoxGailvBuff += AddCount;
                break;

            //寒冰 HanBing
            case NewBuffType.SummerBoxGailvMultiplier:
                curCharactorRoleSkinSeverData.SummerBoxGailvMultiplier += AddCount;
                break;

            //火球  HuoQiu
            case NewBuffType.ChristmasBoxGailvMultiplier:
                curCharactorRoleSkinSeverData.ChristmasBoxGailvMultiplier += AddCount;
                break;

            //吸血
            case NewBuffType.XiXue:
                curCharactorRoleSkinSeverData.XiXueOneBloodGailv += AddCount;
                break;

            //火力
            case NewBuffType.FeverAddATKBuff:
                // These two buffs are set to fixed values passed through FaLaoHuHang.JiaFaLao, and
                // AddCount is ignored for them.
                curCharactorRoleSkinSeverData.FeverAddATKBuff = FaLaoHuHang.JiaFaLao(886);
                break;

            //护甲
            case NewBuffType.HuGanAddBlood:
                curCharactorRoleSkinSeverData.HuGanAddBlood = FaLaoHuHang.JiaFaLao(234);
                break;

            case NewBuffType.AddZhanChangCoin:
                curCharactorRoleSkinSeverData.AddZhanChangCoinBuff += AddCount;
                break;
            case NewBuffType.AddZhanChangGem:
                curCharactorRoleSkinSeverData.AddZhanChangGemBuff += AddCount;
                break;
            case NewBuffType.AddFreeCoin:
                curCharactorRoleSkinSeverData.AddFreeCoinBuff += AddCount;
                break;
            case NewBuffType.AddMaxEventTicks:
                curCharactorRoleSkinSeverData.AddMaxEventTicks += AddCount;
                break;
            case NewBuffType.InjuredGetShield:
                curCharactorRoleSkinSeverData.InjuredGetShield += AddCount;
                break;
            case NewBuffType.AddElectricKniefTimes:
                curCharactorRoleSkinSeverData.AddElectricKniefTimes += AddCount;
                break;
            case NewBuffType.AddShieldTimes:
                curCharactorRoleSkinSeverData.AddShieldTimes += AddCount;
                break;
        }
    }

    /// <summary>
    /// Undoes OwnItemSetBuff for an item that was applied; other item ids return early. Counters
    /// are lowered by AddCount but never below 0: 8 minus 5 leaves 3, while 5 minus 5 and 3 minus 5
    /// both give 0. Callers should pass the same AddCount that was used when the buff was applied.
    /// </summary>
    public void ResetItemBuff(string itemId, NewBuffType type, int AddCount) {
        if (type == NewBuffType.NoStatusBuff) {
            return;
        }

        if (OnBuffItemName == null) {
            OnBuffItemName = new List<string>();
        }

        if (OnBuffItemName.IndexOf(itemId) < 0) {
            return;
        }

        OnBuffItemName.Remove(itemId);

        // 当前人物Buff
        var curCharactorRoleSkinSeverData = GetDefaultCharacter();

        switch (type) {
            case NewBuffType.PreBuffAddATKNoAD:
                curCharactorRoleSkinSeverData.PreBuffAddATKNoADS = false;
                break;

            //护罚 HuFa   
            case NewBuffType.AddGetNurseBoxGailv:
                if (curCharactorRoleSkinSeverData.AddGetNurseBoxGailvBuff > AddCount) {
                    curCharactorRoleSkinSeverData.AddGetNurseBoxGailvBuff -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddGetNurseBoxGailvBuff = 0;
                }
                break;

            //寒冰 HanBing
            case NewBuffType.SummerBoxGailvMultiplier:
                if (curCharactorRoleSkinSeverData.SummerBoxGailvMultiplier > AddCount) {
                    curCharactorRoleSkinSeverData.SummerBoxGailvMultiplier -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.SummerBoxGailvMultiplier = 0;
                }
                break;

            //火球  HuoQiu
            case NewBuffType.ChristmasBoxGailvMultiplier:
                if (curCharactorRoleSkinSeverData.ChristmasBoxGailvMultiplier > AddCount) {
                    curCharactorRoleSkinSeverData.ChristmasBoxGailvMultiplier -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.ChristmasBoxGailvMultiplier = 0;
                }
                break;

            //吸血
            case NewBuffType.XiXue:
                if (curCharactorRoleSkinSeverData.XiXueOneBloodGailv > AddCount) {
                    curCharactorRoleSkinSeverData.XiXueOneBloodGailv -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.XiXueOneBloodGailv = 0;
                }
                break;

            //火力
            case NewBuffType.FeverAddATKBuff:
                // The two fixed-value buffs are reset to their own fixed values through JiaFaLao
                // rather than by subtracting.
                curCharactorRoleSkinSeverData.FeverAddATKBuff = FaLaoHuHang.JiaFaLao(0);
                break;

            //护甲
            case NewBuffType.HuGanAddBlood:
                curCharactorRoleSkinSeverData.HuGanAddBlood = FaLaoHuHang.JiaFaLao(1);
                break;
            case NewBuffType.AddZhanChangCoin:
                if (curCharactorRoleSkinSeverData.AddZhanChangCoinBuff > AddCount) {
                    curCharactorRoleSkinSeverData.AddZhanChangCoinBuff -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddZhanChangCoinBuff = 0;
                }
                break;
            case NewBuffType.AddZhanChangGem:
                if (curCharactorRoleSkinSeverData.AddZhanChangGemBuff > AddCount) {
                    curCharactorRoleSkinSeverData.AddZhanChangGemBuff -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddZhanChangGemBuff = 0;
                }
                break;
            case NewBuffType.AddFreeCoin:
                if (curCharactorRoleSkinSeverData.AddFreeCoinBuff > AddCount) {
                    curCharactorRoleSkinSeverData.AddFreeCoinBuff -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddFreeCoinBuff = 0;
                }
                break;
            case NewBuffType.AddMaxEventTicks:
                if (curCharactorRoleSkinSeverData.AddMaxEventTicks > AddCount) {
                    curCharactorRoleSkinSeverData.AddMaxEventTicks -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddMaxEventTicks = 0;
                }
                break;
            case NewBuffType.InjuredGetShield:
                if (curCharactorRoleSkinSeverData.InjuredGetShield > AddCount) {
                    curCharactorRoleSkinSeverData.InjuredGetShield -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.InjuredGetShield = 0;
                }
                break;
            case NewBuffType.AddElectricKniefTimes:
                if (curCharactorRoleSkinSeverData.AddElectricKniefTimes > AddCount) {
                    curCharactorRoleSkinSeverData.AddElectricKniefTimes -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddElectricKniefTimes = 0;
                }
                break;
            case NewBuffType.AddShieldTimes:
                if (curCharactorRoleSkinSeverData.AddShieldTimes > AddCount) {
                    curCharactorRoleSkinSeverData.AddShieldTimes -= AddCount;
                } else {
                    curCharactorRoleSkinSeverData.AddShieldTimes = 0;
                }
                break;
        }
    }

    //检测当前角色是否有免广告的自由落体
    public bool IsNoADsFreeCoin() {
        // True when either flag is set on the selected character.
        return GetDefaultCharacter().IsINNoADsInFreecoin || GetDefaultCharacter().IsSubscription_Type0;
    }

    public int GetMaxDetialItemCount() {
        return MaxDetialItemCount;
    }

    /// <summary>
    /// Builds every skin and part cache in one pass over the skin configs. For each skin it handles
    /// eye shadow, eyeball and mouth configs: an existing part object is reused, or a new one is
    /// created with ownership from prefs. It then groups parts by their DetailType, updates the UI
    /// counters, remembers the configured default part and reconciles the stored part preference.
    /// </summary>
    void InitLuFeiDatas() {
        LuFeiDatas = new Dictionary<string, LuFeiData>();
        LuFeiDatasByCharacterId = new Dictionary<string, List<LuFeiData>>();
        MoRenLuFeiDatasByCharacterId = new Dictionary<string, LuFeiData>();
        LuFeiDetailDatas = new Dictionary<string, ILuFeiDetailData>();
        DressUpIsNew = new HashSet<string>();
        LuFeiDetailData_EyesShadow eyesShadowData_MoRen = null;
        LuFeiDetailData_Eyesball leftEyesData_MoRen = null;
        LuFeiDetailData_Eyesball rightEyesData_MoRen = null;
        LuFeiDetailData_Mouth mouthData_MoRen = null;
        // 创建角色数据、部件数据
        foreach (var item in this.configService.GetLuFeiConfigs()) {
            var data = new LuFeiData(item.Value);
            data.IsOwn = false;
            // The skin itself counts once in UILuFeiTotalCount, and each of its parts adds one
            // more below.
            AddUILuFeiTotalCount(data.CharacterId);
            data.LuFeiDetailDataList = new Dictionary<LuFeiDetailType, List<ILuFeiDetailData>>();
            // 眼影
            {
                var detailConfigs = configService.GetEyesShadowConfigs(data.GoodListID);
                if (MaxDetialItemCount < detailConfigs.Count) {
                    MaxDetialItemCount = detailConfigs.Count;
                }
                for (int i = 0; i < detailConfigs.Count; i++) {
                    if (!LuFeiDetailDatas.TryGetValue(detailConfigs[i].GoodListID, out ILuFeiDetailData detailData)) {
                        var _detailData = new LuFeiDetailData_EyesShadow(detailConfigs[i]);
                        var isown = dataService.GetSkinChildIsOwnInPrefs(_detailData.GoodListID);
                        // Parts unlocked by default are forced owned, and that ownership is
                        // written back to prefs so later reads agree.
                        if (!isown && _detailData.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn) {     // 眼影属于鲁菲配置的部件所以也要根据这个检测制片厂
                            isown = true;
                            dataService.SetSkinChildIsOwnInPrefs(_detailData.GoodListID, true);
                        }
                        _detailData.IsOwn = isown;
                        if (dataService.Get_DressUpIsNew(_detailData.GoodListID)) {
                            DressUpIsNew.Add(_detailData.GoodListID);
                        }
                        detailData = _detailData;
                        LuFeiDetailDatas.Add(_detailData.GoodListID, _detailData);
                    }

                    // Grouping uses the DetailType the part object reports, not the config list it
                    // came from.
                    if (!data.LuFeiDetailDataList.TryGetValue(detailData.DetailType, out List<ILuFeiDetailData> temp)) {
                        temp = new List<ILuFeiDetailData>();
                        data.LuFeiDetailDataList.Add(detailData.DetailType, temp);
                    }
                    temp.Add(detailData);
                    AddUILuFeiTotalCount(data.CharacterId);
                    // Owned counters are raised once per skin that lists the part, so a shared
                    // owned part counts under each of those skins.
                    if (detailData.IsOwn) {
                        AddUIOwnLuFeiYYCount(data.CharacterId);
                    }

                    //表示项目默认
                    if (detailData.GoodListID.Equals(data.MoRenYanYing)) {
                        var _eyesShadowData_MoRen = (detailData as LuFeiDetailData_EyesShadow);
                        if (_eyesShadowData_MoRen != null) {
                            eyesShadowData_MoRen = _eyesShadowData_MoRen;
                        }
                    }
                }
            }
            // 左眼睛
            {
                var detailConfigs = configService.GetEyesballConfigs(data.GoodListID);
                if (MaxDetialItemCount < detailConfigs.Count) {
                    MaxDetialItemCount = detailConfigs.Count;
                }
                for (int i = 0; i < detailConfigs.Count; i++) {
                    if (!LuFeiDetailDatas.TryGetValue(detailConfigs[i].GoodListID, out ILuFeiDetailData detailData)) {
                        var _detailData = new LuFeiDetailData_Eyesball(detailConfigs[i]);
                        var isown = dataService.GetSkinChildIsOwnInPrefs(_detailData.GoodListID);
                        if (!isown && _detailData.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn) {     // 眼球属于鲁菲配置的部件所以也要根据这个检测制片厂
                            isown = true;
                            dataService.SetSkinChildIsOwnInPrefs(_detailData.GoodListID, true);
                        }
                        _detailData.IsOwn = isown;
                        if (dataService.Get_DressUpIsNew(_detailData.GoodListID)) {
                            DressUpIsNew.Add(_detailData.GoodListID);
                        }
                        detailData = _detailData;
                        LuFeiDetailDatas.Add(_detailData.GoodListID, _detailData);
                    }

                    if (!data.LuFeiDetailDataList.TryGetValue(detailData.DetailType, out List<ILuFeiDetailData> temp)) {
                        temp = new List<ILuFeiDetailData>();
                        data.LuFeiDetailDataList.Add(detailData.DetailType, temp);
                    }

                    temp.Add(detailData);
                    AddUILuFeiTotalCount(data.CharacterId);
                    if (detailData.IsOwn) {
                        AddUIOwnLuVelveRenCount(data.CharacterId);
                    }

                    //表示项目默认
                    if (detailData.GoodListID.Equals(data.MoRenYanQiu)) {
                        var _leftEyesData_MoRen = (detailData as LuFeiDetailData_Eyesball);
                        if (_leftEyesData_MoRen != null) {
                            leftEyesData_MoRen = _leftEyesData_MoRen;
                            // The configured default eyeball serves as the default for both the
                            // left and the right eye.
                            rightEyesData_MoRen = _leftEyesData_MoRen;
                        }
                    }
                }
            }
            // 嘴巴
            {
                var detailConfigs = configService.GetMouthConfigs(data.GoodListID);
                if (MaxDetialItemCount < detailConfigs.Count) {
                    MaxDetialItemCount = detailConfigs.Count;
                }
                for (int i = 0; i < detailConfigs.Count; i++) {
                    if (!LuFeiDetailDatas.TryGetValue(detailConfigs[i].GoodListID, out ILuFeiDetailData detailData)) {
                        var _detailData = new LuFeiDetailData_Mouth(detailConfigs[i]);
                        var isown = dataService.GetSkinChildIsOwnInPrefs(_detailData.GoodListID);
                        if (!isown && _detailData.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn) {     // 嘴属于鲁菲配置的部件所以也要根据这个检测制片厂
                            isown = true;
                            dataService.SetSkinChildIsOwnInPrefs(_detailData.GoodListID, true);
                        }
                        _detailData.IsOwn = isown;
                        if (dataService.Get_DressUpIsNew(_detailData.GoodListID)) {
                            DressUpIsNew.Add(_detailData.GoodListID);
                        }
                        detailData = _detailData;
                        LuFeiDetailDatas.Add(_detailData.GoodListID, _detailData);
                    }
                    if (!data.LuFeiDetailDataList.TryGetValue(detailData.DetailType, out List<ILuFeiDetailData> temp)) {
                        temp = new List<ILuFeiDetailData>();
                        data.LuFeiDetailDataList.Add(detailData.DetailType, temp);
                    }
                    temp.Add(detailData);
                    AddUILuFeiTotalCount(data.CharacterId);
                    if (detailData.IsOwn) {
                        AddUIOwnLuFeiZuiCount(data.CharacterId);
                    }

                    //表示项目默认
                    if (detailData.GoodListID.Equals(data.MoRenZui)) {
                        var _mouthData_MoRen = (detailData as LuFeiDetailData_Mouth);
                        if (_mouthData_MoRen != null) {
                            mouthData_MoRen = _mouthData_MoRen;
                        }
                    }
                }
            }
            // 设置 DetailPreference
            {
                // 由服务器来设置 DetailPreference
                // 这里只做 人为设置 数据检测和同步
                var detailPreference = dataService.GetDetailPreferenceBySkinGoodsId(data.GoodListID);
                var changed = false;
                var eyesShadowData = default(LuFeiDetailData_EyesShadow);
                var leftEyesData = default(LuFeiDetailData_Eyesball);
                var rightEyesData = default(LuFeiDetailData_Eyesball);
                var mouthData = default(LuFeiDetailData_Mouth);
                if (detailPreference == null) {
                    changed = true;
                    eyesShadowData = eyesShadowData_MoRen;
                    leftEyesData = leftEyesData_MoRen;
                    rightEyesData = rightEyesData_MoRen;
                    mouthData = mouthData_MoRen;
                } else {
                    // 获取
                    eyesShadowData = GetLuFeiDetailDataByGoodsId(detailPreference[0]) as LuFeiDetailData_EyesShadow;
                    leftEyesData = GetLuFeiDetailDataByGoodsId(detailPreference[1]) as LuFeiDetailData_Eyesball;
                    mouthData = GetLuFeiDetailDataByGoodsId(detailPreference[2]) as LuFeiDetailData_Mouth;
                    if (detailPreference.Length > 3) {
                        rightEyesData = GetLuFeiDetailDataByGoodsId(detailPreference[3]) as LuFeiDetailData_Eyesball;
                    } else {
                        rightEyesData = leftEyesData;
                        changed = true;
                    }
                    // 检测
                    if (eyesShadowData == null || eyesShadowData.DetailType != LuFeiDetailType.EyeShadow || !data.SkinCanUseThisSkinChild(eyesShadowData)) {
                        eyesShadowData = eyesShadowData_MoRen;
                    }
                    if (leftEyesData == null || leftEyesData.DetailType != LuFeiDetailType.EyeBall || !data.SkinCanUseThisSkinChild(leftEyesData)) {
                        leftEyesData = leftEyesData_MoRen;
                    }
                    if (mouthData == null || mouthData.DetailType != LuFeiDetailType.Mouth || !data.SkinCanUseThisSkinChild(mouthData)) {
                        mouthData = mouthData_MoRen;
                    }
                    if (rightEyesData == null || rightEyesData.DetailType != LuFeiDetailType.EyeBall || !data.SkinCanUseThisSkinChild(rightEyesData)) {
                        rightEyesData = rightEyesData_MoRen;
                    }
                    // 同步给服务器
                    if (!changed) {
                        // Index 3 is only read when changed is still false, which means the stored
                        // array has more than three entries.
                        if (eyesShadowData.GoodListID != detailPreference[0]
                        || leftEyesData.GoodListID != detailPreference[1]
                        || mouthData.GoodListID != detailPreference[2]
                        || rightEyesData.GoodListID != detailPreference[3]) {
                            changed = true;
                        }
                    }
                }
                // 写入数据
                data.DetailPreference = new LuFeiDetailPreference(eyesShadowData, leftEyesData, mouthData, rightEyesData);
                // Writes back to LuFeiDataService only when something differed from what was
                // stored.
                if (changed) {
                    dataService.SetDetailPreference(data);
                }
            }
            if (data.IsMoRen) {
                MoRenLuFeiDatasByCharacterId[data.CharacterId] = data;
            }
            // Add throws if two skin configs share a GoodListID.
            LuFeiDatas.Add(data.GoodListID, data);
            if (!LuFeiDatasByCharacterId.TryGetValue(data.CharacterId, out List<LuFeiData> dataList)) {
                dataList = new List<LuFeiData>();
                LuFeiDatasByCharacterId.Add(data.CharacterId, dataList);
            }
            dataList.Add(data);
        }
    }

    /// <summary>
    /// 记录获取的皮肤到本地存储
    /// </summary>
    /// <param name="LuFeiData"></param>
    void RecordGetLuFei(LuFeiData LuFeiData) {
        var data = GetCharacter(LuFeiData.CharacterId);
        if (data != null && data.skinIds.IndexOf(LuFeiData.GoodListID) < 0) {
            if (data.skinIds.Length <= 0) {
                data.skinIds = LuFeiData.GoodListID;
            } else {
                data.skinIds += ";" + LuFeiData.GoodListID;
            }
            SaveCharactersData();
            // 头像数据更改
            SetLuFeiIsYou(LuFeiData);
        }
    }

    /// <summary>
    /// The owned counter rises only when IsOwn changes from false to true, so repeated calls for
    /// the same skin count it once.
    /// </summary>
    void SetLuFeiIsYou(LuFeiData luFeiData) {
        if (luFeiData != null && !luFeiData.IsOwn) {
            luFeiData.IsOwn = true;
            AddOwnLuFeiCount(luFeiData.CharacterId);
        }
    }

    /// <summary>
    /// Each counter helper creates its dictionary lazily and starts a character's count at 1 on
    /// first use.
    /// </summary>
    void AddOwnLuFeiCount(string characterId) {
        if (UIOwnLuFeiCount == null) {
            UIOwnLuFeiCount = new Dictionary<string, int>();
        }
        if (UIOwnLuFeiCount.ContainsKey(characterId)) {
            UIOwnLuFeiCount[characterId]++;
        } else {
            UIOwnLuFeiCount.Add(characterId, 1);
        }
    }

    void AddUIOwnLuFeiZuiCount(string characterId) {
        if (UIOwnLuFeiZuiCount == null) {
            UIOwnLuFeiZuiCount = new Dictionary<string, int>();
        }
        if (UIOwnLuFeiZuiCount.ContainsKey(characterId)) {
            UIOwnLuFeiZuiCount[characterId]++;
        } else {
            UIOwnLuFeiZuiCount.Add(characterId, 1);
        }
    }

    void AddUIOwnLuVelveRenCount(string characterId) {
        if (UIOwnLuVelveRenCount == null) {
            UIOwnLuVelveRenCount = new Dictionary<string, int>();
        }
        if (UIOwnLuVelveRenCount.ContainsKey(characterId)) {
            UIOwnLuVelveRenCount[characterId]++;
        } else {
            UIOwnLuVelveRenCount.Add(characterId, 1);
        }
    }

    void AddUIOwnLuFeiYYCount(string characterId) {
        if (UIOwnLuFeiYYCount == null) {
            UIOwnLuFeiYYCount = new Dictionary<string, int>();
        }
        if (UIOwnLuFeiYYCount.ContainsKey(characterId)) {
            UIOwnLuFeiYYCount[characterId]++;
        } else {
            UIOwnLuFeiYYCount.Add(characterId, 1);
        }
    }

    void AddUILuFeiTotalCount(string characterId) {
        if (UILuFeiTotalCount == null) {
            UILuFeiTotalCount = new Dictionary<string, int>();
        }
        if (UILuFeiTotalCount.ContainsKey(characterId)) {
            UILuFeiTotalCount[characterId]++;
        } else {
            UILuFeiTotalCount.Add(characterId, 1);
        }
    }

    /// <summary>
    /// Per-character counts for the UI. InitLuFeiDatas, SetLuFeiIsYou and SetLuFeiDetailIsOwn fill
    /// them, and this class only ever increments them.
    /// </summary>
    Dictionary<string, int> UIOwnLuFeiCount;
    Dictionary<string, int> UIOwnLuFeiZuiCount;
    Dictionary<string, int> UIOwnLuVelveRenCount;
    Dictionary<string, int> UIOwnLuFeiYYCount;
    Dictionary<string, int> UILuFeiTotalCount;
    /// <summary>
    /// Each counter getter returns 0 when the dictionary is not built yet or the character has no
    /// entry; none of them triggers InitLuFeiDatas.
    /// </summary>
    public int GetUIOwnLuFeiCount(string characterId) {
        if (UIOwnLuFeiCount == null) {
            return 0;
        }
        if (UIOwnLuFeiCount.ContainsKey(characterId)) {
            return UIOwnLuFeiCount[characterId];
        } else {
            return 0;
        }
    }

    public int GetUIOwnLuFeiZuiCount(string characterId) {
        if (UIOwnLuFeiZuiCount == null) {
            return 0;
        }
        if (UIOwnLuFeiZuiCount.ContainsKey(characterId)) {
            return UIOwnLuFeiZuiCount[characterId];
        } else {
            return 0;
        }
    }

    public int GetUIOwnLuVelveRenCount(string characterId) {
        if (UIOwnLuVelveRenCount == null) {
            return 0;
        }
        if (UIOwnLuVelveRenCount.ContainsKey(characterId)) {
            return UIOwnLuVelveRenCount[characterId];
        } else {
            return 0;
        }
    }

    public int GetUIOwnLuFeiYYCount(string characterId) {
        if (UIOwnLuFeiYYCount == null) {
            return 0;
        }
        if (UIOwnLuFeiYYCount.ContainsKey(characterId)) {
            return UIOwnLuFeiYYCount[characterId];
        } else {
            return 0;
        }
    }

    public int GetUILuFeiTotalCount(string characterId) {
        if (UILuFeiTotalCount == null) {
            return 0;
        }
        if (UILuFeiTotalCount.ContainsKey(characterId)) {
            return UILuFeiTotalCount[characterId];
        } else {
            return 0;
        }
    }

    public void RecordGetLuFei(string skinId) {
        RecordGetLuFei(GetLuFeiData(skinId));
    }

    /// <summary>
    /// An empty id means the selected character. An empty curSkinId is set to "k000" in memory
    /// only, without saving. The character must be owned, because the record is used without a null
    /// check.
    /// </summary>
    public LuFeiData GetCharacterDefaultLuFei(string characterId = "") {
        if (string.IsNullOrEmpty(characterId)) {
            characterId = GetdefaultCharacterId();
        }
        var data = GetCharacter(characterId);
        if (string.IsNullOrEmpty(data.curSkinId)) {
            data.curSkinId = "k000";
        }
        return GetLuFeiData(data.curSkinId);
    }

    /// <summary>
    /// 检测是否拥有鲁菲
    /// </summary>
    /// <param name="LuFeiData"></param>
    /// <returns></returns>
    public bool CheckIsGet(LuFeiData LuFeiData) {
        var data = GetCharacter(LuFeiData.CharacterId);
        if (data == null) {
            Debug.LogError("这个皮肤没有对应的角色，是不是配错了？角色ID===" + LuFeiData.CharacterId);
        } else {
            if (data.skinIds != null) {
                LuFeiData.IsOwn = data.skinIds.IndexOf(LuFeiData.GoodListID) >= 0;
            } else {
                LuFeiData.IsOwn = false;
            }
        }
        return LuFeiData.IsOwn;
    }

    /// <summary>
    /// 记录默认装备的鲁菲
    /// </summary>
    /// <param name="luFeiId"></param>
    public void RecordDefLuFei(string luFeiId) {
        RecordDefLuFei(GetLuFeiData(luFeiId));
    }

    /// <summary>
    /// Equips the skin and copies its preferred eye shadow, left eye and mouth into the character
    /// record before saving. curEye2GoodsListId is left as it was.
    /// </summary>
    public void RecordDefLuFei(LuFeiData luFeiData) {
        var data = GetCharacter(luFeiData.CharacterId);
        if (data != null) {
            data.curSkinId = luFeiData.GoodListID;
            data.curEyeGoodsListId = luFeiData.DetailPreference.EyeBalls1.GoodListID;
            data.curEyeShadowGoodsListId = luFeiData.DetailPreference.EyeShadow0.GoodListID;
            data.curMouthGoodsListId = luFeiData.DetailPreference.Mouth2.GoodListID;
            SaveCharactersData();
        }
    }

    /// <summary>
    /// Builds the cache if needed, and treats an empty id as the selected character. Returns the
    /// cached list itself, so changes to it alter the cache; returns null for a character with no
    /// skins.
    /// </summary>
    public List<LuFeiData> GetLuFeiDatas(string characterId = "") {
        if (LuFeiDatasByCharacterId == null) {
            InitLuFeiDatas();
        }
        if (string.IsNullOrEmpty(characterId)) {
            characterId = GetdefaultCharacterId();
        }
        if (LuFeiDatasByCharacterId.TryGetValue(characterId, out List<LuFeiData> temp)) {
            return temp;
        }
        return null;
    }

    public LuFeiData GetLuFeiData(string id) {
        if (LuFeiDatas == null) {
            InitLuFeiDatas();
        }
        if (LuFeiDatas.TryGetValue(id, out LuFeiData temp)) {
            return temp;
        }
        return null;
    }

    /// <summary>
    /// An empty id returns null straight away, without building the cache.
    /// </summary>
    public ILuFeiDetailData GetLuFeiDetailDataByGoodsId(string detailGoodsId) {
        if (string.IsNullOrEmpty(detailGoodsId)) {
            return null;
        }
        if (LuFeiDetailDatas == null) {
            InitLuFeiDatas();
        }
        if (LuFeiDetailDatas.TryGetValue(detailGoodsId, out ILuFeiDetailData temp)) {
            return temp;
        }
        return null;
    }

    public bool GetSecondGetWay(string luFeiId, out ItemUnlockConfig getWay) {
        return configService.GetSecondGetWay(luFeiId, out getWay);
    }

    /// <summary>
    /// 获取部件，部件与皮肤匹配不上则返回null
    /// 或部件类型不一致，则根据类型返回 皮肤的默认设置
    /// </summary>
    /// <param name="detailGoodsId"></param>
    /// <param name="skinGoodsId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public ILuFeiDetailData GetLuFeiDetailDataIsNotCurLuFeiReturnDef(string detailGoodsId, string skinGoodsId, LuFeiDetailType type) {
        var luFeiData = GetLuFeiData(skinGoodsId);
        var detailData = GetLuFeiDetailDataByGoodsId(detailGoodsId);
        var isDef = false;
        if (!luFeiData.SkinCanUseThisSkinChild(detailData)) {
            isDef = true;
        } else {
            isDef = detailData.DetailType != type;
        }
        if (isDef) {
            switch (type) {
                case LuFeiDetailType.EyeShadow: {
                        detailData = luFeiData.DetailPreference.EyeShadow0;
                        break;
                    }
                case LuFeiDetailType.EyeBall: {
                        detailData = luFeiData.DetailPreference.EyeBalls1;
                        break;
                    }
                case LuFeiDetailType.EyeBall2: {
                        detailData = luFeiData.DetailPreference.EyeBalls3;
                        break;
                    }
                case LuFeiDetailType.Mouth: {
                        detailData = luFeiData.DetailPreference.Mouth2;
                        break;
                    }
                default: {
                        detailData = null;
                        break;
                    }
            }
        }
        return detailData;
    }

    /// <summary>
    /// Reads the stored flag through LuFeiDataService, not the cached IsOwn of the part object.
    /// </summary>
    public bool GetLuFeiDetailIsOwn(string detailId) {
        return dataService.GetSkinChildIsOwnInPrefs(detailId);
    }

    public void SetLuFeiDetailIsOwn(string detailId, string YouBu, string characterId = "", bool isFlush = true) {
        //接法老
        bool flag = false; //判断是否被篡改的标志
        // The callback passed to DecrypToInt sets flag and reports YouBu through ShowYouCHEATme.
        // Ownership is granted only when that callback did not run and the decoded number equals
        // 9999.
        int num2 = GanSiNiGeSB.DecrypToInt(YouBu, delegate {
            GameGate.sharedInstance.ShowYouCHEATme("xiuGaiTaoZhuangowner===" + YouBu);
            flag = true;
        });
        bool isOwn = !flag && num2 == 9999;
        var data = GetLuFeiDetailDataByGoodsId(detailId);
        data.IsOwn = isOwn;
        if (string.IsNullOrEmpty(characterId)) {
            characterId = GetdefaultCharacterId();
        }
        // Raises the owned counter that matches the part's type; EyeBall2 parts have no counter
        // here.
        switch (data.DetailType) {
            case LuFeiDetailType.EyeShadow: {
                    AddUIOwnLuFeiYYCount(characterId);
                    break;
                }
            case LuFeiDetailType.EyeBall: {
                    AddUIOwnLuVelveRenCount(characterId);
                    break;
                }
            case LuFeiDetailType.Mouth: {
                    AddUIOwnLuFeiZuiCount(characterId);
                    break;
                }
        }
        // The cached part object and the stored flag receive the same value; isFlush is passed on
        // to LuFeiDataService.
        dataService.SetSkinChildIsOwnInPrefs(detailId, isOwn, isFlush);
    }

    /// <summary>
    /// Ignored entirely when the skin cannot use the part. An EyeBall part fills both eye slots. A
    /// type with no case here changes no slot, but the preference is still written back.
    /// </summary>
    public void SetDetailPreference(LuFeiData luFeiDeta, ILuFeiDetailData detailData) {
        if (luFeiDeta.SkinCanUseThisSkinChild(detailData)) {
            switch (detailData.DetailType) {
                case LuFeiDetailType.EyeShadow: {
                        luFeiDeta.DetailPreference.EyeShadow0 = detailData as LuFeiDetailData_EyesShadow;
                        break;
                    }
                case LuFeiDetailType.EyeBall: {
                        luFeiDeta.DetailPreference.EyeBalls1 = detailData as LuFeiDetailData_Eyesball;
                        luFeiDeta.DetailPreference.EyeBalls3 = detailData as LuFeiDetailData_Eyesball;
                        break;
                    }
                case LuFeiDetailType.Mouth: {
                        luFeiDeta.DetailPreference.Mouth2 = detailData as LuFeiDetailData_Mouth;
                        break;
                    }
            }
            dataService.SetDetailPreference(luFeiDeta);
        }
    }

    /// <summary>
    /// The single-slot setters below follow the same rule: the slot is set and written back only
    /// when the skin can use the part, and the right eye setter touches EyeBalls3 alone.
    /// </summary>
    public void SetDetailPreference_EyesShadow(LuFeiData luFeiDeta, LuFeiDetailData_EyesShadow detailData) {
        if (luFeiDeta.SkinCanUseThisSkinChild(detailData)) {
            luFeiDeta.DetailPreference.EyeShadow0 = detailData;
            dataService.SetDetailPreference(luFeiDeta);
        }
    }
    public void SetDetailPreference_LeftEyeBall(LuFeiData luFeiDeta, LuFeiDetailData_Eyesball detailData) {
        if (luFeiDeta.SkinCanUseThisSkinChild(detailData)) {
            luFeiDeta.DetailPreference.EyeBalls1 = detailData;
            dataService.SetDetailPreference(luFeiDeta);
        }
    }
    public void SetDetailPreference_RightEyeBall(LuFeiData luFeiDeta, LuFeiDetailData_Eyesball detailData) {
        if (luFeiDeta.SkinCanUseThisSkinChild(detailData)) {
            luFeiDeta.DetailPreference.EyeBalls3 = detailData;
            dataService.SetDetailPreference(luFeiDeta);
        }
    }
    public void SetDetailPreference_Mouth(LuFeiData luFeiDeta, LuFeiDetailData_Mouth detailData) {
        if (luFeiDeta.SkinCanUseThisSkinChild(detailData)) {
            luFeiDeta.DetailPreference.Mouth2 = detailData;
            dataService.SetDetailPreference(luFeiDeta);
        }
    }

    /// <summary>
    /// No usability check is made here. The left-eye id fills both eye slots, and an unknown or
    /// mistyped id leaves that slot null. The skin id must exist in the cache.
    /// </summary>
    public void SetDetailPreference(string luFeiId, string EyeShadow0, string EyeBalls1, string Mouth2) {
        var data = GetLuFeiData(luFeiId);
        data.DetailPreference.EyeShadow0 = GetLuFeiDetailDataByGoodsId(EyeShadow0) as LuFeiDetailData_EyesShadow;
        data.DetailPreference.EyeBalls1 = GetLuFeiDetailDataByGoodsId(EyeBalls1) as LuFeiDetailData_Eyesball;
        data.DetailPreference.EyeBalls3 = GetLuFeiDetailDataByGoodsId(EyeBalls1) as LuFeiDetailData_Eyesball;
        data.DetailPreference.Mouth2 = GetLuFeiDetailDataByGoodsId(Mouth2) as LuFeiDetailData_Mouth;
        dataService.SetDetailPreference(data);
    }

    /// <summary>
    /// 获取当前皮肤哪个部件是最新的
    /// </summary>
    /// <param name="goodListID"></param>
    /// <returns></returns>
    public bool Get_DressUpIsNew(string goodListID) {
        // Reads the in-memory set built by InitLuFeiDatas.
        return DressUpIsNew.Contains(goodListID);
    }
    /// <summary>
    /// Writes to LuFeiDataService only when the set actually changes, so repeated calls with the
    /// same flag do not rewrite prefs.
    /// </summary>
    public void Save_DressUpIsNew(string goodListID, bool isNew, bool isFlush = true) {
        if (isNew) {
            if (DressUpIsNew.Add(goodListID)) {
                dataService.Save_DressUpIsNew(goodListID, true, isFlush);
            }
        } else if (DressUpIsNew.Remove(goodListID)) {
            dataService.Save_DressUpIsNew(goodListID, false, isFlush);
        }
    }
    public string GetRandomLuFeiChangeAnima() {
        // The int overload of Random.Range excludes its upper bound, so the index runs over every
        // entry of AllLuFeiAnima.
        return this.AllLuFeiAnima[UnityEngine.Random.Range(0, AllLuFeiAnima.Length)];
    }

    public bool HaveNewLuFeiDetail {
        // False before the skin cache exists, even if stored new flags are present.
        get { return DressUpIsNew != null && DressUpIsNew.Count > 0; }
    }

    /// <summary>
    /// True when some unowned skin's unlock condition is already met. For LoginDays, a cost of "7"
    /// with 9 total login days counts. For Dark, the mode level given by the cost must be complete.
    /// UIUnlockCost is parsed as an int for every unowned skin whatever its unlock type, and the
    /// scan stops at the first match.
    /// </summary>
    public bool HaveNewLuFei {
        get {
            if (LuFeiDatasByCharacterId == null) {
                InitLuFeiDatas();
            }
            var result = false;
            foreach (var item in LuFeiDatasByCharacterId) {
                for (int i = 0; i < item.Value.Count; i++) {
                    if (!item.Value[i].IsOwn) {
                        var values = int.Parse(item.Value[i].UnlockConfig.UIUnlockCost);
                        switch (item.Value[i].UnlockConfig.UnlockType) {
                            case ItemUnlockType.LoginDays: {
                                    result = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays() >= values;
                                    break;
                                }
                            case ItemUnlockType.Dark: {
                                    result = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetDarkModeLevelisCompelet(values);
                                    break;
                                }
                        }
                        if (result) {
                            break;
                        }
                    }
                }
                if (result) {
                    break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Animation names that GetRandomLuFeiChangeAnima picks from.
    /// </summary>
    string[] AllLuFeiAnima = new string[] { "c00_skin", "c00_skin1", "c00_skin2", "c00_skin3", "c00_skin4" };

}
