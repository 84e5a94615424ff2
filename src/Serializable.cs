/// <summary>
/// 可以被 Serializer 按字段转成字节（或 JSON 传给服务器）的数据类的标记
/// </summary>
public interface Serializable
{
}
