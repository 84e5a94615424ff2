/*
 * Role state whose start builds two Y-axis DanZhouSpeedData values from constants: 35 as the speed
 * and -88 as the added speed.
 */
using UnityEngine;

public class GameRoleCaiTouUpState : GameRoleBaseState
{
    /// <summary>
    /// A positive speed paired with a larger negative added speed, the opposite signs from the AOE
    /// state's pair.
    /// </summary>
    const float YSpeed = 35f;
    const float YAddSpeed = -88f;
    public override void BindData()
    {
    }

    public override void InStatLateUpDateDo()
    {
    }

    public override void PauseAnimation(bool isPause)
    {
    }

    public override void ZhuangTaiEnd()
    {
    }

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
}
