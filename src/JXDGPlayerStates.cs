/*
 * Player attack and idle states. The attack state restarts one of two clips depending on the side
 * set by SetCurLeftRight, and returns to the idle clip when it ends. The idle state restarts the
 * idle clip on entry. Neither state checks for a missing animator.
 */
using UnityEngine;

#region 攻击（击打的动作）
/// <summary>
/// 卡牌主播击打的主播管理类
/// </summary>
public class JXDGPlayerAttackState : JXDGPlayerBaseState
{
    bool _isLeft;
    public override void ZhuanTaiStart()
    {
        base.ZhuanTaiStart();
        _curAnimator.gameObject.SetActive(true);
        if(_isLeft==true)
        {

            _curAnimator.Play("MiniCodeI-Attack", 0, 0.0f);
        }
        else
        {
            _curAnimator.Play("MiniCodeI-Attack2", 0, 0.0f);
        }
    }

    public void SetCurLeftRight(bool isLeft)
    {
        _isLeft = isLeft;
    }


    public override void ZhuangTaiEnd()
    {
        base.ZhuangTaiEnd();
        // Plays the idle clip directly on the animator rather than switching states.
        _curAnimator.Play("MiniCodeIdel", 0, 0.0f);
    }
}
#endregion
#region 主播休闲 空闲状态
/// <summary>
/// 卡牌主播空闲状态
/// </summary>
public class JXDGPlayerIdelState : JXDGPlayerBaseState
{
    public override void ZhuanTaiStart()
    {
        base.ZhuanTaiStart();
        _curAnimator.gameObject.SetActive(true);
        _curAnimator.Play("MiniCodeIdel", 0, 0.0f);
    }
    public override void ZhuangTaiEnd()
    {
        base.ZhuangTaiEnd();
    }
}
#endregion
