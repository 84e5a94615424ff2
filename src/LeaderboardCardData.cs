/// <summary>
/// Wraps a leaderboard card config and exposes its fields as read-only properties that read through
/// PartConfig.
/// </summary>
public class LeaderboardCardData : GoodsBaseData<LeaderboardCardConfig>
{
    public LeaderboardCardData(LeaderboardCardConfig config) : base(config)
    {
    }

    /// <summary>
    /// No values are cached in this class; each getter reads through PartConfig every time it is
    /// called.
    /// </summary>
    public string ItemName { get => PartConfig.ItemName; }
    public string UIPrefabPath { get => PartConfig.UIPrefabPath; }
    public string RankBgPath { get => PartConfig.RankBgPath; }
    public bool ShowByOwn { get => PartConfig.ShowByOwn; }
    public string ReturnXinPian { get => PartConfig.ReturnXinPian; }
    public ItemPinJie PinJie { get => PartConfig.PinJie; }

}
