/*
 * Two plain data holders with public fields and no behaviour.
 */
using UnityEngine;

public class RoadFollowerStatus
{
    public float index;
    public float singleProportion;
}

public class CoinSkipGenerationResult 
{
	public Path path;
	public int index;
	public double duration;
	public double time;
}
