/// <summary>
/// Holds one cost table entry's reward type, count and cost strings.
/// </summary>
public class FenChenDuiHuanRewardData
{
    public string RewardType;

    public string RewardCount;

    public string DuiHuanCost;
}
