// 玩家攻击怪物的方式（Player 与触发器传入，FeverTimeScaleManager 按它调整时间缩放）；NONE 是默认值
public enum AttackType
{
    /// <summary>
    /// Members have no explicit values, so their ints run from NONE = 0 to RIGHT_ATTACK = 9 in
    /// declaration order.
    /// </summary>
    NONE,
    LEFTRIGHTATTACK,
    JUMP_ATTACK,
    ROLL_ATTACK,
    AOE,
    TREAD_ATTACK,
    FORWARD_ATTACK,
    PITCHDOWN_ATTACK,
    LEFT_ATTACK,
    RIGHT_ATTACK,
}
