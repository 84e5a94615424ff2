/// <summary>
/// 模块逻辑，外部传递
/// </summary>
public enum ElmeTiaXiaoBaiModule
{
    DailyCoffee,    //每日咖啡
    SuperBox,
    EasyGift,       //华华的国服新手超值大礼包
    YuRenMarket,    //渔人购买砖石
    EventMarket,    //活动市场购买砖石
    BattelPass,     //战令进阶
    Freecoin,       //免费金币
    EventMode,    //活动流程相关

    LevelGift,
    SuperBoxDuiHuan,
    BattelPassMission,
    EventMarketDuiHuan,
    SettingPage,
    WeaponPage,
    EquipmentPage,
    RolePage,
    DarkPage,
    ChooseFace,
    LightPage,
    LightResultPage,

    TravelMode,     //疯狂游历模式
    NewbieBattle,   //新手战
    HuoWen,         //火纹之战
    NiLin,
    LastNiLin,
    NiLinQA,


    HolidayBoss, //假日大战boss
    HolidayBossRewardPage, //假日boss战reward

    GongChang,//华华的工厂，收集华华
    GongChangDuiHuan,//工厂兑换，收集华华
    JiXieDiGuo,//新手引导，名片点击后回到贪玩蓝月
    JinBiEvent,//金币活动购买，买够可以抵价
    HuiZhang,//能力系统 板凳球幸运一击

    GoodXiongBattle,//好熊，专属战场使用
    DaBaBattle, //大叭，专属战场使用
    GoodBadBuLangBattle,//好坏布朗逻辑，专属战场使用
    WenHaoHeZiBattle,//问号盒子逻辑，专属战场使用
    WenHaoHeZiBattleNew,//问号盒子逻辑，专属战场使用2.0
    XunBaoEvent,//寻宝

    HeiDong,//黑洞
    HeiDongDuiHuan,//购买前往黑洞兑换界面
    HeiDongChouJiang,
    WuSuoPuEvent,//武索匹活动

    RedKuLouBattle,//红酷楼战场

    HeiDongEquip,//黑洞装备

    YiTong,//贫民黑洞
    None
}
