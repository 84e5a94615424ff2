using UnityEngine;

/// <summary>
/// 速度和加速的数据
/// </summary>
public class GameSpeedData
{
    public Vector3 Speed;//速度
    public Vector3 AddSpeed;//加速度
}
