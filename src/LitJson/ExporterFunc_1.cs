/*
 * Generic form of the exporter callback, which writes a T through a JsonWriter.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
