// 战斗内新手引导的步骤编号（PartyInvite 跳过引导时逐个禁掉；与 VwFabs4TriggerEndBattle 禁掉的 22-36 一致）
public static class GuideID
{
    //巨兽教学
    public const int ON_HUGEMONSTER_FIRST_OPEN = 22;
    /// <summary>
    /// The three groups together cover every number from 22 to 36 without a gap, so a step given a
    /// number outside that run falls outside the disabled range named above.
    /// </summary>
    public const int ON_HUGEMONSTER_SHOW1_1 = 23;
    public const int ON_HUGEMONSTER_SHOW1_2 = 24;

    //飞怪与分裂教学
    public const int ON_FMFYZBGUIDE_FIRST_OPEN = 25;
    public const int ON_FMFYZBGUIDE_FIRST_SPAWN_BIRD = 26;
    public const int ON_FMFYZBGUIDE_COMPLETE_BIRDDEAD = 27;

    //AOE教学
    public const int ON_AOEMONSTERGUIDE_FIRST_OPEN = 28;
    /// <summary>
    /// These AOE steps take the nine values 28 to 36 in order.
    /// </summary>
    public const int ON_AOEMONSTERGUIDE_FIRST_SPAWN = 29;
    public const int ON_AOEMONSTERGUIDE_CHANGE_BULLET_IMG = 30;
    public const int ON_AOEMONSTERGUIDE_SECOND_AIMTAREGT = 31;
    public const int ON_AOEMONSTERGUIDE_SECOND_FIGHT = 32;
    public const int ON_AOEMONSTERGUIDE_GET_OTHER_BULLET = 33;
    public const int ON_AOEMONSTERGUIDE_THREE_RELOAD = 34;
    public const int ON_AOEMONSTERGUIDE_SPAWN_AOE_BULLET = 35;
    public const int ON_AOEEMONSTERGUIDE_AOE_BULLET_ARRIVED = 36;
}
