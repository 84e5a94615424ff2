/*
 * Plays the opening-light animation for one item and lets a shared flag pause or resume it.
 * PlayKaiJiang stores two callbacks, subscribes to needStopAnima and starts the configured clip.
 * While the item is subscribed, each change of the flag sets the speed of every animation state.
 * OnPlayDaJiang and OnShowReward unsubscribe, run their stored callback once and clear it. Hiding
 * the view turns all three effects off.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongKaiJiangGuangItemUIView))]
public class HeiDongKaiJiangGuangItemUIViewModel : ViewModeBase<HeiDongKaiJiangGuangItemUIView>
{
	[SerializeField]
	private Animation anima;

	[SerializeField]
	private string animaName;

	private Action mOnShowReward;

	private Action mOnPlayDaJiang;

	/// <summary>
	/// Static, so one value is shared by every item, and a change reaches every item subscribed at
	/// that moment. It starts as true.
	/// </summary>
	public static BindableProperty<bool> needStopAnima = new BindableProperty<bool>(defult: true);

	protected override void OnReadyHideView()
	{
		base.OnReadyHideView();
		mUIView.ShowOpenEffect(show: false);
		mUIView.ShowDaJiangSFX(show: false);
		mUIView.ShowNotDaJiangSFX(show: false);
	}

	public void PlayKaiJiang(Action onShowReward, Action onPlayDaJiang)
	{
		mOnShowReward = onShowReward;
		mOnPlayDaJiang = onPlayDaJiang;
		// With invokeOnAdded false, the current value is not applied on subscribing, so only later
		// changes alter the clip's speed.
		needStopAnima.AddEvent(OnChangeNeedStopAnima, -1, invokeOnAdded: false);
		anima.Play(animaName);
	}

	private void OnPlayDaJiang()
	{
		// The callback is cleared after its first use, so a repeat call takes the else branch and
		// shows the NotDaJiang effect instead.
		if (mOnPlayDaJiang != null)
		{
			needStopAnima.RemoveEvent(OnChangeNeedStopAnima);
			mOnPlayDaJiang();
			mOnPlayDaJiang = null;
			mUIView.ShowDaJiangSFX(show: true);
		}
		else
		{
			mUIView.ShowNotDaJiangSFX(show: true);
		}
	}

	private void OnShowReward()
	{
		needStopAnima.RemoveEvent(OnChangeNeedStopAnima);
		if (mOnShowReward != null)
		{
			mOnShowReward();
			mOnShowReward = null;
		}
	}

	private void OnChangeNeedStopAnima(bool needStop)
	{
		foreach (AnimationState animationState in anima)
		{
			// A speed of 0 freezes each state in place, and 1 resumes normal playback.
			animationState.speed = (needStop ? 0 : 1);
		}
	}
}
