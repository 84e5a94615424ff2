/*
 * SanBu reward panel. Its got visuals follow today's SanBu event and its can-get visuals follow
 * the IsFromCeBianLan event, so DoShowWindow has nothing to refresh. A claim calls
 * OnStartGetReward, marks today's SanBu reward got, and passes a three-entry list to the reward
 * page with OnGetRewardSuccess as the completion callback.
 */
using BrireRel;
using System.Collections.Generic;

public class DouYinFuLi_SanBu : DouYinFuLiWindow
{ 
    protected override void DoInit()
    {
        DouYinFuLiDataManager.ShareSingleTon.RegisterTodaySanBuRewardIsGotEvent(OnChangeGetRewardState);
        DouYinFuLiDataManager.ShareSingleTon.RegisterIsFromCeBianLanEvent(OnChangeCanGetRewardState);
    }

    protected override void DoDestroy()
    {
        // Both listeners registered in DoInit are removed here using the same method references.
        DouYinFuLiDataManager.ShareSingleTon.UnregisterTodaySanBuRewardIsGotEvent(OnChangeGetRewardState);
        DouYinFuLiDataManager.ShareSingleTon.UnregisterIsFromCeBianLanEvent(OnChangeCanGetRewardState);
    }

    protected override void DoShowWindow()
    {
    }

    protected override void ClickJumpBtn()
    {
    }

    protected override void ClickGetBtn()
    {
        // OnStartGetReward runs first so the host hides before the reward page opens.
        OnStartGetReward();
        DouYinFuLiDataManager.ShareSingleTon.SetTodaySanBuRewardIsGot();
        List<JinxReward> jinxRewards = new List<JinxReward>();
        jinxRewards.Add(new JinxReward
        {
            rewardType = "q000",
            rewardCount = 666
        });
        jinxRewards.Add(new JinxReward
        {
            rewardType = "q001",
            rewardCount = 66
        });
        jinxRewards.Add(new JinxReward
        {
            rewardType = "yurenbi",
            rewardCount = 666
        });
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(jinxRewards, OnGetRewardSuccess);
    }
}
