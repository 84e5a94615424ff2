/*
 * Keeps per-user lucky-number event state in SunnyPlayerPrefs: the day's number, the remaining
 * draw count and an active-event value. Each accessor reads the current user id and, when it is
 * empty or "-1", logs an error and returns a fallback. Each prefs key is a fixed prefix plus the
 * id, passed through BelsaRo.BoJiBan. The number and the draw count are renewed when timeService
 * reports their key as past its last time, and the same key serves both that time check and the
 * stored value.
 */
using BrireRel;
using System;
using System.Text;
using UnityEngine;

public class LuckyNumberHDDataService : SingleTon<LuckyNumberHDDataService>
{
    /// <summary>
    /// Resolved from the factory on every access rather than held in a field.
    /// </summary>
    private ITimeService timeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
    public string GetJinRiXingYunShuZi()//每日数字
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uid) || uid.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = BelsaRo.BoJiBan("K_LN_JRN" + uid);
        // On a reset a fresh value is written. Otherwise the saved value is returned, or "" if
        // nothing has been saved yet.
        if (timeService.IsAfterLastTime(key))
        {
            //刷新
            timeService.SetLastDateTime(key);
            return this.RefreshJinRiXingYunShuZi();
        }
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(key);
        }
        else
        {
            return "";
        }
    }

    public string RefreshJinRiXingYunShuZi()
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uid) || uid.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = BelsaRo.BoJiBan("K_LN_JRN" + uid);

        // The number is drawn with bounds 1 and 40 and passed through FaLaoHuHang.JiaFaLao, and
        // the same string is both saved and returned.
        string value = FaLaoHuHang.JiaFaLao(RandomEx.ForLoopNext(1, 40));
        PreviewLabs.SunnyPlayerPrefs.SetString(key, value);
        return value;
    }

    public string GetJinRiChouQuShengYuTimes()//还可以抽取的次数
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uid) || uid.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(0);
        }
        string key = BelsaRo.BoJiBan("K_LN_LT" + uid);
        if (timeService.IsAfterLastTime(key))
        {
            timeService.SetLastDateTime(key);
            // On a reset the remaining count goes back to 3, stored in the same JiaFaLao form that
            // callers receive.
            string value = FaLaoHuHang.JiaFaLao(3);
            PreviewLabs.SunnyPlayerPrefs.SetString(key, value);
            return value;
        }
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(key);
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(0);
        }

    }

    /// <summary>
    /// Saves the given string unchanged under the K_LN_LT key, so later reads return exactly what
    /// was written; no time check happens here.
    /// </summary>
    public void SetJinRiChouQuShengYuTimes(string times)
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uid) || uid.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = BelsaRo.BoJiBan("K_LN_LT" + uid);
        PreviewLabs.SunnyPlayerPrefs.SetString(key, times);
    }

    /// <summary>
    /// Unlike the other getters, this one has no time reset: it only reads the K_LN_IA key and
    /// gives "" when the key is absent.
    /// </summary>
    public string GetIsActiveEvent()
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uid) || uid.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = BelsaRo.BoJiBan("K_LN_IA" + uid);
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(key);
        }
        else
        {
            return "";
        }
    }

    public override void OnInitService()
    {
    }
}
