/// <summary>
/// 怪物状态的分类：站立（静止）状态的怪物不更新位置
/// </summary>
public static class MonsterStateEnum
{
    public const MonsterState standStateKind = MonsterState.IDEL;
}
