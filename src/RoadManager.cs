/*
 * Builds the roads after the current one by connecting each RoadSelector candidate to it, then
 * setting up patterns or obstacles on each connected road.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {
	private RoadSelector roadSelector;

	void Awake() {
		// CreatNextRoad needs a RoadSelector on this same object.
		this.roadSelector = GetComponent<RoadSelector>();
	}

	public void CreatNextRoad(Path currentRoad) {
		IList<RoadSelectResult> roadSelectResults = this.roadSelector.GetNextRoads();
		for (int i = 0; i < roadSelectResults.Count; i++) {
			RoadConnector.ConnectRoad(currentRoad, roadSelectResults[i], (connectedRoad) => {
				// Each callback overwrites the path ahead, so the last one to run sets it.
				Player.sharedPlayer().basicMovement.roadFollower.pathAhead = connectedRoad;
				PatternManager patternManager = GetComponent<PatternManager>();
				if (i == 0) {
					patternManager.OnNextRoadReady(connectedRoad);
				}
				else if (i == 1) {
					// Activates the first child of roadblockSelector, then resets its
					// ObstacleManager before giving it the road.
					GameObject newRoadblockselector = GameObject.Find("roadblockSelector").transform.GetChild(0).gameObject;
					newRoadblockselector.SetActive(true);
					ObstacleManager obstacleManager = newRoadblockselector.GetComponent<ObstacleManager>();
					obstacleManager.OnResetObstacleManager();
					obstacleManager.OnSwitchToNextRoadWithPath(connectedRoad);
				}
			});
		}
	}
}
