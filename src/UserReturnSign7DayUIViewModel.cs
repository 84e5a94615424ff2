/*
 * Drives one seven-day reward slot. InitItem stores the slot's index and click callback,
 * subscribes to the manager's selected-index changes, and shows the owned tag when the slot's
 * ShanZhi data reports IsGetALL.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(UserReturnSign7DayUIView))]
public class UserReturnSign7DayUIViewModel : ViewModeBase<UserReturnSign7DayUIView>
{
	private int index;

	private Action<int> onClickYuLan;

	public void InitItem(int index, Action<int> onClickYuLan)
	{
		this.index = index;
		this.onClickYuLan = onClickYuLan;
		BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.RegisterSign7DayRewardIndexEvent(OnChangeSelectIndex, -1);
		ShanZhiData shanZhiData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetShanZhiId(index));
		ShowOwnTag(shanZhiData.IsGetALL);
	}

	public void ShowOwnTag(bool show)
	{
		mUIView.ShowOwnTag(show);
	}

	private void OnChangeSelectIndex(int selectIndex)
	{
		// Every slot except the selected one shows its unselected overlay, so one selection change
		// updates all subscribed slots.
		mUIView.ShowUnSelect(selectIndex != index);
	}

	private void ClickYuLanButton()
	{
		onClickYuLan?.Invoke(index);
	}

	private void OnClicked()
	{
		// A slot whose ShanZhi is fully obtained cannot become the selected reward index.
		if (!JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetShanZhiId(index))
			.IsGetALL)
		{
			BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.Set7DayRewardIndex(index);
		}
	}
}
