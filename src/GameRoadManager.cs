/*
 * Stores the level name passed to IniteRoad, and declares PointDic, which pairs a prefab name with
 * a list of integers.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRoadManager : MonoBehaviour
{
    Dictionary<int, GameRoadBase> curRoadMap;
    int curLevelIndex;

    string CurLevelName;
    float CurZZuoBiao;

    public void IniteRoad(string LevelName, int curLevelIndex = 0)
    {
        CurLevelName = LevelName;
    }



    void SetGuanQiaShuJi()
    {
    }
}

/// <summary>
/// Serializable, so Unity can show and save it in the inspector when it is used as a field.
/// </summary>
[System.Serializable]
public class PointDic
{
    public string Perfebname;
    public List<int> ListpathPointDicData = new List<int>();

}
