/*
 * Cycles a role-model preview through a fixed outfit list built by Init. CurIndex picks the entry,
 * ResetInfo pushes it to the inherited RoleModelDisplayController setters, and the previous/next
 * clicks wrap around the list. Init must run before ShowDisplay or any click, because they all
 * index _modelInfos. The first next click also hides the guide button and clears its saved flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChunJieRoleModelDisplayController : RoleModelDisplayController
{
	/// <summary>
	/// Extends the base build info with a suit name key and an icon name for the label setters.
	/// </summary>
	class ModelInfo : BuildRoleModelInfo
	{
		public string suitName;
		public string icon;
	}

	[SerializeField]
	GameObject guideBtn;
	[SerializeField]
	GameObject modelPoint;
	[SerializeField]
	GameObject poseTag;

	private List<ModelInfo> _modelInfos;

	public void Init()
	{
		// Four entries in the order ShowDisplay's index refers to. Only the second sets a weapon,
		// read from the default ZuoLuo when Init runs, and a pose id.
		this._modelInfos = new()
		{
			new()
			{
				hair = "h74_4",
				equipment_0 = "e45_0",
				equipment_1 = "e45_1",
				equipment_2 = "e45_2",
				equipment_3 = "e45_3",
				skin = "k000",
				mouth = "",
				eyes = "",
				eyes2 = "",
				yanying = "",
				ziTaiId = "",
				suitName = "Shisanyao_Name",
				icon=""
			},
			new()
			{
				hair = "h97_4",
				equipment_0 = "e60_0",
				equipment_1 = "e60_1",
				equipment_2 = "e60_2",
				equipment_3 = "e60_3",
				skin = "k000",
				mouth = "",
				eyes = "",
				eyes2 = "",
				yanying = "",
				weapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt.ToString(),
				ziTaiId = "Pose_e60",
				suitName="e60_name",
				icon=""
			},
			new()
			{
				hair = "h96_4",
				equipment_0 = "e59_0",
				equipment_1 = "e59_1",
				equipment_2 = "e59_2",
				equipment_3 = "e59_3",
				skin = "k000",
				mouth = "",
				eyes = "",
				eyes2 = "",
				yanying = "",
				ziTaiId = "",
				suitName="e59_name",
				icon=""
			},
			new()
			{
				hair = "h142_4",
				equipment_0 = "e101_0",
				equipment_1 = "e101_1",
				equipment_2 = "e101_2",
				equipment_3 = "e101_3",
				skin = "k000",
				mouth = "",
				eyes = "",
				eyes2 = "",
				yanying = "",
				ziTaiId = "",
				suitName="e101_name",
				icon=""
			},
		};
	}

	int CurIndex;
	/// <summary>
	/// index is not range-checked, so it must be 0 to 3 for ResetInfo.
	/// </summary>
	public async void ShowDisplay(int index)
	{
		this.CurIndex = index;

		guideBtn.SetActive(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowChunJieSaleGuide());
		await InitModelDisplay();

		// The entry is applied only after the base display has finished initialising.
		ResetInfo();
		ShowModelDisplay();
	}

	void ResetInfo()
	{
		var info = _modelInfos[this.CurIndex];
		SetRoleModelInfo(info, false);
		ShowGetButton(false);
		SetSuitName(info.suitName);
		SetIcon(info.icon);
		SetIntro("");
		// The pose tag shows only for entries with a non-empty ziTaiId.
		poseTag.SetActive(!string.IsNullOrEmpty(info.ziTaiId));
	}

	async void ClickPrevious()
	{
		this.CurIndex--;
		// Example: stepping back from 0 wraps to the last entry, 3.
		if (CurIndex < 0)
		{
			CurIndex = _modelInfos.Count - 1;
		}
		// The model point is hidden while the model refreshes and shown again after the await.
		modelPoint.SetActive(false);
		ResetInfo();
		await RefreshModelDisplay();
		modelPoint.SetActive(true);
	}

	async void ClickNext()
	{
		this.CurIndex++;
		if (CurIndex >= _modelInfos.Count)
		{
			CurIndex = 0;
		}
		modelPoint.SetActive(false);
		ResetInfo();
		await RefreshModelDisplay();
		modelPoint.SetActive(true);

		// Only ClickNext dismisses the guide; ClickPrevious leaves the flag as it is.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowChunJieSaleGuide())
		{
			this.guideBtn.SetActive(false);
			JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowChunJieSaleGuide(false);
		}
	}
}
