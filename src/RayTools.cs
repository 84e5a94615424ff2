/*
 * Casts each ray with its own length and layer mask and collects the nearest hit of each, skipping
 * transforms already collected.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 射线检测工具
/// </summary>
public static class RayTools
{
    /// <summary>
    /// 按每条射线的长度和检测层做射线检测，返回所有射中的物体（不重复）
    /// </summary>
    public static List<Transform> RayCastCheckGetListTrans(List<GamePlayRayData> needCheckRayList)
    {
        List<Transform> hitList = new List<Transform>();
        for (int i = 0; i < needCheckRayList.Count; i++)
        {
            GamePlayRayData rayData = needCheckRayList[i];
            RaycastHit hit;
            // Physics.Raycast reports only the closest hit, so an object behind another on the
            // same ray is not found. The Contains check keeps first-seen order.
            if (Physics.Raycast(rayData.CurRay, out hit, rayData.RayCastLength, rayData.LayerMask) && !hitList.Contains(hit.transform))
            {
                hitList.Add(hit.transform);
            }
        }
        return hitList;
    }
}
