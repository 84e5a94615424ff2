/*
 * Holds data only: a reward entry with an Index, an optional StartShowTime/EndShowTime pair, a
 * PinJie grade, and rewardType and rewardCount as settable properties.
 */
using System;
using Newtonsoft.Json;


public class HeiDongRewardConfig : HeiDongRewardConfigBase,IRewardConfig
{
    public int Index;

    public DateTime? StartShowTime;

    public DateTime? EndShowTime;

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
}
