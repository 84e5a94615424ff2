/*
 * Handles one sign-in day cell. SetMarketSignConfig caches the day index and reward count from the
 * config and writes both to the view. SetItemState then compares the cached day with today and
 * with the last signed day to choose Done, NotCanGet or CanGet. A click asks the data manager to
 * sign. Depending on the returned state, it shows a popup or opens the reward page, whose success
 * callback marks the cell Done.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongMarketSignUIView))]
public class HeiDongMarketSignUIViewModel : ViewModeBase<HeiDongMarketSignUIView>
{
    /// <summary>
    /// Kept so that a click passes the same config back to ClickMarketSign.
    /// </summary>
    private HeiDongMarketSignConfig mCurConfig;

    private int mDayIndexCache;

    private int mRewardCountCache;

    private HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }


    public void SetMarketSignConfig(HeiDongMarketSignConfig config)
    {
        mCurConfig = config;
        // Must be set before the first SetItemState call, since every state decision compares
        // against this cached day.
        mDayIndexCache = FaLaoHuHang.JieFaLaoZheng(config.DayIndex);
        string jsonDate = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("HoliDaySign_DayIndex");
        mUIView.SetLabDayIndex(string.Format(jsonDate, mDayIndexCache));
        mRewardCountCache = FaLaoHuHang.JieFaLaoZheng(config.RewardCount);
        mUIView.SetLabRewardCount(mRewardCountCache);
    }

    /// <summary>
    /// Example: with cell day 3, today 3 and last day 2, the result is CanGet; with last day 3 it
    /// is Done; with today 4 it is Done; with today 2 it is NotCanGet.
    /// </summary>
    public void SetItemState(int lastDayIndex, int todayIndex, bool isTimeOut)
    {
        if (todayIndex < mDayIndexCache)
        {
            mUIView.SetTodayState(CanGetState.NotCanGet);
        }
        else if (todayIndex > mDayIndexCache)
        {
            mUIView.SetTodayState(CanGetState.Done);
        }
        else if (lastDayIndex == todayIndex)
        {
            mUIView.SetTodayState(CanGetState.Done);
        }
        else
        {
            mUIView.SetTodayState(CanGetState.CanGet);
            // Only this branch calls ShowToDayRedPoint, passing false once the event has timed
            // out.
            mUIView.ShowToDayRedPoint(!isTimeOut);
        }
    }

    private void OnClickItem()
    {
        SignState signState = dataManager.ClickMarketSign(mCurConfig);
        switch (signState)
        {
            case SignState.YiQianDao:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongCoinYiQianDao");
                break;
            case SignState.WeiDaDao:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongCoinCantQianDao");
                break;
            case SignState.KeQianDao:
                // The reward amount is the count cached from the config, under a fixed reward
                // type.
                JinxReward reward = new JinxReward
                {
                    rewardType = "CJHeiDongBi",
                    rewardCount = mRewardCountCache
                };
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(reward,
                    OnGetRewardSuccess, GetRewardWay.Normal);
                break;
            case SignState.TimeOut:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongCoinQianDao_TimeOver");
                break;
            default:
                break;
        }
    }

    private void OnGetRewardSuccess()
    {
        mUIView.SetTodayState(CanGetState.Done);
    }
}

/// <summary>
/// The cell states chosen by SetItemState; Done is also set directly after a successful reward
/// claim.
/// </summary>
public enum CanGetState
{
    Done,
    NotCanGet,
    CanGet
}
