/*
 * View-model contract: set JinxMarketLiBaoData, register buy-click and push-timeout callbacks,
 * show with optional refresh, and refresh by push id.
 */
using System;

public interface IMarketSaleBannerUIViewModel
{
    void SetSaleData(JinxMarketLiBaoData data);
    void SetOnClickBuyButton(Action<JinxMarketLiBaoData> onOnClickBuyButton);
    void ShowView(bool isRefreshData = true);
    void RefreshBannerInfo(string curPushId);
    void SetOnPushTimeOut(Action onPushTimeOut);

   
}
