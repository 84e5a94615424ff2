using Core.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 冒险关卡配表的旅行
/// </summary>
public class JinxLevelModeTravelRewardDataList
{
    /// <summary>
    /// 曾用地图ID
    /// </summary>
    public int Area;
    /// <summary>
    /// 当前关卡配置表
    /// </summary>
    public JinxLevelModeRewardData CurTravelBigReward;
    /// <summary>
    /// 当前旅游阶段小关表
    /// </summary>
    public IList<JinxLevelModeRewardData> CurTavelSmallList;
}
