/*
 * Shows one bundle item. While the item is not owned, the normal object is shown; once owned, it
 * switches to a sprite-and-count label. The intro button is toggled separately.
 */
using BrireRel;
using UnityEngine;

public class JinxMarketNoAdGiftItemUIView : ViewBase
{
	[SerializeField]
	private GameObject gobjNormal = null;

	[SerializeField]
	private UISprLabView ChangeReward = null;

	[SerializeField]
	private GameObject gobjIntroBtn = null;

	public void SetChangeReward(string spriteName, AtlasTypes atlasTypes, int count)
	{
		this.ChangeReward.SetSprite(spriteName, atlasTypes);
		this.ChangeReward.SetUILabel(count);
	}

	public void ShowIntroBtn(bool show)
	{
		this.gobjIntroBtn.SetActiveEx(show);
	}

	public void SetItemStatus(bool isOwn)
	{
		this.gobjNormal.SetActiveEx(!isOwn);
		this.ChangeReward.SetActiveEx(isOwn);
	}
}
