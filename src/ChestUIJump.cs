/*
 * Relays chest actions: opening and continuing to open are posted as notifications with this
 * component as sender.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestUIJump : MonoBehaviour {
	public GameObject resultInfocontroller;
	private void OpenTreasureChest() {
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.OPEN_TREASURE_CHEST);
	}

	private void OpenUnlock() {
		// Unlike the other two, this calls the shared manager instance directly instead of posting
		// a notification.
		chestPlayingUIManager.chestPlayingUIManagerInstance.OpenUnlock();
	}

	private void ContinueOpenTreasureChest() {
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CONTINUE_OPEN_TREASURE_CHEST);
	}
}
