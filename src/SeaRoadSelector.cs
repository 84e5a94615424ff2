/*
 * Road selector that builds a new single-element list on each call, holding a RoadSelectResult for
 * the fixed name road-seaaaa.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeaRoadSelector : RoadSelector
{
    public override IList<RoadSelectResult> GetNextRoads()
    {
        var result = new RoadSelectResult("road-seaaaa");
        var results = new List<RoadSelectResult>();
        results.Add(result);
        return results;
    }
}
