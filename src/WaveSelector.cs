/*
 * Always selects the fixed pattern WaveContainer and fetches its level data from the player's
 * level manager for the other mode.
 */
using UnityEngine;

public class WaveSelector : PatternSelector
{
    protected override string GetNormalPattern() => "WaveContainer";

    public override LevelData getNextPatternObjectData()
    {
        string pattern = GetNormalPattern();
        return Player.sharedPlayer().levelManager.GetCurrentLevelDataForOtherMode(pattern);
    }
}
