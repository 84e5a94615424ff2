// Stand-in for Unity (UnityEngine.Animation, AnimationState): the legacy animation component plays its clips by time
// on the frame loop (speed, events sent to the object's scripts) and moves nothing. The clips are art the tree lacks:
// a clip asked for by a name the component lacks is a blank one-second clip of that name, played once.
namespace UnityEngine
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class AnimationState
    {
        internal readonly AnimationClip clip;
        internal readonly string name;
        internal bool playing;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
    }

    public sealed class Animation : Behaviour, IEnumerable, IFrameDriven
    {
        sealed class Run : FrameState
        {
            internal readonly List<AnimationState> states = new List<AnimationState>();

            internal Run(Animation anim, Run from) : base(anim)
            {
                if (from != null) foreach (AnimationState s in from.states) states.Add(new AnimationState(s.clip, s.name));
            }

            Animation Anim => (Animation)self;

            // playAutomatically is on by default: the default clip plays when the object wakes.
            protected override void OnWake() => Anim.Play();
            protected override void OnSleep() { foreach (AnimationState s in states) { s.playing = false; s.time = 0f; } }

            internal override void Step(float scaledDelta, float unscaledDelta)
            {
                foreach (AnimationState s in states.ToArray())
                {
                    if (!s.playing) continue;
                    float from = s.time;
                    s.time += scaledDelta * s.speed;
                    if (s.speed > 0f) s.clip?.FireEvents(Anim.gameObject, from, s.time);
                    if (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)
                    {
                        s.playing = false;
                        s.time = 0f;
                    }
                }
            }
        }

        Run run;
        Run R => run != null && run.self == this ? run : run = new Run(this, run);
        FrameState IFrameDriven.State => R;

        public Animation() { FrameDriven.Add(this); }

        // Every Animation here comes from a prefab, whose clips are missing art: the default clip is a blank one
        // named after the object.
        AnimationClip defaultClip;
        public AnimationClip clip => defaultClip ??= State(gameObject != null ? gameObject.name : "Animation", true).clip;

        AnimationState State(string name, bool makeBlank)
        {
            AnimationState s = R.states.FirstOrDefault(x => x.name == name);
            if (s == null && makeBlank && !string.IsNullOrEmpty(name)) R.states.Add(s = new AnimationState(ArtPlaceholders.BlankClip(name), name));
            return s;
        }

        public AnimationState this[string name] => State(name, true);
        public AnimationClip GetClip(string name) => State(name, true)?.clip;

        public bool isPlaying { get { R.Sync(); return R.states.Any(s => s.playing); } }
        public bool IsPlaying(string name) { R.Sync(); return State(name, false)?.playing ?? false; }

        public bool Play() => Play(clip.name);

        // Plays the state from its start (or lets it go on if it already plays) and stops the others.
        public bool Play(string animation)
        {
            R.Sync();
            AnimationState s = State(animation, true);
            if (s == null) return false;
            foreach (AnimationState other in R.states)
                if (other != s) { other.playing = false; other.time = 0f; }
            if (!s.playing) s.time = 0f;
            s.playing = true;
            return true;
        }

        public void Stop()
        {
            R.Sync();
            foreach (AnimationState s in R.states) { s.playing = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            R.Sync();
            AnimationState s = State(name, false);
            if (s != null) { s.playing = false; s.time = 0f; }
        }

        public IEnumerator GetEnumerator() => R.states.ToList().GetEnumerator();
    }
}
