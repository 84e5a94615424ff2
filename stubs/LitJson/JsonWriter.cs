// Stand-in for LitJson (LitJson.JsonWriter): writes compact JSON text, handing the writing on to Newtonsoft.Json.
// As LitJson does, characters outside printable ASCII are written as \uXXXX and a whole double keeps its ".0".

namespace LitJson
{
    using System.Globalization;
    using System.IO;
    using NJ = Newtonsoft.Json;

    /// <summary>
    /// Each call goes straight to a Newtonsoft JsonTextWriter; ToString flushes and returns the
    /// text so far. A write out of order throws JsonWriterException, where LitJson throws
    /// JsonException.
    /// </summary>
    public class JsonWriter
    {
        readonly StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
        readonly NJ.JsonTextWriter writer;

        public JsonWriter()
        {
            writer = new NJ.JsonTextWriter(text) { StringEscapeHandling = NJ.StringEscapeHandling.EscapeNonAscii, Culture = CultureInfo.InvariantCulture };
        }

        public void Write(bool boolean) => writer.WriteValue(boolean);
        public void Write(int number) => writer.WriteValue(number);
        public void Write(long number) => writer.WriteValue(number);
        public void Write(ulong number) => writer.WriteValue(number);
        public void Write(double number) => writer.WriteValue(number);
        public void Write(decimal number) => writer.WriteRawValue(number.ToString(CultureInfo.InvariantCulture));
        public void Write(string str) => writer.WriteValue(str);

        public void WriteArrayStart() => writer.WriteStartArray();
        public void WriteArrayEnd() => writer.WriteEndArray();
        public void WriteObjectStart() => writer.WriteStartObject();
        public void WriteObjectEnd() => writer.WriteEndObject();
        public void WritePropertyName(string property_name) => writer.WritePropertyName(property_name);

        public override string ToString()
        {
            writer.Flush();
            return text.ToString();
        }
    }
}
