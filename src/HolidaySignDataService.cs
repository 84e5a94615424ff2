/*
 * Tracks a player's progress in a holiday sign-in event, keeping counters in SunnyPlayerPrefs
 * under GMKeys keys and per-key timestamps in the time service. InitService should run first: it
 * wipes saved progress when no start time is recorded or the recorded one is earlier than the
 * configured event start. IsUnlock checks the configured unlock condition and, when it passes
 * during the event window, records the start time that later InitService calls compare against.
 * SignToday advances the signed-day count, and normal and big rewards each keep a separate claim
 * cursor that can lag behind it; big rewards also need enough total JiFen.
 */
using System;
using System.Collections.Generic;

public class HolidaySignDataService
{
    #region 时间服务

    /// <summary>
    /// Fetched from the factory on every access; the start time and the last sign-in time are both
    /// stored and checked through it.
    /// </summary>
    private ITimeService mTimeService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); } }

    /// <summary>
    /// Server time as a string, converted to ticks with FaLaoHuHang.JieFaLaoChang before it is
    /// compared with configured event times.
    /// </summary>
    private string mCurSvTime { get { return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime(); } }

    #endregion



    #region 数据存储类
    private readonly string key_TotalJiFen = GMKeys.K_HS_JF;

    /// <summary>
    /// Reads 0 when the key is absent.
    /// </summary>
    private int mTotalJiFen
    {
        get
        {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_TotalJiFen))
            {
                return PreviewLabs.SunnyPlayerPrefs.GetInt(key_TotalJiFen);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key_TotalJiFen, value);
        }
    }

    private readonly string key_SignDayIndex = GMKeys.K_HS_DI;

    /// <summary>
    /// Number of days signed so far; 0 when nothing is stored, so the first day to sign is 1.
    /// </summary>
    private int mSignDayIndex
    {
        get
        {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_SignDayIndex))
            {
                return PreviewLabs.SunnyPlayerPrefs.GetInt(key_SignDayIndex);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key_SignDayIndex, value);
        }
    }

    private readonly string key_NormalSignDayIndex = GMKeys.K_HS_NI;

    /// <summary>
    /// Next day whose normal reward is unclaimed; defaults to 1, so a value of MaxSignDays + 1
    /// means every normal reward was claimed.
    /// </summary>
    private int mNormalSignDayIndex
    {
        get
        {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_NormalSignDayIndex))
            {
                return PreviewLabs.SunnyPlayerPrefs.GetInt(key_NormalSignDayIndex);
            }
            else
            {
                return 1;
            }
        }
        set
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key_NormalSignDayIndex, value);
        }
    }

    private readonly string key_BigSignDayIndex = GMKeys.K_HS_BI;

    /// <summary>
    /// Same cursor scheme as mNormalSignDayIndex, for big rewards.
    /// </summary>
    private int mBigSignDayIndex
    {
        get
        {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_BigSignDayIndex))
            {
                return PreviewLabs.SunnyPlayerPrefs.GetInt(key_BigSignDayIndex);
            }
            else
            {
                return 1;
            }
        }
        set
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key_BigSignDayIndex, value);
        }
    }


    /// <summary>
    /// Stored through the time service rather than SunnyPlayerPrefs; its presence marks that the
    /// player entered the current round.
    /// </summary>
    private readonly string key_StartTime = GMKeys.K_HS_ST;

    /// <summary>
    /// Holds comma-separated day indexes whose big reward is swapped for a backup; "-1" is stored
    /// when there are none, so the key still exists.
    /// </summary>
    private readonly string key_OnChangeRewardDayIndex = GMKeys.K_HS_OC;

    #endregion




    #region 工具
    /// <summary>
    /// 动态总签到次数
    /// </summary>
    private int mMaxSignDays = -1;
    /// <summary>
    /// Computed from the configured reward list on first read and then cached; -1 marks it as not
    /// computed. Example: 7 configured rewards give 7.
    /// </summary>
    public int MaxSignDays { 
        get {
            if (mMaxSignDays < 0)
            {
                mMaxSignDays = HolidaySignConfigService.SignRewards.Count;
            }
            return mMaxSignDays;
        }
    } 

    #endregion

    /// <summary>
    /// 目前奖励
    /// </summary>
    private List<HolidaySignRewardConfig> mRewards;

    #region Base

    /// <summary>
    /// Run before reading progress so data left from an earlier round is cleared.
    /// </summary>
    public void InitService()
    {
        CheckDataNeedDelect();
    }

    /// <summary>
    /// 开启活动处理增加一个数据是否开启逻辑
    /// </summary>
    private void CheckDataNeedDelect()
    {
        // 检查是否已经记录过开始时间
        if (GetIsSetStartTime())
        {
            // 记录的开始时间早于本轮开启时间，清数据
            if (mTimeService.GetLastDateTime(key_StartTime).Ticks < HolidaySignConfigService.GetAllStartTime().Ticks)
            {
                // 清数据
                mTimeService.DeletLastTimeKEY(key_StartTime, true);

                // The start key is deleted first so a later IsUnlock inside the event window can
                // record a fresh start time.
                ClearAllData();
            }
        }
        else
        {
            // No recorded start time means progress is cleared on every InitService call until
            // IsUnlock sets one.
            ClearAllData();
        }
    }

    /// <summary>
    /// Leaves key_StartTime alone; besides the stored counters it removes the last sign-in
    /// timestamp kept by the time service.
    /// </summary>
    private void ClearAllData()
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_TotalJiFen);
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_SignDayIndex);
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_NormalSignDayIndex);
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_BigSignDayIndex);
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(key_OnChangeRewardDayIndex);
        mTimeService.DeletLastTimeKEY(key_SignDayIndex);
    }
    #endregion



    #region 状态

    /// <summary>
    /// Compares against the capped value from GetTodaySignDayIndex, so after all days are signed
    /// only MaxSignDays matches.
    /// </summary>
    public bool IsToday(int dayIndex)
    {
        return GetTodaySignDayIndex() == dayIndex;
    }

    /// <summary>
    /// 解锁活动
    /// </summary>
    /// <returns></returns>
    public bool IsUnlock()
    {
        bool isUnLock = false;
        // Unlock types other than the three listed leave isUnLock false. The first unlocked check
        // inside the event window also records the start time.
        switch (HolidaySignConfigService.GetUnlockType())
        {
            case "RoleLevel":
                isUnLock = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level >= HolidaySignConfigService.GetUnlockCost();
                break;
            case "MaxTravel":
                isUnLock = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= HolidaySignConfigService.GetUnlockCost();
                break;
            case "None":
                isUnLock = true;
                break;
        }
        // 只在满足开启，且没有设置开始时间的情况下设置开始时间
        if (!GetIsSetStartTime() && isUnLock && GetIsOnEventTime())
        {
            // 设为开始时间
            SetSelfStart();
        }

        return isUnLock;
    }

    /// <summary>
    /// 解锁玩家状态描述文字
    /// </summary>
    /// <returns></returns>
    public string GetUnlockTips()
    {
        // Types other than the two listed leave the type text empty.
        string unlockTypeText = "";
        switch (HolidaySignConfigService.GetUnlockType())
        {
            case "RoleLevel":
                unlockTypeText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("MAXTRAVELED");
                break;
            case "MaxTravel":
                unlockTypeText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("MAXTRAVELED");
                break;
        }

        int Levelcost = HolidaySignConfigService.GetUnlockCost();
        string localKey = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");

        string content;

        // Arabic text puts the unlock word first; the bracketed hex codes set colours for each
        // part.
        if (GameLanguageIP.isAR)
        {
            content = $"{localKey}[808080FF]  |  [FFFFFFFF][00F4FFFF]{unlockTypeText}[FFE163FF]{Levelcost}";
        }
        else
        {
            content = $"[00F4FFFF]{unlockTypeText}[FFE163FF]{Levelcost}[808080FF]  |  [FFFFFFFF]{localKey}";
        }
        return content;
    }

    /// <summary>
    /// 是否解锁大奖领取
    /// </summary>
    /// <returns></returns>
    public bool GetIsUnlockBigSign()
    {
        return GetTotalJiFen() >= HolidaySignConfigService.GetUnlockBigSignJiFenCost();
    }
    /// <summary>
    /// 动态获取签到奖励配置，已拥有大奖的天数会替换为备用奖励
    /// </summary>
    /// <returns></returns>
    public List<HolidaySignRewardConfig> GetSignRewards()
    {
        // Built once and then reused for the lifetime of this object.
        if (mRewards == null)
        {
            InitSignRewards();
        }
        return mRewards;
    }

    private void InitSignRewards()
    {
        mRewards = new List<HolidaySignRewardConfig>();
        List<HolidaySignRewardConfig> sourceRewards = HolidaySignConfigService.SignRewards;
        List<int> replaceDayIndexs = new List<int>();

        // 第一次不存在记录时，算出需要替换奖励的天数并保存
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key_OnChangeRewardDayIndex))
        {
            // First build: checks each configured day and records those whose big reward type the
            // player already owns; days 3 and 7 give "3,7,".
            string recordText = "";

            foreach (var config in sourceRewards)
            {
                if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(config.BigReward.rewardType))
                {
                    replaceDayIndexs.Add(config.DayIndex);
                    recordText += config.DayIndex.ToString() + ",";
                }
            }

            if (string.IsNullOrEmpty(recordText))
            {
                // "-1" keeps the key present so later builds read the record instead of checking
                // ownership again.
                recordText = "-1";
            }
            PreviewLabs.SunnyPlayerPrefs.SetString(key_OnChangeRewardDayIndex, recordText);
        }
        else
        {
            // Later builds parse the saved list; the trailing comma yields an empty entry, which
            // is skipped.
            string[] Record = PreviewLabs.SunnyPlayerPrefs.GetString(key_OnChangeRewardDayIndex).Split(',');
            int Length = Record.Length;
            for (int i = 0; i < Length; i++)
            {
                if (!string.IsNullOrEmpty(Record[i]))
                {
                    replaceDayIndexs.Add(int.Parse(Record[i]));
                }
            }
        }

        // 需要替换的天数使用对应的备用奖励配置
        int count = sourceRewards.Count;
        for (int i = 0; i < count; i++)
        {
            // Listed days take the backup config for that day, others keep the source entry, so
            // order and length match the configuration.
            if (replaceDayIndexs.IndexOf(sourceRewards[i].DayIndex) < 0)
            {
                mRewards.Add(sourceRewards[i]);
            }
            else
            {
                mRewards.Add(HolidaySignConfigService.GetBeiYongRewardConfig(sourceRewards[i].DayIndex));
            }
        }
    }

    public int GetTotalJiFen()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_TotalJiFen))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(key_TotalJiFen);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 充值积分添加
    /// </summary>
    /// <param name="sum"></param>
    public void AddTotalJiFen(int sum, bool canFlush = true)
    {
        // Only the start time is checked, so points added after the event end still count;
        // canFlush is passed straight to SetInt.
        if (GetIsAllStart())
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key_TotalJiFen, GetTotalJiFen() + sum, canFlush);
        }
    }

    /// <summary>
    /// 当天应该签到天数
    /// </summary>
    /// <returns></returns>
    public int GetTodaySignDayIndex()
    {
        // 今天已经签过就是当前进度，没有签过就是下一天
        if (mSignDayIndex >= MaxSignDays) 
        {
            // Example with 7 days: signed 3 and not yet today gives 4, signed 3 including today
            // gives 3, signed 7 gives 7.
            return MaxSignDays;
        }
        if (GetIsSignToday())
        {
            return mSignDayIndex;
        }
        else
        {
            return mSignDayIndex + 1;
        }
    }

    private bool GetIsSignToday()
    {
        // Relies on the timestamp SignToday writes under key_SignDayIndex.
        return !mTimeService.IsAfterLastTime(key_SignDayIndex);
    }

    /// <summary>
    /// 当天签到
    /// </summary>
    public void SignToday()
    {
        // Nothing changes once the signed-day count reaches MaxSignDays.
        if (GetIsSignMax())
        {
            return;
        }
        // 活动已结束或今日未签到时，记录签到时间并推进签到天数
        if (GetIsAllEnd() || !GetIsSignToday())
        {
            // After the event end each call advances one day even if already signed today; before
            // it, at most one advance per day.
            mTimeService.SetLastDateTime(key_SignDayIndex);
            mSignDayIndex++;
        }
    }

    /// <summary>
    /// 签到是否已经达到上限
    /// </summary>
    /// <returns></returns>
    public bool GetIsSignMax()
    {
        return mSignDayIndex >= MaxSignDays;
    }

    /// <summary>
    /// Days 1 through mSignDayIndex count as signed.
    /// </summary>
    public bool GetIsSignByDayIndex(int dayIndex)
    {
        return dayIndex <= mSignDayIndex;
    }

    #region 实际领取

    public int GetCurNormalSignDayIndex() { return mNormalSignDayIndex; }

    public void AddNormalSignDayIndex()
    {
        mNormalSignDayIndex++;
    }

    public bool GetCanGetNormalSignReward()
    {
        // The cursor may trail today's day, so earlier unclaimed days stay claimable one at a
        // time, with AddNormalSignDayIndex called after each claim.
        return mNormalSignDayIndex <= GetTodaySignDayIndex();
    }

    public bool GetNormalRewardIsGotByDayIndex(int dayIndex)
    {
        return dayIndex < mNormalSignDayIndex;
    }

    public bool GetIsNormalSignMax()
    {
        // A cursor past the last day means all normal rewards were claimed.
        return mNormalSignDayIndex > MaxSignDays;
    }

    public int GetCurBigSignDayIndex() { return mBigSignDayIndex; }

    public bool GetCanGetBigSignReward()
    {
        // Below the JiFen threshold no big reward can be claimed, even for days already signed.
        if (!GetIsUnlockBigSign())
        {
            return false;
        }
        return mBigSignDayIndex <= GetTodaySignDayIndex();
    }

    public void AddBigSignDayIndex()
    {
        mBigSignDayIndex++;
    }

    public bool GetBigRewardIsGotByDayIndex(int dayIndex)
    {
        return dayIndex < mBigSignDayIndex;
    }
    public bool GetIsBigSignMax()
    {
        return mBigSignDayIndex > MaxSignDays;
    }

    #endregion

    #endregion


    #region 时间

    private bool GetIsSetStartTime()
    {
        return mTimeService.isHasLastDateTimeKey(key_StartTime);
    }

    /// <summary>
    /// 首次满足解锁且处于活动期内时记录开始时间
    /// </summary>
    private void SetSelfStart()
    {
        // Reached only from IsUnlock when no start time is recorded yet.
        mTimeService.SetLastDateTimeOnlyOnece(key_StartTime, 0);
    }

    public bool GetIsAllStart()
    {
        // True from the configured start onward, including after the end time.
        return (HolidaySignConfigService.GetAllStartTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime));
    }

    public bool GetIsAllEnd()
    {
        return (HolidaySignConfigService.GetAllEndTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime));
    }

    public bool GetIsOnEventTime()
    {
        // Both conditions together give the open event window used by IsUnlock.
        return GetIsAllStart() && !GetIsAllEnd();
    }
    #endregion


}
