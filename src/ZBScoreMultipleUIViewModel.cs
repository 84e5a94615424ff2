/*
 * Holds the score multiplier as a bindable int and keeps ZBScoreMultipleUIView's total display in
 * step with it. The value can be set, added to at once, or added through a scale pulse followed by
 * a timed count-up. A click callback passed to InitScoreMultiple is stored and invoked by
 * OnClickMultiple.
 */
using DG.Tweening;
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(ZBScoreMultipleUIView))]
public class ZBScoreMultipleUIViewModel : ViewModeBase<ZBScoreMultipleUIView>
{
    BindableProperty<int> mMultiple = new BindableProperty<int>(true);

    Sequence myTweens;

    Action mOnClickScoreMultiple;
    public void InitScoreMultiple(Action onClickScoreMultiple)
    {
        mOnClickScoreMultiple = onClickScoreMultiple;
    }

    protected override void OnInite()
    {
        // invokeOnAdded pushes the current value to the view straight away, so it is correct
        // before any change.
        mMultiple.AddEvent(mUIView.SetTotalEquipmentMultiple, invokeOnAdded: true);
    }

    public void SetScoreMultiple(int multiplier)
    {
        mMultiple.Value = multiplier;
    }

    public void AddScoreMultiple(int addMultiple)
    {
        mMultiple.Value += addMultiple;
    }

    public void TweenAddScoreMultiple(int addMultiple, Action onComplete)
    {
        // Animates only when DOTween reports no tween for this object and the GameObject is
        // active.
        if (!DOTween.IsTweening(this) && gameObject.activeSelf)
        {
            myTweens = DOTween.Sequence();
            myTweens.SetLoops(1);
            // Pulse: settle at scale 1 for 0.2s, jump to 2x in 0.03s, return to 1 over 0.2s, then
            // count up over 0.8s, so the sequence runs about 1.23s.
            myTweens.Append(transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InBounce));
            myTweens.Append(transform.DOScale(Vector3.one * 2, 0.03f).SetEase(Ease.InBounce));
            myTweens.Append(transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InBounce));
            myTweens.Append(mMultiple.TweenAddValue(addMultiple, 0.8f));
            myTweens.OnComplete(() =>
            {
                if (onComplete != null)
                    onComplete();
            });
            myTweens.Play();
        }
        else
        {
            if (onComplete != null)
                onComplete();
        }
    }

    void OnClickMultiple()
    {
        if (mOnClickScoreMultiple != null)
            mOnClickScoreMultiple();
    }
}
