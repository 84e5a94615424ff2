/*
 * Base XunBao state built around the "LaoYuLoading" animation, whose two events arrive through
 * XunBaoLaoYuAnimatorEventControl. On the show-reward event a subclass hook starts one round and
 * the reward icon and count are shown. On the finish event the other hook saves the reward. GuaJi
 * changes that arrive meanwhile are only stored in curState and are passed to the state-change
 * callback at the finish event. Events reach this class only between RigisterAnimationEvent and
 * UnrigisterAnimationEvent.
 */
using UnityEngine;
using System;
using BrireRel;
using DG.Tweening;

public abstract class MaoMaoXunBaoZhuangTai : MaoMaoZhuangTaiBase
{
    [SerializeField]
    private XunBaoLaoYuAnimatorEventControl laoYuAnimatorEventControl;

    [SerializeField]
    protected UISprite sprXunBaoRewardType;
    [SerializeField]
    protected UILabel labXunBaoRewardCount;

    protected GuaJiState curState;
    protected override string stateName => "LaoYuLoading";

    public override void InitZhuangTai(Action<GuaJiState> onStateChange)
    {
        base.InitZhuangTai(onStateChange);
        laoYuAnimatorEventControl.InitAnimatorEventControl();
    }

    public void RigisterAnimationEvent()
    {
        laoYuAnimatorEventControl.RegisterLaoYuShowRewardEvent(LaoYuShowReward);
        laoYuAnimatorEventControl.RegisterLaoYuFinishEvent(LaoYuFinish);
    }

    public void UnrigisterAnimationEvent()
    {
        laoYuAnimatorEventControl.UnregisterLaoYuShowRewardEvent(LaoYuShowReward);
        laoYuAnimatorEventControl.UnregisterLaoYuFinishEvent(LaoYuFinish);
    }

    public override void ZhuanTaiStart()
    {
        base.ZhuanTaiStart();
        // Reset on each start so a change stored during an earlier run is not reported again.
        curState = GuaJiState.XunBao;
    }

    protected override void OnGuaJiStateChange(GuaJiState guaJiState)
    {
        // Only stored here; the callback waits for LaoYuFinish.
        curState = guaJiState;
    }

    private void LaoYuShowReward()
    {
        StartOnceGuaJi(out var YuIdMi,out var YuCount);
        // An empty id or count leaves the previous icon and text on screen.
        if(!string.IsNullOrEmpty(YuIdMi) && !string.IsNullOrEmpty(YuCount))
        {
            sprXunBaoRewardType.SetSpriteNameEx(dataManager.GetYuIcon(YuIdMi));
            labXunBaoRewardCount.SetTextEx(string.Format("x{0}", YuCount.JieFaLaoZheng()));
        }
    }

    protected abstract void StartOnceGuaJi(out string YuIdMi, out string YuCount);

    private void LaoYuFinish()
    {
        CheckSaveGuaJiReward();
        // If no change other than XunBao arrived, no callback is made.
        if(curState != GuaJiState.XunBao)
        {
            mOnStateChange(curState);
        }      
    }

    protected abstract void CheckSaveGuaJiReward();
}
