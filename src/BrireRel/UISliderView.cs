/*
 * Wraps a UISlider whose value is set either at once or by a DOTween tween. At most one tween is
 * held, and every new set kills it first.
 */
using DG.Tweening;
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 一个进度条的 View
    /// </summary>
    public class UISliderView : ViewBase
    {
        [SerializeField]
        protected UISlider Slider;

        private Tweener mSliderTweener;

        public virtual void SetSlider(float JinDu)
        {
            // Without this kill, a running tween would keep overwriting the value just set.
            KillSliderTweener();
            Slider.SetValueEx(JinDu);
        }

        public virtual void SetSliderValueByTween(float Value, float time = 0.3f)
        {
            KillSliderTweener();
            mSliderTweener = DOTween.To(() => Slider.value, x => Slider.SetValueEx(x), Value, time);
        }

        /// <summary>在 time 秒内滑到 Value，超过 1 的部分按满格显示</summary>
        public void ShowTweenSlideByOverXiaoGuo(float Value, float time)
        {
            SetSliderValueByTween(Value, time);
        }

        private void KillSliderTweener()
        {
            if (mSliderTweener != null)
            {
                mSliderTweener.Kill();
                mSliderTweener = null;
            }
        }
    }
}
