/*
 * Every property reads or writes through the XunBaoDataManager, and the class keeps no state of
 * its own. CunQianCount and IsBuyCunQianGuan can be set, while EndTime and HuoBiGoodsId are
 * read-only.
 */
using System;

/// <summary>
/// XunBao 活动的存钱罐，数据存在 XunBaoDataManager 里
/// </summary>
public class XunBaoCunQianGuanConfig : CunQianGuanConfigBase<XunBaoCunQianGuanConfig>
{
    /// <summary>
    /// This is a property, not a cached field, so each use asks the shared factory again.
    /// </summary>
    private XunBaoDataManager mDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();

    protected override string ConfigName => "XunBaoCunQianGuanConfig";

    public override string CunQianCount
    {
        get { return mDataManager.GetCunQianCount(); }
        set { mDataManager.SetCunQianCount(value); }
    }

    public override string IsBuyCunQianGuan
    {
        get { return mDataManager.GetIsBuyCunQianGuan(); }
        set { mDataManager.SetIsBuyCunQianGuan(value); }
    }

    public override DateTime EndTime
    {
        get { return mDataManager.EndActiveTime(); }
    }

    public override GoodsInfo HuoBiGoodsId
    {
        get { return mDataManager.GetHuoBiGoodsInfo(); }
    }
}
