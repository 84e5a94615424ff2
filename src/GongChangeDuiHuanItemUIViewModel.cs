/*
 * Model for one sequential exchange slot. The page model sets its state and whether it can be
 * afforded, and two bindable properties push these to the view. NextItem links to the following
 * slot so the page model can advance after a purchase, and clicks hand this model back through the
 * registered callback.
 */
using BrireRel;
using UnityEngine;
using System;

[RequireComponent(typeof(GongChangeDuiHuanItemUIView))]
public class GongChangeDuiHuanItemUIViewModel : ViewModeBase<GongChangeDuiHuanItemUIView>
{
    #region 属性及数据
    public enum ItemState
    {
        Now,
        Future,
        Finish
    }

    [SerializeField]
    GoodsInfoItemManager GoodsInfoItem;

    [HideInInspector]
    public GongChangeDuiHuanItemUIViewModel NextItem;

    BindableProperty<ItemState> mItemState = new BindableProperty<ItemState>(true, ItemState.Now);
    BindableProperty<bool> mCanDuiHuan = new BindableProperty<bool>(true, false);

    public GongChangDuiHuanData CurData { get { return mCurData; } }
    GongChangDuiHuanData mCurData;

    Action<GongChangeDuiHuanItemUIViewModel> mOnClickDuiHuanItem;
    #endregion

    protected override void OnInite()
    {
        // Each state shows its own object and hides the other two.
        mItemState.AddEvent((ItemState state) =>
        {
            mUIView.ShowGobjFuture(state == ItemState.Future);
            mUIView.ShowGobjNow(state == ItemState.Now);
			mUIView.ShowGobjFinish(state == ItemState.Finish);
		});

        mCanDuiHuan.AddEvent(mUIView.ShowRedPoint);
    }

	/// <summary>
	/// Because this is async void, the labels and close callback are set at once, while the reward
	/// display finishes later and the caller does not wait for it.
	/// </summary>
	public async void SetData(GongChangDuiHuanData data, Action onCloseGoodsDetailWindow)
    {
        mCurData = data;
        mUIView.SetLabIndex(data.SortIndex);
        mUIView.SetLabCost(data.UIHuaFeiShuLiang);
        GoodsInfoItem.SetOnCloseDetailWindowCallback(onCloseGoodsDetailWindow);
        await GoodsInfoItem.SetRewardInfo(data.UIDuiHuanReward);
    }

    public void SetItemState(ItemState state)
    {
        mItemState.Value = state;
    }

    public void SetCanGet(bool canGet)
    {
        mCanDuiHuan.Value = canGet;
    }

    public void SetOnClickDuiHuanButton(Action<GongChangeDuiHuanItemUIViewModel> callBack)
    {
        mOnClickDuiHuanItem = callBack;
    }

	#region 按钮
	private void ClickDuiHuan()
    {
        mOnClickDuiHuanItem?.Invoke(this);
    }
    #endregion
}
