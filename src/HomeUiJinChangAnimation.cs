/*
 * Plays the home UI entrance clip and runs a one-shot callback when it ends, freezing MyButton
 * input meanwhile. The flag set in PlayHomeUiJinChangAnimation lets Update poll for the clip's
 * end. ShouShiHomeUiShow plays a show or hide clip and stores a separate callback, which
 * OnFinishShouShiHomeUiShow runs; Update never calls it.
 */
using System;
using BrireRel;
using UnityEngine;

public class HomeUiJinChangAnimation : MonoBehaviour
{
	[SerializeField]
	private Animation jinChangAnimation;

	[SerializeField]
	private GameObject child;

	private Action mOnFinishPlay;

	private Action mOnFinishShouShiShow;

	private Action mOnFinishShouShiHide;

	private bool isPlayJinChangAnimation;

	public void ShowChild(bool show)
	{
		UIViewEx.SetActiveEx(child, show);
	}

	public void PlayHomeUiJinChangAnimation(Action onFinishPlay)
	{
		mOnFinishPlay = onFinishPlay;
		MyButton.isFreeze = true;
		jinChangAnimation.Play("HomeUIShow");
		isPlayJinChangAnimation = true;
	}

	private void OnStartJinChangAnimation()
	{
		ShowChild(show: true);
	}

	private void OnFinishJinChangAnimation()
	{
		isPlayJinChangAnimation = false;
		MyButton.isFreeze = false;
		if (mOnFinishPlay != null)
		{
			mOnFinishPlay();
			// Cleared after the call so a later finish does not run it again.
			mOnFinishPlay = null;
		}
	}

	private void Update()
	{
		// If ShouShiHomeUiShow replaces the entrance clip, this flag stays true, so this fires
		// only when the replacement clip ends, unfreezing input and running the entrance callback.
		if (isPlayJinChangAnimation && !jinChangAnimation.isPlaying)
		{
			OnFinishJinChangAnimation();
		}
	}

	public void ShouShiHomeUiShow(bool show, Action onFinishPlay)
	{
		mOnFinishShouShiShow = onFinishPlay;
		MyButton.isFreeze = true;
		if (jinChangAnimation.isPlaying)
		{
			jinChangAnimation.Stop();
		}
		jinChangAnimation.Play(show ? "ShouShiHomeUIShow" : "ShouShiHomeUIHide");
	}

	private void OnFinishShouShiHomeUiShow()
	{
		MyButton.isFreeze = false;
		if (mOnFinishShouShiShow != null)
		{
			mOnFinishShouShiShow();
			mOnFinishShouShiShow = null;
		}
	}
}
