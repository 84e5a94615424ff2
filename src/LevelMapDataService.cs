/*
 * Contract that builds map data by name and looks up object names, child indices and LevelData.
 */
using System.Collections.Generic;

/// <summary>
/// 地图数据接口
/// </summary>
public interface LevelMapDataService 
{
    void CreateLevelMapData(string levelMapName);

	string GetObjectNameWithIndex(int indexId);

	List<int> GetChildinDices(string levelName);

	LevelData GetLevelData(string levelName);
}
