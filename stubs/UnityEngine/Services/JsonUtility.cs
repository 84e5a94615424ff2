// Stand-in for Unity (UnityEngine.JsonUtility): hands on to Newtonsoft.Json with Unity's rules: public fields and
// [SerializeField] non-public ones, never properties; [NonSerialized], readonly and static fields are skipped, and so are
// fields of types Unity can't serialize (dictionaries, delegates, engine objects, classes without [Serializable]).

namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);

        sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                // Base classes' fields first; the engine's own base classes (Object, MonoBehaviour...) hold none of the script's.
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t != objectType && t.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(t))
                        break;
                    var own = new List<MemberInfo>();
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                            && IsSerializable(field.FieldType))
                            own.Add(field);
                    members.InsertRange(0, own);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.PropertyName = member.Name;
                property.Ignored = false;
                property.Readable = property.Writable = true;
                if (property.PropertyType == typeof(string))
                    property.ValueProvider = new NullAsEmpty(property.ValueProvider);
                return property;
            }

            static bool IsSerializable(Type type)
            {
                if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                    return true;
                if (type.IsArray)
                    return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    return IsSerializable(type.GetGenericArguments()[0]);
                if (typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type))
                    return false;
                return type.IsValueType && type.Namespace == "UnityEngine" || (type.Attributes & TypeAttributes.Serializable) != 0;
            }
        }

        // Unity writes a null string as "".
        sealed class NullAsEmpty : IValueProvider
        {
            readonly IValueProvider inner;
            public NullAsEmpty(IValueProvider inner) { this.inner = inner; }
            public object GetValue(object target) => inner.GetValue(target) ?? "";
            public void SetValue(object target, object value) => inner.SetValue(target, value);
        }
    }
}
