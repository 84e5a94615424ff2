/// <summary>
/// Limited sale config that adds a second count and BuyTimes, stored as a string.
/// </summary>
public class WuSuoPuCuXiaoLimitSaleConfig : WuSuoPuCuXiaoConfigBase
{
    public int HuoBiCount2;
    public string BuyTimes;
}
