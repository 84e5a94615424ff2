/*
 * Drives an investment panel. It reads the cost and return amounts from an ITouZiService, tracks
 * one of three states and lets the view follow that state. SetTouZiService must be called before
 * refreshing or clicking. AutoRefreshData chooses between a running countdown and the finished
 * state. A click spends currency, marks the purchase, shows the reward and then calls the stored
 * success callback.
 */
using System;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(TouZiUIView))]
public class TouZiUIViewModel : ViewModeBase<TouZiUIView>
{
    private BindableProperty<TouZiState> mTouZiState = new BindableProperty<TouZiState>(true, TouZiState.OnTime);

    private ITouZiService touZiService;

    private Action mOnGetRewardSuccess;
    
    /// <summary>
    /// Source name passed with currency changes and reward display. SetLaiYuan replaces it.
    /// </summary>
    private string className = "HuoWenTouZiUIViewModel";

    protected override void OnInite()
    {
        mTouZiState.AddEvent(OnChangeTouZiState, invokeOnAdded: true);
    }
    
    /// <summary>
    /// OnTime shows the buy button. End shows the end button, stops the tween and enables the
    /// countdown display. Finish sets the owned state.
    /// </summary>
    private void OnChangeTouZiState(TouZiState state)
    {
        mUIView.ShowTouZiButton(state == TouZiState.OnTime);
        mUIView.ShowEndButton(state == TouZiState.End);
        mUIView.TurnOffUITween(state == TouZiState.End);
        mUIView.SetOwnState(state == TouZiState.Finish);
        mUIView.SetDaoJiShiState(state == TouZiState.End);
    }
    
    public void SetTouZiService(ITouZiService service)
    {
        this.touZiService = service;
    }

    public void SetLaiYuan(string className)
    {
        this.className = className;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Without a service, nothing is refreshed.
        if (this.touZiService == null)
        {
            return;
        }

        BrownTouZiConfig brownTouZiConfig = this.touZiService.GetTouZiConfig();
        this.mUIView.SetLabMaxCount(brownTouZiConfig.UITouZiReturnBase.ToStringEX());
        this.mUIView.SetLabButtonPrice(brownTouZiConfig.UITouZiCost.ToStringEX());
        this.mUIView.SetLabReturnCount(brownTouZiConfig.UITouZiReturnExtra.ToStringEX());
        // The total shown is base plus extra, for example 100 + 50 gives 150.
        this.mUIView.SetLabTotalGetCount((brownTouZiConfig.UITouZiReturnBase + brownTouZiConfig.UITouZiReturnExtra).ToStringEX());
        // The same 7777 test in OnClickTouZiButton treats the investment as already bought.
        if (this.touZiService.GetIsBuyTouZi().JieFaLaoZheng() != 7777)
        {
            mTouZiState.Value = TouZiState.OnTime;
            this.touZiService.StartTouZiDaoJiShi();
            // The value returned by JieFaLaoChang is used as DateTime ticks.
            DateTime GoalTime = new DateTime(this.touZiService.GetTouZiDaoJiShi().JieFaLaoChang());
            this.mUIView.SetDaoJiShi(GoalTime,
                () =>
                {
                    // When the countdown expires, the state moves to End.
                    mTouZiState.Value = TouZiState.End;
                });
        }
        else
        {
            this.mTouZiState.Value = TouZiState.Finish;
        }
    }

    private void OnClickTouZiButton()
    {
        // Relies on touZiService having been set by SetTouZiService.
        if(this.touZiService.GetIsBuyTouZi().JieFaLaoZheng() == 7777)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("yitouzi");
            return;
        }
        
        BrownTouZiConfig brownTouZiConfig = this.touZiService.GetTouZiConfig();
        int TouZiCost = brownTouZiConfig.TouZiCost.JieFaLaoZheng();
        // Buying needs owned currency of at least the cost. With a cost of 500, owning 500 is
        // enough.
        if (this.touZiService.GetOwnTouZiCostHuoBi().JieFaLaoZheng() >= TouZiCost)
        {
            // The negated cost is wrapped with JiaFaLao before it is added, so currency is
            // deducted.
            this.touZiService.AddTouZiHuoBi((-TouZiCost).JiaFaLao(), className, "OnClickTouZiButton");
            int getCount = brownTouZiConfig.TouZiReturnBase.JieFaLaoZheng() + brownTouZiConfig.TouZiReturnExtra.JieFaLaoZheng();
            JinxReward curReward = new JinxReward()
            {
                rewardType = this.touZiService.GetTouZiHuoBiName(),
                rewardCount = getCount
            };
            
            // The purchase is recorded and the state set to Finish before the reward is shown, so
            // the panel already shows as owned.
            this.touZiService.SetIsBuyTouZi();
            mTouZiState.Value = TouZiState.Finish;
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(className, "OnClickTouZiButton");
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(curReward,
                () =>
                {
                    // Runs only after the reward display completes.
                    mOnGetRewardSuccess?.Invoke();
                });
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(this.touZiService.ZouTiHuoBiBuZuTips());
        }
    }

    public void SetOnGetRewardSuccess(Action callBack)
    {
        this.mOnGetRewardSuccess = callBack;
    }
    private enum TouZiState
    {
        OnTime,
        Finish,
        End,
    }
}
