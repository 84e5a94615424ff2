/*
 * Fills the gold and diamond sale lists from the sale config service. Both lists share one
 * purchase-success callback but take separate reward-success callbacks. The two setters let the
 * popup attach a caller's chest-close action to just one of the lists.
 */
using System;
using UnityEngine;

public class JinBiZuanShiSaleListManager : MonoBehaviour
{
    [SerializeField] private HuoBiSaleList JinBiSaleList;
    [SerializeField] private HuoBiSaleList ZuanShiSaleList;

    private HuoBiSaleConfigService saleConfigService => JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiSaleConfigService();

    public void InitJinBiZuanShiSaleList(Action onBuySuccessCallBack, Action getJinBiRewardSuccess, Action getZuanShiRewardSuccess)
    {
        // Both lists receive null as the purchase-failed callback.
        JinBiSaleList.SetSaleList(saleConfigService.GetJinBiSaleDatas(), onBuySuccessCallBack, null, getJinBiRewardSuccess);
        ZuanShiSaleList.SetSaleList(saleConfigService.GetZuanShiSaleDatas(), onBuySuccessCallBack, null, getZuanShiRewardSuccess);
    }

    public void SetJinBiExtraCallBack(Action onCloseChestUiCallBack)
    {
        JinBiSaleList.SetExtraCallBack(onCloseChestUiCallBack);
    }
    public void SetZuanShiExtraCallBack(Action onCloseChestUiCallBack)
    {
        ZuanShiSaleList.SetExtraCallBack(onCloseChestUiCallBack);
    }
}
