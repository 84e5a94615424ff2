/*
 * Drives the daily-ad YR sale item. A bindable can-buy flag is mirrored into the view's buy and
 * got buttons, and it is seeded from the advertising service's remaining YuRenCoin count. A click
 * opens the coupon window, which either starts the timed ad coroutine or redeems a coupon. Both
 * routes end in WatchADSuccessYR, which shows the rewards, spends one daily use and sets the flag
 * to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JinxMarketYRDailyAdItemModel : JinxMarketYRSaleItemModelBase<JinxMarketYRDailyAdItem>
{
    BindableProperty<bool> mCanBuy = new BindableProperty<bool>(true);
    private Coroutine WatchAd;
    protected override void OnInite()
    {
        base.OnInite();
        // From here on, each change of mCanBuy is forwarded to the view's buttons.
        mCanBuy.AddEvent((bool canBuy) =>
        {
            mUIView.RefreshBuyButton(canBuy);
        });
    }

    public override void SetItemInfo(JinxYuRenSaleData _TempSaleData, System.Action getRewardCallBack, System.Action setBackBtnToCloseShop)
    {
        base.SetItemInfo(_TempSaleData, getRewardCallBack, setBackBtnToCloseShop);

        // The flag is true while the service still reports daily YuRenCoin ad uses left; a count
        // of zero or less shows the got button.
        mCanBuy.Value = JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService().GetCanGetYuRenCoinTimes > 0;
    }

    protected override void ClickButton()
    {
        FlurryStatisticsGame.WatchAD_GetYRGift(false, 0);
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(
            delegate
            {
                // The coroutine is started by its name as a string, so this text must match the
                // coroutine method below.
                StartCoroutine("WatchADGetYRCoin");
            },
            delegate
            {
                // Passing true marks the reward as paid with a coupon, so no ad is shown.
                WatchADSuccessYR(true);
            },
            delegate (string _s)
            {
                // On the third callback no reward is granted; only the back button is set to close
                // the shop.
                SetBackBtnToCloseShop?.Invoke();
            });
    }

    IEnumerator WatchADGetYRCoin()
    {
        // The button is frozen while the loading indicator waits for SDKADTotalManager.ADwaitTime,
        // and it is unfrozen before the ad is requested.
        MyButton.isFreeze = true;

        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

        MyButton.isFreeze = false;

        SDKADTotalManager.sharedInstance.ShowAd(
            delegate
            {
                WatchADSuccessYR(false);
            },
            null,
            ADWeiZhi.EasyRebirth,
            0,
            OnStartPlayAd);
    }
    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "愚人节商店每日广告奖励", ifAdCoin);
    }

    void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    private void WatchADSuccessYR(bool isUseJuan)
    {
        // In the ad path, step 0 is logged by OnStartPlayAd. The coupon path has no ad start, so
        // it logs step 0 here, and step 1 is logged for both paths.
        if (isUseJuan)
        {
            FlurryWatchAd(0, true);
        }
        FlurryWatchAd(1, isUseJuan);
        // Every reward is copied into a fresh list, and each yurenbi entry's count is logged on
        // its own.
        List<JinxReward> tempRewardlist = new List<JinxReward>();
        for (int i = 0; i < TempYuRenData.YuRenSaleRewardlist.Count; i++)
        {
            tempRewardlist.Add(TempYuRenData.YuRenSaleRewardlist[i]);
            if (TempYuRenData.YuRenSaleRewardlist[i].rewardType == "yurenbi")
            {
                FlurryStatisticsGame.WatchAD_GetYRGift(true, TempYuRenData.YuRenSaleRewardlist[i].rewardCount);
            }
        }

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(tempRewardlist);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(GetRewardCallBack);

        // Spends one daily YuRenCoin use and locks the button until SetItemInfo reads the count
        // again.
        JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService().ReduceWatchADGetItemTimesByDailyADType(DailyADType.YuRenCoin);
        mCanBuy.Value = false;
    }
}
