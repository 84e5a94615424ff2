/// <summary>
/// Declares a callback pair: success gets a YFUser, failure gets an int code and a message.
/// </summary>
public interface IQXAccountCallback
{
    void OnSuc(YFUser user);
    void OnFail(int code, string msg);
}
