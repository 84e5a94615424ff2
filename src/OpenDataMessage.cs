/*
 * Serializes message objects to JSON with LitJson; the derived message adds a share ticket and
 * score.
 */
using System;
using LitJson;

public class OpenDataMessageBase
{
    public string type;

    public string ToJsonMsg()
    {
        return JsonMapper.ToJson(this);
    }
}

[Serializable]
public class OpenDataMessage : OpenDataMessageBase
{
    public string shareTicket;
    public int score;
}
