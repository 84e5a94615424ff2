/// <summary>
/// 区域服务对象
/// </summary>
public class RegionServerData
{
    /// <summary>
    /// 国家名
    /// </summary>
    public string CountryName;
    /// <summary>
    /// 国家代码
    /// </summary>
    public string CountryCode;
    /// <summary>
    /// 服务器名
    /// </summary>
    public string ServerName;
}
