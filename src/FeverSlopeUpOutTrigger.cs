/*
 * Exit counterpart of the slope-up trigger: when the player body enters, it plays an exit camera
 * animation and undoes the slope speed state.
 */
using UnityEngine;

public class FeverSlopeUpOutTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			if (this.isFever)
			{
				Player.sharedPlayer().feverModeManager.PlayerOutEndCamerAnimation();
				Player.sharedPlayer().slopeUpTimeScale = false;
				return;
			}
			Player.sharedPlayer().feverModeManager.PlayerOutEndCamerAnimationInNormal();
			Time.timeScale = 1f;
		}
	}

	public bool isFever = true;
}
