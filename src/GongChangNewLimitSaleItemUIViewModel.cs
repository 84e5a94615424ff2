/*
 * Runs the time-limited sale window. ShowLimitSale stores the owner's callbacks, starts a
 * countdown to endTime that closes the window, and routes the back button to CloseWindow.
 * RefreshSaleData picks the first limited sale still under its purchase limit and fills the
 * labels. A buy goes through YouDianDonxi, or through the paid YouDianDonXiRMB path, which pauses
 * the countdown from OnStartBuy to OnFinishBuy. The paused time is then added to both the stored
 * end time and the countdown. A granted sale raises the stored purchase count and shows the
 * rewards. BuySuceessCllback then selects the next sale.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GCLimitSaleUIView))]
public class GongChangNewLimitSaleItemUIViewModel : GCSaleUIViewModel<GCLimitSaleUIView, GongChangNewLimitSaleItemUIViewModel>
{
    [SerializeField] DaoJishiTool DaoJiShi;

    Action OnCloseSaleWindow;
    Action mOnBuySuccess;
    DateTime startBuyTime;
    Action mOnStartBuy;
    Action<long> mOnFinishBuy;

    GongChangHDDataService dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();

    public void ShowLimitSale(long endTime, Action onCloseSaleWindow, Action onBuySuccess, Action onStartBuy, Action<long> onFinishBuy)
    {
        this.OnCloseSaleWindow = onCloseSaleWindow;
        this.mOnBuySuccess = onBuySuccess;
        mOnStartBuy = onStartBuy;
        mOnFinishBuy = onFinishBuy;

        if (DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            // endTime is read as DateTime ticks, and CloseWindow is passed as the countdown's
            // timeout callback.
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

    public void RefreshSaleData()
    {
        List<GongChangSaleData> saleDatas = dataManager.GetXianShiSaleDatas();
        // Takes the first sale in list order that is below its MaxSongTimes. For example, with
        // limits 1 and 1 and counts 1 and 0, the second sale is chosen.
        for (int i = 0; i < saleDatas.Count; i++)
        {
            int maxBuyTimes = saleDatas[i].MaxSongTimes;
            if (dataManager.GetGouMaiCiShu(saleDatas[i].SaleID).JieFaLaoZheng() < maxBuyTimes)
            {
                mSaleData = saleDatas[i];
                break;
            }
        }

        // When no entry qualifies and no sale was set before, the view is hidden.
        if (mSaleData != null)
        {
            SetData(mSaleData);

            // Each label is filled only if its reward exists, so sales with one to three rewards
            // are handled.
            if (mSaleData.NormalReward.Count > 0)
            {
                mUIView.SetLabCount(mSaleData.NormalReward[0].rewardCount.ToStringEX());
            }
             
            if (mSaleData.NormalReward.Count > 1)
            {
                mUIView.SetLabCount2(mSaleData.NormalReward[1].rewardCount.ToStringEX());
            }

            if (mSaleData.NormalReward.Count > 2)
            {
                mUIView.SetLabCount3(mSaleData.NormalReward[2].rewardCount.ToStringEX());
            }

            mUIView.SetCanBuy(true);
        }
        else
        {
            HideView();
        }
    }

    protected override void ClickBuyButton()
    {
        // maiTimes is captured here and incremented by the local BuySale, so the stored count
        // becomes this value plus one.
        var maiTimes = dataService.GetGouMaiCiShu(mSaleData.SaleID).JieFaLaoZheng();

        if (maiTimes < mSaleData.MaxSongTimes)
        {
            // YouDianDonxi gets two delegates. The first receives a message that must equal
            // PurchaseID before the sale is granted; otherwise ShowYouCHEATme is called with both
            // values. The second starts the paid purchase path.
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, delegate (string msg)
            {
                if (msg != mSaleData.PurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                }
                else
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "GongChangSalePageUIViewModel", "OnClickXianShiSaleItem");
                    BuySale();
                }
            }, delegate (string msg)
            {
                // The countdown is paused before the paid purchase, so the time spent in it can be
                // given back in OnFinishBuy.
                OnStartBuy();
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, delegate (string _msg)
                {
                    var jinxGoodsItem = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                    // The sale is granted only when a fee entry exists for PurchaseID and its
                    // goodsCode equals the returned message. In both branches OnFinishBuy runs
                    // first to end the pause.
                    if (jinxGoodsItem == null || !jinxGoodsItem.goodsCode.Equals(_msg))
                    {
                        OnFinishBuy();
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                    }
                    else
                    {
                        FlurryStatisticsGame.GaoChengGGetReward(_msg, "GongChangSalePageUIViewModel", "OnClickXianShiSaleItem");
                        OnFinishBuy();
                        BuySale();
                    }
                }, BuyFailCallBack);
                FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "GongChangSalePageUIViewModel", "OnClickXianShiSaleItem");
            });
        }
        void BuySale()
        {
            maiTimes++;
            dataService.SetGouMaiCiShu(mSaleData.SaleID, maiTimes.JiaFaLao());
            FlurryStatisticsGame.GongChang_BuySale("GongChangSalePageUIViewModel", "OnClickXianShiSaleItem", mSaleData.SaleID, mSaleData.PurchaseID);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("GongChangSalePageUIViewModel", "OnClickXianShiSaleItem");
            // The reward page is given BuySuceessCllback, which reselects a sale before notifying
            // the owner.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback, null, GetRewardWay.Normal);
        }
    }

    void BuySuceessCllback()
    {
        RefreshSaleData();
        mOnBuySuccess?.Invoke();
    }


    void BuyFailCallBack(string msg)
    {
        // A failed purchase also ends the pause, so the time spent is still added back.
        OnFinishBuy();
    }




    public void CloseWindow()
    {
        mUIView.DoHide();
        OnCloseSaleWindow?.Invoke();
    }

    void OnStartBuy()
    {
        // startBuyTime is server time built from ticks, and OnFinishBuy measures the pause against
        // it.
        startBuyTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
        DaoJiShi.Pause(true);

        mOnStartBuy?.Invoke();
    }

    void OnFinishBuy()
    {
        DateTime endTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
        // Example: a purchase started at 12:00:00.000 and finished at 12:00:07.250 gives 7250 ms.
        // That amount is added to the stored end time and to the countdown, and also passed to
        // mOnFinishBuy.
        TimeSpan pauseTimeSpan = endTime.Subtract(startBuyTime);
        long pauseTimeMill = Convert.ToInt64(pauseTimeSpan.TotalMilliseconds);
        dataManager.AddTimeLimitSaleEndTime(pauseTimeMill, true);
        DaoJiShi.AddEndTime(pauseTimeMill);
        DaoJiShi.Pause(true);

        mOnFinishBuy?.Invoke(pauseTimeMill);
    }
}
