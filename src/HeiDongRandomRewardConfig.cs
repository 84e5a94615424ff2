/*
 * Describes one entry in a random reward pool: an id, a HeiDongRewardLevel, raw and derived reward
 * fields, a PinJie grade and an optional time window. The copy constructor copies every field one
 * by one, so callers can build a separate entry from a pool item. CanUseReward checks a tick count
 * against the window. A missing StartTime or NeedHideTime leaves that side of the window open.
 */
using System;
using Newtonsoft.Json;

public class HeiDongRandomRewardConfig : HeiDongRewardConfigBase,IRewardConfig
{
    public HeiDongRandomRewardConfig()
    {
    }

    /// <summary>
    /// The source must not be null; the string fields end up referring to the same string objects
    /// as the source's fields.
    /// </summary>
    public HeiDongRandomRewardConfig(HeiDongRandomRewardConfig config)
    {
        UniqueId = config.UniqueId;
    
        Level = config.Level;

        PinJie = config.PinJie;

        RewardTypeMi = config.RewardTypeMi;

        RewardCountMi = config.RewardCountMi;

        this.rewardType = config.rewardType;

        this.rewardCount = config.rewardCount;

        NeedPlayQuanPing = config.NeedPlayQuanPing;

        StartTime = config.StartTime;

        NeedHideTime = config.NeedHideTime;
    }

    public string UniqueId;

    //表示当前惊喜箱子哪个档次
    public HeiDongRewardLevel Level;


    public string RewardTypeMi;

    public string RewardCountMi;

    public bool NeedPlayQuanPing;

    public DateTime? StartTime;

    public DateTime? NeedHideTime;

    public ItemPinJie PinJie
    {
        get;
        set;
    }

    public string rewardType
    {
        get;
        set;
    }

    public int rewardCount
    {
        get;
        set;
    }

    /// <summary>
    /// curTick is compared with DateTime.Ticks, so it must be in 100-nanosecond ticks on the same
    /// clock basis as StartTime and NeedHideTime.
    /// </summary>
    public bool CanUseReward(long curTick)
    {
        if (StartTime.HasValue)
        {
            // The start is inclusive: a tick equal to StartTime passes this check.
            if (StartTime.Value.Ticks > curTick)
            {
                return false;
            }
        }

        if (NeedHideTime.HasValue)
        {
            // The end is exclusive. For example, with a start at tick 100 and a hide time at tick
            // 200, ticks 100 through 199 are usable and tick 200 is not.
            if ( NeedHideTime.Value.Ticks <= curTick)
            {
                return false;
            }
        }


        return true;
    }
}
