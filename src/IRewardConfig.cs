/*
 * Declares a settable reward type string and an integer count.
 */
using UnityEngine;

public interface IRewardConfig 
{
    string rewardType { get; set; }
    int rewardCount { get; set; }
}
