/*
 * Keeps per-player state for a timed event in SunnyPlayerPrefs and the shared time service: the
 * start date, skill levels, exchange rewards, coins, fever timers, the ad buff and sale offers.
 * Most public Get/Set/Delete trios go through SetMi1Data, GetMi1Data, HasMkEY and ShanMkEY. Those
 * helpers append the current user id to a GMKeys prefix and pass the result through
 * FaLaoHuHang.JiaFaLao to get the storage key. A few flags and sale values use raw GMKeys names
 * instead, so every user id in the same store shares them. Daily resets pair a data slot with a
 * time-service date stamp, usually under the same name, and restamp whenever IsAfterLastTime
 * reports true.
 */
using PreviewLabs;
using BrireRel;
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Every member is static, so all callers share one set of keys. The time service and the user
/// service are fetched from JinxServiceFactory on each use rather than cached.
/// </summary>
public static class XunBaoDataService
{
    private static ITimeService mTimeService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); } }
    private static string HuoStartTimes { get { return GMKeys.K_XB_ST; } }
    private static string Key_IsJinRuGuoHuoDong { get { return GMKeys.K_XB_IN; } }
    /// <summary>
    /// Stamps the event start through SetLastDateTimeOnlyOnece. GetHuoDongIsStart, GetActiveTime
    /// and GetStartDays all read that same stamp, and DeleteActiveTime removes it.
    /// </summary>
    public static void ActiveEvent()
    {
        mTimeService.SetLastDateTimeOnlyOnece(HuoStartTimes);
    }

    public static bool GetHuoDongIsStart()
    {
        return GetHaveLastDateTime(HuoStartTimes);
    }

    public static DateTime GetActiveTime()
    {
        return GetLastDateTime(HuoStartTimes);
    }
    /// <summary>
    /// The day distance comes from the time service's DistanceDayLastTime against the start stamp.
    /// What it returns when no stamp exists depends on the time service, so GetHuoDongIsStart is
    /// the check for whether one exists.
    /// </summary>
    public static int GetStartDays()
    {
        return mTimeService.DistanceDayLastTime(HuoStartTimes);
    }
    public static void DeleteActiveTime()
    {
        DeleteLastTimeKEY(HuoStartTimes);
    }

    /// <summary>
    /// The onSet callback is forwarded unchanged to the time service along with the entry key. In
    /// this class that key is only set here and removed by DeleteJinRuHuoDongTime.
    /// </summary>
    public static void SetJinRuHuoDongTime(Action onSet)
    {
        mTimeService.SetLastDateTimeOnlyOnece(Key_IsJinRuGuoHuoDong, onSet);
    }
    public static void DeleteJinRuHuoDongTime()
    {
        DeleteLastTimeKEY(Key_IsJinRuGuoHuoDong);
    }

    private static string Key_JiNengLevel { get { return GMKeys.K_XB_JNL_; } }
    /// <summary>
    /// The type string goes through FaLaoHuHang.JieFaLaoZi and is then parsed by EnumGetter into
    /// XunBaoJiNengType. The enum member's name is appended to the prefix, so a member named X is
    /// stored under prefix + "X". DeleteJiNengLevel takes the enum directly and builds the same
    /// key.
    /// </summary>
    public static void ZengJiNengLevel(string JMType, string GaoDianHuo)
    {
        XunBaoJiNengType jiNengType = EnumGetter<XunBaoJiNengType>.GetEnum(FaLaoHuHang.JieFaLaoZi(JMType));
        SetMi1Data(Key_JiNengLevel + jiNengType.ToString(), GaoDianHuo);
    }
    /// <summary>
    /// Uses the same key derivation as ZengJiNengLevel. A level that was never written reads back
    /// as JiaFaLao(0), and GetMi1Data also stores that value.
    /// </summary>
    public static string NaJiNengLevel(string JMType)
    {
        XunBaoJiNengType jiNengType = EnumGetter<XunBaoJiNengType>.GetEnum(FaLaoHuHang.JieFaLaoZi(JMType));
        return GetMi1Data(Key_JiNengLevel + jiNengType.ToString());
    }
    public static void DeleteJiNengLevel(XunBaoJiNengType jiNengType)
    {
        ShanMkEY(Key_JiNengLevel + jiNengType.ToString());
    }
    private static string Key_isTry_BattleColth { get { return GMKeys.K_XB_BSC; } }
    /// <summary>
    /// Returns true only when a stamp exists and the time service does not yet report a new day
    /// since it. A missing stamp and a passed day both give false.
    /// </summary>
    public static bool GetIsTryClothToday()
    {
        if (!GetHaveLastDateTime(Key_isTry_BattleColth))
        {
            return false;
        }
        if (GetisAfterDayByLastData(Key_isTry_BattleColth))
        {//过了一天了,看来就可以
            return false;
        }
        return true;
    }
    /// <summary>
    /// Stamps the date that GetIsTryClothToday measures its same-day window from.
    /// </summary>
    public static void SetIsTryClothToday()
    {
        SetLastDateTime(Key_isTry_BattleColth);
    }
    public static void DeleteIsTryClothToday()
    {
        DeleteLastTimeKEY(Key_isTry_BattleColth);
    }

    #region time方法
    /// <summary>
    /// Thin wrappers over the time service. needSave is forwarded as is, and the keys passed here
    /// are raw names, not the user-specific keys that SetMi1Data builds.
    /// </summary>
    private static void SetLastDateTime(string Key, bool needSave = true)
    {
        mTimeService.SetLastDateTime(Key, needSave);
    }
    private static DateTime GetLastDateTime(string key)
    {
        return mTimeService.GetLastDateTime(key);
    }
    private static bool GetHaveLastDateTime(string key)
    {
        return mTimeService.isHasLastDateTimeKey(key);
    }

    private static bool GetisAfterDayByLastData(string Key)
    {
        return mTimeService.IsAfterLastTime(Key);
    }
    private static void DeleteLastTimeKEY(string Key, bool needSave = true)
    {
        mTimeService.DeletLastTimeKEY(Key, needSave);
    }

    //开始时间=======================
    private static bool GetStartTimeMi(string Key, out string JiaMTicks)
    {
        return mTimeService.GetStartTime(Key, out JiaMTicks);
    }

    private static void SetStartTimeMi(string Key)
    {
        mTimeService.SetStartTime(Key);

    }

    private static string GetCurPassTimeBySaveKey(string StartTimeKey)
    {
        return mTimeService.GetCurPassTimeBySaveKey(StartTimeKey);
    }
    #endregion

    #region 保存数据方法↓
    /// <summary>
    /// Builds the storage key as JiaFaLao(kk + userId), so different user ids give JiaFaLao
    /// different inputs for the same prefix. For example, prefix "P" and user "42" become "P42"
    /// before JiaFaLao. With no usable user id (null, empty or "-1") it logs an error and returns
    /// without writing anything.
    /// </summary>
    private static void SetMi1Data(string kk, string JiaMiC, bool needSave = true)
    {

        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        string userId = userInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        //把键名进行加密
        string KeyJiaMi = FaLaoHuHang.JiaFaLao(kk + userId);
        SunnyPlayerPrefs.SetString(KeyJiaMi, JiaMiC, needSave);
    }

    /// <summary>
    /// Derives the key the same way as SetMi1Data. A missing slot is created on first read with
    /// JiaFaLao(0), and that value is returned, so after any Get call HasMkEY reports true for that
    /// name. needSave only governs that default write. Without a usable user id it returns the
    /// empty string.
    /// </summary>
    private static string GetMi1Data(string kk, bool needSave = true)
    {
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        string userId = userInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        string fkk = FaLaoHuHang.JiaFaLao(kk + userId);
        if (!SunnyPlayerPrefs.HasKey(fkk))
        {
            string testMi = FaLaoHuHang.JiaFaLao(0);
            SetMi1Data(kk, testMi, needSave);
            return testMi;
        }
        return SunnyPlayerPrefs.GetString(fkk);
    }


    /// <summary>
    /// Checks the user-specific slot without creating it. The getters below that need a default
    /// other than JiaFaLao(0) call this before GetMi1Data. Returns false when there is no usable
    /// user id.
    /// </summary>
    private static bool HasMkEY(string kk)
    {
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        string userId = userInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return false;
        }
        string fkk = FaLaoHuHang.JiaFaLao(kk + userId);
        return SunnyPlayerPrefs.HasKey(fkk);
    }

    /// <summary>
    /// Removes the user-specific slot, whose key is built the same way as in SetMi1Data.
    /// </summary>
    private static void ShanMkEY(string kk, bool needSave = true)
    {
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        string userId = userInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");

        }
        string fkk = FaLaoHuHang.JiaFaLao(kk + userId);
        SunnyPlayerPrefs.DeleteKey(fkk, needSave);
    }

    #endregion
    #region  宝箱兑换奖励




    private static string Key_YiDuiHuan = GMKeys.K_XB_ISDH_;
    private static string Key_FinishDuiHuan = GMKeys.K_XB_FDH;

    /// <summary>
    /// The key is the prefix followed by the ID in decimal; for example, ID 3 gives prefix + "3".
    /// An ID never written reads back as JiaFaLao(0).
    /// </summary>
    public static string YiDuiHuanJiangLi(int ID)
    {
        return GetMi1Data(Key_YiDuiHuan + ID.ToString());
    }

    public static void SetYiDuiHuanJiangLi(int ID, string valueMi, bool needSaveData = true)
    {
        SetMi1Data(Key_YiDuiHuan + ID.ToString(), valueMi, needSaveData);
    }

    public static void DeleteYiDuiHuanJiangLi(int ID)
    {
        ShanMkEY(Key_YiDuiHuan + ID.ToString());
    }

    /// <summary>
    /// The HasKey check makes a missing key read as false. This flag uses the raw key rather than a
    /// user-specific slot, so it is shared by every user id in the same store.
    /// </summary>
    public static bool GetIsFinishDuiHuan()
    {
        return SunnyPlayerPrefs.HasKey(Key_FinishDuiHuan) && SunnyPlayerPrefs.GetBool(Key_FinishDuiHuan);
    }
    public static void SetIsFinishDuiHuan(bool isFinish, bool needSaveData)
    {
        SunnyPlayerPrefs.SetBool(Key_FinishDuiHuan, isFinish, needSaveData);
    }

    public static void DeleteIsFinishDuiHuan(bool needSave)
    {
        SunnyPlayerPrefs.DeleteKey(Key_FinishDuiHuan, needSave);
    }
    #endregion


    #region 离线收益
    private static string Key_LastGetGuaJiShouYiTime = GMKeys.K_XB_GJSYT;

    private static string Key_CurWeiLingQuGuaJiShouYi = GMKeys.K_XB_GJSYNG;
    /// <summary>
    /// The id string goes through JieFaLaoZi before it is appended. Get, Set and Delete must
    /// therefore receive it in the same form to reach the same slot.
    /// </summary>
    public static string GetCangKuYuCount(string YuIdMi)
    {
        string jieFei = FaLaoHuHang.JieFaLaoZi(YuIdMi);
        return GetMi1Data(Key_CurWeiLingQuGuaJiShouYi + jieFei);
    }
    public static void SetCangKuYuCount(string YuIdMi, string miNeiRong, bool needSave = true)
    {
        string jieFei = FaLaoHuHang.JieFaLaoZi(YuIdMi);
        SetMi1Data(Key_CurWeiLingQuGuaJiShouYi + jieFei, miNeiRong, needSave);
    }
    public static void DeleteCangKuYuCount(string YuIdMi)
    {
        string jieFei = FaLaoHuHang.JieFaLaoZi(YuIdMi);
        ShanMkEY(Key_CurWeiLingQuGuaJiShouYi + jieFei);
    }
    public static string GetLastGetGuaJiShouYiTime()
    {
        return GetMi1Data(Key_LastGetGuaJiShouYiTime);
    }
    public static void SetLastGetGuaJiShouYiTime(string miTick)
    {
        SetMi1Data(Key_LastGetGuaJiShouYiTime, miTick);
    }
    public static void DeleteLastGetGuaJiShouYiTime()
    {
        ShanMkEY(Key_LastGetGuaJiShouYiTime);
    }

    /// <summary>
    /// This key holds the value read and written by GetCurTiLi and SetCurTiLi. It has no date stamp
    /// of its own.
    /// </summary>
    private static string Key_LastMaxTiLiTime = GMKeys.K_XB_GJSYTL;

    public static string GetCurTiLi()
    {
        return GetMi1Data(Key_LastMaxTiLiTime);
    }

    public static void SetCurTiLi(string miCount)
    {
        SetMi1Data(Key_LastMaxTiLiTime, miCount);
    }

    public static void DeleteCurTiLi()
    {
        ShanMkEY(Key_LastMaxTiLiTime);
    }

    #endregion

    #region  200金币pay
    private static string Key_FeverEndTime = GMKeys.K_XB_FST;
    private static string Key_FeverTenEndTime = GMKeys.K_XB_FTST;
    public static string GetFeverEndTime()
    {
        return GetMi1Data(Key_FeverEndTime);
    }
    public static void SetFeverEndTime(string miTick, bool needSave = true)
    {
        SetMi1Data(Key_FeverEndTime, miTick, needSave);
    }

    public static void DeleteFeverEndTime()
    {
        ShanMkEY(Key_FeverEndTime);
    }
    private static string Key_FeverCanOpenTime = GMKeys.K_XB_LFOT;

    public static string GetNextFeverCanOpenTime()
    {
        return GetMi1Data(Key_FeverCanOpenTime);
    }
    public static void SetNextFeverCanOpenTime(string miTick, bool needSave = true)
    {
        SetMi1Data(Key_FeverCanOpenTime, miTick, needSave);
    }
    public static void DeleteNextFeverCanOpenTime()
    {
        ShanMkEY(Key_FeverCanOpenTime);
    }
    /// <summary>
    /// needSave here only matters when the slot is missing and GetMi1Data writes its JiaFaLao(0)
    /// default.
    /// </summary>
    public static string GetFeverTenEndTime(bool needSave)
    {
        return GetMi1Data(Key_FeverTenEndTime, needSave);
    }
    public static void SetFeverTenEndTime(string miTick, bool needSave)
    {
        SetMi1Data(Key_FeverTenEndTime, miTick, needSave);
    }
    public static void DeleteFeverTenEndTime(bool needSave)
    {
        ShanMkEY(Key_FeverTenEndTime, needSave);
    }
    private static string Key_FeverTenCanOpenTime = GMKeys.K_XB_LFTOT;

    public static string GetFeverTenOpenTimes(bool needSave)
    {
        return GetMi1Data(Key_FeverTenCanOpenTime, needSave);
    }
    /// <summary>
    /// The value is written with needSave false, and then the same name is stamped in the time
    /// service with the caller's needSave. GetIsAfterLastFeverTenOpenDate checks that stamp, so
    /// every write of this value also restarts its daily window.
    /// </summary>
    public static void SetFeverTenOpenTimes(string miTimes, bool needSave)
    {
        SetMi1Data(Key_FeverTenCanOpenTime, miTimes, false);
        SetLastDateTime(Key_FeverTenCanOpenTime, needSave);
    }
    public static bool GetIsAfterLastFeverTenOpenDate()
    {
        return GetisAfterDayByLastData(Key_FeverTenCanOpenTime);
    }
    /// <summary>
    /// Mirrors the setter: the data slot is removed with false, and the date stamp with the
    /// caller's needSave.
    /// </summary>
    public static void DeleteNextFeverTenCanOpenTime(bool needSave)
    {
        ShanMkEY(Key_FeverTenCanOpenTime, false);
        DeleteLastTimeKEY(Key_FeverTenCanOpenTime, needSave);
    }
    private static string Key_ADWingLeftTime = GMKeys.K_XB_AWLT;

    private static string Key_BuyFeverTimes = GMKeys.K_XB_BFT;

    public static string GetBuyFeverTimes(bool needSave)
    {
        return GetMi1Data(Key_BuyFeverTimes, needSave);
    }

    public static void SetBuyFeverTimes(string miTimes, bool needSave)
    {
        SetMi1Data(Key_BuyFeverTimes, miTimes, needSave);
    }
    public static void DeleteBuyFeverTimes(bool needSave)
    {
        ShanMkEY(Key_BuyFeverTimes, needSave);
    }
    /// <summary>
    /// Reads a time-service stamp under the same name as the buy-count slot, without touching the
    /// count. Resetting the count and restamping with SetLastResetBuyFeverTimesDate are separate
    /// calls.
    /// </summary>
    public static bool GetNeedResetBuyFeverTimesDate()
    {
        return GetisAfterDayByLastData(Key_BuyFeverTimes);
    }
    public static void SetLastResetBuyFeverTimesDate(bool needSave)
    {
        SetLastDateTime(Key_BuyFeverTimes, needSave);
    }
    public static void DeleteLastResetBuyFeverTimesDate(bool needSave)
    {
        DeleteLastTimeKEY(Key_BuyFeverTimes, needSave);
    }
    public static void SetNextADWingLestTime(string timeMi)
    {
        SetMi1Data(Key_ADWingLeftTime, timeMi);
    }
    /// <summary>
    /// Writes JiaFaLao(1200) to the ad slot. When the time service reports a new day, it also
    /// restamps the ad date, so the next GetNextADWingLestTime call does not reset again.
    /// </summary>
    public static void RefreshNextADWingLestTime()
    {
        //每天首次设置为1200看广告得到BUFF
        int defaultTimes = 1200;
        if (GetisAfterDayByLastData(Key_ADWingLeftTime))
        {
            defaultTimes = 1200;
            SetLastDateTime(Key_ADWingLeftTime);
        }
        SetNextADWingLestTime(FaLaoHuHang.JiaFaLao(defaultTimes));
    }
    /// <summary>
    /// With no slot, or on the first read after the time service reports a new day, it writes
    /// JiaFaLao(1200), stamps the date and returns that value. Otherwise the stored value comes
    /// back unchanged. HasMkEY is checked first because GetMi1Data alone would create the slot with
    /// JiaFaLao(0).
    /// </summary>
    public static string GetNextADWingLestTime()
    {
        if (!HasMkEY(Key_ADWingLeftTime))
        {//还没有,设置为1200默认
            string testMi = FaLaoHuHang.JiaFaLao(1200);
            SetNextADWingLestTime(testMi);
            SetLastDateTime(Key_ADWingLeftTime);
            return testMi;
        }
        if (GetisAfterDayByLastData(Key_ADWingLeftTime))//是今日第一次看广告
        {
            string testMi = FaLaoHuHang.JiaFaLao(1200);
            SetNextADWingLestTime(testMi);
            SetLastDateTime(Key_ADWingLeftTime);
            return testMi;
        }
        return GetMi1Data(Key_ADWingLeftTime);
    }
    public static void DeleteNextADWingLestTime()
    {
        ShanMkEY(Key_ADWingLeftTime, false);
        DeleteLastTimeKEY(Key_ADWingLeftTime, false);
    }

    private static string Key_IsRefreshEnterFever = GMKeys.K_XB_IREF;

    /// <summary>
    /// Raw key shared across user ids, and a missing key reads as false. SetIsRefreshEnterFever
    /// passes true for needSave, while DeleteIsRefreshEnterFever passes false.
    /// </summary>
    public static bool GetIsRefreshEnterFever()
    {
        return SunnyPlayerPrefs.HasKey(Key_IsRefreshEnterFever) && SunnyPlayerPrefs.GetBool(Key_IsRefreshEnterFever);
    }
    public static void SetIsRefreshEnterFever(bool isRfresh)
    {
        SunnyPlayerPrefs.SetBool(Key_IsRefreshEnterFever, isRfresh, true);
    }
    public static void DeleteIsRefreshEnterFever()
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsRefreshEnterFever, false);
    }

    #endregion

    #region 刷BOSS记录数据1
    private static string YouZhanChangBi { get { return GMKeys.K_XB_BC; } }
    private static string YouHeiMaoBi { get { return GMKeys.K_XB_DHC; } }
    private static string LeiJiYouHeiMaoBi { get { return GMKeys.K_XB_LDHC; } }
    private static string YouBaiMaoBi { get { return GMKeys.K_XB_BMC; } }

    /// <summary>
    /// These four currency values are plain per-user slots with no date stamps. Each slot that has
    /// never been read or written starts at JiaFaLao(0) on first read.
    /// </summary>
    public static void GaoZhanChangBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(YouZhanChangBi, GaoDianHuo, needSaveData);
    }

    public static string NaZhanChangBi()
    {
        return GetMi1Data(YouZhanChangBi);

    }
    public static void DeleteZhanChangBi()
    {
        ShanMkEY(YouZhanChangBi);
    }
    public static void GaoHeiMaoBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(YouHeiMaoBi, GaoDianHuo, needSaveData);
    }

    public static string NaHeiMaoBi()
    {
        return GetMi1Data(YouHeiMaoBi);

    }
    public static void DeleteHeiMaoBi()
    {
        ShanMkEY(YouHeiMaoBi);
    }

    public static void GaoLeiJiHeiMaoBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(LeiJiYouHeiMaoBi, GaoDianHuo, needSaveData);
    }

    public static string NaLeiJiHeiMaoBi()
    {
        return GetMi1Data(LeiJiYouHeiMaoBi);

    }
    public static void DeleteLeiJiHeiMaoBi()
    {
        ShanMkEY(LeiJiYouHeiMaoBi);
    }
    public static void GaoBaiMaoBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(YouBaiMaoBi, GaoDianHuo, needSaveData);
    }

    public static string NaBaiMaoBi()
    {
        return GetMi1Data(YouBaiMaoBi);

    }
    public static void DeleteBaiMaoBi()
    {
        ShanMkEY(YouBaiMaoBi);
    }
    #endregion

    #region   战斗得到的火币 boss 附加火币的状态
    private static string Key_CurGetZCBiByBattle = GMKeys.K_XB_BGC;
    public static void SetBattleGetCoin(string JiaMiCount)
    {
        SetMi1Data(Key_CurGetZCBiByBattle, JiaMiCount);
    }


    /// <summary>
    /// With checkDate true and a new day reported, the count is overwritten with JiaFaLao(0) and
    /// the stamp renewed before returning, so a second call the same day reads the stored value.
    /// With checkDate false the date is never consulted.
    /// </summary>
    public static string GetBattleGetCoin(bool checkDate)
    {
        if (checkDate && GetisAfterDayByLastData(Key_CurGetZCBiByBattle))
        {
            string addZero = FaLaoHuHang.JiaFaLao(0);
            SetMi1Data(Key_CurGetZCBiByBattle, addZero);
            SetLastDateTime(Key_CurGetZCBiByBattle);
            return addZero;
        }

        return GetMi1Data(Key_CurGetZCBiByBattle);
    }

    /// <summary>
    /// Removes both the count slot and its date stamp, so the next dated read starts with no stamp.
    /// </summary>
    public static void DeleteBattleGetCoin()
    {
        ShanMkEY(Key_CurGetZCBiByBattle);
        DeleteLastTimeKEY(Key_CurGetZCBiByBattle);
    }

    private static string Key_CurGetEtraZCBiByBattle = GMKeys.K_XB_BGE;
    public static void SetBattleGetExtraCoin(string JiaMiCount)
    {
        SetMi1Data(Key_CurGetEtraZCBiByBattle, JiaMiCount);
    }


    /// <summary>
    /// Has no date check of its own. The daily reset comes from GetTodayErWaiCangStatus(true),
    /// which zeroes this slot together with the status.
    /// </summary>
    public static string GetBattleGetExtraCoin()
    {

        return GetMi1Data(Key_CurGetEtraZCBiByBattle);
    }

    public static void DeleteBattleGetExtraCoin()
    {
        ShanMkEY(Key_CurGetEtraZCBiByBattle);
    }

    private static string Key_CurGetEtraZCBiState = GMKeys.K_XB_BGS;
    /// <summary>
    /// On a new day with checkDate true, both the status and the extra-coin slot are set to
    /// JiaFaLao(0), but only the status name is restamped. The extra-coin value therefore resets on
    /// the status's daily cycle.
    /// </summary>
    public static string GetTodayErWaiCangStatus(bool checkDate)
    {
        if (checkDate && GetisAfterDayByLastData(Key_CurGetEtraZCBiState))
        {
            string addZero = FaLaoHuHang.JiaFaLao(0);
            SetMi1Data(Key_CurGetEtraZCBiState, addZero);
            SetMi1Data(Key_CurGetEtraZCBiByBattle, addZero);

            SetLastDateTime(Key_CurGetEtraZCBiState);
            return addZero;
        }

        return GetMi1Data(Key_CurGetEtraZCBiState);
    }
    public static void SetTodayErWaiCangStatus(string status)
    {
        SetMi1Data(Key_CurGetEtraZCBiState, status);
    }
    public static void DeleteTodayErWaiCangStatus()
    {
        ShanMkEY(Key_CurGetEtraZCBiState);
        DeleteLastTimeKEY(Key_CurGetEtraZCBiState);
    }
    private static string Key_LastBattleAddCount = GMKeys.K_XB_LBAC;
    public static string GetLastBattleGetHuoBiCount(bool needSave)
    {
        return GetMi1Data(Key_LastBattleAddCount, needSave);
    }
    public static void SetLastBattleGetHuoBiCount(string countMi, bool needSave)
    {
        SetMi1Data(Key_LastBattleAddCount, countMi, needSave);
    }
    public static void DeleteLastBattleGetHuoBiCount(bool needSave)
    {
        ShanMkEY(Key_LastBattleAddCount, needSave);
    }

    private static string LastBattleSpecialRewardIsGet { get { return GMKeys.K_XB_LBSRIG; } }
    public static string GetLastBattleSpecialRewardIsGet(bool needSave)
    {
        return GetMi1Data(LastBattleSpecialRewardIsGet, needSave);
    }
    public static void SetLastBattleSpecialRewardIsGet(string countMi, bool needSave)
    {
        SetMi1Data(LastBattleSpecialRewardIsGet, countMi, needSave);
    }
    public static void DeleteLastBattleSpecialRewardIsGet(bool needSave)
    {
        ShanMkEY(LastBattleSpecialRewardIsGet, needSave);
    }
    #endregion 

    #region 保存数据方法2
    /// <summary>
    /// Removes the investment and piggy-bank user slots and the raw limited-sale keys. Start days
    /// and open flags are cleared only for ids 1 and 2. Their keys match what the setters build,
    /// because appending 1.ToString() and appending the int 1 give the same text. Purchase counts
    /// are cleared separately, per id, by DeleteSaleBuyTimes.
    /// </summary>
    public static void ClearSaleData()
    {
        ShanMkEY(key_CanTouZi);
        ShanMkEY(key_TouZiDaoJiShi);



        ShanMkEY(key_IsBuyCunQianGuan);
        ShanMkEY(key_CunQianGuanCoinCount);

        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleDaoJiShi, true);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleLastTime, true);

        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleStartDay + 1.ToString(), true);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleStartDay + 2.ToString(), true);


        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleOpenTimes + 1.ToString(), true);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleOpenTimes + 2.ToString(), true);

    }
    #endregion

    private static string key_CanTouZi = GMKeys.K_XB_TZ;
    private static string key_TouZiDaoJiShi = GMKeys.K_XB_TZST2;

    /// <summary>
    /// Without a stored slot it returns JiaFaLao of Random.Range(0, 5555), an int from 0 to 5554,
    /// and stores nothing, so repeated calls can return different values. SetIsBuyTouZi writes
    /// JiaFaLao(7777).
    /// </summary>
    public static string GetIsBuyTouZi()
    {
        if (HasMkEY(key_CanTouZi))
        {
            return GetMi1Data(key_CanTouZi);
        }
        return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 5555)); ;//没有这个key说明还没开始游戏中购买,默认返回一个火币不能购买
    }
    public static void SetIsBuyTouZi()
    {
        SetMi1Data(key_CanTouZi, FaLaoHuHang.JiaFaLao(7777)); ;//当前就不可购买了!
    }

    public static string GetTouZiDaoJiShi()
    {
        return GetMi1Data(key_TouZiDaoJiShi);
    }
    public static void SetTouZiDaoJiShi(string timeMi)
    {
        SetMi1Data(key_TouZiDaoJiShi, timeMi);
    }

    /// <summary>
    /// True once anything has been written to the countdown slot. That includes the JiaFaLao(0)
    /// default a GetTouZiDaoJiShi call creates.
    /// </summary>
    public static bool IsStartTouZi()
    {
        return HasMkEY(key_TouZiDaoJiShi);
    }

    private static string key_IsBuyCunQianGuan = GMKeys.K_XB_ICQG;
    private static string key_CunQianGuanCoinCount = GMKeys.K_XB_CQGC;
    /// <summary>
    /// A missing slot returns JiaFaLao(666) without storing it, so HasMkEY stays false until
    /// SetIsBuyCunQianGuan runs.
    /// </summary>
    public static string GetIsBuyCunQianGuan()
    {
        if (HasMkEY(key_IsBuyCunQianGuan))
        {
            return GetMi1Data(key_IsBuyCunQianGuan);
        }
        return FaLaoHuHang.JiaFaLao(666); ;//没有这个key说明还没开始游戏中购买,默认返回一个火币不能购买
    }
    public static void SetIsBuyCunQianGuan(string isBuy)
    {
        SetMi1Data(key_IsBuyCunQianGuan, isBuy);
    }

    /// <summary>
    /// Unlike the buy flag, the JiaFaLao(20000) default is written on first read, so later reads
    /// and HasMkEY see it.
    /// </summary>
    public static string GetCunQianCount()
    {
        if (!HasMkEY(key_CunQianGuanCoinCount))
        {
            string defaultCount = FaLaoHuHang.JiaFaLao(20000);
            SetCunQianCount(defaultCount);
            return defaultCount;
        }
        return GetMi1Data(key_CunQianGuanCoinCount);
    }
    public static void SetCunQianCount(string count)
    {
        SetMi1Data(key_CunQianGuanCoinCount, count);
    }


    private static string key_SaleGouMaiCiShu_ = GMKeys.K_XB_SBT_;
    private static string key_BuySaleDateTime_ = GMKeys.K_XB_BST_;
    /// <summary>
    /// The int id is appended by string concatenation; for example, id 2 gives prefix + "2".
    /// DeleteSaleBuyTimes clears both this slot and the matching stamp under key_BuySaleDateTime_ +
    /// id.
    /// </summary>
    public static string GetGouMaiCiShu(int id)
    {
        return GetMi1Data(key_SaleGouMaiCiShu_ + id);
    }

    public static void SetGouMaiCiShu(int id, string ciShu)
    {
        SetMi1Data(key_SaleGouMaiCiShu_ + id, ciShu);
    }

    public static void DeleteSaleBuyTimes(int id)
    {
        ShanMkEY(key_SaleGouMaiCiShu_ + id);
        DeleteLastTimeKEY(key_BuySaleDateTime_ + id);
    }
    //每日刷新购买次数(第二天是否刷新过)
    public static bool GetIsAfterLastBuySaleDateTime(int id)
    {
        // True when the time service reports a new day since SetLastBuySaleDateTime stamped this
        // id.
        return GetisAfterDayByLastData(key_BuySaleDateTime_ + id);
    }
    public static void SetLastBuySaleDateTime(int id)
    {
        SetLastDateTime(key_BuySaleDateTime_ + id);
    }
    //========限时促销
    private static string key_XianShiSaleDaoJiShi = GMKeys.K_XB_LSET;
    private static string key_XianShiSaleLastTime = GMKeys.K_XB_LSLT;
    public static void SetXianShiCuXiaoEndTime(string tickMi, bool needSave)
    {
        SetMi1Data(key_XianShiSaleDaoJiShi, tickMi, needSave);
    }
    public static string GetXianShiCuXiaoEndTime(bool needSave)
    {
        return GetMi1Data(key_XianShiSaleDaoJiShi, needSave);
    }
    /// <summary>
    /// The last time is stored as a raw long under a shared key, unlike the end time, which goes
    /// through SetMi1Data.
    /// </summary>
    public static void SetXianShiCuXiaoLastTime(long tick, bool needSave)
    {
        PreviewLabs.SunnyPlayerPrefs.SetLong(key_XianShiSaleLastTime, tick, needSave);
    }
    public static long GetXianShiCuXiaoLastTime()
    {
        return PreviewLabs.SunnyPlayerPrefs.GetLong(key_XianShiSaleLastTime);
    }
    /// <summary>
    /// True if either the user-specific end-time slot or the raw last-time key exists. A
    /// GetXianShiCuXiaoEndTime call on its own creates the end-time slot.
    /// </summary>
    public static bool HaveLimitCuXiaoTimes()
    {
        return HasMkEY(key_XianShiSaleDaoJiShi) || SunnyPlayerPrefs.HasKey(key_XianShiSaleLastTime);
    }
    private static string key_XianShiSaleStartDay = GMKeys.K_XB_LSST_;
    /// <summary>
    /// Start days and open flags use raw keys with the id appended, so every user id in the store
    /// shares them. ClearSaleData removes them for ids 1 and 2.
    /// </summary>
    public static void SetXianShiSaleStartDay(int id, int day, bool needSave)
    {
        SunnyPlayerPrefs.SetInt(key_XianShiSaleStartDay + id, day, needSave);
    }
    public static int GetXianShiSaleStartDay(int id)
    {
        return SunnyPlayerPrefs.GetInt(key_XianShiSaleStartDay + id);
    }


    private static string key_XianShiSaleOpenTimes = GMKeys.K_XB_LSOT_;
    public static void SetXianShiSaleIsOpen(int id, bool isOpen, bool needSave)
    {
        SunnyPlayerPrefs.SetBool(key_XianShiSaleOpenTimes + id, isOpen, needSave);
    }
    public static bool GetXianShiSaleIsOpen(int id)
    {
        return SunnyPlayerPrefs.GetBool(key_XianShiSaleOpenTimes + id);
    }
}
