/*
 * Jump state for the player role: entering it reads the hand side and creates two Y-axis
 * DanZhouSpeedData values, and each update reads the player's wall-climbing flag.
 */
using UnityEngine;

/// <summary>
/// 角色跳跃状态, 需要实现角色是怎么跳跃的
/// </summary>
public class GameRoleJumpState : GameRoleBaseState
{
    #region 成员变量
    private const float YSpeed = 23.6f;

    private const float YAddSpeed = -54f;
    #endregion

    #region 成员方法
    public override void ZhuanTaiStart()
    {
        bool isLeftHang = CurPlayerStateManager.IsLeftHand;
        
        // Positive upward starting speed; the -54 YAddSpeed value below uses the same axis.
        DanZhouSpeedData speedData = new DanZhouSpeedData();
        speedData.SpeedValue = YSpeed;
        speedData.CurSpeedDirection = SpeedDirection.YAxis;

        DanZhouSpeedData yAddSpeedData = new DanZhouSpeedData();
        yAddSpeedData.SpeedValue = YAddSpeed;
        yAddSpeedData.CurSpeedDirection = SpeedDirection.YAxis;
    }

    public override void InStateUpdateDo()
    {
        bool isClimbingWall = Player.ClimbingWall;
    }
    #endregion
}
