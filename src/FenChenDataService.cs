/*
 * Keeps per-player exchange data in PreviewLabs.SunnyPlayerPrefs: a redeemed list and a list flag
 * under fixed keys, plus a ShanZhi count and two MiYao values under keys built from the user id.
 * The count is stored as QiaoGeNiuBi.BoJiBan of the current MiYao followed by the number, so
 * reading it means stripping that same MiYao. Each add therefore reads the old count with the old
 * MiYao, then replaces the MiYao and rewrites the count with the new one. Every user-keyed method
 * logs an error and stops when the user id is null, empty or "-1".
 */
using System;
using UnityEngine;

public class FenChenDataService:BrireRel.SingleTon<FenChenDataService>
{
    /// <summary>
    /// These three keys are fixed GMKeys constants shared by all users. The user-keyed entries
    /// below build their keys from the user id instead.
    /// </summary>
    private string Key_YiDuiHuan = GMKeys.K_FC_YDH;
    private string Key_ShanZhiFenChenMiYao = GMKeys.K_SZ_FCMY;
    private string Key_DuiHuanListBiaoShi = GMKeys.K_FC_JZ;

    public override void OnInitService()
    {
    }

    /// <summary>
    /// 获取已兑换列表
    /// </summary>
    /// <returns></returns>
    public string GetYiDuiHuanList()
    {
        // A missing key yields "" rather than a lookup on an absent entry.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_YiDuiHuan))
        {
            return "";
        }

        return PreviewLabs.SunnyPlayerPrefs.GetString(Key_YiDuiHuan);
    }
    
    /// <summary>
    /// 设置已兑换列表
    /// </summary>
    /// <param name="list"></param>
    /// <param name="flush"></param>
    public void SetYiDuiHuan(string list,bool flush=true)
    {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_YiDuiHuan,list,flush);
    }
    
    /// <summary>
    /// 删除已兑换列表
    /// </summary>
    public void DeleteYiDuiHuan()
    {
        // The delete is always flushed, whatever the callers of SetYiDuiHuan chose.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(Key_YiDuiHuan,true);
    }

    /// <summary>
    /// 获取分歧数量
    /// </summary>
    /// <returns></returns>
    public string GetShanZhiFenChenCount()
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        // The storage key is itself passed through BoJiBan, so each user id gets its own entry.
        var realKey = QiaoGeNiuBi.BoJiBan("K_SZ_FC" + userId);
        // On first read the count is seeded as zero. The value is BoJiBan of the MiYao followed by
        // "0", and it is stored and returned as is. The caller gets the stored string, not a plain
        // number.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(realKey))
        {
            var mm = GetCurMiYao();
            var v = QiaoGeNiuBi.BoJiBan($"{mm}{0}");
            SetFenChenC(v);
            return v;
        }

        return PreviewLabs.SunnyPlayerPrefs.GetString(realKey);
    }

    /// <summary>
    /// 添加善值 的分岐点
    /// </summary>
    /// <param name="addCount"></param>
    /// <param name="flush"></param>
    public void AddShanZhiFenChenCount(string addCount,string ClassName, string FunName ,bool flush=true)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // addCount must be text that LianHuaQingWenstr turns into the user id plus digits. For
        // example, if it yields the user id followed by "5", vv is 5.
        var vv = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(addCount).Replace(userId, ""));
        var realKey =QiaoGeNiuBi.BoJiBan("K_SZ_FC" + userId);
        var oldCount = 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(realKey))
        {
            // The old count must be read before SetCurMiYAO runs. After that, the stored MiYao no
            // longer matches the one inside the old value, so Replace would leave extra text for
            // IntTool.Parse.
            var oldMiWen = QiaoGeNiuBi.LianHuaQingWenstr(PreviewLabs.SunnyPlayerPrefs.GetString(realKey));
            var mm = GetCurMiYao();
            oldCount = IntTool.Parse(oldMiWen.Replace(mm, ""));
        }

        // The new MiYao is written with flush false. The count write that follows passes the
        // caller's flush.
        var newMiYao = SetCurMiYAO(false);
        var newValue = oldCount + vv;
        SetFenChenC(QiaoGeNiuBi.BoJiBan($"{newMiYao}{newValue}"), flush);
        // Logs the old count, the amount added and the new total, together with the caller's class
        // and method names.
        FlurryStatisticsGame.BlackAShop_BlackACountChange(ClassName,FunName,oldCount, vv, newValue);
    }

    private void SetFenChenC(string QiaoYEbC, bool flush = true)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var realKey =QiaoGeNiuBi.BoJiBan("K_SZ_FC" + userId);
        PreviewLabs.SunnyPlayerPrefs.SetString(realKey, QiaoYEbC, flush);
    }

    public string GetCurMiYao()
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        var d = QiaoGeNiuBi.BoJiBan("K_SZ_FCMY" + userId);
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(d))
        {
            // With no stored MiYao, one is created and flushed immediately, so later reads return
            // the same value.
            return SetCurMiYAO();
        }

        return PreviewLabs.SunnyPlayerPrefs.GetString(d);
    }

    private string SetCurMiYAO(bool flush = true)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        var realMYKey = QiaoGeNiuBi.BoJiBan("K_SZ_FCMY" + userId);
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so rom is 0 to
        // 65534.
        var rom = UnityEngine.Random.Range(0, 65535);
        var realValue = QiaoGeNiuBi.BoJiBan($"{userId}{rom}");
        PreviewLabs.SunnyPlayerPrefs.SetString(realMYKey, realValue, flush);
        return realValue;
    }

    public string GetDuiHuanListBiaoShi()
    {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_DuiHuanListBiaoShi))
        {
            return "";
        }

        return PreviewLabs.SunnyPlayerPrefs.GetString(Key_DuiHuanListBiaoShi);
    }
    
    /// <summary>
    /// 设置兑换列表标志
    /// </summary>
    /// <param name="biaoShi"></param>
    /// <param name="flush"></param>
    public void SetDuiHuanListBiaoShi(string biaoShi,bool flush=true)
    {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_DuiHuanListBiaoShi,biaoShi,flush);
    }

    public string GetCurDuiHuanConfigMiYao()
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // With a bad id the fallback is built from that id plus "0". A null id interpolates as
            // empty, giving BoJiBan("0"), and "-1" gives BoJiBan("-10").
            return QiaoGeNiuBi.BoJiBan($"{userId}{0}");
        }
        // The entry is read without a HasKey check, unlike GetCurMiYao, so nothing is created
        // here.
        return PreviewLabs.SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_SZ_DHMY" + "" + userId));
    }

    public string SetCurDuiHuanConfigMiYao(bool flush = true)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (String.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        // Same scheme as SetCurMiYAO, but under the DHMY key, so the exchange-config MiYao is kept
        // apart from the count's MiYao.
        var realMYKey = QiaoGeNiuBi.BoJiBan("K_SZ_DHMY" + "" + userId);
        var rom = UnityEngine.Random.Range(0, 65535);
        var realValue = QiaoGeNiuBi.BoJiBan($"{userId}{rom}");
        PreviewLabs.SunnyPlayerPrefs.SetString(realMYKey, realValue, flush);
        return realValue;
    }
}
