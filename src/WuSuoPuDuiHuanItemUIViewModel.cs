/*
 * Drives one exchange item in a chain of items, each linked to the next through Next. Only the
 * item set to the Now state listens to the data manager's exchange currency count. Its red point
 * shows when that count covers UICostCount, and the same flag is passed to the tab red point
 * callback. A successful exchange stops the listening and marks the item Done. After the reward
 * page closes, the next item becomes Now; at the end of the chain, the tab red point is cleared
 * and the exchange is recorded as finished.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuDuiHuanItemUIView))]
public class WuSuoPuDuiHuanItemUIViewModel : HuoDongDuiHuanItemUIViewModel<WuSuoPuDuiHuanItemUIView, WuSuoPuDuiHuanConfig>
{
    /// <summary>
    /// Starts true, and the view's red point follows it through the handler added in OnInite.
    /// </summary>
    private BindableProperty<bool> canDuiHuan = new BindableProperty<bool>(defult: true);

    public WuSuoPuDuiHuanItemUIViewModel Next;

    Action<bool> mSetYeQianRedPoint;

    private WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    protected override void OnInite()
    {
        base.OnInite();
        canDuiHuan.AddEvent(mUIView.ShowRedPoint, -1, true);
    }

    public void SetCallback(Action<bool> setYeQianRedPoint)
    {
        mSetYeQianRedPoint = setYeQianRedPoint;
    }

    public override void SetCurStatus(DuiHuanStateType duiHuanState)
    {
        base.SetCurStatus(duiHuanState);
        // Done and WeiLai items never subscribe, so only the current item reacts to currency
        // changes.
        if (duiHuanState == DuiHuanStateType.Now)
        {
            RegisterDuiHuanBiCountEvent();
        }
    }

    protected override void ClickDuiHuanGetReward()
    {
        List<JinxReward> curReward = dataManager.DuiHuanItem(_curDuiHuanData);
        // A null or empty reward list counts as a failed exchange and shows the shortage popup
        // instead.
        if (curReward != null && curReward.Count > 0)
        {
            UnregisterDuiHuanBiCountEvent();
            canDuiHuan.Value = false;
            curDuiHuanState.Value = DuiHuanStateType.Done;
            // CheckNextItem runs as the reward page's callback, so the next item only becomes
            // current after the page is closed.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(curReward, CheckNextItem);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("DuiHuanBi_WSPBuZhuTips");
        }
    }

    private void CheckNextItem()
    {
        if (Next != null)
        {
            Next.SetCurStatus(DuiHuanStateType.Now);
        }
        else
        {
            mSetYeQianRedPoint?.Invoke(false);
            dataManager.SetIsFinishDuiHuan(true);
        }
    }

    private void RegisterDuiHuanBiCountEvent()
    {
        dataManager.RegisterDuiHuanBiCountEvent(OnChangeDuiHuanBiCount, -1, true);
    }

    private void UnregisterDuiHuanBiCountEvent()
    {
        dataManager.UnregisterDuiHuanBiCountEvent(OnChangeDuiHuanBiCount);
    }

    private void OnDestroy()
    {
        UnregisterDuiHuanBiCountEvent();
    }

    private void OnChangeDuiHuanBiCount(int count)
    {
        // Example: a count of 50 against a UICostCount of 60 sets canDuiHuan to false and hides
        // the red point.
        canDuiHuan.Value = count >= _curDuiHuanData.UICostCount;
        if (mSetYeQianRedPoint != null)
        {
            mSetYeQianRedPoint(canDuiHuan.Value);
        }
    }
}
