/// <summary>
/// Reward record of a main-character Id with its base and actually credited YuCount; the copy
/// constructor duplicates all three fields.
/// </summary>
public class XunBaoGuaJiReward
{
    //主角Id
    public string YuId;
    //主角原本奖励的鱼干数量
    public int YuCount;
    //实际获得的鱼干数量
    public int RealAddYuCount;

    public XunBaoGuaJiReward(XunBaoGuaJiReward target)
    {
        YuId = target.YuId;
        YuCount = target.YuCount;
        RealAddYuCount = target.RealAddYuCount;
    }

    public XunBaoGuaJiReward()
    {
    }
}
