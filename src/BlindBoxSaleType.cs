// 盲盒商品的售卖方式（JinxBlindBoxSaleData 表里按名字填写，缺省为第一项）
public enum BlindBoxSaleType
{
    /// <summary>
    /// By order Normal is 0, Daily 1, Weekly 2.
    /// </summary>
    Normal,
    Daily,
    Weekly,
}
