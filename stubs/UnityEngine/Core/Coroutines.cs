// Stand-in for Unity (UnityEngine.Coroutine and the yield instructions): what a coroutine may wait for; EngineLoop resumes it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, FixedUpdate, Other }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        internal Wait wait;
        internal double resumeAt;
        internal Func<bool> ready;
        internal Coroutine waitingOn;
        internal int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        double until = -1;

        public WaitForSecondsRealtime(float time) { seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realNow + seconds;
                // The wait ends once real time is within EngineLoop.Epsilon (1e-5 s) of its end;
                // Unity's own check has no such margin and ends only at or after that time.
                if (Time.realNow + EngineLoop.Epsilon < until) return true;
                until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has only isDone and completed: there is no progress,
    /// priority or allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> onCompleted;

        internal AsyncOperation() { }

        public bool isDone { get; private set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) EngineLoop.Guard(() => value(this));
                else onCompleted += value;
            }
            remove => onCompleted -= value;
        }

        // For the stand-ins that load things (scenes, Resources): marks the operation done and fires `completed`.
        internal void Complete()
        {
            if (isDone) return;
            isDone = true;
            Action<AsyncOperation> handlers = onCompleted;
            onCompleted = null;
            if (handlers != null) EngineLoop.Guard(() => handlers(this));
        }
    }
}
