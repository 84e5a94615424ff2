/*
 * Daily task row built on the shared task-row base. It marks the done button once the task's
 * reward is claimed and shows a double-experience tag when the purchased month card matches a
 * fixed id. It also plays slide-out and slide-in transitions, each of which restarts the same
 * sound.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using DG.Tweening;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LeiLiHomeDailyRenWuItemUIView))]
public class LeiLiHomeDailyRenWuItemUIViewModel : LeiLiHomeRenWuItemUIViewModelBase<LeiLiHomeDailyRenWuItemUIView>
{
    private BindableProperty<bool>    mIsOwnYueKa   = new BindableProperty<bool>(true);

    [SerializeField]
    private AnimationCurve curve                 = null;


    protected override LeiLiRenWuType renWuType
    {
        get { return LeiLiRenWuType.Daily; }
    }

    protected override void OnInite()
    {
        base.OnInite();

        mIsOwnYueKa.AddEvent(mUIView.ShowGobjShuangBeiExpTag, true);
    }

    public override void RefreshRenWuUi()
    {
        base.RefreshRenWuUi();

        // The done state is true only for the YiLingQuExp task state.
        mUIView.SetButtonDoneState(dataManager.GetRenWuState(CurConfig, renWuType) == RenWuState.YiLingQuExp);

        bool isOwn = false;
        if (renWuType == LeiLiRenWuType.Daily)
        {
            var curYueKaId = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(curYueKaId))
            {
                var curMiYao = yueKaManager.GetCurYiGouMaiYueKaIdMiYao();
                // The key is stripped from the decoded card id and the rest is split on
                // underscores. Only the last segment is compared, so an id without underscores is
                // compared whole.
                var yueKaIdStrAry = QiaoGeNiuBi.LianHuaQingWenstr(curYueKaId).Replace(curMiYao, "").Split('_');
                if (IntTool.Parse(yueKaIdStrAry[yueKaIdStrAry.Length - 1]) == 753)
                {
                    //双倍月卡
                    isOwn = true;
                }
            }
        }
        SetIsOwnYueKa(isOwn);        
    }

    public void SetIsOwnYueKa(bool isOwn)
    {
        mIsOwnYueKa.Value = isOwn;
    }
    
    protected override void OnLingQuSuccess()
    {
        mUIView.SetButtonDoneState(true);
    }

    public void MoveOut(Action onFinishMoveOutCallback)
    {
        // Stopping first makes the sound restart instead of overlapping.
        audioService.StopAudio("KejiTaskIn");
        audioService.PlaytAudio("KejiTaskIn", 0.6f);

        // Slides the child to x 800 over 1 second, then puts it back at x 0 before handing control
        // to the caller.
        mUIView.TweenChildPosition(800, 1, curve, () =>
        {
            mUIView.ResetChildPosition(0);
            onFinishMoveOutCallback?.Invoke();
        });
    }

    public void MoveIn()
    {
        audioService.StopAudio("KejiTaskIn");
        audioService.PlaytAudio("KejiTaskIn", 0.6f);
        mUIView.RenWuIn();
    }
}
