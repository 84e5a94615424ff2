// Stand-in for Unity's player loop: runs one frame at a time (for tests and the host example) and drives the
// lifecycle messages, coroutines, invokes and deferred destroys of the objects in the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

// The tests drive the stand-ins' internal hooks (touches, a store's answer) as a device or a player would.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float DefaultDeltaTime = 1f / 60f;
        internal const double Epsilon = 1e-5;

        internal static event Action FixedStep;
        internal static event Action FrameEnd;
        // Reset is a new launch of the player: what stays in the process (a plug-in's static callbacks) starts anew here.
        internal static event Action Restarted;

        internal static readonly List<Object> allObjects = new List<Object>();
        internal static readonly List<GameObject> allGameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double due;
            internal PendingInvoke(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
        }

        public static void Frame(float deltaTime = DefaultDeltaTime)
        {
            UnitySynchronizationContext.Install();
            Time.Advance(deltaTime);
            SceneManager.ProcessLoads();
            RunPendingStarts();
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.timeNow + Epsilon)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                Raise(FixedStep);
                ResumeCoroutines(Coroutine.Wait.FixedUpdate);
                Time.inFixedStep = false;
            }
            CallAll("Update");
            UnitySynchronizationContext.Main.Run();
            ResumeCoroutines(Coroutine.Wait.NextFrame);
            RunInvokes();
            RunPendingStarts();   // what Update made: its Start before its first LateUpdate
            CallAll("LateUpdate");
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            Raise(FrameEnd);
            // Deferred destroys run last here, after the end-of-frame coroutines and FrameEnd;
            // Unity finishes them before rendering, and so before WaitForEndOfFrame resumes, so
            // here a WaitForEndOfFrame coroutine still resumes on an object destroyed during
            // Update.
            RunDestroys();
        }

        public static void Frames(int count, float deltaTime = DefaultDeltaTime)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void RunFor(float seconds, float deltaTime = DefaultDeltaTime)
        {
            double end = Time.realNow + seconds - Epsilon;
            while (Time.realNow < end) Frame(deltaTime);
        }

        public static bool RunUntil(Func<bool> done, int maxFrames = 10000, float deltaTime = DefaultDeltaTime)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame(deltaTime);
            }
            return done();
        }

        // Destroys every object of the scenes (DontDestroyOnLoad ones too; assets stay), stops all coroutines and
        // invokes and pending awaits, and sets the scenes and Time back to their start: a new launch of the player, so
        // the deep-link listeners and the plug-ins' static callbacks (Restarted) go too.
        public static void Reset()
        {
            // an OnDestroy may make new objects (a new coin, a tween's driver): they go too, the last without callbacks
            for (int pass = 0; pass < 3; pass++)
                foreach (GameObject go in allGameObjects.ToArray())
                    if (!go.destroyed && go.sceneData != null && go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in allGameObjects.ToArray())
                if (!go.destroyed && go.sceneData != null)
                {
                    foreach (Component c in go.components) c.destroyed = true;
                    go.destroyed = true;
                }
            pendingStart.Clear();
            coroutines.Clear();
            UnitySynchronizationContext.Main.Clear();
            UnitySynchronizationContext.Install();
            pendingDestroys.Clear();
            invokes.Clear();
            Compact();
            SceneManager.Reset();
            Time.Reset();
            Application.ClearLaunchCallbacks();
            Raise(Restarted);
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && mb.gameObject.IsLive) CallWithArgs(mb, message, args);
        }

        // ---- lifecycle ----

        // Awake (once) and OnEnable for a behaviour whose object is live; queues its Start.
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.destroyed || !mb.gameObject.IsLive || !mb.enabled || mb.onEnableCalled) return;
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
            if (!mb.started && !mb.startQueued)
            {
                mb.startQueued = true;
                pendingStart.Add(mb);
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.IsLive) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Activate(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivateTree(child.gameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopCoroutines(mb, co => true);
                }
            foreach (Transform child in go.transform.children.ToArray())
                DeactivateTree(child.gameObject);
        }

        static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.started || mb.destroyed || !mb.onEnableCalled) continue;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            }
        }

        static void CallAll(string message)
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started && mb.onEnableCalled && !mb.destroyed) Call(mb, message);
            }
        }

        // ---- messages by reflection ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // A method of the type or its bases, of any access, with this many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methodCache.TryGetValue((type, name, parameterCount), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.ContainsGenericParameters) { found = m; break; }
            methodCache[(type, name, parameterCount)] = found;
            return found;
        }

        internal static object Call(Object target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message, 0);
            return m == null ? null : Invoke(m, target, null);
        }

        // Calls the method with the given arguments, or without any when it takes none; false when there is no such method.
        internal static bool CallWithArgs(Object target, string message, object[] args)
        {
            args ??= new object[0];
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(target.GetType(), message, 0); args = null; }
            if (m == null) return false;
            Invoke(m, target, args);
            return true;
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Raise(Action hook)
        {
            if (hook == null) return;
            foreach (Action a in hook.GetInvocationList()) Guard(a);
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
                if (!co.finished && ReferenceEquals(co.owner, owner) && match(co)) co.finished = true;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.finished) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                co.ready = null;
                co.waitingOn = null;
                switch (top.Current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: co.wait = Coroutine.Wait.Seconds; co.resumeAt = Time.timeNow + w.seconds; return;
                    case WaitForEndOfFrame _: co.wait = Coroutine.Wait.EndOfFrame; return;
                    case WaitForFixedUpdate _: co.wait = Coroutine.Wait.FixedUpdate; return;
                    case Coroutine other: co.wait = Coroutine.Wait.Other; co.ready = () => other.finished; co.waitingOn = other; return;
                    case AsyncOperation op: co.wait = Coroutine.Wait.Other; co.ready = () => op.isDone; return;
                    default: co.wait = Coroutine.Wait.NextFrame; return;
                }
            }
        }

        // A coroutine that ends resumes at once the ones that wait for it, as in Unity.
        static void Finish(Coroutine co)
        {
            co.finished = true;
            foreach (Coroutine waiter in coroutines.ToArray())
                if (!waiter.finished && waiter.waitingOn == co) { waiter.waitingOn = null; Step(waiter); }
        }

        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = coroutines[i];
                if (co.finished || co.lastFrame == Time.frameCount && phase == Coroutine.Wait.NextFrame) continue;
                bool due = co.wait == phase
                    || phase == Coroutine.Wait.NextFrame && (co.wait == Coroutine.Wait.Seconds && Time.timeNow + Epsilon >= co.resumeAt
                                                           || co.wait == Coroutine.Wait.Other && co.ready());
                if (due) Step(co);
            }
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke inv in invokes.ToArray())
            {
                if (Time.timeNow + Epsilon < inv.due || !invokes.Remove(inv) || inv.owner.destroyed) continue;
                CallWithArgs(inv.owner, inv.method, null);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj) => pendingDestroys.Add(obj);

        static void RunDestroys()
        {
            Object[] due = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object o in due) if (!o.destroyed) DestroyNow(o);
            if (Time.frameCount % 30 == 0) Compact();   // the destroyed are skipped until then
            else coroutines.RemoveAll(c => c.finished);
        }

        static void Compact()
        {
            allObjects.RemoveAll(o => o.destroyed);
            allGameObjects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.finished);
        }

        internal static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    if (go.IsLive) DeactivateTree(go);
                    DestroyTree(go);
                    go.transform.parentT?.children.Remove(go.transform);
                    go.transform.parentT = null;
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead (" + t.name + ").");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb) Disable(mb);
                    DestroyComponent(c);
                    c.gameObject?.components.Remove(c);
                    break;
                case ScriptableObject so:
                    Call(so, "OnDisable");
                    Call(so, "OnDestroy");
                    so.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        // As in Unity, each script of the tree hears OnDestroy while the tree's other components are still there; then
        // they all go.
        static void DestroyTree(GameObject go)
        {
            var tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray()) BeforeDestroy(c);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) CollectTree(child.gameObject, tree);
        }

        static void DestroyComponent(Component c)
        {
            BeforeDestroy(c);
            c.destroyed = true;
        }

        static void BeforeDestroy(Component c)
        {
            if (c.destroyed || !(c is MonoBehaviour mb)) return;
            StopCoroutines(mb, co => true);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            if (mb.awoken && !mb.destroying)
            {
                mb.destroying = true;
                Call(mb, "OnDestroy");
            }
        }
    }
}
