/*
 * Turns a tap count into a tweened slider fill and a displayed number, and resets both to zero on
 * each refresh.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBaoZouDianJiSliderView))]
public class JXDGBaoZouDianJiSliderViewModel : ViewModeBase<JXDGBaoZouDianJiSliderView>
{
    private const float MaxAPM = 551.1f;

    private float TweenTime = 2;

    /// <summary>
    /// 设置数据，刷新
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mUIView.SetSlider(0);
        mUIView.SetAPM(0);
    }

    public void RefreshTapCount(int tapCountDps)
    {
        tapCountDps = tapCountDps * 167;//至fps 0.00598s  计算得到的每秒取样的次数
        // Example: 2 taps become 334, and 334 / 551.1 ≈ 0.61 is the fill passed to the tween with
        // a time of 2.
        mUIView.ShowTweenSlideByOverXiaoGuo(tapCountDps / MaxAPM, TweenTime);
        // The displayed number is the slider's value as read back from the view, scaled by 300.
        mUIView.SetAPM((int)(mUIView.GetSliderValue() * 300));
    }


}
