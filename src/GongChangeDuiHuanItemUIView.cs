/*
 * Shows one sequential exchange slot: one of three state objects, a two-digit index, the coin cost
 * and a red dot.
 */
using BrireRel;
using UnityEngine;

public class GongChangeDuiHuanItemUIView : ViewBase
{
	[SerializeField]
	GameObject GobjFuture;

	[SerializeField]
	GameObject GobjNow;

	[SerializeField]
	GameObject GobjFinish;

	[SerializeField]
	UILabel LabIndex;

	[SerializeField]
	UILabel LabCost;//兑换材料：兑换币

	[SerializeField]
	GameObject GobjRedPoint;

	#region 对外接口

	public void ShowGobjFuture(bool show)
	{
		GobjFuture.SetActiveEx(show);
	}

	public void ShowGobjNow(bool show)
	{
		GobjNow.SetActiveEx(show);
	}

	public void ShowGobjFinish(bool show)
	{
		GobjFinish.SetActiveEx(show);
	}

	public void SetLabIndex(int index)
	{
		// The "D2" format pads to two digits, so index 3 shows as 03.
		LabIndex.SetTextEx(index.ToStringEX("D2"));
	}

	public void SetLabCost(int cost)
	{
		LabCost.SetTextEx(cost);
	}

	public void ShowRedPoint(bool show)
	{
		GobjRedPoint.SetActiveEx(show);
	}
	#endregion
}
