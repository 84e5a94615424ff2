/*
 * Reward view-model base. SetRewardItem waits until the goods display has been filled from the
 * reward data before activating it, and ReturnToPool recycles that display's item model.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public abstract class HeiDongKaiJiangItemRewardUIViewModelBase<T> : ViewModeBase<T>, IHeiDongKaiJiangItemRewardUIViewModel where T : HeiDongKaiJiangItemRewardUIViewBase
{
	[SerializeField]
	protected HeiDongGoodsInfoManager goodsItem;

	public virtual async Task SetRewardItem(HeiDongKaiJiangRewardData rewardData)
	{
		await goodsItem.SetRewardInfo(rewardData);
		goodsItem.SetActiveEx(active: true);
	}

	public virtual void ReturnToPool()
	{
		goodsItem.RecycleItemModel();
	}
}
