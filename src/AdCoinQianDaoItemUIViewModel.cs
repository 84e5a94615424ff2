/*
 * Drives one day cell. InitItem compares the cell's day number with the service's current day
 * index to choose Done, Today or Future, then pushes the reward count and day number into bindable
 * properties. OnInite subscribed the view's setters to those properties.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(AdCoinQianDaoItemUIView))]
public class AdCoinQianDaoItemUIViewModel : ViewModeBase<AdCoinQianDaoItemUIView>
{
	private enum ItemState
	{
		Done,
		Today,
		Future
	}

	private BindableProperty<int> mCount = new BindableProperty<int>(true, 0);

	private BindableProperty<int> mDays = new BindableProperty<int>(true, 0);

	private BindableProperty<ItemState> mState = new BindableProperty<ItemState>(true, ItemState.Done);

	protected override void OnInite()
	{
		mCount.AddEvent(mUIView.SetLabCount);
		mDays.AddEvent(mUIView.SetLabDay);
		// Each state shows exactly one of the three roots and hides the other two.
		mState.AddEvent(delegate(ItemState state)
		{
			mUIView.ShowGobjDone(state == ItemState.Done);
			mUIView.ShowGobjToday(state == ItemState.Today);
			mUIView.ShowGobjFuture(state == ItemState.Future);
		});
	}

	public bool InitItem(int days)
	{
		mDays.Value = days;
		mCount.Value = AdCoinQianDaoService.ShareSingleTon.GetRewardCount(days);
		int toDayIndex = AdCoinQianDaoService.ShareSingleTon.GetToDayIndex();
		// Example: with today index 3, day 2 is Done, day 4 is Future and only day 3 takes the
		// Today branch.
		if (days < toDayIndex)
		{
			mState.Value = ItemState.Done;
		}
		else if (days > toDayIndex)
		{
			mState.Value = ItemState.Future;
		}
		else
		{
			mState.Value = ItemState.Today;
			SetTodayIsDone(AdCoinQianDaoService.ShareSingleTon.TodayIsDone());
			// Returning true tells the caller which cell represents today.
			return true;
		}
		return false;
	}

	public void SetTodayIsDone(bool isDone)
	{
		mUIView.ShowGobjTodayDone(isDone);
	}
}
