/*
 * Boss entrance state: entry restarts the show clip from its first frame, and is skipped when no
 * animator is set.
 */
using UnityEngine;

/// <summary>
/// 卡牌出场动画 及 管理类
/// </summary>
public class JXDGBossShowState : JXDGBossBaseState
{
    public override void ZhuanTaiStart()
    {
        if (_curAnimator == null)
            return;

        base.ZhuanTaiStart();
        _curAnimator.gameObject.SetActive(true);
        _curAnimator.Play("JokerBOssShow", 0, 0.0f);
    }
}
