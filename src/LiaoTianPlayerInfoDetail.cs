/// <summary>
/// Adds a UserId to PlayerInfoDetail. BuildLiaoTianUserData builds the local player's profile from
/// the default character and the local user id. ExtraDataToObj splits a ';'-separated string, reads
/// it from index 0 and attaches the given user id.
/// </summary>
public class LiaoTianPlayerInfoDetail : PlayerInfoDetail
{
    public static LiaoTianPlayerInfoDetail BuildLiaoTianUserData()
    {
        return new LiaoTianPlayerInfoDetail(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter());
    }
    public static LiaoTianPlayerInfoDetail ExtraDataToObj(string userId, string extraData)
    {
        string[] columns = extraData.Split(';');
        return new LiaoTianPlayerInfoDetail(0, columns, userId);
    }

    private LiaoTianPlayerInfoDetail(RoleDetailData mgrCharacter) : base(mgrCharacter)
    {
        UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
    }
    private LiaoTianPlayerInfoDetail(int index, string[] columns, string userId) :base(index, columns)
    {
        UserId = userId;
    }

    public string UserId { get; protected set; }

}
