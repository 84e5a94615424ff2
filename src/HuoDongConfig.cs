/*
 * Asset holding two Config entries, current and last, each pairing a role config with an
 * entry-name key.
 */
using System;
using BrireRel;
using UnityEngine;


[CreateAssetMenu(menuName = "BrireRel/新建活动配置", fileName = "Huo Dong Config")]
public class HuoDongConfig : ScriptableObject
{
    [Serializable]
    public class Config
    {
        public HuoDongRoleConfig RoleConfig;

        public string GameRuKouNameKey;
    }
    
    public Config CurConfig;
    public Config LastConfig;
}
