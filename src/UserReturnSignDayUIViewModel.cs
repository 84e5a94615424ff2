/*
 * Binds one daily sign-in cell to the return event manager. InitItem sets the day and its reward
 * count, then picks a state by comparing the day with today's sign day index, and property events
 * push each change to the view.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(UserReturnSignDayUIView))]
public class UserReturnSignDayUIViewModel : ViewModeBase<UserReturnSignDayUIView>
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
		mState.AddEvent(delegate(ItemState state)
		{
			// Exactly one of the three groups is active for any state.
			mUIView.ShowGobjDone(state == ItemState.Done);
			mUIView.ShowGobjToday(state == ItemState.Today);
			mUIView.ShowGobjFuture(state == ItemState.Future);
		});
	}

	public bool InitItem(int days)
	{
		mDays.Value = days;
		mCount.Value = BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetSignRewardCount(days);
		int todaySignDayIndex = BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetTodaySignDayIndex();
		// With today at day 3, days 1 and 2 are Done, day 3 is Today and day 4 onward is Future.
		if (days < todaySignDayIndex)
		{
			mState.Value = ItemState.Done;
		}
		else if (days > todaySignDayIndex)
		{
			mState.Value = ItemState.Future;
		}
		else
		{
			mState.Value = ItemState.Today;
			SetTodayIsDone(BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetTodayIsSign());
			// Only the today cell returns true.
			return true;
		}
		return false;
	}

	public void SetTodayIsDone(bool isDone)
	{
		mUIView.ShowGobjTodayDone(isDone);
	}
}
