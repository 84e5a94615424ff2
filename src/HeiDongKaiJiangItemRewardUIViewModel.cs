/*
 * Adds an optional change-reward step to a reward item. SetRewardItem resets the per-reward flags
 * and asks changeReward whether this reward needs the change. OwnRewardReturnDuiHuanBi then either
 * plays the "ChangeFIsh" clip and keeps the callback, or runs the callback at once. The end of the
 * clip is caught either by the animation event registered in OnInite or by Update polling. After
 * that, ChangeRewardShow swaps between goodsItem and changeReward.
 */
using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongKaiJiangItemRewardUIView))]
public class HeiDongKaiJiangItemRewardUIViewModel : HeiDongKaiJiangItemRewardUIViewModelBase<HeiDongKaiJiangItemRewardUIView>
{
	[SerializeField]
	private HeiDongChangeGoodsInfoManager changeReward;

	[SerializeField]
	private AnimationEventControl changeRewardAnima;

	private bool NeedPlayChangeReward;

	private bool ChangeRewardOnShow;

	private Action mOnFinishChangeReward;

	private Action mOnClickShowOriginalReward;

	private bool isPlayedChangeRewardAnima;

	private bool isInvokeFinishChangeReward;

	private void Update()
	{
		// Polling catches the end of the clip when the animation event has not already finished
		// it. isInvokeFinishChangeReward stops a second run after either path has fired.
		if (!changeRewardAnima.IsPlaying() && isPlayedChangeRewardAnima && !isInvokeFinishChangeReward)
		{
			Debug.Log("where");
			OnFinishChangeReward();
		}
	}

	protected override void OnInite()
	{
		base.OnInite();
		changeRewardAnima.IniteAnimaitonEvent(OnFinishChangeReward, "ChangeFIsh");
	}

	public void InitKaiJiangItem(Action onClickShowOriginalReward)
	{
		mOnClickShowOriginalReward = onClickShowOriginalReward;
	}

	public override async Task SetRewardItem(HeiDongKaiJiangRewardData rewardData)
	{
		await base.SetRewardItem(rewardData);
		// Every flag is reset for each new reward, so state from the previous reward never carries
		// over.
		ChangeRewardOnShow = false;
		isPlayedChangeRewardAnima = false;
		isInvokeFinishChangeReward = false;
		changeReward.SetActiveEx(active: false);
		NeedPlayChangeReward = changeReward.CheckChangeReward(rewardData);
		ShowGobjReviewRewardBtn(show: false);
	}

	public void OwnRewardReturnDuiHuanBi(Action finishChange)
	{
		if (NeedPlayChangeReward)
		{
			mOnFinishChangeReward = finishChange;
			changeRewardAnima.Play("ChangeFIsh");
			isPlayedChangeRewardAnima = true;
			isInvokeFinishChangeReward = false;
		}
		else
		{
			finishChange?.Invoke();
		}
	}

	/// <summary>
	/// The flags are set before the callback runs. Once this has fired, neither Update nor the
	/// event invokes the callback again for the same play.
	/// </summary>
	private void OnFinishChangeReward()
	{
		isPlayedChangeRewardAnima = false;
		isInvokeFinishChangeReward = true;
		if (mOnFinishChangeReward != null)
		{
			mOnFinishChangeReward();
			mOnFinishChangeReward = null;
		}
		ChangeRewardOnShow = true;
	}

	public void ShowGobjReviewRewardBtn(bool show)
	{
		// The button appears only when show is true and this reward has a change step.
		mUIView.ShowGobjReviewRewardBtn(show && NeedPlayChangeReward);
	}

	private void ShowOriginalReward()
	{
		mOnClickShowOriginalReward?.Invoke();
	}

	public void ChangeRewardShow()
	{
		if (NeedPlayChangeReward)
		{
			// Example: after the change finishes, ChangeRewardOnShow is true, so the first call
			// sets it to false, showing goodsItem and hiding changeReward. The next call reverses
			// this.
			ChangeRewardOnShow = !ChangeRewardOnShow;
			goodsItem.SetActiveEx(!ChangeRewardOnShow);
			changeReward.SetActiveEx(ChangeRewardOnShow);
		}
	}
}
