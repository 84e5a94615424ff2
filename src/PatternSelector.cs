/*
 * Base for selectors that produce the next pattern's level data. By default, a subclass supplies a
 * pattern name that the shared player's level manager resolves.
 */
using UnityEngine;

/// <summary>
/// >PatternSelector，Patten选择器
/// 管理不同Diff下的Patten组
/// 
/// 
/// 
/// </summary>
public abstract class PatternSelector : MonoBehaviour
{
    protected abstract string GetNormalPattern();

    public virtual LevelData getNextPatternObjectData()
    {
        string patternName = GetNormalPattern();

        return Player.sharedPlayer().levelManager.GetCurrentLevelDataForOtherMode(patternName);
    }
}
