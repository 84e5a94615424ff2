/*
 * Maps a side wall's x position to a lane index from -4 to 4, with each lane 3 units wide and lane
 * 0 spanning -1.5 to 1.5. CurrrentRoadIndex recomputes from local x on each read, and lrBound
 * recomputes from world x on each read.
 */
using UnityEngine;
public class SideWallRoadIndex : PathAwareObject
{
	private int realIndex;

	private int[] _lrbound = new int[2];

	public int CurrrentRoadIndex{
		get{
			ResetDatas();
			return realIndex;
		}
		set{
			realIndex = value;
		}
	}

	public int[] lrBound{
		get{ResetBound(); return _lrbound;}
		set{_lrbound = value;}
	}

	public override void ResetDatas(){
		CurrrentRoadIndex = GetBound(transform.localPosition.x);
	}
	public void ResetBound(){
		// Slot 0 holds the lane at x plus the collider's size.x, and slot 1 holds the lane at x
		// minus it.
		_lrbound[0] = GetBound(transform.position.x + GetComponent<BoxCollider>().size.x);
		_lrbound[1] = GetBound(transform.position.x - GetComponent<BoxCollider>().size.x);
		lrBound = _lrbound;
	}

	private int GetBound(float sideWallPostionX){
		// Values above 3000 are shifted by -4000 first: 4002 becomes 2, which falls in lane 1.
		if (sideWallPostionX > 3000f){
			sideWallPostionX -= 4000f;
		}
		if (sideWallPostionX > -1.5f && sideWallPostionX <= 1.5f)
		{
			return 0;
		}
		if (sideWallPostionX <= -1.5f && sideWallPostionX > -4.5f)
		{
			return - 1;
		}
		if (sideWallPostionX <= - 4.5f && sideWallPostionX > -7.5f)
		{
			return -2;
		}
		if (sideWallPostionX <= -7.5f && sideWallPostionX > - 10.5f)
		{
			return -3;
		}
		if (sideWallPostionX <= -10.5f)
		{
			return -4;
		}
		if (sideWallPostionX <= 4.5f && sideWallPostionX > 1.5f)
		{
			return 1;
		}
		if (sideWallPostionX <= 7.5f && sideWallPostionX > 4.5f)
		{
			return 2;
		}
		if (sideWallPostionX <= 10.5f && sideWallPostionX > 7.5f)
		{
			return 3;
		}
		if (sideWallPostionX > 10.5f)
		{
			return 4;
		}
		return 0;
	}
}
