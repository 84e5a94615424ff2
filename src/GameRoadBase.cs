/*
 * A road segment component that reports its transform's local position and records the level name
 * handed to IniteLevelData.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRoadBase : MonoBehaviour
{
    Vector3 CurBaseWeiZhi;//当前自己的位置数据
    string mLevelName;

    public Vector3 GetCurBaseData()
    {
        // Reads the live transform on each call, so the result follows any movement of the
        // segment.
        return transform.localPosition;
    }

    public void IniteLevelData(string LevelName, float curLevelJulI)
    {
        mLevelName = LevelName;
    }

    Dictionary<string, Vector3> curTrigger;//当前准备 写的 buff范围字典

    void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {

    }
}
