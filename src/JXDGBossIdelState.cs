/*
 * Boss idle state. Unless the animator is missing, entry activates the animator's object and
 * restarts the idle clip on layer 0. Update and exit only defer to the base class.
 */
using UnityEngine;

/// <summary>
/// 卡牌优先的 休闲动画及管理类
/// </summary>
public class JXDGBossIdelState : JXDGBossBaseState
{
    public override void InStateUpdateDo()
    {
        base.InStateUpdateDo();
    }
    public override void ZhuanTaiStart()
    {
        if (_curAnimator == null)
            return;
        base.ZhuanTaiStart();
        _curAnimator.gameObject.SetActive(true);
        _curAnimator.Play("JokerBoss", 0, 0.0f);
    }

    public override void ZhuangTaiEnd()
    {
        base.ZhuangTaiEnd();
    }
}
