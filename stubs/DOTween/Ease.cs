// Stand-in for DOTween (DG.Tweening): the ease types and their curves (Robert Penner's equations), and AnimationCurve easing.
namespace DG.Tweening
{
    /// <summary>
    /// Unlike real DOTween's Ease, this enum has no Flash, InFlash, OutFlash or InOutFlash ease and
    /// no internal values.
    /// </summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }
}

namespace DG.Tweening.Core
{
    using System;
    using UnityEngine;

    internal static class EaseManager
    {
        const float overshoot = 1.70158f;   // DOTween's default overshoot (Back) and amplitude (Elastic)

        // The eased fraction (0 to 1, may overshoot) of the elapsed fraction p.
        internal static float Evaluate(Ease ease, AnimationCurve curve, float p)
        {
            if (curve != null) return curve.Evaluate(p);
            if (ease == Ease.Unset) ease = DOTween.defaultEaseType;
            if (ease == Ease.Linear) return p;
            int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            switch (kind)
            {
                case 0: return In(family, p, false);
                case 1: return 1f - In(family, 1f - p, false);
                default:
                    return p < 0.5f ? In(family, p * 2f, true) * 0.5f
                                    : 1f - In(family, 2f - p * 2f, true) * 0.5f;
            }
        }

        // The "In" curve of each family: Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce.
        static float In(int family, float p, bool inOut)
        {
            switch (family)
            {
                case 0: return 1f - (float)Math.Cos(p * Math.PI / 2);
                case 1: return p * p;
                case 2: return p * p * p;
                case 3: return p * p * p * p;
                case 4: return p * p * p * p * p;
                case 5: return p <= 0f ? 0f : (float)Math.Pow(2, 10 * (p - 1));
                case 6: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - p * p));
                case 7:
                {
                    if (p <= 0f || p >= 1f) return p <= 0f ? 0f : 1f;
                    float per = inOut ? 0.45f : 0.3f, amp = overshoot, s = per / (2f * Mathf.PI) * (float)Math.Asin(1f / amp);
                    return -(amp * (float)Math.Pow(2, 10 * (p - 1)) * (float)Math.Sin((p - 1 - s) * (2 * Math.PI) / per));
                }
                case 8:
                {
                    float s = inOut ? overshoot * 1.525f : overshoot;
                    return p * p * ((s + 1f) * p - s);
                }
                default: return 1f - OutBounce(1f - p);
            }
        }

        static float OutBounce(float p)
        {
            const float k = 7.5625f, d = 2.75f;
            if (p < 1f / d) return k * p * p;
            if (p < 2f / d) { p -= 1.5f / d; return k * p * p + 0.75f; }
            if (p < 2.5f / d) { p -= 2.25f / d; return k * p * p + 0.9375f; }
            p -= 2.625f / d;
            return k * p * p + 0.984375f;
        }
    }
}
