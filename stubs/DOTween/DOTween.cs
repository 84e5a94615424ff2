// Stand-in for DOTween (DG.Tweening.DOTween): creates tweens and sequences, finds them by target or id, and updates
// the playing ones each frame from a hidden DontDestroyOnLoad object on the engine's frame loop.
namespace DG.Tweening
{
    using System.Collections.Generic;
    using DG.Tweening.Core;
    using DG.Tweening.Plugins;
    using DG.Tweening.Plugins.Options;
    using UnityEngine;

    public static class DOTween
    {
        internal const Ease defaultEaseType = Ease.OutQuad;
        internal const bool defaultAutoKill = true;

        internal static readonly List<Tween> tweens = new List<Tween>();
        internal static System.Random random = new System.Random(1);
        static DOTweenComponent driver;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Play(new TweenerCore<float, float, FloatOptions>(Plugs.Float, getter, setter, endValue, duration));
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => Play(new TweenerCore<int, int, NoOptions>(Plugs.Int, getter, setter, endValue, duration));
        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
            => Play(new TweenerCore<long, long, NoOptions>(Plugs.Long, getter, setter, endValue, duration));
        public static TweenerCore<string, string, StringOptions> To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
            => Play(new TweenerCore<string, string, StringOptions>(Plugs.String, getter, setter, endValue, duration));
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Play(new TweenerCore<Vector3, Vector3, VectorOptions>(Plugs.Vector3, getter, setter, endValue, duration));
        public static TweenerCore<Vector4, Vector4, VectorOptions> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
            => Play(new TweenerCore<Vector4, Vector4, VectorOptions>(Plugs.Vector4, getter, setter, endValue, duration));
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
            => Play(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(Plugs.Euler, getter, setter, endValue, duration));
        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => Play(new TweenerCore<Color, Color, ColorOptions>(Plugs.Color, getter, setter, endValue, duration));

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T t) where T : Tween
        {
            tweens.Add(t);
            if (!UnityEngine.Object.IsAlive(driver))
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            return t;
        }

        /// <summary>
        /// Capacity is ignored in this stub, which keeps its tweens in a plain list; real DOTween
        /// uses the two numbers to resize its pools of tweeners and sequences.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && Matches(t, targetOrId)) { t.Kill(complete); count++; }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active) { t.Kill(complete); count++; }
            return count;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween t in tweens)
                if (t.active && Matches(t, targetOrId) && (!alsoCheckIfIsPlaying || t.isPlaying)) return true;
            return false;
        }

        public static int PlayAll() => SetPlaying(true);
        public static int PauseAll() => SetPlaying(false);

        static int SetPlaying(bool play)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && !t.isComplete && t.isPlaying != play) { t.isPlaying = play; count++; }
            return count;
        }

        /// <summary>
        /// Only a tween's target counts here, compared by reference, and a null argument matches
        /// nothing; real DOTween's Kill and IsTweening also match a tween's id.
        /// </summary>
        static bool Matches(Tween t, object targetOrId) => targetOrId != null && ReferenceEquals(t.target, targetOrId);

        internal static void KillTween(Tween t)
        {
            if (!t.active) return;
            t.active = false;
            t.isPlaying = false;
            tweens.Remove(t);
            (t as Sequence)?.KillNested();
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.isPlaying) t.Tick(t.unscaled ? unscaledDeltaTime : deltaTime);
        }

        // The driver is gone (EngineLoop.Reset): the tweens stop with it, without callbacks.
        internal static void Clear(DOTweenComponent from)
        {
            if (!ReferenceEquals(from, driver)) return;
            foreach (Tween t in tweens) t.active = t.isPlaying = false;
            tweens.Clear();
            random = new System.Random(1);
        }
    }
}

namespace DG.Tweening.Core
{
    using UnityEngine;

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);

        void OnDestroy() => DOTween.Clear(this);
    }
}
