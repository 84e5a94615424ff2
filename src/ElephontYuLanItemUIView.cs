/*
 * Toggles the owned marker on one YuLan preview item.
 */
using UnityEngine;
using BrireRel;

public class ElephontYuLanItemUIView : ViewBase
{
	[SerializeField] GameObject gobjOwnTag;

	public void ShowOwnTag(bool isOwn)
	{
		gobjOwnTag.SetActive(isOwn);
	}
}
