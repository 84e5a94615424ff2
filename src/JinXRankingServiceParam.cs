/*
 * Request payloads for the ranking service: score update, rank list fetch, event reward info and
 * current event reward, each a plain serializable set of fields.
 */
using UnityEngine;
using System;
using BrireRel;
public class JinxPlayerScoreUpdateParam : Serializable
{
    public string id;
    public int currenScore;
    public string exts;
}
public class JinxGetRankListParam : Serializable
{
    public string play_id;
}

public class JinxGetEventRewardInfoParam : Serializable
{
    public int event_id;
    public int order_id;
}

public class  JinxGetCurrentEventRewardParam : Serializable
{
    public string  player_id;
    public int event_id;
}
