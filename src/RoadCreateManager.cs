/*
 * Reacts to trigger hits. A RoadTrigger hit on the Momo-parented object creates the next road
 * unless that Path's position is already registered. Any hit then passes the collider name and the
 * first Path to the road follower.
 */
using UnityEngine;
public class RoadCreateManager : MonoBehaviour {
	
	private RoadManager roadManager;
	private RoadFollower roadFollower;
	void Awake() {
		roadManager = GetComponent<RoadManager>();
		roadFollower = GetComponent<RoadFollower>();
	}
	public void OnTriggerEnterCreateRoad(Collider other) {
        if (other.gameObject.name == "RoadTrigger" && this.transform.parent.name == "Momo") {
			if(roadManager!=null){
			Path onePath = other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>()[0];

            // This return also skips the road-follower switch below.
            if (Player.sharedPlayer().basicMovement.roadFollower.CheckPathTriggerSet(onePath.transform.position))
            {
                return;
            }

			roadManager.CreatNextRoad(onePath);
            }
		}
		if (roadFollower != null) {
			string colliderName = other.gameObject.name;
			Path onePath = other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>()[0];
			roadFollower.OnSwitchRoad(colliderName,onePath);
		}
	}
}
