/*
 * View model for a repeatable sale whose first MaxSongTimes purchases give double rewards. The
 * canBuyShuangBei property drives the double marker from the stored purchase count. ClickBuyButton
 * runs the two-route payment without any cap check. Each verified success reaches DoBuyEvent,
 * which decides on doubling from the count before incrementing it, grants rewards through
 * mOnFaJiang and refreshes the marker.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGSaleItemView))]
public class JXDGSaleItemViewModel : JXDGSaleUIViewModelBase<JXDGSaleItemView>
{
    BindableProperty<bool> canBuyShuangBei = new BindableProperty<bool>(true);

    protected override void OnInite()
    {
        // Runs the base class's initialization before binding the marker.
        base.OnInite();
        canBuyShuangBei.AddEvent(mUIView.ShowZhangChangBiShuangBei);
    }

    public override void SetJXDGSaleData(JXDGSaleData data, Action setBackBtnToClosePage)
    {
        base.SetJXDGSaleData(data, setBackBtnToClosePage);
        // Marker state is computed as soon as data is assigned.
        RefreshShuangBeiTag();
    }

    void RefreshShuangBeiTag()
    {
        int maiTimes = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGouMaiCiShu(saleData.SaleID));
        // With MaxSongTimes 2, counts 0 and 1 show the marker and a count of 2 hides it.
        canBuyShuangBei.Value = maiTimes < saleData.MaxSongTimes;
    }

    protected override void ClickBuyButton()
    {
        // There is no purchase cap here, so a click always starts a payment.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID,
            (msg) =>
            {
                if (msg != saleData.PurchaseID) //兑换成功回调，防止多笔并发时，误将其他商品视为自己的
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, "JXDGSaleItemViewModel", "ZhiFuChengGong");

                DoBuyEvent();
            },
            (msg) =>
            {
                // Second route, tried only after the first reports failure.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID,
                (_msg) =>
                {
                    LocDBFeeCharging tempFee = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);
                    if (tempFee == null || !tempFee.goodsCode.Equals(_msg)) //兑换成功回调，防止多笔并发时，误将其他商品视为自己的
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                        return;
                    }
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, "JXDGSaleItemViewModel", "ZhiFuChengGong");
                    DoBuyEvent();
                },
                (_msg) =>
                {
                    // Only a failure of this route reaches BuyFailCallBack.
                    BuyFailCallBack(_msg);
                });
                FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, "JXDGSaleItemViewModel", "ZhiFuChengGong");
            });
    }

    void DoBuyEvent()
    {
        int maiTimes = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGouMaiCiShu(saleData.SaleID));
        // Decided before the increment, so the purchase that brings the count up to MaxSongTimes
        // is still doubled: with a cap of 2, purchases 1 and 2 are doubled and purchase 3 is not.
        bool DoubleReward = (maiTimes) < saleData.MaxSongTimes;

        curJXDGDataLoginManager.SetGouMaiCiShu(saleData.SaleID, FaLaoHuHang.JiaFaLao(maiTimes + 1));

        FlurryStatisticsGame.GongChang_BuySale("JXDGSaleItemViewModel", "ZhiFuChengGong", saleData.SaleID, saleData.PurchaseID);
        if (DoubleReward)
        {
            List<JinxReward> moreData = new List<JinxReward>();
            // Builds a new list instead of changing NormalReward, so the configured amounts stay
            // the same for later purchases; a rewardCount of 50 is granted as 100.
            for (int i = 0; i < saleData.NormalReward.Count; i++)
            {
                moreData.Add(new JinxReward()
                {
                    rewardType = saleData.NormalReward[i].rewardType,
                    rewardCount = saleData.NormalReward[i].rewardCount * 2
                });
            }
            mOnFaJiang?.Invoke(moreData, RefreshShuangBeiTag, "JXDGSaleItemViewModel", "ZhiFuChengGong");
        }
        else
        {
            // RefreshShuangBeiTag is passed as the follow-up in both branches, so the marker can
            // update after the last doubled purchase.
            mOnFaJiang?.Invoke(saleData.NormalReward, RefreshShuangBeiTag, "JXDGSaleItemViewModel", "ZhiFuChengGong");
        }
    }
}
