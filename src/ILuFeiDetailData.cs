/*
 * Extends ILuFeiBaseData with read-only sprite icon and animator names and an integer sort index.
 */
using UnityEngine;

public interface ILuFeiDetailData :ILuFeiBaseData
{
    string SpriteIcon { get; }
    string AnimatorName { get; }
    int SortIndex { get; }
}
