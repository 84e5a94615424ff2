/*
 * Runs the popup for the RICH sale bundle. ShowRichSalePopup calls JuhuaShow, loads the bundle's
 * prefab under parent and, once it is added, calls JuhuaHide and shows the view with the caller's
 * actions. OnInite fills three price pairs from JinxBillingService, and AutoRefreshData updates
 * the buy buttons and locks buying while icon a212 is owned. A buy starts YouDianDonxi, whose
 * second callback starts YouDianDonXiRMB. A success on either path runs PaySuccess, which applies
 * the icon buff and shows the rewards, then locks or closes the window.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(RichSaleUIView))]
public class RichSaleUIViewModel : SaleItemUIViewModelBase<RichSaleUIView>
{
    private const string saleId = "RICH";

    private System.Action<bool> mOnCloseWindow;
    private System.Action mOnPaySuccess;
    private JinxMarketLiBaoData mSaleData;

    /// <summary>
    /// When true, the window closes itself after the reward page; ShowRichSalePopup always passes
    /// true.
    /// </summary>
    private bool mNeedCloseBuPaySuccess;

    /// <summary>
    /// Read on every access, so it also reflects ownership gained by a purchase made in this
    /// window.
    /// </summary>
    private bool isOwn => JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a212");

    private void ShowRichSale(bool needCloseBuPaySuccess, System.Action<bool> onCloseWindow, System.Action onPaySuccess)
    {
        mNeedCloseBuPaySuccess = needCloseBuPaySuccess;
        mOnCloseWindow = onCloseWindow;
        mOnPaySuccess = onPaySuccess;

        ShowView(true);
    }

    public static void ShowRichSalePopup(Transform parent, System.Action<bool> onCloseWindow, System.Action onPaySuccess)
    {
        JinxCommonPopup.JuhuaShow();

        JinxMarketLiBaoData liBao = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(saleId);

        // The prefab path comes from the bundle's HomePerfeabName, so FindLiBaoDataByID must
        // return data for RICH at this point.
        ViewBaseEx.AddChildEx<RichSaleUIViewModel>(parent, "UI/EN_CN/EN/" + liBao.HomePerfeabName, (obj) =>
        {
            JinxCommonPopup.JuhuaHide();
            obj.ShowRichSale(true, onCloseWindow, onPaySuccess);
        }, false);
    }

    protected override void OnInite()
    {
        base.OnInite();

        mSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(saleId);
        string dianquanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mSaleData.NormalMoneyType, "0");
        mUIView.SetDianQuanPrice(dianquanPrice);
        // Each pair is a localized price plus a YuanJia string built from that price with 0.5f;
        // the same pattern repeats for the RMB and DouZuan prices below.
        mUIView.SetDianQuanYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(mSaleData.NormalMoneyType, dianquanPrice, 0.5f));
        mUIView.ShowGobjDianQuanYuanJia(true);

        string rmbPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mSaleData.NormalMoneyType, "0");
        mUIView.SetZhiGouPrice(rmbPrice);
        mUIView.SetZhiGouYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaRMBPriceString(mSaleData.NormalMoneyType, rmbPrice, 0.5f));
        mUIView.ShowGobjZhiGouYuanJia(true);

        //douZuan price
        string dzPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mSaleData.NormalMoneyType, "0");
        mUIView.SetLabDouZuanPrice(dzPrice);
        mUIView.SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanYuanJiaPriceString(mSaleData.NormalMoneyType, dzPrice, 0.5f));
        mUIView.ShowGobjDouZuanYuanJia(true);

    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        // mSaleData is set in OnInite; until then only the base refresh runs.
        if (mSaleData == null)
        {
            return;
        }

        mUIView.SetBuyBtnState(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(mSaleData.SaleMoneytype), JinxBillingService.IsPayForDouZuan);


        mUIView.SetCanBuyState(!isOwn);
    }

    public void CloseWindow()
    {
        mOnCloseWindow?.Invoke(isOwn);
        Destroy(this.gameObject);
    }

    private void ClickBuyButton()
    {
        string saleType = mSaleData.NormalMoneyType;
        // During the ChunJie limited sale, a SaleID listed in ChunJieLimitPurchaseIDs swaps in its
        // mapped type for both payment paths.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() && BrireRel.SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(mSaleData.SaleID, out var yuanjiaType))
        {
            saleType = yuanjiaType;
        }
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleType, (msg) =>
        {
            // The returned id must equal the requested type; any other value goes to
            // ShowYouCHEATme and grants nothing.
            if (msg != saleType)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleType + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleType, "RichSaleUIViewModel", "ClickBuyButton");
            PaySuccess();

        }, (dianQuanMsg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleType, (msg) =>
            {
                LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(saleType);
                // On this path the reply must match the goodsCode of the fee record for saleType,
                // and a missing record also blocks the reward.
                if (fee == null || !fee.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleType + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(msg, "RichSaleUIViewModel", "ClickBuyButton");
                PaySuccess();
            }, null);
            // This statistics call runs right after YouDianDonXiRMB is started, not from its
            // success callback.
            FlurryStatisticsGame.PurchaseInfo(saleType, "RichSaleUIViewModel", "ClickBuyButton");
        });
    }


    private void PaySuccess()
    {
        // The view is hidden before the caller's action and the reward page so that neither
        // appears behind it.
        mUIView.DoHide();

        mOnPaySuccess?.Invoke();


        var userIcon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
             .GetUserIconBySpriteName("a212", true);

        // The icon's buff is applied with its BuffAddCount passed through
        // FaLaoHuHang.JieFaLaoZheng.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().OwnItemSetBuff(userIcon.UniqueId
            , userIcon.UseIconBuffType
            , FaLaoHuHang.JieFaLaoZheng(userIcon.BuffAddCount));

        // The window is locked or closed only after the reward page calls back.
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(
            mSaleData.SaleRewardlist, () =>
            {
                ZheKouXiaoLing_Pass_Show();
            }, null, GetRewardWay.Normal);
    }

    private void ZheKouXiaoLing_Pass_Show()
    {
        mUIView.SetCanBuyState(false);

        // When mNeedCloseBuPaySuccess is false, the window stays open with buying disabled.
        if (mNeedCloseBuPaySuccess)
        {
            CloseWindow();
        }
    }
}
