/*
 * Shows the once-per-day diamond offer in a shop row based on JinxMarketItemBar and runs its
 * purchase. SetDiamondDailyItem must be called first: it stores the data, fills prices, original
 * prices, count and descriptions, binds the click handlers and sets the button state. A click runs
 * the same two-stage billing as the gem sale, but only while the user info service reports
 * remaining daily buys. A successful purchase stamps the buy day, lowers that count and shows the
 * reward. With no buys left, the row shows a countdown to the start of the next server day. Update
 * redraws it every half second until the end callback passed to UpdateTimeString runs and the
 * button is re-evaluated.
 */
using System;


using UnityEngine;

public class JinxMarketDailyDiamondItemBar : JinxMarketItemBar
{
    /// <summary>
    /// Set by SetDiamondDailyItem. GetDailyRewardAction and SetDiamondDailyButton read it, so they
    /// need that call first.
    /// </summary>
    private jinxmarketDaimondDaily coinData;

    /// <summary>
    /// Optional action run once when the reward window closes, then cleared.
    /// </summary>
    private System.Action mBuySuccessCallBack;

    /// <summary>
    /// True while the stored count of remaining daily diamond buys is above zero. For example, 1
    /// allows a buy, while 0 shows the got state with a countdown.
    /// </summary>
    private bool
        isCanBuyDiamondDailyToday
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory()
                       .GetJinxUserInfoService()
                       .GetCanGetDailyDiamondTimes() > 0;
        }
    }

    /// <summary>
    /// Every price string comes from JinxBillingService using costType and price; the
    /// original-price variants also take ZheKou. Count goes through int.Parse, so a non-numeric
    /// Count throws here.
    /// </summary>
    public void SetDiamondDailyItem(jinxmarketDaimondDaily _coinData, System.Action buySuccessCallBack = null)
    {
        coinData = _coinData;
        mBuySuccessCallBack = buySuccessCallBack;
        SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(_coinData.costType,
            _coinData.price));
        SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_coinData.costType,
            _coinData.price));
        SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_coinData.costType,
            _coinData.price));
        SetDianQuanYuanjia(
            JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(_coinData.costType,
                _coinData.price, _coinData.ZheKou), false);
        SetZhiGouYuanjia(
            JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaRMBPriceString(_coinData.costType,
                _coinData.price, _coinData.ZheKou),
            false);
        SetLabYuanJiaDouZuanPrice(
            JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanYuanJiaPriceString(_coinData.costType,
                _coinData.price, _coinData.ZheKou),
            false);
        SetIcon1rewardCount(int.Parse(_coinData.Count));
        SetDescribe1(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(_coinData.Describe1));
        SetDescribe2(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(_coinData.Describe2));
        // Both handlers are bound with costType; the buy handler also receives Count as a string.
        SetOnclick(_coinData.Count, _coinData.costType, DiamondDailyOnclick);
        SetGotButtonOnclick(_coinData.costType, DiamondDailyOnGotButtonclick);
        SetRecommendShow(false);
        SetDiamondDailyButton();
    }

    /// <summary>
    /// Clicks made while no daily buys remain are ignored without any popup.
    /// </summary>
    private void DiamondDailyOnclick(string _rewardcount, string realmoneytype)
    {
        if (this.isCanBuyDiamondDailyToday)
        {
            FlurryStatisticsGame.ShopClickItmeBuyInfo(realmoneytype, 1);

            JinxBillingService.SharedJinxBillingService.YouDianDonxi(realmoneytype,
                msg =>
                {
                    // The callback string must equal realmoneytype. Otherwise, both values go to
                    // ShowYouCHEATme and the method returns without granting.
                    if (msg != realmoneytype)
                    {
                        GameGate.sharedInstance.ShowYouCHEATme($"DianQuanChengGongHuiDiao==={realmoneytype}==={msg}");
                        return;
                    }
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(realmoneytype, "JinxMarketDailyDiamondItemBar",
                        "DiamondDailyOnclick");
                    GetDailyRewardAction();
                },
                (string dianQuanMsg = "") =>
                {
                    JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(realmoneytype,
                        msg =>
                        {
                            // Success on this path is accepted only when a fee record exists for
                            // realmoneytype and its goodsCode equals the returned string.
                            // Otherwise it calls ShowYouCHEATme and shows the pay-failed popup.
                            LocDBFeeCharging locDBFeeCharging = LocDBFeeChargingOpt.instance.getFee(realmoneytype);
                            if (locDBFeeCharging == null || locDBFeeCharging.goodsCode.Equals(msg) == false)
                            {
                                GameGate.sharedInstance.ShowYouCHEATme($"ChengGongHuiDiao==={realmoneytype}==={msg}");
                                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
                                return;
                            }

                            FlurryStatisticsGame.GaoChengGGetReward(msg,"JinxMarketDailyDiamondItemBar", "DiamondDailyOnclick");
                            GetDailyRewardAction();
                        },
                        _ => { JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed(); });

                    // Called unconditionally after YouDianDonXiRMB, so it is recorded on every
                    // attempt on this path, independent of the result.
                    FlurryStatisticsGame.PurchaseInfo(realmoneytype, "JinxMarketDailyDiamondItemBar",
                        "DiamondDailyOnclick");
                });
        }
    }

    /// <summary>
    /// Grants Count as reward type "q001"; for example, "300" gives 300. The day stamp and
    /// decrement happen before SetDiamondDailyButton, so the button already reflects the new count.
    /// Going from 1 to 0 switches the row to the got state and starts the countdown before the
    /// reward window opens.
    /// </summary>
    private void GetDailyRewardAction()
    {
        JinxReward rewardItem = new JinxReward();
        rewardItem.rewardType = "q001";
        rewardItem.rewardCount = int.Parse(coinData.Count);

        
        // Stamps the purchase under BUY_DIAMONDDAILY_DAY_KEY in the time service.
        JinxServiceFactory.SharedJinxServiceFactory().GetTimeService()
            .SetLastDateTime(JinxUserInfoServiceImpl.BUY_DIAMONDDAILY_DAY_KEY, true);
        // Reads the remaining count and writes it back one lower, so 1 becomes 0.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
            .SetCanGetDailyDiamondTimes(
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCanGetDailyDiamondTimes() -
                1);
        SetDiamondDailyButton();
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rewardItem, GetRewardSuccessCallBack,
            GetRewardWay.Normal);

        FlurryStatisticsGame.ShopClickItmeBuyInfo(coinData.costType, 0, true);
        FlurryStatisticsGame.Diamond_Get_Way_RMB(rewardItem.rewardCount, true);
    }

    private void GetRewardSuccessCallBack()
    {
        if (mBuySuccessCallBack != null)
        {
            mBuySuccessCallBack();
            mBuySuccessCallBack = null;
        }
    }

    /// <summary>
    /// With buys left, it shows the buy state, passing the billing service's CanUseDianQuanGouMai
    /// result for costType and IsPayForDouZuan on to SetBuyzhuangtai. Otherwise, it computes
    /// TomorrowTime and draws the countdown once before switching to the got state.
    /// </summary>
    public void SetDiamondDailyButton()
    {
        if (isCanBuyDiamondDailyToday)
        {
            SetBuyzhuangtai(true, JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(coinData.costType),
                JinxBillingService.IsPayForDouZuan);
            SetGotzhuangtai(false);
        }
        else
        {
            SetTomorrowTime();
            UpdateDiamondDailyimeStr();
            SetBuyzhuangtai(false, false, false);
            SetGotzhuangtai(true);
        }
    }

    private void DiamondDailyOnGotButtonclick(string _moneytype)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupTodayFinish();
    }

    private void SetTomorrowTime()
    {
        // Server time passes through FaLaoHuHang.JieFaLaoChang, and the result is used as DateTime
        // ticks.
        DateTime curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService
            .GetCurSvDateTime()));
        DateTime tomorrowtime = curTime.AddDays(1);
        // Builds a "month/day/year 0:00:00 AM" string for the next day and parses it with the
        // service's cultureInfo, which drops the time of day. AddDays runs first, so the last day
        // of a month rolls over to the 1st of the next month. The month/day/year order must match
        // cultureInfo for the intended day to come back.
        TomorrowTime = Convert.ToDateTime(
            tomorrowtime.Month.ToString() + "/" + tomorrowtime.Day.ToString() + "/" + tomorrowtime.Year.ToString() +
            " 0:00:00 AM", JinxServerTimeServiceImpl.cultureInfo);
    }

    private bool isNextDiamondDaily = false;

    private DateTime TomorrowTime;

    /// <summary>
    /// TomorrowTime is the target. SetDiamondDailyTimeStrInTime receives the countdown text, and
    /// SetDiamondDailyTimeStrEndTime is passed as the end callback.
    /// </summary>
    private void UpdateDiamondDailyimeStr()
    {
        //显示时间方法统一调
        JinxServiceFactory.SharedJinxServiceFactory().GetTimeService().UpdateTimeString(TomorrowTime,
            SetDiamondDailyTimeStrEndTime, SetDiamondDailyTimeStrInTime);
    }

    private bool isDiamondDailyrunning = false;

    /// <summary>
    /// End callback: stops the Update redraws and re-checks the button, which returns to the buy
    /// state if the remaining count is above zero again.
    /// </summary>
    private void SetDiamondDailyTimeStrEndTime()
    {
        isDiamondDailyrunning = false;
        SetDiamondDailyButton();
    }

    /// <summary>
    /// Marks the countdown as running so Update keeps redrawing it, and shows the text on the got
    /// label.
    /// </summary>
    private void SetDiamondDailyTimeStrInTime(string _time)
    {
        isDiamondDailyrunning = true;
        SetGotLab(_time);
    }

    /// <summary>
    /// Accumulates frame time for the half-second countdown redraw.
    /// </summary>
    private float DiamondDailnext_time;
    private float DiamondDailGetNext_time;

    /// <summary>
    /// Each time the accumulated frame time reaches 0.5 seconds, it subtracts 0.5 while keeping the
    /// remainder (0.52 leaves 0.02) and redraws the countdown.
    /// </summary>
    private void Update()
    {
        if (!isDiamondDailyrunning && !isNextDiamondDaily)
        {
            return;
        }

        if (isDiamondDailyrunning)
        {
            DiamondDailnext_time = DiamondDailnext_time + Time.deltaTime;

            if (DiamondDailnext_time >= 0.5f)
            {
                DiamondDailnext_time = DiamondDailnext_time - 0.5f;
                UpdateDiamondDailyimeStr();
            }
        }
    }
}
