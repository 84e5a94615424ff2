/*
 * Response payloads for the ranking service. Score update and rank list results share one shape:
 * the entry list, the player's own rank and entry, and cur_top_index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class JINXUpdateScoreResult : Serializable 
{
    public List<JINXRankItemInfo> jinxRankItemInfoList;
    //自己的排名
    public int playerCurrentRank;
    //自己的信息
    public JINXRankItemInfo jinxCurrentUserInfo;
	public int cur_top_index;
}

public class JINXGetRankListResult : Serializable
{
    public List<JINXRankItemInfo> jinxRankItemInfoList;
    //自己的排名
    public int playerCurrentRank;
    //自己的信息
    public JINXRankItemInfo jinxCurrentUserInfo;
	public int cur_top_index;
	}
/// <summary>
/// Event reward results wrap either an info object or a plain reward string.
/// </summary>
public class JINXGetEventRewardInfoResult: Serializable
{
    public JINXEventRewardInfo eventRewardInfo;

}
public class JINXGetCurrentEventRewardResult : Serializable
{
    public string reward;
}
public class _TestResult : Serializable
{
    public int id;
    public string name;
}
