/*
 * Builds a request as a key-value map that always holds cmd from construction, and serializes it
 * to one JSON object in ToRequestEventObj.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class CloudRequest
{
    private Dictionary<string, object> data = new Dictionary<string, object>();

    public CloudRequest(int cmd)
    {
        this["cmd"] = cmd;
    }

    public object this[string key]
    {
        get
        {
            return data[key];
        }
        set
        {
            data[key] = value;
        }
    }

    public string ToRequestEventObj()
    {
        return JsonConvert.SerializeObject(data);
    }
}
