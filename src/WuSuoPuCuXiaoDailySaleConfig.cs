/// <summary>
/// Daily purchase config that adds a second count and DailyBuyTimes, stored as a string.
/// </summary>
public class WuSuoPuCuXiaoDailySaleConfig : WuSuoPuCuXiaoConfigBase
{
    public int HuoBiCount2;
    public string DailyBuyTimes;
}
