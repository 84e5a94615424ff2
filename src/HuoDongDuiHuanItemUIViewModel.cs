/*
 * Base view model for one exchange entry in an event list. It stores the entry's data, keeps an
 * exchange state that the view follows, and routes a tap according to that state. Callers set up
 * each entry through IniteDuiHuanItem, and subclasses supply the reward claim itself.
 */
using System;
using UnityEngine;
using BrireRel;

public enum DuiHuanStateType
{
    /// <summary>
    /// 未来
    /// </summary>
    WeiLai = 1,
    /// <summary>
    /// 现在
    /// </summary>
    Now = 2,
    /// <summary>
    /// 已经完成
    /// </summary>
    Done = 3
}

// 兑换类型物品
public abstract class HuoDongDuiHuanItemUIViewModel<TView, TData> : ViewModeBase<TView>
    where TView : HuoDongDuiHuanItemUIView
    where TData : HuoDongDuiHuanData
{
    [SerializeField] protected GoodsInfoItemManager GoodsInfoItem;

    /// <summary>
    /// Starts as Now. The view is bound to changes in OnInite.
    /// </summary>
    protected BindableProperty<DuiHuanStateType> curDuiHuanState = new BindableProperty<DuiHuanStateType>(true, DuiHuanStateType.Now);
    
    protected TData _curDuiHuanData;

    protected override void OnInite()
    {
        base.OnInite();
        // The view's SetDuiHuanState is subscribed with invokeOnAdded, so the view reflects the
        // state from the start, not only later changes.
        curDuiHuanState.AddEvent(mUIView.SetDuiHuanState, invokeOnAdded: true);
    }

    public virtual void IniteDuiHuanItem(TData curDuiHuanData, DuiHuanStateType curType, Action onCloseGoodsDetailWindow)
    {
        Inite();
        // The data is stored before SetCurStatus, so overrides of that virtual method can already
        // read _curDuiHuanData.
        this._curDuiHuanData = curDuiHuanData;
        SetCurStatus(curType);
        GoodsInfoItem.SetOnCloseDetailWindowCallback(onCloseGoodsDetailWindow);
        GoodsInfoItem.SetRewardInfo(curDuiHuanData.UIDuiHuanReward);

        mUIView.SetLabCost(curDuiHuanData.UICostCount);
        mUIView.SetLabIndex(curDuiHuanData.SortIndex);
    }
    public virtual void SetCurStatus(DuiHuanStateType duiHuanState)
    {
        curDuiHuanState.Value = duiHuanState;
    }

    private void ClickDuiHuan()
    {
        // WeiLai only shows a localized notice, Now runs the subclass claim, and Done or any other
        // value does nothing.
        switch (curDuiHuanState.Value)
        {
            case DuiHuanStateType.WeiLai:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_GetBeforeFirst"));
                break;
            case DuiHuanStateType.Now:
                ClickDuiHuanGetReward();
                break;
            case DuiHuanStateType.Done:
                break;
            default:
                break;
        }
    }

    protected abstract void ClickDuiHuanGetReward();
}
