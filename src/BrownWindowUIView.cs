/*
 * Gives callers one show method per panel or marker object, each passing its flag to SetActiveEx
 * on a single serialized GameObject, plus SetIsQuickOpen to switch between the two open-button
 * modes.
 */
using UnityEngine;
using BrireRel;

public class BrownWindowUIView : ViewBase
{
	[SerializeField]
	private GameObject gobjTouzi;
	[SerializeField]
	private GameObject gobjLucky;
	[SerializeField]
	private GameObject gobjTouZiButton;
	[SerializeField]
	private GameObject gobjTimeOut;
	[SerializeField]
	private GameObject gobjGot;
	[SerializeField]
	private GameObject gobjDaoJiShi;
	[SerializeField]
	private GameObject gobjQuickTag;

	[SerializeField]
	private GameObject gobjOpen10;
	[SerializeField]
	private GameObject gobjOpenAll;

	public void ShowGobjTouZi(bool show)
	{
		gobjTouzi.SetActiveEx(show);
	}

	public void ShowGobjLucky(bool show)
	{
		gobjLucky.SetActiveEx(show);
	}

	public void ShowGobjTouZiButton(bool show)
	{
		gobjTouZiButton.SetActiveEx(show);
	}

	public void ShowGobjTimeOut(bool show)
	{
		gobjTimeOut.SetActiveEx(show);
	}

	public void ShowGobjGot(bool show)
	{
		gobjGot.SetActiveEx(show);
	}

	public void ShowGobjDaoJiShi(bool show)
	{
		gobjDaoJiShi.SetActiveEx(show);
	}

	/// <summary>
	/// True shows gobjQuickTag and gobjOpenAll and hides gobjOpen10; false does the reverse, so
	/// exactly one of the two open buttons is visible.
	/// </summary>
	public void SetIsQuickOpen(bool isQuick)
	{
		gobjQuickTag.SetActiveEx(isQuick);
		gobjOpenAll.SetActiveEx(isQuick);
		gobjOpen10.SetActiveEx(!isQuick);
	}
}
