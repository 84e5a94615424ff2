/*
 * Subscribes to notifications that hide and show ground monsters; its two private methods
 * deactivate or reactivate only the first child, so the root stays active.
 */
using UnityEngine;

public class HideGroundMonster : MonoBehaviour
{
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_GROUND_MONSTER);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_GROUND_MONSTER);
	}

	private void HideGroudMosnter()
	{
		base.transform.GetChild(0).gameObject.SetActive(false);
	}

	private void ShowGroudMosnter()
	{
		base.transform.GetChild(0).gameObject.SetActive(true);
	}
}
