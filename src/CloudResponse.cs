/*
 * Maps a server reply with stats, msg and data fields through Json.NET; the plain form keeps data
 * as an untyped JToken, while CloudResponse<T> binds data directly to T.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class CloudResponse
{
    // 接口处理状态
    public int stats;
    // 简短的提示
    public string msg;
    // 返回的数据
    public JToken data;

    public static CloudResponse DeserializeObject(string json)
    {
        return JsonConvert.DeserializeObject<CloudResponse>(json);
    }
}

//
// Json解析后的数据类型不同的话，解析为普通CloudResponse再提取data，会有异常
//
public class CloudResponse<T>
{
    // 接口处理状态
    public int stats;
    // 简短的提示
    public string msg;
    // 返回的数据
    public T data;

    public static CloudResponse<T> DeserializeObject(string json)
    {
        return JsonConvert.DeserializeObject<CloudResponse<T>>(json);
    }
}
