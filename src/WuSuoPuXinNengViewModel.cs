/*
 * Shows XinNeng coin progress as a number of filled segments plus a partial fill. The skill level
 * config supplies the total limit and the segment count, and coin count changes tween the current
 * value. Every change to that pair redraws the slider, the label, the red point and the segment
 * count. A coroutine calls CheckLiXianXinNengReward every two real-time seconds while the object
 * runs. OnCloseEvent unregisters both handlers and stops the coroutine.
 */
using System.Collections;
using DG.Tweening;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuXinNengUIView))]
public class WuSuoPuXinNengViewModel : ViewModeBase<WuSuoPuXinNengUIView>
{
    private BindablePropertyTwoValue<int, int> CurJinDu = new BindablePropertyTwoValue<int, int>(skipSameValue: true);

    private DG.Tweening.Tweener tweenCoinCount;

    /// <summary>
    /// Assigned before Value2 in the level handler, so OnChangeJinDu already divides by the new
    /// segment count when the limit changes.
    /// </summary>
    private int maxXinNengCount = 0;

    private WaitForSecondsRealtime mRefreshJianGe;

    private WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    public void InitXinNengManager()
    {
        mUIView.Initialize();
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.XinNeng, OnChangeXinNengJiNengLevel, -1, true);
        dataManager.RegisterXinNengBiCountEvent(OnChangeXinNengCount, -1, true);
        CurJinDu.AddEvent(OnChangeJinDu, -1, true);
        // Realtime waits ignore Time.timeScale, and one instance is reused for every loop.
        mRefreshJianGe = new WaitForSecondsRealtime(2);
        StartCoroutine("RefreshTime");
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterXinNengBiCountEvent(OnChangeXinNengCount);
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.XinNeng, OnChangeXinNengJiNengLevel);
        StopAllCoroutines();
    }

    private void OnChangeXinNengJiNengLevel(WuSuoPuJiNengConfig config)
    {
        maxXinNengCount = config.NowLevelValue2.JieFaLaoZheng();
        CurJinDu.Value2 = config.NowLevelValue.JieFaLaoZheng();
    }

    private void OnChangeJinDu(int cur, int max)
    {
        if (cur < 0 || max <= 0)
        {
            mUIView.SetSlider(0f);
            mUIView.SetSliderLab("");
            mUIView.ShowMaxRedPoint(false);
        }
        else
        {
            // Example: max 1000 with 4 segments gives 250 per segment; cur 620 then gives 2 full
            // segments and 120 in the third, a fill of 0.48.
            int totalXinNeng = max / maxXinNengCount;
            int curXinNeng = cur / totalXinNeng;
            // At or above the limit, the slider is full, the label shows one segment's size and
            // the count shows maxXinNengCount - 1, which is 3 for 4 segments.
            if (cur >= max)
            {
                mUIView.SetSlider(1f);
                mUIView.SetSliderLab(NumberUtil.GetUnitString(totalXinNeng));
                mUIView.ShowMaxRedPoint(true);
                mUIView.SetLabXinNengCount(maxXinNengCount - 1);
            }
            else
            {
                int addCoin = cur % totalXinNeng;
                mUIView.SetSlider((float)addCoin / totalXinNeng);
                mUIView.SetSliderLab(NumberUtil.GetUnitString(addCoin));
                mUIView.ShowMaxRedPoint(false);
                mUIView.SetLabXinNengCount(curXinNeng);
            }
        }
    }

    private void OnChangeXinNengCount(int before, int after)
    {
        tweenCoinCount?.Kill(true);
        CurJinDu.Value1 = before;
        // Unlike the coin count handler elsewhere, equal counts skip both the tween and the add
        // effect.
        if (before != after)
        {
            tweenCoinCount = CurJinDu.TweenValue1(after, 0.2f);
            mUIView.ShowAddEffect(after - before);
        }
    }

    public void RigisterGuideEvent()
    {

    }

    private IEnumerator RefreshTime()
    {
        // Loops until OnCloseEvent stops it, or until Unity halts it when the GameObject is
        // deactivated.
        while(true)
        {
            dataManager.CheckLiXianXinNengReward(nameof(WuSuoPuXinNengViewModel), nameof(RefreshTime));
            yield return mRefreshJianGe;
        }
    }
}
