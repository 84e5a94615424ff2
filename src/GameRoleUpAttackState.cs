/// <summary>
/// 角色上飞接状态, 在飞行状态下, 且玩家按下上,
/// </summary>
public class GameRoleUpAttackState : GameRoleBaseState
{
    private float Speed;
    private float AddSpeed;
}
