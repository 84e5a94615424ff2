/*
 * Passes a list of ray descriptions to RayTools.RayCastCheckGetListTrans and returns the
 * transforms it reports.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRoleDataRayDataManager : MonoBehaviour
{
    public List<Transform> GetCurRayCheckList(List<GamePlayRayData> needCheckRayLis)
    {
        List<Transform> CurFilterRayList = RayTools.RayCastCheckGetListTrans(needCheckRayLis);
        return CurFilterRayList;
    }
}
