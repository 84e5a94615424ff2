/*
 * Shows the normal exchange panel and hides the YiChu one; the page model binds this method to a
 * flag in OnInite.
 */
using BrireRel;
using UnityEngine;

public class GongChangDuiHuanPageUIView : ViewBase
{
	[SerializeField]
	GameObject GobjYiChuDuiHuan;

	[SerializeField]
	GameObject GobjNormalDuiHuan;

	public void OpenYiChuDuiHuan(bool isOpen)
	{
		GobjYiChuDuiHuan.SetActiveEx(false);
		GobjNormalDuiHuan.SetActiveEx(true);
	}
}
