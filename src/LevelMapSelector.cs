using UnityEngine;

/// <summary>
/// select service from json by level and levelmode
/// </summary>
public interface LevelMapSelector 
{
    /// <summary>
    /// get json data
    /// </summary>
    string GetCurrentGameLevelMapName();
    string GetLevelMapDataByPlayMode(GAMEPLAYMODE CurPlayMode);
}
