/*
 * Central static lookup of app-wide constants: social and store links, product ids, image-save
 * result codes and channel identifiers. The distribution channel is read from the Android Java
 * class through GetJavaAppConstant. AppChnID, AppChnIDForByte and NewPackageUrl each turn that
 * channel into a string through their own switch. The two channel-id properties build their string
 * on first read and keep it for the rest of the process, while SunnyChannel itself asks Java again
 * on every read. CurrentPlatformName is shared mutable state that ThirdChannelName reads, and
 * GetPlatformNameFromStr converts login-type strings into that enum.
 */
using System.Text;
using UnityEngine;

public static class AppConstant
{
    /// <summary>
    /// Cached handle to the Java class, created on the first call to GetJavaAppConstant and reused
    /// afterwards.
    /// </summary>
    private static AndroidJavaClass appConstant;
    /// <summary>
    /// Caches for the two channel-id properties; null means the id has not been built yet, so each
    /// channel switch runs only once per process.
    /// </summary>
    private static StringBuilder _AppChnID;
    private static StringBuilder _AppChnIDForByte;

    public const string SinaUrl = "https://microblog.example/p/game-studio/home";
    public const string WeChatUrl = "https://chat.example/mp/profile/game-studio";
    public const string FacebooxUrl = "https://social.example/game-studio";
    public const string DiscordUrl = "https://invite.example/game-studio";
    public const string FacebooxKvSetUrl = "https://social.example/game-studio/posts/1";
    public const string FacebooxDarkGongLueUrl = "https://social.example/game-studio/posts/2";

    /// <summary>
    /// Product identifiers for purchases; each constant's value equals its name, so they can be
    /// compared directly against ids that come back as strings.
    /// </summary>
    public const string Infinite_Power = "Infinite_Power";
    public const string Infinite_NoADsFreecoin = "Infinite_NoADsFreecoin";
    public const string Infinite_NoADsRebirth = "Infinite_NoADsRebirth";
    public const string Infinite_TripleFreecoin = "Infinite_TripleFreecoin";
    public const string subscription_type0 = "subscription_type0";
    public const string HUANHHUACARD_GOODS = "HUANHHUACARD_GOODS";
    public const string Event_GoldenTicks_GOODS_2 = "Event_GoldenTicks_GOODS_2";
    public const string CHANGE_NAME_GOODS = "CHANGE_NAME_GOODS";
    public const string CHANGE_GENDER_GOODS = "CHANGE_GENDER_GOODS";

    /// <summary>
    /// Result codes for saving an image: zero is success, and the two negative values separate a
    /// permission refusal from any other error.
    /// </summary>
    public const int SAVE_IMAGE_SUCCESS = 0;
    public const int SAVE_IMAGE_FAILED_PERSISSIONDENIED = -999;
    public const int SAVE_IMAGE_FAILED_ERROR = -1;

    /// <summary>
    /// Login platform of the current session; it starts as NONE and is read by ThirdChannelName.
    /// </summary>
    public static PlatformName CurrentPlatformName = PlatformName.NONE;

    /// <summary>
    /// Lazily creates the AndroidJavaClass wrapper; AndroidJavaClass relies on the Android Java
    /// runtime, so every channel property below depends on it.
    /// </summary>
    public static AndroidJavaClass GetJavaAppConstant()
    {
        if (appConstant == null)
        {
            appConstant = new AndroidJavaClass("com.brirerel.AppConstant");
        }
        return appConstant;
    }

    public static SunnyChannel SunnyChannel
    {
        get
        {
            // Not cached: each read of SunnyChannel makes a fresh static Java call, while the two
            // id properties read it only once.
            var chId = GetJavaAppConstant().CallStatic<string>("GetChIDHong");
            // Converts the Java string to the enum with EnumGetter, passing 0 as its second
            // argument.
            return BrireRel.EnumGetter<SunnyChannel>.GetEnum(chId, 0);
        }
    }

    public static string AppChnID
    {
        get
        {
            // Built only on first access; later reads return the same text even if the channel
            // reported by Java changes.
            if (_AppChnID == null)
            {
                _AppChnID = new StringBuilder();
                _AppChnID.Clear();
                switch (SunnyChannel)
                {
                    // The minigame channel appends nothing, so the property returns an empty
                    // string for it.
                    case SunnyChannel.Minigame:
                        break;
                    case SunnyChannel.TapTap:
                        _AppChnID.Append("byteand");
                        break;
                    case SunnyChannel.iOS:
                        _AppChnID.Append("byteios");
                        break;
                    case SunnyChannel.iOS_Global:
                        _AppChnID.Append("qixunios");
                        break;
                    case SunnyChannel.Mooncake_iOS_Global:
                        _AppChnID.Append("mooncakeios");
                        break;
                    case SunnyChannel.Mooncake_Android_Global:
                        _AppChnID.Append("mooncakeand");
                        break;
                    case SunnyChannel.Mooncake_Android_Qoo:
                        _AppChnID.Append("mooncakeqoo");
                        break;
                    // Both channels in this combined case share one id here; AppChnIDForByte gives
                    // them separate ids.
                    case SunnyChannel.Google:
                    case SunnyChannel.TapTap_Global:
                        _AppChnID.Append("qixunggplay");
                        break;
                    // Any channel not listed, including enum members added later, falls back to
                    // "unity".
                    default:
                        _AppChnID.Append("unity");
                        break;
                }
            }
            return _AppChnID.ToString();
        }
    }

    /// <summary>
    /// Same caching scheme as AppChnID with a different table: the second case gets its own id, and
    /// the combined case of AppChnID is split here into two ids.
    /// </summary>
    public static string AppChnIDForByte
    {
        get
        {
            if (_AppChnIDForByte == null)
            {
                _AppChnIDForByte = new StringBuilder();
                _AppChnIDForByte.Clear();
                switch (SunnyChannel)
                {
                    case SunnyChannel.Minigame:
                        break;
                    case SunnyChannel.TapTap:
                        _AppChnIDForByte.Append("taptap");
                        break;
                    case SunnyChannel.iOS:
                        _AppChnIDForByte.Append("byteios");
                        break;
                    case SunnyChannel.iOS_Global:
                        _AppChnIDForByte.Append("qixunios");
                        break;
                    case SunnyChannel.Mooncake_iOS_Global:
                        _AppChnIDForByte.Append("mooncakeios");
                        break;
                    case SunnyChannel.Mooncake_Android_Global:
                        _AppChnIDForByte.Append("mooncakeand");
                        break;
                    case SunnyChannel.Mooncake_Android_Qoo:
                        _AppChnIDForByte.Append("mooncakeqoo");
                        break;
                    case SunnyChannel.Google:
                        _AppChnIDForByte.Append("qixunggplay");
                        break;
                    case SunnyChannel.TapTap_Global:
                        _AppChnIDForByte.Append("tt_global");
                        break;
                    default:
                        _AppChnIDForByte.Append("unity");
                        break;
                }
            }
            return _AppChnIDForByte.ToString();
        }
    }

    /// <summary>
    /// Fixed payment channel id, independent of SunnyChannel.
    /// </summary>
    public static string PayChnID
    {
        get { return "unityIAP"; }
    }

    /// <summary>
    /// Accepts either a symbolic login-type name or its digit code, e.g. "3" and "LOGIN_TYPE_DY"
    /// both give PlatformName.dy. The visitor type, unknown strings and null all end as NONE, since
    /// a switch on a null string matches no case.
    /// </summary>
    public static PlatformName GetPlatformNameFromStr(string name)
    {
        PlatformName platformName = PlatformName.NONE;
        switch (name)
        {
            case "LOGIN_TYPE_VISITOR":
            case "1":
                platformName = PlatformName.NONE;
                break;
            case "LOGIN_TYPE_TT":
            case "2":
                platformName = PlatformName.tt;
                break;
            case "LOGIN_TYPE_DY":
            case "3":
                platformName = PlatformName.dy;
                break;
            case "ggplay":
            case "google":
                platformName = PlatformName.gg;
                break;
            case "gamecenter":
                platformName = PlatformName.gc;
                break;
            case "facebook":
                platformName = PlatformName.fb;
                break;
            case "LOGIN_TYPE_PHONE":
            case "4":
                platformName = PlatformName.phone;
                break;
            case "LOGIN_TYPE_APPLE":
            case "5":
                platformName = PlatformName.apple;
                break;
        }
        return platformName;
    }

    public static string ThirdChannelName
    {
        get
        {
            // With no platform the prefix is returned alone; otherwise the enum name is appended,
            // so PlatformName.gg gives "qx_and_gg".
            if (CurrentPlatformName == PlatformName.NONE)
            {
                return "qx_and_";
            }
            return "qx_and_" + CurrentPlatformName.ToString();
        }
    }

    /// <summary>
    /// Same rule as ThirdChannelName, applied to the given value instead of CurrentPlatformName.
    /// </summary>
    public static string GetThirdChannelNameByPlatformName(PlatformName NeedCheckPlatName)
    {
        if (NeedCheckPlatName == PlatformName.NONE)
        {
            return "qx_and_";
        }
        return "qx_and_" + NeedCheckPlatName.ToString();
    }

    /// <summary>
    /// Store page for the channel the Java layer reports now, resolved again on each read.
    /// </summary>
    public static string NewPackageUrl
    {
        get { return GetReviewUrl(SunnyChannel); }
    }

    /// <summary>
    /// Maps a channel to its store page; several channels share a link, and any channel without a
    /// case, such as the minigame one, gets the same link as the first case.
    /// </summary>
    public static string GetReviewUrl(SunnyChannel Channel)
    {
        string url;
        switch (Channel)
        {
            case SunnyChannel.TapTap:
                url = "https://store.example/app/100001";
                break;
            case SunnyChannel.TapTap_Global:
                url = "https://store-global.example/app/100001";
                break;
            case SunnyChannel.Google:
                url = "https://play.example/store/apps/details?id=com.example.game";
                break;
            case SunnyChannel.iOS_Global:
                url = "https://apps.example/us/app/id100001";
                break;
            case SunnyChannel.Mooncake_iOS_Global:
                url = "https://apps.example/us/app/id100001";
                break;
            case SunnyChannel.Mooncake_Android_Global:
                url = "https://store-global.example/app/100001";
                break;
            case SunnyChannel.iOS:
                url = "https://apps.example/us/app/id100001";
                break;
            default:
                url = "https://store.example/app/100001";
                break;
        }
        return url;
    }

    public static string GetTapPingJiaUrl(SunnyChannel channel)
    {
        string url = GetReviewUrl(channel);
        // When the config flag tapCanJumpReview is true, "/review" is appended to the store link;
        // otherwise the plain store link is returned.
        if (GameGate.sharedInstance.getCfgValBool("tapCanJumpReview"))
        {
            url += "/review";
        }
        return url;
    }

    /// <summary>
    /// This and the guide links below choose between two pages by GameLanguageIP.isCN: the first
    /// page for non-CN players, the second for CN.
    /// </summary>
    public static string YinSiUrl
    {
        get
        {
            if (!GameLanguageIP.isCN)
            {
                return "https://game-studio.example/privacy.html";
            }
            return "https://game-studio.example/Privacy_CN.html";
        }
    }

    public static string YongHuXieYiUrl
    {
        get
        {
            if (!GameLanguageIP.isCN)
            {
                return "https://www.game-studio.example/Agreement.html";
            }
            return "https://www.game-studio.example/FuWuTiaoKuan_CN.html";
        }
    }

    public static string FlyMonsterGuideUrl
    {
        get
        {
            if (!GameLanguageIP.isCN)
            {
                return "https://www.game-studio.example/flighte.html";
            }
            return "https://www.game-studio.example/flightc.html";
        }
    }

    public static string VelveRenZouBiGuideUrl
    {
        get
        {
            if (!GameLanguageIP.isCN)
            {
                return "https://www.game-studio.example/flye.html";
            }
            return "https://www.game-studio.example/flyc.html";
        }
    }

    public static string JuGuaiGuideUrl
    {
        get
        {
            if (!GameLanguageIP.isCN)
            {
                return "https://www.game-studio.example/monstere.html";
            }
            return "https://www.game-studio.example/monsterc.html";
        }
    }

    public static string GetBaoMingHash
    {
        get { return "-570827454"; }
    }
}
