/*
 * Updates the refresh button whenever the data manager's static refresh-count event fires, and
 * forwards clicks to a callback set by the exchange page. The event is unregistered on the shared
 * destroy event.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongDuiHuanRefreshBtnUIView))]
public class HeiDongDuiHuanRefreshBtnUIViewModel : ViewModeBase<HeiDongDuiHuanRefreshBtnUIView>
{
    HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    HuoBiDataService huoBiDataService => JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
    
    protected override void OnInite()
    {
        HeiDongDataManager.RegisterCurRefreshTimesEvent(SetRefreshBtn);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    private void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterCurRefreshTimesEvent(SetRefreshBtn);
    }

    /// <summary>
    /// The cost is times squared times 20, capped at 2000. For example, 0 gives 0, shown as the
    /// free button, 3 gives 180, and 11 gives 2420, which is capped to 2000. The label shows the
    /// cost over the current diamond count.
    /// </summary>
    private void SetRefreshBtn(int times)
    {
        var cost = times * times * 20;
        if (cost > 2000)
        {
            cost = 2000;
        }
        
        mUIView.SetBtnState(cost > 0);
        mUIView.SetLabDiamondCost(string.Format("{0} / {1}", cost, huoBiDataService.GetDiamondCount()));
    }
    
    private System.Action mOnClickRefreshRewardList;
    
    public void SetBackBtnCallback(System.Action onClickRefreshRewardList)
    {
        mOnClickRefreshRewardList = onClickRefreshRewardList;
    }
    
    public void OnClickRefreshRewardList()
    {
        mOnClickRefreshRewardList?.Invoke();
    }
}
