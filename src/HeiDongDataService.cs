/*
 * Stores a feature's saved player state in SunnyPlayerPrefs: coin balances, draw counters,
 * guarantee progress, sale counters, timestamps and exchange lists. Most entries are per user: the
 * key is a literal prefix joined to the current user id and passed through FaLaoHuHang.JiaFaLao,
 * and the value is an already prepared string that is stored and returned unchanged. Every
 * per-user method first checks the user id; if it is empty or "-1", the method logs an error,
 * getters return a fallback and setters and deleters do nothing. A few flags and counters use
 * fixed GMKeys names with no user id and hold bool, int or long values. Three setters unpack the
 * incoming count, reset it to 0 when it is above 150, and pack it again before saving.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Stateless static facade: it keeps no data of its own, so every value lives in SunnyPlayerPrefs
/// and each call reads or writes storage directly.
/// </summary>
public class HeiDongDataService
{
    /// <summary>
    /// Both services are fetched from the shared factory on every access rather than cached, so a
    /// change to the current user is seen by the next call.
    /// </summary>
    static JinxUserInfoService userInfoService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); } }
    static ITimeService timeService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); } }

    //黑洞币
    public static string GetHeiDongCoinCount()
    {
        string userId = userInfoService.GetJinxUserId();
        // This guard appears in every per-user method. A key built from an empty or "-1" id would
        // not belong to a real account, so reads fall back to a default and writes are skipped.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // The fallback is built the same way as the missing-key default below. With an empty
            // id, the string passed in is just "0".
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        
        // The per-user key is the prefix joined to the raw id before wrapping. For example, id
        // "u7" gives JiaFaLao("K_HD_CCu7"), so each account on the device has a separate slot.
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_CC" + userId);
        if (!SunnyPlayerPrefs.HasKey(hdKey))
        {
            // When nothing has been saved yet, the result is JiaFaLao(userId + "0"), which has the
            // same form as a stored value. Callers can therefore unwrap it the same way as a real
            // entry.
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(hdKey);
        return aa;
    }

    /// <summary>
    /// countMi must already be in the form the getter returns. It is stored as given, and flushNow
    /// is passed straight to SunnyPlayerPrefs.
    /// </summary>
    public static void SetHeiDongCoinCount(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        // The setter must build the key exactly as GetHeiDongCoinCount does (same prefix, same id,
        // same wrapping), or the write lands in a slot the getter never reads.
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_CC" + userId);
        SunnyPlayerPrefs.SetString(hdKey,countMi,flushNow);
    }

    public static void DeleteHeiDongCoinCount()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_CC" + userId);
        // The delete always asks SunnyPlayerPrefs to flush, whatever flushing the earlier writes
        // used.
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    /// <summary>
    /// Device-wide keys taken from GMKeys. Unlike the per-user entries, these are not combined with
    /// the user id.
    /// </summary>
    private static string IsSkipKaiJiangAnima = GMKeys.K_HD_SKJA;

    private static string IsOpenGaiLvUp = GMKeys.K_HD_OGLU;

    //兑换的黑洞币
    public static string GetHeiDongExchangeCoinCount()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        
        // Same pattern as the coin count, under a separate "K_HD_ECC" prefix, so this balance is
        // stored apart from the plain coin count.
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_ECC" + userId);
        if (!SunnyPlayerPrefs.HasKey(hdKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(hdKey);
        return aa;
    }

    //兑換
    public static void SetHeiDongExchangeCoinCount(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_ECC" + userId);
        SunnyPlayerPrefs.SetString(hdKey,countMi,flushNow);
    }

    //兑換
    public static void DeleteHeiDongExchangeCoinCount()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_ECC" + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }

    //首次引导获取黑洞币
    public static string GetIsGotGuideHeiDongBi()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // For an invalid user, the fallback uses the suffix "9999". For a missing key it uses
            // "7777". The two results therefore differ, unlike the coin getters, which use "0" for
            // both.
            return FaLaoHuHang.JiaFaLao(userId + "9999");
        }

        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_GHDB" + userId);
        if (!SunnyPlayerPrefs.HasKey(huiHua))
        {
            return FaLaoHuHang.JiaFaLao(userId+"7777");
        }

        string aa = SunnyPlayerPrefs.GetString(huiHua);
        return aa;
    }

    //首次引导获取黑洞币
    public static void SetIsGotGuideHeiDongBi(string isGotMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_GHDB" + userId);

        // isGotMi is saved exactly as given, and the getter returns it the same way.
        SunnyPlayerPrefs.SetString(hdKey,isGotMi,flushNow);
    }
    
    
    //首次引导获取黑洞币
    public static void DeleteIsGotGuideHeiDongBi()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_GHDB" + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    
    /*市场签到随机的下标*/
    public static string GetMarketSignedIndex()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // For an invalid user this getter returns an empty string, not a wrapped default.
            // Callers must handle both "" and a wrapped value.
            return "";
        }

        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_HDSDI" + userId);
        if (!SunnyPlayerPrefs.HasKey(huiHua))
        {
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }

        string aa = SunnyPlayerPrefs.GetString(huiHua);
        return aa;
    }

    public static void SetMarketSignedIndex(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_HDSDI" + userId);
        // Saved under the "K_HD_HDSDI" slot that GetMarketSignedIndex reads.
        SunnyPlayerPrefs.SetString(hdKey, countMi, flushNow);
    }

    public static void DeleteMarketSignedIndex()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_HDSDI" + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    //市场签到的日期
    public static string GetLastMarketSignRiQi()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_HDSLT" + userId);
        if (!SunnyPlayerPrefs.HasKey(hdKey))
        {
            // The missing-key default uses the int overload JiaFaLao(0), which does not include
            // the user id, unlike the count getters.
            return FaLaoHuHang.JiaFaLao(0);
        }

        string lastGetTimeMi = SunnyPlayerPrefs.GetString(hdKey);
        return lastGetTimeMi;
    }

    public static void SetLastMarketSignRiQi(string dateMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_HDSLT" + userId);
        // dateMi is stored as given. Any date comparison is up to the caller after reading it
        // back.
        SunnyPlayerPrefs.SetString(hdKey, dateMi, flushNow);
    }

    public static void DeleteLastMarketSignRiQi()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_HDSLT" + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    /*是否跳过抽奖动画*/
    public static bool GetIsSkipKaiJiangAnima()
    {
        // Defaults to false. The flag counts as set only if the key exists and holds true.
        return SunnyPlayerPrefs.HasKey(IsSkipKaiJiangAnima) && SunnyPlayerPrefs.GetBool(IsSkipKaiJiangAnima);
    }

    public static void SetIsSkipKaiJiangAnima(bool isSkip)
    {
        // Both device-wide flag setters always flush immediately.
        SunnyPlayerPrefs.SetBool(IsSkipKaiJiangAnima,isSkip,true);
    }

    /*是否打开概率提升UP*/
    public static bool GetIsOpenGaiLvUp()
    {
        // Defaults to true: a missing key counts as "on", so only an explicit false turns it off.
        return !SunnyPlayerPrefs.HasKey(IsOpenGaiLvUp) || SunnyPlayerPrefs.GetBool(IsOpenGaiLvUp);
    }

    public static void SetIsOpenGaiLvUp(bool isSkip)
    {
        SunnyPlayerPrefs.SetBool(IsOpenGaiLvUp,isSkip,true);
    }
    
    //保底的key
    public static string GetHeiDongBaoDiValue()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        
        // Same get pattern under "K_HD_BD". On a missing key it returns JiaFaLao(userId + "0").
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_BD" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetHeiDongBaoDiValue(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_BD" + userId);
        // countMi is saved as given. Unlike the progress setters further down, this one applies no
        // 150 cap.
        SunnyPlayerPrefs.SetString(jewelKey, countMi, flushNow);
    }

    public static void DeleteHeiDongBaoDiValue()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_BD" + userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }
    
    /*叮咕机的清理目标*/
    public static string GetHeiDongDingGuiTarget()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // Both the invalid-user path and the missing-key path return "". An empty result means
            // nothing is stored, not a wrapped zero.
            return "";
        }
        
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_DGT" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return "";
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }
    

    public static void DeleteHeiDongDingGuiTarget()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_DGT" + userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }
    
    /*叮咕的机次数*/
    public static string GetHeiDongDingGuiTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // For an invalid user the fallback is JiaFaLao("0") with no id. For a missing key it
            // is JiaFaLao(userId + "0"), so the two fallbacks differ.
            return FaLaoHuHang.JiaFaLao("0");
        }
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_DGTT" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }
    

    public static void DeleteHeiDongDingGuiTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_DGTT" + userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }
    
    
    //上一次抽奖的结果目标奖励
    public static string GetHeiDongLastGaiLvUpTarget()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_BUT" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            // An empty string means no previous target has been recorded for this user.
            return "";
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetHeiDongLastGaiLvUpTarget(string configIdMi , bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_BUT" + userId);
        // configIdMi is saved unchanged under "K_HD_BUT". The getter returns it as stored, or ""
        // if absent.
        SunnyPlayerPrefs.SetString(jewelKey, configIdMi, flushNow);
    }

    public static void DeleteHeiDongLastGaiLvUpTarget()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_BUT" + userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }

    /// <summary>
    /// Upper bound used by the three progress setters. A count above 150 is reset to 0 before
    /// saving, while exactly 150 is kept.
    /// </summary>
    private static int MaxChouBaoDiTime = 150;



    //未抽到禁区保底的次数
    public static string GetHeiDongSSNotUpRewardTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao("0");
        }

        // Per-user counter under "K_HD_SNUR". Its setter stores the value unchanged, with no cap.
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_SNUR" + userId);
        if (!SunnyPlayerPrefs.HasKey(lastChouKey))
            return  FaLaoHuHang.JiaFaLao(userId + "0");

        var time = SunnyPlayerPrefs.GetString(lastChouKey);
        return time;
    }
    
    public static void SetHeiDongSSNotUpRewardTimes(string timesMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_SNUR" + userId);
        SunnyPlayerPrefs.SetString(lastChouKey,timesMi,flushNow);
    }
    
    public static void DeleteHeiDongSSNotUpRewardTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_SNUR" + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }




    /*每天抽奖的总次数*/
    private static string ChouJiangTotalTimes = GMKeys.K_HD_CJTT_;

    public static int GetHeiDongDailyChouJiangTotalTimes()
    {
        string key = ChouJiangTotalTimes;
        // The counter resets when it was never saved, or when timeService.IsAfterLastTime reports
        // that the moment recorded under this key has passed. In both cases the timestamp is
        // renewed and 0 is stored and returned.
        if (!SunnyPlayerPrefs.HasKey(key) || timeService.IsAfterLastTime(key))
        {
            // The same key string is passed to the time service. The next IsAfterLastTime check
            // therefore measures from this reset.
            timeService.SetLastDateTime(key,true);
            // The zero is written without flushing. The timestamp call just before it passes true.
            SunnyPlayerPrefs.SetInt(ChouJiangTotalTimes,0,false);
            return 0;
        }

        // Otherwise the stored count for the current period is returned as is.
        return SunnyPlayerPrefs.GetInt(key);
    }

    public static void SetHeiDongDailyChouJiangTotalTimes(int times, bool flushNow)
    {
        // The caller supplies the new total. This setter does not touch the timestamp, so the next
        // reset still follows the time recorded by the getter.
        SunnyPlayerPrefs.SetInt(ChouJiangTotalTimes,times,flushNow);
    }

    public static void DeleteHeiDongDailyChouJiangTotalTimes()
    {
        SunnyPlayerPrefs.DeleteKey(ChouJiangTotalTimes,true);
    }

    private static string ChouJiangUpIndex = GMKeys.K_HD_CJUI;



    
    
    
    
    /*根据抽奖入口获取抽奖总次数*/
    public static int GetHeiDongChouJiangTotalTimes(HeiDongOpenType openType)
    {
        // Each entry type gets its own counter: the enum name is appended to the daily key. A
        // value named X would read the daily key followed by "X". These counters have no time
        // check, so they are never reset automatically.
        string key = ChouJiangTotalTimes + openType.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return 0;
        }
        
        return SunnyPlayerPrefs.GetInt(key);
    }

    public static void SetHeiDongChouJiangTotalTimes(HeiDongOpenType openType,int times, bool flushNow)
    {
        SunnyPlayerPrefs.SetInt(ChouJiangTotalTimes+ openType.ToString(),times,flushNow);
    }

    public static void DeleteHeiDongChouJiangTotalTimes(HeiDongOpenType openType)
    {
        SunnyPlayerPrefs.DeleteKey(ChouJiangTotalTimes+ openType.ToString(),true);
    }



    //当前保底进度
    public static string GetHeiDongLastGetSongBaoDiToNowValue()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        

        // The current guarantee progress is stored under "K_HD_SCJCJCS". The getter returns the
        // raw stored string or JiaFaLao(userId + "0").
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_SCJCJCS" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetHeiDongLastGetSongBaoDiToNowValue(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_SCJCJCS" + userId);
        // The incoming value goes through FaLaoHuHang.JieFaLaoZi. Every occurrence of the user id
        // is then removed, and what is left is parsed as the count.
        var deStr = FaLaoHuHang.JieFaLaoZi(countMi);
        string deUserId = deStr.Replace(userId, "");
        var chouTimes = IntTool.Parse(deUserId);
        // Worked trace with id "u7": if JieFaLaoZi yields "42u7", the id is stripped to "42" and
        // parsed to 42, and JiaFaLao("42u7") is saved. If it yields "151u7", the count exceeds 150
        // and JiaFaLao("0u7") is saved.
        if (chouTimes > MaxChouBaoDiTime)
        {
            chouTimes = 0;
        }

        // The value is rebuilt with the count first and the id after, whatever order countMi had.
        deUserId = FaLaoHuHang.JiaFaLao($"{chouTimes}{userId}");
        SunnyPlayerPrefs.SetString(jewelKey,deUserId, flushNow);
    }

    public static void DeleteHeiDongLastGetSongBaoDiToNowValue()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        

        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_SCJCJCS" + userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }


    
    //所以保底的情况  //;为分割符
    public static List<string> GetBaoDiSongMi()
    {
        string userId = userInfoService.GetJinxUserId();
        // The list is allocated before the guard, but an invalid user gets null, not this empty
        // list.
        List<string> SongMiList = new List<string>();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return null;
        }
        
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_SSSTLIST" + userId);
        if (SunnyPlayerPrefs.HasKey(listKey))
        {
            string listMi = SunnyPlayerPrefs.GetString(listKey);
            // The stored string is split on both ';' and space. DeleteStringBlank.DeleteBlank then
            // processes the parts before they are copied into a new list.
            var strs = listMi.Split(';', ' ');
            strs = DeleteStringBlank.DeleteBlank(strs);
            for (int i = 0; i < strs.Length; i++)
            {
                SongMiList.Add(strs[i]);
            }

            return SongMiList;
        }

        // A missing key also yields null, so callers must check for null before using the result.
        return null;
    }

    public static void AddBaoDiSongMi(string SongTimeMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_SSSTLIST" + userId);
        // The list is one string separated by ';'. A missing key and an empty stored string both
        // count as empty.
        var hasKey = SunnyPlayerPrefs.HasKey(listKey);
        var listMi = hasKey ? SunnyPlayerPrefs.GetString(listKey) : "";
        if (listMi == "")
        {
            // The first entry is stored without a leading separator. Later entries are appended as
            // ";" + item. For example, "a" then "b" gives "a;b".
            listMi = SongTimeMi;
        }
        else
        {
            listMi = listMi + ";" + SongTimeMi;
        }

        SunnyPlayerPrefs.SetString(listKey, listMi, flushNow);
    }

    public static void RemoveBaoDiSongMi(int index, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_SSSTLIST" + userId);
        // The current entries are read back through GetBaoDiSongMi, so index counts positions in
        // that split list.
        var lastList = GetBaoDiSongMi();
        string listMi = "";
        if (lastList != null)
        {
            // List.RemoveAt throws ArgumentOutOfRangeException if index is outside 0..Count-1.
            // Nothing is written in that case.
            lastList.RemoveAt(index);
            for (int i = 0; i < lastList.Count; i++)
            {
                // The remaining items are rejoined with ';'. For example, "a;b;c" with index 1
                // becomes "a;c".
                if (listMi == "")
                {
                    listMi = lastList[i];
                }
                else
                {
                    listMi = listMi + ";" + lastList[i];
                }
            }
        }


        // The write always happens. When no list was stored, an empty string is saved under the
        // key.
        SunnyPlayerPrefs.SetString(listKey, listMi, flushNow);
    }


    //是否存在长期保底
    public static bool isHaveChangQiSong()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return true;
        }

        // This checks the "K_HD_LGSSNT" key, the same slot the need-times getter and setter below
        // use. Saving a need-times value makes this method return true from then on.
        var lastGetTimekey = FaLaoHuHang.JiaFaLao("K_HD_LGSSNT" + userId);
        return SunnyPlayerPrefs.HasKey(lastGetTimekey);
    }


    //当前长期保底进度
    public static string GetHeiDongLastGetSongBaoDiEveryOneToNowValue()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        

        // Long-term progress under "K_HD_LGSSNRT". When absent, the default is JiaFaLao(userId +
        // "0").
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSNRT" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetHeiDongLastGetSongBaoDiEveryOneToNowValue(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        // Same unpack, cap and repack steps as the short-term progress setter. A count above 150
        // is stored as JiaFaLao("0" + userId).
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSNRT" + userId);
        var deStr = FaLaoHuHang.JieFaLaoZi(countMi);
        string deUserId = deStr.Replace(userId, "");
        var chouTimes = IntTool.Parse(deUserId);
        if (chouTimes > MaxChouBaoDiTime)
        {
            chouTimes = 0;
        }

        deUserId = FaLaoHuHang.JiaFaLao($"{chouTimes}{userId}");
        SunnyPlayerPrefs.SetString(jewelKey,deUserId, flushNow);
    }

    public static void DeleteHeiDongLastGetSongBaoDiEveryOneToNowValue()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        

        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSNRT" + userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }



    
    //获取当前长期保底的type
    public static string GetHeiDongLastGetSongBaoDiEveryOneSongType()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        

        // The current long-term type is stored under "K_HD_LGSSCS" as whatever string the setter
        // was given.
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSCS" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetHeiDongLastGetSongBaoDiEveryOneSongType(string pinJieMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSCS" + userId);

        // pinJieMi is stored unchanged. No parsing or cap is applied here.
        SunnyPlayerPrefs.SetString(jewelKey,pinJieMi, flushNow);
    }
    
    //当前长期保底的需求次数
    public static string GetHeiDongLastGetSongBaoDiEveryOneNeedTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        

        // The required number of draws is stored under "K_HD_LGSSNT". The existence of this key is
        // what isHaveChangQiSong reports.
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSNT" + userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetHeiDongLastGetSongBaoDiEveryOneNeedTimes(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        // The value is unpacked and capped at 150 like the progress values. A target above the cap
        // is saved as 0.
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_LGSSNT" + userId);
        var deStr = FaLaoHuHang.JieFaLaoZi(countMi);
        string deUserId = deStr.Replace(userId, "");
        var chouTimes = IntTool.Parse(deUserId);
        if (chouTimes > MaxChouBaoDiTime)
        {
            chouTimes = 0;
        }

        deUserId = FaLaoHuHang.JiaFaLao($"{chouTimes}{userId}");
        SunnyPlayerPrefs.SetString(jewelKey,deUserId, flushNow);
    }

    //随机一个type和需求次数
    private static UnityEngine.Vector2Int AtypeRange = new UnityEngine.Vector2Int(20, 50);
    /// <summary>
    /// Integer ranges for the random required draw count. Unity's int Random.Range excludes the
    /// upper bound, so (20, 50) yields 20–49 and (110, 130) yields 110–129.
    /// </summary>
    private static UnityEngine.Vector2Int BtypeRange = new UnityEngine.Vector2Int(50, 80);
    private static UnityEngine.Vector2Int CtypeRange = new UnityEngine.Vector2Int(80, 110);
    private static UnityEngine.Vector2Int DtypeRange = new UnityEngine.Vector2Int(110, 130);
    /// <summary>
    /// Builds a SongData that keeps the given type and draws NeedChouTimes from a range chosen by
    /// that type. A value outside A–D matches no case, and the SongData is returned exactly as
    /// constructed.
    /// </summary>
    public static SongData RandomSonType(HeiDongSSSongType _lastType)
    {
        SongData data = new SongData();
        switch (_lastType)
        {
            case HeiDongSSSongType.A:
                data.curSongType = HeiDongSSSongType.A;
                // Type A draws from the third range: 80 to 109 inclusive.
                data.NeedChouTimes = UnityEngine.Random.Range(CtypeRange.x, CtypeRange.y);
                break;
            case HeiDongSSSongType.B:
                data.curSongType = HeiDongSSSongType.B;
                // Type B draws from the fourth range: 110 to 129.
                data.NeedChouTimes = UnityEngine.Random.Range(DtypeRange.x, DtypeRange.y);
                break;
            case HeiDongSSSongType.C:
                data.curSongType = HeiDongSSSongType.C; 
                // Type C draws from the second range: 50 to 79.
                data.NeedChouTimes = UnityEngine.Random.Range(BtypeRange.x, BtypeRange.y);
                break;
            case HeiDongSSSongType.D:
                data.curSongType = HeiDongSSSongType.D; 
                // Type D draws from the first range: 20 to 49.
                data.NeedChouTimes = UnityEngine.Random.Range(AtypeRange.x, AtypeRange.y);
                break;
        }

        return data;
    }


    /*是否执行了第一次主页的黑洞币位置引导*/
    private static string HeiDongCanShowHomeGuide = GMKeys.K_HD_CSHG;

    public static bool GetHeiDongCanShowHomeGuide()
    {
        // Defaults to false until the flag has been explicitly set to true.
        return SunnyPlayerPrefs.HasKey(HeiDongCanShowHomeGuide) && SunnyPlayerPrefs.GetBool(HeiDongCanShowHomeGuide);
    }

    public static void SetHeiDongCanShowHomeGuide(bool canShow, bool flushNow)
    {
        SunnyPlayerPrefs.SetBool(HeiDongCanShowHomeGuide,canShow,flushNow);
    }

    public static void DeleteHeiDongCanShowHomeGuide()
    {
        SunnyPlayerPrefs.DeleteKey(HeiDongCanShowHomeGuide,true);
    }


    private static string HeiDongCanShowEquipGuide = GMKeys.K_HD_CSEG;

    public static bool GetHeiDongCanShowEquipGuide()
    {
        // Same rule as the home guide flag, under its own GMKeys name.
        return SunnyPlayerPrefs.HasKey(HeiDongCanShowEquipGuide) && SunnyPlayerPrefs.GetBool(HeiDongCanShowEquipGuide);
    }

    public static void SetHeiDongCanShowEquipGuide(bool canShow, bool flushNow)
    {
        SunnyPlayerPrefs.SetBool(HeiDongCanShowEquipGuide,canShow,flushNow);
    }

    public static void DeleteHeiDongCanShowEquipGuide()
    {
        SunnyPlayerPrefs.DeleteKey(HeiDongCanShowEquipGuide,true);
    }
    
    public static int GetCurUpIndex()
    {
        // Read with no HasKey check, so the result for a missing key is whatever
        // SunnyPlayerPrefs.GetInt returns then.
        return SunnyPlayerPrefs.GetInt(ChouJiangUpIndex);
    }

    public static void SetCurUpIndex(int index)
    {
        // The index is always flushed immediately.
        SunnyPlayerPrefs.SetInt(ChouJiangUpIndex,index,true);
    }




    public static string GetCuXiaoGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        
        // The sale id is placed inside the prefix before the user id. For example, sale 5 and id
        // "u7" give JiaFaLao("K_HD_CXBT_5u7").
        var jewelKey = FaLaoHuHang.JiaFaLao($"K_HD_CXBT_{saleID}"+ userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            // A missing key returns "", while an invalid user gets a wrapped "0". Callers see two
            // different kinds of fallback.
            return "";
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void DeleteCuXiaoGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jewelKey = FaLaoHuHang.JiaFaLao($"K_HD_CXBT_{saleID}"+ userId);
        SunnyPlayerPrefs.DeleteKey(jewelKey, true);
    }

    public static string GetCuXiaoNewGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }

        // Reads the "K_HD_NCXBT_" slot. A missing key returns the wrapped userId + "0" default
        // rather than "".
        var jewelKey = FaLaoHuHang.JiaFaLao($"K_HD_NCXBT_{saleID}"+ userId);
        if (!SunnyPlayerPrefs.HasKey(jewelKey))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string aa = SunnyPlayerPrefs.GetString(jewelKey);
        return aa;
    }

    public static void SetCuXiaoNewGouMaiCiShu(string saleID, string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // The sale id arrives as a string here but as an int in the getter. "K_HD_NCXBT_" + "12"
        // gives the same text as $"K_HD_NCXBT_{12}", so the caller must pass the plain decimal
        // form for the slots to match.
        var jewelKey = FaLaoHuHang.JiaFaLao("K_HD_NCXBT_" + saleID + userId);
        SunnyPlayerPrefs.SetString(jewelKey,countMi,flushNow);
    }

    public static void DeleteCuXiaoNewGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao($"K_HD_NCXBT_{saleID}"+ userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    //用户在对应限时商店所有折扣下购买的总次数
    private static string Key_CuXiaoTotalGouMaiTimes = GMKeys.K_HD_CXTBT_;
    public static int GetCuXiaoTotalGouMaiCiShu(int saleID)
    {
        // Device-wide key made of the GMKeys prefix plus the decimal sale id. It is not tied to
        // the user id, and an unset key reads as 0.
        string key = Key_CuXiaoTotalGouMaiTimes+saleID.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return 0;
        }

        return SunnyPlayerPrefs.GetInt(key);
    }

    public static void SetCuXiaoTotalGouMaiCiShu(int saleID, int count, bool flushNow)
    {
        // Overwrites the total with the caller's count. No increment or limit is applied here.
        SunnyPlayerPrefs.SetInt(Key_CuXiaoTotalGouMaiTimes+ saleID.ToString(),count,flushNow);
    }

    public static void DeleteCuXiaoTotalGouMaiCiShu(int saleID)
    {
        SunnyPlayerPrefs.DeleteKey(Key_CuXiaoTotalGouMaiTimes+ saleID.ToString(),true);
    }




    //对应促销Id的最后一次购买日期限制
    public static string GetLastGouMaiCuXiaoRiQi(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // Both fallbacks are JiaFaLao(0), so an invalid user and a sale never bought give the
            // same result.
            return FaLaoHuHang.JiaFaLao(0);
        }

        // Per-sale, per-user date slot. Sale 3 with id "u7" uses JiaFaLao("K_HD_LGMCXRQ_3u7").
        var lastChouKey = FaLaoHuHang.JiaFaLao($"K_HD_LGMCXRQ_{saleID}"+ userId);
        if (!SunnyPlayerPrefs.HasKey(lastChouKey))
        {
            return  FaLaoHuHang.JiaFaLao(0);
        }

        var time = SunnyPlayerPrefs.GetString(lastChouKey);
        return time;
    }
    
    public static void SetLastGouMaiCuXiaoRiQi(int saleID, string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var lastChouKey = FaLaoHuHang.JiaFaLao($"K_HD_LGMCXRQ_{saleID}"+ userId);
        // countMi is saved unchanged. Any date comparison is up to the caller.
        SunnyPlayerPrefs.SetString(lastChouKey,countMi,flushNow);
    }
    
    public static void DeleteLastGouMaiCuXiaoRiQi(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao($"K_HD_LGMCXRQ_{saleID}"+ userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    
    
    //对应活动进度开始时间
    public static string GetSpecialSaleStartTime(string saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(0);
        }

        // Here the sale id is a string joined directly to the prefix and user id. Any text the
        // caller passes becomes part of the key.
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_SCXL_" + saleID + userId);
        if (!SunnyPlayerPrefs.HasKey(lastChouKey))
        {
            return  FaLaoHuHang.JiaFaLao(0);
        }

        var time = SunnyPlayerPrefs.GetString(lastChouKey);
        return time;
    }
    
    public static void SetSpecialSaleStartTime(string saleID, string tickMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_SCXL_" + saleID + userId);
        // tickMi is saved as given. The getter returns it, or JiaFaLao(0) if absent.
        SunnyPlayerPrefs.SetString(lastChouKey,tickMi,flushNow);
    }
    
    public static void DeleteSpecialSaleStartTime(string saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_SCXL_" + saleID + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    //对应活动进度可开启时间
    public static string GetSpecialSaleCanStartTime(string saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(0);
        }

        // This slot under "K_HD_LFCST_" is separate from the start-time slot above, even though
        // both share the same fallback.
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_LFCST_" + saleID + userId);
        if (!SunnyPlayerPrefs.HasKey(lastChouKey))
        {
            return  FaLaoHuHang.JiaFaLao(0);
        }

        var time = SunnyPlayerPrefs.GetString(lastChouKey);
        return time;
    }
    
    public static void SetSpecialSaleCanStartTime(string saleID, string tickMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_LFCST_" + saleID + userId);
        SunnyPlayerPrefs.SetString(lastChouKey,tickMi,flushNow);
    }
    
    public static void DeleteSpecialSaleCanStartTime(string saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_LFCST_" + saleID + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    //对应活动开启次数
    public static string GetSpecialSaleStartTimes(string saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(0);
        }

        // "K_HD_LFCSTT_" differs from the previous prefix only by its last letter. Mixing the two
        // would read the wrong value.
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_LFCSTT_" + saleID + userId);
        if (!SunnyPlayerPrefs.HasKey(lastChouKey))
        {
            return  FaLaoHuHang.JiaFaLao(0);
        }

        var time = SunnyPlayerPrefs.GetString(lastChouKey);
        return time;
    }
    
    public static void SetSpecialSaleStartTimes(string saleID, string tickMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var lastChouKey = FaLaoHuHang.JiaFaLao("K_HD_LFCSTT_" + saleID + userId);
        // tickMi is stored as given under the "K_HD_LFCSTT_" slot read by
        // GetSpecialSaleStartTimes.
        SunnyPlayerPrefs.SetString(lastChouKey,tickMi,flushNow);
    }
    
    public static void DeleteSpecialSaleStartTimes(string saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var huiHua = FaLaoHuHang.JiaFaLao("K_HD_LFCSTT_" + saleID + userId);
        SunnyPlayerPrefs.DeleteKey(huiHua, true);
    }
    
    
    
    
    
    
    
    
    
    
    //对应购买后最后一次自动弹出的时间
    private static string Key_CanAutoPopupLimitSaleWindow = GMKeys.K_HD_CAPLSW;
    public static long GetNextAutoPopupLimitSaleDate()
    {
        // A device-wide long with no HasKey check, so the value for a missing key is whatever
        // SunnyPlayerPrefs.GetLong returns then.
        return SunnyPlayerPrefs.GetLong(Key_CanAutoPopupLimitSaleWindow);
    }
    
    public static void SetNextAutoPopupLimitSaleDate(long tick, bool flushNow)
    {
        // The caller supplies the tick value, and it is saved without validation.
        SunnyPlayerPrefs.SetLong(Key_CanAutoPopupLimitSaleWindow, tick, flushNow);
    }
    
    public static void DeleteNextAutoPopupLimitSaleDate()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CanAutoPopupLimitSaleWindow,true);
    }
    
    
    //黑洞洗牌的时间表 //;为分割符 ； 当前的置为空
    public static string GetHeiDongExchangeList()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        // An invalid user and a missing key both return "". A caller cannot tell them apart from
        // the result.
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_ECL" + userId);
        if (!SunnyPlayerPrefs.HasKey(listKey))
        {
            return "";
        }
        
        string listMi = SunnyPlayerPrefs.GetString(listKey);
        return listMi;
    }

    public static void SetHeiDongExchangeList(string listMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_ECL" + userId);
        // The whole list string replaces the stored one. Unlike AddBaoDiSongMi, this setter does
        // no appending.
        SunnyPlayerPrefs.SetString(listKey, listMi, flushNow);
    }
    
    public static void DeleteHeiDongExchangeList()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_ECL" + userId);
        SunnyPlayerPrefs.DeleteKey(hdKey, true);
    }
    
    
    //黑洞兑换列表上一次的生成日期
    public static string GetHeiDongLastAutoRefreshExchangeListDate()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(0);
        }

        // When absent, the date defaults to JiaFaLao(0), the same fallback the sale date getters
        // use.
        var key = FaLaoHuHang.JiaFaLao("K_HD_ECLST" + userId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
        
        string timeMi = SunnyPlayerPrefs.GetString(key);
        return timeMi;
    }
    
    public static void SetHeiDongLastAutoRefreshExchangeListDate(string tickMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var key = FaLaoHuHang.JiaFaLao("K_HD_ECLST" + userId);
        // tickMi is saved unchanged under "K_HD_ECLST".
        SunnyPlayerPrefs.SetString(key, tickMi, flushNow);
    }
    
    public static void DeleteHeiDongLastAutoRefreshExchangeListDate()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_ECLST" + userId);
        SunnyPlayerPrefs.DeleteKey(hdKey, true);
    }
    
    //黑洞兑换的已兑换列表
    public static string GetHeiDongExchangedList()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        // Stored separately from the exchange list under "K_HD_IEL". An unset list reads as "".
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_IEL" + userId);
        if (!SunnyPlayerPrefs.HasKey(listKey))
        {
            return "";
        }
        
        string listMi = SunnyPlayerPrefs.GetString(listKey);
        return listMi;
    }

    public static void SetHeiDongExchangedList(string listMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        var listKey = FaLaoHuHang.JiaFaLao("K_HD_IEL" + userId);
        // Replaces the whole stored list with listMi.
        SunnyPlayerPrefs.SetString(listKey, listMi, flushNow);
    }
    
    public static void DeleteHeiDongExchangedList()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var hdKey = FaLaoHuHang.JiaFaLao("K_HD_IEL" + userId);
        SunnyPlayerPrefs.DeleteKey(hdKey, true);
    }
    
    
    //洗牌次数
    public static string GetRefreshExchangeListTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }

        // Refresh counter under "K_HD_ELRT". Both fallbacks wrap userId + "0", like the coin count
        // getters.
        var key = FaLaoHuHang.JiaFaLao("K_HD_ELRT" + userId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return FaLaoHuHang.JiaFaLao(userId+"0");
        }

        string timeMi = SunnyPlayerPrefs.GetString(key);
        return timeMi;
    }
    
    public static void SetRefreshExchangeListTimes(string countMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var key = FaLaoHuHang.JiaFaLao("K_HD_ELRT" + userId);
        // countMi is stored as given, with no cap.
        SunnyPlayerPrefs.SetString(key, countMi, flushNow);
    }

    public static void DeleteRefreshExchangeListTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var key = FaLaoHuHang.JiaFaLao("K_HD_ELRT" + userId);
        // Removing the key makes the next read return the wrapped userId + "0" default again.
        SunnyPlayerPrefs.DeleteKey(key, true);
    }
}
