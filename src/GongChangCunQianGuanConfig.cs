/*
 * Adapts the piggy-bank base class to the GongChang activity. Every overridden property reads or
 * writes through the current activity's data service, so this config holds no state beyond its
 * config name.
 */
using System;

/// <summary>
/// GongChang 活动的存钱罐，数据存在 GongChangHDDataService 里
/// </summary>
public class GongChangCunQianGuanConfig : CunQianGuanConfigBase<GongChangCunQianGuanConfig>
{
    /// <summary>
    /// The service is fetched on every access, so values come from whatever activity
    /// GetCurGongChangHuodong returns at that moment.
    /// </summary>
    private GongChangHDDataService mDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();

    protected override string ConfigName => "GongChangCunQianGuanConfig";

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
