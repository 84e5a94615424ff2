// 展示头发特殊骨骼开关用的角色编号（ShanZhiDataService.GetNeedShowSpecialBoneGobj 的 characterId，其它展示都用 0）
public static class HairSuitBoxIndex
{
    /// <summary>
    /// Shares the value 0 with the other showcases, so this id alone does not separate them.
    /// </summary>
    public const int RoleHairShow = 0;
}
