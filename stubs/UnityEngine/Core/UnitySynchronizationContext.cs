// Stand-in for Unity's UnitySynchronizationContext: on the main thread (the one that runs the frame loop) the
// continuation of an await is posted here and runs in the next frame, after Update, as in Unity.
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        internal static readonly UnitySynchronizationContext Main = new UnitySynchronizationContext();

        readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override SynchronizationContext CreateCopy() => this;

        internal static void Install()
        {
            if (Current != Main) SetSynchronizationContext(Main);
        }

        // Runs what was posted before this call; what those post runs in the next frame.
        internal void Run()
        {
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var work); n--)
            {
                try { work.callback(work.state); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }

        internal void Clear() => queue.Clear();
    }
}
