/*
 * Runs a once-a-day sale item. It compares the day's purchase count with the config's daily limit
 * to enable or lock the buy button, and while the button is locked it shows a countdown to the
 * next server date that re-runs the check. A click first tries the YouDianDonxi purchase and, if
 * that fails, a YouDianDonXiRMB purchase; either verified success goes through DoBuyEvent, which
 * records the purchase and opens the reward page. Closing that page runs BuySuceessCllback, which
 * notifies the outside listener and refreshes the button again.
 */
using DG.Tweening;
using System;
using UnityEngine;

[RequireComponent(typeof(XunBaoDailySaleItemUIView))]
public class XunBaoDailySaleItemUIViewModel : XunBaoSaleItemUIViewModelBase<XunBaoCuXiaoDailySaleConfig, XunBaoDailySaleItemUIView>
{
    //新的轮回，刷新购买次数
    public override void SetData(XunBaoCuXiaoDailySaleConfig data)
    {
        // Base sets the data and the first currency label; this adds the second label and
        // re-evaluates the lock, so a new config updates the button state.
        base.SetData(data);
        mUIView.SetLabHuoBiCount2(data.HuoBiCount2);

        RefreshBuyBtn();
    }

    private void RefreshBuyBtn()
    {
        int buyTimes = FaLaoHuHang.JieFaLaoZheng(this.mSaleData.DailyBuyTimes);

        // Locks once the day's count reaches the limit, e.g. limit 1 and count 1. The countdown's
        // end callback is this same method, so at the next date it runs again and unlocks if the
        // count is then below the limit.
        if (FaLaoHuHang.JieFaLaoZheng(this.dataManager.GetDailySaleBuyTimes()) >= buyTimes)
        {
            mUIView.SetCanBuy(false);
            mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshBuyBtn);
        }
        else
        {
            mUIView.SetCanBuy(true);
        }
    }

    protected override void ClickBuyButton()
    {
        int buyTimes = FaLaoHuHang.JieFaLaoZheng(this.mSaleData.DailyBuyTimes);
        var currBuyTime = FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailySaleBuyTimes());

        // A click made after the limit is reached does nothing.
        if (currBuyTime < buyTimes)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
            {
                //购买成功
                if (msg != mSaleData.PurchaseID )
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                    return;
                }

                //数据埋点
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, this.GetType().Name, "ClickBuyButton");
                DoBuyEvent();
            }, (msg) =>
            {
                //购买失败，再请求一次人民币消费
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) =>
                {
                    //购买成功
                    LocDBFeeCharging config = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                    // The fallback success is accepted only when the reply equals the goodsCode
                    // configured for this PurchaseID. A missing config counts as a mismatch, and
                    // no reward is granted.
                    if (config == null || !config.goodsCode.Equals(_msg))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                        return;
                    }

                    //数据埋点
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");

                    DoBuyEvent();
                }, BuyFailCallBack);

                // Logged when the fallback request is sent, not when it completes.
                FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "WuSuoPuLimitSaleItemUIViewModel", "ClickBuyButton");
            });
        }
    }
    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();

        //刷新购买次数
        RefreshBuyBtn();
    }

    void DoBuyEvent()
    {
        //增加购买次数
        dataManager.AddGouMaiCiShu(mSaleData.SaleID, this.GetType().Name, "ClickBuyButton");

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(this.GetType().Name, "ClickBuyButton");

        // The success callback waits until the reward page finishes, so the button refresh happens
        // after the rewards are shown.
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, () =>
        {
            BuySuceessCllback();
        }, null, GetRewardWay.Normal);
    }
}
