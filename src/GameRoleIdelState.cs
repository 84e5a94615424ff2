/*
 * Idle state of the game role: starting the state builds a Z-axis speed record from ZSpeed, and
 * each state update polls user input and branches on its four directions.
 */
using UnityEngine;

public class GameRoleIdelState : GameRoleBaseState
{
    // Z轴方向的飞行速率
    private float ZSpeed;
    
    /// <summary>
    /// Latest input read by InStateUpdateDo, replaced on every update.
    /// </summary>
    private InputTypeEnum curInputTypeEnum; 
    
    public override void ZhuanTaiStart()
    {
        DanZhouSpeedData speedData = new DanZhouSpeedData();
        speedData.SpeedValue = ZSpeed;
        speedData.CurSpeedDirection = SpeedDirection.ZAxis;
    }

    public override void InStateUpdateDo()
    {
        // 判断是否有用户操作, 这里是在Idel状态，证明没有对飞行状态做出改变
        curInputTypeEnum = GameCheckInputTool.GetUserInput();
        // 判断玩家是否有操作
        switch (curInputTypeEnum)
        { 
            case InputTypeEnum.Up:
                break;
            case InputTypeEnum.Left:
                break;
            case InputTypeEnum.Right:
                break;
            case InputTypeEnum.Down:
                break;
        }
    }
}
