/// <summary>
/// Pairs a player's info with a flag that tells whether an event rank prize was taken, and carries
/// that flag inside the ext string. ToExtraDataString writes "flag;" ahead of the base text. Both
/// BuildOtherEventPlayerInfoDetail overloads split exts on ';' and take a leading bool off the
/// front before the base constructor reads the remaining columns. BuildSelfEventPlayerInfoDetail
/// instead builds from the default character and asks the event service for the flag.
/// </summary>
public class EventPlayerInfoDetail : PlayerInfoDetail
{
    /// <summary>
    /// Any exception while building is logged and turned into null, so callers must expect null.
    /// </summary>
    public static EventPlayerInfoDetail BuildSelfEventPlayerInfoDetail(int EventID,bool _isGetReward=false)
    {
        try
        {
            return new EventPlayerInfoDetail(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter(), EventID,_isGetReward);
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError("showrankerror" + ex);
            return null;
        }
    }

    public static EventPlayerInfoDetail BuildOtherEventPlayerInfoDetail(JINXRankItemInfo rankItemInfo)
    {
        string[] items = rankItemInfo.exts.Split(';');
        int nBegin = 0;
        bool isGetReward;
        // A first column that Convert.ToBoolean cannot read is treated as an ext string with no
        // flag: "True;a;b" gives true and start index 1, while "a;b" or an empty exts gives false
        // and start index 0.
        try
        {
            isGetReward = System.Convert.ToBoolean(items[0]);
            nBegin = 1;
        }
        catch
        {
            isGetReward = false;
            nBegin = 0;
        }

        try
        {
            return new EventPlayerInfoDetail(nBegin, items,isGetReward){
                NickName =rankItemInfo.nick_name,
                PicString = rankItemInfo.pic_string};
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError("showrankerror"+ex);
            return null;
        }
    }

    public static EventPlayerInfoDetail BuildOtherEventPlayerInfoDetail(EventResult eventResult)
    {
        string[] items = eventResult.exts.Split(';');
        int nBegin = 0;
        bool isGetReward;
        try
        {
            isGetReward = System.Convert.ToBoolean(items[0]);
            nBegin = 1;
        }
        catch
        {
            isGetReward = false;
            nBegin = 0;
        }

        try
        {
            return new EventPlayerInfoDetail(nBegin, items, isGetReward) {
                             NickName = eventResult.nick_name,
                             PicString = eventResult.pic_string
                         };
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError("showrankerror" + ex);
            return null;
        }
    }

    private EventPlayerInfoDetail(int _nIndex, string[] columns,bool _isGetReward)
        : base(_nIndex, columns)
    {
        IsGetReward = _isGetReward;
    }


    private EventPlayerInfoDetail(RoleDetailData mgrCharacter,int EventID,bool _isGetReward)
        : base(mgrCharacter)
    {
        // A true argument wins without a service call; otherwise an EventID of -1 skips the lookup
        // and gives false.
        if (_isGetReward)
        {
            this.IsGetReward = true;
            return;
        }
        
        this.IsGetReward = EventID!=-1&&JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetJinxEventRankPrizeIsGetReward(EventID);
    }
    
    public bool IsGetReward { get; }

    /// <summary>
    /// The bool prints as "True" or "False", which Convert.ToBoolean in the builders reads back
    /// without regard to case.
    /// </summary>
    public override string ToExtraDataString()
    {
        return this.IsGetReward + ";" + base.ToExtraDataString();
    }

}
