public class GameRoleNormalState : GameRoleBaseState
{
}
