/*
 * Serializable holder for three rank index and range pairs, plus a reward info string.
 */
using System;
[System.Serializable]
/// <summary>
/// 活动奖励
/// </summary>
public class JINXEventRewardInfo : Serializable
{
    public int rank_index_1;
    
    public int rank_range_1;
	
    public int rank_index_2;
    
    public int rank_range_2;
	
    public int rank_index_3;
    
    public int rank_range_3;
	
    public string rank_reward_info;
}
