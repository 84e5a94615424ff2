/*
 * Runs the daily diamond-box sale. Each buy spends diamonds and one unit of a daily allowance from
 * the advertising service, then adds a purchase to a three-step progress bar. RefreshBuyButton and
 * the countdown restart each other at every midnight. A purchase raises the blind-box service's
 * counter, redraws the bar, and hands off to the box-list page callback, which then refreshes the
 * button. ClickGetCoin turns completed bars into game coins at 20 per bar, the same rate the view
 * displays.
 */
using BrireRel;
using System;
using UnityEngine;

public class JinxBlindBoxShopDailySaleItemUIViewModel : JinxBlindBoxShopNewSaleItemUIViewModel<JinxBlindBoxShopDailySaleItemUIView, BlindBoxDailySaleData>
{
    //service
    HuoBiDataService huoBiService => JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
    AdvertisingCollectionServiceImpl advertisingCollectionService => JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();

    public override void SetSaleData(BlindBoxDailySaleData saleData, Action callBack, Action backBtnCallBack)
    {
        base.SetSaleData(saleData, callBack, backBtnCallBack);
        RefreshBuyButton();
        RefreshCoinJinDuTiao();
    }

    void RefreshBuyButton()
    {
        // An allowance of zero or less marks the item as already got.
        mUIView.SetBuyButtonStatus(advertisingCollectionService.GetWatchADGetBlindBoxCount <= 0);
        // The current server time goes through FaLaoHuHang.JieFaLaoChang and the result is used as
        // DateTime ticks.
        DateTime cur = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // The countdown ends at the next midnight, so a time of 15:30 counts down to 00:00 the
        // next day. The callback is this same method, so each expiry re-reads the allowance and
        // starts a new countdown.
        mUIView.SetDaoJiShi(cur.AddDays(1).Date, RefreshBuyButton);
    }

    /// <summary>
    /// Set by the shop manager. It receives the reward type, the reward count, false, and a
    /// completion callback.
    /// </summary>
    private Action<string, string, bool, Action> mShowBoxListPageFunc;
    public void SetShowBoxListPageFunc(Action<string, string, bool, Action> callBack)
    {
        mShowBoxListPageFunc = callBack;
    }

    protected override void BuySale()
    {
        // With no allowance left, tapping the item does nothing.
        if (advertisingCollectionService.GetWatchADGetBlindBoxCount <= 0)
        {
            return;
        }

        // The diamond price comes from RealMoneyID passed through FaLaoHuHang.JieFaLaoZheng. It is
        // then compared with the diamond balance.
        int option = FaLaoHuHang.JieFaLaoZheng(mSaleData.RealMoneyID);
        int diamondCount = huoBiService.GetDiamondCount();
        if (option <= diamondCount)
        {
            // The price is negated before FaLaoHuHang.JiaFaLao and JiaZuanB1Zheng. The class and
            // method names are passed along as the source of the change.
            huoBiService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-option), nameof(JinxBlindBoxShopDailySaleItemUIViewModel), nameof(BuySale), false, false, true);
            // This uses one unit of the daily allowance. The buy button itself is only refreshed
            // later, through BuyZuanShiBoxSuccess.
            advertisingCollectionService.SetWatchADGetBlindBoxCount(advertisingCollectionService.GetWatchADGetBlindBoxCount - 1);

            m_BlindBoxService.AddCurBuyZuanShiBoxTimes();
            RefreshCoinJinDuTiao();

            mShowBoxListPageFunc?.Invoke(mSaleData.NormalReward, mSaleData.NormalRewardCount, false, BuyZuanShiBoxSuccess);
        }
        else
        {
            // When diamonds are short, the diamond sale window opens. Its confirm callback closes
            // the currency window and calls BuySale again, so the balance is rechecked after
            // topping up.
            JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                BuySale();
            }, SetBackBtnToClosePage);
        }
    }

    void BuyZuanShiBoxSuccess()
    {
        RefreshBuyButton();
    }

    //刷进度条
    void RefreshCoinJinDuTiao()
    {
        var curTimes = m_BlindBoxService.GetCurBuyZuanShiBoxTimesUi();
        // Three purchases fill one bar. This matches the 3 used in ClickGetCoin's tip.
        int maxTime = 3;
        mUIView.SetJinDuTiao(curTimes, maxTime);
    }

    //领取金币
    private void ClickGetCoin()
    {
        string jinxUserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // The ID is removed from the claim string further down, so an empty or "-1" ID stops the
        // claim.
        if (string.IsNullOrEmpty(jinxUserID) || "-1".Equals(jinxUserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // The claim count is read from the service result after QiaoGeNiuBi.LianHuaQingWenstr,
        // with every occurrence of the user ID removed from the text.
        int getTimes = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(m_BlindBoxService.LingQuZuanShiBoxJinDuCoin()).Replace(jinxUserID, ""));

        if (getTimes > 0)
        {
            // Each claimed bar gives 20 game coins, so getTimes=2 gives 40.
            JinxReward jinxReward = new JinxReward { rewardType = "GameCoin", rewardCount = 20 * getTimes };
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jinxReward, GetRewardSuccess, GetRewardWay.SuperBox);

            FlurryStatisticsGame.SuperCoin_GetWay_SuperBox(jinxReward.rewardCount, $"ZuanShiBox_{getTimes}");
        }
        else
        {
            // The tip shows how many purchases remain before the next bar. With 1 bought, it shows
            // 2.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("MangHe_ZuanShiBoxGetCoinTips", 3 - m_BlindBoxService.GetCurBuyZuanShiBoxTimesUi());
        }
    }

    protected override void GetRewardSuccess()
    {
        base.GetRewardSuccess();
        // The base callback runs first, then the bar is redrawn to reflect the claim.
        RefreshCoinJinDuTiao();
    }
}
