/*
 * Daily sale entry that shows a localized price and four tool counts from its config, and swaps
 * between buy and already-got buttons.
 */
using BrireRel;
using UnityEngine;

public sealed class HolidayBossDailySaleItem : AbstHolidayBossSaleItem
{
    [SerializeField] private GameObject buyButton;
    [SerializeField] private GameObject gotButton;
    [SerializeField] private UILabel labPrice;

    [SerializeField] private UILabel labXuanToolCount;
    [SerializeField] private UILabel labMuToolCount;
    [SerializeField] private UILabel labShuiToolCount;
    [SerializeField] private UILabel labHuoToolCount;
    
    
    public override void InitItem(HolidayBossSaleConfig config)
    {
        mConfig = config;
        labPrice.SetTextEx(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(config.RealMoneyId, "0"));
        // Counts are shown prefixed with x, so a count of 3 appears as x3.
        labXuanToolCount.SetTextEx("x"+config.Xuan_ToolCount.ToString());
        labMuToolCount.SetTextEx("x"+config.Mu_ToolCount.ToString());
        labShuiToolCount.SetTextEx("x"+config.Shui_ToolCount.ToString());
        labHuoToolCount.SetTextEx("x"+config.Huo_ToolCount.ToString());
    }

    public override void RefreshBuyButton(bool canGet)
    {
        // Exactly one of the two buttons is active: canGet true shows buy, false shows got.
        buyButton.SetActiveEx(canGet);
        gotButton.SetActiveEx(!canGet);
    }
}
