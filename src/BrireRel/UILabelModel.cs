/*
 * UILabelModel forwards text to its UILabelView. The generic subclass keeps the last value and
 * turns it into text with an optional formatter.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 一个文本的 ViewModel
    /// </summary>
    [RequireComponent(typeof(UILabelView))]
    public class UILabelModel : ViewModeBase<UILabelView>
    {
        public void SetText(string text)
        {
            mUIView.SetText(text);
        }
    }

    /// <summary>
    /// 显示一个数值的文本，可以带格式
    /// </summary>
    public abstract class UILabelModel<TValue> : UILabelModel
    {
        private TValue mValue;

        private Func<TValue, string> mFormat;

        public void SetValue(TValue value, Func<TValue, string> format = null)
        {
            // The formatter is replaced on every call, so calling without one goes back to
            // floatTool.ToStringEX.
            mFormat = format;
            RefreshValue(value);
        }

        public TValue GetValue()
        {
            return mValue;
        }

        protected void RefreshValue(TValue value)
        {
            mValue = value;
            SetText(mFormat != null ? mFormat(value) : floatTool.ToStringEX(value));
        }
    }

    public class UILabelModel_Int : UILabelModel<int>
    {
        /// <summary>在 time 秒内把数字滚到 target</summary>
        public Tweener TweenValue(int target, float time)
        {
            // Tweens from the stored value and writes through RefreshValue, so the formatter from
            // the last SetValue applies on each step.
            return DOTween.To(GetValue, RefreshValue, target, time);
        }
    }

    public class UILabelModel_Float : UILabelModel<float>
    {
    }
}
