using System;
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class BaseLimitSaleTagButton : UserIconBaseUIView
{
	[SerializeField]
	GameObject gobjOwnTag;
	[SerializeField]
	GameObject gobjSelected;
	[SerializeField]
	GameObject gobjUnselected;
    [SerializeField]
    BoxCollider button;

	int index;
	Action<int> onClicked;
	JinxMarketHolidaySaleData saleData;

	/// <summary>
	/// Reads the sale ID at position index of the base holiday sale list, so index must be in
	/// range; the icon loads only if a matching icon entry exists.
	/// </summary>
	public void InitButton(int index, Action<int> onClicked)
	{
		this.index = index;
		this.onClicked = onClicked;
		List<string> sales = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetBaseHolidaySale();
		saleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetSaleDataBySaleID(sales[index]);

		var iconData = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(saleData.Icon);
		if (iconData != null)
		{
			var path = iconData.PrePath;
			LoadIconPrefab(path);
		}
		// Selection visuals follow the shared index through this handler, which OnDestroy removes.
		BaseHolidaySaleHomeBtn.RandomIndex.AddEvent(OnChangeSelectedIndex, -1);

		RefreshButtonState();
	}

	public void RefreshButtonState()
	{
		bool own = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetHolidaySaleIsBuy(this.saleData);
        // An owned sale disables clicks and shows the owned tag.
        button.enabled = !own;
		gobjOwnTag.SetActive(own);
	}

	void OnChangeSelectedIndex(int index)
	{
		// If this button's index is 2 and the shared index becomes 2, the selected object shows;
		// otherwise the unselected one does.
		bool isSelected = this.index == index;
		gobjSelected.SetActive(isSelected);
		gobjUnselected.SetActive(!isSelected);
	}

	void OnClicked()
	{
		// Nothing happens when no callback was given.
		onClicked?.Invoke(index);
	}

	private void OnDestroy()
	{
		BaseHolidaySaleHomeBtn.RandomIndex.RemoveEvent(OnChangeSelectedIndex);
	}
}
