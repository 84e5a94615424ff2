/*
 * Lets callers show or hide this view's serialized guide-circle object through one method.
 */
using UnityEngine;
using BrireRel;

public class JXDGRestShuXingBthView : ViewBase
{
	[SerializeField]
	private GameObject gobjGuideQuanQuan;//引导的时候出现的圈圈view

	public void ShowGobjGuideQuanQuan(bool show)
	{
		this.gobjGuideQuanQuan.SetActiveEx(show);
	}
}
