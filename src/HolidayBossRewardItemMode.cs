/*
 * Base view model for one reward entry. SetConfig keeps the config, readable through Config, and
 * passes its reward to the view. SetStatus folds two flags into a three-state Status, and
 * OnChangeStatus turns that status into the visibility of the entry's can-get, cannot-get, glow
 * and got objects. OnInite subscribes that handler to the bindable status.
 */
using BrireRel;

public abstract class HolidayBossRewardItemMode<T> : ViewModeBase<T> where T : HolidayBossRewardItem
{
	public enum Status
	{
		NotCanGet,
		CanGetNotGot,
		Got
	}

	protected HolidayBossRewardConfig mTempConfig;

	private BindableProperty<Status> status = new BindableProperty<Status>(skipSameValue: true, Status.NotCanGet);

	public HolidayBossRewardConfig Config => mTempConfig;

	protected override void OnInite()
	{
		mUIView.SetCanGetGuangLayer(29, true);
		status.AddEvent(new BindablePropertyValueChangeDelegate<Status>.CallBack(OnChangeStatus), -1, true);
	}

	public virtual void SetConfig(HolidayBossRewardConfig config)
	{
		mTempConfig = config;
		mUIView.SetRewardUI(config.Reward);
	}

	public void SetStatus(bool isGot, bool canGet)
	{
		// isGot takes priority over canGet, so (true, false) still gives Got; only (false, true)
		// gives CanGetNotGot, and (false, false) gives NotCanGet.
		status.Value = isGot ? Status.Got : (canGet ? Status.CanGetNotGot : Status.NotCanGet);
	}

	private void OnChangeStatus(Status status)
	{
		switch (status)
		{
			case Status.CanGetNotGot:
				mUIView.ShowGobjCanGet(true);
				mUIView.ShowGobjCanNotGet(false);
				mUIView.ShowGobjCanGetGuang(true);
				mUIView.ShowGobjGot(false);
				break;
			case Status.NotCanGet:
				mUIView.ShowGobjCanGet(false);
				mUIView.ShowGobjCanNotGet(true);
				mUIView.ShowGobjCanGetGuang(false);
				mUIView.ShowGobjGot(false);
				break;
			// Got keeps the can-get object visible next to the got mark but turns the glow off.
			case Status.Got:
				mUIView.ShowGobjCanGet(true);
				mUIView.ShowGobjCanNotGet(false);
				mUIView.ShowGobjCanGetGuang(false);
				mUIView.ShowGobjGot(true);
				break;
		}
	}
}
