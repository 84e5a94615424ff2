/*
 * Fills a sale item from HuoBiSaleData and forwards clicks on its buy button. SetHuoBiSaleItem
 * takes the string from GetDianQuanCuXiaoMiYao and removes it from the price id and the count
 * after LianHuaQingWenstr. It then shows the localized price and the count, and stores the data
 * and callback that ClickBuyButton later passes back.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(DianQuanSaleUIview))]
public class DianQuanSaleUiModelView : ViewModeBase<DianQuanSaleUIview>
{
    private HuoBiSaleData mSaleData = null;
    private System.Action<HuoBiSaleData> mOnClickBuyButton = null;
    public void SetHuoBiSaleItem(HuoBiSaleData saleData, HuoBiType huoBiType, System.Action<HuoBiSaleData> buyButtonCallBack)
    {
        string mi = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanCuXiaoMiYao();
        // With a null or empty string the item logs an error and hides without storing the new
        // data or callback.
        if (string.IsNullOrEmpty(mi))
        {
            Debug.LogError("点券促销数据秘钥为空");
            HideView();
            return;
        }
        
        string price = QiaoGeNiuBi.LianHuaQingWenstr(saleData.CuXiaoMaoTaiId).Replace(mi, "");
        
        // The cleaned id, not a numeric price, is what GetLocalizedRMBPriceString receives.
        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(price, "0"));
        string dianQuanCount = QiaoGeNiuBi.LianHuaQingWenstr(saleData.CuXiaoShuLiang);
        mUIView.SetDianQuanCount(dianQuanCount.Replace(mi, ""));
        mOnClickBuyButton = buyButtonCallBack;
        mSaleData = saleData;
    }

    private void ClickBuyButton()
    {
        mOnClickBuyButton?.Invoke(mSaleData);
    }
}
