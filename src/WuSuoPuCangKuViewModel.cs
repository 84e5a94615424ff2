/*
 * Shows a slider whose current value is the coin count from the data manager and whose limit comes
 * from the CangKu skill level config. Both values live in CurJinDu, and any change to either one
 * redraws the slider, its label and the max red point. A coin change tweens the current value from
 * its old count to its new one. A level change replaces the limit. InitCangKuManager must run
 * before any updates arrive, and OnCloseEvent removes the two data manager handlers it added.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuCangKuUIView))]
public class WuSuoPuCangKuViewModel : ViewModeBase<WuSuoPuCangKuUIView>
{
    private BindablePropertyTwoValue<int, int> CurJinDu = new BindablePropertyTwoValue<int, int>(skipSameValue: true);

    private DG.Tweening.Tweener tweenCoinCount;

    private WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    /// <summary>
    /// Static, so it is shared by every instance; when false, coin changes still move the slider
    /// but skip the add effect.
    /// </summary>
    public static bool canShowChangeGuaJiBiEffect = true;

    public void InitCangKuManager()
    {
        mUIView.Initialize();
        CurJinDu.AddEvent(OnChangeJinDu, -1, false);
        dataManager.RegisterGuaJiBiCountEvent(OnChangeGuaJiBiCount, -1, true);
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.CangKu, OnChangeCangKuJiNengLevel, -1, true);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterGuaJiBiCountEvent(OnChangeGuaJiBiCount);
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.CangKu, OnChangeCangKuJiNengLevel);
    }

    private void OnChangeCangKuJiNengLevel(WuSuoPuJiNengConfig config)
    {
        CurJinDu.Value2 = config.NowLevelValue.JieFaLaoZheng();
    }

    private void OnChangeJinDu(int cur, int max)
    {
        // Guards the division below: a zero limit would divide by zero, so the slider is emptied
        // and the label blanked instead.
        if (cur < 0 || max <= 0)
        {
            mUIView.SetSlider(0f);
            mUIView.SetSliderLab("");
            mUIView.ShowMaxRedPoint(false);
        }
        else
        {
            // Example: cur 250 and max 1000 give a slider fill of 0.25.
            mUIView.SetSlider((float)cur/max);
            mUIView.SetSliderLab(NumberUtil.GetUnitString(cur));
            // The red point appears once the count reaches or passes the limit.
            mUIView.ShowMaxRedPoint(cur >= max);
        }
    }

    private void OnChangeGuaJiBiCount(int before, int after)
    {
        // Killing with completion lands any running tween on its end value before a new one
        // starts, so two tweens never drive Value1 at once.
        tweenCoinCount?.Kill(true);
        // Setting Value1 to the old count first makes the tween always start from before, even if
        // the previous tween was cut short.
        CurJinDu.Value1 = before;
        tweenCoinCount = CurJinDu.TweenValue1(after, 0.2f);
        if (canShowChangeGuaJiBiEffect)
            mUIView.ShowAddEffect(after - before, false);
    }

    public void ShowAddEffect(int add, bool isTenMode)
    {
        mUIView.ShowAddEffect(add, isTenMode);
    }

    public void ShowMaxEffect()
    {
        mUIView.ShowMaxEffect();
    }

    public void RigisterGuideEvent()
    {

    }
}
