// Stand-in for NGUI (EventDelegate): a callback or a script's method by name, and NGUI's helpers over lists of them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Parameter[] mParameters;   // what the method is called with
    [System.NonSerialized] Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) => mCallback = call;
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool isValid => mCallback != null || mTarget != null && !string.IsNullOrEmpty(mMethodName);

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        var m = EngineLoop.FindMethod(mTarget.GetType(), mMethodName, mParameters?.Length ?? 0);
        if (m == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return false; }
        try { m.Invoke(mTarget, mParameters?.Select(p => p.value).ToArray()); }
        catch (System.Reflection.TargetInvocationException e) { throw e.InnerException ?? e; }
        return true;
    }

    // A method's argument: a field or property of an object (a slider's value).
    [System.Serializable]
    public class Parameter
    {
        public Object obj;
        public string field;

        public object value => obj == null ? null : obj.GetType().GetProperty(this.field)?.GetValue(obj) ?? obj.GetType().GetField(this.field)?.GetValue(obj);
    }

    bool Matches(Callback call) => mCallback != null && mCallback.Equals(call);

    // Runs each delegate in turn; one-shot ones are removed once run.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try { del.Execute(); }
                catch (System.Exception e) { Debug.LogException(e); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null) foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
        return false;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list) if (del != null && del.Matches(callback)) return del;
        var ed = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        // List.Contains compares references here, since this stub does not override Equals. NGUI's
        // EventDelegate does override it, so there a delegate with the same target and method
        // name, or the same callback, already counts as present and is not added again.
        if (!list.Contains(ev)) list.Add(new EventDelegate { mTarget = ev.mTarget, mMethodName = ev.mMethodName, mParameters = ev.mParameters, mCallback = ev.mCallback, oneShot = oneShot });
    }
}
