using UnityEngine;
/// <summary>
/// 枚举类不要删除，因为在JinxDailyTaskManager.cs相应位置有定义每日任务预制体的顺序
/// </summary>
public enum JinxDailyTaskType
{
    KillMonster,        //击杀怪物，需要指定怪物类型。
    CollectPefect,      //获得Perfect数量
    CollectComobo,      //获得Comobo数量
    MaxPefect,          //最高perfect数量
    MaxComobo,          //最高Comobo数量
    JoinEvent,          //参与活动
    BestScore,          //英雄关卡个人最佳成绩。
    CollectScore,       //英雄关卡个人单次最佳分数，需要指定单次分数。

    LeftKillMonster,    //左刺击杀怪物数
    RightKillMonster,   //右刺击杀怪物数
    AOEKillMonster,     //AOE击杀怪物数
    UseSpeedUpTimes,    //使用加速次数

    CollectWeapon,      //收集皮肤
    CollectEquipment,   //收集翅膀
    CollectHair,        //收集表情
    CollectCoin,        //收集金币
    CollectDiamond,     //收集钻石
    CollectYuRenBi,     //收集渔人币
    CollectHushiBox,    //收集护士盒子

    TotalReliveTimes,       //累计复活次数
    MaxReliveTimes,         //单次复活最大次数，需要指定复活次数
    MaxTravel,              //最高游历数量，通过每日任务刷新，分为 简单，普通，困难，贪玩
    GetGameTool,            //通过商城砸蛋购买道具，需要指定道具种类or单次游戏中通过闯关道具获得次数？
    CompleteLevelFullBlood, //【通关完美血量】需要指定击杀怪物数量。
    EnterFeverMaxTimes,     //单次游戏进入Fever状态次数，需要指定次数


    GetWhiteWeapon,     //获得单色武器；
    GetGreenWeapon,     //获得多色武器；

    FixGender,          //修改性别；
    TryEquipment,       //试穿

    JoinGoldCity,//黄金城

    JoinNormal,//日常模式普通关
}
