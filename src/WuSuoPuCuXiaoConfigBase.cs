/// <summary>
/// Shared base for the WuSuoPu sale configs; it adds HuoBiCount to SaleDataBase.
/// </summary>
public class WuSuoPuCuXiaoConfigBase : SaleDataBase
{
    public int HuoBiCount;
}
