// 击杀怪物的方式（InGameDataManager.GetAttactMonsterType 由击杀类型换算，RenWuJianTingManager 按它统计任务）；All 是默认值
public enum AttactMonsterType
{
    All,
    Left,
    Right,
    Up,
    Down,
    AOE,
    CaiTou,
}
