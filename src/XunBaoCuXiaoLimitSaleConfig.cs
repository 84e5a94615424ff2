
/// <summary>
/// Extends XunBaoCuXiaoConfigBase with a HuoBiCount2 integer and a string BuyTimes.
/// </summary>
public class XunBaoCuXiaoLimitSaleConfig : XunBaoCuXiaoConfigBase
{
    public int HuoBiCount2;
    public string BuyTimes;
}
