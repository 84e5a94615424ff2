/*
 * Virtual hooks that let subclasses change how StartUnlcokItem refreshes the JinxHomeUnlockItem on
 * each direct child.
 */
using UnityEngine;

public class JinxHomeUnlockEquipUiManager : MonoBehaviour 
{
	public virtual void StartUnlcokItem()
	{
		RefreshItem ();
	}
	protected virtual void RefreshItem() 
	{
		for (int i = 0; i < transform.childCount; i++) 
		{
			transform.GetChild (i).GetComponent<JinxHomeUnlockItem> ().RefreshUnlockItem ();
		}
	}

}
