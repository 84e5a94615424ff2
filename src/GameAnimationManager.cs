/*
 * Wraps one Animator, which must be passed to IniteAnimatorManager before any other call because
 * every method uses it directly. Playback, state queries and parameter access all go to that
 * Animator, and the state queries read layer 0 only. The four lifecycle hooks required by
 * GameMonoClassBase are left empty.
 */
using UnityEngine;

public class GameAnimationManager : GameMonoClassBase
{
    //动画机
    private Animator _curControlAnimatior;

    //最基础的初始化动画状态机方法
    public virtual void IniteAnimatorManager(Animator contralAnimator)
    {
        _curControlAnimatior = contralAnimator;
    }

    //切换动画机
    public void ChangeCurRuntimeAnimator(RuntimeAnimatorController curRunTimeAnimator)
    {
        _curControlAnimatior.runtimeAnimatorController = curRunTimeAnimator;
    }

    //设置人物基础动画速度
    public virtual void SetAnimatorSpeed(float speed)
    {
        _curControlAnimatior.speed = speed;
    }

    //播放一次动画片段 传动画片段名称
    public virtual void PlayAnimation(string animatorName)
    {
        // Layer 0 with normalized time 0 restarts the clip from its first frame, even when that
        // state is already playing.
        _curControlAnimatior.Play(animatorName, 0, 0);
    } 

    //获取当前播放动画片段信息
    public AnimatorStateInfo GetCurAnimationStateInofo()
    {
        return _curControlAnimatior.GetCurrentAnimatorStateInfo(0);
    }

    //询问当前播放动画
    public bool isInSomeState(string animatorName)
    {
        // Only the current state of layer 0 is checked, so during a CrossFade this still reports
        // the source state until the transition finishes.
        return GetCurAnimationStateInofo().IsName(animatorName);
    }

    //设置动画控制器布尔值
    public void SetAnimationParameterState(string animatorName, bool state)
    {
        _curControlAnimatior.SetBool(animatorName, state);
    }

    //获取动画控制器布尔值
    public bool GetAnimationParameterState(string animatorName)
    {
        return _curControlAnimatior.GetBool(animatorName);
    }

    //直接播放动画添加过度动画   
    public void PlayAnimationUseBuJian(string animatorName, float BuJianTime)
    {
        // CrossFade's second argument is a normalized transition length, a fraction of the source
        // state's length, not seconds.
        _curControlAnimatior.CrossFade(animatorName, BuJianTime);
    }

    protected override void IniteVariable()
    {
    }

    protected override void RegisterDataNotify()
    {
    }

    protected override void CustomerDestroy()
    {
    }

    protected override void UnregisterDataNotify()
    {
    }
}
