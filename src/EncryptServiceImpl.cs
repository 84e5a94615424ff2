/// <summary>
/// 游戏服务器地址：主机与端口由 GameGate 从网关配置填入，之前是 JINX_GAME_SERVER_URL（默认本机 http://127.0.0.1:80）。
/// 主机仍是 127.0.0.1 时，各请求会先向网关取服务器信息。
/// </summary>
public class EncryptServiceImpl
{
    /// <summary>
    /// The single instance is created on first access of sharedInstance and reused afterwards.
    /// </summary>
    private static EncryptServiceImpl _sharedInstance;

    public static EncryptServiceImpl sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new EncryptServiceImpl();
            }
            return _sharedInstance;
        }
    }

    /// <summary>
    /// Both values are read from GameLanguageIP.GameServer once, when the type is initialized. They
    /// are public static fields, so later assignments change every URL built here.
    /// </summary>
    public static string mGameServer = GameLanguageIP.GameServer.Host;
    public static string mPort = GameLanguageIP.GameServer.Port.ToString();

    public string UrlGameServer
    {
        get { return ("443".Equals(mPort) ? "https" : "http") + "://" + mGameServer + ":" + mPort; }
    }

    public string urlQuaviRia
    {
        get { return UrlGameServer + "/Jinx/servlet/QuaviRia"; }
    }

    /// <summary>资源下载地址（以 / 结尾），JINX_DOWN_URL，默认本机</summary>
    public string UrlDownServer()
    {
        string url = GameLanguageIP.Setting("JINX_DOWN_URL", "http://127.0.0.1:8080/");
        return url.EndsWith("/") ? url : url + "/";
    }

    public string GetStatisticsIP()
    {
        return GameLanguageIP.urlStatisticsSelf;
    }
}
