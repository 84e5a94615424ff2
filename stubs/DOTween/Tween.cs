// Stand-in for DOTween (DG.Tweening): Tween, the base of tweeners and sequences: delay, loops, easing, position and the
// callbacks, fired in DOTween's order (OnUpdate, then OnComplete).
namespace DG.Tweening
{
    using System;
    using DG.Tweening.Core;
    using DG.Tweening.Core.Enums;
    using UnityEngine;

    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        public float timeScale = 1f;
        internal object target;
        internal TweenCallback onUpdate, onComplete;

        internal Sequence parent;
        internal float duration, delay, elapsedDelay, fullPosition, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal AnimationCurve customEase;
        internal bool active = true, isPlaying = true, isComplete, autoKill = DOTween.defaultAutoKill;
        internal bool unscaled, isSpeedBased, startupDone, delayComplete;

        internal bool IsSequenced => parent != null;
        float Total => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Reads the start values (tweeners) when first played; false if the target is gone.
        internal abstract bool Startup();
        // Shows the state at (completedLoops, position), coming from the previous one; false if the tween died doing it.
        internal abstract bool Render(int prevLoops, float prevPosition, UpdateMode mode);

        internal float EasedFraction(float p) => EaseManager.Evaluate(ease, customEase, p);

        // Advances by a frame's time (already scaled): the delay first, then the tween.
        internal void Tick(float dt)
        {
            dt *= timeScale;
            if (!delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
                delayComplete = true;
            }
            Goto(fullPosition + dt, UpdateMode.Update);
        }

        // Goes to a position (delay excluded, loops included); with UpdateMode.Update fires the callbacks.
        internal void Goto(float to, UpdateMode mode)
        {
            if (!active) return;
            if (!startupDone)
            {
                startupDone = true;
                if (!Startup()) { Die(); return; }
            }
            float total = Total;
            to = Mathf.Clamp(to, 0f, total);
            int prevLoops = completedLoops;
            float prevPosition = position;
            bool wasComplete = isComplete;
            fullPosition = to;
            if (duration <= 0f) { completedLoops = loops < 0 ? 0 : loops; position = 0f; }
            else if (to >= total) { completedLoops = loops; position = duration; }
            else { completedLoops = (int)(to / duration); position = to - completedLoops * duration; }
            isComplete = loops >= 0 && to >= total;
            if (!Render(prevLoops, prevPosition, mode)) { Die(); return; }
            if (mode != UpdateMode.Update) return;
            if (!Fire(onUpdate)) return;
            if (isComplete && !wasComplete)
            {
                if (!IsSequenced) isPlaying = false;
                if (!Fire(onComplete)) return;
                if (autoKill && !IsSequenced) DOTween.KillTween(this);
            }
        }

        // Back to the start without callbacks, ready to play again.
        internal virtual void Rewind(bool includeDelay)
        {
            if (startupDone) Goto(0f, UpdateMode.Goto);
            fullPosition = position = 0f;
            completedLoops = 0;
            isComplete = false;
            if (includeDelay) { elapsedDelay = 0f; delayComplete = false; }
        }

        // Safe mode: a tween whose target is gone, or whose getter or setter throws, stops.
        void Die()
        {
            if (IsSequenced) active = false;
            else DOTween.KillTween(this);
        }

        // A callback that throws is logged, as DOTween's safe mode does; false once the tween is no longer active.
        internal bool Fire(TweenCallback callback)
        {
            if (callback != null)
            {
                try { callback(); }
                catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e); }
            }
            return active;
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract bool Apply(float fraction);

        internal bool TargetGone => target is UnityEngine.Object o && !UnityEngine.Object.IsAlive(o);

        internal override bool Render(int prevLoops, float prevPosition, UpdateMode mode)
        {
            bool inverse = loopType == LoopType.Yoyo && (position < duration ? completedLoops % 2 != 0 : completedLoops % 2 == 0);
            float p = duration > 0f ? position / duration : 1f;
            float k = EasedFraction(inverse ? 1f - p : p);
            if (loopType == LoopType.Incremental) k += position >= duration && completedLoops > 0 ? completedLoops - 1 : completedLoops;
            return Apply(k);
        }
    }
}

namespace DG.Tweening.Core.Enums
{
    // How a tween moves: with its callbacks (a frame's update, Complete) or silently (a rewind).
    internal enum UpdateMode { Update, Goto }
}

namespace DG.Tweening.Core
{
    using System;
    using DG.Tweening.Plugins;

    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal readonly TweenPlugin<T1, T2, TPlugOptions> plugin;

        internal TweenerCore(TweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.plugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool Startup()
        {
            if (TargetGone) return false;
            try
            {
                startValue = plugin.ToStart(this, getter());
                plugin.Setup(this);
            }
            catch (Exception) { return false; }
            if (isSpeedBased) duration = duration > 0f ? plugin.Distance(this) / duration : 0f;
            return true;
        }

        internal override bool Apply(float fraction)
        {
            if (TargetGone) return false;
            try { setter(plugin.Evaluate(this, fraction)); }
            catch (Exception) { return false; }
            return true;
        }
    }
}
