/*
 * Shows one time-limited sale at a time, with a countdown that closes the window when it ends.
 * RefreshSaleData picks the first limited-sale config still under its purchase limit and fills the
 * view with it. A click pauses the countdown through OnStartBuy, then runs the YouDianDonxi
 * purchase with a YouDianDonXiRMB fallback. Every outcome branch ends in OnFinishBuy, which adds
 * the time spent buying to both the stored end time and the countdown before resuming it. A
 * verified purchase then records the buy and shows the rewards, and once the reward page closes
 * the next sale is loaded.
 */
using DG.Tweening;
using System;
using UnityEngine;

[RequireComponent(typeof(XunBaoLimitSaleItemUIView))]
public class XunBaoLimitSaleItemUIViewModel : XunBaoSaleItemUIViewModelBase<XunBaoCuXiaoLimitSaleConfig, XunBaoLimitSaleItemUIView>
{
    /// <summary>
    /// Set through SetBuyCallback; the finish callback receives the milliseconds that OnFinishBuy
    /// added to the end time.
    /// </summary>
    private Action mOnStartBuy;
    private Action<long> mOnFinishBuy;
    private Action mOnCloseSaleWindow;
    /// <summary>
    /// Server time when buying started; OnFinishBuy subtracts it from the server time at the end.
    /// </summary>
    private DateTime startBuyTime;

    [SerializeField]
    private DaoJishiTool DaoJiShi;

    public void ShowLimitSale(long endTime, Action onCloseSaleWindow)
    {
        this.mOnCloseSaleWindow = onCloseSaleWindow;
        if (DaoJiShi != null)
        {
            this.DaoJiShi.enabled = true;
            // endTime is read as DateTime ticks. When the countdown reaches it, CloseWindow hides
            // this object and calls the close callback.
            this.DaoJiShi.StartRefreshDaoJiShi(new DateTime(endTime), new Action(this.CloseWindow));
            this.DaoJiShi.gameObject.SetActive(true);
        }
        SetBackBtnCloseWindow();
        ShowView(true);
    }

    private void SetBackBtnCloseWindow()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void RefreshSaleData()
    {
        var saleList = this.dataManager.GetLimitSaleConfigs();

        //判断购买次数
        for (int i = 0; i < saleList.Count; i++)
        {
            // Walks the configs in list order and keeps the first one whose recorded purchase
            // count is below its BuyTimes. For example, with limits 1 and 2 and counts 1 and 0,
            // the second config is chosen.
            int buyTimes = FaLaoHuHang.JieFaLaoZheng(saleList[i].BuyTimes);
            //购买次数达到上限了，就不买了，继续往下
            if (FaLaoHuHang.JieFaLaoZheng(this.dataManager.GetGouMaiCiShu(saleList[i].SaleID)) < buyTimes)
            {
                mSaleData = saleList[i];
                break;
            }
        }

        // A chosen config refills the view and re-enables buying; with mSaleData null the whole
        // view is hidden.
        if (mSaleData != null)
        {
            //刷新界面
            SetData(mSaleData);
            this.mUIView.SetLabHuoBiCount2(mSaleData.HuoBiCount2);
            this.mUIView.SetCanBuy(true);
        }
        else
        {
            //限时购买页面全部购买了
            HideView();
        }
    }

    public void SetBuyCallback(Action onStartBuy, Action<long> onFinishBuy)
    {
        this.mOnStartBuy = onStartBuy;
        this.mOnFinishBuy = onFinishBuy;
    }

    protected override void ClickBuyButton()
    {
        if (mSaleData == null)
        {
            return;
        }

        //判断购买次数
        int buyTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.BuyTimes);
        //购买次数达到上限了，就不买了，继续往下
        if (FaLaoHuHang.JieFaLaoZheng(this.dataManager.GetGouMaiCiShu(mSaleData.SaleID)) < buyTimes)
        {
            // Must run before the request so that startBuyTime is set for the OnFinishBuy that
            // ends each branch.
            this.OnStartBuy();
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
            {
                //购买成功
                if (msg != mSaleData.PurchaseID)
                {
                    // A mismatched reply still ends the buying period and resumes the countdown,
                    // but grants nothing.
                    this.OnFinishBuy();
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                    return;
                }

                //数据埋点
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");

                DoBuyEvent();
            }, (msg) =>
            {
                //购买失败，再请求一次人民币消费
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) =>
                {
                    //购买成功
                    LocDBFeeCharging config = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                    // Without a matching goodsCode for this PurchaseID, the fallback success is
                    // treated as a mismatch.
                    if (config == null || !config.goodsCode.Equals(_msg))
                    {
                        this.OnFinishBuy();
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                        return;
                    }

                    //数据埋点
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");

                    DoBuyEvent();
                }, BuyFailCallBack);

                // Logged when the fallback request is sent.
                FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");
            });
        }
    }

    protected override void BuySuceessCllback()
    {
        // Notifies the outside listener, then loads the next sale that still has purchases left.
        base.BuySuceessCllback();

        //加载新的数据
        this.RefreshSaleData();
    }

    protected override void BuyFailCallBack(string msg)
    {
        base.BuyFailCallBack(msg);
        // A failed fallback purchase also ends the buying period, so the countdown resumes.
        OnFinishBuy();
    }

    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
        this.mOnCloseSaleWindow?.Invoke();
    }

    void OnStartBuy()
    {
        // The value returned by JieFaLaoChang is used as ticks for the DateTime.
        this.startBuyTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
        this.DaoJiShi.Pause(true);
        this.mOnStartBuy?.Invoke();
    }

    void OnFinishBuy()
    {
        var now = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
        var span = now.Subtract(this.startBuyTime);
        // Elapsed buying time, rounded to whole milliseconds: 12.3456 s gives 12346. That amount
        // extends both the saved end time and the countdown, so time spent in the payment flow is
        // not taken from the sale.
        var miao = Convert.ToInt64(span.TotalMilliseconds);
        this.dataManager.AddTimeLimitSaleEndTime(miao);
        this.DaoJiShi.AddEndTime(miao);
        this.DaoJiShi.Pause(false);
        this.mOnFinishBuy?.Invoke(miao);
    }

    void DoBuyEvent()
    {
        //调用购买成功的回调
        OnFinishBuy();

        //增加购买次数
        this.dataManager.AddGouMaiCiShu(mSaleData.SaleID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");

        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, () =>
        {
            BuySuceessCllback();
        }, null, GetRewardWay.Normal);
    }
}
