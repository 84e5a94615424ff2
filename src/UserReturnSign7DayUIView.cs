/*
 * Item view for one seven-day reward slot that toggles its unselected overlay and its owned tag.
 */
using BrireRel;
using UnityEngine;

public class UserReturnSign7DayUIView : ViewBase
{
	[SerializeField]
	private GameObject objUnSelect;

	[SerializeField]
	private GameObject objOwnTag;

	public void ShowUnSelect(bool show)
	{
		UIViewEx.SetActiveEx(objUnSelect, show);
	}

	public void ShowOwnTag(bool show)
	{
		UIViewEx.SetActiveEx(objOwnTag, show);
	}
}
