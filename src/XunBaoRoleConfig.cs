/// <summary>
/// Role table config; HuoDongRoleConfigBase does all loading for the table named XunBaoRoleConfig.
/// </summary>
public class XunBaoRoleConfig : HuoDongRoleConfigBase
{
    public XunBaoRoleConfig() : base("XunBaoRoleConfig")
    {

    }
}
