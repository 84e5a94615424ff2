/*
 * Animates an experience bar. A bindable float holds the displayed value and pushes each change,
 * with the current maximum, to the view, while expTweenValue holds the integer the bar is heading
 * to. InitExp and OnChangeHuiZhang set both values at once. TweenAddExp first settles any running
 * tween and then tweens toward the new total.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class LeiLiExpUIViewModel : ViewModeBase<LeiLiExpUIView>
{
    private int mTargetExp       = 1;

    private BindableProperty<float> mCurExp = new BindableProperty<float>();

    [SerializeField]
    private AnimationCurve          curve          = null;

    /// <summary>
    /// Logical total that the bar ends on; during a tween it runs ahead of mCurExp.
    /// </summary>
    private int              expTweenValue = 0;
    private Tweener          expTweener;
    
    private void OnDestroy()
    {
        expTweener.Kill(false);
    }

    protected override void OnInite()
    {
        base.OnInite();

        mCurExp.AddEvent((x) =>
        {
            mUIView.SetCurExp(x, mTargetExp);
        }, true);
    }

    public void InitExp(int exp, int maxExp)
    {
        expTweenValue = exp;
        mTargetExp = maxExp;
        mCurExp.Value = expTweenValue;
    }

    public float TweenAddExp(int addExp, float timeBase, Action callback)
    {
        KillTweener(true);

        expTweenValue += addExp;
        // Duration scales with the share of the maximum added: adding 50 toward 200 with timeBase
        // 2 gives r 0.25 and 0.5 seconds, which is returned so the caller can wait.
        float r = (float)addExp / mTargetExp;
        float tTime = timeBase * r;
        expTweener = mCurExp.TweenValue(expTweenValue, timeBase * r)
            .SetEase(curve)
            .OnComplete(() =>
            {
                mCurExp.Value = expTweenValue;
                callback?.Invoke();
            });

        return tTime;
    }

    public void KillTweener(bool needSetValue = true)
    {
        if (expTweener.IsActive() && expTweener.IsPlaying())
        {
            // Kill(false) skips OnComplete, so an interrupted tween's callback never runs.
            expTweener.Kill(false);
            if (needSetValue)
            {
                mCurExp.Value = expTweenValue;
            }
        }
    }

    public void TogglePause()
    {
        if (expTweener.IsActive())
        {
            expTweener.TogglePause();
        }
    }

    public void OnChangeHuiZhang(int maxExp)
    {
        expTweenValue = 0;
        mTargetExp = maxExp;
        mCurExp.Value = expTweenValue;
    }
}
