/*
 * Decides the state of a per-player sign event from three parts: a global window from the config
 * service, a personal ten-day span from the player's recorded activation, and a daily sign state
 * kept by EquipQDDataService. Stored counts and states pass through FaLaoHuHang.JiaFaLao and are
 * read back with JieFaLaoZheng. Today's state is compared with the JiaFaLao(475) value, and any
 * other value counts as signed for today. Every query is recomputed from the current server time
 * on each call.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class EquipQDManager
{
    private EquipQDConfigService mConfigService => SingleTon<EquipQDConfigService>.ShareSingleTon;

    private EquipQDDataService mDataService;

    /// <summary>
    /// Server time run through FaLaoHuHang.JieFaLaoChang gives the tick count that every window and
    /// span check compares against.
    /// </summary>
    private long CurServerTicks => FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

    private DateTime CurServerTime => new DateTime(CurServerTicks);

    public EquipQDManager()
    {
        mDataService = new EquipQDDataService();
    }

    public DateTime StartActiveTime()
    {
        return mConfigService.StartActiveTime;
    }

    public DateTime EndActiveTime()
    {
        return mConfigService.EndActiveWindowTime;
    }

    public bool IsNotStartActiveEvent()
    {
        return CurServerTicks < StartActiveTime().Ticks;
    }

    public bool IsStopActiveWindow()
    {
        return CurServerTicks >= EndActiveTime().Ticks;
    }

    public bool CanActiveEvent()
    {
        return !IsNotStartActiveEvent() && !IsStopActiveWindow();
    }

    public bool IsActiveEvent()
    {
        return mDataService.HasPlayerActivated();
    }

    public DateTime GetActiveTime()
    {
        return mDataService.GetPlayerActivateDate();
    }

    public DateTime GetParticipateEndTime()
    {
        // The personal span is ten days from the recorded activation, independent of the window
        // end.
        return GetActiveTime().AddDays(10.0);
    }

    public bool IsPersonalEnd()
    {
        if (IsActiveEvent())
        {
            return CurServerTicks >= GetParticipateEndTime().Ticks;
        }

        return false;
    }

    public int GetRemainingParticipateDays()
    {
        if (!IsActiveEvent() || IsPersonalEnd())
        {
            return -1;
        }

        // Counts calendar days, floored at 1 while the span is still running. Example: activation
        // at day D 15:00 ends at D+10 15:00; at D+10 09:00 the date difference is 0, so 1 is
        // returned.
        int remainDays = (GetParticipateEndTime().Date - CurServerTime.Date).Days;
        if (remainDays >= 1)
        {
            return remainDays;
        }

        return 1;
    }

    public bool ShouldShowEntryRedPoint()
    {
        if (!IsUnlock() || !IsEquipSignAvailable() || IsSignedAllDay())
        {
            return false;
        }

        // An unactivated player inside the window gets the red point; otherwise it shows only
        // while today can still be signed.
        if (!IsActiveEvent() && CanActiveEvent())
        {
            return true;
        }

        return GetTodayIsSigned() == FaLaoHuHang.JiaFaLao(475);
    }

    public bool ShouldShowEntryCountdown()
    {
        return IsUnlock() && IsEquipSignAvailable() && !IsSignedAllDay() && IsActiveEvent() && !IsPersonalEnd();
    }

    /// <summary>
    /// Over for this player before the window opens, after it closes if the player never activated,
    /// or once the personal ten days pass; an activated player continues past the window end.
    /// </summary>
    public bool IsRealEnd()
    {
        if (IsNotStartActiveEvent())
        {
            return true;
        }

        if (IsStopActiveWindow() && !IsActiveEvent())
        {
            return true;
        }

        if (IsPersonalEnd())
        {
            return true;
        }

        return false;
    }

    public bool IsEquipSignAvailable()
    {
        if (IsRealEnd())
        {
            return false;
        }

        if (CanActiveEvent())
        {
            return true;
        }

        // Outside the window only an activated player within the personal span can still sign.
        // Example: window closed, activated three days ago gives true.
        return IsActiveEvent() && !IsPersonalEnd();
    }

    public void TryActivateOnFirstOpen()
    {
        // Records activation only inside the window and only while no activation is stored.
        if (CanActiveEvent() && !IsActiveEvent())
        {
            mDataService.TryRecordFirstOpenActivate();
        }
    }

    public bool IsUnlock()
    {
        return ElmeTiaDSer.isUnlockRole();
    }

    public void ClearEvent()
    {
        mDataService.DeleteCompletedSignDayCount();
        mDataService.DeleteTodaySignState();
        mDataService.DeleteTodaySignDate();
        mDataService.DeleteSubstituteRewardMask();
        mDataService.DeletePlayerActivateDate();
    }

    public bool IsSignedAllDay()
    {
        // An unavailable event counts as fully signed, so callers treat it as finished.
        if (!IsEquipSignAvailable())
        {
            return true;
        }

        return FaLaoHuHang.JieFaLaoZheng(mDataService.GetCompletedSignDayCountEncrypted()) >= mConfigService.GetZDTianshu();
    }

    /// <summary>
    /// Returns the encoded day the player is on: stored count plus one while today is still
    /// signable, otherwise the stored count. Example: count 3 gives 4 before signing and 4 after,
    /// since signing stores 4; an empty count reads as 0, giving day 1.
    /// </summary>
    public string GetTodaySignDayIndex()
    {
        string completedSignDay = mDataService.GetCompletedSignDayCountEncrypted();
        if (GetTodayIsSigned() == FaLaoHuHang.JiaFaLao(475))
        {
            int completedSignDayValue = 0;
            if (!string.IsNullOrEmpty(completedSignDay))
            {
                completedSignDayValue = FaLaoHuHang.JieFaLaoZheng(completedSignDay);
            }

            return FaLaoHuHang.JiaFaLao(completedSignDayValue + 1);
        }

        return completedSignDay;
    }

    public void SetTodayIsSign(bool needFlush, bool claimedAsSubstitute)
    {
        // The day is read before any write, since its value depends on the stored count and
        // today's state.
        int day = FaLaoHuHang.JieFaLaoZheng(GetTodaySignDayIndex());
        mDataService.MarkDayRewardSubstitute(day, claimedAsSubstitute, false);
        mDataService.SetCompletedSignDayCountEncrypted(FaLaoHuHang.JiaFaLao(day), false);
        // The raw state is drawn from 0 to 434, below both 470 and 475; only the final save
        // receives needFlush.
        mDataService.SetTodaySignStateEncrypted(FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 435)), false);
        mDataService.SaveTodaySignDate(needFlush);
    }

    public string GetTodayIsSigned()
    {
        if (!IsEquipSignAvailable() || IsSignedAllDay())
        {
            // Unavailable or fully signed events report JiaFaLao(470) rather than the stored
            // state.
            return FaLaoHuHang.JiaFaLao(470);
        }

        // A new calendar day since the saved sign date makes today signable again, whatever state
        // is stored.
        if (mDataService.HasPassedSignCalendarDay())
        {
            return FaLaoHuHang.JiaFaLao(475);
        }

        return mDataService.GetTodaySignStateEncrypted();
    }

    public List<EquipQDConfig> GetEquipSignConfigs()
    {
        return mConfigService.GetEquipQDConfigs();
    }

    public bool CanClaimAllRemaining()
    {
        if (!IsEquipSignAvailable() || IsSignedAllDay())
        {
            return false;
        }

        return GetRemainingUnclaimedDayConfigs().Count > 0;
    }

    private List<EquipQDConfig> GetRemainingUnclaimedDayConfigs()
    {
        List<EquipQDConfig> remaining = new List<EquipQDConfig>();
        List<EquipQDConfig> configs = GetEquipSignConfigs();
        if (configs == null || configs.Count <= 0)
        {
            return remaining;
        }

        // Keeps each config whose day is not yet claimed; with today's index 4 and today unsigned,
        // days 1 to 3 are dropped and 4 onward remain.
        int todayIndex = FaLaoHuHang.JieFaLaoZheng(GetTodaySignDayIndex());
        bool todaySigned = GetTodayIsSigned() != FaLaoHuHang.JiaFaLao(475);
        for (int i = 0; i < configs.Count; i++)
        {
            EquipQDConfig cfg = configs[i];
            if (cfg != null && !IsDayClaimed(cfg.TianShu, todayIndex, todaySigned))
            {
                remaining.Add(cfg);
            }
        }

        return remaining;
    }

    public bool TryClaimAllRemainingRewards(out List<JinxReward> rewards)
    {
        rewards = new List<JinxReward>();
        if (!CanClaimAllRemaining())
        {
            return false;
        }

        // Rewards and substitute flags are read before the count is raised, while each day still
        // counts as unclaimed, so ShouldShowCoinUi checks current ownership.
        List<EquipQDConfig> remaining = GetRemainingUnclaimedDayConfigs();
        int maxDay = mConfigService.GetZDTianshu();
        for (int i = 0; i < remaining.Count; i++)
        {
            EquipQDConfig cfg = remaining[i];
            if (cfg != null)
            {
                rewards.Add(GetClaimReward(cfg));
                mDataService.MarkDayRewardSubstitute(cfg.TianShu, ShouldShowCoinUi(cfg), false);
            }
        }

        // Marks every configured day done at once and flushes the save.
        mDataService.SetCompletedSignDayCountEncrypted(FaLaoHuHang.JiaFaLao(maxDay), false);
        mDataService.SetTodaySignStateEncrypted(FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 435)), false);
        mDataService.SaveTodaySignDate(true);
        return true;
    }

    public static bool IsOwnableSignReward(string rewardType)
    {
        if (string.IsNullOrEmpty(rewardType))
        {
            return false;
        }

        string id = rewardType.ToLower();
        return id.StartsWith("e") || id.StartsWith("h") || id.StartsWith("w") || id.StartsWith("a");
    }

    public bool IsRewardOwned(EquipQDConfig cfg)
    {
        if (cfg == null || cfg.PuTongJiangLi == null)
        {
            return false;
        }

        string rewardId = cfg.PuTongJiangLi.rewardType;
        if (!IsOwnableSignReward(rewardId))
        {
            return false;
        }

        // Type a is checked against user icons, w against ZuoLuo data, and e or h against part
        // data.
        string rewardTypeLower = rewardId.ToLower();
        if (rewardTypeLower.StartsWith("a"))
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(rewardId);
        }
        if (rewardTypeLower.StartsWith("w"))
        {
            ZuoLuoData zuolov = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(rewardId);
            return zuolov != null && zuolov.IsOwnForSort;
        }

        IPartData pivPartData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardId);
        return pivPartData != null && pivPartData.IsOwnForSort;
    }

    public bool ShouldShowCoinUi(EquipQDConfig cfg)
    {
        if (cfg == null)
        {
            return false;
        }

        int todayIndex = FaLaoHuHang.JieFaLaoZheng(GetTodaySignDayIndex());
        bool todaySigned = GetTodayIsSigned() != FaLaoHuHang.JiaFaLao(475);
        // Claimed days use the substitute flag stored when they were claimed, so the display
        // matches what was granted; unclaimed days show coin when the normal reward is already
        // owned.
        if (IsDayClaimed(cfg.TianShu, todayIndex, todaySigned))
        {
            return mDataService.WasDayRewardSubstitute(cfg.TianShu);
        }

        return IsRewardOwned(cfg);
    }

    public JinxReward GetClaimReward(EquipQDConfig cfg)
    {
        if (!ShouldShowCoinUi(cfg))
        {
            return cfg.PuTongJiangLi;
        }

        return cfg.HadJiangLi;
    }

    /// <summary>
    /// A day is claimed if it is earlier than today's index, or equal to it with today signed.
    /// </summary>
    private static bool IsDayClaimed(int day, int todayIndex, bool todaySigned)
    {
        if (day < todayIndex)
        {
            return true;
        }

        if (day == todayIndex && todaySigned)
        {
            return true;
        }

        return false;
    }
}
