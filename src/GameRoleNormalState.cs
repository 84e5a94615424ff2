/// <summary>
/// Empty role state; every member it has is inherited from GameRoleBaseState.
/// </summary>
public class GameRoleNormalState : GameRoleBaseState
{
}
