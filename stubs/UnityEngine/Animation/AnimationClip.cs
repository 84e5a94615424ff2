// Stand-in for Unity (UnityEngine.AnimationClip, AnimationEvent): a clip is a length and a list of events; it animates
// no property. Its events are sent to the animated GameObject's scripts when playback time passes them.
namespace UnityEngine
{
    using System;
    using System.Linq;
    using System.Reflection;

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; } = "";
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        AnimationEvent[] eventList = new AnimationEvent[0];

        public AnimationClip() { }

        public float length { get; internal set; }
        public bool isLooping { get; internal set; }
        public float frameRate { get; set; } = 30f;

        public AnimationEvent[] events
        {
            get => (AnimationEvent[])eventList.Clone();
            set => eventList = (value ?? new AnimationEvent[0]).OrderBy(e => e.time).ToArray();
        }

        public void AddEvent(AnimationEvent evt) => events = eventList.Append(evt).ToArray();

        // Sends the events that playback passes, from <= time < to (a clip loops only where its controller's placeholder says so).
        internal void FireEvents(GameObject go, float from, float to)
        {
            if (go == null || to <= from) return;
            foreach (AnimationEvent e in eventList)
                if (e.time >= from && e.time < to) Send(go, e);
        }

        // Like SendMessage, with the event's parameter of the type the receiving method takes.
        static void Send(GameObject go, AnimationEvent e)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = EngineLoop.FindMethod(mb.GetType(), e.functionName, 1);
                Type p = m?.GetParameters()[0].ParameterType;
                object arg = p == typeof(string) ? e.stringParameter : p == typeof(float) ? e.floatParameter : e;
                received |= EngineLoop.CallWithArgs(mb, e.functionName, m != null ? new[] { arg } : null);
            }
            if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + go.name + "' has no receiver! Are you missing a component?");
        }
    }
}
