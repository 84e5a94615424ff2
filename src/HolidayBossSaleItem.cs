/*
 * Sale entry showing chest and Xuan tool counts and a price; it keeps the base no-op
 * RefreshBuyButton.
 */
using BrireRel;
using UnityEngine;

public class HolidayBossSaleItem : AbstHolidayBossSaleItem
{

    [SerializeField] protected UILabel labChestCount;
    [SerializeField] protected UILabel labXuanToolCount;
    [SerializeField] protected UILabel labPrice;
    private decimal dianQuanPrice;

    public override void InitItem(HolidayBossSaleConfig config)
    {
        mConfig = config;
        labChestCount.SetTextEx("x"+config.HuoBiCount.ToString());
        labXuanToolCount.SetTextEx("x"+config.Xuan_ToolCount.ToString());
        // The numeric price is kept in dianQuanPrice and formatted by floatTool.ToStringEX, not
        // taken as a ready-made price string.
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(config.RealMoneyId, 0);
        labPrice.SetTextEx(floatTool.ToStringEX(dianQuanPrice));
    }
}
