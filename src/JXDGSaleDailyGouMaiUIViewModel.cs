/*
 * View model for a sale that can be bought once per day. RefreshGouMaiAnNiu reads a per-sale flag
 * through FaLaoHuHang and shows the buy button only when the flag equals 8888; otherwise it shows
 * a countdown to the next allowed date, which calls RefreshGouMaiAnNiu again when it expires.
 * ClickBuyButton repeats the same check and then runs the two-route payment. Both success paths go
 * to DoBuySuccess, which increments the purchase count, marks today's purchase, logs it, and
 * grants NormalReward with a refresh afterward.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGSaleDailyGouMaiUIView))]
public class JXDGSaleDailyGouMaiUIViewModel : JXDGSaleUIViewModelBase<JXDGSaleDailyGouMaiUIView>
{
    public override void SetJXDGSaleData(JXDGSaleData data, Action setBackBtnToClosePage)
    {
        base.SetJXDGSaleData(data, setBackBtnToClosePage);

        // NormalReward needs at least two entries; the count of the second entry is shown as plain
        // ToString text.
        string DuanHuanBiText = data.NormalReward[1].rewardCount.ToString();
        mUIView.SetJXDGDuiHuanBiShuLiang(DuanHuanBiText);

        // Runs right after the label is set, so the button or countdown matches the stored state
        // as soon as data arrives.
        RefreshGouMaiAnNiu();
    }

    public void RefreshGouMaiAnNiu()
    {
        // Any value other than 8888 hides the button and starts the countdown.
        bool canBuy = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetJinRiCanGouMai(saleData.SaleID)) == 8888;
        mUIView.SetBtnShow(canBuy);
        if (!canBuy)
        {
            DateTime nextDate = curJXDGDataLoginManager.GetCanBuySaleNextDate(saleData.SaleID);
            Debug.Log("endTime===" + nextDate.ToString());
            // Passing itself as the expiry callback re-checks the flag when the countdown ends,
            // which either shows the button or starts a new countdown.
            mUIView.SetDaoJiShi(nextDate, RefreshGouMaiAnNiu);
        }
    }

    protected override void ClickBuyButton()
    {
        // Checked again at click time, so a click after the state has changed does nothing.
        if (FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetJinRiCanGouMai(saleData.SaleID)) == 8888)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID,
                    (msg) =>
                    {
                        if (msg != saleData.PurchaseID) //兑换成功回调，防止多笔并发时，误将其他商品视为自己的
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
                            return;
                        }
                        FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, "JXDGSaleDailyGouMaiUIViewModel", "ZhiFuChengGong");

                        DoBuySuccess();
                    },
                    (msg) =>
                    {
                        // The second route runs only after the first route reports failure.
                        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID,
                        (_msg) =>
                        {
                            LocDBFeeCharging tempFee = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);
                            if (tempFee == null || !tempFee.goodsCode.Equals(_msg)) //兑换成功回调，防止多笔并发时，误将其他商品视为自己的
                            {
                                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                                return;
                            }

                            FlurryStatisticsGame.GaoChengGGetReward(_msg, "JXDGSaleDailyGouMaiUIViewModel", "ZhiFuChengGong");
                            DoBuySuccess();

                        },
                        (_msg) =>
                        {
                            // Only a failure of this second route reaches BuyFailCallBack.
                            BuyFailCallBack(_msg);
                        });
                        // Logged as soon as the second route is requested, before its result
                        // arrives.
                        FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, "JXDGSaleDailyGouMaiUIViewModel", "ZhiFuChengGong");
                    });
        }
    }

    void DoBuySuccess()
    {
        // The count is read when the purchase succeeds, not captured at click time as in the
        // limited-sale model.
        int maiTimes = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGouMaiCiShu(saleData.SaleID));
        curJXDGDataLoginManager.SetGouMaiCiShu(saleData.SaleID, FaLaoHuHang.JiaFaLao(maiTimes + 1));
        // Updates the per-day state that both RefreshGouMaiAnNiu and ClickBuyButton read.
        curJXDGDataLoginManager.SetJinRiCanGouMai(saleData.SaleID);
        FlurryStatisticsGame.GongChang_BuySale("JXDGSaleDailyGouMaiUIViewModel", "ZhiFuChengGong", saleData.SaleID, saleData.PurchaseID);
        // If mOnFaJiang is unset, no reward is granted and the button is not refreshed.
        mOnFaJiang?.Invoke(saleData.NormalReward,()=> RefreshGouMaiAnNiu() , "JXDGSaleDailyGouMaiUIViewModel", "ZhiFuChengGong");
    }
}
