/*
 * State for the FuChong attack. On start it prepares the same pair of Y-axis speed records as the
 * freefall state, a speed of zero and an acceleration of -59.6, then branches on isLeftHand.
 */
using UnityEngine;

public class GameRoleFuChongAttackState : GameRoleBaseState
{
    /// <summary>
    /// These constants match the freefall state's by value only; each class declares its own, so
    /// changing one leaves the other as it is.
    /// </summary>
    const float YSpeed = 0;
    const float YAddSpeed = -59.6f;
    bool isLeftHand;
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

        if (isLeftHand)
        {
        }
        else
        {

        }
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
