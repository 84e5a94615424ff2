// Stand-in for Unity (UnityEngine.Object): the base of every engine object, with Unity's null check, Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;
        readonly int instanceId = --nextInstanceId;
        string objectName = "";
        internal bool destroyed;

        public Object() { EngineLoop.allObjects.Add(this); }

        internal virtual string NameOf() => objectName;
        internal virtual void SetName(string value) => objectName = value;

        public string name
        {
            get => NameOf();
            set => SetName(value);
        }

        public int GetInstanceID() => instanceId;

        public override int GetHashCode() => instanceId;

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }

        public override string ToString() => (IsAlive(this) ? name : "null") + " (" + GetType().FullName + ")";

        internal static bool IsAlive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            if ((object)y == null) return !IsAlive(x);
            if ((object)x == null) return !IsAlive(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => IsAlive(exists);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);

        public static void Destroy(Object obj) { if (IsAlive(obj)) EngineLoop.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (IsAlive(obj)) EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsAlive(go) || go.sceneData == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.SetSceneRecursive(SceneManagement.SceneManager.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        // Live objects of a scene (active GameObjects and their components) and live ScriptableObjects.
        static IEnumerable<Object> FindAll(Type type)
        {
            // (scripts are looked for among the scripts only)
            IEnumerable<Object> all = typeof(MonoBehaviour).IsAssignableFrom(type) ? EngineLoop.behaviours.ToArray() : EngineLoop.allObjects.ToArray();
            foreach (Object o in all)
            {
                if (!IsAlive(o) || !type.IsInstanceOfType(o)) continue;
                GameObject go = o as GameObject ?? (o as Component)?.gameObject;
                if (go != null ? go.sceneData != null && go.activeInHierarchy : o is ScriptableObject) yield return o;
            }
        }
    }
}
