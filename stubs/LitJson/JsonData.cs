// Stand-in for LitJson (LitJson.JsonData, JsonType, IJsonWrapper): the JSON tree that JsonMapper.ToObject(string) gives.
// A node holds an object (keys in order), an array, a string, an int, a long, a double or a bool, as LitJson keeps them.
// The rest of LitJson's JsonData.cs (OrderedDictionaryEnumerator, ObjectMetadata) is in src/LitJson.

namespace LitJson
{
    using System;
    using System.Collections.Generic;

    public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

    public interface IJsonWrapper
    {
        JsonType GetJsonType();
        string ToJson();
    }

    public class JsonData : IJsonWrapper
    {
        JsonType type;
        object inst; // OrderedDictionary<string, JsonData>, List<JsonData>, string, int, long, double or bool

        public JsonData() { }
        public JsonData(string str) : this(JsonType.String, str) { }
        internal JsonData(JsonType type, object inst) { this.type = type; this.inst = inst; }

        internal object Value => inst;
        internal OrderedDictionary<string, JsonData> Members => EnsureObject();
        internal List<JsonData> Items => EnsureArray();

        public JsonType GetJsonType() => type;

        public int Count => type == JsonType.Object ? Members.Count : type == JsonType.Array ? Items.Count
            : throw new InvalidOperationException("Instance of JsonData is not a collection");

        // A missing key throws, as in LitJson; a JSON null reads as null.
        public JsonData this[string prop_name]
        {
            get => EnsureObject()[prop_name];
            set => EnsureObject()[prop_name] = value;
        }

        /// <summary>
        /// Unlike LitJson, this stub throws on an object node, where LitJson returns the member at
        /// that position in insertion order. It also turns a node holding nothing into an array,
        /// where LitJson throws because the node is not a collection.
        /// </summary>
        public JsonData this[int index] => EnsureArray()[index];

        public static implicit operator JsonData(string data) => new JsonData(data);

        public static explicit operator int(JsonData data) =>
            data.type == JsonType.Int ? (int)data.inst : throw new InvalidCastException("Instance of JsonData doesn't hold an int");

        public static explicit operator bool(JsonData data) =>
            data.type == JsonType.Boolean ? (bool)data.inst : throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");

        public static explicit operator string(JsonData data) =>
            data.type == JsonType.String ? (string)data.inst : throw new InvalidCastException("Instance of JsonData doesn't hold a string");

        public string ToJson()
        {
            var writer = new JsonWriter();
            Write(writer);
            return writer.ToString();
        }

        internal void Write(JsonWriter writer)
        {
            switch (type)
            {
                case JsonType.Object:
                    writer.WriteObjectStart();
                    foreach (var member in Members)
                    {
                        writer.WritePropertyName(member.Key);
                        if (member.Value == null) writer.Write(null);
                        else member.Value.Write(writer);
                    }
                    writer.WriteObjectEnd();
                    break;
                case JsonType.Array:
                    writer.WriteArrayStart();
                    foreach (JsonData item in Items)
                    {
                        if (item == null) writer.Write(null);
                        else item.Write(writer);
                    }
                    writer.WriteArrayEnd();
                    break;
                case JsonType.String: writer.Write((string)inst); break;
                case JsonType.Int: writer.Write((int)inst); break;
                case JsonType.Long: writer.Write((long)inst); break;
                case JsonType.Double: writer.Write((double)inst); break;
                case JsonType.Boolean: writer.Write((bool)inst); break;
            }
        }

        public override string ToString()
        {
            switch (type)
            {
                case JsonType.Object: return "JsonData object";
                case JsonType.Array: return "JsonData array";
                case JsonType.String: return (string)inst;
                case JsonType.None: return "Uninitialized JsonData";
                default: return inst.ToString();
            }
        }

        OrderedDictionary<string, JsonData> EnsureObject()
        {
            if (type == JsonType.None) { type = JsonType.Object; inst = new OrderedDictionary<string, JsonData>(); }
            return type == JsonType.Object ? (OrderedDictionary<string, JsonData>)inst
                : throw new InvalidOperationException("Instance of JsonData is not a dictionary");
        }

        List<JsonData> EnsureArray()
        {
            if (type == JsonType.None) { type = JsonType.Array; inst = new List<JsonData>(); }
            return type == JsonType.Array ? (List<JsonData>)inst
                : throw new InvalidOperationException("Instance of JsonData is not a list");
        }
    }
}
