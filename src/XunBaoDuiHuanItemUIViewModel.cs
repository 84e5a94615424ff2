/*
 * Drives one exchange item in a chain of items linked through Next, showing its red point and the
 * tab's red point from the coin count. An item only listens to the coin count once its status
 * becomes Now. A successful exchange stops listening, marks the item Done and shows the reward
 * page. When that page is done, the next item becomes Now, or the tab's red point is cleared if
 * this was the last item. SetCallback must be called before the counts arrive, or the tab and
 * shortage callbacks are skipped.
 */
using UnityEngine;

[RequireComponent(typeof(XunBaoDuiHuanItemUIView))]
public class XunBaoDuiHuanItemUIViewModel : HuoDongDuiHuanItemUIViewModel<XunBaoDuiHuanItemUIView, XunBaoDuiHuanConfig>
{
    private XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
    private BindableProperty<bool> canDuiHuan = new BindableProperty<bool>();

    public XunBaoDuiHuanItemUIViewModel Next;

    private System.Action<bool> mSetYeQianRedPoint;
    private System.Action<int> mOnHuoBiBuZu;

    protected override void OnInite()
    {
        base.OnInite();
        // invokeOnAdded sets the view's red point from the current value right away.
        canDuiHuan.AddEvent(mUIView.ShowRedPoint, invokeOnAdded: true);
    }

    public void SetCallback(System.Action<bool> setYeQianRedPoint, System.Action<int> onHuoBiBuZu)
    {
        mSetYeQianRedPoint = setYeQianRedPoint;
        mOnHuoBiBuZu = onHuoBiBuZu;
    }

    public override void SetCurStatus(DuiHuanStateType duiHuanState)
    {
        base.SetCurStatus(duiHuanState);
        if(duiHuanState == DuiHuanStateType.Now)
        {
            RegisterDuiHuanBiCountEvent();
        }
    }

    protected override void ClickDuiHuanGetReward()
    {
        var rewards = dataManager.DuiHuanItem(_curDuiHuanData);
        if (rewards != null && rewards.Count > 0)
        {
            // Unsubscribes first so later count changes cannot light the red points of a finished
            // item.
            UnregisterDuiHuanBiCountEvent();
            canDuiHuan.Value = false;
            curDuiHuanState.Value = DuiHuanStateType.Done;
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, CheckNextItem);
        }
        else
        {
            // No rewards is taken as a shortage of coins, and the callback gets the cost.
            mOnHuoBiBuZu?.Invoke(_curDuiHuanData.UICostCount);
        }
    }

    private void CheckNextItem()
    {
        if(Next != null)
        {
            Next.SetCurStatus(DuiHuanStateType.Now);
        }
        else
        {
            mSetYeQianRedPoint?.Invoke(false);
        }
    }

    //QQQ ==================== 注册白毛币事件 ====================
    private void RegisterDuiHuanBiCountEvent()
    {
        dataManager.RegisterBaiMaoBiCountEvent(OnChangeDuiHuanBiCount, InvokeAfterRegisting: true);
    }

    private void UnregisterDuiHuanBiCountEvent()
    {
        dataManager.UnregisterBaiMaoBiCountEvent(OnChangeDuiHuanBiCount);
    }

    public void OnCloseEvent()
    {
        UnregisterDuiHuanBiCountEvent();
        Next = null;
    }

    private void OnChangeDuiHuanBiCount(long count)
    {
        // For example, with a cost of 10, a count of 10 gives true and a count of 9 gives false.
        canDuiHuan.Value = (count >= _curDuiHuanData.UICostCount);
        mSetYeQianRedPoint?.Invoke(canDuiHuan.Value);
    }
}
