// Stand-in for Unity (the engine's own update of Animator, Animation, AudioSource, PlayableDirector): the components
// that are not MonoBehaviours but change over time register here and step once a frame, after LateUpdate; they notice
// their object or themselves being activated or deactivated (woken or put to sleep) there or when a script calls them.
namespace UnityEngine
{
    using System.Collections.Generic;

    internal abstract class FrameState
    {
        internal readonly Component self;
        bool wasLive;

        protected FrameState(Component self) { this.self = self; }

        internal bool IsLive => Object.IsAlive(self) && self.gameObject != null && self.gameObject.IsLive
                                && (!(self is Behaviour b) || b.enabled);

        // Notices the component waking (object activated, component enabled) or going to sleep since the last look.
        internal void Sync()
        {
            bool live = IsLive;
            if (live == wasLive) return;
            wasLive = live;
            if (live) OnWake(); else OnSleep();
        }

        protected virtual void OnWake() { }
        protected virtual void OnSleep() { }
        internal abstract void Step(float scaledDelta, float unscaledDelta);
    }

    // A component whose state lives in a FrameState made for it alone (an Instantiate copy gets its own, fresh).
    internal interface IFrameDriven
    {
        FrameState State { get; }
    }

    internal static class FrameDriven
    {
        static readonly List<Component> components = new List<Component>();

        static FrameDriven() { EngineLoop.FrameEnd += StepAll; }

        internal static void Add(Component c) => components.Add(c);

        static void StepAll()
        {
            components.RemoveAll(c => c.destroyed);
            foreach (Component c in components.ToArray())
            {
                FrameState s = ((IFrameDriven)c).State;
                s.Sync();
                if (s.IsLive) EngineLoop.Guard(() => s.Step(Time.deltaTime, Time.unscaledDeltaTime));
            }
        }
    }

    // Marks what belongs to one object alone: Instantiate copies the reference, and the copy sees it is not its own.
    internal sealed class OwnerMark
    {
        internal readonly object self;
        internal OwnerMark(object self) { this.self = self; }
    }

    // CRC-32 (IEEE), as Unity's Animator.StringToHash and the PNG format use it.
    internal static class Crc32
    {
        static readonly uint[] table = MakeTable();

        static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        internal static uint Update(uint crc, byte[] data, int offset, int count)
        {
            crc ^= 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++) crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        internal static uint Of(byte[] data) => Update(0, data, 0, data.Length);
    }
}
