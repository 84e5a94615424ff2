// Stand-in for Unity's serializer where it meets a new component. SerializedDefaults: a script that Unity creates
// (AddComponent, a scene's or a prefab's script) gets its serialized fields as Unity's serializer leaves them: strings
// "", arrays and List<> empty, [Serializable] plain classes created (their own fields the same way).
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
}
