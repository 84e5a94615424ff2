/*
 * Player animation state machine with one attack state and one idle state sharing an Animator.
 * IniteZhuangTaiJi must run before ShowStart or any switch, because that is where the states are
 * given the animator.
 */
using UnityEngine;
/// <summary>
/// 卡牌主播动画状态控制机
/// </summary>
public class JXDGPlayerStateMachie : StateMachieManagerBase
{
    [SerializeField] Animator curAnimation;
    [SerializeField] JXDGPlayerDaoGuangLeftRightContral curDaoGuangControl;


    bool isLeft = false;
    public JXDGPlayerAttackState _AttactZhuangTai = new JXDGPlayerAttackState();
    public JXDGPlayerIdelState _idelZhuangTai = new JXDGPlayerIdelState();


    public void IniteZhuangTaiJi()
    {
        _AttactZhuangTai.InitePlayerBaseState(this, curAnimation);
        _idelZhuangTai.InitePlayerBaseState(this, curAnimation);
    }
    public void ShowStart()
    {
        curDaoGuangControl.StartShow();
        SwichZhuanTai(_idelZhuangTai);
    }


    /// <summary>
    /// 转化到Attack状态
    /// </summary>
    /// <param name="curDaoGuangType">导光的类型</param>
    public void SwichAttackState(JXDGDaoGuangType curDaoGuangType)
    {
        curDaoGuangControl.SetDaoGuangLRType(isLeft, curDaoGuangType);
        _AttactZhuangTai.SetCurLeftRight(isLeft);
        SwichZhuanTai(_AttactZhuangTai);



        // Flipped after each attack, so the sides alternate starting with the right. The first
        // call passes false, the second true, and so on.
        isLeft = !isLeft;
    }

    public void SwichIdelState()
    {
        SwichZhuanTai(_idelZhuangTai);
    }

    /// <summary>
    /// 是否暂停动画状态
    /// </summary>
    /// <param name="isPause"></param>
    public void PauseGameAnimationState(bool isPause)
    {
        // Forwards to whichever state is current, and does nothing when none is set.
        _IZTCurZhuangTai?.PauseAnimation(isPause);
    }
}
