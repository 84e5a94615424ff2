/// <summary>
/// Holds a leaderboard card's configured values, adding them to the shared goods configuration.
/// </summary>
public class LeaderboardCardConfig : GoodsBaseConfig
{
    public string ItemName;
    public string UIPrefabPath;
    public string RankBgPath;
    public bool ShowByOwn;
    public string ReturnXinPian;
    public ItemPinJie PinJie;
}
