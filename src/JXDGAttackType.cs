using Newtonsoft.Json.Linq;

/// <summary>
/// 战斗中真实的攻击暴击掷骰子类型
/// </summary>
public enum JXDGAttackType
{
    LuckyAttack = 0,    //幸运暴击
    WeiMingZhong,       //未命中
    Normal,             //普通攻击
}
