/*
 * Role state whose start builds two Y-axis DanZhouSpeedData values from its fields: -75 as the
 * speed and -1 as the added speed.
 */
using UnityEngine;

public class GameRoleAOEState : GameRoleBaseState
{
    float YSpeed = -75f;
    /// <summary>
    /// Kept as a separate field from YSpeed; each fills the SpeedValue of its own Y-axis entry.
    /// </summary>
    float YAddSpeed = -1f;

    public override void ZhuanTaiStart()
    {
        DanZhouSpeedData typeData1 = new DanZhouSpeedData()
        {
            SpeedValue = YSpeed,
            CurSpeedDirection = SpeedDirection.YAxis
        };

        DanZhouSpeedData typeData2 = new DanZhouSpeedData()
        {
            SpeedValue = YAddSpeed,
            CurSpeedDirection = SpeedDirection.YAxis
        };
    }

    public override void BindData()
    {
    }

    public override void InStatLateUpDateDo()
    {
    }

    public override void ZhuangTaiEnd()
    {
    }

    public override void PauseAnimation(bool isPause)
    {
    }
}
