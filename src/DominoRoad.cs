/*
 * Raises each tile under the road child in a staggered wave after ShowDomino, timed by Player.dt.
 * Tile i starts 0.15 s after tile i-1 and climbs to local y 10 over 0.3 s; for example, tile 2 is
 * halfway, at y 5, when 0.45 s have passed. Reset drops all tiles back to zero.
 */
using UnityEngine;

public class DominoRoad : MonoBehaviour
{
	private float duration = -1;
	private float totalTime = 0.3f;
	private float timeOffset = 0.15f;

	private float targetY = 10;

	private Transform road;

	void Awake()
	{
		road = transform.GetChild (1).GetChild (0).GetChild (0);
	}

	void Update ()
	{
		if(duration >= 0)
		{
			duration += Player.dt;
			if(duration >= totalTime + timeOffset*road.transform.childCount)
			{
				duration = -1;
			}
			for(int i=0;i<road.transform.childCount;i++)
			{
				float f = (duration - (timeOffset*i)) / totalTime;
				if (f>=1) {
					f=1;
				}
				if(f>=0){
					road.transform.GetChild (i).localPosition = new Vector3(0, targetY*f, 0);
				}
			}
		}
	}

	public void Reset()
	{
		duration = -1;
		for(int i=0;i<road.transform.childCount;i++)
		{
			road.transform.GetChild (i).localPosition = Vector3.zero;
		}
	}

	public void ShowDomino()
	{
		duration = 0;
	}
}
