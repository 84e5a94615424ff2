/*
 * Common base for sale item view models. It exposes the audio service, an empty FailCallBack hook
 * that subclasses may override, and a mapper that reports rewards to statistics.
 */
using BrireRel;
using System;

public abstract class SaleItemUIViewModelBase<T> : ViewModeBase<T> where T : SaleItemUIViewBase
{
    protected AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    protected virtual void FailCallBack(string msg)
    {

    }

    /// <summary>
    /// Reports a reward by its type. The two fixed codes, any t or T prefix, and rebirthtool each
    /// map to their own call; any other type is not reported.
    /// </summary>
    protected void UpdataSaleGethuobiFlurry(string _rewardType, int _rewardCount)
    {
        if (_rewardType == "q000")
        {
            FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(_rewardCount);
        }
        else if (_rewardType == "q001")
        {
            FlurryStatisticsGame.Diamond_Get_Way_BUYRMBSAL(_rewardCount);
        }
        else if (_rewardType.StartsWith("t") || _rewardType.StartsWith("T"))
        {
            FlurryStatisticsGame.Tool_Get_Way_RMBSale(_rewardType, _rewardCount);
        }
        else if (_rewardType == "rebirthtool")
        {
            FlurryStatisticsGame.RebirthItem_Get_Way_BuySale(_rewardCount);
        }

    }
}
