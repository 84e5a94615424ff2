/// <summary>
/// 黑洞签到商店配置
/// </summary>
public class HeiDongMarketSignConfig 
{
    public string DayIndex;
    public string RewardCount;
}
