/*
 * Drives the boss through idle, hurt, die and show states that share one Animator. The states are
 * built as fields and given this machine and the animator in Awake. Idle is re-entered every time
 * the component is enabled. Unity runs Awake before the first OnEnable, so the states are set up
 * before that first switch. Callbacks for the show and die clips are registered on an
 * AnimatorEventControl under the same clip names that the states play.
 */
using System;
using UnityEngine;

public class JXDGBossStateMachine : StateMachieManagerBase
{

    //在卡牌boss 里面
    [SerializeField] private Animator CurAnimator;
    [SerializeField] AnimatorEventControl bossAnimatorEventCotral;


    JXDGBossIdelState curJXDGBossidelState = new JXDGBossIdelState();
    JXDGBossHurtState curJXDGBossHurtState = new JXDGBossHurtState();
    JXDGBossDieState curJXDGBossDieState = new JXDGBossDieState();
    JXDGBossShowState curJXDGBossShowState = new JXDGBossShowState();


    /// <summary>
    /// Stored and returned only; this class does not act on it.
    /// </summary>
    bool _isNeedZiDongNextBoss = false;

    void Awake()
    {
        IniteAllAnimaitonState();
    }
    private void OnEnable()
    {
        SwichZhuanTai(curJXDGBossidelState);
    }


    public void SetisAutoRefreshNext(bool AutoNext)
    {

        _isNeedZiDongNextBoss = AutoNext;
    }
    /// <summary>
    /// 设置怪兽出现入场时动画的回调
    /// </summary>
    /// <param name="showBossCB"></param>
    public void SetEntryShowBossStateCB(Action showBossCB)
    {
        Debug.Log("SetEntryShowBossStateCB");
        // Keyed by the same clip name that JXDGBossShowState plays.
        bossAnimatorEventCotral.IniteAnimaitonEvent(showBossCB, "JokerBOssShow");
    }

    /// <summary>
    /// 怪兽生命值被伤害为<0 时死亡的回调
    /// </summary>
    /// <param name="DieCallCB"></param>
    public void SetBossDieCallBack(Action DieCallCB)
    {
        // Keyed by the clip name that JXDGBossDieState plays.
        bossAnimatorEventCotral.IniteAnimaitonEvent(DieCallCB, "JokerBoss_Die");
    }



    public bool GetisNeedZiDongNextBoss()
    {
        return _isNeedZiDongNextBoss;

    }


    /// <summary>
    /// 初始化BOSS的动画
    /// </summary>
    public void IniteAllAnimaitonState()
    {
        // Called from Awake. Calling it again re-initialises the same four state instances with
        // the current CurAnimator.
        curJXDGBossidelState.InitePlayerBaseState(this, CurAnimator);
        curJXDGBossHurtState.InitePlayerBaseState(this, CurAnimator);
        curJXDGBossDieState.InitePlayerBaseState(this, CurAnimator);
        curJXDGBossShowState.InitePlayerBaseState(this, CurAnimator);
    }


    /// <summary>
    /// 转化到怪兽受伤害状态，并播放动画
    /// </summary>
    public void SwichBossHurtState()
    {
        SwichZhuanTai(curJXDGBossHurtState);
    }

    /// <summary>
    /// 怪兽生命值赤字时 转换到死亡状态 进而播放动画
    /// </summary>
    public void SwichBossDieState()
    {
        SwichZhuanTai(curJXDGBossDieState);
    }

    /// <summary>
    /// 切换到boss 入场时动画Show   完成出现动画
    /// </summary>
    public void SwichBossShowState()
    {
        SwichZhuanTai(curJXDGBossShowState);
    }

    /// <summary>
    /// 完成切换到Boss 休闲状态
    /// </summary>
    public void SwichBossIdelState()
    {
        SwichZhuanTai(curJXDGBossidelState);
    }
}
