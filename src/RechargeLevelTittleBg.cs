/*
 * Adds a price label to the title row, with the claimed state coming from the base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BrireRel;




public class RechargeLevelTittleBg : RechargeLevelTittleBgBase
{
    [SerializeField] private UILabel labAmount;
    [SerializeField] private GameObject gobjYuan;

    private string Price;
    public override bool RefreshTitleBg(ChangQiLeiChongConfig data)
    {
        base.RefreshTitleBg(data);


        // The price is worked out once and cached, so later refreshes show the first price even if
        // a different config is passed.
        if (Price == null)
        {
            Price = GetRechargeLevelPrice(data.SaleIDs);
        }

        labAmount.SetTextEx(Price);
        gobjYuan.SetActiveEx(false);
        

        return RechargeRewardIsGot;
    }


    private string GetRechargeLevelPrice(Dictionary<string, int> PSaleIDs)
    {
        // Adds up RMB price times count for each good code; for example {A:2, B:1} at prices 6 and
        // 30 gives 42.
        var value = PSaleIDs.Sum(kv => JinxBillingService.SharedJinxBillingService.GetRMBPriceByGoodCode(kv.Key) * kv.Value);

        // A zero total, which includes an empty dictionary, shows a localized message instead of a
        // price.
        if (value == decimal.Zero)
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
               .GetLanguage("GGplay_no_login_price_tips");
        }

        string text;
        // The currency comes from the first sale ID only.
        string isoCurrency =
            JinxBillingService.SharedJinxBillingService.GetIsoCurrencyByGoodCode(
                PSaleIDs.ToList(x=>x.Key)[0]);
        
        // KRW, JPY and CNY drop the fraction by truncating, so 12.5 shows as "JPY12", while others
        // keep two decimals, giving "USD12.50".
        if (isoCurrency.Equals("KRW") || isoCurrency.Equals("JPY") || isoCurrency.Equals("CNY"))
        {
            text = ((int)value).ToString();
        }else
        {
            text = value.ToString("f2");
        }

        return isoCurrency + text;
    }
}
