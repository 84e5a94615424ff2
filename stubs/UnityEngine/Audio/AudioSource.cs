// Stand-in for Unity (UnityEngine.AudioSource, AudioClip): a source keeps its settings and plays by time on the frame
// loop: it is playing from Play until a non-looping clip's length has passed (at its pitch, in real time, as audio
// ignores the time scale) or it is stopped. No sound is made.
namespace UnityEngine
{
    using UnityEngine.Audio;

    public sealed class AudioClip : Object
    {
        readonly int samples, frequency;

        AudioClip() { }   // for Instantiate

        internal AudioClip(string name, int samples, int frequency)
        {
            this.name = name;
            this.samples = samples;
            this.frequency = frequency;
        }

        public float length => frequency > 0 ? (float)samples / frequency : 0f;
    }

    public sealed class AudioSource : Behaviour, IFrameDriven
    {
        sealed class Run : FrameState
        {
            internal bool playing, paused;
            internal float position;
            internal Run(AudioSource source) : base(source) { }
            AudioSource S => (AudioSource)self;

            // A source that is disabled or deactivated stops.
            protected override void OnSleep() { playing = paused = false; position = 0f; }

            internal override void Step(float scaledDelta, float unscaledDelta)
            {
                if (!playing || paused) return;
                position += unscaledDelta * S.pitch;
                AudioClip c = S.clip;
                if (c == null || c.length <= 0f) { playing = false; position = 0f; }
                else if (position >= c.length)
                {
                    if (S.loop) position %= c.length;
                    else { playing = false; position = 0f; }
                }
            }
        }

        Run run;
        Run R => run != null && run.self == this ? run : run = new Run(this);
        FrameState IFrameDriven.State => R;
        Run Synced() { R.Sync(); return R; }

        public AudioSource() { FrameDriven.Add(this); }

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying => Synced().playing && !R.paused && clip != null;

        public float time
        {
            get => Synced().position;
            set => R.position = value;
        }

        // Plays the clip from its start; a source whose object is inactive or that is disabled does not play.
        public void Play()
        {
            Run r = Synced();
            r.playing = clip != null && r.IsLive;
            r.paused = false;
            r.position = 0f;
        }

        public void Stop()
        {
            Run r = Synced();
            r.playing = r.paused = false;
            r.position = 0f;
        }

        public void Pause() { if (Synced().playing) R.paused = true; }
        public void UnPause() => Synced().paused = false;
    }
}
