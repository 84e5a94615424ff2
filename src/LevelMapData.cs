/*
 * A level map record: an integer map name and the LevelData entries it groups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelMapData
{
    public int levelMapName;
    public IList<LevelData> levelDataList;
}
