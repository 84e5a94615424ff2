using UnityEngine;

/// <summary>
/// 单轴速度
/// </summary>
public class DanZhouSpeedData
{
    public float SpeedValue;        //速度 的数值
    public SpeedDirection CurSpeedDirection;        //速度类型
}
