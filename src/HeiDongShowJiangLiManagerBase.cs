/*
 * Base for the reward-display managers. InitJiangLiManager stores the finish and one-more
 * callbacks and hands QuanPing setup to the subclass. ShowJiangLiManager activates the manager
 * with the one-more button hidden. ShowReturnBtn branches on guide progress: after the guide it
 * reports false and shows one-more. During the guide it starts guide step 1, and that step's
 * callback reports true and keeps one-more hidden.
 */
using System;
using UnityEngine;

public abstract class HeiDongShowJiangLiManagerBase : MonoBehaviour
{
	[SerializeField]
	protected Transform jiangLiParent;

	[SerializeField]
	private GameObject gobjOneMoreTimeBtn;

	private Action<bool> mOnShowReturnBtn;

	protected Action mOnClickOneMore;

	private bool isInit;

	/// <summary>
	/// Prefab path used to create the reward item managers under jiangLiParent.
	/// </summary>
	protected const string rewardItemPrefabPath = "PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-KaiJiangItems";

	protected HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

	protected abstract void OnInitJiangLiManager(Action<HeiDongKaiJiangRewardData, Action> startQuanPingKaiJiang);

	public void InitJiangLiManager(Action<bool> onFinishOpenJiangLi, Action<HeiDongKaiJiangRewardData, Action> startQuanPingKaiJiang, Action onClickOneMore)
	{
		// Only the first call takes effect; later calls are ignored and the original callbacks are
		// kept.
		if (!isInit)
		{
			isInit = true;
			mOnShowReturnBtn = onFinishOpenJiangLi;
			mOnClickOneMore = onClickOneMore;
			OnInitJiangLiManager(startQuanPingKaiJiang);
		}
	}

	public virtual void ShowJiangLiManager()
	{
		this.gameObject.SetActive(true);
		gobjOneMoreTimeBtn.SetActive(false);
	}

	protected virtual void ShowReturnBtn()
	{
		if (dataManager.IsFinishGuide())
		{
			NormalShowReturnBtn();
		}
		else
		{
			// Before the guide is finished, InGuideShowReturnBtn is handed to the guide call
			// instead of revealing the button directly.
			GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.HeiDongChouJiang, 1, null, InGuideShowReturnBtn, null, isNeedXiong: false);
		}
	}

	private void NormalShowReturnBtn()
	{
		// false means not in the guide, so the receiver also shows the BaoDi and skip controls.
		mOnShowReturnBtn?.Invoke(obj: false);
		gobjOneMoreTimeBtn.SetActive(true);
	}

	private void InGuideShowReturnBtn()
	{
		mOnShowReturnBtn?.Invoke(obj: true);
		gobjOneMoreTimeBtn.SetActive(false);
	}

	private void OnClickOneMoreTime()
	{
		mOnClickOneMore?.Invoke();
	}
}
