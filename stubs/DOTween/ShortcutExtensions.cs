// Stand-in for DOTween (DG.Tweening.ShortcutExtensions): the Transform shortcuts the scripts call.
namespace DG.Tweening
{
    using System;
    using DG.Tweening.Core;
    using DG.Tweening.Plugins;
    using DG.Tweening.Plugins.Options;
    using UnityEngine;

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Vector(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target, AxisConstraint.None, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Vector(DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3(endValue, 0f, 0f), duration), target, AxisConstraint.X, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Vector(DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3(0f, endValue, 0f), duration), target, AxisConstraint.Y, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Vector(DOTween.To(() => target.position, x => target.position = x, new Vector3(endValue, 0f, 0f), duration), target, AxisConstraint.X, snapping);

        static TweenerCore<Vector3, Vector3, VectorOptions> Vector(TweenerCore<Vector3, Vector3, VectorOptions> t, Transform target, AxisConstraint axis, bool snapping)
        {
            t.plugOptions.axisConstraint = axis;
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = DOTween.To(() => target.localRotation, x => target.localRotation = x, endValue, duration);
            t.plugOptions.rotateMode = mode;
            return t.SetTarget(target);
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => DOTween.Play(new TweenerCore<Quaternion, Quaternion, NoOptions>(Plugs.Quaternion, () => target.localRotation, x => target.localRotation = x, endValue, duration)).SetTarget(target);

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => DOTween.Play(new TweenerCore<Quaternion, Quaternion, NoOptions>(Plugs.Quaternion, () => target.rotation, x => target.rotation = x, endValue, duration)).SetTarget(target);

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => target.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);

        // Shakes the local rotation through vibrato turns a second, each one the other way with some randomness,
        // weaker and weaker with fadeOut, and back to the start at the end.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            int legs = Math.Max(2, (int)(vibrato * duration));
            var offsets = new Vector3[legs];
            var durations = new float[legs];
            System.Random rnd = DOTween.random;
            float Spread() => (float)(rnd.NextDouble() * 2 - 1) * randomness;
            Vector3 dir = Quaternion.Euler((float)rnd.NextDouble() * 360f, (float)rnd.NextDouble() * 360f, 0f) * Vector3.forward;
            for (int i = 0; i < legs; i++)
            {
                // Every leg gets the same share of the duration even when fadeOut is on. DOTween's
                // own shake does otherwise with fadeOut: it gives the legs durations proportional
                // to 1, 2, …, legs and then scales them so they still add up to the duration, so
                // each leg lasts longer than the one before.
                durations[i] = duration / legs;
                if (i == legs - 1) break;
                dir = Quaternion.Euler(Spread(), Spread(), Spread()) * -dir;
                float fade = fadeOut ? (legs - 1 - i) / (float)(legs - 1) : 1f;
                offsets[i] = new Vector3(dir.x * strength.x, dir.y * strength.y, dir.z * strength.z) * fade;
            }
            var t = new TweenerCore<Vector3, Vector3[], Vector3ArrayOptions>(Plugs.Shake, () => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x), offsets, duration);
            t.plugOptions.durations = durations;
            return DOTween.Play(t).SetTarget(target).SetEase(Ease.Linear);
        }
    }
}
