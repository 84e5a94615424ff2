/*
 * Reads, writes and deletes the recharge progress, per-tier claimed state and change-reward list
 * in SunnyPlayerPrefs, with one entry of each per user. Each key is a fixed prefix plus the user
 * id, and for claimed state the decoded unique id, passed through FaLaoHuHang.JiaFaLao. Every
 * method first reads the user id. If it is empty or "-1", the method logs an error and stops
 * without touching storage, and getters return a fallback.
 */
using System;
using UnityEngine;
using BrireRel;
public static class ChangQiLeiChongDataService
{
    
    private static JinxUserInfoService userInfoService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); }
    }

    private static ITimeService timeService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); }
    }
    
    /// <summary>
    /// Returns the stored text as is; a missing entry and an invalid user both give the empty
    /// string.
    /// </summary>
    public static string GetCurLeiChongJinDu()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = FaLaoHuHang.JiaFaLao($"K_CQLC_JD{userId}");
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
            return "";

        return PreviewLabs.SunnyPlayerPrefs.GetString(key);
    }
    
    public static void SetCurLeiChongJinDu(string jinDuMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao($"K_CQLC_JD{userId}"), jinDuMi, flushNow);
    }
    public static void DeleteLeiChongJinDu()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // Deletion is always flushed, while Set lets the caller choose.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao($"K_CQLC_JD{userId}"), true);
    }
    
    /// <summary>
    /// uniqueIdMi is decoded before the key is built, so the key holds the plain id. With no entry,
    /// the default is the encoding of user id, plain id and "WeiLingQu", the same layout
    /// SetIsGotLeiChongReward writes, so callers strip both the same way.
    /// </summary>
    public static string GetIsGotLeiChongReward(string uniqueIdMi)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        uniqueIdMi = FaLaoHuHang.JieFaLaoZi(uniqueIdMi);
        string key = FaLaoHuHang.JiaFaLao($"K_CQLC_IG_{uniqueIdMi}{userId}");
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
            return FaLaoHuHang.JiaFaLao($"{userId}{uniqueIdMi}WeiLingQu");

        return PreviewLabs.SunnyPlayerPrefs.GetString(key);
    }
    public static void SetIsGotLeiChongReward(string uniqueIdMi, string yiLingQuMi, bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        uniqueIdMi = FaLaoHuHang.JieFaLaoZi(uniqueIdMi);
        yiLingQuMi = FaLaoHuHang.JieFaLaoZi(yiLingQuMi);
        // The value is user id, plain unique id and the decoded marker concatenated and encoded
        // again; the key matches the one GetIsGotLeiChongReward reads.
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao($"K_CQLC_IG_{uniqueIdMi}{userId}"), FaLaoHuHang.JiaFaLao($"{userId}{uniqueIdMi}{yiLingQuMi}"), flushNow);
    }
    public static void DeleteIsGotLeiChongReward(string uniqueIdMi)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        uniqueIdMi = FaLaoHuHang.JieFaLaoZi(uniqueIdMi);
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao($"K_CQLC_IG_{uniqueIdMi}{userId}"), true);
    }

    /// <summary>
    /// Returns null, not the empty string, when nothing is saved; the manager uses this to tell an
    /// unbuilt list from a saved empty one. An invalid user gets a fixed non-null string instead,
    /// so no rebuild happens.
    /// </summary>
    public static string GetCurChangeRewardList()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "1111";
        }
        string key = FaLaoHuHang.JiaFaLao($"K_CQLC_CRL{userId}");
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
            return null;

        return PreviewLabs.SunnyPlayerPrefs.GetString(key);
    }
    public static void SetCurChangeRewardList(string listMi , bool flushNow)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao($"K_CQLC_CRL{userId}"), listMi, flushNow);
    }
    public static void DeleteCurChangeRewardList()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao($"K_CQLC_CRL{userId}"), true);
    }

    
}
