/// <summary>
/// Records one opened reward. rewardType and rewardCount are copied out of the original JinxReward.
/// The changed reward, its HeiDongRewardLevel, its PinJie grade and the NeedPlayQuanPing flag are
/// stored as passed, and the original reward object itself is not kept.
/// </summary>
public class HeiDongKaiJiangRewardData : HeiDongRewardConfigBase, IRewardConfig
{
    public JinxReward ChangeReward;

    public bool NeedPlayQuanPing;

    #region Set
    public HeiDongRewardLevel Level
    {
        get;
        set;
    }

    public ItemPinJie PinJie
    {
        get;
        set;
    }



    public string rewardType
    {
        get;
        set;
    }

    public int rewardCount
    {
        get;
        set;
    }

    #endregion


    public HeiDongKaiJiangRewardData(JinxReward originalReward,JinxReward changeReward, HeiDongRewardLevel level, ItemPinJie pinJie,bool needPlayQuanPing)
    {
        // Reads members of originalReward directly, so a null originalReward throws here.
        rewardType = originalReward.rewardType;

        rewardCount = originalReward.rewardCount;

        ChangeReward = changeReward;

        Level = level;

        PinJie = pinJie;

        NeedPlayQuanPing = needPlayQuanPing;
    }
}
