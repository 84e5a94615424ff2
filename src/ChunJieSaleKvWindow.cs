/*
 * Activates only the kvObjs entry at index and hides the rest (an out-of-range index hides all),
 * then opens the base window with the close callback.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class ChunJieSaleKvWindow : KvWindow
{
	[SerializeField]
	List<GameObject> kvObjs;

	public void ShowKvWindow(int index, Action onCloseWindow)
	{
		for(int i = 0; i < kvObjs.Count; i++)
		{
			kvObjs[i].SetActiveEx(i == index);
		}

		ShowWindow(onCloseWindow);
	}
}
