/*
 * Builds a fixed one-entry result naming the fever road for the next road choice.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeverRoadSelector : RoadSelector
{
	public override IList<RoadSelectResult> GetNextRoads()
	{
		RoadSelectResult item = new RoadSelectResult("road-vvv-fever", 0, 0);
		return new List<RoadSelectResult>
		{
			item
		};
	}
}
