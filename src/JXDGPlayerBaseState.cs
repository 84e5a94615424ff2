using UnityEngine;
/// <summary>
/// 卡牌主播行为状态基类
/// </summary>
public class JXDGPlayerBaseState : IZhuangTai
{
    protected Animator _curAnimator;
    protected JXDGPlayerStateMachie _curJXDGPlayerStateMachie;
    public void InitePlayerBaseState(JXDGPlayerStateMachie curJXDGPlayerStateMachie, Animator curAnimation)
    {
        _curJXDGPlayerStateMachie = curJXDGPlayerStateMachie;
        _curAnimator = curAnimation;
    }


    public void PauseAnimation(bool isPause)
    {
        if (isPause == true)
        {
            _curAnimator.speed = 0;
        }
        else
        {
            _curAnimator.speed = 1;
        }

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
        //控制动画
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
}
