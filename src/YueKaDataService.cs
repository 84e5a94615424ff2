/*
 * Per-user storage for the card records, kept in SunnyPlayerPrefs. Each key is a fixed prefix plus
 * the user id from JinxUserInfoService, passed through BoJiBan, so different users' records do not
 * mix. The card id, claimed count and purchase date each pair with a "MY" entry. Set...MiYao
 * generates a random value, stores it and returns it for the manager to combine with the record.
 * Each record accessor first checks the user id: when it is empty or "-1", it logs an error and
 * returns a fallback without touching storage. The red point flags are not tied to a user.
 */
using System;
using PreviewLabs;
using BrireRel;
using UnityEngine;

public class YueKaDataService : SingleTon<YueKaDataService>
{
    #region 月卡信息相关

    public string GetCurYiGouMaiYueKaId()
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty id or "-1" counts as no logged-in user.
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        // A missing key returns "", which the manager treats as no purchased card.
        var keyMi = ("K_YK_ID" + udid).BoJiBan();
        if (!SunnyPlayerPrefs.HasKey(keyMi))
        {
            return "";
        }

        var yueKaIdMi = SunnyPlayerPrefs.GetString(keyMi);
        return yueKaIdMi;
    }

    public void SetCurYiGouMaiYueKaId(string yueKaIdJaiMi)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var keyMi = ("K_YK_ID" + udid).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMi, yueKaIdJaiMi); //这个配置是手动写的 在外部用混淆配置做的混淆
    }

    public string GetCurYiGouMaiYueKaIdMiYao()
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return (udid + 0).BoJiBan();
        }

        // There is no HasKey check here, so whatever SunnyPlayerPrefs returns for a missing key
        // comes straight back.
        return SunnyPlayerPrefs.GetString(("K_YK_IDMY" + udid).BoJiBan());
    }

    public string SetCurYiGouMaiYueKaIdMiYao(bool needFresh = true)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return (udid + 0).BoJiBan();
        }

        var keyMiYao = ("K_YK_IDMY" + udid).BoJiBan();
        // Both ushort bounds convert to int, so the int overload is used and its upper bound is
        // exclusive, giving 0 to 65534. The value is appended to the user id before BoJiBan.
        var rndNumber = UnityEngine.Random.Range(ushort.MinValue, ushort.MaxValue);
        var miYao = (udid + rndNumber).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMiYao, miYao, needFresh);
        return miYao;
    }

    /// <summary>
    /// 这个CISHU 不能是混淆的 ，是得到可以领取的时候 设置进去的，用来计算可领取的。在领取的时候会刷新，表示已经领取过了几次的那个字段 是混淆的
    /// </summary>
    /// <returns></returns>
    public string GetCurLingQuTimes()
    {
        // Unlike the other getters, this one creates the record when it is missing.
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        var keyMi = ("K_YK_YLQ" + udid).BoJiBan();
        if (!SunnyPlayerPrefs.HasKey(keyMi))
        {
            // A zero count is combined with a newly stored key, written and returned. A first-time
            // read therefore yields zero claims once the manager removes that key.
            var mi2 = SetCurLingQuTimesMiYao();
            var idMiyao1 = (mi2 + 0).BoJiBan();
            SunnyPlayerPrefs.SetString(keyMi, idMiyao1); //这个配置是手动写的 在外部用混淆配置做的混淆
            return idMiyao1;
        }

        var times = SunnyPlayerPrefs.GetString(keyMi);
        return times;
    }

    public void SetCurLingQuTimes(string timesJiaMi)
    {
        // Overwrites the claimed count as given. The caller must have combined it with the key
        // currently stored under K_YK_YLQMY.
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var keyMi = ("K_YK_YLQ" + udid).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMi, timesJiaMi); //这个配置是手动写的 在外部用混淆配置做的混淆
    }

    public string GetCurLingQuTimesMiYao()
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return (udid + 0).BoJiBan();
        }

        return SunnyPlayerPrefs.GetString(("K_YK_YLQMY" + udid).BoJiBan());
    }

    public string SetCurLingQuTimesMiYao(bool needFresh = true)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return (udid + 0).BoJiBan();
        }

        // Calling this replaces the previous key, so any count still combined with the old key
        // will no longer read correctly.
        var keyMiYao = ("K_YK_YLQMY" + udid).BoJiBan();
        var rndNumber = UnityEngine.Random.Range(ushort.MinValue, ushort.MaxValue);
        var miYao = (udid + rndNumber).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMiYao, miYao, needFresh);
        return miYao;
    }

    public string GetGouMaiYueKaDate()
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        var keyMi = ("K_YK_LD" + udid).BoJiBan();
        if (!SunnyPlayerPrefs.HasKey(keyMi))
        {
            return "";
        }

        var timesMi = SunnyPlayerPrefs.GetString(keyMi);
        return timesMi;
    }

    public void SetCurGouMaiYueKaDate(string tickJiaMi)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var keyMi = ("K_YK_LD" + udid).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMi, tickJiaMi); //这个配置是手动写的 在外部用混淆配置做的混淆
    }

    public string GetCurGouMaiYueKaDateMiYao()
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return (udid + 0).BoJiBan();
        }

        return SunnyPlayerPrefs.GetString(("K_YK_LDMY" + udid).BoJiBan());
    }

    public string SetCurGouMaiYueKaDateMiYao(bool needFresh = true)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return (udid + 0).BoJiBan();
        }

        var keyMiYao = ("K_YK_LDMY" + udid).BoJiBan();
        var rndNumber = UnityEngine.Random.Range(ushort.MinValue, ushort.MaxValue);
        var miYao = (udid + rndNumber).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMiYao, miYao, needFresh);
        return miYao;
    }

    public string GetCurGouMaiTimes(string yueKaId)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "0_00".BoJiBan();
        }

        // The card id is part of the key, so each card keeps its own purchase count.
        var keyMi = ("K_YK_GMC" + yueKaId + udid).BoJiBan();
        if (!SunnyPlayerPrefs.HasKey(keyMi))
        {
            return "0_00".BoJiBan();
        }

        var timesMi = SunnyPlayerPrefs.GetString(keyMi);
        return timesMi;
    }

    public void SetCurGouMaiTimes(string yueKaId, string times)
    {
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // The value is stored as given. AddCurGouMaiTimes supplies it already in "n_nn" form
        // through BoJiBan.
        var keyMi = ("K_YK_GMC" + yueKaId + udid).BoJiBan();
        SunnyPlayerPrefs.SetString(keyMi, times); //这个配置是手动写的 在外部用混淆配置做的混淆
    }

    #endregion

    #region 私有方法

    public override void OnInitService()
    {
    }

    #endregion

    public void ClearData()
    {
        // The user check comes first, so with no valid user nothing is deleted.
        var udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Six records are deleted: the date, id and claimed count along with their key entries.
        // K_YK_GMC purchase counts and the red point flags are kept.
        var keyMi = (GMKeys.K_YK_LD + udid).BoJiBan();
        SunnyPlayerPrefs.DeleteKey(keyMi);
        var keyMiYao = (GMKeys.K_YK_LDMY + udid).BoJiBan();
        SunnyPlayerPrefs.DeleteKey(keyMiYao);
        var keyMi2 = (GMKeys.K_YK_ID + udid).BoJiBan();
        SunnyPlayerPrefs.DeleteKey(keyMi2);
        var keyMiYao2 = (GMKeys.K_YK_IDMY + udid).BoJiBan();
        SunnyPlayerPrefs.DeleteKey(keyMiYao2);
        var keyMi3 = (GMKeys.K_YK_YLQ + udid).BoJiBan();
        SunnyPlayerPrefs.DeleteKey(keyMi3);
        var keyMiYao3 = (GMKeys.K_YK_YLQMY + udid).BoJiBan();
        SunnyPlayerPrefs.DeleteKey(keyMiYao3);
    }

    #region 月卡按钮变红点相关

    public bool NeedShowNextBtnRedPoint(YueKaState yueKaState)
    {
        // An unset flag reads as true. The key is the state name alone, so it is shared across
        // users.
        return SunnyPlayerPrefs.GetBool(GMKeys.K_YK_NBRP_ + yueKaState.ToString(), true);
    }

    public void SetNeedShowNextBtnRedPoint(YueKaState yueKaState, bool need)
    {
        SunnyPlayerPrefs.SetBool(GMKeys.K_YK_NBRP_ + yueKaState.ToString(),
            need, true);
    }

    #endregion
}
