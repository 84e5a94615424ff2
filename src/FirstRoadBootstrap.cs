/*
 * On its first Update it posts the next-road notification with its first child's Path, then moves
 * the player's parent to the origin; later frames do nothing.
 */
using UnityEngine;
using System.Collections;

public class FirstRoadBootstrap : MonoBehaviour {

	private bool started = false;
	private bool initPlayer = false;

	void Start() {

	}

	/// <summary>
	/// Posting from Update rather than Start lets the Start methods of scene objects run first.
	/// </summary>
	void Update() {
		if (!started) {
			started = true;
			initPlayer = true;
			Hashtable hash = new Hashtable();
			hash[ObstacleManager.NEXT_ROAD_KEY] = this.gameObject.transform.GetChild(0).GetComponent<Path>();

			NotificationCenter.DefaultCenter.PostNotification(
				new Notification( this, //notification sender
						  		  NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD,	//notification string
						  		  hash
				));
		}
		if (initPlayer) {
			initPlayer = false;
			Player.sharedPlayer ().transform.parent.transform.position = Vector3.zero;
		}
	}
}
