// Stand-in for LitJson (LitJson.JsonMapper): objects to JSON text and back, with LitJson's rules. ToJson writes public
// fields and readable public properties, lists and arrays, dictionaries (keys as strings), enums as numbers and a float
// widened to double. ToObject(string) gives a JsonData tree (whole numbers as int, else long; others as double);
// ToObject<T> fills public fields and writable properties, converting numbers to the member's type and skipping keys
// the type lacks. The parsing is handed on to Newtonsoft.Json; the members' metadata is src's ObjectMetadata.

namespace LitJson
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Numerics;
    using System.Reflection;
    using NJ = Newtonsoft.Json;

    public class JsonMapper
    {
        const int MaxNestingDepth = 100;
        static readonly Dictionary<Type, ObjectMetadata> metadata = new Dictionary<Type, ObjectMetadata>();

        public static string ToJson(object obj)
        {
            var writer = new JsonWriter();
            WriteValue(obj, writer, 0);
            return writer.ToString();
        }

        // Empty text gives an empty JsonData; "null" gives null.
        public static JsonData ToObject(string json)
        {
            // Malformed text fails here with Newtonsoft.Json's JsonReaderException, where
            // LitJson's own reader throws LitJson.JsonException.
            using (var reader = new NJ.JsonTextReader(new StringReader(json)) { DateParseHandling = NJ.DateParseHandling.None, FloatParseHandling = NJ.FloatParseHandling.Double })
                return reader.Read() ? ReadData(reader) : new JsonData();
        }

        public static T ToObject<T>(string json)
        {
            JsonData data = ToObject(json);
            return data != null && data.GetJsonType() == JsonType.None ? default(T) : (T)ReadValue(typeof(T), data);
        }

        static JsonData ReadData(NJ.JsonReader reader)
        {
            switch (reader.TokenType)
            {
                case NJ.JsonToken.StartObject:
                    var obj = new JsonData(JsonType.Object, new OrderedDictionary<string, JsonData>());
                    while (reader.Read() && reader.TokenType == NJ.JsonToken.PropertyName)
                    {
                        string name = (string)reader.Value;
                        reader.Read();
                        obj[name] = ReadData(reader);
                    }
                    return obj;
                case NJ.JsonToken.StartArray:
                    var array = new JsonData(JsonType.Array, new List<JsonData>());
                    while (reader.Read() && reader.TokenType != NJ.JsonToken.EndArray)
                        array.Items.Add(ReadData(reader));
                    return array;
                case NJ.JsonToken.Integer:
                    if (reader.Value is BigInteger big) return new JsonData(JsonType.Double, (double)big);
                    long number = (long)reader.Value;
                    return number >= int.MinValue && number <= int.MaxValue ? new JsonData(JsonType.Int, (int)number) : new JsonData(JsonType.Long, number);
                case NJ.JsonToken.Float: return new JsonData(JsonType.Double, (double)reader.Value);
                case NJ.JsonToken.String: return new JsonData(JsonType.String, (string)reader.Value);
                case NJ.JsonToken.Boolean: return new JsonData(JsonType.Boolean, (bool)reader.Value);
                case NJ.JsonToken.Null: return null;
                default: throw new FormatException("Invalid token '" + reader.TokenType + "' in input string");
            }
        }

        static object ReadValue(Type inst_type, JsonData json)
        {
            Type value_type = Nullable.GetUnderlyingType(inst_type) ?? inst_type;
            // A JSON null read into a non-nullable value type throws InvalidCastException in this
            // stub, where LitJson throws JsonException with the same message.
            if (json == null)
                return !inst_type.IsValueType || value_type != inst_type ? null
                    : throw new InvalidCastException("Can't assign null to an instance of type " + inst_type);
            if (value_type == typeof(JsonData) || value_type == typeof(IJsonWrapper))
                return json;
            switch (json.GetJsonType())
            {
                case JsonType.Array:
                    if (value_type.IsArray)
                    {
                        Type element_type = value_type.GetElementType();
                        Array array = Array.CreateInstance(element_type, json.Count);
                        for (int i = 0; i < array.Length; i++)
                            array.SetValue(ReadValue(element_type, json[i]), i);
                        return array;
                    }
                    // A type that can't act as an array throws InvalidCastException here, where
                    // LitJson throws JsonException.
                    if (!typeof(IList).IsAssignableFrom(value_type))
                        throw new InvalidCastException("Type " + inst_type + " can't act as an array");
                    var list = (IList)Activator.CreateInstance(value_type);
                    Type item_type = GetMetadata(value_type).ElementType;
                    foreach (JsonData item in json.Items)
                        list.Add(ReadValue(item_type, item));
                    return list;
                case JsonType.Object:
                    ObjectMetadata data = GetMetadata(value_type);
                    object instance = Activator.CreateInstance(value_type);
                    foreach (var member in json.Members)
                    {
                        if (data.Properties.TryGetValue(member.Key, out PropertyMetadata prop))
                        {
                            if (prop.IsField)
                                ((FieldInfo)prop.Info).SetValue(instance, ReadValue(prop.Type, member.Value));
                            else if (((PropertyInfo)prop.Info).CanWrite)
                                ((PropertyInfo)prop.Info).SetValue(instance, ReadValue(prop.Type, member.Value));
                        }
                        else if (data.IsDictionary)
                        {
                            Type[] args = value_type.GetGenericArguments();
                            object key = args.Length == 2 && args[0] != typeof(string) ? Convert.ChangeType(member.Key, args[0], CultureInfo.InvariantCulture) : member.Key;
                            ((IDictionary)instance).Add(key, ReadValue(data.ElementType, member.Value));
                        }
                    }
                    return instance;
            }
            object value = json.Value;
            if (value_type.IsInstanceOfType(value))
                return value;
            if (value_type.IsEnum && !(value is double))
                return Enum.ToObject(value_type, value);
            if (value is int || value is long ? IsNumber(value_type) : value is double && (value_type == typeof(float) || value_type == typeof(decimal)))
                return Convert.ChangeType(value, value_type, CultureInfo.InvariantCulture);
            if (value is string str && (value_type == typeof(char) && str.Length == 1 || value_type == typeof(DateTime)))
                return value_type == typeof(char) ? str[0] : DateTime.Parse(str, DateTimeFormatInfo.InvariantInfo);
            // A value that no rule above converts throws InvalidCastException in this stub, where
            // LitJson throws JsonException, so code that catches only JsonException does not catch
            // it here.
            throw new InvalidCastException("Can't assign value '" + value + "' (type " + value.GetType() + ") to type " + inst_type);
        }

        static bool IsNumber(Type type) => type.IsPrimitive && type != typeof(bool) && type != typeof(char) && type != typeof(IntPtr) && type != typeof(UIntPtr) || type == typeof(decimal);

        static void WriteValue(object obj, JsonWriter writer, int depth)
        {
            // Too deep a nesting throws InvalidOperationException in this stub, where LitJson
            // throws JsonException with this message.
            if (depth > MaxNestingDepth)
                throw new InvalidOperationException("Max allowed object depth reached while trying to export from type " + obj.GetType());
            switch (obj)
            {
                case null: writer.Write(null); return;
                case JsonData data: data.Write(writer); return;
                case string str: writer.Write(str); return;
                case double number: writer.Write(number); return;
                case float number: writer.Write((double)number); return;
                case int number: writer.Write(number); return;
                case bool boolean: writer.Write(boolean); return;
                case long number: writer.Write(number); return;
                case ulong number: writer.Write(number); return;
                case decimal number: writer.Write(number); return;
                case Enum _: if (Enum.GetUnderlyingType(obj.GetType()) == typeof(ulong)) writer.Write(Convert.ToUInt64(obj)); else writer.Write(Convert.ToInt64(obj)); return;
                case byte _: case sbyte _: case short _: case ushort _: case uint _: writer.Write(Convert.ToInt64(obj)); return;
                case char c: writer.Write(c.ToString()); return;
                case DateTime time: writer.Write(time.ToString(DateTimeFormatInfo.InvariantInfo)); return;
                case IList list:
                    writer.WriteArrayStart();
                    foreach (object item in list)
                        WriteValue(item, writer, depth + 1);
                    writer.WriteArrayEnd();
                    return;
                case IDictionary dictionary:
                    writer.WriteObjectStart();
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                        WriteValue(entry.Value, writer, depth + 1);
                    }
                    writer.WriteObjectEnd();
                    return;
            }
            writer.WriteObjectStart();
            foreach (PropertyMetadata prop in GetMetadata(obj.GetType()).Properties.Values)
            {
                if (prop.IsField)
                {
                    writer.WritePropertyName(prop.Info.Name);
                    WriteValue(((FieldInfo)prop.Info).GetValue(obj), writer, depth + 1);
                }
                else if (((PropertyInfo)prop.Info).CanRead)
                {
                    writer.WritePropertyName(prop.Info.Name);
                    WriteValue(((PropertyInfo)prop.Info).GetValue(obj), writer, depth + 1);
                }
            }
            writer.WriteObjectEnd();
        }

        // Public instance properties first, then fields; an indexer "Item" gives a list's or dictionary's element type.
        static ObjectMetadata GetMetadata(Type type)
        {
            lock (metadata)
            {
                if (metadata.TryGetValue(type, out ObjectMetadata data))
                    return data;
                data = new ObjectMetadata { IsDictionary = typeof(IDictionary).IsAssignableFrom(type), Properties = new Dictionary<string, PropertyMetadata>() };
                foreach (PropertyInfo p_info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (p_info.GetIndexParameters().Length == 0)
                        data.Properties[p_info.Name] = new PropertyMetadata { Info = p_info, Type = p_info.PropertyType };
                    else if (p_info.Name == "Item")
                        data.ElementType = p_info.PropertyType;
                }
                foreach (FieldInfo f_info in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    data.Properties[f_info.Name] = new PropertyMetadata { Info = f_info, IsField = true, Type = f_info.FieldType };
                return metadata[type] = data;
            }
        }
    }
}
