/*
 * Abstract popup that sells a currency through paid offers. PopupCurrencySaleWindow stores the
 * needed amount and two callbacks, lets the subclass build its content through ShowSale, activates
 * the object and registers HideSale with QiXunADManager.SetonClickAndBackBth. ShowNormalSale
 * builds one market bar per NormalSales entry. A bar click goes to Onclick, which starts payment
 * and hands the returned code to the subclass through ShaBiLeBa only when it matches the local fee
 * record. BuyCurrencySuccessCallBack and HideSale end the flow by running the stored callbacks.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public abstract class CurrencySalePopupBase : MonoBehaviour
{
    [SerializeField, CustomLabel("促销预制体的父节点", 0f)]
    protected Transform TransSaleParent;

    [SerializeField, CustomLabel("脚本是否是挂在预制体上", 0f)]
    private bool IsPrefab = false;

    [SerializeField, CustomLabel("基本促销预制体的高", 0f)]
    private float NormalItemHight;

    /// <summary>
    /// Stored on each popup call and replaced by the next call; null is allowed and is skipped by
    /// the ?. invokes.
    /// </summary>
    private System.Action mBuySuccessCallBack;
    private System.Action mClosePageCallBack;
    protected abstract IList<JinxMarketCoinData> NormalSales { get; }
    protected int NeedCurrency;
    protected string GetCurrencyCount;

    protected JinxUserInfoService m_JinxUserInfoService => JinxServiceFactory.SharedJinxServiceFactory()
        .GetJinxUserInfoService();

    protected AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory()
        .GetAudioService();


    public void PopupCurrencySaleWindow(int NeedBuyCount, System.Action BuySuccessCallBack = null,
        System.Action ClosePageCallBack = null)
    {
        NeedCurrency = NeedBuyCount;
        mBuySuccessCallBack = BuySuccessCallBack;
        mClosePageCallBack = ClosePageCallBack;
        ShowSale(NeedBuyCount);
        gameObject.SetActive(true);
        QiXunADManager.SetonClickAndBackBth(HideSale);
    }

    protected abstract void ShowSale(int NeedCoin);


    #region 促销界面

    /// <summary>
    /// 展示特殊促销
    /// </summary>
    protected virtual void ShowSpecialSale()
    {
        DestroSaleBanner();
    }

    /// <summary>
    /// 展示普通促销
    /// </summary>
    protected void ShowNormalSale()
    {
        DestroSaleBanner();
        // AddChildEx is asked for NormalSales.Count bars, and the callback binds bar i to
        // NormalSales[i], so the returned list must not be longer than NormalSales. Setting
        // repositionNow makes the NGUI grid lay the new bars out on its next update.
        TransSaleParent.AddChildEx<JinxMarketItemBar>("UI/Market/MarketItemBar",
            NormalSales.Count, list =>
            {
                for (int i = 0; i < list.Count; i++)
                {
                    SetMarketitem(NormalSales[i], list[i]);
                }
                TransSaleParent.GetComponent<UIGrid>().repositionNow = true;
            });
    }

    protected abstract void ShaBiLeBa(string payType = "");

    private void SetMarketitem(JinxMarketCoinData _coinData, JinxMarketItemBar marketitem)
    {
        string bigCount = _coinData.count;
        marketitem.SetOnclick(bigCount, _coinData.realmoneytype, Onclick);
        marketitem.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService
            .GetLocalizedPriceString(_coinData.costType, _coinData.price));
        marketitem.SetDescribe2(JinxServiceFactory.SharedJinxServiceFactory()
            .GetQuaviRiaDataService()
            .GetLanguage(_coinData.Describe2));
        marketitem.SetDescribe1(bigCount);
        marketitem.SetMoneyIcon(SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_coinData.costType)
            .spriteName);
        marketitem.SetGoodsIcon(_coinData.icon);
        marketitem.SetBuyzhuangtai(true, true);
        marketitem.SetWatchADBuyzhuangtai(false);
        marketitem.SetGotzhuangtai(false);
        marketitem.SetShowItemInfoWindowBtn(false);
        marketitem.SetRecommendShow(false);
    }

    private void Onclick(string Getcount, string realmoneytype)
    {
        GetCurrencyCount = FaLaoHuHang.JiaFaLao(Getcount);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(realmoneytype);

        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(realmoneytype,
            (msg) =>
            {
                var tmpCuoDian = LocDBFeeChargingOpt.instance.getFee(realmoneytype);
                // A payment success counts only if a fee record exists for realmoneytype and its
                // goodsCode equals the returned msg. Otherwise ShowYouCHEATme gets the id and msg,
                // the pay-failed popup is shown and ShaBiLeBa is not reached.
                if (tmpCuoDian == null || !tmpCuoDian.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + realmoneytype + "===" + msg);
                    XiaoChongMing();
                    return;
                }

                FlurryStatisticsGame.GaoChengGGetReward(msg, "CurrencySalePopupBase", "Onclick");
                ShaBiLeBa(msg);
            }, XiaoChongMing);
        FlurryStatisticsGame.PurchaseInfo(realmoneytype, "CurrencySalePopupBase", "Onclick");
    }

    protected void XiaoChongMing(string payType = "")
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    protected void BuyCurrencySuccessCallBack()
    {
        // The buy callback runs first, then HideSale runs the close callback, so a purchase fires
        // both.
        mBuySuccessCallBack?.Invoke();
        HideSale();
    }

    private void HideSale()
    {
        gameObject.SetActive(false);
        mClosePageCallBack?.Invoke();
        // With IsPrefab set, the instance is destroyed after hiding and cannot be shown again;
        // otherwise the object is only deactivated.
        if (IsPrefab)
        {
            Destroy(gameObject);
        }
    }

    protected void DestroSaleBanner()
    {
        if (TransSaleParent.childCount > 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed
            // during the loop and every child is visited. The old bars therefore still exist while
            // ShowNormalSale adds new ones in the same frame.
            for (int i = 0; i < TransSaleParent.childCount; i++)
            {
                Destroy(TransSaleParent.GetChild(i).gameObject);
            }
        }
    }

    #endregion
}
