/*
 * Fills the CunQianGuanConfigBase members from JXDGDataLoginManager. Unlike the HuoWen variant,
 * the strings pass straight through with no FaLaoHuHang step, so the base class sees exactly what
 * the manager keeps. The manager is looked up on every access.
 */
using System;

/// <summary>
/// JXDG 活动的存钱罐，数据存在 JXDGDataLoginManager 里
/// </summary>
public class JXDGCunQianGuanConfig : CunQianGuanConfigBase<JXDGCunQianGuanConfig>
{
    private JXDGDataLoginManager mDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();

    protected override string ConfigName => "JXDGCunQianGuanConfig";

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
