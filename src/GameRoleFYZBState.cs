/*
 * Role state with three float speed fields for X, Y and Z, all starting at zero; its overrides
 * have empty bodies.
 */
using UnityEngine;

public class GameRoleFYZBState : GameRoleBaseState
{
    float Xspeed;
    float YSpeed;
    float ZSpeed;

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
    }
}
