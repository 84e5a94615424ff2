/// <summary>
/// Daily ad config that adds a second count and DailyAdTimes, stored as a string.
/// </summary>
public class WuSuoPuCuXiaoDailyAdConfig : WuSuoPuCuXiaoConfigBase
{
    public int HuoBiCount2;
    public string DailyAdTimes;
}
