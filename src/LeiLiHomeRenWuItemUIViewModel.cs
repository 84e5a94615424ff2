/*
 * Normal task row that, once the reward is claimed, plays an exit sound, slides its child out,
 * hides itself and notifies the owner.
 */
using System;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(LeiLiHomeRenWuItemUIView))]
public class LeiLiHomeRenWuItemUIViewModel : LeiLiHomeRenWuItemUIViewModelBase<LeiLiHomeRenWuItemUIView>
{
    [SerializeField]
    private AnimationCurve curve                 = null;

    private Action    onFinishMoveOutCallback;

    protected override LeiLiRenWuType renWuType
    {
        get { return LeiLiRenWuType.Normal; }
    }

    public void SetOnFinishMoveOutDongHuaCallback(Action callback)
    {
        onFinishMoveOutCallback = callback;
    }

    protected override void OnLingQuSuccess()
    {
        audioService.StopAudio("SFX_TaskOut");
        audioService.PlaytAudio("SFX_TaskOut");
        mUIView.TweenChildPosition(800, 0.5f, curve, () =>
        {
            // The row is hidden before its child is reset to x 0, so the reset is not seen; the
            // owner's callback runs last.
            gameObject.SetActive(false);
            mUIView.ResetChildPosition(0);
            onFinishMoveOutCallback?.Invoke();
        });
    }
}
