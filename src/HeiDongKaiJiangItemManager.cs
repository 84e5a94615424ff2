/*
 * Drives one clickable reward slot through its reveal. RefreshJiangLi loads the reward hidden,
 * sets the light for its level and enables the collider. A click reports the slot index, disables
 * the collider so the slot cannot fire again, and then plays the light. The light either shows the
 * reward directly or hands off to a full-screen reveal first. Once the reward shows, the
 * return-currency step runs, and its completion reports that all animation has finished.
 */
using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongKaiJiangItemManager : HeiDongKaiJiangItemManagerBase<HeiDongKaiJiangItemRewardUIViewModel>
{
	[SerializeField]
	protected HeiDongKaiJiangGuangManager GuangTuanVM;

	[SerializeField]
	private BoxCollider btnCollider;

	private Action<int> mOnClickItem;

	private Action mOnFinishAllDongHua;

	private Action<HeiDongKaiJiangRewardData, Action> mStartQuanPingKaiJiang;

	private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

	public void InitKaiJiangItem(Action<int> onClickItem, Action onFinishAllDongHua, Action<HeiDongKaiJiangRewardData, Action> startQuanPingKaiJiang, Action onClickShowOriginalReward)
	{
		mOnClickItem = onClickItem;
		mOnFinishAllDongHua = onFinishAllDongHua;
		mStartQuanPingKaiJiang = startQuanPingKaiJiang;
		RewardUiVM.InitKaiJiangItem(onClickShowOriginalReward);
		RewardUiVM.ShowView();
		GuangTuanVM.SetActiveEx(active: true);
	}

	public override async Task RefreshJiangLi(int index, HeiDongKaiJiangRewardData data)
	{
		await base.RefreshJiangLi(index, data);
		GuangTuanVM.SetKaiJiangGuang(data.Level);
		EnableBtnCollider(_enable: true);
	}

	public void OnClickItem()
	{
		mOnClickItem?.Invoke(mIndex);
		EnableBtnCollider(_enable: false);
		PlayKaiJiang();
	}

	protected override void PlayKaiJiang()
	{
		// The full-screen path runs only when animation skipping is off and the data requests it.
		// For example, with skipping on, even a NeedPlayQuanPing reward takes the direct path.
		if (!dataManager.GetIsSkipKaiJiangAnima() && CurData.NeedPlayQuanPing)
		{
			GuangTuanVM.PlayKaiJiang(null, delegate
			{
				OnPlayDaJiang();
			});
		}
		else
		{
			GuangTuanVM.PlayKaiJiang(delegate
			{
				ShowRewardUi();
			}, null);
		}
	}

	private void OnPlayDaJiang()
	{
		// The shared stop flag stays raised for the whole full-screen reveal and is cleared only
		// after the reward UI shows.
		HeiDongKaiJiangGuangItemUIViewModel.needStopAnima.Value = true;
		mStartQuanPingKaiJiang?.Invoke(CurData, delegate
		{
			ShowRewardUi();
			HeiDongKaiJiangGuangItemUIViewModel.needStopAnima.Value = false;
		});
	}

	private void ShowRewardUi()
	{
		RewardUiVM.ShowView();
		OwnRewardReturnDuiHuanBi();
	}

	private void OwnRewardReturnDuiHuanBi()
	{
		RewardUiVM.OwnRewardReturnDuiHuanBi(CheckNeedShowReturnBtn);
	}

	private void CheckNeedShowReturnBtn()
	{
		mOnFinishAllDongHua?.Invoke();
	}

	public void EnableBtnCollider(bool _enable)
	{
		btnCollider.enabled = _enable;
	}

	public void ShowOriginalReward()
	{
		RewardUiVM.ChangeRewardShow();
	}

	public void ShowGobjReviewRewardBtn(bool show)
	{
		RewardUiVM.ShowGobjReviewRewardBtn(show);
	}
}
