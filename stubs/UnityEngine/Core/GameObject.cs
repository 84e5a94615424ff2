// Stand-in for Unity (UnityEngine.GameObject): a plain object model with components and a hierarchy, no renderer.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        internal bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, SceneManager.ActiveSceneData)
        {
            EngineLoop.allGameObjects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // A bare object with a transform and no registration: for assets and for Instantiate.
        internal GameObject(string name, SceneData scene, Type transformType = null)
        {
            this.name = name;
            sceneData = scene;
            var t = (Transform)Activator.CreateInstance(transformType ?? typeof(Transform), true);
            t.gameObject = this;
            components.Add(t);
        }

        // An object that belongs to no scene (a prefab or a loaded asset): no lifecycle, not found by Find.
        internal static GameObject NewAsset(string name)
        {
            var go = new GameObject(name, (SceneData)null);
            EngineLoop.allGameObjects.Add(go);
            return go;
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws a UnityException when the tag
        /// is not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any integer is kept as the layer here, while Unity accepts only layers 0 to 31 and logs
        /// an error for any other value.
        /// </summary>
        public int layer { get; set; }
        public Scene scene => new Scene(sceneData);

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        internal bool IsLive => !destroyed && sceneData != null && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = IsLive;
            active = value;
            bool now = IsLive;
            if (!was && now) EngineLoop.ActivateTree(this);
            else if (was && !now) EngineLoop.DeactivateTree(this);
        }

        internal void SetSceneRecursive(SceneData scene)
        {
            sceneData = scene;
            foreach (Transform child in transform.children) child.gameObject.SetSceneRecursive(scene);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(transform)) return transform;
                var replacement = (Transform)Activator.CreateInstance(componentType, true);
                replacement.gameObject = this;
                replacement.TakeOver(transform);
                components[0] = replacement;
                return replacement;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in rc.requiredComponents)
                    if (required != null && !components.Exists(x => required.IsInstanceOfType(x) && !x.destroyed)) AddComponent(required);
            // An abstract component type makes Activator throw here, while Unity's AddComponent
            // logs an error and returns null for it.
            var c = (Component)Activator.CreateInstance(componentType, true);
            SerializedDefaults.Apply(c);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineLoop.behaviours.Add(mb);
                if (IsLive) EngineLoop.Activate(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        static bool Collect<T>(GameObject go, bool includeInactive, List<T> list, bool first)
        {
            if (!includeInactive && !go.activeInHierarchy) return false;
            foreach (Component c in go.components)
                if (c is T t && !c.destroyed) { list.Add(t); if (first) return true; }
            foreach (Transform child in go.transform.children)
                if (Collect(child.gameObject, includeInactive, list, first) && first) return true;
            return false;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.allGameObjects.ToArray())
            {
                if (!go.IsLive || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != path[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (IsLive)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                        received |= EngineLoop.CallWithArgs(mb, methodName, new[] { value });
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
