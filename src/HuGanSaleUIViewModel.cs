/*
 * Runs the HuGan gift sale item: it loads the sale record and its banner item, shows the sale or
 * the normal prices depending on whether the sale countdown is running, and buys the gift. The buy
 * button's enabled state comes from a bindable pair holding the count from QiaoYeBiManager and the
 * current price. That count handler is registered in OnInite and removed in OnDestroy. BuyItem
 * chooses the money type, runs the payment callbacks and, on success, marks the sale owned, shows
 * the rewards and reports statistics. RefreshBuyBtn, OnCloseChestUi and FailCallBack are the hooks
 * a subclass can change.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(HuGanSaleUIView))]
public class HuGanSaleUIViewModel : SaleItemUIViewModelBase<HuGanSaleUIView>
{
    /// <summary>
    /// Protected, so the Home subclass and its static popup loader use the same record.
    /// </summary>
    protected const string saleId = "HuGanGift";

    protected JinxMarketLiBaoData saleData;
    /// <summary>
    /// Value1 holds the count from OnChangeDianQuanCount and Value2 the price set in RefreshBuyBtn.
    /// The event passes both values to OnChangeDianQuanPrice.
    /// </summary>
    private BindablePropertyTwoValue<int, decimal> dianQuanPrice = new BindablePropertyTwoValue<int, decimal>(true, 0, 0);
    protected ZuoLuoData dep;

    protected override void OnInite()
    {
        base.OnInite();
        dianQuanPrice.AddEvent(OnChangeDianQuanPrice);
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount);
        saleData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(saleId);

        // BannerWeaponInfo is parsed from its second character on, so a value such as X15 gives
        // index 15. int.Parse throws if the remainder is not a whole number.
        var depIndex = int.Parse(saleData.BannerWeaponInfo.Substring(1));
        dep = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(depIndex);
        mUIView.SetLabAtk(dep.UIChuShiMeiLi, dep.UITopMeiLi);
    }

    private void OnDestroy()
    {
        // Removes the handler added in OnInite, so the manager stops calling into a destroyed
        // view.
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    private void OnChangeDianQuanPrice(int own, decimal price)
    {
        // The int count is compared with the decimal price. For example, a count of 50 against a
        // price of 60 disables the button, while 60 against 60 enables it.
        mUIView.SetBuyBtnState(own >= price, JinxBillingService.IsPayForDouZuan);
    }

    private void OnChangeDianQuanCount(int count)
    {
        dianQuanPrice.Value1 = count;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        if (saleData == null)
        {
            return;
        }

        // Buying is allowed until the role service records this sale as owned.
        mUIView.SetCanBuyState(!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(saleId));
        mUIView.ShowDaoJiShi(true);
        RefreshBuyBtn(true);
        // When the HuGan countdown ends, the countdown is hidden and the prices switch to the
        // normal money type.
        mUIView.SetDaojishiLabel(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHuGanSaleEndTime(), () =>
        {
            mUIView.ShowDaoJiShi(false);
            RefreshBuyBtn(false);
        });
    }

    /// <summary>
    /// With onCuXiao true, it shows the SaleMoneytype prices and fills and shows the YuanJia
    /// labels. With false, it shows the NormalMoneyType prices and hides those labels. Both
    /// branches update Value2, so the buy button follows the price actually shown.
    /// </summary>
    protected virtual void RefreshBuyBtn(bool onCuXiao)
    {
        if (onCuXiao)
        {
            dianQuanPrice.Value2 = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(saleData.SaleMoneytype);
            mUIView.SetDianQuanPrice(dianQuanPrice.Value2.ToStringEX());
            mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleData.SaleMoneytype));
            mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(saleData.SaleMoneytype));
            mUIView.SetDianQuanYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(saleData.NormalMoneyType));
            mUIView.SetZhiGouYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleData.NormalMoneyType));
            mUIView.SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(saleData.NormalMoneyType));

            mUIView.ShowGobjZhiGouYuanJia(true);
            mUIView.ShowGobjZhiGouYuanJia(true);
            mUIView.ShowGobjDouZuanYuanJia(true);
        }
        else
        {
            dianQuanPrice.Value2 = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(saleData.NormalMoneyType);
            mUIView.SetDianQuanPrice(dianQuanPrice.Value2.ToStringEX());
            mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleData.NormalMoneyType));
            mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(saleData.NormalMoneyType));
            mUIView.ShowGobjZhiGouYuanJia(false);

            mUIView.ShowGobjZhiGouYuanJia(false);
            mUIView.ShowGobjDouZuanYuanJia(false);
        }
    }

    private void ClickVoButton()
    {
        // Nothing plays when the audio name is empty or "0". Otherwise, weapon audio is stopped
        // first and the clip is played with the name of the current BGM.
        if (!string.IsNullOrEmpty(dep.UIAudio) && dep.UIAudio != "0")
        {
            mAudioService.StopAllWeaponAudio();
            mAudioService.PlayAudioDelayResuceBGM(dep.UIAudio, 1f, mAudioService.GetCurPlayingBgmName());
        }
    }
    protected void BuyItem()
    {
        if (saleData == null)
        {
            Debug.Log("促销不存在了");
            return;
        }

        DateTime dateTime = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHuGanSaleEndTime();
        DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // The sale type applies only while the end time is strictly later than the server time. At
        // equal tick counts, the normal type is used.
        var ItemPurchaseID = dateTime.Ticks > nowTime.Ticks ? saleData.SaleMoneytype : saleData.NormalMoneyType;

        string moneyType;
        // When the ChunJie sale covers this sale, its holiday ID overrides either choice.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() && 
            SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(saleData.SaleID, out moneyType))
        {
            ItemPurchaseID = moneyType;
        }
        
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID, 
            msg =>
            {
                // A message that differs from the chosen ID is shown and passed to FailCallBack,
                // and the sale is not granted.
                if (msg == ItemPurchaseID)
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID, "JinxMarketSaleItem", "BuyItem");
                    buyFinish();
                }
                else
                {
                    GameGate.sharedInstance.ShowYouCHEATme(
                        $"DianQuanChengGongHuiDiao==={ItemPurchaseID}==={msg}");
                    FailCallBack(msg);
                }
            },
            dianQuanMsg =>
            {
                // The RMB result is checked against the fee record's goodsCode. FailCallBack is
                // also passed in as the RMB failure callback.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ItemPurchaseID, msg =>
                {
                    LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(ItemPurchaseID);
                    if (fee != null && fee.goodsCode.Equals(msg))
                    {
                        FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxMarketSaleItem", "BuyItem");
                        buyFinish();
                    }
                    else
                    {
                        GameGate.sharedInstance.ShowYouCHEATme(
                            $"ChengGongHuiDiao==={ItemPurchaseID}==={msg}");
                        FailCallBack(msg);
                    }
                }, FailCallBack);
                FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, "JinxMarketSaleItem", "BuyItem");
            });


        void buyFinish()
        {
            var marketSaleInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
            marketSaleInfo.SetMarketSaleisOwn(saleData.SaleID, true);
            // The reward list and the close callback are set before ShowRewardPage, so
            // OnCloseChestUi, or a subclass override of it, runs when the page closes.
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(saleData.SaleRewardlist);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(OnCloseChestUi);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
            
            // Each reward is reported through UpdataSaleGethuobiFlurry; any reward type it does
            // not match is not reported.
            for (int i = 0; i < saleData.SaleRewardlist.Count; i++)
            {
                var rewardItem = saleData.SaleRewardlist[i];
                UpdataSaleGethuobiFlurry(rewardItem.rewardType, rewardItem.rewardCount);
            }
            FlurryStatisticsGame.RMBBuySalePlaceDetail(ItemPurchaseID, 0, 0, 0, 1);
            FlurryStatisticsGame.ShopClickItmeBuyInfo(ItemPurchaseID, 0, true);
        }
    }

    /// <summary>
    /// By default this only disables buying. The Home subclass also runs pay-success and closes the
    /// window.
    /// </summary>
    protected virtual void OnCloseChestUi()
    {
        mUIView.SetCanBuyState(false);
    }
}
