/*
 * Adds a lock marker that shows only while not owned.
 */
using UnityEngine;

public class ZiTaiButtonUIView : ZBChooseButtonUIView
{

	[SerializeField]
	private GameObject gobjLockTag;

    public void SetOwnState(bool isOwn)
	{
		gobjLockTag.SetActive(!isOwn);
	}
}
