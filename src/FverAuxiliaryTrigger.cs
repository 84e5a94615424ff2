/*
 * When the player body enters, starts the parent's FeverAuxiliaryRoadMover at the player's current
 * road-following speed.
 */
using UnityEngine;

public class FverAuxiliaryTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			base.transform.parent.GetComponent<FeverAuxiliaryRoadMover>().Move(Player.sharedPlayer().basicMovement.roadFollower.speed);
		}
	}
}
