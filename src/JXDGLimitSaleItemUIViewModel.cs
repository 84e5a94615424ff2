/*
 * View model for a limited sale item whose purchases are capped at MaxSongTimes. ClickBuyButton
 * checks the stored purchase count, then tries the YouDianDonxi payment, and that call's failure
 * callback falls through to YouDianDonXiRMB. Either success path checks the returned id, stores
 * the count plus one, logs statistics and hands NormalReward to mOnFaJiang with RefreshBuyButton
 * as the follow-up. RefreshBuyButton then pushes the new can-buy state through mCanBuy to the
 * view.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGLimitSaleItemUIView))]
public class JXDGLimitSaleItemUIViewModel : JXDGSaleUIViewModelBase<JXDGLimitSaleItemUIView>
{
    BindableProperty<bool> mCanBuy =new BindableProperty<bool>(true); 

    protected override void OnInite()
    {
        // Binds the view's SetCanBuy, so every assignment to mCanBuy.Value reaches the view;
        // RefreshBuyButton is the only writer.
        mCanBuy.AddEvent(mUIView.SetCanBuy);
    }

    public override void SetJXDGSaleData(JXDGSaleData data, Action setBackBtnToClosePage)
    {
        base.SetJXDGSaleData(data, setBackBtnToClosePage);
        // Index 1 requires NormalReward to hold at least two entries; a shorter list throws
        // ArgumentOutOfRangeException here.
        mUIView.SetLabCount2(data.NormalReward[1].rewardCount.ToStringEX());
    }
    
    protected override void ClickBuyButton()
    {
        // maiTimes is read once at click time and captured by both success callbacks, so the
        // stored count becomes this value plus one (a read of 2 stores 3), no matter when the
        // callback fires.
        int maiTimes = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGouMaiCiShu(saleData.SaleID));
        // At the cap nothing happens: no message is shown and no payment call is made.
        if (maiTimes < saleData.MaxSongTimes)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID,
                            (msg) =>
                            {
                                if (msg != saleData.PurchaseID) //兑换成功回调，防止多笔并发时，误将其他商品视为自己的
                                {
                                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
                                    return;
                                }
                                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, "JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong");

                                curJXDGDataLoginManager.SetGouMaiCiShu(saleData.SaleID, FaLaoHuHang.JiaFaLao(maiTimes+1));
                                FlurryStatisticsGame.GongChang_BuySale("JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong", saleData.SaleID,
                                    saleData.PurchaseID);
                                mOnFaJiang?.Invoke(saleData.NormalReward, RefreshBuyButton, "JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong");

                            },
                            (msg) =>
                            {
                                // Runs only when the first payment route reports failure; the
                                // second route is then tried with the same PurchaseID.
                                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID,
                                (_msg) =>
                                {
                                    LocDBFeeCharging tempFee = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);
                                    // Unlike the first route, this route checks the returned id
                                    // against the goodsCode configured in LocDBFeeChargingOpt, not
                                    // against PurchaseID itself. A missing fee entry is treated
                                    // the same as a mismatch.
                                    if (tempFee == null || !tempFee.goodsCode.Equals(_msg)) //兑换成功回调，防止多笔并发时，误将其他商品视为自己的
                                    {
                                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                                        return;
                                    }

                                    FlurryStatisticsGame.GaoChengGGetReward(_msg, "JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong");
                                    
                                    curJXDGDataLoginManager.SetGouMaiCiShu(saleData.SaleID, FaLaoHuHang.JiaFaLao(maiTimes + 1));
                                    FlurryStatisticsGame.GongChang_BuySale("JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong", saleData.SaleID,
                                        saleData.PurchaseID);
                                    mOnFaJiang?.Invoke(saleData.NormalReward, RefreshBuyButton, "JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong");
                                },
                                (_msg) =>
                                {
                                    // Only a failure of this second route reaches BuyFailCallBack;
                                    // a failure of the first route just leads here.
                                    BuyFailCallBack(_msg);
                                });

                                // Logged right after the second route is requested, before its
                                // outcome is known.
                                FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, "JXDGLimitSaleItemUIViewModel", "ZhiFuChengGong");
                            });
    }
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // saleData stays null until SetJXDGSaleData runs, and RefreshBuyButton dereferences it.
        if (saleData == null) return;
        RefreshBuyButton();
    }

    void RefreshBuyButton()
    {
        // The item is buyable while the unwrapped count is below MaxSongTimes; with a cap of 3, a
        // count of 3 gives false.
        mCanBuy.Value= FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGouMaiCiShu(saleData.SaleID)) < saleData.MaxSongTimes;
    }
}
