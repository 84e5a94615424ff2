/// <summary>
/// Sale data that adds an integer HuoBiCount to SaleDataBase.
/// </summary>
public class XunBaoCuXiaoConfigBase : SaleDataBase
{
    public int HuoBiCount;
}
