using System;
using LitJson;

public class OpenDataMessageBase
{
    public string type;

    public string ToJsonMsg()
    {
        string jsonData = JsonMapper.ToJson(this);
        return jsonData;
    }
}

[Serializable]
public class OpenDataMessage : OpenDataMessageBase
{
    public string shareTicket;
    public int score;
}
