using Core.Data;
using Core.Kernel.Cipher;
using System;
using UnityEngine;

/// <summary>
/// 冒险关卡攻略数据
/// </summary>
[Serializable]
public class JinxLevelModeGongLueData : TableData
{
    /// <summary>
    /// 关卡
    /// </summary>
    public int LevelIndex;
    public string TapMomentId;
    /// <summary>
    /// Tap攻略网址
    /// </summary>
    public string TapMomentUrl;
    /// <summary>
    /// FB攻略网址
    /// </summary>
    public string FBUrl;
}// end class JinxLevelModeGongLueData
