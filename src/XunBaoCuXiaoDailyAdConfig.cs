
/// <summary>
/// Extends XunBaoCuXiaoConfigBase with a HuoBiCount2 integer and a string DailyAdTimes.
/// </summary>
public class XunBaoCuXiaoDailyAdConfig : XunBaoCuXiaoConfigBase
{
    public int HuoBiCount2;
    public string DailyAdTimes;
}
