/*
 * Lists the parts of CurPartType, four per row, and recycles rows as the list scrolls. RefreshData
 * changes the type, rebinds the rows and scrolls back to the top. After a type change it also
 * recomputes the scroll range. CueViewItems maps each shown part's UniqueId to its item, so
 * FindPart can scroll to a part and place a guide ring on it.
 */
using System.Collections.Generic;
using System.Linq;
using BrireRel;
using UnityEngine;

/// <summary>
/// 配件偏轴列表/列表。
/// </summary>
public class ZBPartListController : ZBList<ZBPartRowUIView>
{
	private static int s_IndexOffset = 0;

	/// <summary>
	/// Starts at the enum's default value; only RefreshData changes it.
	/// </summary>
	private ZBPartType CurPartType;

	private ShanZhiManager dataService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
		}
	}
	private List<IPartData> PartDatas
	{
		get
		{
			// Read fresh from the service on every access.
			return dataService.GetZBPartDatasByPartType(CurPartType);
		}
	}

	private void OnDestroy()
	{
		s_IndexOffset = 0;
	}

	public override async void InitList()
	{
		var prefabPath = isOpenList ? "UI/ShanZhi/App/ShanZhiItemTwinsZhanKai" : "UI/ShanZhi/ShanZhiItemTwins";
		// The open layout uses the expanded prefab and 12 rows; otherwise 8 rows are spawned.
		var loadCount = isOpenList ? 12 : 8;
		for (int i = 0; i < loadCount; i++)
		{
			var item = await rowsParent.AddChildEx<ZBPartRowUIView>(prefabPath);
			rows.Add(item);
		}
		base.InitList();
		for (int i = 0, Length = rows.Count; i < Length; i++)
		{
			rows[i].RealIndex = i;
			ResetEquipment(i, rows[i], false);
		}
	}

	public override void FindJieDian()
	{
		rows = transform.GetChild(0).GetChild(0).GetComponentsInChildren<ZBPartRowUIView>(true).ToList();
	}

	/// <summary>
	/// 重新加载，但不会重新设置列表的位置，这样就不会发生闪烁了
	/// </summary>
	public override void RefreshListNotChangeData()
	{
		for (int i = 0, Length = rows.Count; i < Length; i++)
		{
			ResetEquipment(rows[i].RealIndex, rows[i], true);
		}
	}

	public override void FindPart(string partId)
	{
		MyButton.isFreeze = true;
		// Only parts of the current type can be found; any other type just unfreezes input.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(partId).PartType == CurPartType)
		{
			int Index = -1;
			List<IPartData> ls = PartDatas;
			for (int i = 0; i < ls.Count; i++)
			{
				if (ls[i].UniqueId == partId)
				{
					// Each row holds four parts, so part 9 sits in row 2.
					Index = i / 4;
				}
			}

			if (Index >= 0)
			{
				ResetPanel(Index, async () =>
				{
					// Re-enables colliders and unfreezes input, then creates a guide ring only if
					// the part's item is currently shown.
					OnFinishRefresh();
					MyButton.isFreeze = false;
					ZBPartItemUIViewModel partItem;
					if (CueViewItems.TryGetValue(partId, out partItem))
					{
						var pos = partItem.transform.position;
						var guide = await GuideGuangQuanControl.Create(transform);
						guide.transform.position = new Vector3(pos.x, pos.y, 0);
						// The x and y come from the item, and the local z is forced to -5000.
						guide.transform.localPosition = new Vector3(guide.transform.localPosition.x, guide.transform.localPosition.y, -5000);
						partItem.onGuideClicked = () =>
						{
							// A click on the item removes the ring and clears this handler, so it
							// runs once.
							Object.Destroy(guide.gameObject);
							partItem.onGuideClicked = null;
						};
					}
				});
			}
			else
			{
				MyButton.isFreeze = false;
			}
		}
		else
		{
			MyButton.isFreeze = false;
		}
	}

	public override void RefreshWrapIndex()
	{
		int d = PartDatas.Count - 1;
		// One row per four parts. For example, 7 parts give d 6 and -1; since 6 % 4 is 2, this
		// drops to -2. An empty list gives d -1, and -1 / 4 truncates to 0.
		var minIndex = -(d / 4);
		if (isOpenList)
		{
			// The open layout always gets one extra row.
			minIndex--;
		}
		else if (d % 4 > 1)
		{
			minIndex--;
		}
		listWrap.minIndex = minIndex;
		listWrap.maxIndex = 0;

		MaxtargetPosY = WeapListStartHeigh + listWrap.itemSize * (-listWrap.minIndex) - springPanel.transform.GetComponent<UIPanel>().baseClipRegion.w;
	}

	public void RefreshData(ZBPartType type)
	{
		if (CurPartType != type)
		{
			CurPartType = type;
			// Colliders stay off until the scroll to row 0 completes.
			EnabledBoxCollider(false);
			RefreshListNotChangeData();
			ResetPanel(0, OnFinishRefreshByTypeChanged);
		}
		else
		{
			EnabledBoxCollider(false);
			RefreshListNotChangeData();
			ResetPanel(0, OnFinishRefresh);
		}
	}

	private void OnFinishRefresh()
	{
		EnabledBoxCollider(true);
	}

	private void OnFinishRefreshByTypeChanged()
	{
		OnFinishRefresh();
		// The scroll range is recomputed only when the type has changed.
		RefreshWrapIndex();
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
				s_IndexOffset = index - (rowsCount - 1);
			}
			if (s_IndexOffset < 0)
			{
				s_IndexOffset = 0;
			}
			indexOffset = s_IndexOffset;
		}

		var partItem = gobj.GetComponent<ZBPartRowUIView>();
		partItem.RealIndex = index;

		ResetEquipment(index, partItem, true);
	}

	private void ResetEquipment(int index, ZBPartRowUIView partItem, bool NeedRefreshModel)
	{
		foreach (var itemData in partItem.GetUseItems().Values)
		{
			if (itemData.CurPart != null)
			{
				CueViewItems.Remove(itemData.CurPart.UniqueId);
			}
		}
		partItem.ResetItems();

		// Row index covers parts index*4 through index*4+3; for example, row 2 shows parts 8 to
		// 11. The loop also stops at the end of the data.
		int from = index * 4;
		var to = from + 3;
		for (int i = from, Num = PartDatas.Count; i < Num; i++)
		{
			if (i > to)
			{
				break;
			}
			else if (partItem.HaveEmptyItem())
			{
				var partData = PartDatas[i];
				var partDataItem = partItem.GetPartItem(partData, OnClickPartItem);
				CheckOnChoose(partDataItem);
				CheckOnEquiped(partDataItem);
				if (NeedRefreshModel && IsShowing)
				{
					partDataItem.LoadItemModel(LayerEnum.weaponclip);
				}
				ZBPartItemUIViewModel CueViewItem;
				// Keeps one item per UniqueId, recycling any older one.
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
