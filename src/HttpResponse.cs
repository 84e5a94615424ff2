/// <summary>
/// Plain data holders: an int status and a message beside a payload of any type T.
/// </summary>
public class HttpResponse<T>
{
    public int status;
    public string message;
    public T payload;
}

/// <summary>
/// Every field is a string, expires_in included, so using it as a number needs parsing.
/// </summary>
public class WxAuthPayload
{
    public string access_token;
    public string expires_in;
    public string refresh_token;
    public string openid;
    public string scope;
    public string unionid;
}
