using UnityEngine;

/// <summary>
/// 关卡类型，初始的三种，新加的日常等皆在这里覆盖
/// </summary>
public enum LevelGroupType
{
    EASY,
    NORMAL,
    HELL
}
