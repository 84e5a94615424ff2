/// <summary>
/// 请求的一个参数（名字和值），签名时整组交给 SVJiaMiTool.GetMiYao20Mi
/// </summary>
public class CanShuData
{
    public string Key;
    public string Value;

    /// <summary>
    /// Stores the key and the value exactly as passed, with no null or empty checks.
    /// </summary>
    public CanShuData(string key, string value)
    {
        Key = key;
        Value = value;
    }
}
