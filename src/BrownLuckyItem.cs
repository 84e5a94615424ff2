/*
 * Drives one lucky-chest shop entry: SetLuckyItem binds a config and a success callback and fills
 * the count and price labels, and the buy handler runs a purchase through JinxBillingService,
 * checks the returned id and only then reports success through that callback.
 */
using UnityEngine;
using UnityEngine.UI;


public class BrownLuckyItem : MonoBehaviour
{
    [SerializeField]
    private BrireRel.UILabelModel_Int labCount;
    [SerializeField]
    private BrireRel.UILabelModel labPrice;

    private BrownLuckyConfig config;
    private System.Action<BrownLuckyConfig, string, string> onBuySuccess;
    private decimal dianQuanPrice;

    public void Inite()
    {
        labCount.Inite();
        labPrice.Inite();
    }

    /// <summary>
    /// For rewardCount 5 the count label shows "x5"; the price comes from the billing service's
    /// localized price for PurchaseID, with decimal.Zero passed as the second argument.
    /// </summary>
    public void SetLuckyItem(BrownLuckyConfig cfg, System.Action<BrownLuckyConfig, string, string> onBuySuccess)
    {
        config = cfg;
        this.onBuySuccess = onBuySuccess;
        labCount.SetValue(cfg.ChestReward.rewardCount, (x) =>
        {
            return string.Format("x{0}", x);
        });
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(cfg.PurchaseID, decimal.Zero);
        labPrice.SetText(dianQuanPrice.ToStringEX());
    }

    private void OnClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(config.PurchaseID, (msg) =>
        {
            // The id handed back must equal this item's PurchaseID; any other id is reported
            // through ShowYouCHEATme and grants nothing.
            if (msg != config.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + config.PurchaseID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(config.PurchaseID, nameof(BrownLuckyItem), nameof(OnClickBuyButton));
            onBuySuccess?.Invoke(config, nameof(BrownLuckyItem), nameof(OnClickBuyButton));
        }, (dianQuanMsg) =>
        {
            // Second callback path: retries through YouDianDonXiRMB, whose result is checked
            // against the goodsCode of the fee record for PurchaseID; a missing record or a
            // different code is reported and grants nothing.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(config.PurchaseID, (msg) =>
            {
                LocDBFeeCharging feeCharging = LocDBFeeChargingOpt.instance.getFee(config.PurchaseID);
                if (feeCharging == null || (!feeCharging.goodsCode.Equals(msg)))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + config.PurchaseID + "===" + msg);
                    return;
                }

                FlurryStatisticsGame.GaoChengGGetReward(msg, nameof(BrownLuckyItem), nameof(OnClickBuyButton));
                onBuySuccess?.Invoke(config, nameof(BrownLuckyItem), nameof(OnClickBuyButton));
            }, null);
        });
    }

    public void DoShow()
    {
        gameObject.SetActive(true);
    }

    public void DoHide()
    {
        gameObject.SetActive(false);
    }
}
