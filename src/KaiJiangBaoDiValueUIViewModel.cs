/*
 * Shows the guarantee progress as a slider and an "x / 50" label. InitBaoDiValue caches the
 * current value and displays it. TweenRefreshValue waits for the tweener to finish, then animates
 * the cached value to the latest one, redrawing on every tween update.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 开奖保底值视图
/// </summary>
public class KaiJiangBaoDiValueUIView : BaoDiValueUIView
{

}

[RequireComponent(typeof(KaiJiangBaoDiValueUIView))]
public class KaiJiangBaoDiValueUIViewModel : BaoDiValueUIViewModel<KaiJiangBaoDiValueUIView>
{
    [SerializeField] UITweener tweener;
    private float mCacheBeforeValue;

    /// <summary>
    /// 初始化保底系数
    /// </summary>
    public void InitBaoDiValue()
    {
        // The guarantee flag is ignored here; only the starting value is cached.
        dataManager.GetHeiDongBaoDiValue(out mCacheBeforeValue, out bool canBaodi);
        Refresh();
    }

    /// <summary>
    /// 缓慢变化最终值
    /// </summary>
    public void TweenRefreshValue()
    {
        // Passing true registers the callback to run once, on the tweener's next finish.
        tweener.AddOnFinished(new EventDelegate.Callback(StartTweenRefreshValue), true);

    }

    void StartTweenRefreshValue()
    {
        dataManager.GetHeiDongBaoDiValue(out float value, out bool canBaoDi);
        if (canBaoDi)
        {
            // When a guarantee is available, the animation starts from 0.
            mCacheBeforeValue = 0;
        }
        // The duration is 0.05 seconds per unit of change, so going from 10 to 30 takes 1 second.
        var tweenValue = (value - mCacheBeforeValue) * 0.05f;
        DOTween.To(() => mCacheBeforeValue, x => mCacheBeforeValue = x, value, tweenValue).OnUpdate(Refresh);
    }

    /// <summary>
    /// 刷新数据显示
    /// </summary>
    private void Refresh()
    {
        if (mCacheBeforeValue < 0)
        {
            mCacheBeforeValue = 0;
        }
        // The value is scaled against 50, so 25 gives a slider of 0.5 and the label "25 / 50".
        mUIView.SetSlider(mCacheBeforeValue / 50);
        mUIView.SetLabJinDu($"{Convert.ToInt32(mCacheBeforeValue)} / {50}");
    }

}
