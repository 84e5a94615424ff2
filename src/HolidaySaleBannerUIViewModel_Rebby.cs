/*
 * Equipment sale banner that, when shown, reveals a tip if the player already owns part h00_28,
 * part h00_40 or ZuoLuo item 325. Buying picks a purchase ID from the sale and discount end times,
 * tries point-currency payment and falls back to real-money payment through the second callback.
 * Success marks the sale bought, hides the view, swaps rewards the statistics check flags for
 * ShanZhiFenChen amounts, and shows them on the chest reward page.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class HolidaySaleBannerUIViewModel_Rebby : HolidaySaleBannerUIViewModel_Equipment
{
    public override void ShowSaleBanner(JinxMarketHolidaySaleData data, Action onShowSaleWindow, Action closeChestUICallBack, Action<bool> closeWindowCallBack)
    {
        base.ShowSaleBanner(data, onShowSaleWindow, closeChestUICallBack, closeWindowCallBack);
        // The checks stop at the first owned item: h00_28, then h00_40, then ZuoLuo 325.
        bool checkHasOwned = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_28").IsOwnForSort;
        if (!checkHasOwned)
        {
            checkHasOwned = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_40").IsOwnForSort;
        }
        if (!checkHasOwned)
        {
            checkHasOwned = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(325).IsOwnForSort;
        }
        mUIView.ShowBlackATips(checkHasOwned);
    }
    protected override void ClickBuyButton()
    {
        if (mSaleData == null) return;
        string saleType;
        DateTime tempEndTime;
        // When the sale has no end time, the full-price purchase ID is used directly.
        if (!mDataManager.TryGetHolidaySaleEndTime(mSaleData, out tempEndTime))
        {
            saleType = mSaleData.YuanJiaPurchaseID;		//直购腕叉

        }
        else
        {
            long nowTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            // A sale whose end time has passed cannot be bought, so the click does nothing.
            if (tempEndTime.Ticks <= nowTicks)
            {
                return;//检测时间
            }
            else
            {
                // Inside the sale window, the discount end decides the ID: with the sale ending
                // tomorrow and the discount ended yesterday, YuanJiaPurchaseID is charged; before
                // the discount ends, PurchaseID is charged.
                tempEndTime = mDataManager.GetHolidaySaleYouHuiEndTime(mSaleData);//优惠价格
                if (tempEndTime.Ticks <= nowTicks)
                {
                    saleType = mSaleData.YuanJiaPurchaseID;		//直购腕叉
                }
                else
                {
                    saleType = mSaleData.PurchaseID;		//圣诞元素  , 赠送元素
                }
            }
        }
        //点券购买
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleType, (dianQuanMsg) =>
        {
            // The point-currency callback must echo the same purchase ID; otherwise the mismatch
            // is reported and no reward is given.
            if (dianQuanMsg != saleType)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleType + "===" + dianQuanMsg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleType, "HolidaySaleBannerUIViewModel", "ClickBuyButton");
            buySuccessCallBack(false);
        }
            , (dianQuanMsg) =>
            {
                // The second callback switches to real-money payment for the same ID, validated by
                // SaleBuyCallBack.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleType,
                    SaleBuyCallBack,
                    null);
                FlurryStatisticsGame.PurchaseInfo(saleType, "HolidaySaleBannerUIViewModel", "ClickBuyButton");
            });

        void SaleBuyCallBack(string msg)
        {
            LocDBFeeCharging feeData = LocDBFeeChargingOpt.instance.getFee(saleType);
            // Real-money success requires a fee record for the ID whose goodsCode matches the
            // returned message.
            if (null == feeData || !feeData.goodsCode.Equals(msg))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleType + "===" + msg);
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidaySaleBannerUIViewModel", "ClickBuyButton");
            buySuccessCallBack(true);
        }

        void buySuccessCallBack(bool isRMB)
        {
            FlurryStatisticsGame.ZhiFuSuccess(isRMB, mSaleData.SaleID);
            // The sale is marked bought and the view hidden before the reward page opens.
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().SetHolidaySaleIsBuy(mSaleData, true);
            mUIView.DoHide();
            List<JinxReward> tempListArray = new List<JinxReward>();
            for (int i = 0; i < mSaleData.NormalReward.Count; i++)
            {
                // Flagged rewards aren't granted as themselves: h00_28 becomes 120 ShanZhiFenChen,
                // h00_40 becomes 600 and w325 becomes 6000; any other flagged reward is skipped by
                // the continue.
                if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(mSaleData.NormalReward[i]))
                {
                    if (mSaleData.NormalReward[i].rewardType == "h00_28")
                    {
                        tempListArray.Add(new JinxReward()
                        {
                            rewardType = "ShanZhiFenChen",
                            rewardCount = 120
                        });
                    }
                    else if(mSaleData.NormalReward[i].rewardType == "h00_40")
                    {
                        tempListArray.Add(new JinxReward()
                        {
                            rewardType = "ShanZhiFenChen",
                            rewardCount = 600
                        });
                    }else if(mSaleData.NormalReward[i].rewardType == "w325"){
                        tempListArray.Add(new JinxReward()
                        {
                            rewardType = "ShanZhiFenChen",
                            rewardCount = 6000
                        });
                    }
                    continue;
                }
                tempListArray.Add(mSaleData.NormalReward[i]);
            }
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(tempListArray, () =>
            {
                CloseChestUICallBack?.Invoke();
                // After the reward page closes, the chest callback runs; the window also closes
                // unless it was opened as an old sale.
                if (OpenType != HolidaySaleOpenType.OldSale)
                {
                    CloseWindow();
                }
            });
        }
    }
}
