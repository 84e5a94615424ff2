/*
 * Ignores pattern names and asks the level manager for the current level data by suffix.
 */
using UnityEngine;

public class RoadBlockSelector : PatternSelector
{
    public string suffix = "";

    protected override string GetNormalPattern()
    {
        return null;
    }

    public override LevelData getNextPatternObjectData()
    {
        return Player.sharedPlayer().levelManager.GetCurrentLevelData(suffix);
    }
}
