/*
 * When the object named PlayerNoumenon enters, plays a slope camera animation; in fever it sets
 * slopeUpTimeScale, otherwise time scale becomes 1.1.
 */
using UnityEngine;

public class FeverSlopeUpTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			if (this.isFever)
			{
				Player.sharedPlayer().feverModeManager.PlayerComeEndCameraAnimation();
				Player.sharedPlayer().slopeUpTimeScale = true;
				return;
			}
			Player.sharedPlayer().feverModeManager.PlayerComeEndCameraAnimationInNormal();
			Time.timeScale = 1.1f;
		}
	}

	public bool isFever = true;
}
