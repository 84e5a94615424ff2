/*
 * Every property reads or writes through the WuSuoPuDataManager, and the class keeps no state of
 * its own. CunQianCount and IsBuyCunQianGuan can be set, while EndTime and HuoBiGoodsId are
 * read-only.
 */
using System;

/// <summary>
/// WuSuoPu 活动的存钱罐，数据存在 WuSuoPuDataManager 里
/// </summary>
public class WuSuoPuCunQianGuanConfig : CunQianGuanConfigBase<WuSuoPuCunQianGuanConfig>
{
    /// <summary>
    /// This is a property, not a cached field, so each use asks the shared factory again.
    /// </summary>
    private WuSuoPuDataManager mDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();

    protected override string ConfigName => "WuSuoPuCunQianGuanConfig";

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
