/*
 * Controls one sign-in item. Bound properties forward count, day and state changes to the view.
 * The item's day is compared with the service's today index to choose which variant is shown.
 */
using UnityEngine;
using BrireRel;
[RequireComponent(typeof(CodeTQianDaoItemUIView))]
public class CodeTQianDaoItemUIViewModel : ViewModeBase<CodeTQianDaoItemUIView>
{
	private enum ItemState
	{
		Done, Today, Future
	}
	private BindableProperty<int> mCount = new BindableProperty<int>();
	private BindableProperty<int> mDays = new BindableProperty<int>();
	private BindableProperty<ItemState> mState = new BindableProperty<ItemState>();

	protected override void OnInite()
	{
		mCount.AddEvent(mUIView.SetLabCount);
		mDays.AddEvent(mUIView.SetLabDay);
		// Each state change leaves one parent node active and hides the other two.
		mState.AddEvent((state) => {
			mUIView.ShowGobjDone(state == ItemState.Done);
			mUIView.ShowGobjToday(state == ItemState.Today);
			mUIView.ShowGobjFuture(state == ItemState.Future);
		});
	}
	public bool InitItem(int days)
	{
		mDays.Value = days;
		// Day 5 always shows a count of 1. Every other day asks the service for its reward count.
		mCount.Value = days == 5 ? 1 : CodeTQianDaoService.ShareSingleTon.GetRewardCount(days);

		int midDay = CodeTQianDaoService.ShareSingleTon.GetToDayIndex();
		// If today's index is 2, then day 1 is Done, day 3 is Future, and day 2 is Today. Only day
		// 2 returns true and sets the today-done mark from the service.
		if(days < midDay)
		{
			mState.Value = ItemState.Done;
		}	
		else if(days > midDay)
		{
			mState.Value = ItemState.Future;
		}	
		else
		{
			mState.Value = ItemState.Today;
			SetTodayIsDone(CodeTQianDaoService.ShareSingleTon.TodayIsDone());
			return true;
		}
		return false;
	}
	public void SetTodayIsDone(bool isDone)
	{
		mUIView.ShowGobjTodayDone(isDone);
	}
}
