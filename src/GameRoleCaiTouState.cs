/*
 * Role state with empty overrides for binding, late update, pausing, start and end.
 */
using UnityEngine;

public class GameRoleCaiTouState : GameRoleBaseState
{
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
