/// <summary>
/// 排行榜牌的详情：名称、描述和图标
/// </summary>
public class LeaderboardCardGoodsInfoUIViewModel : NormalGoodsInfoUIViewModel
{
}
