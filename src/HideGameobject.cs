/*
 * Hides and shows objects on the fever and ground notifications it subscribes to in Start. The
 * isGameobjectInGround flag picks the mode: ground objects toggle only their first child and leave
 * this object active, while other objects toggle themselves. HideGameObject and ShowGameObject
 * toggle the first child directly whenever isRayUsed is set, whatever the mode.
 */
using UnityEngine;

public class HideGameobject : MonoBehaviour
{
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_GAMEOBJECT_IN_FEVER);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_GAMEOBJECT_IN_FEVER);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_GAMEOBJECT_IN_GROUND);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_GAMEOBJECT_IN_GROUND);
	}

	private void HideGroundGameobject()
	{
		if (this.isGameobjectInGround)
		{
			// Hiding a ground object also clears the fever manager's startRay flag when it is on.
			if (this.isRayUsed && Player.sharedPlayer().feverModeManager.startRay)
			{
				Player.sharedPlayer().feverModeManager.startRay = false;
			}
			base.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	private void ShowGroundGameobject()
	{
		if (this.isGameobjectInGround)
		{
			base.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	private void HideFeverGameobject()
	{
		if (!this.isGameobjectInGround)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void ShowFeverGameobject()
	{
		if (!this.isGameobjectInGround)
		{
			base.gameObject.SetActive(true);
		}
	}

	public void HideGameObject()
	{
		if (this.isRayUsed)
		{
			base.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	public void ShowGameObject()
	{
		if (this.isRayUsed)
		{
			base.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public bool isGameobjectInGround = true;

	private bool isRayUsed = true;
}
