// Stand-in for Unity (UnityEngine.Playables.PlayableDirector, PlayableAsset, UnityEngine.Timeline.TimelineAsset,
// UnityEngine.Animations): a director plays its timeline by time on the frame loop and holds at its end, as Unity's
// default wrap mode does. The timeline's tracks are art the tree lacks, so it drives nothing but its own clock.
namespace UnityEngine.Animations
{
    [System.Flags]
    public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}

namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        internal virtual double Duration => 0d;
    }

    public class PlayableDirector : Behaviour, IFrameDriven
    {
        sealed class Run : FrameState
        {
            internal bool playing;
            internal double time;
            internal Run(PlayableDirector d) : base(d) { }
            PlayableDirector D => (PlayableDirector)self;

            // A director plays on awake, and stops when its object goes.
            protected override void OnWake() => D.Play();
            protected override void OnSleep() => D.Stop();

            internal override void Step(float scaledDelta, float unscaledDelta)
            {
                if (playing) time = System.Math.Min(time + scaledDelta, D.playableAsset != null ? D.playableAsset.Duration : 0d);
            }
        }

        Run run;
        Run R => run != null && run.self == this ? run : run = new Run(this);
        FrameState IFrameDriven.State => R;

        public PlayableDirector() { FrameDriven.Add(this); }

        public PlayableAsset playableAsset { get; set; }

        public double time
        {
            get => R.time;
            set => R.time = value;
        }

        public void Play()
        {
            R.Sync();
            R.playing = true;
        }

        // Stop goes back to the start, as in Unity.
        public void Stop()
        {
            R.Sync();
            R.playing = false;
            R.time = 0d;
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public class TimelineAsset : PlayableAsset
    {
        public struct EditorSettings
        {
            public double frameRate { get; set; }
        }

        internal double length = ArtPlaceholders.BlankSeconds;
        internal override double Duration => length;
        public EditorSettings editorSettings { get; } = new EditorSettings { frameRate = 60d };
    }
}
