/*
 * Role config that passes the name "WuSuoPuRoleConfig" to the base constructor.
 */
using BrireRel;

public class WuSuoPuRoleConfig : HuoDongRoleConfigBase
{
    public WuSuoPuRoleConfig() : base("WuSuoPuRoleConfig")
    {
    }
}
