/// <summary>
/// 计费点表 CfgFeeCharging 的一行
/// </summary>
public class LocDBFeeCharging
{
    //计费点类型（getFee 的键）
    public string goodsType = "";
    public string ID = "";
    //商店里的商品编号（getFeeByGoodsCode 的键）
    public string goodsCode = "";
    public string goodsName = "";
    public float price;
}
