/*
 * ShowMesh activates every GameObject listed in the inspector-filled meshList and never
 * deactivates any of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowFeverObject : MonoBehaviour
{
	public void ShowMesh()
	{
		foreach (GameObject gameObject in this.meshList)
		{
			gameObject.SetActive(true);
		}
	}

	public List<GameObject> meshList;
}
