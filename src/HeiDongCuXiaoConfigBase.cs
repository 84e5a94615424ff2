/// <summary>
/// Adds one integer, HuoBiCount, to SaleDataBase for the sale configs that derive from it.
/// </summary>
public class HeiDongCuXiaoConfigBase: SaleDataBase
{
    public int HuoBiCount;
}
