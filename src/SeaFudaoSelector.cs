/*
 * Always selects the fixed pattern sea_fudao and fetches its level data from the player's level
 * manager for the other mode.
 */
using UnityEngine;

public class SeaFudaoSelector : PatternSelector
{
    protected override string GetNormalPattern() => "sea_fudao";

    public override LevelData getNextPatternObjectData()
    {
        string pattern = GetNormalPattern();
        return Player.sharedPlayer().levelManager.GetCurrentLevelDataForOtherMode(pattern);
    }
}
