/// <summary>
/// Keeps one game feature's saved state in SunnyPlayerPrefs through static get, set and delete
/// wrappers, each group built around one key from GMKeys. Three storage paths are used: plain prefs
/// calls for bools, ints and longs; the ITimeService from JinxServiceFactory for per-key timestamps
/// and day checks; and the SetMi1Data, GetMi1Data, HasMkEY and ShanMkEY group, which stores
/// caller-supplied strings under a key made by FaLaoHuHang.JiaFaLao from the base key plus the
/// current Jinx user id. Several daily values combine two paths on one base key: when
/// IsAfterLastTime holds for the key's timestamp, the value is replaced by a default and the
/// timestamp renewed. Getters on the user-bound path can write, because a missing entry is created
/// with a default before it is returned.
/// </summary>
public class WuSuoPuDataService
{

    /// <summary>
    /// The service is fetched from the factory on every access, not cached, so each helper below
    /// asks JinxServiceFactory again.
    /// </summary>
    static ITimeService mTimeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }

    /// <summary>
    /// Base key for the feature start timestamp, used by ActiveEvent, GetHuoDongIsStart,
    /// GetActiveTime, GetStartDays and DeleteActiveTime.
    /// </summary>
    private static string HuoStartTimes
    {
        get
        {
            return GMKeys.K_WSP_ST;
        }
    }

    /// <summary>
    /// Prefix only: an exchange id is appended, so each id gets its own user-bound entry.
    /// </summary>
    static string Key_YiDuiHuan = GMKeys.K_WSP_ISDH_;

    static string Key_IsJinRuGuoHuoDong { get { return GMKeys.K_WSP_IN; } }
    /// <summary>
    /// Prefix to which the WuSuoPuJiNengType member name from ToString is appended, giving one
    /// stored level per skill type.
    /// </summary>
    static string Key_JiNengLevel { get { return GMKeys.K_WSP_JNL_; } }//加密string

    /// <summary>
    /// Used only as a timestamp key in the time service; no value is stored under it.
    /// </summary>
    static string Key_isTry_BattleColth { get { return GMKeys.K_WSP_BSC; } }//记录时间

    /// <summary>
    /// Plain prefs key, not bound to the user id, so the flag is shared across users on this
    /// device.
    /// </summary>
    static string Key_IsShowFeverGuide { get { return GMKeys.K_WSP_ISFG; } }


    /// <summary>
    /// Hands the start key and the callback to SetLastDateTimeOnlyOnece; what repeat calls do and
    /// when onAcitve runs are decided inside ITimeService.
    /// </summary>
    public static void ActiveEvent(System.Action onAcitve)
    {
        mTimeService.SetLastDateTimeOnlyOnece(HuoStartTimes, onAcitve);
    }
    /// <summary>
    /// True while the start key has a timestamp, so it stays true until DeleteActiveTime removes
    /// it.
    /// </summary>
    public static bool GetHuoDongIsStart()
    {
        return GetHaveLastDateTime(HuoStartTimes);
    }
    /// <summary>
    /// Reads the timestamp whether or not one was stored, so pair it with GetHuoDongIsStart.
    /// </summary>
    public static System.DateTime GetActiveTime()
    {
        return GetLastDateTime(HuoStartTimes);
    }

    /// <summary>
    /// Calls the one-argument DistanceDayLastTime overload, whereas the private helper further down
    /// passes false as a second argument.
    /// </summary>
    public static int GetStartDays()
    {
        return mTimeService.DistanceDayLastTime(HuoStartTimes);
    }
    public static void DeleteActiveTime(bool needSave)
    {
        DeleteLastTimeKEY(HuoStartTimes, needSave);
    }

    /// <summary>
    /// Same once-only setter as ActiveEvent, but on the separate entered-event key.
    /// </summary>
    public static void SetJinRuHuoDongTime(System.Action onSet)
    {
        mTimeService.SetLastDateTimeOnlyOnece(Key_IsJinRuGuoHuoDong, onSet);
    }
    public static void DeleteJinRuHuoDongTime(bool needSave)
    {
        DeleteLastTimeKEY(Key_IsJinRuGuoHuoDong, needSave);
    }

    /// <summary>
    /// 增加技能等級
    /// </summary>
    /// <param name="curShuXingType"></param>
    /// <param name="GaoDianHuo"></param>
    public static void ZengJiNengLevel(WuSuoPuJiNengType curShuXingType, string GaoDianHuo, bool needSave)
    {
        // GaoDianHuo is stored as given; only the storage key goes through JiaFaLao, so the caller
        // supplies the already formed string.
        SetMi1Data(Key_JiNengLevel + curShuXingType.ToString(), GaoDianHuo, needSave);
    }

    public static string NaJiNengLevel(WuSuoPuJiNengType curShuXingType, bool needSave)
    {
        // A first read for a skill type creates the entry with the JiaFaLao(0) default, saved
        // according to needSave.
        return GetMi1Data(Key_JiNengLevel + curShuXingType.ToString(), needSave);
    }

    /// <summary>
    /// 删除技能
    /// </summary>
    /// <param name="jiNengType"></param>
    public static void DeleteJiNengLevel(WuSuoPuJiNengType jiNengType, bool needSave)
    {
        // Removes this type's user-bound entry; the next NaJiNengLevel for it creates the default
        // again.
        ShanMkEY(Key_JiNengLevel + jiNengType.ToString(), needSave);
    }


    //================================ 员工 =============================
    #region 员工


    public static bool GetIsTryClothToday()
    {
        // No timestamp means the clothing was never tried, so the answer is false.
        if (!GetHaveLastDateTime(Key_isTry_BattleColth))//没有数据
        {
            return false;
        }
        // When IsAfterLastTime holds for the stored time, it is not treated as today, so the
        // answer is again false.
        if (GetisAfterDayByLastData(Key_isTry_BattleColth))//之前试过可以
        {
            return false;
        }
        // Only a stored timestamp that fails the IsAfterLastTime check yields true.
        return true;
    }

    public static void SetIsTryClothToday(bool needSave)
    {
        // Stamps the key in the time service; GetIsTryClothToday reads this stamp.
        SetLastDateTime(Key_isTry_BattleColth, needSave);
    }

    public static void DeleteIsTryClothToday(bool needSave)
    {
        DeleteLastTimeKEY(Key_isTry_BattleColth, needSave);
    }
    #endregion

    #region FeverGuide
    public static bool GetIsShowFeverGuide()
    {
        // A missing key reads as false.
        return PreviewLabs.SunnyPlayerPrefs.GetBool(Key_IsShowFeverGuide, false);
    }

    public static void SetIsShowFeverGuide(bool isShow, bool refreshData)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_IsShowFeverGuide, isShow, refreshData);
    }

    public static void DeleteIsShowFeverGuide(bool refreshData)
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(Key_IsShowFeverGuide, refreshData);
    }
    #endregion


    //=============================================================时间 操作类===================
    //=============================================================时间===================
    static void SetLastDateTime(string Key, bool needSave)
    {
        // These wrappers pass raw base keys to ITimeService; none of them binds the key to the
        // user id as the Mi helpers below do.
        mTimeService.SetLastDateTime(Key, needSave);
    }
    static System.DateTime GetLastDateTime(string key)//获取保存的时间 要判空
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

    static int DistanceDayLastTime(string Key)
    {
        // Passes false as the second argument, unlike GetStartDays, which uses the one-argument
        // form.
        return mTimeService.DistanceDayLastTime(Key, false);
    }

    static void DeleteLastTimeKEY(string Key, bool needSave)
    {
        mTimeService.DeletLastTimeKEY(Key, needSave);
    }


    static bool GetStartTimeMi(string Key, out string JiaMTicks)
    {
        // The key is passed raw, and the out string comes straight from ITimeService.GetStartTime.
        return mTimeService.GetStartTime(Key, out JiaMTicks);
    }
    static void SetStartTimeMi(string Key)
    {
        // The save flag is always true here; the caller cannot defer saving.
        mTimeService.SetStartTime(Key, true);
    }


    static string GetCurPassTimeBySaveKey(string StartTimeKey)
    {
        return mTimeService.GetCurPassTimeBySaveKey(StartTimeKey);
    }



    //=============================================================加密解密操作类

    static void SetMi1Data(string kk, string JiaMiC, bool needSave)//kk 2
    {
        // Each user-bound write first fetches the current Jinx user id, so the same base key holds
        // a separate value for each user.
        var curjinx = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty id or the literal "-1" stops the write with an error log; nothing is stored.
        if (string.IsNullOrEmpty(curjinx) || "-1".Equals(curjinx))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // JiaMiC is stored unchanged; only the key, base key plus user id, passes through
        // JiaFaLao.
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao(kk + curjinx), JiaMiC, needSave);
    }
    static string GetMi1Data(string kk, bool needSave, string defVal = "")
    {
        // Builds the key by the same rule as SetMi1Data, so a read finds what a write with the
        // same kk stored.
        var curjinx = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // With no usable id this returns an empty string, not the default, and writes nothing.
        if (string.IsNullOrEmpty(curjinx) || "-1".Equals(curjinx))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string Key = FaLaoHuHang.JiaFaLao(kk + curjinx);
        // A missing entry is created here, so a read can also be a write, and needSave is passed
        // to that write.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key))
        {
            // A null or empty defVal falls back to JiaFaLao(0); for example NaGuaJiBi(false) for a
            // new user stores and returns JiaFaLao(0) under that user's key.
            if (string.IsNullOrEmpty(defVal))
            {
                defVal = FaLaoHuHang.JiaFaLao(0);
            }

            // Passes kk rather than the derived Key, because SetMi1Data builds the user-bound key
            // itself.
            SetMi1Data(kk, defVal, needSave);
            
            return defVal;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(Key);
    }
    /// <summary>
    /// Returns false both for a missing user id and for a missing entry, and never creates a
    /// default, which is why callers use it before GetMi1Data.
    /// </summary>
    static bool HasMkEY(string kk)
    {
        var curjinx = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(curjinx) || "-1".Equals(curjinx))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return false;
        }
        return PreviewLabs.SunnyPlayerPrefs.HasKey(FaLaoHuHang.JiaFaLao(kk + curjinx));
    }
    static void ShanMkEY(string kk, bool needSave)
    {
        var curjinx = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(curjinx) || "-1".Equals(curjinx))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
        }
        // The delete uses the same user-bound key rule, with needSave passed through.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao(kk + curjinx), needSave);
    }

    #region 存储 随机产生的兑换奖励 ID
    public static string YiDuiHuanJiangLi(int ID, bool needSave)
    {
        // For example ID 3 reads the entry built from Key_YiDuiHuan + "3" and the user id,
        // creating the JiaFaLao(0) default on first read.
        return GetMi1Data(Key_YiDuiHuan + ID.ToString(), needSave);
    }

    public static void SetYiDuiHuanJiangLi(int ID, string valueMi, bool needSaveData)
    {
        // valueMi is stored as given under this id's own entry.
        SetMi1Data(Key_YiDuiHuan + ID.ToString(), valueMi, needSaveData);
    }

    public static void DeleteYiDuiHuanJiangLi(int ID, bool needSave)
    {
        // Removes only this id's entry; other exchange ids keep theirs.
        ShanMkEY(Key_YiDuiHuan + ID.ToString(), needSave);
    }
    #endregion

    /// <summary>
    /// Plain prefs key, not bound to the user id.
    /// </summary>
    static string Key_FinishDuiHuan = GMKeys.K_WSP_FDH;

    public static bool GetIsFinishDuiHuan()
    {
        // The HasKey guard makes a never-set flag read as false.
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_FinishDuiHuan) && PreviewLabs.SunnyPlayerPrefs.GetBool(Key_FinishDuiHuan);
    }

    public static void SetIsFinishDuiHuan(bool isFinish, bool needSaveData)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_FinishDuiHuan, isFinish, needSaveData);
    }


    public static void DeleteIsFinishDuiHuan(bool needSave)
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(Key_FinishDuiHuan, needSave);
    }

    //老板离线奖励

    static string Key_LastGetGuaJiShouYiTime = GMKeys.K_WSP_GJSYT;//为了计算上次领取离线收益时间记录的时间，在切换场景前最 会 重设置。
    /// <summary>
    /// 获取最终领取离线收益时间
    /// </summary>
    public static string GetLastGetGuaJiShouYiTime(bool needSave)
    {
        // Returns the caller-formed time string; a first read initialises it to the JiaFaLao(0)
        // default.
        return GetMi1Data(Key_LastGetGuaJiShouYiTime, needSave);
    }
    /// <summary>
    /// 设置最终领取离线收益时间
    /// </summary>

    public static void SetLastGetGuaJiShouYiTime(string miTick, bool needSave)
    {
        // miTick is stored as given; this key has no time-service stamp of its own.
        SetMi1Data(Key_LastGetGuaJiShouYiTime, miTick, needSave);
    }
    /// <summary>
    /// 删除最终领取离线收益时间
    /// </summary>
    public static void DeleteLastGetGuaJiShouYiTime(bool needSave)
    {
        ShanMkEY(Key_LastGetGuaJiShouYiTime, needSave);
    }


    //信蝇转盘

    static string Key_WuSuoPu_XinNeng = GMKeys.K_WSP_XN;
    /// <summary>
    /// 获取最终信蝇转盘时间
    /// </summary>
    public static string GetLastGetXinNengShouYiTime(bool needSave)
    {
        // Same first-read default rule as the other user-bound getters.
        return GetMi1Data(Key_WuSuoPu_XinNeng, needSave);
    }
    /// <summary>
    /// 设置最终信蝇转盘时间
    /// </summary>

    public static void SetLastGetXinNengShouYiTime(string miTick, bool needSave)
    {
        SetMi1Data(Key_WuSuoPu_XinNeng, miTick, needSave);
    }
    /// <summary>
    /// 删除最终信蝇转盘时间
    /// </summary>
    public static void DeleteLastGetXinNengShouYiTime(bool needSave)
    {
        ShanMkEY(Key_WuSuoPu_XinNeng, needSave);
    }


    //=====================Feaver 开启=========================

    static string Key_BuyXinNengTimes = GMKeys.K_WSP_BXNT;//AD时间

    /// <summary>
    /// This base key serves two stores: the count lives under the user-bound key and the reset date
    /// under the raw key in the time service.
    /// </summary>
    public static string GetBuyXinNengTimes(bool needSave)
    {
        return GetMi1Data(Key_BuyXinNengTimes, needSave);
    }

    public static void SetBuyXinNengTimes(string miTimes, bool needSave)
    {
        SetMi1Data(Key_BuyXinNengTimes, miTimes, needSave);
    }

    public static void DeleteBuyXinNengTimes(bool needSave)
    {
        ShanMkEY(Key_BuyXinNengTimes, needSave);
    }

    public static bool GetNeedResetBuyXinNengTimesDate()
    {
        // Only reports; resetting the count and restamping are left to the caller through
        // SetBuyXinNengTimes and SetLastResetBuyXinNengTimesDate.
        return GetisAfterDayByLastData(Key_BuyXinNengTimes);
    }

    public static void SetLastResetBuyXinNengTimesDate(bool needSave)
    {
        // Stamps the time-service side of the shared key; the stored count is left untouched.
        SetLastDateTime(Key_BuyXinNengTimes, needSave);
    }

    public static void DeleteLastResetBuyXinNengTimesDate(bool needSave)
    {
        DeleteLastTimeKEY(Key_BuyXinNengTimes, needSave);
    }



    /// <summary>
    /// Value is written in the caller's string form; HasFeverEndTime tests for it without creating
    /// a default.
    /// </summary>
    static string Key_FeverEndTime = GMKeys.K_WSP_FST;//AD时间

    public static string GetFeverEndTime(bool needSave)//Mi的
    {
        return GetMi1Data(Key_FeverEndTime, needSave);
    }

    public static void SetFeverEndTime(string miTick, bool needSave)//传Mi的
    {
        SetMi1Data(Key_FeverEndTime, miTick, needSave);
    }
    public static bool HasFeverEndTime()
    {
        // Uses HasMkEY, so unlike GetFeverEndTime it does not create a default entry.
        return HasMkEY(Key_FeverEndTime);
    }
    public static void DeleteFeverEndTime(bool needSave)
    {
        ShanMkEY(Key_FeverEndTime, needSave);
    }

    /// <summary>
    /// User-bound value key with no time-service stamp; the getter and setter below pass strings
    /// through.
    /// </summary>
    static string Key_FeverCanOpenTime = GMKeys.K_WSP_LFOT;//ADD日期

    public static string GetNextFeverCanOpenTime(bool needSave)//获取文档里的 时间
    {
        return GetMi1Data(Key_FeverCanOpenTime, needSave);
    }

    public static void SetNextFeverCanOpenTime(string miTick, bool needSave)//文档的 时间传累
    {
        SetMi1Data(Key_FeverCanOpenTime, miTick, needSave);
    }

    public static void DeleteNextFeverCanOpenTime(bool needSave)
    {
        ShanMkEY(Key_FeverCanOpenTime, needSave);
    }


    /// <summary>
    /// Multiplier kept as a caller-formed string under the user-bound key.
    /// </summary>
    static string Key_FeverMultiple = GMKeys.K_WSP_FM;

    public static string GetFeverMultiple(bool needSave)//Mi的
    {
        // A first read stores and returns the JiaFaLao(0) default.
        return GetMi1Data(Key_FeverMultiple, needSave);
    }

    public static void SetFeverMultiple(string miMultiple, bool needSave)//传Mi的
    {
        SetMi1Data(Key_FeverMultiple, miMultiple, needSave);
    }
    public static void DeleteFeverMultiple(bool needSave)
    {
        ShanMkEY(Key_FeverMultiple, needSave);
    }

    //=====================FeaverTen 开启=========================

    static string Key_FeverTenEndTime = GMKeys.K_WSP_FTST;//AD时间

    public static string GetFeverTenEndTime(bool needSave)//Mi的
    {
        // Same first-read default rule; HasTenEndTime is the check that does not create an entry.
        return GetMi1Data(Key_FeverTenEndTime, needSave);
    }

    public static void SetFeverTenEndTime(string miTick, bool needSave)//传Mi的
    {
        SetMi1Data(Key_FeverTenEndTime, miTick, needSave);
    }
    public static void DeleteFeverTenEndTime(bool needSave)
    {
        ShanMkEY(Key_FeverTenEndTime, needSave);
    }

    static string Key_FeverTenCanOpenTime = GMKeys.K_WSP_LFTOT;//ADD日期

    public static string GetFeverTenOpenTimes(bool needSave)//获取文档里的 时间
    {
        return GetMi1Data(Key_FeverTenCanOpenTime, needSave);
    }

    public static void SetFeverTenOpenTimes(string miTimes, bool needSave)//文档的 时间传累
    {
        // The value write passes false and only the timestamp write gets needSave, so one save
        // request at the end covers both.
        SetMi1Data(Key_FeverTenCanOpenTime, miTimes, false);
        // Stamps the same base key in the time service; GetIsAfterLastFeverTenOpenDate checks this
        // stamp.
        SetLastDateTime(Key_FeverTenCanOpenTime, needSave);
    }
    public static bool GetIsAfterLastFeverTenOpenDate()
    {
        return GetisAfterDayByLastData(Key_FeverTenCanOpenTime);
    }
    public static void DeleteNextFeverTenCanOpenTime(bool needSave)
    {
        // Same order as the setter: the first delete defers saving and the second carries
        // needSave.
        ShanMkEY(Key_FeverTenCanOpenTime, false);
        DeleteLastTimeKEY(Key_FeverTenCanOpenTime, needSave);
    }

    static string Key_TenEndTime = GMKeys.K_WSP_TST;//AD时间

    public static string GetTenEndTime(bool needSave)//Mi的
    {
        return GetMi1Data(Key_TenEndTime, needSave);
    }

    public static void SetTenEndTime(string miTick, bool needSave)//传Mi的
    {
        SetMi1Data(Key_TenEndTime, miTick, needSave);
    }
    public static bool HasTenEndTime()
    {
        // Uses HasMkEY, so checking does not create the default that GetTenEndTime would.
        return HasMkEY(Key_TenEndTime);
    }
    public static void DeleteTenEndTime(bool needSave)
    {
        ShanMkEY(Key_TenEndTime, needSave);
    }

    static string Key_TenCanOpenTime = GMKeys.K_WSP_LTOT;//ADD日期

    public static string GetTenOpenTimes(bool needSave)//获取文档里的 时间
    {
        return GetMi1Data(Key_TenCanOpenTime, needSave);
    }

    public static void SetTenOpenTimes(string miTimes, bool needSave)//文档的 时间传累
    {
        // Value first with saving deferred, then the stamp with needSave, as in
        // SetFeverTenOpenTimes.
        SetMi1Data(Key_TenCanOpenTime, miTimes, false);
        SetLastDateTime(Key_TenCanOpenTime, needSave);
    }
    public static bool GetIsAfterLastTenOpenDate()
    {
        // Reads only the stamp set by SetTenOpenTimes; the stored count is not consulted.
        return GetisAfterDayByLastData(Key_TenCanOpenTime);
    }
    public static void DeleteNextTenCanOpenTime(bool needSave)
    {
        ShanMkEY(Key_TenCanOpenTime, false);
        // Removes both halves of the shared key, saving only on the second.
        DeleteLastTimeKEY(Key_TenCanOpenTime, needSave);
    }

    static string Key_ADWingLeftTime = GMKeys.K_WSP_AWLT;

    public static void SetNextADWingLestTime(string timeMi, bool needSave)
    {
        SetMi1Data(Key_ADWingLeftTime, timeMi, needSave);
    }

    public static void RefreshNextADWingLestTime(bool needSave)
    {
        // Every call ends by storing JiaFaLao(1200); the day check only decides whether the
        // timestamp is renewed.
        int LeftCountDown = 1200;
        if (GetisAfterDayByLastData(Key_ADWingLeftTime))//超过1天
        {
            LeftCountDown = 1200;
            // The stamp defers saving and leaves needSave to the value write that follows.
            SetLastDateTime(Key_ADWingLeftTime, false);
        }
        SetNextADWingLestTime(FaLaoHuHang.JiaFaLao(LeftCountDown), needSave);
    }

    public static string GetNextADWingLestTime(bool needSave)
    {
        // First access stores the JiaFaLao(1200) default and stamps the key, so later day checks
        // have a reference time.
        if (!HasMkEY(Key_ADWingLeftTime))//没有存储过时间的时候
        {
            string defaultMi = FaLaoHuHang.JiaFaLao(1200);
            SetNextADWingLestTime(defaultMi, false);
            SetLastDateTime(Key_ADWingLeftTime, needSave);
            return defaultMi;
        }
        // When IsAfterLastTime holds, the value is reset to the same default and the stamp moved,
        // so a value saved on an earlier day does not carry over.
        if (GetisAfterDayByLastData(Key_ADWingLeftTime))//上次时间大于1天
        {
            string defaultMi = FaLaoHuHang.JiaFaLao(1200);
            SetNextADWingLestTime(defaultMi, false);//设置时长
            SetLastDateTime(Key_ADWingLeftTime, needSave);//重新设置时间为今天
            return defaultMi;
        }
        return GetMi1Data(Key_ADWingLeftTime, needSave);//看广告的时候 不需要更新上次时间 直接
    }

    public static void DeleteNextADWingLestTime(bool needSave)
    {
        // Clears value and stamp; the next GetNextADWingLestTime then takes the first-access
        // branch.
        ShanMkEY(Key_ADWingLeftTime, false);
        DeleteLastTimeKEY(Key_ADWingLeftTime, needSave);
    }


    //黄币转钞票
    static string Key_CurGetZCBiByBattle = GMKeys.K_WSP_BGC;//已经获得的钞票数量。，day14钱币x2 存Bi里。day29 只存钱币

    /// <summary>
    /// 战斗获得归档，单位是币Bi (day29之后 也是币)
    /// </summary>
    /// <param name="JiaMiCount"></param>
    public static void SetBattleGetCoin(string JiaMiCount, bool needSave)
    {
        // JiaMiCount is stored as given; the daily reset in GetBattleGetCoin replaces it.
        SetMi1Data(Key_CurGetZCBiByBattle, JiaMiCount, needSave);
    }
    public static string GetBattleGetCoin(bool checkDate, bool needSave)
    {
        // With checkDate false the day test is skipped and whatever is stored is returned.
        if (checkDate && GetisAfterDayByLastData(Key_CurGetZCBiByBattle))//需要重设数据
        {
            string defaultMi = FaLaoHuHang.JiaFaLao(0);
            // Stamp first with saving deferred, then the zero write carries needSave; the returned
            // string is the one just stored.
            SetLastDateTime(Key_CurGetZCBiByBattle, false);
            SetMi1Data(Key_CurGetZCBiByBattle, defaultMi, needSave);
            return defaultMi;
        }
        return GetMi1Data(Key_CurGetZCBiByBattle, needSave);
    }
    public static void DeleteBattleGetCoin(bool needSave)
    {
        ShanMkEY(Key_CurGetZCBiByBattle, false);
        // Value and stamp are removed together, saving only on the second call.
        DeleteLastTimeKEY(Key_CurGetZCBiByBattle, needSave);
    }

    /// <summary>
    /// This extra amount has no stamp of its own; GetTodayErWaiCangStatus resets it on a day
    /// change.
    /// </summary>
    static string Key_CurGetEtraZCBiByBattle = GMKeys.K_WSP_BGE;

    /// <summary>
    /// 币Bi
    /// </summary>
    /// <param name="JiaMiCount"></param>
    public static void SetBattleGetExtraCoin(string JiaMiCount, bool needSave)
    {
        SetMi1Data(Key_CurGetEtraZCBiByBattle, JiaMiCount, needSave);
    }
    /// <summary>
    /// 获取的币Bi
    /// </summary>
    /// <param name="needSave"></param>
    /// <returns></returns>
    public static string GetBattleGetExtraCoin(bool needSave)
    {
        // Reads without a day check, so its reset depends on GetTodayErWaiCangStatus being called
        // with checkDate true.
        return GetMi1Data(Key_CurGetEtraZCBiByBattle, needSave);
    }

    public static void DeleteBattleGetExtraCoin(bool needSave)
    {
        ShanMkEY(Key_CurGetEtraZCBiByBattle, needSave);
    }

    static string Key_CurGetEtraZCBiState = GMKeys.K_WSP_BGS; //之前领取的额外挂机钱币状态 第一次为空 1已经领取 0未领取  -1过期   

    public static string GetTodayErWaiCangStatus(bool checkDate, bool needSave)
    {
        if (checkDate)
        {
            // A day change resets both the status and the extra battle coin amount to JiaFaLao(0),
            // and only the final stamp carries needSave.
            if (GetisAfterDayByLastData(Key_CurGetEtraZCBiState))//跨天所有记录 全部清空
            {
                string defaultMi = FaLaoHuHang.JiaFaLao(0);
                SetMi1Data(Key_CurGetEtraZCBiState, defaultMi, false);
                SetMi1Data(Key_CurGetEtraZCBiByBattle, defaultMi, false);
                SetLastDateTime(Key_CurGetEtraZCBiState, needSave);
                return defaultMi;
            }
        }
        // Without checkDate, or with no day change, this is a plain read with the first-read
        // default.
        return GetMi1Data(Key_CurGetEtraZCBiState, needSave);
    }
    /// <summary>
    /// 歸檔0：沒有看廣告；1：看了廣告；2：領取了
    /// </summary>
    /// <param name="status"></param>
    /// <param name="needSave"></param>
    public static void SetTodayErWaiCangStatus(string status, bool needSave)
    {
        // The status string is stored as given, without a date stamp; only the day-check branch of
        // the getter stamps this key.
        SetMi1Data(Key_CurGetEtraZCBiState, status, needSave);
    }
    public static void DeleteTodayErWaiCangStatus(bool needSave)
    {
        ShanMkEY(Key_CurGetEtraZCBiState, false);
        // The stamp is removed too, so the next day check starts with no reference time.
        DeleteLastTimeKEY(Key_CurGetEtraZCBiState, needSave);
    }




    //领取战斗之球
    static string LastBattleAddCount { get { return GMKeys.K_WSP_LBAC; } }

    public static string GetLastBattleGetHuoBiCount(bool needSave)
    {
        // First read creates the JiaFaLao(0) default, like the other user-bound getters.
        return GetMi1Data(LastBattleAddCount, needSave);
    }
    public static void SetLastBattleGetHuoBiCount(string countMi, bool needSave)
    {
        SetMi1Data(LastBattleAddCount, countMi, needSave);
    }
    public static void DeleteLastBattleGetHuoBiCount(bool needSave)
    {
        ShanMkEY(LastBattleAddCount, needSave);
    }



    //领取特别之球
    static string LastBattleSpecialRewardIsGet { get { return GMKeys.K_WSP_LBSRIG; } }

    public static string GetLastBattleSpecialRewardIsGet(bool needSave)
    {
        // Despite the flag-like name the value is a caller-formed string, defaulting to
        // JiaFaLao(0).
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



    /// <summary>
    /// Key for one user-bound currency value; the Gao, Na and Delete methods below set, read and
    /// remove it.
    /// </summary>
    static string YouZhanChangBi { get { return GMKeys.K_WSP_BC; } }


    public static void GaoZhanChangBi(string GaoDianHuo, bool needSaveData)
    {
        // GaoDianHuo is stored unchanged; no day check or stamp applies to this key.
        SetMi1Data(YouZhanChangBi, GaoDianHuo, needSaveData);
    }

    public static string NaZhanChangBi(bool needSave)
    {
        return GetMi1Data(YouZhanChangBi, needSave);
    }

    public static void DeleteZhanChangBi(bool needSave)
    {
        ShanMkEY(YouZhanChangBi, needSave);
    }



    static string YouGuaJiBi { get { return GMKeys.K_WSP_GJB; } }


    public static void GaoGuaJiBi(string GaoDianHuo, bool needSaveData)
    {
        SetMi1Data(YouGuaJiBi, GaoDianHuo, needSaveData);
    }

    /// <summary>
    /// defVal is forwarded, so the caller chooses what a first read stores instead of JiaFaLao(0).
    /// </summary>
    public static string NaGuaJiBi(bool needSave, string defVal = "")
    {
        return GetMi1Data(YouGuaJiBi, needSave, defVal);
    }

    public static void DeleteGuaJiBi(bool needSave)
    {
        ShanMkEY(YouGuaJiBi, needSave);
    }


    //leiji

    static string LeiJiYouGuaJiBi { get { return GMKeys.K_WSP_LGJB; } }


    /// <summary>
    /// needSaveData defaults to true here, unlike most setters above.
    /// </summary>
    public static void GaoLeiJiGuaJiBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(LeiJiYouGuaJiBi, GaoDianHuo, needSaveData);
    }

    public static string NaLeiJiGuaJiBi(bool needSave, string defVal = "")
    {
        // Same forwarded-default rule as NaGuaJiBi, but on the accumulated key.
        return GetMi1Data(LeiJiYouGuaJiBi, needSave, defVal);
    }

    public static void DeleteLeiJiGuaJiBi(bool needSave)
    {
        ShanMkEY(LeiJiYouGuaJiBi, needSave);
    }



    //xin



    static string YouXinNengBi { get { return GMKeys.K_WSP_XNB; } }


    public static void GaoXinNengBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(YouXinNengBi, GaoDianHuo, needSaveData);
    }

    public static string NaXinNengBi(bool needSave, string defVal = "")
    {
        // defVal is forwarded to GetMi1Data as in NaGuaJiBi.
        return GetMi1Data(YouXinNengBi, needSave,defVal);
    }

    public static void DeleteXinNengBi(bool needSave)
    {
        ShanMkEY(YouXinNengBi, needSave);
    }



    //xin2



    static string YouDuiHuanBi { get { return GMKeys.K_WSP_BMC; } }


    public static void GaoDuiHuanBi(string GaoDianHuo, bool needSaveData = true)
    {
        SetMi1Data(YouDuiHuanBi, GaoDianHuo, needSaveData);
    }

    public static string NaDuiHuanBi(bool needSave)
    {
        // No defVal parameter, so a first read always stores JiaFaLao(0).
        return GetMi1Data(YouDuiHuanBi, needSave);
    }

    public static void DeleteDuiHuanBi(bool needSave)
    {
        ShanMkEY(YouDuiHuanBi, needSave);
    }


    // 存钱罐

    static string key_CanTouZi = GMKeys.K_WSP_TZ;

    /// <summary>
    /// This key's presence is what IsStartTouZi reports.
    /// </summary>
    static string key_TouZiDaoJiShi = GMKeys.K_WSP_TZST2;

    /// <summary>
    /// Read through HasMkEY first, so a missing entry is never created by GetIsBuyCunQianGuan.
    /// </summary>
    static string key_IsBuyCunQianGuan = GMKeys.K_WSP_ICQG;


    /// <summary>
    /// A first read stores a starting amount instead of zero; see GetCunQianCount.
    /// </summary>
    static string key_CunQianGuanCoinCount = GMKeys.K_WSP_CQGC;

    /// <summary>
    /// Prefix; the sale id is appended for each purchase count.
    /// </summary>
    static string key_SaleGouMaiCiShu_ = GMKeys.K_WSP_SBT_;

    /// <summary>
    /// Prefix for per-sale timestamps kept in the time service.
    /// </summary>
    static string key_BuySaleDateTime_ = GMKeys.K_WSP_BST_;


    /// <summary>
    /// Same base key is written through SetMi1Data and tested through plain prefs in
    /// HaveLimitCuXiaoTimes.
    /// </summary>
    static string key_XianShiSaleDaoJiShi = GMKeys.K_WSP_LSET;

    static string key_XianShiSaleLastTime = GMKeys.K_WSP_LSLT;

    /// <summary>
    /// Plain prefs prefix with the sale id appended, holding an int day.
    /// </summary>
    static string key_XianShiSaleStartDay = GMKeys.K_WSP_LSST_;

    /// <summary>
    /// Plain prefs prefix with the sale id appended, holding a bool.
    /// </summary>
    static string key_XianShiSaleOpenTimes = GMKeys.K_WSP_LSOT_;


    /// <summary>
    /// The four user-bound deletes pass false and each of the six plain-prefs deletes passes
    /// needSave; per-id purchase counts and buy dates are left to DeleteSaleBuyTimes.
    /// </summary>
    public static void ClearSaleData(bool needSave)
    {
        ShanMkEY(key_CanTouZi, false);
        ShanMkEY(key_TouZiDaoJiShi, false);
        ShanMkEY(key_IsBuyCunQianGuan, false);
        ShanMkEY(key_CunQianGuanCoinCount, false);

        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_XianShiSaleDaoJiShi,needSave); 
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_XianShiSaleLastTime,needSave); 
        // Only sale ids 1 and 2 are covered here; any other id keeps its start day and open flag.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_XianShiSaleStartDay + 1.ToString(),needSave); 
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_XianShiSaleStartDay + 2.ToString(),needSave); 
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_XianShiSaleOpenTimes + 1.ToString(),needSave); 
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_XianShiSaleOpenTimes + 2.ToString(),needSave); 
    }

    public static string GetIsBuyCunQianGuan(bool needSave)
    {
        // When nothing is stored, the fallback JiaFaLao(666) is returned but not written.
        if (HasMkEY(key_IsBuyCunQianGuan)) return GetMi1Data(key_IsBuyCunQianGuan, needSave);
        return FaLaoHuHang.JiaFaLao(666);//设置没购买
    }

    public static void SetIsBuyCunQianGuan(string isBuy, bool needSave)
    {
        SetMi1Data(key_IsBuyCunQianGuan, isBuy, needSave);
    }

    public static string GetCunQianCount(bool needSave)
    {
        if (!HasMkEY(key_CunQianGuanCoinCount)) //没有数据 需要初始化为金币数量
        {
            // First read stores JiaFaLao(20000) through SetCunQianCount with needSave and returns
            // it.
            string coinmi = FaLaoHuHang.JiaFaLao(20000);
            SetCunQianCount(coinmi, needSave);
            return coinmi;
        }
        return GetMi1Data(key_CunQianGuanCoinCount, needSave);
    }

    public static void SetCunQianCount(string count, bool needSave)
    {
        SetMi1Data(key_CunQianGuanCoinCount, count, needSave);
    }

    public static string GetGouMaiCiShu(int id, bool needSave)
    {
        // For example id 2 reads the entry built from key_SaleGouMaiCiShu_ + "2" and the user id,
        // creating the default on first read.
        return GetMi1Data(key_SaleGouMaiCiShu_ + id.ToString(), needSave);
    }

    public static void SetGouMaiCiShu(int id, string ciShu, bool needSave)
    {
        SetMi1Data(key_SaleGouMaiCiShu_ + id.ToString(), ciShu, needSave);
    }

    public static void DeleteSaleBuyTimes(int id, bool needSave)
    {
        // Clears the count with saving deferred, then the buy-date stamp, which lives under the
        // separate key_BuySaleDateTime_ prefix.
        ShanMkEY(key_SaleGouMaiCiShu_ + id.ToString(), false);
        DeleteLastTimeKEY(key_BuySaleDateTime_ + id.ToString(), needSave);
    }

    public static bool GetIsAfterLastBuySaleDateTime(int id)
    {
        // The stamp is keyed by sale id, so each sale's daily check is independent.
        return GetisAfterDayByLastData(key_BuySaleDateTime_ + id.ToString());
    }

    public static void SetLastBuySaleDateTime(int id, bool needSave)
    {
        SetLastDateTime(key_BuySaleDateTime_ + id.ToString(), needSave);
    }


    //---- 限时

    public static void SetXianShiCuXiaoEndTime(string tickMi, bool needSave)
    {
        SetMi1Data(key_XianShiSaleDaoJiShi, tickMi, needSave);
    }

    public static string GetXianShiCuXiaoEndTime(bool needSave)
    {
        return GetMi1Data(key_XianShiSaleDaoJiShi, needSave);
    }

    public static void SetXianShiCuXiaoLastTime(long tick, bool needSave)
    {
        // Stored as a plain long, not through the user-bound helpers.
        PreviewLabs.SunnyPlayerPrefs.SetLong(key_XianShiSaleLastTime, tick, needSave);
    }

    public static long GetXianShiCuXiaoLastTime()
    {
        return PreviewLabs.SunnyPlayerPrefs.GetLong(key_XianShiSaleLastTime);
    }

    public static bool HaveLimitCuXiaoTimes()
    {
        // True if either raw key exists in plain prefs.
        return PreviewLabs.SunnyPlayerPrefs.HasKey(key_XianShiSaleDaoJiShi) || PreviewLabs.SunnyPlayerPrefs.HasKey(key_XianShiSaleLastTime);
    }

    public static void SetXianShiSaleStartDay(int id, int day, bool needSave)
    {
        // Plain int per sale id; not bound to the user id.
        PreviewLabs.SunnyPlayerPrefs.SetInt(key_XianShiSaleStartDay + id.ToString(), day, needSave);
    }

    public static int GetXianShiSaleStartDay(int id)
    {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(key_XianShiSaleStartDay + id.ToString());
    }

    public static void SetXianShiSaleIsOpen(int id, bool isOpen, bool needSave)
    {
        // Plain bool per sale id, removed for ids 1 and 2 by ClearSaleData.
        PreviewLabs.SunnyPlayerPrefs.SetBool(key_XianShiSaleOpenTimes + id.ToString(), isOpen, needSave);
    }

    public static bool GetXianShiSaleIsOpen(int id)
    {
        return PreviewLabs.SunnyPlayerPrefs.GetBool(key_XianShiSaleOpenTimes + id.ToString());
    }

    //序列
    public static string GetIsBuyTouZi(bool needSave)
    {
        // When nothing is stored, returns JiaFaLao of a random int from 0 to 5554, since Unity's
        // integer Range excludes its maximum, and stores nothing.
        if (HasMkEY(key_CanTouZi)) return GetMi1Data(key_CanTouZi, needSave);
        return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0,5555));//设置没购买
    }

    public static void SetIsBuyTouZi(bool needSave)
    {
        // Always stores JiaFaLao(7777); the caller supplies no value.
        SetMi1Data(key_CanTouZi, FaLaoHuHang.JiaFaLao(7777), needSave);
    }

    public static string GetTouZiDaoJiShi(bool needSave)
    {
        // First read creates the JiaFaLao(0) default, after which IsStartTouZi reports true.
        return GetMi1Data(key_TouZiDaoJiShi, needSave);
    }

    public static void SetTouZiDaoJiShi(string timeMi, bool needSave)
    {
        SetMi1Data(key_TouZiDaoJiShi, timeMi, needSave);
    }

    public static bool IsStartTouZi()
    {
        // HasMkEY does not create an entry, so this stays false until a value is stored for the
        // current user.
        return HasMkEY(key_TouZiDaoJiShi);
    }
}
