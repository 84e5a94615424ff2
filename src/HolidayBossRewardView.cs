/*
 * Holds the serialized scene references for the reward page and gives each element its own setter,
 * most of them forwarding to a UIViewEx helper that toggles visibility, sets text or sets a slider
 * value. One progress slider and label serve both the personal and the QuanFu tab, and the page
 * decides which numbers they show. The cooldown sprite is the only element written directly,
 * through its fill amount.
 */
using BrireRel;
using UnityEngine;

public class HolidayBossRewardView : ViewBase
{
	[SerializeField]
	private GameObject RedPoint;

	[SerializeField]
	private UISlider sliJinDu;

	[SerializeField]
	private UILabel labJinDu;

	[SerializeField]
	private GameObject guideGetAllReward;

	[SerializeField]
	private GameObject guideGoAllSvReward;

	[SerializeField]
	private GameObject gobjSelfOnChoose;

	[SerializeField]
	private GameObject gobjSelfNotChoose;

	[SerializeField]
	private GameObject gobjAllOnChoose;

	[SerializeField]
	private GameObject gobjAllNotChoose;

	[SerializeField]
	private GameObject RefreshButton;

	[SerializeField]
	private UILabel labRefreshButtonCD;

	[SerializeField]
	private UISprite sprRefreshButtonCD;

	[SerializeField]
	private GameObject gobjQuanFuTipsBtn;

	[SerializeField]
	private GameObject gobjQuanFuButtonRedPoint;

	public void ShowRedPoint(bool show)
	{
		UIViewEx.SetActiveEx(RedPoint, show);
	}

	public void SetSliderJinDu(float value)
	{
		UIViewEx.SetValueEx(sliJinDu, value);
	}

	public void SetLabJinDu(string value)
	{
		UIViewEx.SetTextEx(labJinDu, value);
	}

	public void ShowGetAllRewardGuide(bool show)
	{
		UIViewEx.SetActiveEx(guideGetAllReward, show);
	}

	public void ShowGoAllSvRewardGuide(bool show)
	{
		UIViewEx.SetActiveEx(guideGoAllSvReward, show);
	}

	public void ShowSelfOnChoose(bool show)
	{
		UIViewEx.SetActiveEx(gobjSelfOnChoose, show);
	}

	public void ShowSelfNotChoose(bool show)
	{
		UIViewEx.SetActiveEx(gobjSelfNotChoose, show);
	}

	public void ShowAllOnChoose(bool show)
	{
		UIViewEx.SetActiveEx(gobjAllOnChoose, show);
	}

	public void ShowAllNotChoose(bool show)
	{
		UIViewEx.SetActiveEx(gobjAllNotChoose, show);
	}

	public void ShowRefreshButton(bool show)
	{
		UIViewEx.SetActiveEx(RefreshButton, show);
	}

	/// <summary>
	/// Takes text that is already formatted; the page passes an empty string to clear the countdown
	/// when refreshing is allowed again.
	/// </summary>
	public void SetLabRefreshButtonCD(string seconds)
	{
		UIViewEx.SetTextEx(labRefreshButtonCD, seconds);
	}

	/// <summary>
	/// Written straight to fillAmount, unlike the other setters, and the page passes zero to empty
	/// it when the cooldown is reset.
	/// </summary>
	public void SetSprRefreshButtonCD(float value)
	{
		sprRefreshButtonCD.fillAmount = value;
	}

	public void ShowGobjQuanFuTipsBtn(bool show)
	{
		UIViewEx.SetActiveEx(gobjQuanFuTipsBtn, show);
	}

	public void ShowGobjQuanFuButtonRedPoint(bool show)
	{
		UIViewEx.SetActiveEx(gobjQuanFuButtonRedPoint, show);
	}
}
