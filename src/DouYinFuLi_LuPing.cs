/*
 * LuPing reward panel. Its got visuals follow the data manager's today-LuPing event. On each show,
 * the get button is enabled only if IsFinishLuPingShare is true. A claim calls OnStartGetReward,
 * marks today's reward got, and then opens a reward list page whose completion callback is
 * OnGetRewardSuccess.
 */
using BrireRel;
using System.Collections.Generic;

public class DouYinFuLi_LuPing : DouYinFuLiWindow
{
    protected override void DoInit()
    {
        DouYinFuLiDataManager.ShareSingleTon.RegisterTodayLuPingRewardIsGotEvent(OnChangeGetRewardState);
    }

    protected override void DoDestroy()
    {
        // Removes the same method reference registered in DoInit, so the listener lives only as
        // long as the panel object.
        DouYinFuLiDataManager.ShareSingleTon.UnregisterTodayLuPingRewardIsGotEvent(OnChangeGetRewardState);
    }

    protected override void DoShowWindow()
    {
        OnChangeCanGetRewardState(DouYinFuLiDataManager.ShareSingleTon.IsFinishLuPingShare);
    }

    protected override void ClickJumpBtn()
    {
    }

    protected override void ClickGetBtn()
    {
        OnStartGetReward();
        // The got flag is set before the list is built. The three entries are identical, each one
        // unit of AcitivityReward.DoubleIconList[3].
        DouYinFuLiDataManager.ShareSingleTon.SetTodayLuPingRewardIsGot();
        List<JinxReward> jinxRewards = new List<JinxReward>();
        jinxRewards.Add(new JinxReward
        {
            rewardType = AcitivityReward.DoubleIconList[3],
            rewardCount = 1
        });
        jinxRewards.Add(new JinxReward
        {
            rewardType = AcitivityReward.DoubleIconList[3],
            rewardCount = 1
        });
        jinxRewards.Add(new JinxReward
        {
            rewardType = AcitivityReward.DoubleIconList[3],
            rewardCount = 1
        });
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(jinxRewards, OnGetRewardSuccess);
    }
}
