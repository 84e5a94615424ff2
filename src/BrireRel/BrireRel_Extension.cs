/*
 * Extension helpers that drive UI widgets, audio volume and bindable properties through DOTween.
 * Each tween is built with DOTween.To from a getter and setter pair. The file also assigns sprites
 * and atlases from goods data, parses dates with a fixed culture, and converts between managed
 * objects or byte arrays and native pointers. The tween helpers return the created tweener so
 * callers can chain options and callbacks, except DONumber, which returns null when there is
 * nothing to animate.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

namespace BrireRel
{
    public static class BrireRel_Extension
    {
        /// <summary>
        /// Tweens the label's text toward endValue with linear ease; a null endValue is replaced
        /// with an empty string after a warning.
        /// </summary>
        public static TweenerCore<string, string, StringOptions> DOText(this UILabel target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            if (endValue == null)
            {
                Debugger.LogWarning("You can't pass a NULL string to DOText: an empty string will be used instead to avoid errors");
                endValue = "";
            }
            TweenerCore<string, string, StringOptions> t = DOTween.To(() => target.text, x => target.text = x, endValue, duration);
            t.SetOptions(richTextEnabled, scrambleMode, scrambleChars).SetTarget(target).SetEase(Ease.Linear);
            return t;
        }

        /// <summary>
        /// Tweens an integer from startValue to endValue and writes each step as text, so the
        /// label's current text plays no part. When both values are equal, the text is set at once
        /// and null is returned, so callers must check before chaining.
        /// </summary>
        public static TweenerCore<int, int, NoOptions> DONumber(this UILabel target, int startValue, int endValue, float duration)
        {
            if (startValue == endValue)
            {
                target.text = endValue.ToString();
                return null;
            }
            TweenerCore<int, int, NoOptions> t = DOTween.To(() => startValue, x => target.text = x.ToString(), endValue, duration);
            t.SetTarget(target);
            return t;
        }
        /// <summary>
        /// Float version of the above; each step is written with float.ToString under the current
        /// culture, so intermediate values show their fractional digits.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> DONumber(this UILabel target, float startValue, float endValue, float duration)
        {
            if (startValue == endValue)
            {
                target.text = endValue.ToString();
                return null;
            }
            TweenerCore<float, float, FloatOptions> t = DOTween.To(() => startValue, x => target.text =x.ToString(), endValue, duration);
            t.SetTarget(target);
            return t;
        }



        /// <summary>
        /// A null goods entry passes an empty name to SetSpriteNameEx and leaves the atlas as it
        /// is; otherwise the entry's sprite name and atlas type are applied.
        /// </summary>
        public static void spriteName_UIAtlas(this UISprite _needChangeSpr, GoodsInfo goodInfo)
        {
            if (goodInfo == null)
            {
                _needChangeSpr.SetSpriteNameEx("");
                return;
            }
            _needChangeSpr.spriteName_UIAtlas(goodInfo.spriteName, goodInfo.AtlasType);
        }
        /// <summary>
        /// Looks up the goods entry by ID and defers to the overload above, so a lookup that
        /// returns null takes the empty-name path.
        /// </summary>
        public static void spriteName_UIAtlas(this UISprite _needChangeSpr, string goodID)
        {
            _needChangeSpr.spriteName_UIAtlas(SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(goodID));
        }
        /// <summary>
        /// A null sprite is ignored; otherwise the name is set, then the atlas the game gate holds
        /// for the given type.
        /// </summary>
        public static void spriteName_UIAtlas(this UISprite _needChangeSpr, string icon, AtlasTypes temp)
        {
            if (_needChangeSpr == null)
            {
                return;
            }
            _needChangeSpr.spriteName = icon;
            _needChangeSpr.atlas = GameGate.sharedInstance.GetUIAtlas(temp);
        }

        /// <summary>
        /// The icon name chosen for the gender is also the key for its colour, so both come from
        /// the same statistics service.
        /// </summary>
        public static void SetGenderSprite(this UISprite _needChangeSpr, JinxGender gender)
        {
            if (_needChangeSpr == null)
            {
                return;
            }
            string icon = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconName(gender);
            Color32 tempColor = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(icon);
            _needChangeSpr.spriteName = icon;
            _needChangeSpr.color = tempColor;
        }


        /// <summary>
        /// Tweens the slider's value with linear ease; snapping rounds intermediate values to whole
        /// numbers.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> DOValue(this UISlider target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<float, float, FloatOptions> t = DOTween.To(() => target.value, x => target.value = x, endValue, duration);
            t.SetOptions(snapping).SetTarget(target).SetEase(Ease.Linear);
            return t;
        }

        /// <summary>
        /// Assigns startValue first so the tween below reads it as its starting point.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> TweenValue(this BindableProperty<float> bp,float startValue,float endValue, float duration)
        {
            bp.Value = startValue;
            return TweenValue(bp,endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenValue(this BindableProperty<int> bp, int startValue, int endValue, float duration)
        {
            bp.Value = startValue;
            return TweenValue(bp,endValue, duration);
        }
        /// <summary>
        /// The getter is read when the tween starts, so it begins from whatever value the property
        /// holds then.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> TweenValue(this BindableProperty<float> bp, float endValue, float duration)
        {
            return DOTween.To(() => bp.Value, x => bp.Value = x, endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenValue(this BindableProperty<int> bp, int endValue, float duration)
        {
            return DOTween.To(() => bp.Value, x => bp.Value = x, endValue, duration);
        }
        public static TweenerCore<long, long, NoOptions> TweenValue(this BindableProperty<long> bp, long endValue, float duration)
        {
            return DOTween.To(() => bp.Value, x => bp.Value = x, endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenValue(this BindablePropertyUseOldValue<int> bp, int endValue, float duration)
        {
            return DOTween.To(() => bp.Value, x => bp.Value = x, endValue, duration);
        }

        public static TweenerCore<long, long, NoOptions> TweenValue(this BindablePropertyUseOldValue<long> bp, long endValue, float duration)
        {
            return DOTween.To(() => bp.Value, x => bp.Value = x, endValue, duration);
        }

        /// <summary>
        /// Tweens only the first of the two values; the generic parameter leaves the type of the
        /// second open.
        /// </summary>
        public static TweenerCore<int, int, NoOptions> TweenValue1<T>(this BindablePropertyTwoValue<int,T> bp, int endValue1, float duration)
        {
            return DOTween.To(() => bp.Value1, x => bp.Value1 = x, endValue1, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenValue2<T> (this BindablePropertyTwoValue<T, int> bp, int endValue2, float duration)
        {
            return DOTween.To(() => bp.Value2, x => bp.Value2 = x, endValue2, duration);
        }

        public static TweenerCore<float, float, FloatOptions> TweenValue1<T>(this BindablePropertyTwoValue<float, T> bp, float endValue1, float duration)
        {
            return DOTween.To(() => bp.Value1, x => bp.Value1 = x, endValue1, duration);
        }
        public static TweenerCore<float, float, FloatOptions> TweenValue2<T>(this BindablePropertyTwoValue<T, float> bp, float endValue2, float duration)
        {
            return DOTween.To(() => bp.Value2, x => bp.Value2 = x, endValue2, duration);
        }

        /// <summary>
        /// The target is fixed at call time from the current value, e.g. Value 10 with addValue 5
        /// tweens toward 15 even if Value changes later.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> TweenAddValue(this BindableProperty<float> bp, float addValue, float duration)
        {
            var endValue = bp.Value + addValue;
            return TweenValue(bp, endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenAddValue(this BindableProperty<int> bp, int addValue, float duration)
        {
            var endValue = bp.Value + addValue;
            return TweenValue(bp, endValue, duration);
        }
        public static TweenerCore<long, long, NoOptions> TweenAddValue(this BindableProperty<long> bp, Int64 addValue, float duration)
        {
            var endValue = bp.Value + addValue;
            return TweenValue(bp, endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenAddValue(this BindablePropertyUseOldValue<int> bp, int addValue, float duration)
        {
            var endValue = bp.Value + addValue;
            return TweenValue(bp, endValue, duration);
        }
        public static TweenerCore<long, long, NoOptions> TweenAddValue(this BindablePropertyUseOldValue<long> bp,  Int64 addValue, float duration)
        {
            var endValue = bp.Value + addValue;
            return TweenValue(bp, endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenAddValue1<T>(this BindablePropertyTwoValue<int, T> bp, int addValue1, float duration)
        {
            var endValue = bp.Value1 + addValue1;
            return bp.TweenValue1<T>(endValue, duration);
        }
        public static TweenerCore<int, int, NoOptions> TweenAddValue2<T>(this BindablePropertyTwoValue<T, int> bp, int addValue2, float duration)
        {
            var endValue = bp.Value2 + addValue2;
            return bp.TweenValue2<T>(endValue, duration);
        }
        public static TweenerCore<float, float, FloatOptions> TweenAddValue1<T>(this BindablePropertyTwoValue<float, T> bp, float addValue1, float duration)
        {
            var endValue = bp.Value1 + addValue1;
            return bp.TweenValue1<T>(endValue, duration);
        }
        public static TweenerCore<float, float, FloatOptions> TweenAddValue2<T>(this BindablePropertyTwoValue<T, float> bp, float addValue2, float duration)
        {
            var endValue = bp.Value2 + addValue2;
            return bp.TweenValue2<T>(endValue, duration);
        }


        /// <summary>
        /// Parses with the server time service's culture and no extra styles; unparseable or null
        /// input yields DateTime.MinValue.
        /// </summary>
        public static DateTime TryParse2DateTimeEx(this String target)
        {
            DateTime outResult;
            if (DateTime.TryParse(target,JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out outResult))
            {
                return outResult;
            }
            else
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Same parse, but failure is reported as null.
        /// </summary>
        public static DateTime? Parse2DateTimeEx(this String target)
        {
            DateTime outResult;
            if (DateTime.TryParse(target,JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out outResult))
            {
                return outResult;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same parse, returning success and giving the result as a nullable that is null on
        /// failure.
        /// </summary>
        public static bool TryParse2DateTimeEx(this String target, out DateTime? dateTime)
        {
            DateTime outResult;
            if (DateTime.TryParse(target,JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out outResult))
            {
                dateTime = outResult;
                return true;
            }
            else
            {
                dateTime = null;
                return false;
            }
        }

        /// <summary>
        /// Sets the volume to startValue immediately, then tweens it toward endValue.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> TweenVolume(this AudioSource target, float startValue, float endValue, float duration)
        {
            target.volume = startValue;
            return DOTween.To(() => target.volume, x => target.volume = x, endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> TweenToVolume(this AudioSource target, float endValue, float duration)
        {
            return DOTween.To(() => target.volume, x => target.volume = x, endValue, duration);
        }

        /// <summary>
        /// Allocates a normal GCHandle, which keeps the object alive until GCHandle.Free is called
        /// on the handle rebuilt from the returned pointer; that release is the caller's.
        /// </summary>
        public static IntPtr ObjectToIntPtr(object target)
        {
            try
            {
                return GCHandle.ToIntPtr(GCHandle.Alloc(target));
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("ObjectToIntPtr error==="+ ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Resolves the handle without freeing it and returns the target if it is a T, otherwise
        /// default(T); exceptions are logged and rethrown.
        /// </summary>
        public static T IntPtrToObject<T>(IntPtr target)
        {
            try
            {
                GCHandle objT = GCHandle.FromIntPtr(target);
                object obj = objT.Target;
                return obj is T ? (T)obj : default(T);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("IntPtrToObject error===" + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Copies the bytes into newly allocated unmanaged memory, which the caller owns and must
        /// release with Marshal.FreeHGlobal; a null array throws, and the exception is logged and
        /// rethrown.
        /// </summary>
        public static IntPtr BytesToIntPtr(byte[] target)
        {
            try
            {
                int size = target.Length;
                IntPtr ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(target, 0, ptr, size);
                return ptr;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("ObjectToIntPtr error===" + ex.Message);
                throw;
            }
        }



    }
}
