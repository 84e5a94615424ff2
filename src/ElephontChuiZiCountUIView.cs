/*
 * Writes the ChuiZi count from its view model into a single label.
 */
using UnityEngine;
using BrireRel;

public class ElephontChuiZiCountUIView : ViewBase
{
	[SerializeField] UILabel labCount;

	public void SetChuiZiCount(int count)
	{
		labCount.SetTextEx(count);
	}
}
