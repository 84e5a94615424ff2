/*
 * Shows one row per ShanZhiData from the shared service, holding that entry's parts except FaXing
 * ones. InitList spawns prefab rows and fills them. ResetSingleRow rebinds a recycled row to a new
 * data index and tracks the first visible index. CueViewItems maps each shown part's UniqueId to
 * the item showing it, which lets FindPart scroll to a part and show its guide.
 */
using System.Collections.Generic;
using System.Linq;
using BrireRel;
using UnityEngine;

/// <summary>
/// 装备列表。
/// </summary>
public class ZBListController : ZBList<ZBRowUIView>
{
	/// <summary>
	/// Static, so every instance of this class shares it; each ResetSingleRow while showing copies
	/// it to indexOffset.
	/// </summary>
	private static int s_IndexOffset = 0;

	private ShanZhiManager dataService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
		}
	}

	private List<ShanZhiData> allEquipmentDatas
	{
		get
		{
			return dataService.GetShanZhiDatas();
		}
	}

	/// <summary>
	/// Resets the shared offset so the next list built starts from index 0.
	/// </summary>
	private void OnDestroy()
	{
		s_IndexOffset = 0;
	}

	public override void FindJieDian()
	{
		// Includes inactive rows, taken from under the first child's first child.
		rows = transform.GetChild(0).GetChild(0).GetComponentsInChildren<ZBRowUIView>(true).ToList();
	}

	public override async void InitList()
	{
		var prefabPath = isOpenList ? "UI/ShanZhi/App/ShanZhiItemGruopZhanKai" : "UI/ShanZhi/ShanZhiItemGroup";
		// The open layout spawns 11 rows of the expanded prefab; otherwise 8 rows are spawned.
		var loadCount = isOpenList ? 11 : 8;
		for (int i = 0; i < loadCount; i++)
		{
			// Each row is awaited before the next, so rows keep spawn order and base.InitList runs
			// only once all exist.
			var item = await rowsParent.AddChildEx<ZBRowUIView>(prefabPath);
			rows.Add(item);
		}
		base.InitList();
		for (int i = 0, Length = rows.Count; i < Length; i++)
		{
			rows[i].RealIndex = i;
			// Passes false, so no part models load during the first fill.
			ResetEquipment(i, rows[i], false);
		}
	}

	/// <summary>
	/// 重新加载，但不会重新设置列表的位置，这样就不会发生闪烁了
	/// </summary>
	public override void RefreshListNotChangeData()
	{
		for (int i = 0, Length = rows.Count; i < Length; i++)
		{
			// Each row keeps its stored RealIndex, so the scroll position stays put.
			ResetEquipment(rows[i].RealIndex, rows[i], true);
		}
	}

	public override void FindPart(string partId)
	{
		// Input stays frozen until the scroll finishes, or until no matching entry is found.
		MyButton.isFreeze = true;
		var equipmentData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiDataByPartId(partId);
		int Index = -1;
		List<ShanZhiData> ls = allEquipmentDatas;
		for (int i = 0; i < ls.Count; i++)
		{
			// Finds the row of the entry that owns partId; with repeats, the last match wins.
			if (ls[i].ShanZhiId == equipmentData.ShanZhiId)
			{
				Index = i;
			}
		}

		if (Index >= 0)
		{
			ResetPanel(Index, () =>
			 {
				 MyButton.isFreeze = false;
				 ZBPartItemUIViewModel partItem;
				 if (CueViewItems.TryGetValue(partId, out partItem))
				 {
					 partItem.ShowGuide(true);
				 }
			 });
		}
		else
		{
			MyButton.isFreeze = false;
		}
	}

	public override void RefreshWrapIndex()
	{
		// Indices run from minus the entry count up to 0; for example, 20 entries give minIndex
		// -20.
		listWrap.minIndex = -allEquipmentDatas.Count;
		listWrap.maxIndex = 0;

		// Scroll limit: start height plus one itemSize per entry, minus the panel's clip height.
		MaxtargetPosY = WeapListStartHeigh + listWrap.itemSize * (-listWrap.minIndex) - springPanel.transform.GetComponent<UIPanel>().baseClipRegion.w;
	}

	public override void ResetSingleRow(int index, GameObject gobj)
	{
		if (IsShowing)
		{
			if (index < s_IndexOffset)
			{
				s_IndexOffset = index;
			}
			else
			{
				// Treats index as the bottom visible row; for example, with rowsCount 8 and index
				// 10 the offset becomes 3.
				s_IndexOffset = index - (rowsCount - 1);
			}
			if (s_IndexOffset < 0)
			{
				s_IndexOffset = 0;
			}
			indexOffset = s_IndexOffset;
		}

		var equipmentItem = gobj.GetComponent<ZBRowUIView>();
		equipmentItem.RealIndex = index;

		ResetEquipment(index, equipmentItem, true);
	}

	private void ResetEquipment(int index, ZBRowUIView partItem, bool NeedRefreshModel)
	{
		// Drops this row's old parts from CueViewItems before the row is cleared, so the map never
		// points at recycled items.
		foreach (var itemData in partItem.GetUseItems().Values)
		{
			if (itemData.CurPart != null)
			{
				CueViewItems.Remove(itemData.CurPart.UniqueId);
			}
		}
		partItem.ResetItems();

		// Rows past the end of the data stay empty.
		if (index >= allEquipmentDatas.Count)
		{
			return;
		}

		var equipment = allEquipmentDatas[index];
		partItem.name = equipment.ShanZhiId.ToString();
		partItem.SetEquipmentData(equipment);

		for (int i = 0; i < equipment.PartDataList.Count; i++)
		{
			var partData = equipment.PartDataList[i];
			if (partData.PartType == ZBPartType.FaXing)
				continue;
			else if (partItem.HaveEmptyItem())
			{
				var partDataItem = partItem.GetPartItem(partData, OnClickPartItem);
				CheckOnChoose(partDataItem);
				CheckOnEquiped(partDataItem);
				if (NeedRefreshModel && IsShowing)
				{
					partDataItem.LoadItemModel(LayerEnum.weaponclip);
				}
				ZBPartItemUIViewModel CueViewItem;
				// Only one item per UniqueId: an older item for the same part is recycled and
				// replaced.
				if (CueViewItems.TryGetValue(partData.UniqueId, out CueViewItem))
				{
					CueViewItem.RecycleItem();
					CueViewItems[partData.UniqueId] = partDataItem;
				}
				else
				{
					CueViewItems.Add(partData.UniqueId, partDataItem);
				}
			}
		}

	}

}
