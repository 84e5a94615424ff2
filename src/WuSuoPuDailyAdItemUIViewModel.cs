/*
 * Shows one daily ad sale item and keeps its ad button in step with the number of daily ads left.
 * SetData fills the view, refreshes the button at once, and starts a countdown to the next server
 * date that refreshes it again. A click opens ShowGuangGaoJuanWindows, which has two paths: one
 * runs the WatchAD coroutine and the other calls OnAdRewardSuccess(true) directly.
 * OnAdRewardSuccess records the purchase, shows the reward page, and on close refreshes the button
 * and calls BuySuceessCllback. mAdTimes is bound to the view in OnInite, so every count that
 * RefreshAdButton writes is displayed.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuDailyAdItemUIView))]
public class WuSuoPuDailyAdItemUIViewModel : WuSuoPuSaleItemUIViewModelBase<WuSuoPuCuXiaoDailyAdConfig, WuSuoPuDailyAdItemUIView>
{
    private AudioService mAudioService
    {
        get
        {
            // The service is looked up again on every access rather than cached.
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    [SerializeField]
    private DaoJishiToolNoLabel daoJiShiToolNoLabel;

    protected override void OnInite()
    {
        base.OnInite();
        // Binding here means each later assignment to mAdTimes.Value in RefreshAdButton reaches
        // mUIView.SetAdTimes.
        mAdTimes.AddEvent(mUIView.SetAdTimes);
    }

    public override void SetData(WuSuoPuCuXiaoDailyAdConfig data)
    {
        base.SetData(data);
        mUIView.SetLabHuoBiCount2(data.HuoBiCount2);
        RefreshAdButton(true);
        // The count is re-read when the server date rolls over, so the button can reappear without
        // reopening the page.
        daoJiShiToolNoLabel.StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), () =>
        {
            RefreshAdButton(true);
        });
    }

    /// <summary>
    /// Receives whether the sale page red point should show. It stays null until
    /// SetShuaXinCuXiaoYeQianHongDian is called, so the ?.Invoke calls do nothing before then.
    /// </summary>
    private Action<bool> mShuaXinCuXiaoYeQianHongDian;

    public void SetShuaXinCuXiaoYeQianHongDian(Action<bool> callBack)
    {
        mShuaXinCuXiaoYeQianHongDian = callBack;
    }

    private BindableProperty<int> mAdTimes = new BindableProperty<int>(true, 0);

    /// <summary>
    /// With justRefresh true and ads left, the button shows at once. With false, as after a watched
    /// ad, it stays hidden behind a five-second countdown first.
    /// </summary>
    private void RefreshAdButton(bool justRefresh)
    {
        // Once the battle has ended, the button and countdown are hidden and the red point is
        // cleared, without reading the ad count.
        if (dataManager.IsEndBattle())
        {
            mUIView.ShowAdBtn(false);
            mUIView.ShowGobjDaoJiShi(false);
            mShuaXinCuXiaoYeQianHongDian?.Invoke(false);
            return;
        }
        void OnFinishDaoJiShi()
        {
            mUIView.ShowAdBtn(true);
            mUIView.ShowGobjDaoJiShi(false);
        }

        int adTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailyAdShengYuTimes(true));
        // The red point needs both conditions. With 0 ads left it is false whatever
        // HaveSalePageRedPoint returns.
        mShuaXinCuXiaoYeQianHongDian?.Invoke(dataManager.HaveSalePageRedPoint() && adTimes > 0);
        mAdTimes.Value = adTimes;
        // Every branch below starts from this state, with the button hidden and the countdown
        // shown; OnFinishDaoJiShi reverses it.
        mUIView.ShowAdBtn(false);
        mUIView.ShowGobjDaoJiShi(true);
        if (adTimes > 0)
        {
            if (justRefresh)
            {            
                OnFinishDaoJiShi();
                return;
            }
            // The five seconds count from server time, not device time.
            DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            mUIView.SetDaoJiShi(now.AddSeconds(5), OnFinishDaoJiShi);
        }
        else
        {
            // No callback is passed here, so the button stays hidden until the date countdown
            // started in SetData calls RefreshAdButton.
            mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate());
        }
    }
    protected override void ClickBuyButton()
    {
        // The remaining count is checked again at click time, so a stale button cannot start an ad
        // once the count is 0.
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailyAdShengYuTimes(false)) > 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                StartCoroutine(WatchAD(() =>
                {
                    OnAdRewardSuccess(false);
                }));
            }, () => { OnAdRewardSuccess(true); }, null, false, null);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("YR_DUIHUAN_NEXTAY");
        }
    }

    private IEnumerator WatchAD(Action SuccessCallBack)
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        // Only a success callback is given; on failure nothing is recorded or refreshed.
        SDKADTotalManager.sharedInstance.ShowAd(SuccessCallBack, null, ADWeiZhi.HuoDongXiTongDaily, 0, OnStartPlayAd);
    }

    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "宾果小队活动每日广告奖励", ifAdCoin, false);
    }

    private void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }
    /// <summary>
    /// On the isUseJuan path OnStartPlayAd never runs, so step 0 is logged here instead.
    /// </summary>
    private void OnAdRewardSuccess(bool isUseJuan)
    {
        if (isUseJuan)
        {
            FlurryWatchAd(0, true);
        }
        FlurryWatchAd(1, isUseJuan);
        dataManager.AddGouMaiCiShu(mSaleData.SaleID, "WuSuoPuDailyAdItemUIViewModel", "ClickBuyButton", false);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("WuSuoPuDailyAdItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, () =>
        {
            // isUseJuan doubles as justRefresh. After a watched ad (false) the five-second
            // countdown runs; the other path re-enables the button at once.
            RefreshAdButton(isUseJuan);
            BuySuceessCllback();
        }, null, GetRewardWay.Normal);
    }
}
