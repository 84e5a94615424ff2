// Stand-in for DOTween (DG.Tweening.Sequence): a timeline of nested tweens and callbacks, played as one tween.
namespace DG.Tweening
{
    using System.Collections.Generic;
    using DG.Tweening.Core.Enums;
    using UnityEngine;

    public sealed class Sequence : Tween
    {
        sealed class Entry
        {
            internal Tween tween;
            internal TweenCallback callback;
            internal float start, end;
        }

        readonly List<Entry> entries = new List<Entry>();
        bool fresh = true;   // the timeline is at its start and nothing at 0 has run yet

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Insert(float at, Tween t)
        {
            if (t == null || !t.active || t.IsSequenced) return this;
            DOTween.tweens.Remove(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            float length = t.delay + t.duration * t.loops;
            entries.Add(new Entry { tween = t, start = at, end = at + length });
            duration = Mathf.Max(duration, at + length);
            return this;
        }

        internal Sequence Append(Tween t) => Insert(duration, t);

        internal Sequence InsertCallback(float at, TweenCallback callback)
        {
            entries.Add(new Entry { callback = callback, start = at, end = at });
            duration = Mathf.Max(duration, at);
            return this;
        }

        /// <summary>
        /// In this stub, entries run in the order they were added; real DOTween sorts a sequence's
        /// entries by start time when it starts up.
        /// </summary>
        internal override bool Startup() => true;

        internal override bool Render(int prevLoops, float prevPosition, UpdateMode mode)
        {
            // The end of a loop counts in that loop.
            if (prevPosition >= duration && prevLoops > 0) prevLoops--;
            int loop = completedLoops;
            if (position >= duration && loop > 0) loop--;
            float from = prevPosition;
            for (int l = prevLoops; l < loop; l++)
            {
                if (!Span(Map(l, from), Map(l, duration), mode)) return false;
                from = 0f;
                if (loopType != LoopType.Yoyo) Restart();
            }
            if (loop < prevLoops)
            {
                // Back to an earlier loop (a rewind): start that loop afresh.
                Restart();
                from = 0f;
            }
            return Span(Map(loop, from), Map(loop, position), mode);
        }

        float Map(int loop, float p)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = duration - p;
            return duration > 0f && ease != Ease.Linear ? duration * EasedFraction(p / duration) : p;
        }

        internal override void Rewind(bool includeDelay)
        {
            base.Rewind(includeDelay);
            fresh = true;
        }

        void Restart()
        {
            for (int i = entries.Count - 1; i >= 0; i--)
                if (entries[i].tween != null) entries[i].tween.Rewind(true);
            fresh = true;
        }

        // Moves the timeline from one time to another: forward plays the entries in order, backward in reverse order.
        bool Span(float from, float to, UpdateMode mode)
        {
            bool includeStart = fresh;
            fresh = false;
            if (to >= from)
            {
                for (int i = 0; i < entries.Count && active; i++)
                {
                    Entry e = entries[i];
                    if (e.start > to || e.end < from || e.end == from && !includeStart && e.end > e.start) continue;
                    if (e.callback != null)
                    {
                        if ((e.start > from || includeStart) && mode == UpdateMode.Update) Fire(e.callback);
                    }
                    else PlayEntry(e, to >= e.end ? float.MaxValue : to - e.start, mode);
                }
            }
            else
            {
                for (int i = entries.Count - 1; i >= 0 && active; i--)
                {
                    Entry e = entries[i];
                    if (e.end < to || e.start > from) continue;
                    if (e.callback != null)
                    {
                        if (e.start < from && mode == UpdateMode.Update) Fire(e.callback);
                    }
                    else PlayEntry(e, Mathf.Max(to, e.start) - e.start, mode);
                }
            }
            return active;
        }

        static void PlayEntry(Entry e, float local, UpdateMode mode)
        {
            Tween t = e.tween;
            if (local < t.delay && !t.startupDone) return;
            t.delayComplete = true;
            t.Goto(local - t.delay, mode);
        }

        internal void KillNested()
        {
            foreach (Entry e in entries)
                if (e.tween != null) e.tween.active = false;
        }
    }
}
