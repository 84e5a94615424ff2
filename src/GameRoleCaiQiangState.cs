/*
 * Role state whose overrides and extra PlayDongZuo method all have empty bodies, adding no
 * behaviour of its own.
 */
using UnityEngine;

public class GameRoleCaiQiangState : GameRoleBaseState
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

    public void PlayDongZuo()
    {
    }

    public override void ZhuangTaiEnd()
    {
    }

    public override void ZhuanTaiStart()
    {
    }
}
