/*
 * Serializable role config adding ZiTaiId, an audio name and AudioVo, limited to 0–1.
 */
using System;
using UnityEngine;


[Serializable]
public class HuoDongRoleConfig : HuoDongRoleConfigBase
{
    public string ZiTaiId;
    
    public string AudioName;
    
    [Range(0,1)]
    public float AudioVo = 1;
}
