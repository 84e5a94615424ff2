/// <summary>
/// Plain data for one exchange entry: its id, reward, cost count and sort position.
/// </summary>
public class MarioDuiHuanConfig
{
    public int DuiHuanID;
    public JinxReward DuiHuanReward;
    public int CostCount;
    public int SortIndex;
}
