/*
 * Builds the Jiang cell grid and its side widgets. InitListManager reads the opened-index record
 * and sets up each cell under tsfListParent in child order. It also wires the buy-equip button to
 * open the cells it grants, refreshes the daily free state, and decides whether the buy-equip
 * button or the all-got tip is shown. OnCloseEvent unregisters the data listeners of the four
 * widgets.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class ElephontJiangListManager : MonoBehaviour
{
	[SerializeField] Transform tsfListParent;
	[SerializeField] ElephontBuyEquipUIViewModel buyEquipBtn;
	[SerializeField] ElephontDailyFreeUIViewModel dailyFree;
	[SerializeField] ElephontChuiZiCountUIViewModel chuiZiCount;
	[SerializeField] ElephontBingoCountUIViewModel bingoCount;
	[SerializeField] GameObject getAllTips;

	List<ElephontJiangItemUIViewModel> itemCache;

	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	#region 外部调用
	public void InitListManager()
	{
		InitList();
		buyEquipBtn.InitBuyEquip(OnBuyEquipSuccess);
		dailyFree.RefreshCanGetFree();
		var hasElephontEquip = false;
		// Scans reward slots 0 to 99 and stops at the first equipment reward, an id starting with
		// a, e or h. If none is found, the tip shows and the buy button hides.
		for (var i = 0; i < 100; i++)
		{
			var reward = dataManager.GetIndexReward(i);
			if (reward != null)
			{
				if (reward.rewardType.StartsWith("a") || reward.rewardType.StartsWith("e") || reward.rewardType.StartsWith("h"))
				{
					hasElephontEquip = true;
					break;
				}
			}
		}

		getAllTips.SetActive(!hasElephontEquip);
		buyEquipBtn.SetActiveEx(hasElephontEquip);
	}

	public void OnCloseEvent()
	{
		buyEquipBtn.OnCloseEvent();
		dailyFree.OnCloseEvent();
		chuiZiCount.OnCloseEvent();
		bingoCount.OnCloseEvent();
	}
	#endregion

	void InitList()
	{
		// The decoded record is tested with Contains against each encoded index. An empty record
		// leaves all cells closed.
		var cacheStr = FaLaoHuHang.JieFaLaoZi(dataManager.GetIsOpenedIndexList());
		itemCache = new List<ElephontJiangItemUIViewModel>();
		for (var i = 0; i < tsfListParent.childCount; i++)
		{
			// The first child of each child must carry the item view model. Cache order equals
			// child order, and OnBuyEquipSuccess relies on that.
			var jiangItem = tsfListParent.GetChild(i).GetChild(0).GetComponent<ElephontJiangItemUIViewModel>();
			var openedState = false;
			if (!string.IsNullOrEmpty(cacheStr))
			{
				openedState = cacheStr.Contains(FaLaoHuHang.JiaFaLao(i));
			}
			jiangItem.SetElephontJiangItem(i, openedState);
			itemCache.Add(jiangItem);
		}
	}

	/// <summary>
	/// itemIndex comes from the buy-equip button and indexes itemCache directly, so it must be
	/// below the child count.
	/// </summary>
	void OnBuyEquipSuccess(int itemIndex)
	{
		itemCache[itemIndex].OpenFromBuyEquip();
	}

	#region 外部调用
	public void ShowYuLanManger()
	{
		transform.SetLocalVector3_X(0);
	}

	public void HideYuLanManger()
	{
		// Moves the panel 10000 units along local X instead of deactivating it.
		transform.SetLocalVector3_X(10000);
	}
	#endregion
}
