/*
 * Contract for moving between levels, either by name or to the next one. It reports the current
 * and last level names, lengths and LevelData, along with child indices and group indexes, and it
 * exposes a LevelMapDataService.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface LevelManager
{

    void IniteLevelManager();

    void GotoNextLevel();

    void SwitchToLevel(string levelName);

    string GetCurrentLevel();

    float GetCurrentLevelLength();

    float GetCurrentLevelLengthForLevelModel();

    string GetLastLevel();

    LevelData GetCurrentLevelData(string suffix);

    LevelData GetCurrentLevelDataForOtherMode(string levelName);

    LevelData GetLastLevelData(); 

    List<int> GetChildindices(string levelName);

    bool GetIsSpecialLevel();

    IDictionary<string, IList<string>> GetLevel_DetailRoadCountByLevelName();

    LevelMapDataService GetLevelDataService();

    int GetStartGroupindex();

    int GetbigGroupIdx();
}
