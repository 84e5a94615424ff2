/*
 * Shared base for reward slots. RefreshJiangLi stores the data and index that subclasses read in
 * PlayKaiJiang, awaits setup of the reward view, and then hides it so the reveal can show it
 * later.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public abstract class HeiDongKaiJiangItemManagerBase<ItemRewardUI> : MonoBehaviour where ItemRewardUI : IHeiDongKaiJiangItemRewardUIViewModel
{
	[SerializeField]
	protected ItemRewardUI RewardUiVM;

	protected HeiDongKaiJiangRewardData CurData;

	protected int mIndex;

	protected abstract void PlayKaiJiang();

	public virtual async Task RefreshJiangLi(int index, HeiDongKaiJiangRewardData data)
	{
		CurData = data;
		mIndex = index;
		await RewardUiVM.SetRewardItem(data);
		RewardUiVM.HideView();
	}

	public virtual void RecycleItemModel()
	{
		RewardUiVM.ReturnToPool();
	}
}
