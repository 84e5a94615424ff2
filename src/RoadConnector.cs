/*
 * Joins pooled road pieces end to end: ConnectRoad requests the chosen road from the pool, and in
 * the pool's callback it orients and positions the piece against the current road's last point
 * before passing its child Path to CallBack. A static counter, reset by ClearRoadIndex, sets the z
 * of ordinary roads.
 */
using UnityEngine;
using System;

public class RoadConnector : MonoBehaviour {

    /// <summary>
    /// Both offsets are 2.8, so a height of 2 lifts the new road 5.6 along up and a height of -1
    /// lowers it 2.8.
    /// </summary>
    public static float ROAD_OFFSET_UP_Y = 2.8f;
    public static float ROAD_OFFSET_DOWN_Y = 2.8f;
	/// <summary>
	/// Only the ordinary non-fever branch increments this; the other branches leave it unchanged.
	/// </summary>
	private static int Index = 0;

	public static void ClearRoadIndex()
	{
		Index = 0;
	}
	
	public static void ConnectRoad(Path currentRoad, RoadSelectResult roadSelectResult, Action<Path> CallBack) {
        ObjectPool.DefaultObjectPool.GetObjectFromPool( roadSelectResult.roadName,
                                                        (gameobject)=>{
                                                               // rotation towards direction of the current path/road
            GameObject GO = gameobject;
            Path currentPath = GO.transform.GetChild(0).gameObject.GetComponent<Path>();
            if (currentRoad != null) {
                Path lastPath = currentRoad;
                int lastIdx = lastPath.GetPathLength() - 1;
                //获得指向的向量
                Quaternion rotation;

                //获得LP方向
                Vector3 LPDis = lastPath.GetLastPointDis();
                //获得up方向
                Vector3 UpD = lastPath.Upwards();
				
				//计算方向坐标系的Quaternion
                rotation = Quaternion.LookRotation(UpD, LPDis);
				//计算X轴的向量
                Vector3 xDis = Vector3.Cross(LPDis, UpD).normalized;
				//取逆
                Vector3 nxDis = -xDis;
                //计算前点下一个点的坐标
                Vector3 LPUPos = new Vector3(lastPath.GetPathElement(lastPath.GetPathLength() - 1).x, 
                    lastPath.GetPathElement(lastPath.GetPathLength() - 1).y, 
                    lastPath.GetPathElement(lastPath.GetPathLength() - 1).z);
                //获取向右X轴正方向偏移的路到第一个点的偏移值
                Vector3 offSet = xDis * RoadFollower.roadWidth/ lastPath.roadWidthFactor;

                // The last point is shifted sideways by road width over the path's width factor,
                // and a y within 0.1 of zero snaps to exactly 0.
                Vector3 targetPos = LPUPos + offSet;
				

                if (targetPos.y > -0.1 && targetPos.y < 0.1)
                {
                    targetPos = new Vector3(targetPos.x, 0, targetPos.z);
                }
                // These names start from the raw last point and face up along -x. They move 14.626
                // minus the width offset along -x, plus 14.5 ahead.
                if (roadSelectResult.roadName.Equals("road-xiang-right") || roadSelectResult.roadName.Equals("road-xiang-right-haigu"))
                {

                    //获得前点坐标
                     Vector3 LPpoint1 = new Vector3(lastPath.GetPathElement(lastPath.GetPathLength() - 1).x,
                    lastPath.GetPathElement(lastPath.GetPathLength() - 1).y,
                    lastPath.GetPathElement(lastPath.GetPathLength() - 1).z);
                    
                    GO.transform.rotation = Quaternion.LookRotation(UpD, nxDis);
                    GO.transform.position = LPpoint1 + nxDis * (14.626f - RoadFollower.roadWidth / lastPath.roadWidthFactor) + LPDis.normalized * 14.5f;
                }
                else if (roadSelectResult.roadName.Equals("road-xiang-left"))
                {
                    GO.transform.rotation = Quaternion.LookRotation(UpD, xDis);
                    GO.transform.position = targetPos + xDis * 14.5f + LPDis.normalized * 14.5f;
                }
                else
                {
                // The lateral slot is roadPosX times Player.WIDTH_RIGHT along -x, and the height
                // term uses the new road's own height.
                GO.transform.rotation = rotation;
                GO.transform.position = targetPos + Player.WIDTH_RIGHT * roadSelectResult.roadPosX * nxDis + ((currentPath.height > 0 ? ROAD_OFFSET_UP_Y : ROAD_OFFSET_DOWN_Y) * currentPath.height) * UpD.normalized;
                
                // Both branches overwrite x and the second also overwrites z, so only the computed
                // y survives. With CreateRoadFever the piece gets x 4000 unless the current road's
                // parent is road-vvv. Otherwise x is 0 and z is roadLength times the incremented
                // counter, so the third such road after a reset gets 3 × roadLength.
                if (Player.sharedPlayer().CreateRoadFever && currentRoad.transform.parent.gameObject.name != "road-vvv")
                {
               
                    GO.transform.position = new Vector3(4000, GO.transform.position.y, GO.transform.position.z);
                }
                else
                {
                   
                   GO.transform.position = new Vector3(0, GO.transform.position.y, GO.transform.position.z);
					Index++;
					GO.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y,Path.roadLength * Index);
                }
                }
            }
            else {
               // Without a current road, the piece sits at the origin with a fixed rotation.
               GO.transform.rotation = Quaternion.Euler(-90, 180, 0);              
                GO.transform.position = new Vector3(0, 0, 0) ;
            }

            currentPath.ClearPathDic();
            CallBack( currentPath );
         }, null, null, true , false);
    }
}
