// Stand-in for DOTween (DG.Tweening): the settings, control and callback extensions of tweens and sequences.
namespace DG.Tweening
{
    using DG.Tweening.Core;
    using DG.Tweening.Core.Enums;
    using DG.Tweening.Plugins.Options;
    using UnityEngine;

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            // Unlike DOTween, which ignores SetAutoKill once the tween has started, this stub
            // changes the setting at any time while the tween is active.
            if (t != null && t.active) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null && t.active) t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // The count is clamped as in DOTween: any value below -1 becomes -1 (loop forever) and
            // 0 becomes 1 (play once). Unlike DOTween, which ignores SetLoops once the tween has
            // started, this stub applies it at any time while the tween is active.
            if (t != null && t.active) t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.active) t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) { t.ease = ease; t.customEase = null; }
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t != null && t.active) t.customEase = animCurve;
            return t;
        }

        // true: the tween runs on unscaled time, ignoring Time.timeScale.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null && t.active) t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.delayComplete) t.delay = delay;
            return t;
        }

        // The duration given is a speed (units a second) instead.
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null && t.active && !t.startupDone && t is Tweener) t.isSpeedBased = isSpeedBased;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onUpdate = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s != null && s.active ? s.Append(t) : s;

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
            => s != null && s.active && callback != null ? s.InsertCallback(s.duration, callback) : s;

        public static Tweener SetOptions(this TweenerCore<float, float, FloatOptions> t, bool snapping)
        {
            if (t != null && t.active) t.plugOptions.snapping = snapping;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<string, string, StringOptions> t, bool richTextEnabled, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            if (t == null || !t.active) return t;
            t.plugOptions.richTextEnabled = richTextEnabled;
            t.plugOptions.scrambleMode = scrambleMode;
            t.plugOptions.scrambledChars = scrambleMode == ScrambleMode.Custom && !string.IsNullOrEmpty(scrambleChars) ? scrambleChars.ToCharArray() : null;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // complete: jumps to the end first, firing OnComplete. Nested tweens live and die with their sequence.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.IsSequenced) return;
            if (complete) t.Complete();
            DOTween.KillTween(t);
        }

        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.IsSequenced || t.loops < 0) return;
            t.delayComplete = true;
            t.Goto(float.MaxValue, UpdateMode.Update);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.IsSequenced && !t.isComplete) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.IsSequenced) t.isPlaying = false;
            return t;
        }

        public static void TogglePause(this Tween t)
        {
            if (t == null || !t.active || t.IsSequenced) return;
            if (t.isPlaying) t.Pause(); else t.Play();
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active || t.IsSequenced) return;
            t.Rewind(includeDelay);
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.isPlaying = true;
        }

        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;
    }
}
