/*
 * ZhuoMian reward panel whose got and can-get visuals both follow data-manager events. A claim
 * marks the reward got and shows a single reward through ChestRwdShowNEW instead of a list, with
 * OnGetRewardSuccess as its callback.
 */
using BrireRel;

public class DouYinFuLi_ZhuoMian : DouYinFuLiWindow
{
    protected override void DoInit()
    {
        DouYinFuLiDataManager.ShareSingleTon.RegisterZhuoMianRewardIsGotEvent(OnChangeGetRewardState);
        DouYinFuLiDataManager.ShareSingleTon.RegisterIsAddDesktopEvent(OnChangeCanGetRewardState);
    }

    protected override void DoDestroy()
    {
        DouYinFuLiDataManager.ShareSingleTon.UnregisterZhuoMianRewardIsGotEvent(OnChangeGetRewardState);
        DouYinFuLiDataManager.ShareSingleTon.UnregisterIsAddDesktopEvent(OnChangeCanGetRewardState);
    }

    protected override void DoShowWindow()
    {
    }

    protected override void ClickJumpBtn()
    {
    }

    protected override void ClickGetBtn()
    {
        // Runs before marking and showing the reward so the host is already hidden.
        OnStartGetReward();
        DouYinFuLiDataManager.ShareSingleTon.SetZhuoMianRewardIsGot();
        JinxReward jinxReward = new JinxReward
        {
            rewardType = "w375",
            rewardCount = 1
        };
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jinxReward, OnGetRewardSuccess);
    }
}
