/*
 * Runs a five-second daily diamond offer during the rebirth pause. AutoRefreshData finds the
 * SALE_DiamondDaily market item and pushes its prices, count and button layout to the view.
 * Showing the view starts a countdown in Update; when it runs out, the view is hidden and
 * PayFailBack is invoked. A click pauses the countdown and tries one payment route, falling back
 * to a second. A verified result grants the diamonds, updates the daily-purchase records and
 * invokes PaySuccessBack.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(RebirthPauseDaliyDamondView))]
public class RebirthPauseDaliyDamondViewModel : ViewModeBase<RebirthPauseDaliyDamondView>
{
    /// <summary>
    /// Item found by the last AutoRefreshData; null means there is no offer, and a click then only
    /// shows the network popup.
    /// </summary>
    private jinxmarketDaimondDaily _DailyRebirthDiamond;
    private Action PaySuccessBack;
    private Action PayFailBack;
    /// <summary>
    /// True while the countdown runs. It is cleared on hide and while a payment is in progress, and
    /// set again by PayFail.
    /// </summary>
    private bool startReduceTime;
    /// <summary>
    /// Seconds elapsed since the view was shown, accumulated from Player.dt in Update.
    /// </summary>
    private float BuyDiamondWaitTime;
    private GameObject gobjLoadingPage;
    /// <summary>
    /// Countdown length in seconds; the slider falls from 1 to 0 over this span.
    /// </summary>
    private float BuyDiamondBaseTime = 5f;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    private TimeService gmTime
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService; }
    }

    private JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl; }
    }

    private HuoBiDataService HuoBiDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); }
    }

    protected override void OnInite()
    {
    }

    /// <summary>
    /// Either callback may be null; both are invoked with ?. so a missing one is simply skipped.
    /// </summary>
    public void IniteDiamondOnclickCallBack(Action callSuccess = null, Action callFails = null)
    {
        PaySuccessBack = callSuccess;
        PayFailBack = callFails;
    }

    public override void AutoRefreshData()
    {
        void SetDiamondItem(jinxmarketDaimondDaily _DiamondDaily)
        {
            // With no item, every price and the count show "- -", and SetBuyButtonStatus(false,
            // false) leaves only ZhiGouButton visible.
            if (_DiamondDaily != null)
            {
                mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(_DiamondDaily.costType, _DiamondDaily.price));
                mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_DiamondDaily.costType, _DiamondDaily.price));
                mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_DiamondDaily.costType, _DiamondDaily.price));
                mUIView.SetZunShiCount(_DiamondDaily.Count);
                mUIView.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(_DiamondDaily.costType), JinxBillingService.IsPayForDouZuan);
                return;
            }
            mUIView.SetZhiGouPrice("- -");
            mUIView.SetDianQuanPrice("- -");
            mUIView.SetLabDouZuanPrice("- -");
            mUIView.SetBuyButtonStatus(false, false);
            mUIView.SetZunShiCount("- -");
        }

        base.AutoRefreshData();
        // The item is cached so that DiamondDailyOnclick and PaySuccess work on the same entry
        // that was displayed.
        _DailyRebirthDiamond = GetDiamondDailyItem();
        SetDiamondItem(_DailyRebirthDiamond);
    }

    protected override void OnRest()
    {
    }

    /// <summary>
    /// Linear scan returning the first entry whose costType is SALE_DiamondDaily, or null when none
    /// matches or the list is empty.
    /// </summary>
    private jinxmarketDaimondDaily GetDiamondDailyItem()
    {
        IList<jinxmarketDaimondDaily> dailyItems = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketDiamondDailyData();
        for (int i = 0; i < dailyItems.Count; i++)
        {
            if (dailyItems[i].costType == "SALE_DiamondDaily")
            {
                return dailyItems[i];
            }
        }
        return null;
    }

    protected override void OnAfterHideView()
    {
        base.OnAfterHideView();
        startReduceTime = false;
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        // Elapsed time is reset on every show, so each appearance gets the full five seconds.
        BuyDiamondWaitTime = 0f;
        startReduceTime = true;
    }

    /// <summary>
    /// Example: after 2 seconds of Player.dt the slider shows 1 - 2/5 = 0.6. Once 5 seconds are
    /// reached, ClickCloseWindow runs.
    /// </summary>
    private void Update()
    {
        if (startReduceTime)
        {
            BuyDiamondWaitTime += Player.dt;
            mUIView.SetSliderDaoJiShi(1f - BuyDiamondWaitTime / BuyDiamondBaseTime);
            if (BuyDiamondWaitTime >= BuyDiamondBaseTime)
            {
                ClickCloseWindow();
            }
        }
    }

    private void DiamondDailyOnclick()
    {
        if (_DailyRebirthDiamond != null)
        {
            // Pausing the countdown keeps the window from timing out while a payment is in
            // progress.
            startReduceTime = false;
            string costType = _DailyRebirthDiamond.costType;
            FlurryStatisticsGame.BuyDiamondDailyInRebir_Click_Bth(costType, 1, false);
            LoadingPageShow();
            string purId = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(costType);

            void OnDianQuanSuccess(string msg)
            {
                // Success is accepted only when the callback echoes the requested purchase id; any
                // other value is reported through ShowYouCHEATme and handled as a failure.
                if (msg != purId)
                {
                    GameGate.sharedInstance.ShowYouCHEATme(string.Concat("DianQuanChengGongHuiDiao===", purId, "===", msg));
                    PayFail("");
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(purId, "VwDialogs4DailyDiamond", "DiamondDailyOnclick");
                PaySuccess();
            }

            void OnRmbSuccess(string msg)
            {
                LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(purId);
                // The second route is verified against the fee record for purId; a missing record
                // or a goodsCode that differs from msg counts as failure.
                if (fee == null || !fee.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme(string.Concat("ChengGongHuiDiao===", purId, "===", msg));
                    PayFail("");
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(msg, "VwDialogs4DailyDiamond", "DiamondDailyOnclick");
                PaySuccess();
            }

            // Failure on the first route is not final: it starts the second route with the same
            // purId, and only that route's failure reaches PayFail.
            void OnDianQuanFail(string dianQuanMsg = "")
            {
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(purId, new Action<string>(OnRmbSuccess), new Action<string>(PayFail));
                FlurryStatisticsGame.PurchaseInfo(purId, "VwDialogs4DailyDiamond", "DiamondDailyOnclick");
            }

            // Only the first route starts here; everything afterwards happens in the callbacks
            // above.
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(purId, new Action<string>(OnDianQuanSuccess), new Action<string>(OnDianQuanFail));
            return;
        }
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
    }

    private void PayFail(string payType = "")
    {
        // Resumes the countdown without resetting BuyDiamondWaitTime, so the remaining time
        // continues from where the payment paused it.
        startReduceTime = true;
        LoadingPageHide();
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    private void ClickCloseWindow()
    {
        HideView();
        // Timeout counts as declining the offer: PayFailBack runs without the pay-failed popup.
        PayFailBack?.Invoke();
    }

    private void LoadingPageHide()
    {
        JinxCommonPopup.JuhuaHide();
    }

    private void LoadingPageShow()
    {
        JinxCommonPopup.JuhuaShow();
    }

    private void PaySuccess()
    {
        LoadingPageHide();
        FlurryStatisticsGame.BuyDiamondDailyInRebir_Click_Bth(_DailyRebirthDiamond.costType, 0, true);
        // Grants the item's Count of diamonds. The int.Parse below throws unless Count is an
        // integer string.
        HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(_DailyRebirthDiamond.Count), "VwDialogs4DailyDiamond", "DiamondDailyPaySuccess", true, true, true);
        FlurryStatisticsGame.Diamond_Get_Way_RMB(int.Parse(_DailyRebirthDiamond.Count), false);
        // Records the purchase day under BUY_DIAMONDDAILY_DAY_KEY and uses up one of the remaining
        // daily purchases.
        gmTime.SetLastDateTime(JinxUserInfoServiceImpl.BUY_DIAMONDDAILY_DAY_KEY, true);
        m_mgrUserInfo.SetCanGetDailyDiamondTimes(m_mgrUserInfo.GetCanGetDailyDiamondTimes() - 1);
        mAudioService.PlayYinXiao("SFX_F_GetChest", 1f);
        // The view is hidden before PaySuccessBack runs.
        HideView();
        PaySuccessBack?.Invoke();
    }
}
