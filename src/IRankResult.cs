/// <summary>
/// 排行榜里的一条成绩（JINXRankItemInfo 全服榜、EventResult 活动榜），点击时原样交回排行榜页面
/// </summary>
public interface IRankResult
{
}
