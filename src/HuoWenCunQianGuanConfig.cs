/*
 * Maps the HuoWen manager's bool and int to the string-based CunQianGuanConfigBase members. Each
 * read wraps the stored value with FaLaoHuHang.JiaFaLao, and each write unwraps it with
 * JieFaLaoZheng. The manager is looked up again on every access.
 */
using System;

/// <summary>
/// HuoWen 活动的存钱罐，数据存在 HuoWen_Manager 里（是否购买存为 bool，存款存为 int）
/// </summary>
public class HuoWenCunQianGuanConfig : CunQianGuanConfigBase<HuoWenCunQianGuanConfig>
{
    private HuoWen_Manager mDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager();

    protected override string ConfigName => "HuoWenCunQianGuanConfig";

    public override string CunQianCount
    {
        get { return FaLaoHuHang.JiaFaLao(mDataManager.GetCunQianCount()); }
        set { mDataManager.SetCunQianCount(FaLaoHuHang.JieFaLaoZheng(value)); }
    }

    public override string IsBuyCunQianGuan
    {
        get { return FaLaoHuHang.JiaFaLao(mDataManager.GetIsBuyCunQianGuan() ? YiGouMai : WeiGouMai); }
        // Stores true only when the unwrapped value equals YiGouMai; any other value, including
        // WeiGouMai, stores false.
        set { mDataManager.SetIsBuyCunQianGuan(FaLaoHuHang.JieFaLaoZheng(value) == YiGouMai); }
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
