/*
 * Backs the accumulated-share reward popup: each refresh shows current against required share days
 * and enables claiming once current reaches the target. Showing the view marks the popup as shown
 * in the statistics service. Both buttons hide the view and then run the callback set through
 * IniteCloseWindowDo; claiming first collects one "w355" reward.
 */
using System;
using BrireRel;
using UnityEngine;


[RequireComponent(typeof(ShareWindowLeiJiGetGiftWindowView))]
public class ShareWindowLeiJiGetGiftWindowViewModel
    : ViewModeBase<ShareWindowLeiJiGetGiftWindowView>
{
    /// <summary>
    /// May stay null, in which case both buttons only hide the view.
    /// </summary>
    private Action closeWindowDo;

    public GameStatisticsService GetGameStatisticsService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    public void IniteCloseWindowDo(Action _closeWindowDo)
    {
        this.closeWindowDo = _closeWindowDo;
    }
    
    protected override void OnAfterShowView()
    {
        GetGameStatisticsService.SetisShowLeiJiReward();
    }

    protected override void OnInite()
    {
        
    }

    protected override void OnRest()
    {
        
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        int curValue = FaLaoHuHang.JieFaLaoZheng(GetGameStatisticsService.GetCurLeiJiShareDays());
        int TargetValue = FaLaoHuHang.JieFaLaoZheng(GameStatisticsServiceImpl.GetNeedMaxLeiJiDay());
        mUIView.SetFenXiangValue($"{curValue} / {TargetValue}");
        // Reaching the target exactly counts as claimable; for example, converted values 7 and 7
        // show "7 / 7" with the get button.
        mUIView.SetBtnState(curValue >= TargetValue);
    }

    public void ClickConfirmBtn()
    {
        HideView();
        closeWindowDo?.Invoke();
    }

    public void ClickGetRewardBtn()
    {
        JinxReward jinxReward = new JinxReward() { rewardType = "w355", rewardCount = 1 };
        // The reward is collected with no check here that the target was reached.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService()
            .CollectRewardPure(jinxReward, true, nameof(ShareWindowLeiJiGetGiftWindowViewModel), "ClickGetRewardBtn");
        HideView();
        closeWindowDo?.Invoke();
    }
}
