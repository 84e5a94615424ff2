using UnityEngine;

#region 行为状态基类 状态管理基类

/// <summary>
/// 卡牌boss 行为状态基类
/// </summary>
public class JXDGBossBaseState : IZhuangTai
{
    protected Animator _curAnimator;
    protected JXDGBossStateMachine _curJXDGBossStateMachie;
    /// <param name="curJXDGBossStateMachie">卡牌boss 状态控制机</param>
    /// <param name="curAnimator">卡牌boss动画</param>
    public void InitePlayerBaseState(JXDGBossStateMachine curJXDGBossStateMachie, Animator curAnimator)
    {
        _curJXDGBossStateMachie = curJXDGBossStateMachie;
        _curAnimator = curAnimator;
    }
    /// <summary>
    /// 处于状态时 每frame刷新一下
    /// </summary>
    public virtual void InStateUpdateDo()
    {

    }

    /// <summary>
    /// 处于状态时 每frame刷新一下 物理管理的frame（FixUpdate）
    /// </summary>
    public virtual void InStateFixUpDateDo()
    {

    }


    /// <summary>
    /// 处于状态时 每frame刷新一下 物理管理的frame（LateUpLdateDo）
    /// </summary>
    public virtual void InStatLateUpDateDo()
    {

    }


    /// <summary>
    /// 状态开始
    /// </summary>
    public virtual void ZhuanTaiStart()
    {

        _curAnimator.enabled = false;
        _curAnimator.enabled = true;
    }

    /// <summary>
    /// 状态结束时
    /// </summary>
    public virtual void ZhuangTaiEnd()
    {

    }
    /// <summary>
    /// 状态重新开始时
    /// </summary>
    public void ZhuangTaiRestart()
    {

    }

    public virtual void PauseAnimation(bool isPause)
    {

    }

}
#endregion
