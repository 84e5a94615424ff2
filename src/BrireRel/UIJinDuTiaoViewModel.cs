/*
 * SetCurValue stores the value and redraws the bar. TweenValue animates that stored value toward
 * cur, calling SetCurValue on each step.
 */
using DG.Tweening;
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 进度条的 ViewModel：显示 当前值 / 最大值
    /// </summary>
    public abstract class UIJinDuTiaoViewModelBase<T> : ViewModeBase<T> where T : UIJinDuTiaoView
    {
        private int mCurValue;

        public void SetCurValue(int cur, int max)
        {
            mCurValue = cur;
            OnChangeCurJinDu(cur, max);
        }

        /// <summary>当前值变化时刷新进度条（子类可改显示方式）</summary>
        protected virtual void OnChangeCurJinDu(int cur, int max)
        {
            // For example, cur 3 and max 4 give fill 0.75, text "3 / 4" and no red point; max 0
            // gives fill 0, and with cur 0 the red point shows.
            mUIView.SetSlider(max > 0 ? cur / (float)max : 0f);
            mUIView.SetSliderLab(string.Format("{0} / {1}", cur, max));
            mUIView.ShowMaxRedPoint(cur >= max);
        }

        public Tweener TweenValue(int cur, int max, float time)
        {
            return DOTween.To(() => mCurValue, x => SetCurValue(x, max), cur, time);
        }
    }

    [RequireComponent(typeof(UIJinDuTiaoView))]
    public class UIJinDuTiaoViewModel : UIJinDuTiaoViewModelBase<UIJinDuTiaoView>
    {
    }
}
