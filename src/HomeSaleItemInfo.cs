using Core.Data;
using Core.Kernel.Cipher;
using System;

/// <summary>
/// 首页礼包信息
/// </summary>
[Serializable]
public class HomeSaleItemInfo : TableData
{
    /// <summary>
    /// 礼包ID，在EnterGameView中构建
    /// </summary>
    public string ItemID;
    /// <summary>
    /// 广告上展示的标题
    /// </summary>
    public string ItemName;
    /// <summary>
    /// 广告价格
    /// </summary>
    public int ItemPrice;
    /// <summary>
    /// 是否展示在Home界面上
    /// </summary>
    public bool ItemisShowInHome;
    /// <summary>
    /// 该Item对应的礼包类型
    /// </summary>
    public SaleItemType SaleType;
}// end class HomeSaleItemInfo
