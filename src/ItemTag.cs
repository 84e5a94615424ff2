/// <summary>
/// 给预设打标签专用，类似于name，但是自带的name修改后并非引用类型，无法使用
/// 用于内购商店返回购买时会查询对应的标签，分发不同的奖励
/// 采用int的值可能会有拓展需求，
/// </summary>
public enum ItemTag
{
	#region 抽奖类Chest
	/// <summary>
	/// Qian is fixed at 0 and each later member up to LeaderboardCard counts up by one from it.
	/// Inserting or reordering a member therefore changes the integer of every member after it.
	/// </summary>
	Qian=0, //签到
	Chest,//道具大厅抽奖
	Chest_YuRen,//渔人商店抽奖
	Chest_NurseShop,//卖萌商店抽奖
	Chest_SuperBox,//超值礼包抽奖类
	Chest_SummerShop,//夏日商店抽奖类
	Chest_TaskTree,//许愿树抽奖类
	Chest_MarketSummer,//末日限定活动抽奖类
	Chest_MarketHalloween,
    Chest_MarketChristmas,
    Chest_FeverChest,
    Chest_BattlePass,
    #endregion
    #region 具体物品类
    Equipment,
	Weapon,
	Hair,
	Character,
	Avatar,
    Skin,
    BattleGameItem,//关卡内道具掉落
    BattleGameBuff,//特殊战场的buff
    #endregion
    FaceDetail,
    HuoWenChest,
    HuoWenBattleGameCoin,
    BUFF,
    Pose,
    DaoGuang,
    LeaderboardCard,
    /// <summary>
    /// UnKnow is pinned to -1, below the 0-based run of the other tags, so it cannot share a value
    /// with any of them.
    /// </summary>
    UnKnow=-1
}
/// <summary>
/// Members count up from Holiday = 0 in declaration order; the regions group names only and do not
/// affect values.
/// </summary>
public enum ItemUnlockType
{
    #region 直接解锁方式
    Holiday,
    LastHoliday,
    LeiChong,
    BlindBox,
    #endregion

    #region 活动旧解锁方式
    Event, //这个是括号，长归长，与活动无关
    EventTimes,
    HuiZhang,
    HuShiShop,
    JokerShop,
    #endregion

    #region 签到，折扣，商店
    CheckIn,
    LoginDays,
    Sale,
    HolidaySale,
    Dark, 
    Light,
    FirstPay,
    HomeLiBao,
    #endregion

    FinishEasyMode,
    ObsoleteHoliday,

    NormalSale,

    WatchAd,
    DailyWatchAd,

    Coin,
    Diamond,
    DailyCoffe,
    ClollectWeapon,
    JueSeLevel,
    Score,
    Combo,
    NorMalTraveled,
    EasyTraveled,
    HellTraveled,

    Multiple,
    Perfect,
    CheckPoint_Easy,
    CheckPoint_Norm,
    CheckPoint_Hard,
    FollowUs,//关注一些网站
    Other,//其他解锁方式
    MoRenOwn,//默认解锁
    ClollectIcon,//收集头像解锁，专门为头像设计的解锁方式
    DuiHuanEvent,//兑换活动解锁
    BagShop,//背包解锁方式
    YueKa,//月卡解锁方式
    DianQuanShop,//点券商店解锁方式
    FreeQianDao,//免费签到解锁的华华

    ShareGet,

    HeiDong,
    HolidayLeiChong,
    ElephontEvent,
    TapQianDao,
    DouYinDesktop,
    JiKa,
    /// <summary>
    /// Unknow is fixed at 999, well above the implicit run before it, so adding members ahead of it
    /// keeps them clear of this value.
    /// </summary>
    Unknow=999
}
