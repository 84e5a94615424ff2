/*
 * When a player road follower exists, entering a RoadTrigger collider switches this object's
 * RoadFollower to the path beside that trigger.
 */
using UnityEngine;

public class RoadFollowerTriggerDelegate : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "RoadTrigger" && Player.sharedPlayer() != null && Player.sharedPlayer().basicMovement.roadFollower != null) {
			string triggerObjectName = other.gameObject.name;
			// Only the first Path under the trigger's parent is used.
			Path triggerObjectPath = other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>()[0];
			RoadFollower follower = GetComponent<RoadFollower>();
			follower.OnSwitchRoad(triggerObjectName, triggerObjectPath);
		}
	}
}
