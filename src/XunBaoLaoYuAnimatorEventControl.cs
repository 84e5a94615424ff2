/*
 * Bridges the LaoYu animator to listeners. Two private callbacks are bound to the "LaoYuLoading"
 * clip with the values 4.0 and 7.9, and each one relays to the handlers added through the matching
 * register method.
 */
using UnityEngine;
using System;
using BrireRel;

public class XunBaoLaoYuAnimatorEventControl : MonoBehaviour
{
    [SerializeField]
    private AnimatorEventControl animaLaoYu;

	private event Action mOnLaoYuShowReward;

	private event Action mOnLaoYuFinish;

	public void InitAnimatorEventControl()
	{
		animaLaoYu.IniteAnimaitonEvent(LaoYuShowReward,"LaoYuLoading",4.0f);
        animaLaoYu.IniteAnimaitonEvent(LaoYuFinish,"LaoYuLoading",7.9f);
	}

	private void LaoYuShowReward()
	{
		// The null-conditional invoke lets the animation event fire with no listeners.
		mOnLaoYuShowReward?.Invoke();
	}

	private void LaoYuFinish()
	{
		mOnLaoYuFinish?.Invoke();
	}

	public void RegisterLaoYuShowRewardEvent(Action onLaoYuShowReward)
	{
		// A handler added twice runs twice per event, and each unregister removes only one copy.
		mOnLaoYuShowReward += onLaoYuShowReward;
	}

	public void RegisterLaoYuFinishEvent(Action onLaoYuFinish)
	{
		mOnLaoYuFinish += onLaoYuFinish;
	}

	public void UnregisterLaoYuShowRewardEvent(Action onLaoYuShowReward)
	{
		mOnLaoYuShowReward -= onLaoYuShowReward;
	}

	public void UnregisterLaoYuFinishEvent(Action onLaoYuFinish)
	{
		mOnLaoYuFinish -= onLaoYuFinish;
	}
}
