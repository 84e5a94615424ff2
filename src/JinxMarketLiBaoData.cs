/// <summary>
/// 商城礼包表 JinxMarketSaleDataNew 的一行（JinxMarketLiBaoService 读入）
/// </summary>
public class JinxMarketLiBaoData : JinxMarketSaleDataBase
{
    public string HomeICONName;
    public string BannerName;
    public string Icon1Name;
    /// <summary>
    /// The icon counts are strings, like the icon names beside them, so each IconN count pairs with
    /// IconNName and must be parsed before it can be used as a number.
    /// </summary>
    public string Icon1count;
    public string Icon2Name;
    public string Icon2count;
    public string Icon3Name;
    public string Icon3count;
    public string Icon4Name;
    public string Icon4count;
    public string costType;
    public bool isShowSpecialInfo;
    public SaleInWhichPage inWhichPage;
    public SaleBuyInHomeNeedGoPage GoPage;
    public string BannerWeaponInfo;
    public int PushOrder;
    public bool IsInHomeSaleList;
}
