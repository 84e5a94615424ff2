/*
 * Base for a holiday boss event page that pairs a serialized view with a background color.
 * InitPage must run before ShowPage, because it stores the manager that mDataService and showing
 * depend on, and it leaves the view hidden.
 */
using BrireRel;
using UnityEngine;

public abstract class HolidayBossPageViewModeBase<TView> : UnityEngine.MonoBehaviour where TView : ViewBase
{
	[HeaderAttribute("HolidayBossPageViewModeBase")]
	[SerializeField]
	protected TView mUIView;

	[SerializeField]
	protected Color32 bgColor;

	protected HolidayBossEventPageManager mManager;

	protected bool mIsShowing;

	protected abstract void OnInit();

	protected HolidayBossServiceManager mDataService => mManager.mDataService;

	public void InitPage(HolidayBossEventPageManager manager)
	{
		mManager = manager;
		OnInit();
		mUIView.DoHide();
	}

	public void ShowPage(bool show)
	{
		if (show)
		{
			// Repeated show or hide calls return early, so the hooks and the color change fire
			// only once per real state change.
			if (mIsShowing)
			{
				return;
			}
			mIsShowing = true;
			mUIView.DoShow();
			OnShowing();
			mManager.ChangeShineColor(bgColor);
			return;
		}
		if (!mIsShowing)
		{
			return;
		}
		mIsShowing = false;
		mUIView.DoHide();
		OnHiding();
	}

	protected virtual void OnShowing()
	{
	}

	protected virtual void OnHiding()
	{
	}

	public bool IsShowing => mIsShowing;
}
