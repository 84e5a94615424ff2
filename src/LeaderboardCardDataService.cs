/*
 * Stores leaderboard card state in SunnyPlayerPrefs: whether each card is owned, which card is in
 * use, and a new-card list string. The owned and in-use keys join a prefix with the current Jinx
 * user id and pass it through QiaoGeNiuBi.BoJiBan, so each user id gets separate entries. If the
 * user id is empty or "-1", these calls log an error and then return a fallback or skip the write.
 * isFlush is passed straight through to SunnyPlayerPrefs.
 */
using System;
using UnityEngine;
using BrireRel;
using PreviewLabs;

public static class LeaderboardCardDataService
{
    public static string GetIsOwnCard(string uniqueId)
    {
        string uderid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderid) || "-1".Equals(uderid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // Without a user id, returns what JiaFaLao produces from a fixed number, without
            // reading storage.
            return FaLaoHuHang.JiaFaLao(6354);
        }

        // Key is prefix + uniqueId + user id, e.g. card "7" and user "42" give "K_LBC_IO_742"
        // before BoJiBan.
        string k = QiaoGeNiuBi.BoJiBan("K_LBC_IO_" + uniqueId + uderid);
        if (!SunnyPlayerPrefs.HasKey(k))
        {
            // No stored entry: returns JiaFaLao of a random int in 0..7776, because the int
            // overload of Random.Range excludes the upper bound, so repeated calls can differ.
            return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 7777));
        }
        return SunnyPlayerPrefs.GetString(k);
    }
    public static void SetIsOwnCard(string uniqueId, string isOwn, bool isFlush)
    {
        string uderid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderid) || "-1".Equals(uderid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string k = QiaoGeNiuBi.BoJiBan("K_LBC_IO_" + uniqueId + uderid);
        SunnyPlayerPrefs.SetString(k, isOwn, isFlush);
    }
    public static void DelIsOwnCard(string uniqueId, bool isFlush)
    {
        string uderid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderid) || "-1".Equals(uderid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string k = QiaoGeNiuBi.BoJiBan("K_LBC_IO_" + uniqueId + uderid);
        SunnyPlayerPrefs.DeleteKey(k, isFlush);
    }

    public static string GetCurUsedCardId()
    {
        string uderid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderid) || "-1".Equals(uderid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // An empty string stands for no card in use, both when the user id is missing and when
            // nothing is stored.
            return "";
        }

        // This key has no uniqueId, so there is one in-use slot per user, and SetCurUsedCardId
        // overwrites it.
        string k = QiaoGeNiuBi.BoJiBan("K_LBC_OU" + uderid);
        if (!SunnyPlayerPrefs.HasKey(k))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(k);
    }
    public static void SetCurUsedCardId(string uniqueId, bool isFlush)
    {
        string uderid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderid) || "-1".Equals(uderid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string k = QiaoGeNiuBi.BoJiBan("K_LBC_OU" + uderid);
        SunnyPlayerPrefs.SetString(k, uniqueId, isFlush);
    }
    public static void DelCurUsedCardId(bool isFlush) {
        string uderid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderid) || "-1".Equals(uderid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string k = QiaoGeNiuBi.BoJiBan("K_LBC_OU" + uderid);
        SunnyPlayerPrefs.DeleteKey(k, isFlush);
    }

    public static string GetIsNewCardList()
    {
        // This key does not include the user id, so these three methods work without one and share
        // a single entry across users.
        string k = GMKeys.K_LBC_IN_;
        if (!SunnyPlayerPrefs.HasKey(k))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(k);
    }
    public static void SetIsNewCardList(string list, bool isFlush)
    {
        string k = GMKeys.K_LBC_IN_;
        SunnyPlayerPrefs.SetString(k, list, isFlush);
    }
    public static void DelIsNewCardList(bool isFlush) {
        string k = GMKeys.K_LBC_IN_;
        SunnyPlayerPrefs.DeleteKey(k, isFlush);
    }
}
