using System;
using UnityEngine;

public class JXDGBaseData
{
    //活动的名字 ，要与表里面的id 对应上，不能将
    public string EventName;
    //表示 JXDG活动prefab 的路径
    public string PrefabPath;
    public DateTime StartTime;
    public DateTime EndTime;
    //表示 ，啥天后给奖励，
    public string BattleKeepDays;
    //多少天后，购买按钮解锁
    public int ChongCiQiStartDays;
    //充值货币的 Id
    public string HuoBiGoodsId;
    //额外战斗下获取的硬币的最大值
    public string MaxEtraBattleGetCoin;
    //一级战斗时 ， 获取的战斗币值
    public string MaxBattleGetCoin;
    public string GuaJiSuDu;
    public string HuoBi2GoodsId;//硬币2 的 Id


    //祈祷值 需要的货币数量
    public string ChongZhiShuXingCost;

    public string KuangBaoMaxTimes;
    public string KuangBaoStatJianGeTimes;
    public string RestShuXingADMaxTimes;

    public string StartSongLeiJiShouYI;
    public string GuaJiJianGE;
}
/// <summary>
/// 兑换配置 新增和表里面的相同
/// </summary>
public class JXDGDuiHuanData : HuoDongDuiHuanData
{
}


//卡牌关卡配置数据
/// <summary>
/// 到卡牌关卡是，表格 读取
/// </summary>
public class JXDGBossData
{
    //等级
    public string BossLevel;//表里面的Level
    //最大生命值
    public string BossHp;//buguai 的Hpx*32 配置公式计算出来的
    //护甲值
    public string BossHuJia;//hujiax * 32 配置公式计算出来的
    //闪避值
    public string BossShanBi;//shanbix*32 配置公式计算出来的
    //暴击率
    public string BossLucky;//baojilvx* 32 配置公式计算出来的
    //怪物掉落货币数量
    public string BossGuaJiCount;//KillCoin x 32 配置公式计算出来的
    //暴走登录获取的硬币数量
    public string BaoZouHurtOnceSY;//就读表里面的
    //出波数量
    public string TotlTimes;
    //路线
    public int LuXian;
    //对话币数量
    public string DuiHuanBiCount;
    //下一个敌人的数据
    public JXDGBossData NextBoss;
}

//普通关卡 购买数据配置
/// <summary>
/// 怪物配置信息表
/// </summary>
public class JXDGGuaiConfigData
{
    //拆包游戏数据
    public string Level;//L

    //64 赋值进公式里面最大生命值
    public string HP;//HP
                     //64 赋值进公式里面护甲值，
    public string HuJia;//HuJia
                             //64 赋值进公式里面最大生命值,闪避值，
    public string ShanBi;//ShanBi
                              //64赋值避八卦机率
    public string FangBaoJi;//FanBaoJi
}

//数值配置表
//这个只起到数值配置作用
public class JXDGShuXingConfigLevelData
{
    //等级
    public string Level;
    //表示当前战幻配置的数值
    public string NowLevelValue;
    //升级的花费值
    public string LevelUpCost;
    //下一级的信息
    public JXDGShuXingConfigLevelData NextLevelData;
}


//一出袋线兑换配置（constrenpro ）
public class JXDGYiChuDuiHuanData
{
    //先拆包后与游戏数据
    public int DuiHuanId;
    //道具对换消耗类型
    public string DuiHuanCostTypeMi;
    //兑换消耗道具数量   加密
    public string DuiHuanCostCountMi;
    //对换奖励类型 加密
    public string DuiHuanRewardTypeMi;
    //兑换奖励数量 加密
    public string DuiHuanRewardCountMi;

    //对换次数加密
    public string DuiHuanLimitTimesMi;
}
