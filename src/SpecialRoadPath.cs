using UnityEngine;
using System.Collections.Generic;
#if Main_Assets
#endif
using BrireRel;

public class SpecialRoadPath : MonoBehaviour
{
	List<Vector3> pathVerticeLists = null;
	SpecialRoadYRecorder specialRoadYRecorder = null;
	List<ProporZtionClass> childPathZproportion;
	float nowSpecialRoadZproportion;
	void Start()
	{
		gameObject.layer = 23;
	}
	float GetSpecialLocalY()
	{
		return specialRoadYRecorder.GetLocalY();
	}
	public float GetLastPointY()
	{
		return pathVerticeLists[pathVerticeLists.Count - 1].y + GetSpecialLocalY();
	}
	public void ResetData() //initdata
	{ 
		specialRoadYRecorder = GetComponentInParent<SpecialRoadYRecorder> ();
		pathVerticeLists = new List<Vector3>();
		for (int i = 0; i < transform.childCount; i++) 
		{
			Vector3 tempChildPositon = transform.GetChild (i).localPosition;
			pathVerticeLists.Add (tempChildPositon);
		}
		nowSpecialRoadZproportion = specialRoadYRecorder.GetBornZProportion ();

		childPathZproportion = new List<ProporZtionClass>();
		Transform tempEnd = transform;
		while (tempEnd.parent != null)
		{
			tempEnd = tempEnd.parent;
		}
		for (int i = 0; i < transform.childCount; i++) 
		{
			ProporZtionClass temp = new ProporZtionClass ();
			temp.index = i;
			float tempZ = tempEnd.InverseTransformPoint(transform.GetChild(i).position).z;
            float tempZproportion = GetZproportionWithIndexOffset (tempZ, nowSpecialRoadZproportion);

            if (tempZproportion < 0)
			{
				tempZproportion = GetLastRoadZproportion (tempZ, nowSpecialRoadZproportion);
			}
            else if (tempZproportion > 2f)
            {
                continue;
            }
            temp.zProportion = tempZproportion;
			childPathZproportion.Add (temp);
		}
	}
	float GetZproportionWithIndexOffset(float zOffset, float poivtZproportion)
	{
		Path bornPath = specialRoadYRecorder.getBornPath ();
		int nowPoivtIndex = Mathf.FloorToInt (poivtZproportion * (bornPath.GetPathLength () - 1));
		float smallOffset = Vector3.Distance (bornPath.GetPathElement (1), bornPath.GetPathElement (2));
		int offsetIndex = (int)(zOffset / smallOffset);
		return (nowPoivtIndex + offsetIndex) * 1f / (bornPath.GetPathLength () - 1);
	}
	float GetLastRoadZproportion(float zOffset, float poivtZproportion)
	{
		Path bornPath = specialRoadYRecorder.getBornPath ();
		Path theLastPath = GetLatPath (bornPath);
		if (theLastPath != null)
		{
			int nowPoivtIndex = Mathf.FloorToInt (poivtZproportion * (bornPath.GetPathLength () - 1));
			float oldSmallOffset = Vector3.Distance (bornPath.GetPathElement (1), bornPath.GetPathElement (2));
			float calculatzOffset = zOffset + oldSmallOffset*nowPoivtIndex;
			float smallOffset = Vector3.Distance (theLastPath.GetPathElement (1), theLastPath.GetPathElement (2));
			int offsetIndex = (int)(calculatzOffset / smallOffset);
			return offsetIndex * 1f / (theLastPath.GetPathLength () - 1);
		}
		else
		{
			int nowPoivtIndex = Mathf.FloorToInt (poivtZproportion * (bornPath.GetPathLength () - 1));
			float oldSmallOffset_1 = Vector3.Distance (bornPath.GetPathElement (1), bornPath.GetPathElement (2));
            float calculatzOffset = zOffset +oldSmallOffset_1* nowPoivtIndex;
			float smallOffset = Vector3.Distance (bornPath.GetPathElement (1), bornPath.GetPathElement (2));

			int offsetIndex = (int)(calculatzOffset / smallOffset);

			return offsetIndex * 1f / (bornPath.GetPathLength () - 1);
		}
	}
	Path GetLatPath(Path bornPath)
	{
		if (bornPath == Player.sharedPlayer ().basicMovement.roadFollower.pathScript) {
			return null;
		} else if (bornPath == Player.sharedPlayer ().basicMovement.roadFollower.nextPathScript) {
			return Player.sharedPlayer ().basicMovement.roadFollower.pathScript;
		} else if (bornPath == Player.sharedPlayer ().basicMovement.roadFollower.pathAhead) {
			return Player.sharedPlayer ().basicMovement.roadFollower.nextPathScript;
		} else {
			return Player.sharedPlayer ().basicMovement.roadFollower.pathScript;
		}
	}
	int BinaryFind(List<ProporZtionClass> list ,float target,RoadFollower roadfollower)
	{
		int low = 1, high = list.Count;
		while(low<=high)
		{
			int mid=(low+high)/2;
			if((mid-1)<0)
			{
				Debug.LogError("binary search arrylist is out of  range.....");
				return 0;
			}
			if((mid+1)>=list.Count)
			{
				Debug.LogError("binary search arrylist is out of  range.....");
				return list.Count-2;
			}
			if(list[mid].zProportion<=target&&list[mid+1].zProportion>=target)
			{
				return mid+1;
			}
			if(list[mid].zProportion>=target&&list[mid-1].zProportion<=target)
			{
				return mid;
			}
			else if(list[mid].zProportion>=target&&list[mid-1].zProportion>=target)
			{
				high=mid-1;
			}
			else if(list[mid].zProportion<=target&&list[mid+1].zProportion<=target)
			{
				low=mid+1;
			}
		}
		return 0;
	}
    /// <summary>
    /// battle 赛道 特殊 处理 , 当前的 计算 检索 会有偏差问题
    /// </summary>
    /// <returns></returns>
	float GetCalculatZproportion(float nowZProportion,RoadFollower roadFollower)
	{
		float calculatZproportion =  nowZProportion; 
		if (roadFollower.pathScript == null)
		{
			return calculatZproportion;
		}

		if(specialRoadYRecorder == null)
		{
			return calculatZproportion;
		}

		if(specialRoadYRecorder.getBornPath() == null)
		{
			return calculatZproportion;
		}

		if (roadFollower.pathScript != specialRoadYRecorder.getBornPath()) {
			if (specialRoadYRecorder.getBornPath ().transform.position.z > roadFollower.pathScript.transform.position.z) {
				calculatZproportion -= 1;
			} else if (specialRoadYRecorder.getBornPath ().transform.position.z < roadFollower.pathScript.transform.position.z) {
				calculatZproportion += 1;
			}
		}
			
		return calculatZproportion;
	}
	/// <summary>
	/// in roadfollower.cs in method 'CheckForNewPeice',also you should check chage battle path code when ship jump from battle to jun
	/// </summary>
	public float GetYHeigthOffset(RoadFollower roadfollower, float hitPostion = -1)
	{
		float tempY = specialRoadYRecorder.GetLocalY();
		float nowZproportion = roadfollower.getCurrentProportion();
		int nowSpecialRoadbegingIndex = 0;
		float calculatZproportion = nowZproportion;

		calculatZproportion = GetCalculatZproportion (nowZproportion, roadfollower);
		



        for (int i = 0; i < childPathZproportion.Count; i++) 
		{
			if (calculatZproportion <= childPathZproportion [i].zProportion) 
			{
				nowSpecialRoadbegingIndex = i;
				break;
			}
		}
		Vector3 startPoint = Vector3.zero;
		Vector3 endPoint = Vector3.zero;

		startPoint = pathVerticeLists [childPathZproportion [nowSpecialRoadbegingIndex].index];

        
        if (!roadfollower.reverse) 
		{
			if ((nowSpecialRoadbegingIndex - 1) >= 0) {
				endPoint = pathVerticeLists [childPathZproportion [nowSpecialRoadbegingIndex - 1].index];
			}

			
		} else 
		{
			if((nowSpecialRoadbegingIndex - 1) >= 0)
			{
				endPoint = pathVerticeLists [childPathZproportion [nowSpecialRoadbegingIndex - 1].index];
			}
		}
		if (endPoint != Vector3.zero&&startPoint!=Vector3.zero) 
		{
			 float lerpvalue = (calculatZproportion-childPathZproportion [nowSpecialRoadbegingIndex - 1].zProportion) / (childPathZproportion [nowSpecialRoadbegingIndex].zProportion - childPathZproportion [nowSpecialRoadbegingIndex - 1].zProportion);
			tempY += Vector3.Lerp(endPoint,startPoint,lerpvalue).y;

		}
		if (specialRoadYRecorder.GetLocalY () == tempY) 
		{
			if (hitPostion != -1)
			{
				for (int i = 0; i < pathVerticeLists.Count; i++) 
				{
					if (pathVerticeLists [i].z >= hitPostion) {
						tempY += pathVerticeLists [i].y;
						break;
					}
				}
			} 
			else 
			{
				if(isSlowpDown)
				{
					tempY += pathVerticeLists [pathVerticeLists.Count - 1].y;
				}
				else
				{
					tempY += (pathVerticeLists [0].y+pathVerticeLists [pathVerticeLists.Count - 1].y)/2;
				}
			}
		}

		return tempY;
	}
	#region battle ---- slowpdownpath
	public bool isInSideInOtherTrigger = false;
	public bool isSlowpDown = false;
	public bool isSlowpUp = false;
	#endregion
}



[System.Serializable]
public class ProporZtionClass
{
    public int index;
    public float zProportion;
}
