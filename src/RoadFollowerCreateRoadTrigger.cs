/*
 * Passes entry into a collider named RoadTrigger to the RoadCreateManager on the player's current
 * road follower.
 */
using UnityEngine;

public class RoadFollowerCreateRoadTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "RoadTrigger" && Player.sharedPlayer() != null && Player.sharedPlayer().basicMovement.roadFollower != null) {
			Player.sharedPlayer().basicMovement.roadFollower.GetComponent<RoadCreateManager>().OnTriggerEnterCreateRoad(other);
		}
	}
}
