// Stand-in for Unity's Instantiate: copies an object with its children and components, and the components' serialized
// fields; references into the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject)
                {
                    EngineLoop.Call(copy, "Awake");
                    EngineLoop.Call(copy, "OnEnable");
                }
                return copy;
            }

            SceneData scene = parent != null ? parent.gameObject.sceneData : SceneManager.ActiveSceneData;
            var pairs = new List<(object, object)>();
            var made = new List<GameObject>();
            GameObject root = CloneTree(source, scene, map, pairs, made);
            foreach (var (from, to) in pairs) CopyFields(from, to, map, 0);
            root.name = source.name + "(Clone)";

            Transform src = source.transform, t = root.transform;
            Vector3 worldPos = src.position, worldScale = src.lossyScale;
            Quaternion worldRot = src.rotation;
            if (parent == null)
            {
                t.localPosition = worldPos;
                t.localRotation = worldRot;
                t.localScale = worldScale;
            }
            else
            {
                t.parentT = parent;
                parent.children.Add(t);
                if (worldPositionStays)
                {
                    t.position = worldPos;
                    t.rotation = worldRot;
                    Vector3 ps = parent.lossyScale;
                    t.localScale = new Vector3(Transform.Div(worldScale.x, ps.x), Transform.Div(worldScale.y, ps.y), Transform.Div(worldScale.z, ps.z));
                }
            }

            foreach (GameObject go in made)
            {
                EngineLoop.allGameObjects.Add(go);
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
            }
            EngineLoop.ActivateTree(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, SceneData scene, Dictionary<Object, Object> map, List<(object, object)> pairs, List<GameObject> made)
        {
            var go = new GameObject(src.name, scene, src.transform.GetType());
            made.Add(go);
            go.active = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            if (src.transform.GetType() != typeof(Transform)) pairs.Add((src.transform, go.transform));
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var d = (Component)New(c.GetType());
                d.gameObject = go;
                if (c is Behaviour b) ((Behaviour)d).isEnabled = b.isEnabled;
                go.components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, scene, map, pairs, made);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static object New(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        // The stand-in's own base classes keep their state in fields that Instantiate handles itself.
        static bool IsCoreBase(Type t) => t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
            || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject);

        // Engine types (the stand-ins) keep all their state; the game's types follow Unity's serialization rules.
        static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && !IsCoreBase(t); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (engine || IsSerialized(f))
                        f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
            }
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && SerializableType(f.FieldType)
            && (f.IsPublic || f.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField"));

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngineType(t)) return true;
            // Unlike Unity's serializer, which skips nested containers such as a jagged array or a
            // List of Lists, these checks accept them, so such a field is copied element by
            // element here, whereas in Unity the copy would not get it.
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return SerializedDefaults.IsPlainClass(t);   // a [Serializable] class of the game's, generic ones too, not .NET's
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // Here a null serialized field of the game's stays null in the copy; Unity's
            // serializer has no null for a plain [Serializable] class and gives the copy's field a
            // new default instance instead.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (value is Array array && t.GetArrayRank() == 1)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CloneValue(array.GetValue(i), map, depth), i);
                return result;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map, depth));
                return list;
            }
            if (depth >= 7 || IsEngineType(t) || !SerializedDefaults.IsPlainClass(t)
                || typeof(Delegate).IsAssignableFrom(t)) return value;
            object nested = t.IsValueType ? value : New(t);
            CopyFields(value, nested, map, depth + 1);
            return nested;
        }
    }
}
