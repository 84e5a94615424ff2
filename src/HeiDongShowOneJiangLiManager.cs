/*
 * Shows a single reward. Init creates one item manager from the shared prefab path under
 * jiangLiParent and initialises it inside the creation callback. OneJiangLi is set only in that
 * callback, and the other methods here use it. When shown, the manager hooks the scale tween's
 * finish. If skipping the opening animation is set, the item is then clicked automatically.
 * Revealing the return button also reveals the item's review-reward button.
 */
using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongShowOneJiangLiManager : HeiDongShowJiangLiManagerBase
{
	[SerializeField]
	private TweenScale rewardUiTweener;

	private HeiDongKaiJiangItemManager OneJiangLi;

	protected override void OnInitJiangLiManager(Action<HeiDongKaiJiangRewardData, Action> startQuanPingKaiJiang)
	{
		jiangLiParent.AddChildEx<HeiDongKaiJiangItemManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-KaiJiangItems", delegate(HeiDongKaiJiangItemManager target)
		{
			OneJiangLi = target;
			// The first argument is null. The other three hook the return button, the QuanPing
			// flow and the original-reward view into the item.
			OneJiangLi.InitKaiJiangItem(null, ShowReturnBtn, startQuanPingKaiJiang, OnClickShowOriginalReward);
		});
	}

	protected override void ShowReturnBtn()
	{
		base.ShowReturnBtn();
		OneJiangLi.ShowGobjReviewRewardBtn(show: true);
	}

	public async Task RefreshJiangLi(HeiDongKaiJiangRewardData data)
	{
		// A single reward always goes into slot 0.
		await OneJiangLi.RefreshJiangLi(0, data);
	}

	public void RecycleItemModel()
	{
		OneJiangLi.RecycleItemModel();
	}

	public override void ShowJiangLiManager()
	{
		// The finish handler is added before the base activates the manager.
		rewardUiTweener.AddOnFinished(OnFinishShowReward);
		base.ShowJiangLiManager();
	}

	private void OnFinishShowReward()
	{
		if (dataManager.GetIsSkipKaiJiangAnima())
		{
			OneJiangLi.OnClickItem();
		}
	}

	private void OnClickShowOriginalReward()
	{
		OneJiangLi.ShowOriginalReward();
	}
}
