// 玩家的死亡方式（Player.Die 传入，统计里记名字）
public enum DIEWAY
{
    /// <summary>
    /// Stats log member names, so renaming a member changes recorded values.
    /// </summary>
    MonsterKill,
    CrashDie,
    TimeUp,
    FallDie,
}
