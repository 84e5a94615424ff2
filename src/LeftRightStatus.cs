using UnityEngine;

/// <summary>
/// 攻击的左右枚举
/// </summary>
public enum LeftRightStatus
{
    LEFT,
    RIGHT,
    MIDDLE
}
