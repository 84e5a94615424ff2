// Stand-in for DOTween (DG.Tweening.Plugins): the option types and how each value type is tweened (start, change,
// value at an eased fraction, distance for speed-based tweens).
namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
}

namespace DG.Tweening.Plugins.Options
{
    using UnityEngine;

    public struct NoOptions { }
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }
    public struct ColorOptions { }
    public struct QuaternionOptions { public RotateMode rotateMode; }
    public struct StringOptions
    {
        public bool richTextEnabled;
        public ScrambleMode scrambleMode;
        public char[] scrambledChars;
    }
    // Shake: the time of each leg between waypoints.
    public struct Vector3ArrayOptions { public float[] durations; }
}

namespace DG.Tweening.Plugins
{
    using System;
    using System.Text;
    using DG.Tweening.Core;
    using DG.Tweening.Plugins.Options;
    using UnityEngine;

    internal abstract class TweenPlugin<T1, T2, TOptions> where TOptions : struct
    {
        internal abstract T2 ToStart(TweenerCore<T1, T2, TOptions> t, T1 value);
        // Sets changeValue.
        internal abstract void Setup(TweenerCore<T1, T2, TOptions> t);
        // The value at k: the eased fraction, plus the loops done for an incremental tween.
        internal abstract T1 Evaluate(TweenerCore<T1, T2, TOptions> t, float k);
        internal abstract float Distance(TweenerCore<T1, T2, TOptions> t);
    }

    internal static class Plugs
    {
        internal static readonly FloatPlugin Float = new FloatPlugin();
        internal static readonly IntPlugin Int = new IntPlugin();
        internal static readonly LongPlugin Long = new LongPlugin();
        internal static readonly StringPlugin String = new StringPlugin();
        internal static readonly Vector3Plugin Vector3 = new Vector3Plugin();
        internal static readonly Vector4Plugin Vector4 = new Vector4Plugin();
        internal static readonly EulerPlugin Euler = new EulerPlugin();
        internal static readonly QuaternionPlugin Quaternion = new QuaternionPlugin();
        internal static readonly ColorPlugin Color = new ColorPlugin();
        internal static readonly ShakePlugin Shake = new ShakePlugin();
    }

    internal sealed class FloatPlugin : TweenPlugin<float, float, FloatOptions>
    {
        internal override float ToStart(TweenerCore<float, float, FloatOptions> t, float value) => value;
        internal override void Setup(TweenerCore<float, float, FloatOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }
        internal override float Evaluate(TweenerCore<float, float, FloatOptions> t, float k)
        {
            float v = t.startValue + t.changeValue * k;
            return t.plugOptions.snapping ? (float)Math.Round(v) : v;
        }
        internal override float Distance(TweenerCore<float, float, FloatOptions> t) => Math.Abs(t.changeValue);
    }

    internal sealed class IntPlugin : TweenPlugin<int, int, NoOptions>
    {
        internal override int ToStart(TweenerCore<int, int, NoOptions> t, int value) => value;
        internal override void Setup(TweenerCore<int, int, NoOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }
        internal override int Evaluate(TweenerCore<int, int, NoOptions> t, float k) => (int)Math.Round(t.startValue + (double)t.changeValue * k);
        internal override float Distance(TweenerCore<int, int, NoOptions> t) => Math.Abs(t.changeValue);
    }

    internal sealed class LongPlugin : TweenPlugin<long, long, NoOptions>
    {
        internal override long ToStart(TweenerCore<long, long, NoOptions> t, long value) => value;
        internal override void Setup(TweenerCore<long, long, NoOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }
        internal override long Evaluate(TweenerCore<long, long, NoOptions> t, float k) => (long)Math.Round(t.startValue + (double)t.changeValue * k);
        internal override float Distance(TweenerCore<long, long, NoOptions> t) => Math.Abs(t.changeValue);
    }

    internal sealed class Vector3Plugin : TweenPlugin<Vector3, Vector3, VectorOptions>
    {
        internal override Vector3 ToStart(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) => value;
        internal override void Setup(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }
        internal override Vector3 Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float k)
        {
            Vector3 v = t.startValue + t.changeValue * k;
            AxisConstraint axis = t.plugOptions.axisConstraint;
            if (axis != AxisConstraint.None)
            {
                Vector3 now = t.getter();
                if (axis == AxisConstraint.X) now.x = v.x;
                else if (axis == AxisConstraint.Y) now.y = v.y;
                else now.z = v.z;
                v = now;
            }
            if (t.plugOptions.snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
            return v;
        }
        internal override float Distance(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            switch (t.plugOptions.axisConstraint)
            {
                case AxisConstraint.X: return Math.Abs(t.changeValue.x);
                case AxisConstraint.Y: return Math.Abs(t.changeValue.y);
                case AxisConstraint.Z: return Math.Abs(t.changeValue.z);
                default: return t.changeValue.magnitude;
            }
        }
    }

    internal sealed class Vector4Plugin : TweenPlugin<Vector4, Vector4, VectorOptions>
    {
        internal override Vector4 ToStart(TweenerCore<Vector4, Vector4, VectorOptions> t, Vector4 value) => value;
        internal override void Setup(TweenerCore<Vector4, Vector4, VectorOptions> t) => t.changeValue = t.endValue - t.startValue;
        /// <summary>
        /// Vector4 tweens ignore their VectorOptions here: real DOTween applies the axis constraint
        /// (X, Y, Z or W) and snapping to them.
        /// </summary>
        internal override Vector4 Evaluate(TweenerCore<Vector4, Vector4, VectorOptions> t, float k) => t.startValue + t.changeValue * k;
        internal override float Distance(TweenerCore<Vector4, Vector4, VectorOptions> t) => (float)System.Math.Sqrt(t.changeValue.sqrMagnitude);
    }

    internal sealed class ColorPlugin : TweenPlugin<Color, Color, ColorOptions>
    {
        internal override Color ToStart(TweenerCore<Color, Color, ColorOptions> t, Color value) => value;
        internal override void Setup(TweenerCore<Color, Color, ColorOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }
        internal override Color Evaluate(TweenerCore<Color, Color, ColorOptions> t, float k) => t.startValue + t.changeValue * k;
        internal override float Distance(TweenerCore<Color, Color, ColorOptions> t) => 1f;
    }

    // Rotation to euler angles: Fast takes the shortest way, FastBeyond360 turns the full angles, the Add modes add them.
    internal sealed class EulerPlugin : TweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        internal override Vector3 ToStart(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value) => value.eulerAngles;
        internal override void Setup(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            RotateMode mode = t.plugOptions.rotateMode;
            // In this stub, WorldAxisAdd and LocalAxisAdd behave the same: they add the angles to
            // the start euler angles. Real DOTween instead composes the added rotation with the
            // start rotation, about world or local axes.
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                t.changeValue = t.endValue;
                t.endValue = t.startValue + t.endValue;
                return;
            }
            Vector3 change = t.endValue - t.startValue;
            if (mode == RotateMode.Fast) change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
            t.changeValue = change;
        }
        static float Shortest(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            else if (angle < -180f) angle += 360f;
            return angle;
        }
        internal override Quaternion Evaluate(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float k)
            => UnityEngine.Quaternion.Euler(t.startValue + t.changeValue * k);
        internal override float Distance(TweenerCore<Quaternion, Vector3, QuaternionOptions> t) => t.changeValue.magnitude;
    }

    internal sealed class QuaternionPlugin : TweenPlugin<Quaternion, Quaternion, NoOptions>
    {
        internal override Quaternion ToStart(TweenerCore<Quaternion, Quaternion, NoOptions> t, Quaternion value) => value;
        internal override void Setup(TweenerCore<Quaternion, Quaternion, NoOptions> t)
        {
            t.changeValue = t.endValue;
        }
        internal override Quaternion Evaluate(TweenerCore<Quaternion, Quaternion, NoOptions> t, float k)
            => UnityEngine.Quaternion.SlerpUnclamped(t.startValue, t.endValue, k);
        internal override float Distance(TweenerCore<Quaternion, Quaternion, NoOptions> t)
            => (t.startValue.eulerAngles - t.endValue.eulerAngles).magnitude;
    }

    // Text: the end text replaces the start one letter by letter (rich-text tags count as nothing), or shows scrambled
    // letters where it isn't written yet.
    internal sealed class StringPlugin : TweenPlugin<string, string, StringOptions>
    {
        internal override string ToStart(TweenerCore<string, string, StringOptions> t, string value) => value ?? "";
        internal override void Setup(TweenerCore<string, string, StringOptions> t)
        {
            t.endValue ??= "";
            t.changeValue = t.endValue;
        }
        internal override string Evaluate(TweenerCore<string, string, StringOptions> t, float k)
        {
            StringOptions o = t.plugOptions;
            string end = t.endValue, start = o.richTextEnabled ? StripTags(t.startValue) : t.startValue;
            int total = o.richTextEnabled ? StripTags(end).Length : end.Length;
            int shown = (int)Math.Round(total * Mathf.Clamp01(k));
            var sb = new StringBuilder();
            int count = 0;
            for (int i = 0; i < end.Length; i++)
            {
                int close = o.richTextEnabled && end[i] == '<' ? end.IndexOf('>', i) : -1;
                if (close >= 0) { sb.Append(end, i, close - i + 1); i = close; continue; }
                if (count < shown) sb.Append(end[i]);
                count++;
            }
            if (o.scrambleMode != ScrambleMode.None)
            {
                char[] chars = o.scrambledChars ?? Chars(o.scrambleMode);
                for (int i = shown; i < total; i++) sb.Append(chars[DOTween.random.Next(chars.Length)]);
            }
            else if (shown < start.Length)
            {
                // What is left of the start text; a longer one wears away as the end text comes in.
                int tail = start.Length - shown;
                if (start.Length > total) tail = (int)Math.Round(tail * (1f - Mathf.Clamp01(k)));
                sb.Append(start, shown, tail);
            }
            return sb.ToString();
        }
        internal override float Distance(TweenerCore<string, string, StringOptions> t)
            => t.plugOptions.richTextEnabled ? StripTags(t.endValue).Length : t.endValue.Length;

        static string StripTags(string s) => System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", "");

        internal static char[] Chars(ScrambleMode mode)
        {
            const string upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ", lower = "abcdefghijklmnopqrstuvwxyz", digits = "0123456789";
            switch (mode)
            {
                case ScrambleMode.Uppercase: return upper.ToCharArray();
                case ScrambleMode.Lowercase: return lower.ToCharArray();
                case ScrambleMode.Numerals: return digits.ToCharArray();
                default: return (upper + lower + digits).ToCharArray();
            }
        }
    }

    // Shake: endValue holds the offsets from the start, the last one zero; startValue the waypoints the tween passes.
    internal sealed class ShakePlugin : TweenPlugin<Vector3, Vector3[], Vector3ArrayOptions>
    {
        internal override Vector3[] ToStart(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t, Vector3 value)
        {
            var points = new Vector3[t.endValue.Length + 1];
            points[0] = value;
            for (int i = 0; i < t.endValue.Length; i++) points[i + 1] = value + t.endValue[i];
            return points;
        }
        internal override void Setup(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t) => t.changeValue = t.endValue;
        internal override Vector3 Evaluate(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t, float k)
        {
            float[] legs = t.plugOptions.durations;
            float at = Mathf.Clamp01(k) * t.duration;
            for (int i = 0; i < legs.Length; i++)
            {
                if (at <= legs[i] || i == legs.Length - 1)
                    return Vector3.LerpUnclamped(t.startValue[i], t.startValue[i + 1], legs[i] > 0f ? Mathf.Clamp01(at / legs[i]) : 1f);
                at -= legs[i];
            }
            return t.startValue[0];
        }
        internal override float Distance(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t) => t.duration;
    }
}
