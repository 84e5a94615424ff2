// Stand-in for Unity (UnityEngine.ParticleSystem): keeps the play state and the module settings the scripts set and
// read back. No particle is simulated or drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            /// <summary>
            /// Only a constant is kept. Unity's curve also has a mode, a minimum and curves, which
            /// this stub lacks.
            /// </summary>
            public MinMaxCurve(float constant) { constantMax = constant; }
            public float constantMax { get; set; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }
            public Color color { get; set; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Color32 color) => new MinMaxGradient(color);
        }

        // The modules are views on their system, as in Unity: setting a copy of one sets the system.
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get => ps.duration; set => ps.duration = value; }
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value; }
            public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
            public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
        }

        float duration = 5f, simulationSpeed = 1f;
        MinMaxCurve startLifetime = 5f;
        MinMaxGradient startColor = Color.white;
        bool emissionEnabled = true, playing, paused;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public void Play() { playing = true; paused = false; }
        public void Pause() { if (playing) paused = true; }
        public void Stop() { playing = paused = false; }
    }
}
