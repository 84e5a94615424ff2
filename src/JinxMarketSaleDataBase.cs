/*
 * Holds the sale-row columns that derived row types share: id, price, both billing points,
 * discount, countdown seconds, name key, reward list and prefab names.
 */
using System.Collections.Generic;

/// <summary>
/// 商城礼包数据的公共部分（礼包、武器礼包、土豪图标）
/// </summary>
public class JinxMarketSaleDataBase
{
    public string SaleID;
    public string Price;
    //原价的计费点
    public string NormalMoneyType;
    //折扣
    public float Zhekou;
    //打折价的计费点
    public string SaleMoneytype;
    //限时秒数
    public int XianShiMiao;
    public string SaleNameLocalKey;
    public List<JinxReward> SaleRewardlist;
    public string PerfeabName;
    public string HomePerfeabName;
}
