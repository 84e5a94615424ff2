/*
 * Holds one chest's type, name, prefab path, open time and reward pool.
 */
using System.Collections.Generic;
using UnityEngine;


public class XunBaoChestConfig
{
    public XunBaoChestType ChestType;
    public string ChestName;

    public string PrefabPath;

    public string OpenTime;
    
    public List<JinxReward> RewardPool;
}
