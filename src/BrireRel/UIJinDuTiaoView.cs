/*
 * Progress bar view made of a slider, its text label and a red-point object. TweenSlider first
 * sets the slider to before, then tweens it linearly to after over 0.2 seconds and calls
 * onComplete.
 */
using BrireRel;
using DG.Tweening;
using UnityEngine;
namespace BrireRel;

public class UIJinDuTiaoView : ViewBase
{
    [SerializeField]
    protected UISlider Slider;
    [SerializeField]
    protected UILabel label;
    [SerializeField]
    protected GameObject maxRedPoint;

    public virtual void SetSlider(float JinDu)
    {
        Slider.SetValueEx(JinDu);
    }

    public virtual void SetSliderLab(string text)
    {
        label.SetTextEx(text);
    }

    public virtual void ShowMaxRedPoint(bool show)
    {
        maxRedPoint.SetActiveEx(show);
    }

    public virtual void TweenSlider(float before, float after, DG.Tweening.TweenCallback onComplete)
    {
        Slider.value = before;
        Slider.DOValue(after, 0.2f, false).OnComplete(onComplete);
    }
}
