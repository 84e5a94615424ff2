/*
 * Pairs the current and the previous event's IHuoDongService and answers every query through the
 * one that a boolean isLast picks. Construction feeds each service its config from
 * ObjectHolder.Holder.HuoDongConfig. It then compares the current event's name with the name saved
 * in SunnyPlayerPrefs. When the name differs, it clears the event's saved state and marks the
 * limited-time sales for restart. A persisted flag makes the sales restart run once per event
 * change.
 */
using System;
using PreviewLabs;

public class HuoDongService  {

    /// <summary>
    /// Both services must be ready to answer GetEventName and ClearEvent before construction,
    /// because the constructor calls them right after pushing configs.
    /// </summary>
    public HuoDongService(IHuoDongService curHuoDong, IHuoDongService lastHuoDong)
    {
        mCurHuoDong= curHuoDong;
        mLastHuoDong = lastHuoDong;

        mCurHuoDong.UpdateHuoDongConfig(ObjectHolder.Holder.HuoDongConfig.CurConfig);
        mLastHuoDong.UpdateHuoDongConfig(ObjectHolder.Holder.HuoDongConfig.LastConfig);

        string eventNameKey = "K_HB_CET";
        string restartSalesKey = "K_HB_RSS";
        string curEventName = "";
        // With no saved key, curEventName stays empty, so on a first launch any non-empty event
        // name counts as a change.
        if (SunnyPlayerPrefs.HasKey(eventNameKey))
        {
            curEventName = SunnyPlayerPrefs.GetString(eventNameKey);
        }

        string name = curHuoDong.GetEventName();
        if (!name.Equals(curEventName))
        {
            // The new name and the restart flag are written only after the old state is cleared. A
            // later launch with the same name skips this block.
            curHuoDong.ClearEvent();
            SunnyPlayerPrefs.SetString(eventNameKey, name, true);
            SunnyPlayerPrefs.SetBool(restartSalesKey, true, true);
            RestartHeiDongMarketSignDayIndex();
        }

        // A missing flag key counts as true, so sales restart even if the flag was never written.
        bool needRestartSales = true;
        if (SunnyPlayerPrefs.HasKey(restartSalesKey))
        {
            needRestartSales = SunnyPlayerPrefs.GetBool(restartSalesKey);
        }

        // The flag is set to true in the prefs before these calls and cleared only after all six
        // finish. If the app stops partway, the next construction reads true and runs the whole
        // group again.
        if (needRestartSales)
        {
            CheckNeedRestartCuXiao();
            RestartAlphaSale();
            RestartHuGanSale();
            RestartHolidaySale();
            RefreshHeiDongLimitFishCanStartTime();
            RestartMakeUpSale();
            SunnyPlayerPrefs.SetBool(restartSalesKey, false, true);
        }
    }

    public void CheckNeedRestartCuXiao()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().CheckNeedRestartCuXiao();
    }

    public void RestartAlphaSale()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().RestartAlphaSale();
    }

    public void RestartHuGanSale()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().RestartHuGanSale();
    }


    public void RestartHolidaySale()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().CheckNeedRestartCuXiao();
    }

    public void RefreshHeiDongLimitFishCanStartTime()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().RefreshLimitFishCanStartTime();
    }

    public void RestartHeiDongMarketSignDayIndex()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().RestartHeiDongMarketSignDayIndex();
    }
    public void RestartMakeUpSale()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().DeleteSaleStartTime();
    }


    /// <summary>
    /// isLast true targets the previous event and false targets the current one. The accessors
    /// below follow the same rule.
    /// </summary>
    public void ClearEvent(bool isLast)
    {
        if (isLast)
        {
            mLastHuoDong.ClearEvent();
        }
        else
        {
            mCurHuoDong.ClearEvent();
        }
    }


    /// <summary>
    /// EndActiveTime and IsRealEnd default isLast to false, so calls without an argument ask about
    /// the current event.
    /// </summary>
    public DateTime EndActiveTime(bool isLast = false)
    {
        if (isLast)
        {
            return mLastHuoDong.EndActiveTime();
        }
        else
        {
            return mCurHuoDong.EndActiveTime();
        }
    }

    public DateTime StartActiveTime(bool isLast)
    {
        if (isLast)
        {
            return mLastHuoDong.StartActiveTime();
        }
        else
        {
            return mCurHuoDong.StartActiveTime();
        }
    }

    public bool IsUnlock(bool isLast)
    {
        if (isLast)
        {
            return mLastHuoDong.IsUnlock();
        }
        else
        {
            return mCurHuoDong.IsUnlock();
        }
    }

    public bool IsRealEnd(bool isLast = false)
    {
        if (isLast)
        {
            return mLastHuoDong.IsRealEnd();
        }
        else
        {
            return mCurHuoDong.IsRealEnd();
        }
    }

    public bool CanActiveEvent(bool isLast)
    {
        if (isLast)
        {
            return mLastHuoDong.CanActiveEvent();
        }
        else
        {
            return mCurHuoDong.CanActiveEvent();
        }
    }


    public bool IsActiveEvent(bool isLast)
    {
        if (isLast)
        {
            return mLastHuoDong.IsActiveEvent();
        }
        else
        {
            return mCurHuoDong.IsActiveEvent();
        }
    }

    public bool IsNotStartActiveEvent(bool isLast)
    {
        if (isLast)
        {
            return mLastHuoDong.IsNotStartActiveEvent();
        }
        else
        {
            return mCurHuoDong.IsNotStartActiveEvent();
        }
    }

    public System.Collections.Generic.Dictionary<string, int> PoolItemRules(bool isLast)
    {
        if (!isLast)
        {
            return mCurHuoDong.PoolItemRules();
        }
        else
        {
            return mLastHuoDong.PoolItemRules();
        }
    }

    public HuoDongXiongType GetHuoDongXiongType(bool isLast) {
        if (!isLast)
        {
            return mCurHuoDong.GetHuoDongXiongType();
        }
        else {
            return mLastHuoDong.GetHuoDongXiongType();
        }
    }

    /// <summary>
    /// These are set once in the constructor and never reassigned.
    /// </summary>
    private IHuoDongService mCurHuoDong;
    private IHuoDongService mLastHuoDong;
}
