/*
 * Declares shared type definitions with no executable bodies: plain enums, a few delegate
 * signatures, two small callback-carrying structs, and interfaces that other code implements. Most
 * enums take implicit numbers from zero in declaration order, so inserting or reordering a member
 * shifts every later value and changes any number already stored or compared. Some enums fix their
 * numbers explicitly or use single-bit values so they can be combined. A few attach
 * System.ComponentModel Description text, which is metadata readable only through reflection and
 * has no effect on the numeric values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Implicit numbering gives EyeShadow 0 through Unkown 5, so EyeBall2, placed after Cheek, is 4 and
/// Unkown stays last as the highest value.
/// </summary>
public enum LuFeiDetailType
{
    /// <summary>
    /// 眼影
    /// </summary>
    EyeShadow,

    /// <summary>
    /// 眼球
    /// </summary>
    EyeBall,

    /// <summary>
    /// 嘴
    /// </summary>
    Mouth,

    /// <summary>
    /// 腮
    /// </summary>
    Cheek,

    EyeBall2,

    /// <summary>
    /// 未知
    /// </summary>
    Unkown
}

/// <summary>
/// None is 0 and is therefore the default value of an uninitialised LvJingType field; the remaining
/// members run from HueSatur 1 to Negative 10.
/// </summary>
public enum LvJingType
{
    None,
    HueSatur,
    BleachBypass,
    VintageFast,
    Grayscale,
    HueFocus,
    RadialBlur,
    Pixelate,
    GaussianBlur,
    AnalogTV,
    Negative,
}

/// <summary>
/// Shapes only are fixed here: the first getter maps a string key to a list of MagicMonsterInfo,
/// the second maps string to string, and the third nests two string-keyed levels ending in lists of
/// Unity Vector3 points.
/// </summary>
public interface MagicMonsterInfoService
{
    void InitMagicMonsterInfo();

    IDictionary<string, List<MagicMonsterInfo>> GetMagicChildDic();

    IDictionary<string, string> GetMagicMonsterChildRandomDic();

    IDictionary<string, IDictionary<string, List<Vector3>>> GetMagicMontserPointDic();
}

public enum MarketSaleItemCostType
{
    COIN,
    DIAMOND,
    WATCHAD,
    YRCOIN
}

public enum MarketSaleType
{
    WeaponSale,
    MarketLiBao,
    RichIcon
}

/// <summary>
/// None is 0, so a default-initialised MissionCountingRules field reads as None rather than any
/// counting mode.
/// </summary>
public enum MissionCountingRules
{
    None,
    Collect,
    Best,
    InGameCollect,
    InGameBest
}

/// <summary>
/// The 49 kill members come first and occupy values 0 to 48, grouped by monster kind in blocks of
/// seven (All, Up, Left, Right, Down, AOE, CaiTou); for example AllKillFlyMonster is 14 and
/// CaiTouKillFlyMonster is 20.
/// </summary>
public enum MissionType
{
    AllKillAnyMonster,
    UpKillAnyMonster,
    LeftKillAnyMonster,
    RightKillAnyMonster,
    DownKillAnyMonster,
    AOEKillAnyMonster,
    CaiTouKillAnyMonster,
    AllKillNormalMonster,
    UpKillNormalMonster,
    LeftKillNormalMonster,
    RightKillNormalMonster,
    DownKillNormalMonster,
    AOEKillNormalMonster,
    CaiTouKillNormalMonster,
    AllKillFlyMonster,
    UpKillFlyMonster,
    LeftKillFlyMonster,
    RightKillFlyMonster,
    DownKillFlyMonster,
    AOEKillFlyMonster,
    CaiTouKillFlyMonster,
    AllKillHuDunMonster,
    UpKillHuDunMonster,
    LeftKillHuDunMonster,
    RightKillHuDunMonster,
    DownKillHuDunMonster,
    AOEKillHuDunMonster,
    CaiTouKillHuDunMonster,
    AllKillMagicMonster,
    UpKillMagicMonster,
    LeftKillMagicMonster,
    RightKillMagicMonster,
    DownKillMagicMonster,
    AOEKillMagicMonster,
    CaiTouKillMagicMonster,
    AllKillThiefMonster,
    UpKillThiefMonster,
    LeftKillThiefMonster,
    RightKillThiefMonster,
    DownKillThiefMonster,
    AOEKillThiefMonster,
    CaiTouKillThiefMonster,
    AllKillHugeMonster,
    UpKillHugeMonster,
    LeftKillHugeMonster,
    RightKillHugeMonster,
    DownKillHugeMonster,
    AOEKillHugeMonster,
    CaiTouKillHugeMonster,
    Pefect,
    Comobo,
    TopCombo,
    JoinEvent,
    Score,
    UseSpeedUpTimes,
    GetWeapon,
    GetEquipment,
    TryEquipment,
    GetHair,
    GetCoin,
    CostCoin,
    GetDiamond,
    CostDiamond,
    GetHushiBox,
    GetYuRenCoin,
    ReliveTimes,
    Travel,
    GetGameTool,
    CompleteLevelFullBlood,
    EnterFeverTimes,
    GetWhiteWeapon,
    GetGreenWeapon,
    GetBlueWeapon,
    GetPurpleWeapon,
    GetGoldWeapon,
    FixGender,
    JoinGoldCity,
    JoinNormal,
    JoinDark,
    DarkMaxLevel,
    GoldCityMaxLevel,
    WeaponAtk,
    WeaponBorken,
    WatchAD,
    DailyLogin,
    OpenHalidayChest,
    OpenSBox,
    OpenABox,
    OpenBBox,
    OpenCBox,
    RoleLevel,
    ScoreMultiplier,
    GetAvatar,
    Login
}

/// <summary>
/// The Description strings are Chinese labels read only through reflection; the enum's numbers come
/// purely from order, so IDEL is 0, WARNING 8 and NONE 17.
/// </summary>
public enum MonsterState
{
    [Description("静止")]
    IDEL,
    [Description("前进运动中??")]
    ADVANCE,
    [Description("攻击")]
    ATTACKING,
    [Description("被击退")]
    BEATTACKBACK,
    [Description("被撞退")]
    BEHITBACK,
    [Description("死亡后退")]
    DIEBACK,
    [Description("踩头死亡后退")]
    TREADDIEBACK,
    [Description("死亡")]
    IDE,
    [Description("警告")]
    WARNING,
    [Description("跑")]
    RUN,
    [Description("后跑")]
    SCARERUN,
    [Description("被击退后,起身攻击")]
    ATTACKGETUP,
    [Description("被撞退后,起身攻击")]
    HITGETUP,
    [Description("后退运动中")]
    SCAREBACK,
    [Description("静止Up??")]
    IDLECALLUP,
    [Description("跑的状态中??")]
    RUNCALLUP,
    [Description("重置静止??")]
    RESETIDLE,
    [Description("无状态")]
    NONE
}

/// <summary>
/// Numbering starts at 1, so the default value 0 of an uninitialised field matches none of the
/// three members.
/// </summary>
public enum MonsterTextureType
{
    M14_armor_t = 1,
    M14_t = 2,
    M_t = 3
}

public enum MonsterType
{
    NormalMonster,
    DuiGuai,
    FlyGuai,
    ThiefGuai,
    FaShiGuai,
    JuGuai
}

public enum MonsterXingXiangType
{
    Monster,
    GoodSnowMan,
    BadSnowMan,
    Xiong
}

public enum MsgInfoShowConditionType
{
    SignDistanceDay,
    LoginDay,
    Recharge,
    Version
}

/// <summary>
/// Embeds an ObjectPoolIniteCallBackData by value and adds a typed index plus a two-argument
/// callback taking the GameObject and that index. Copying this struct copies the embedded struct's
/// fields, but its delegate and HashSet fields are references, so all copies still point to the
/// same callback and set.
/// </summary>
public struct MutileObjectPoolIniteCallBackData<T>
{
    public ObjectPoolIniteCallBackData callBackData;
    public T index;
    public Action<GameObject, T> MutileCallBack;
}

public enum NetWorkType
{
    wifi,
    MOBILE34G,
    NoNetWork
}

/// <summary>
/// Every member has an explicit number, so inserting members elsewhere does not move existing
/// values; a new member needs its own unused number, currently 18 or above.
/// </summary>
public enum NewBuffType
{
    /// <summary>
    /// 随机道具,攻击,buff等去掉一些buff设置为none，防止列表变化影响之前的buff。
    /// </summary>
    NOTYPE = 0,
    AddFreeCoin = 1,
    AddZhanChangGem = 2,
    AddZhanChangCoin = 3,
    AddATK = 4,
    PreBuffAddATKNoAD = 5,
    XiXue = 6,
    AddGetNurseBoxGailv = 7,
    AddMaxEventTicks = 8,
    IsGameOver3timeRewardNoAD = 9,
    InjuredGetShield = 10,
    SummerBoxGailvMultiplier = 11,
    ChristmasBoxGailvMultiplier = 12,
    NoStatusBuff = 13,
    AddElectricKniefTimes = 14,
    AddShieldTimes = 15,
    FeverAddATKBuff = 16,
    HuGanAddBlood = 17,
}

/// <summary>
/// Shares several names with MonsterState but not their numbers: WARNING is 2 here and 8 there, and
/// IDE is 6 here and 7 there, so casting one enum to the other by number gives a different state.
/// </summary>
public enum NomarlMonsterState
{
    [Description("静止")]
    IDEL,
    [Description("前进运动中")]
    ADVANCE,
    [Description("预警")]
    WARNING,
    [Description("攻击")]
    ATTACKING,
    [Description("被击退")]
    BEATTACKBACK,
    [Description("被撞退")]
    BEHITBACK,
    [Description("死亡")]
    IDE,
    [Description("逃跑")]
    RUN,
    [Description("无状态")]
    NONE
}

/// <summary>
/// Holds a name, a float Z value, a single-argument GameObject callback and a HashSet of
/// GameObjects. As a struct it is copied on assignment, but the callback and set are reference
/// types, so copies share the same delegate and the same set instance.
/// </summary>
public struct ObjectPoolIniteCallBackData
{
    public string objName;
    public float bornZ;
    public Action<GameObject> callBack;
    public HashSet<GameObject> usedPool;
}

public enum OpenBoxType
{
    Big,
    Small
}

public enum OpenChestMode
{
    OpenOnce,
    OpenTen,
    OpenAll
}

public enum PageType
{
    YuLan,
    Boss,
    Sale,
    DuiHuan
}

/// <summary>
/// Count is 6, which equals the number of members declared before it (Top through Weapon), so it
/// can serve as a loop bound over those parts; Unknow follows at 7 and lies outside that range.
/// </summary>
public enum PartIndexType
{
    Top,
    Gloves,
    Bottom,
    Boots,
    Hair,
    Weapon,
    Count,
    Unknow
}

public enum PeiYinType
{
    SimpleCN,
    EN
}

/// <summary>
/// NONE is declared last and so is 18, not 0; the default value of an uninitialised field is gg.
/// </summary>
public enum PlatformName
{
    gg,
    gc,
    dy,
    tt,
    phone,
    fb,
    vivo,
    oppo,
    xiaomi,
    huawei,
    bilibili,
    apple,
    email,
    naver,
    twitter,
    line,
    pg,
    vk,
    NONE
}

public enum PlayType
{
    Onece,
    Loop,
    PlayResuceBGM
}

/// <summary>
/// NOT_ATTACK sits in the middle at 6 rather than at 0, so a default-initialised field reads as
/// LEFT_ATTACK; FORWARD_ATTACK and UPDOWN_ATTACK follow at 7 and 8.
/// </summary>
public enum PlayerAttackStatus
{
    LEFT_ATTACK,
    RIGHT_ATTACK,
    JUMP_ATTACK,
    ROLL_ATTACK,
    TREAD_ATTACK,
    AOE_ATTACK,
    NOT_ATTACK,
    FORWARD_ATTACK,
    UPDOWN_ATTACK,
}

public enum PlayerInputType
{
    Up,
    Down,
    Left,
    Right
}

public enum PlayerRotate
{
    LEFT,
    RIGHT
}

public enum PressRotation
{
    LEFT,
    RIGHT,
    MIDDLE
}

public enum AlneNorIntlADType
{
    success,
    goldcity,
    besttravel
}

public enum AlnenorSType
{
    facebook,
    google,
    twiter,
    amazon,
    weixin,
    qq,
    huawei,
    oppo,
    vivo,
    mi,
    email,
    phone,
    adjust,
    password,
    idfa,
    others
}

public enum RebirthType
{
    Free,
    DianmondAD,
    Dianmond,
    AD,
    LowDianmondAD,
}

public enum RED_POINT
{
    HAIR,
    WEAPON,
    EQUIPMENT,
    SKIN,
}

public enum RenWuCollectType
{
    Max,
    Total
}

/// <summary>
/// Callback signature carrying the LeiLiRenWuType and the LeiLiRenWuConfigData of the entry it
/// reports on; it returns nothing.
/// </summary>
public delegate void RenWuJinDuCompleteCallBack(LeiLiRenWuType curType, LeiLiRenWuConfigData curRenWuConfig);

public enum RenWuState
{
    Complete,
    YiLingQuExp,
    JinXing
}

/// <summary>
/// The first 49 members follow the same kind-and-direction order as MissionType, so both enums give
/// the same numbers 0 to 48 for matching kill entries. From 52 onward the lists diverge:
/// MissionType has JoinEvent at 52 where this enum has LeiJiScore. None is declared last, at 107.
/// </summary>
public enum RenWuTargetType
{
    KillAnyMonster,
    UpKillAnyMonster,
    LeftKillAnyMonster,
    RightKillAnyMonster,
    DownKillAnyMonster,
    AOEKillAnyMonster,
    CaiTouKillAnyMonster,
    AllKillNormalMonster,
    UpKillNormalMonster,
    LeftKillNormalMonster,
    RightKillNormalMonster,
    DownKillNormalMonster,
    AOEKillNormalMonster,
    CaiTouKillNormalMonster,
    AllKillFlyMonster,
    UpKillFlyMonster,
    LeftKillFlyMonster,
    RightKillFlyMonster,
    DownKillFlyMonster,
    AOEKillFlyMonster,
    CaiTouKillFlyMonster,
    AllKillHuDunMonster,
    UpKillHuDunMonster,
    LeftKillHuDunMonster,
    RightKillHuDunMonster,
    DownKillHuDunMonster,
    AOEKillHuDunMonster,
    CaiTouKillHuDunMonster,
    AllKillMagicMonster,
    UpKillMagicMonster,
    LeftKillMagicMonster,
    RightKillMagicMonster,
    DownKillMagicMonster,
    AOEKillMagicMonster,
    CaiTouKillMagicMonster,
    AllKillThiefMonster,
    UpKillThiefMonster,
    LeftKillThiefMonster,
    RightKillThiefMonster,
    DownKillThiefMonster,
    AOEKillThiefMonster,
    CaiTouKillThiefMonster,
    AllKillHugeMonster,
    UpKillHugeMonster,
    LeftKillHugeMonster,
    RightKillHugeMonster,
    DownKillHugeMonster,
    AOEKillHugeMonster,
    CaiTouKillHugeMonster,
    LeiJiPerfect,
    leiJiCombo,
    MaxCombo,
    LeiJiScore,
    MaxScore,
    LeiJiVelveRenZouBi,
    LeiJiUseSpeedUpCiShu,
    OwnWeapon,
    OwnEquipment,
    TryEquipment,
    OwnHair,
    LeiJiGetCoin,
    LeiJiCostCoin,
    LeiJiGetDiamond,
    LeiJiCostDiamond,
    LeiJiReliveTimes,
    MaxReliveTimes,
    LeiJiGetSaiQianGameTool,
    LeiJiUseSaiQianGameTool,
    LeiJiFullBloodPassLevel,
    LeiJiGetBattleTool,
    AllWeaponTotalATK,
    LeiJiEnterFeverTimes,
    MaxEnterFeverTimes,
    OwerCWeapon,
    OwerBWeapon,
    OwerAWeapon,
    OwerSWeapon,
    OwerSSWeapon,
    LeiJiEasyTravelLevel,
    LeiJiNormalTravelLevel,
    LeiJiHardTravelLevel,
    LeiJiEventTravelLevel,
    EasyTravelMaxLevel,
    NormalTravelMaxLevel,
    HardTravelMaxLevel,
    EventTravelMaxLevel,
    JoinEvent,
    JoinEasyTravel,
    JoinNormalTravel,
    JoinHardTravel,
    JoinAnyTravel,
    JoinDark,
    CompleteDarkLevel,
    WeaponMaxAtk,
    OwerWeaponBorkenCount,
    OpenSBox,
    OpenABox,
    OpenBBox,
    OpenCBox,
    RoleLevel,
    ScoreMultiplier,
    OwnSkin,
    Login,
    LoginGame,
    HeiDongChongCi,
    OwnEquipmentSet,
    None
}

public enum ResolutionType
{
    iphone,
    iPad,
    iPX,
    Samsun,
    iPadPro,
    Gpad,
    PadProHeng,
    SonyXperia1,
    HuaWei,
    Other1,
    Other2,
    SBSamsun,
}

public enum RewardModelType
{
    Icon,
    Weapon,
    Equip,
    Hair,
    MakeUp,
    Holiday,
    Skin,
    Other
}

public delegate void RewardPopDelegate();

public enum RoadLeftRightStatus
{
    LEFT1,
    RIGHT1,
    NORMAL,
    SPLIT,
    LEFT2,
    RIGHT2,
    LEFT3,
    RIGHT3,
    LEFT4,
    RIGHT4,
    LEFT5,
    RIGHT5,
    TBD,
}

/// <summary>
/// Service contract for character data. It mixes queries, mutations with optional save or flush
/// flags, and read-only HaveNewLuFei flags. Several setters default their flush argument to true,
/// so callers doing batches of changes can pass false and then call SaveCharactersData themselves.
/// </summary>
public interface RoleService
{
    void InitService();

    //获得人物信息
    RoleDetailData GetCharacter(string characterId);

    //获得人物列表
    List<RoleDetailData> GetAllCharacterList();

    //购买人物
    void BuyCharacter(string characterId);

    //设置默认人物 
    void SetDefaultCharacter(string characterId);

    //获取默认人物id 
    string GetdefaultCharacterId();

    //获取当前默认人物 
    RoleDetailData GetDefaultCharacter();

    //offer人物经验(新)
    void SetCharacterExpNew(string characterId,int exp);

    //offer人物经验 -> 返回剩余经验
    int SetCharacterExp(string characterId, int exp,bool reduceLeft = false);

    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="characterId">需要升级的角色</param>
    /// <param name="needSaveData">是否需要增加保存文档数据</param>
    void CharacterUpGrade(string characterId, bool needSaveData = true);

    //是否可以升级到下一级
    bool GetIsCanNextLevel(string characterId);

    //返回是否拥有这个主题
    bool GetRoleIsOwned(string characterId);

    //获得最大级数
    int GetMaxLevel();

    /// <summary>
    /// 获得所有主题角色加分系数
    /// </summary>
    /// <returns></returns>
    float GetAllRoleScoreMuliter();

    //获得当前角色原本的道具时间
    float GetDefaultCharacterToolOriginTime(JINX_TOOL_TYPE toolType);

    //获得当前角色原本的跳跃时间
    float GetDefaultCharacterClimpOriginTime();

    //存储升级后获取经验
    void SetNeedAddExp(int needAddExp);

    //存储升级后获取等级
    void SetNeedAddGrade(int needAddGrade);

    //获取剩余宝箱id
    List<string> GetChestLeft();

    //仅显示上次剩余宝箱
    void ClloctedleftDataLastTurn();

    //升级后减少下一级的经验
    void ReduceNeedAddExp(int needReduceExp);

    //存储新拥有宝箱
    void AddNeedOpenChest(string chestId);

    //清空需要开启宝箱
    void ClearNeedOpenChest();

    //保存人物等数据文档(传flasha)
    void SaveCharactersData(bool flushNow = true);

    void SetMarketSaleisOwn(string _id, bool _isown);

    bool GetMarketSaleisOwn(string _id);

    /// <summary>
    /// 保存套装goodslistId与人物关系
    /// </summary>
    /// <param name="GoodsListID">需要设置的人物</param>
    void SetDefaultCharacterIdRoleCurLeftEyeGoodsListID(string GoodsListID);

    void SetDefaultCharacterIdRoleCurRightEyeGoodsListID(string GoodsListID);

    string GetDefaultCharacterCurLeftEyeGoodsListID();

    string GetDefaultCharacterCurRightEyeGoodsListID();


    void SetDefaultCharacterIdRoleCurMouthGoodsListID(string GoodsListID);

    string GetDefaultCharacterCurMouthGoodsListID();

    void SetDefaultCharacterIdRoleCurEyeShadowGoodsListID(string GoodsListID);

    string GetDefaultCharacterCurEyeShadowGoodsListID();

    /// <summary>
    /// 拥有道具装配buff
    /// </summary>
    void OwnItemSetBuff(string itemId, NewBuffType type, int AddCount);

    /// <summary>
    /// 取消装备道具情况下重置buff
    /// </summary>
    void ResetItemBuff(string itemId, NewBuffType type, int AddCount);

    /// <summary>
    /// 是否已经去除免广告诱导获取金币
    /// </summary>
    /// <returns></returns>
    bool IsNoADsFreeCoin();

    //获得角色允许拥有的妆容最大数量
    int GetMaxDetialItemCount();

    //设置当前默认角色当前人设配置ID
    void SetDefaultCharacterIdRoleCurSkin(string SkinID);

    //记录获取人设
    void RecordGetLuFei(string skinId);

    //获得角色的当前默认人设
    LuFeiData GetCharacterDefaultLuFei(string characterId = "");

    //检查是否被获得过
    bool CheckIsGet(LuFeiData LuFeiData);

    //记录人设信息
    void RecordDefLuFei(string luFeiId);

    /// <summary>
    /// Overload of RecordDefLuFei taking the data object rather than its id; overload resolution
    /// picks this one only when the argument's static type is LuFeiData.
    /// </summary>
    void RecordDefLuFei(LuFeiData luFeiData);

    //获得角色的人设列表
    List<LuFeiData> GetLuFeiDatas(string characterId = "");

    //根据Id获得角色人设
    LuFeiData GetLuFeiData(string id);

    //通过goodsId去获得指定的LuFeiDetailData
    ILuFeiDetailData GetLuFeiDetailDataByGoodsId(string detailGoodsId);

    //根据类型获得指定的LuFeiDetailData
    ILuFeiDetailData GetLuFeiDetailDataIsNotCurLuFeiReturnDef(string detailGoodsId, string skinGoodsId, LuFeiDetailType type);

    //判断当前默认角色的人设妆容是否是当前拥有
    bool GetLuFeiDetailIsOwn(string detailId);

    //设置人设妆容拥有或者没有
    void SetLuFeiDetailIsOwn(string detailId, string YouBu, string characterId = "", bool isFlush = true);

    /// <summary>
    /// 设置LuFeiDetail偏好信息
    /// </summary>
    void SetDetailPreference(LuFeiData luFeiDeta, ILuFeiDetailData detailData);

    void SetDetailPreference_EyesShadow(LuFeiData luFeiDeta, LuFeiDetailData_EyesShadow detailData);

    void SetDetailPreference_LeftEyeBall(LuFeiData luFeiDeta, LuFeiDetailData_Eyesball detailData);

    void SetDetailPreference_RightEyeBall(LuFeiData luFeiDeta, LuFeiDetailData_Eyesball detailData);

    void SetDetailPreference_Mouth(LuFeiData luFeiDeta, LuFeiDetailData_Mouth detailData);

    void SetDetailPreference(string luFeiId, string EyeShadow0, string EyeBalls1, string Mouth2);

    /// <summary>
    /// 尝试获取该item第二获取途径
    /// </summary>
    bool GetSecondGetWay(string luFeiId, out ItemUnlockConfig getWay);

    bool Get_DressUpIsNew(string goodListID);

    void Save_DressUpIsNew(string goodListID, bool isNew, bool isFlush = true);

    /// <summary>
    /// 获得面部妆容已获得数量
    /// </summary>
    int GetUIOwnLuFeiCount(string characterId);

    /// <summary>
    /// 获得嘴部妆容已获得数量
    /// </summary>
    int GetUIOwnLuFeiZuiCount(string characterId);

    /// <summary>
    /// 获得眼影已获得数量
    /// </summary>
    int GetUIOwnLuVelveRenCount(string characterId);

    /// <summary>
    /// 获得眼球已获得数量
    /// </summary>
    int GetUIOwnLuFeiYYCount(string characterId);
    /// <summary>
    /// Companion to the per-category owned counts above; it takes the same characterId argument and
    /// returns an int total.
    /// </summary>
    int GetUILuFeiTotalCount(string characterId);

    /// <summary>
    /// 获得随机变脸动画
    /// </summary>
    string GetRandomLuFeiChangeAnima();

    /// <summary>
    /// Getter-only properties, so callers can read these flags but cannot set them through this
    /// interface.
    /// </summary>
    bool HaveNewLuFeiDetail { get; }

    bool HaveNewLuFei { get; }
}

public enum RoleState
{
    Idel,
    Roll,
    Jump,
    ChangeLane,
    FYZB,
    ReBirth,
    CaiQiang,
    SuperJump,
    Hurt,
    Die,
    Attact,
    AOE,
    Fall,
    CaiTou
}

public enum SaleBuyInHomeNeedGoPage
{
    none,
    role,
    weapon,
    equipment,
    shop
}

public enum SaleInWhichPage
{
    sale,
    weapon,
    suit,
    home
}

public enum SaleItemType
{
    WeaponSaleItem,
    ClothSaleItem,
    ICONSaleItem,
    WuShiDao
}

public enum ScoreType
{
    Score,
    Time,
    HuoBi
}

/// <summary>
/// Values are explicit and not in direction order: DownAttact is 6, after Caitou 5, and
/// UpAttactFlyMonster is 7.
/// </summary>
public enum ScreeShakeType
{
    Normal = 0,
    UpAttact = 1,
    LeftAttact = 2,
    RightAttact = 3,
    AOE = 4,
    Caitou = 5,
    DownAttact = 6,
    UpAttactFlyMonster = 7
}

/// <summary>
/// Each member is a distinct single bit, so ways combine with bitwise OR, for example fb |
/// wx_session gives 0x5. Because of the Flags attribute, ToString on that value prints "fb,
/// wx_session". The value 0 has no named member.
/// </summary>
[Flags]
public enum ShareWay
{
    fb = 0x1,
    ins = 0x2,
    wx_session = 0x4,
    wx_timeline = 0x8,
    wx_favorite = 0x10,
    tt_moment = 0x20,
    xhs = 0x40,
    /// <summary>
    /// 微信小游戏
    /// </summary>
    mini_wx = 0x80,
    /// <summary>
    /// 抖音小游戏
    /// </summary>
    mini_dy = 0x100
}

public enum ShengChanShiJianType
{
    JiaSu,
    Normal
}

public enum ShiPeiType
{
    MoRen,
    Gao,
    Kuan
}

public enum ShowModelType
{
    none,
    Equip,
    Weapon
}

public enum ShowTimeType
{
    None,
    DateTime,
    Tomorrow
}

public enum ShuXingType
{
    ATK,
    PoJia,
    MinZhong,
    LuckyAttack,
    BaoZouDiaoLuo
}

public enum SignState
{
    YiQianDao,
    WeiDaDao,
    KeQianDao,
    TimeOut
}

public enum SkillFiredType
{
    EXP_UP,
    COIN_UP,
    FLY_ENERGY_UP,
    SCORE_MULTI_UP,
    SCORE_COUNT_UP
}

public enum SkillType
{
    PERMANNTE_SKILL,
    TASK_SKILL,
    TIME_SKILL
}

public enum SpecialMonsterType
{
    JiangliMonster,
    NoramalMonster,
    FuFanMonster
}

public enum SpeedDirection
{
    XAxis,
    YAxis,
    ZAxis
}

/// <summary>
/// InitFunction returns the interface type itself, so an initialised instance can be assigned
/// straight from the call. OnIndependentEvent's three change arguments are strings that default to
/// "0" when omitted.
/// </summary>
public interface StatisticsUploadService
{
    void OnIndependentEvent(string eventId, string event1, string event2, string coinChange = "0", string diamondChange = "0", string rimeChange = "0");

    void OnEvent(string eventId, IList<string> parameter);

    StatisticsUploadService InitFunction();
}

public enum SuijiBuff
{
    ATK,
    Blood,
    YRCoin,
    Coin,
    Energy,
    FenshuJiaCheng,
    Score
}

public enum SunnyChannel
{
    UnityEditor,
    TapTap,
    /// <summary>
    /// 国内ios
    /// </summary>
    iOS,
    /// <summary>
    /// 国内android(8K)
    /// </summary>
    Google,
    /// <summary>
    /// 国外ios
    /// </summary>
    iOS_Global,
    TapTap_Global,
    /// <summary>
    /// 月饼国外ios
    /// </summary>
    Mooncake_iOS_Global,
    /// <summary>
    /// 月饼国外安卓
    /// </summary>
    Mooncake_Android_Global,
    /// <summary>
    /// 月饼国内oppo
    /// </summary>
    Mooncake_Android_Qoo,
    /// <summary>
    /// 小游戏
    /// </summary>
    Minigame
}

/// <summary>
/// The point map nests two string-keyed levels ending in lists of ThiefPointInfo; the second getter
/// maps strings to strings.
/// </summary>
public interface ThiefMonsterInfoService
{
    void InitThiefMonsterInfo();

    IDictionary<string, IDictionary<string, List<ThiefPointInfo>>> GetThiefPointDic();

    IDictionary<string, string> GetThiefRadmonDic();
}

public enum TiaoZhanZhuangTai
{
    PASS,
    FEATURE,
    COMPLETED,
    NOW,
}

public enum ToastIconType
{
    success,
    error,
    loading,
    none
}

public enum ToolBuffType
{
    CLIMPB_WALL,
    SHIELD,
    KNIEF,
    DOUBLE_ENERGY,
    FLY_MISSILE
}

public enum ToolPerManetSkillType
{
    COIN_UP,
    SCORE_UP,
    EXP_UP,
    MAGNET_EFFECT,
    SHIED_EFFECT,
    DOUBLECOIN_EFFECT,
    ENLARGE_EFFECT,
    TOOL_TIME_UP
}

public enum TuiType
{
    Chang,
    Middle,
    Duan
}

public enum UIColorType
{
    Dark,
    Light,
    Color
}

public delegate void UIStartGameCountDownEventRankRewardDelegate();

/// <summary>
/// UV1 has no explicit value and so takes 2, one more than UV0, which makes the four members 1, 2,
/// 4 and 8, one bit each. Without a Flags attribute, a combination such as UV0 | UV1 = 3 still
/// works numerically, but ToString prints "3" rather than member names.
/// </summary>
public enum UVChannelFlags
{
    UV0 = 1,
    UV1,
    UV2 = 4,
    UV3 = 8
}

/// <summary>
/// All lookups and setters are keyed by a string functionId; AddPreloadLevel's isTemp defaults to
/// false, and GetNextNeedLoadLevel takes no key.
/// </summary>
public interface UnlockFunctionService
{
    void IniteData();

    string GetFunctionSpriteName(string functionId);

    bool GetFunctionIsOpen(string functionId);

    void SetFunctionOpenStatus(string functionId);

    string GetFunctionLockDescription(string functionId);

    string GetFunctionUnLockDescription(string functionId);

    string GetFunctionName(string functionId);

    string GetNextNeedLoadLevel();

    void RemovePreloadLevel(string functionId);

    void AddPreloadLevel(string functionId, bool isTemp = false);

    string GetFunctionLevelMapName(string functionId);
}

public enum UserChooseAccountType
{
    SignIn,
    LogIn,
    ResetAccount,
    ChangeAccount
}

public enum Vec3Type
{
    Position,
    Size
}

/// <summary>
/// Numbers are fixed explicitly from 0 to 3, so F4399 is the default value of an uninitialised
/// field.
/// </summary>
public enum WeaponChannelID
{
    F4399 = 0,
    HYKB = 1,
    other = 2,
    normal = 3
}

public enum WuSuoPuEventGuideState
{
    None,
    GuideStart,
    GuideChanLiangJiNeng,
    GuideRongLiangJiNeng,
    GuideXinNengJiNeng,
    GuideGaiLvJiNeng,
    GuideRoleCountJiNeng,
    GuideShuMiaoHeCheng,
    GuideJiNengIntro,
    GuideEnd
}

public enum WuSuoPuEventPageType
{
    YuLan,
    GuaJi,
    Sale,
    DuiHuan
}

public enum WuSuoPuFeverGuideState
{
    None,
    GuideFeverIntro,
    GuideFeverTap,
    GuideFeverDiamondTap,
    GuideEnd
}

/// <summary>
/// Each member's number equals the multiplier in its name, so casting to int gives 1, 2, 3 or 5;
/// there is no member for 4, and the default value 0 matches none of them.
/// </summary>
public enum WuSuoPuFeverMultipleType
{
    x1 = 1,
    x2 = 2,
    x3 = 3,
    x5 = 5
}

public enum WuSuoPuGuaJiState
{
    GuaJi,
    Fever,
    Finish,
    Ten
}

public enum WuSuoPuJiNengType
{
    ChanNeng,
    RoleCount,
    XinNeng,
    GaiLv,
    CangKu
}

public enum WuSuoPuRoleType
{
    FreeStyle,
    Letty,
    Work,
    KuLou,
    Lian
}

/// <summary>
/// Starts at 1, so the default value 0 matches no member; Normal is 1 and Double is 2.
/// </summary>
public enum WuSuoPuXinPianType
{
    Normal = 1,
    Double = 2
}

public enum XgPlatformType
{
    iOS = 0,
    Android = 1,
    Editor = 2,
    Other = 3
}

public enum XiaoBaiStepType
{
    balabal,
    action
}

/// <summary>
/// Bits start at 0x2, so 0x1 and 0 have no member. Combinations use OR, for example Hair | YiFu
/// gives 0x6. With the Flags attribute, ToString prints "Hair, YiFu" for that value and "0" for an
/// empty set.
/// </summary>
[Flags]
public enum XiongMaoBagRewardType
{
    Hair = 0x2,
    YiFu = 0x4,
    Shou = 0x8,
    KuZi = 0x10,
    XieZi = 0x20,
    ZiTai = 0x40,
    SuiPian = 0x80
}

public enum XiongMaoSongStatus
{
    /// <summary>
    /// 已完成
    /// </summary>
    Done,
    /// <summary>
    /// 可领取
    /// </summary>
    CanGet,
    /// <summary>
    /// 未领取到
    /// </summary>
    NotGet
}

/// <summary>
/// B is 0, A 1 and S 2, so numeric comparison ranks S highest here. YuPinJie below runs the
/// opposite way (S 0, C 3), so numeric order must not be shared between the two.
/// </summary>
public enum XunBaoChestType
{
    B,
    A,
    S
}

public enum XunBaoEventGuideState
{
    None,
    GuideStart,
    GuideMaoMao,
    GuideMiaoAJiNeng,
    GuideXinQing,
    GuideFuMo,
    GuideXinQingJiNeng,
    GuideXiangZi,
    GuideXiangZiJiNeng,
    GuideYuPuJiNeng,
    GuideShangYeJiNeng,
    GuideMaiYu,
    End
}

public enum XunBaoEventPageType
{
    YuLan,
    GuaJi,
    Sale,
    DuiHuan
}

public enum XunBaoJiNengType
{
    ChanNeng,
    YuPu,
    ShiChang,
    ShangYe,
    CangKu
}

public enum XunBaoMapState
{
    BaiTian,
    YeWan,
    Fever
}

[DoNotObfuscateNGUI]
public enum YuLanType
{
    Weapon,
    Equipment,
    Both,
    None
}

/// <summary>
/// S is 0 and C is 3, so a smaller number is the higher grade. A default-initialised field reads as
/// S.
/// </summary>
public enum YuPinJie
{
    S,
    A,
    B,
    C
}

public enum YueKaState
{
    None,
    YueKa,
    JiKa
}

/// <summary>
/// Extends IZBListBase with switches for dragging and box colliders, a refresh that per its name
/// keeps data unchanged, and a lookup by string part id.
/// </summary>
public interface ZBList : IZBListBase
{
    void EnabledDrag(bool enable);
    void EnabledBoxCollider(bool enable);
    void RefreshListNotChangeData();
    void FindPart(string partId);
}
