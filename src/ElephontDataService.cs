/*
 * Stores the event's per-user values in SunnyPlayerPrefs under GMKeys base names. The item layout,
 * the opened list and the values handled by SetMi1Data, GetMi1Data, HasMkEY and ShanMkEY use a
 * prefs key made by passing the base name plus the current user id through FaLaoHuHang.JiaFaLao,
 * so each user has separate entries. When the user id is empty or "-1", these setters log an error
 * and write nothing, the getters return "", and HasMkEY returns false. The event id is stored
 * under its raw key, and the activation time is kept by the time service.
 */
using PreviewLabs;
using System;

public static class ElephontDataService
{

    /// <summary>
    /// Looked up from the service factory on every access rather than kept.
    /// </summary>
    static ITimeService mTimeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }

    static string HuoDongId
    {
        get
        {
            return GMKeys.K_ES_ST;
        }
    }

    //活动开始时间
    static string HuoStartTimes
    {
        get
        {
            return GMKeys.K_ES_ST;
        }
    }

    //物品编号
    static string Key_ItemIndexList
    {
        get
        {
            return GMKeys.K_ES_IIL;
        }
    }
    //已经解锁的编号列表
    static string Key_OpenedIndexList
    {
        get
        {
            return GMKeys.K_ES_OIL;
        }
    }
    //可开启次数
    static string Key_CanOpenTimes
    {
        get
        {
            return GMKeys.K_ES_COT;
        }
    }

    //是否买过卷增
    static string Key_IsBuyJuanZeng
    {
        get
        {
            return GMKeys.K_ES_IBJZ;
        }
    }

    //下次免费时间
    static string Key_CanGetFreeLastDateTime
    {
        get
        {
            return GMKeys.K_ES_CGFLDT;
        }
    }

    //最后一次弹出时间
    static string Key_LastPopupJuanZengDate
    {
        get
        {
            return GMKeys.K_ES_LPJZD;
        }
    }

    /// <summary>
    /// 获取活动
    /// </summary>
    /// <returns></returns>
    public static string GetHuoDongId()
    {
        // Read and written under the raw key, without the user id.
        return SunnyPlayerPrefs.GetString(HuoDongId);
    }

    public static void SetHuoDongId(string id, bool save)
    {
        SunnyPlayerPrefs.SetString(HuoDongId, id, save);
    }

    /// <summary>
    /// 激活活动
    /// </summary>
    public static void ActiveEvent()
    {
        // Records activation under HuoStartTimes through the time service.
        // ElephontDataManager.IsActiveEvent calls this on every check while the window is open, so
        // it is called repeatedly.
        mTimeService.SetLastDateTimeOnlyOnece(HuoStartTimes, 0);
    }
    /// <summary>
    /// 活动是否已经开启
    /// </summary>
    public static bool GetHuoDongIsStart()
    {
        return GetHaveLastDateTime(HuoStartTimes);
    }

    /// <summary>
    /// 获取活动开始时间 GetHuoDongIsStart为TRUE可用
    /// </summary>
    /// <returns></returns>
    public static DateTime GetActiveTime()
    {
        // Callers guard this with GetHuoDongIsStart; ElephontDataManager.GetEndTime does that
        // through IsActiveEvent.
        return GetLastDateTime(HuoStartTimes);
    }

    /// <summary>
    /// 删除活动时间
    /// </summary>
    public static void DeleteActiveTime(bool needSaveData = true)
    {
        DeleteLastTimeKEY(HuoStartTimes, needSaveData);
    }


    /// <summary>
    /// 设置物品编号列表
    /// </summary>
    /// <param name="GaoDianHuo"></param>
    public static void SetItemIndexList(string GaoDianHuo, bool needSaveData = true)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An invalid user id drops the write, so the manager finds no layout on its next read and
        // generates a new one.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao($"{Key_ItemIndexList}{userId}"), GaoDianHuo, needSaveData);
    }

    public static string GetItemIndexList()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        string prefsKey = FaLaoHuHang.JiaFaLao($"{Key_ItemIndexList}{userId}");
        // A missing layout returns "", which the manager takes as the signal to generate one;
        // unlike GetMi1Data, nothing is seeded here.
        if (!SunnyPlayerPrefs.HasKey(prefsKey))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(prefsKey);
    }

    public static void DeleteItemIndexList(bool needSaveData = true)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
        }
        // Removes only the current user's layout entry.
        SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao($"{Key_ItemIndexList}{userId}"), needSaveData);
    }

    //设置 解锁编号
    public static void SetOpenedIndexList(string GaoDianHuo, bool needSaveData= true)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao($"{Key_OpenedIndexList}{userId}"), GaoDianHuo, needSaveData);
    }
    public static string GetOpenedIndexList()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        string prefsKey = FaLaoHuHang.JiaFaLao($"{Key_OpenedIndexList}{userId}");
        // A missing list returns "", which the manager treats as nothing opened yet.
        if (!SunnyPlayerPrefs.HasKey(prefsKey))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(prefsKey);
    }
    public static void DeleteOpenedIndexList(bool needSaveData = true)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
        }
        SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao($"{Key_OpenedIndexList}{userId}"), needSaveData);
    }

    /// <summary>
    /// 设置可开启次数
    /// </summary>
    /// <param name="GaoDianHuo"></param>
    public static void SetCanOpenTimes(string GaoDianHuo, bool needSaveData = true)
    {
        // Goes through SetMi1Data, so this key is user-scoped like the lists.
        SetMi1Data(Key_CanOpenTimes, GaoDianHuo, needSaveData);
    }
    public static string GetCanOpenTimes(bool needSaveData)
    {
        // needSaveData only matters when the key is missing and GetMi1Data writes the zero
        // default.
        return GetMi1Data(Key_CanOpenTimes, needSaveData);
    }
    public static void DeleteCanOpenTimes(bool needSaveData = true)
    {
        ShanMkEY(Key_CanOpenTimes, needSaveData);
    }

    /// <summary>
    /// 设置是否买过卷增
    /// </summary>
    /// <param name="GaoDianHuo"></param>
    public static void SetIsBuyJuanZeng(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(Key_IsBuyJuanZeng, GaoDianHuo, needSaveData);
    }
    public static string GetIsBuyJuanZeng(bool needSaveData = true)
    {
        return GetMi1Data(Key_IsBuyJuanZeng, needSaveData);
    }
    public static void DeleteIsBuyJuanZeng(bool needSaveData = true)
    {
        ShanMkEY(Key_IsBuyJuanZeng, needSaveData);
    }

    /// <summary>
    /// 设置下次可免费领取锤子的最小时间
    /// </summary>
    /// <param name="tickMi"></param>
    /// <param name="needSaveData"></param>
    public static void SetNextCanGetFreeDate(string tickMi, bool needSaveData)
    {
        SetMi1Data(Key_CanGetFreeLastDateTime, tickMi, needSaveData);
    }
    public static string GetNextCanGetFreeDate(bool needSaveData)
    {
        // If no date is stored yet, the current server time is stored and returned, so the first
        // free claim is available at once. With an invalid user id, HasMkEY is false and the write
        // is skipped, but the time is still returned.
        if (!HasMkEY(Key_CanGetFreeLastDateTime))
        {
            string a = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
            SetMi1Data(Key_CanGetFreeLastDateTime, a, needSaveData);
            return a;
        }
        return GetMi1Data(Key_CanGetFreeLastDateTime, needSaveData);
    }
    public static void DeleteCanGetFreeLastDateTime(bool needSaveData)
    {
        ShanMkEY(Key_CanGetFreeLastDateTime, needSaveData);
    }

    public static void SetLastPopupJuanZengDate(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(Key_LastPopupJuanZengDate, GaoDianHuo, needSaveData);
    }
    /// <summary>
    /// A missing key comes back as the seeded JiaFaLao(0), which the manager reads as never shown.
    /// </summary>
    public static string GetLastPopupJuanZengDate(bool needSaveData)
    {
        return GetMi1Data(Key_LastPopupJuanZengDate, needSaveData);
    }
    public static void DeleteLastPopupJuanZengDate(bool needSaveData = true)
    {
        ShanMkEY(Key_LastPopupJuanZengDate, needSaveData);
    }



    #region 时间公用方法
    /// <summary>
    /// These are thin wrappers that forward straight to ITimeService with the given key and save
    /// flag.
    /// </summary>
    static void SetLastDateTime(string Key, bool needSave)
    {
        mTimeService.SetLastDateTime(Key, needSave);
    }
    static DateTime GetLastDateTime(string key)
    {
        return mTimeService.GetLastDateTime(key);
    }
    static bool GetHaveLastDateTime(string key)
    {
        return mTimeService.isHasLastDateTimeKey(key);
    }
    static bool GetisAfterDayByLastData(string Key)
    {
        return mTimeService.IsAfterLastTime(Key);
    }
    static void DeleteLastTimeKEY(string Key, bool needSave)
    {
        mTimeService.DeletLastTimeKEY(Key, needSave);
    }

    /// <summary>
    /// Writes under JiaFaLao(base + userId), so the same base key for two different users maps to
    /// two different prefs entries.
    /// </summary>
    static void SetMi1Data(string kk, string JiaMiC, bool needSave)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao($"{kk}{userId}"), JiaMiC, needSave);
    }

    /// <summary>
    /// This is the shared read path: a missing key is seeded with JiaFaLao(0), written using
    /// needSave and returned. For a valid user, callers therefore never get an empty value, and the
    /// manager reads the seed back as 0.
    /// </summary>
    static string GetMi1Data(string kk, bool needSave)
    {

        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        string prefsKey = FaLaoHuHang.JiaFaLao($"{kk}{userId}");
        if (!SunnyPlayerPrefs.HasKey(prefsKey))
        {
            string zeroL = FaLaoHuHang.JiaFaLao(0);
            SetMi1Data(kk, zeroL, needSave);
            return zeroL;
        }
        return SunnyPlayerPrefs.GetString(prefsKey);
    }

    /// <summary>
    /// Returns false for an invalid user id, the same result as a missing key.
    /// </summary>
    static bool HasMkEY(string kk)
    {

        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return false;
        }

        return SunnyPlayerPrefs.HasKey(FaLaoHuHang.JiaFaLao($"{kk}{userId}"));
    }

    /// <summary>
    /// Deletes the user-scoped entry, whose key is built the same way as in SetMi1Data.
    /// </summary>
    static void ShanMkEY(string kk, bool needSave)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
        }
        SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao($"{kk}{userId}"), needSave);
    }
    #endregion
}
