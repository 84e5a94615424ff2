/*
 * Challenge task row that, after a claimed reward slides out, asks the data manager for the next
 * challenge with the same count and target types. It then either slides that challenge in or hides
 * the row.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class LeiLiHomeTiaoZhanRenWuItemUIViewModel : LeiLiHomeRenWuItemUIViewModelBase<LeiLiHomeRenWuItemUIView>
{
    [SerializeField]
    private AnimationCurve curve                 = null;

    private Action<bool> onFinishMoveOutCallback;

    protected override LeiLiRenWuType renWuType
    {
        get { return LeiLiRenWuType.TiaoZhan; }
    }

    public void SetOnFinishMoveOutDongHuaCallback(Action<bool> callback)
    {
        onFinishMoveOutCallback = callback;
    }


    protected override void OnLingQuSuccess()
    {
        audioService.StopAudio("KejiTaskIn");
        audioService.PlaytAudio("KejiTaskIn", 0.6f);

        mUIView.TweenChildPosition(800, 0.5f, curve, () =>
        {
            // The key joins the two type fields with an underscore, e.g. types A and B give "A_B".
            var newRenWuKey = string.Format("{0}_{1}", CurConfig.RenWuJiShuType, CurConfig.RenWuTargetType);
            CurConfig = dataManager.GetTiaoZhanRenWuByRenWuKey(newRenWuKey);
            
            if (CurConfig != null)
            {
                audioService.StopAudio("KejiTaskIn");
                audioService.PlaytAudio("KejiTaskIn", 0.6f);
                
                RefreshRenWuUi();
                mUIView.ResetChildPosition(0);
                mUIView.RenWuIn();
                // The bool tells the owner whether a next task replaced this one (true) or the row
                // was hidden (false).
                onFinishMoveOutCallback?.Invoke(true);
            }
            else
            {
                CurConfig = null;
                gameObject.SetActive(false);
                
                mUIView.ResetChildPosition(0);
                onFinishMoveOutCallback?.Invoke(false);
            }
        });
    }
}
