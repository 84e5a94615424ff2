/*
 * Runs a repeatable sale item whose first purchases, up to the config's MaxSongTimes, pay out
 * doubled rewards. A bindable flag tracks whether the next purchase still earns the double bonus,
 * and it drives the view's double tag. A click runs the YouDianDonxi purchase with a
 * YouDianDonXiRMB fallback, with no purchase-limit check. A verified success goes through
 * DoBuyEvent, which decides the reward amounts, records the purchase and shows the reward page;
 * closing that page refreshes the flag.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(XunBaoSaleItemUIView))]
public class XunBaoSaleItemUIViewModel : XunBaoSaleItemUIViewModelBase<XunBaoCuXiaoConfig, XunBaoSaleItemUIView>
{
    /// <summary>
    /// Starts true, then is recomputed from the purchase count on every SetData and after every
    /// completed purchase.
    /// </summary>
    BindableProperty<bool> canBuyShuangBei = new BindableProperty<bool>(true);

    protected override void OnInite()
    {
        base.OnInite();

        // Registers the view's ShowGobjShuangBeiTag as the flag's change handler.
        canBuyShuangBei.AddEvent(new BindablePropertyValueChangeDelegate<bool>.CallBack(mUIView.ShowGobjShuangBeiTag));
    }

    public override void SetData(XunBaoCuXiaoConfig data)
    {
        base.SetData(data);
        RefreshShuangBeiTag();
    }

    private void RefreshShuangBeiTag()
    {
        //购买次数是否达到上限
        var currBuyTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetGouMaiCiShu(this.mSaleData.SaleID));
        //购买次数
        var maxBuyTimes = FaLaoHuHang.JieFaLaoZheng(this.mSaleData.MaxSongTimes);

        // For example, MaxSongTimes 3 with 2 purchases gives true, and with 3 purchases gives
        // false.
        canBuyShuangBei.Value = currBuyTimes < maxBuyTimes;
    }

    protected override void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
        {
            //购买成功
            if (msg != mSaleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                return;
            }

            //数据埋点
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "JXDGSaleItemViewModel", "ZhiFuChengGong");
            DoBuyEvent();
        }, (msg) =>
        {
            //购买失败，再请求一次人民币消费
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) =>
            {
                //购买成功
                LocDBFeeCharging config = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                // A missing fee config or a reply other than its goodsCode is rejected without a
                // reward.
                if (config == null || !config.goodsCode.Equals(_msg))
                {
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

    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();

        //刷新双倍数量
        RefreshShuangBeiTag();
    }

    void DoBuyEvent()
    {
        //判断是否是双倍的
        //购买次数是否达到上限
        var currBuyTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetGouMaiCiShu(this.mSaleData.SaleID));
        //购买次数
        var maxBuyTimes = FaLaoHuHang.JieFaLaoZheng(this.mSaleData.MaxSongTimes);
        // Read before AddGouMaiCiShu increments the count. With MaxSongTimes 1, the first purchase
        // (count 0) is doubled and later ones are not.
        bool shuang = currBuyTimes < maxBuyTimes;

        //增加购买次数
        dataManager.AddGouMaiCiShu(mSaleData.SaleID, "JXDGSaleItemViewModel", "ZhiFuChengGong");

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("XunBaoDailySaleItemUIViewModel", "ClickBuyButton");

        if (shuang)
        {
            // Builds new reward entries with doubled counts, e.g. 50 becomes 100, and leaves the
            // config's NormalReward list unchanged.
            List<JinxReward> rewardList = new List<JinxReward>();
            //显示双倍奖励界面
            for (int i = 0; i < mSaleData.NormalReward.Count; i++)
            {
                rewardList.Add(new JinxReward()
                {
                    rewardType = mSaleData.NormalReward[i].rewardType,
                    rewardCount = this.mSaleData.NormalReward[i].rewardCount * 2,
                });
            }

            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, () =>
            {
                BuySuceessCllback();
            }, null, GetRewardWay.Normal);
        }
        else
        {
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, () =>
            {
                BuySuceessCllback();
            }, null, GetRewardWay.Normal);
        }
    }
}
