/*
 * Reposts a ready Path as the next-road notification, using the same key and notification name as
 * the first-road bootstrap.
 */
using UnityEngine;
using System.Collections;

public class PatternManager : MonoBehaviour {
	
	public void OnNextRoadReady(Path nextRoad) {
		Hashtable hash = new Hashtable();
		hash[ObstacleManager.NEXT_ROAD_KEY] = nextRoad;
		NotificationCenter.DefaultCenter.PostNotification(
			new Notification( this, //notification sender
							  NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD,	//notification string
							  hash
		    ));
	}
}
