/*
 * Boss hurt state. On entry it shows the animator's object and replays the hurt clip from the
 * start. On exit it toggles the animator off and on instead of calling the base end.
 */
using UnityEngine;

/// <summary>
/// 卡牌boss 遭受巨额伤害动画 及管理行为状态类
/// </summary>
public class JXDGBossHurtState : JXDGBossBaseState
{
    public override void InStateUpdateDo()
    {
    }
    public override void ZhuanTaiStart()
    {
        if (_curAnimator == null)
            return;
        base.ZhuanTaiStart();
        _curAnimator.gameObject.SetActive(true);
        _curAnimator.Play("JokerBoss_Hurt", 0, 0.0f);
    }
    public override void ZhuangTaiEnd()
    {
        //在一个动画播放完成后 重新播放动画
        _curAnimator.enabled = false;
        _curAnimator.enabled = true;
    }
}
