// Stand-in for Unity's serializer where it meets a new component, and for the scene and prefab content that is not in
// this tree. SerializedDefaults: a script that Unity creates (AddComponent, a scene's or a prefab's script) gets its
// serialized fields as Unity's serializer leaves them: strings "", arrays and List<> empty, [Serializable] plain classes
// created (their own fields the same way). ContentPlaceholders: missing content is a blank placeholder, as missing art
// is: a serialized reference that a scene or prefab leaves unset becomes a blank child holding what the field names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedDefaults
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int DepthLimit = 10;   // Unity's serialization depth limit for nested plain classes

        // The stand-in's own base classes, and Unity's engine types, hold no serialized script fields.
        internal static bool IsScriptType(Type t) => t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object)
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject)
            && !(t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));

        // Unity serializes a field that is public or [SerializeField], neither static, readonly nor [NonSerialized].
        internal static bool IsSerialized(FieldInfo f) => !f.IsInitOnly && !f.IsNotSerialized
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        internal static void Apply(object target) => Apply(target, 0);

        static void Apply(object target, int depth)
        {
            for (Type t = target.GetType(); IsScriptType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f)) continue;
                    object value = f.GetValue(target);
                    Type type = f.FieldType;
                    if (value == null)
                    {
                        if (type == typeof(string)) value = "";
                        else if (type.IsArray && type.GetArrayRank() == 1 && ElementSerialized(type.GetElementType())) value = Array.CreateInstance(type.GetElementType(), 0);
                        else if (IsList(type) && ElementSerialized(type.GetGenericArguments()[0])) value = Activator.CreateInstance(type);
                        else if (depth < DepthLimit && IsPlainClass(type)) { value = New(type); Apply(value, depth + 1); }
                        else continue;
                        f.SetValue(target, value);
                    }
                    else if (depth < DepthLimit && type.IsValueType && IsPlainClass(type) && IsScriptType(type))
                    {
                        Apply(value, depth + 1);   // a boxed copy of the struct, filled and put back
                        f.SetValue(target, value);
                    }
                }
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // An element Unity serializes: no nested collections.
        static bool ElementSerialized(Type t) => !t.IsArray && !IsList(t) && (t.IsPrimitive || t.IsEnum || t == typeof(string)
            || typeof(Object).IsAssignableFrom(t) || IsPlainClass(t));

        // A [Serializable] class or struct of the game or a plug-in (or an engine one such as AnimationCurve); .NET's own
        // [Serializable] collections are not Unity's.
        internal static bool IsPlainClass(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsPrimitive && !t.IsEnum
            && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !(t.Namespace != null && t.Namespace.StartsWith("System"));

        static object New(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }
    }

    // The one helper for content that is not in this tree: the host fills the scripts it puts in a scene with it, the
    // prefab loader fills its placeholders. A serialized reference to a GameObject, a Transform or a component type
    // (public and not [HideInInspector], or [SerializeField]) that is unset becomes a blank child of the owner named after
    // the field, holding that component, and a view model's child holds its view too; the child's own scripts are filled
    // the same way, `levels` levels of children in all. The children wake together once filled. A reference to a script
    // type that an enclosing object or a root object of the scene holds is that script, as a prefab's reference to its
    // page or a scene's reference to its manager would be.
    public static class ContentPlaceholders
    {
        // How deep a page's widgets go, at most (the home page's holiday buttons are five levels under it).
        public const int Levels = 6;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly ConditionalWeakTable<Component, HashSet<string>> leftEmpty = new ConditionalWeakTable<Component, HashSet<string>>();

        // References that the scene or prefab leaves empty on purpose (None in Unity's inspector, such as the paths a road
        // follower takes up as it runs, or a list's last item's next one): they stay null.
        public static void LeaveEmpty(Component owner, string field) => leftEmpty.GetOrCreateValue(owner).Add(field);

        public static T Fill<T>(T owner, int levels = Levels) where T : Component
        {
            foreach (Component partner in AddPartners(owner.gameObject, owner.GetType()))
                if (partner is MonoBehaviour script) FillFields(script, levels);
            FillFields(owner, levels);
            return owner;
        }

        // Every script on the object and under it.
        public static GameObject FillAll(GameObject root, int levels = Levels)
        {
            foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
                Fill(script, levels);
            return root;
        }

        // A view model's view (the component its generic base names) where the object lacks it.
        static List<Component> AddPartners(GameObject go, Type type)
        {
            var added = new List<Component>();
            for (Type b = type; b != null; b = b.BaseType)
                if (b.IsGenericType)
                    foreach (Type partner in b.GetGenericArguments())
                        if (typeof(Component).IsAssignableFrom(partner) && !partner.IsAbstract && SerializedDefaults.IsScriptType(partner)
                            && !go.components.Exists(c => partner.IsInstanceOfType(c) && !c.destroyed))
                            added.Add(go.AddComponent(partner));
            return added;
        }

        static void FillFields(Component owner, int levels)
        {
            if (levels <= 0) return;
            for (Type t = owner.GetType(); SerializedDefaults.IsScriptType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!SerializedDefaults.IsSerialized(f) || f.IsPublic && f.IsDefined(typeof(HideInInspector), false)) continue;
                    Type type = f.FieldType;
                    if (!(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !IsBase(type))) continue;
                    if (f.GetValue(owner) is Object set && set || leftEmpty.TryGetValue(owner, out var empty) && empty.Contains(f.Name)) continue;
                    f.SetValue(owner, Enclosing(owner, type) ?? Blank(owner, f.Name, type, levels - 1));
                }
        }

        // A reference to a script that an enclosing object holds (a page's controller, from one of its buttons), or that a
        // root object of the owner's scene holds (a scene's manager, from another's page), is that one.
        static Component Enclosing(Component owner, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Transform)) return null;
            Component found = null;
            for (Transform t = owner.transform.parent; t != null && found == null; t = t.parent)
                found = t.gameObject.components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
            SceneManagement.SceneData scene = owner.gameObject.sceneData;
            if (found == null && scene != null)
                foreach (GameObject root in EngineLoop.allGameObjects)
                    if (root.sceneData == scene && !root.destroyed && root.transform.parent == null
                        && root.components.Find(c => type.IsInstanceOfType(c) && !c.destroyed) is Component held)
                        return held;
            return found;
        }

        static bool IsBase(Type t) => t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        // A blank child of the owner (in the owner's scene, or an asset like it) holding the component the field names.
        static Object Blank(Component owner, string name, Type type, int levels)
        {
            GameObject go = owner.gameObject.sceneData == null ? GameObject.NewAsset(name) : new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(owner.transform, false);
            Object value = type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : go.AddComponent(type);
            if (value is Component component && !(component is Transform)) AddPartners(go, type);
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                FillFields(script, levels);
            go.SetActive(true);
            return value;
        }
    }
}
