
/// <summary>
/// Extends XunBaoCuXiaoConfigBase with a HuoBiCount2 integer and a string DailyBuyTimes.
/// </summary>
public class XunBaoCuXiaoDailySaleConfig : XunBaoCuXiaoConfigBase
{
    public int HuoBiCount2;
    public string DailyBuyTimes;
}
