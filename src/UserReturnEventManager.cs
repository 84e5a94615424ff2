/*
 * Runs a returning-user sign-in event: it decides when the event activates, tracks a seven-day
 * sign-in streak and hands out rewards. Stored state lives in UserReturnEventDataService, which
 * this class reads and writes, while reward counts and ShanZhi ids come from
 * UserReturnEventConfigService. ActiveSignEvent resets and activates the event, and Sign moves the
 * stored day index forward once per new day. Day 7 pays a ShanZhi reward picked by a persisted
 * reward index. OnInitService must run first, since it creates the bindable index that
 * Set7DayRewardIndex and the register methods use.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class UserReturnEventManager : SingleTon<UserReturnEventManager>
{
    /// <summary>
    /// Mirrors the persisted seventh-day reward index so that listeners hear of changes; it stays
    /// null until OnInitService runs.
    /// </summary>
    private BindableProperty<int> Sign7DayRewardIndex;

    public override void OnInitService()
    {
        Sign7DayRewardIndex = new BindableProperty<int>(true, Get7DayRewardIndex());
    }

    public void ActiveSignEvent(int distanceDay)
    {
        // An active event blocks reactivation until its 20-day sign window has passed; after that
        // its active date is cleared and activation is judged again.
        if (UserReturnEventDataService.IsActiveSignEvent())
        {
            if (!ActiveSignEventIsEnd())
            {
                return;
            }
            UserReturnEventDataService.DeleteActiveDate();
        }

        int times = GetActiveTimes();
        // The threshold is 30 days whatever the times count. With distanceDay 29 nothing happens;
        // with 30 the sign progress is wiped and the activation count goes up by one.
        if (GetNeedDays(times) <= distanceDay)
        {
            UserReturnEventDataService.DeleteSignStartTime();
            UserReturnEventDataService.DeleteSignDayIndex();
            UserReturnEventDataService.Delete7DayRewardIndex();
            UserReturnEventDataService.ActiveSignEvent();
            UserReturnEventDataService.SetActiveTimes(times + 1);
        }

        int GetNeedDays(int times)
        {
            return 30;
        }
    }

    public bool IsActiveSignEvent()
    {
        return UserReturnEventDataService.IsActiveSignEvent();
    }

    public void StartSignEvent()
    {
        UserReturnEventDataService.StartSignEventDaoJiShi();
    }

    public bool IsStartSignEventDaoJiShi()
    {
        return UserReturnEventDataService.IsStartSignEventDaoJiShi();
    }

    public DateTime GetSignEndTime()
    {
        return UserReturnEventDataService.GetSignStartTime().AddDays(20);
    }
    
    public bool ActiveSignEventIsEnd()
    {
        long lcTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        // Compares raw Ticks with the long returned by JieFaLaoChang, so both values must be on
        // the same tick scale.
        return (GetSignEndTime().Ticks <= lcTime);
    }

    public int GetActiveTimes()
    {
        return UserReturnEventDataService.GetActiveTimes();
    }

    public int GetDistanceDays()
    {
        return 10;
    }
    
    public int GetTodaySignDayIndex()
    {
        int dayIndex = UserReturnEventDataService.GetSignDayIndex();
        // Example: a stored index of 3 with a new day since the last sign gives 4; a stored 7
        // gives 8, which is capped to 7.
        if (UserReturnEventDataService.IsAfterLastSignDate())
        {
            dayIndex++;
        }
        dayIndex = Math.Min(dayIndex, 7);
        return dayIndex;
    }

    public bool GetTodayIsSign()
    {
        int myDayIndex = UserReturnEventDataService.GetSignDayIndex();
        int nowDayIndex = GetTodaySignDayIndex();
        // True when no new day has begun, and it stays true once the stored index reaches 7,
        // because today's index is capped there.
        return myDayIndex >= nowDayIndex;
    }

    public void Set7DayRewardIndex(int index)
    {
        UserReturnEventDataService.Set7DayRewardIndex(index);
        Sign7DayRewardIndex.Value = index;
    }

    public bool Sign(out List<JinxReward> rewards)
    {
        rewards = null;
        int myDayIndex = UserReturnEventDataService.GetSignDayIndex();
        int nowDayIndex = GetTodaySignDayIndex();
        // Allows only one sign per day; a repeat call returns false with rewards null and saves
        // nothing.
        if (myDayIndex < nowDayIndex)
        {
            // Day 7 pays the ShanZhi rewards while any of them remain uncollected. Otherwise the
            // day pays the configured currency count, and this includes day 7 once all ShanZhi
            // rewards are collected.
            if (nowDayIndex == 7 && !IsGetAllShanZhiReward())
            {
                int rewardIndex = Get7DayRewardIndex();
                int shanZhiId = GetShanZhiId(rewardIndex);
                if (shanZhiId < 0)
                {
                    throw new ArgumentException("wrong reward index");
                }
                rewards = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiRewards(shanZhiId);
            }
            else
            {
                rewards = new List<JinxReward>()
                {
                    new JinxReward()
                    {
                        rewardType = "CJHeiDongBi",
                        rewardCount = GetSignRewardCount(nowDayIndex)
                    }
                };
            }
            // Saving the index and the date together keeps the next GetTodaySignDayIndex equal to
            // this one until a later day.
            UserReturnEventDataService.SetSignDayIndex(nowDayIndex);
            UserReturnEventDataService.SetLastSignDate();
            return true;
        }
        return false;
    }

    public int GetSignRewardCount(int dayIndex)
    {
        return SingleTon<UserReturnEventConfigService>.ShareSingleTon.GetSignRewardCount(dayIndex);
    }

    public int GetShanZhiId(int index)
    {
        // An index outside the config list throws from the list indexer, before Sign's check for a
        // negative id is reached.
        return SingleTon<UserReturnEventConfigService>.ShareSingleTon.GetSignShanZhiIdConfigs()[index];
    }

    public bool IsGetAllShanZhiReward()
    {
        List<int> shanZhiIds = SingleTon<UserReturnEventConfigService>.ShareSingleTon.GetSignShanZhiIdConfigs();
        // An empty id list counts as all collected.
        for (var i = 0; i < shanZhiIds.Count; i++)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(shanZhiIds[i]).IsGetALL)
            {
                return false;
            }
        }
        return true;
    }

    public void RegisterSign7DayRewardIndexEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        Sign7DayRewardIndex.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterSign7DayRewardIndexEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        Sign7DayRewardIndex.RemoveEvent(callBack);
    }

    private int Get7DayRewardIndex()
    {
        int rewardIndex = 0;
        // A stored index wins even if that reward has since been fully collected.
        if (UserReturnEventDataService.Has7DayRewardIndex())
        {
            rewardIndex = UserReturnEventDataService.Get7DayRewardIndex();
        }
        else
        {
            List<int> shanZhiIds = SingleTon<UserReturnEventConfigService>.ShareSingleTon.GetSignShanZhiIdConfigs();
            // Picks and stores the first config entry that is not fully collected; if every entry
            // is collected or the list is empty, it returns 0 and stores nothing.
            for (var i = 0; i < shanZhiIds.Count; i++)
            {
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(shanZhiIds[i]).IsGetALL)
                {
                    rewardIndex = i;
                    UserReturnEventDataService.Set7DayRewardIndex(rewardIndex);
                    break;
                }
            }
        }
        return rewardIndex;
    }
}
