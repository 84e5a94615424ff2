/*
 * Supplies the player's language, read from a PlayerPrefs enum name with the device language as
 * fallback, and the server endpoints to call. Each endpoint property re-reads its environment
 * variable through Setting on every access, so an unset or empty variable gives the local default.
 * With nothing set, isUserHttps is false.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家使用的语言，以及网关、统计等服务器地址。
/// 地址来自环境变量（JINX_GATE_URL、JINX_STATS_URL、JINX_GAME_SERVER_URL），未设置时指向本机。
/// </summary>
public static class GameLanguageIP
{
    private const string K_PLAYER_LANGUAGE = "K_P_LANGUAGE";

    public static string urlGate { get { return Setting("JINX_GATE_URL", "http://127.0.0.1:8080/Jinx/gateSv"); } }

    public static string urlStatisticsSelf { get { return Setting("JINX_STATS_URL", "http://127.0.0.1:8080/Jinx/statistics"); } }

    /// <summary>网关没有给出游戏服务器时使用的主机</summary>
    public static string _urlDefHost { get { return GameServer.Host; } }

    public static bool isUserHttps { get { return GameServer.Scheme == Uri.UriSchemeHttps; } }

    /// <summary>
    /// A malformed JINX_GAME_SERVER_URL makes the Uri constructor throw, here and in _urlDefHost
    /// and isUserHttps.
    /// </summary>
    internal static Uri GameServer { get { return new Uri(Setting("JINX_GAME_SERVER_URL", "http://127.0.0.1:80")); } }

    public static string[] ServNameList = { "Default" };

    public static bool isEditor { get { return Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor; } }

    /// <summary>玩家选择的语言，没选过时用设备语言</summary>
    public static SystemLanguage systemLanguage
    {
        get
        {
            SystemLanguage language;
            // A stored name that TryParse rejects falls back to the device language.
            if (PlayerPrefs.HasKey(K_PLAYER_LANGUAGE) && Enum.TryParse(PlayerPrefs.GetString(K_PLAYER_LANGUAGE), out language))
            {
                return language;
            }
            //游戏的语言表里简体中文叫 Chinese（繁体是 ChineseTraditional）
            return Application.systemLanguage == SystemLanguage.ChineseSimplified ? SystemLanguage.Chinese : Application.systemLanguage;
        }
    }

    public static string sysLanguage { get { return systemLanguage.ToString(); } }

    public static bool isAR { get { return systemLanguage == SystemLanguage.Arabic; } }
    /// <summary>
    /// Both names are checked because a stored preference may hold ChineseSimplified, which the
    /// device fallback never returns.
    /// </summary>
    public static bool isCN { get { return systemLanguage == SystemLanguage.ChineseSimplified || systemLanguage == SystemLanguage.Chinese; } }
    public static bool isRU { get { return systemLanguage == SystemLanguage.Russian; } }
    public static bool isEN { get { return systemLanguage == SystemLanguage.English; } }

    public static void SetPlayerLanguage(string NameOrKey)
    {
        PlayerPrefs.SetString(K_PLAYER_LANGUAGE, NameOrKey);
        PlayerPrefs.Save();
    }

    internal static string Setting(string name, string defaultValue)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }
}
