/// <summary>
/// 卡牌boss 生命值耗尽动画， 及死亡过度的动画的状态管理类
/// </summary>
public class JXDGBossDieState : JXDGBossBaseState
{
    /// <summary>
    /// With no animator assigned, it returns before base.ZhuanTaiStart runs.
    /// </summary>
    public override void ZhuanTaiStart()
    {
        if (_curAnimator == null)
            return;
        base.ZhuanTaiStart();

        _curAnimator.gameObject.SetActive(true);
        // Layer 0 and normalized time 0 make the death clip restart from its beginning.
        _curAnimator.Play("JokerBoss_Die", 0, 0.0f);
    }

    public override void ZhuangTaiEnd()
    {
        base.ZhuangTaiEnd();
    }
}
