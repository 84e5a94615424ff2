/*
 * Runs a limited-time sale item. It picks the first limited-sale config still under its purchase
 * limit, shows it with a countdown, and sends a purchase through the billing service.
 * ShowLimitSale starts the countdown and binds the back button to CloseWindow. RefreshSaleData
 * picks the offer to show. While a real-money purchase runs, the countdown is paused. When the
 * purchase finishes, the server time it took is added to the stored end time and to the countdown.
 * A completed purchase adds to the purchase count, shows the rewards, and then picks the offer
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuLimitSaleItemUIView))]
public class WuSuoPuLimitSaleItemUIViewModel : WuSuoPuSaleItemUIViewModelBase<WuSuoPuCuXiaoLimitSaleConfig, WuSuoPuLimitSaleItemUIView>
{
    /// <summary>
    /// Countdown for the sale. OnStartBuy pauses it, and OnFinishBuy moves its end later by the
    /// time the purchase took.
    /// </summary>
    [SerializeField]
    DaoJishiTool DaoJiShi;

    Action mOnStartBuy;
    Action<long> mOnFinishBuy;
    Action mOnCloseSaleWindow;

    /// <summary>
    /// endTime is read as DateTime ticks. When the countdown ends it calls CloseWindow.
    /// </summary>
    public void ShowLimitSale(long endTime, System.Action onCloseSaleWindow)
    {
        mOnCloseSaleWindow = onCloseSaleWindow;

        if (DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            DaoJiShi.StartRefreshDaoJiShi(new DateTime(endTime), CloseWindow);
            DaoJiShi.gameObject.SetActive(true);
        }

        SetBackBtnCloseWindow();
        ShowView(true);
    }

    void SetBackBtnCloseWindow()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    /// Keeps the first config whose purchase count is below its BuyTimes. For example, with counts
    /// 1 and 0 against limits 1 and 3, the first fails because 1 &lt; 1 is false, and the second is
    /// chosen.
    /// </summary>
    public void RefreshSaleData()
    {
        List<WuSuoPuCuXiaoLimitSaleConfig> datas = dataManager.GetLimitSaleConfigs();
        for (int i = 0; i < datas.Count; i++)
        {
            int buyTime = FaLaoHuHang.JieFaLaoZheng(datas[i].BuyTimes);
            if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetGouMaiCiShu(datas[i].SaleID)) < buyTime)
            {
                mSaleData = datas[i];
                break;
            }
        }


        if (mSaleData!=null)
        {
            SetData(mSaleData);
            mUIView.SetLabHuoBiCount2(mSaleData.HuoBiCount2);
            mUIView.SetCanBuy(true);
        }
        else
        {
            HideView();
        }
    }

    /// <summary>
    /// Outside listeners passed here are told when a real-money purchase starts and finishes; the
    /// finish listener also gets the elapsed milliseconds.
    /// </summary>
    public void SetBuyCallback(Action onStartBuy, Action<long> onFinishBuy)
    {
        mOnStartBuy = onStartBuy;
        mOnFinishBuy = onFinishBuy;
    }

    /// <summary>
    /// Set by OnStartBuy and read by OnFinishBuy to measure how long a purchase took.
    /// </summary>
    DateTime startBuyTime;
    protected override void ClickBuyButton()
    {
        if (this.mSaleData == null)
        {
            return;
        }

        int buyTime = FaLaoHuHang.JieFaLaoZheng(this.mSaleData.BuyTimes);
        // Checks the count again before charging, so a sale already at its limit does nothing.
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetGouMaiCiShu(mSaleData.SaleID,false)) < buyTime)
        {
            JinxBillingService.SharedJinxBillingService.
                YouDianDonxi(mSaleData.PurchaseID, msg =>
                {
                    // A returned ID that does not match the item shows a message and grants no
                    // reward.
                    if (msg != mSaleData.PurchaseID)
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="
                            + mSaleData.PurchaseID + "==="
                            + msg);
                        return;
                    }

                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");
                    DoBuyEvent();
                }
                , msg =>
                {
                    // Pauses the countdown and stamps the start time before the real-money
                    // request.
                    OnStartBuy();

                    JinxBillingService.SharedJinxBillingService.
                        YouDianDonXiRMB(mSaleData.PurchaseID,
                    _msg =>
                    {
                        LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                        // The fee record's goodsCode must equal the returned code. On a mismatch
                        // the timing is still closed through OnFinishBuy, but no reward is given.
                        if (fee == null || !fee.goodsCode.Equals(_msg))
                        {
                            OnFinishBuy();
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao==="
                                + mSaleData.PurchaseID + "==="
                                + _msg);
                            return;
                        }

                        FlurryStatisticsGame.GaoChengGGetReward(_msg, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");
                        DoBuyEvent();
                    }
                    , failMsg =>
                    {
                        BuyFailCallBack(failMsg);
                    });
                    // Logged as soon as the request is started, not when it completes.
                    FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");
                });
        }
    }

    void DoBuyEvent()
    {
        // Closes purchase timing before the reward flow starts.
        OnFinishBuy();

        {
            // The count goes up before the reward page opens. Its callback then runs
            // RefreshSaleData, which can move to the next config or hide the view.
            dataManager.AddGouMaiCiShu(mSaleData.SaleID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton", false);
            chestPlayingUIManager.chestPlayingUIManagerInstance.
                SetLaiYuan("WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");
            chestPlayingUIManager.chestPlayingUIManagerInstance.
                      GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback);
        }
    }

    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        RefreshSaleData();
    }

    protected override void BuyFailCallBack(string msg)
    {
        base.BuyFailCallBack(msg);
        // A failed purchase still closes the timing, so the paused time is added back.
        OnFinishBuy();
    }

    public void CloseWindow()
    {
        // Hides the item first, then tells the owner the sale window closed.
        gameObject.SetActive(false);
        mOnCloseSaleWindow?.Invoke();
    }

    void OnStartBuy()
    {
        startBuyTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.
                GetCurSvDateTime()));
        DaoJiShi.Pause(true);
        mOnStartBuy?.Invoke();
    }

    void OnFinishBuy()
    {
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.
                GetCurSvDateTime()));
        // If a purchase starts at 10:00:00.000 and ends at 10:00:05.250, then 5250 ms is added to
        // the stored end time and to the countdown.
        TimeSpan ts = now.Subtract(startBuyTime);
        long buyTime = Convert.ToInt64(ts.TotalMilliseconds);
        dataManager.AddTimeLimitSaleEndTime(buyTime);
        DaoJiShi.AddEndTime(buyTime);

        DaoJiShi.Pause(true);
        mOnFinishBuy?.Invoke(buyTime);
    }
}
