// Stand-in for Unity (UnityEngine.Animator, AnimatorStateInfo, RuntimeAnimatorController, StateMachineBehaviour): the
// Animator keeps its parameters and, per layer, the state that Play/CrossFade entered; on the frame loop the state's
// normalizedTime advances by speed * dt / length (the length of the controller's clip of that name, else one second),
// the clip's events go to the object's scripts and the state's behaviours are called. There are no transitions: the
// controller asset is art the tree lacks, so a state changes only when a script plays another, or when the animator wakes
// and enters its default state, the first clip its controller's placeholder names. Nothing moves.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public struct AnimatorStateInfo
    {
        internal int shortHash, fullHash;
        internal float time, stateLength;

        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == fullHash || h == shortHash; }
        public int fullPathHash => fullHash;
        public float normalizedTime => time;
        public float length => stateLength;
    }

    public class RuntimeAnimatorController : Object
    {
        // What the controller asset would hold: its clips, its states' full paths ("Base Layer.idle.shieldIdle"; a state
        // not listed is taken to sit on its layer's top), and the behaviours on its states (null state: on every state).
        internal readonly List<AnimationClip> clips = new List<AnimationClip>();
        internal readonly List<string> statePaths = new List<string>();
        internal readonly List<(string state, StateMachineBehaviour behaviour)> behaviours = new List<(string, StateMachineBehaviour)>();

        internal RuntimeAnimatorController() { }

        public AnimationClip[] animationClips => clips.ToArray();
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour, IFrameDriven
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        // Unity's hash of a state or parameter name: its CRC-32.
        public static int StringToHash(string name)
        {
            int hash = (int)Crc32.Of(Encoding.UTF8.GetBytes(name ?? ""));
            lock (names) names[hash] = name;
            return hash;
        }

        static string NameOf(int hash) { lock (names) return names.TryGetValue(hash, out string n) ? n : hash.ToString(); }

        sealed class Layer
        {
            internal string name;          // the current state's short name; null before any is played
            internal string path;          // and its full path
            internal string exited;        // the state left since the last update, whose behaviours still have to hear it
            internal AnimatorStateInfo exitInfo;
            internal bool entered;
            internal float time;
        }

        sealed class Run : FrameState
        {
            internal readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
            internal readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
            internal Run(Animator animator) : base(animator) { }
            Animator A => (Animator)self;

            // As in Unity, an animator that is disabled or deactivated goes back to its default state and parameters.
            protected override void OnSleep() => A.Rebind();
            // Woken, it plays its default state: the controller's first clip.
            protected override void OnWake() { if (A.controller?.clips.Count > 0) A.Enter(A.controller.clips[0].name, 0, float.NegativeInfinity); }

            internal override void Step(float scaledDelta, float unscaledDelta) =>
                A.Advance(A.updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDelta : scaledDelta);
        }

        Run run;
        Run R => run != null && run.self == this ? run : run = new Run(this);
        FrameState IFrameDriven.State => R;
        Run Synced() { R.Sync(); return R; }

        RuntimeAnimatorController controller;

        public Animator() { FrameDriven.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; Rebind(); }
        }

        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }

        public void Rebind()
        {
            R.parameters.Clear();
            R.layers.Clear();
        }

        T Get<T>(int id) => Synced().parameters.TryGetValue(id, out object v) && v is T t ? t : default;
        void Set(int id, object value) => Synced().parameters[id] = value;

        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetBool(string name, bool value) => Set(StringToHash(name), value);
        public void SetBool(int id, bool value) => Set(id, value);
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetFloat(string name, float value) => Set(StringToHash(name), value);
        public void SetFloat(int id, float value) => Set(id, value);
        public void SetInteger(string name, int value) => Set(StringToHash(name), value);
        public void SetInteger(int id, int value) => Set(id, value);

        Layer LayerAt(int index)
        {
            if (!Synced().layers.TryGetValue(index, out Layer l)) R.layers[index] = l = new Layer();
            return l;
        }

        AnimationClip ClipOf(string state) => controller?.clips.FirstOrDefault(c => c && c.name == state);
        float LengthOf(string state) { AnimationClip c = ClipOf(state); return c != null && c.length > 0f ? c.length : 1f; }

        AnimatorStateInfo Info(Layer l) => l.name == null ? default : new AnimatorStateInfo
        {
            shortHash = StringToHash(l.name),
            fullHash = StringToHash(l.path),
            time = l.time,
            stateLength = LengthOf(l.name),
        };

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(LayerAt(layerIndex));

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(stateName, layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(NameOf(stateNameHash), layer, normalizedTime);

        // No blending: a cross-fade enters the state at once.
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Enter(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Enter(NameOf(stateHashName), layer, normalizedTimeOffset);

        // The state becomes current at once (playing the current state again leaves its time, unless one is given);
        // its behaviours hear of it at the animator's next update.
        void Enter(string stateName, int layer, float normalizedTime)
        {
            if (stateName == null) return;
            int index = Mathf.Max(layer, 0);
            Layer l = LayerAt(index);
            string shortName = stateName.Substring(stateName.LastIndexOf('.') + 1);
            if (l.name != shortName)
            {
                if (l.name != null && l.entered && l.exited == null) { l.exited = l.name; l.exitInfo = Info(l); }
                l.name = shortName;
                l.path = stateName.Contains('.') ? stateName
                    : controller?.statePaths.FirstOrDefault(p => p.EndsWith("." + shortName)) ?? (index == 0 ? "Base Layer" : "Layer " + index) + "." + shortName;
                l.entered = false;
                l.time = 0f;
            }
            if (!float.IsNegativeInfinity(normalizedTime)) l.time = normalizedTime;
        }

        IEnumerable<StateMachineBehaviour> BehavioursOf(string state) => controller == null ? Enumerable.Empty<StateMachineBehaviour>()
            : controller.behaviours.Where(b => b.state == null || b.state == state).Select(b => b.behaviour).ToArray();

        void Advance(float dt)
        {
            foreach (var kv in R.layers.ToArray())
            {
                Layer l = kv.Value;
                if (l.exited != null)
                {
                    string exited = l.exited;
                    l.exited = null;
                    foreach (StateMachineBehaviour b in BehavioursOf(exited)) b.OnStateExit(this, l.exitInfo, kv.Key);
                }
                if (l.name == null) continue;
                if (!l.entered)
                {
                    l.entered = true;
                    foreach (StateMachineBehaviour b in BehavioursOf(l.name)) b.OnStateEnter(this, Info(l), kv.Key);
                }
                float length = LengthOf(l.name), from = l.time * length;
                l.time += speed * dt / length;
                AnimationClip clip = ClipOf(l.name);
                clip?.FireEvents(gameObject, from, l.time * length);
                if (clip != null && clip.isLooping && l.time >= 1f)   // a looping clip starts again, its events with it
                {
                    l.time -= Mathf.Floor(l.time);
                    clip.FireEvents(gameObject, -1f, l.time * length);
                }
                foreach (StateMachineBehaviour b in BehavioursOf(l.name)) b.OnStateUpdate(this, Info(l), kv.Key);
            }
        }
    }
}
