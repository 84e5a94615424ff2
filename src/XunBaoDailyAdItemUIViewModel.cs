/*
 * Drives one daily ad-reward offer on the sale page. SetData shows the offer's currency count and
 * ad state, and starts a countdown to the next server day that refreshes the state again. Clicking
 * buy while ad plays remain opens a window that either plays an ad through a coroutine or spends
 * an ad coupon. Both paths end in OnAdRewardSuccess, which logs the result, counts the purchase
 * and shows the reward page. Closing that page calls RefreshAdButton, which sets the remaining
 * count, the red dot and whether the button or a countdown shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 每日广告奖励(挨尼点开局惊喜)
/// </summary>
[RequireComponent(typeof(XunBaoDailyAdItemUIView))]
public class XunBaoDailyAdItemUIViewModel : XunBaoSaleItemUIViewModelBase<XunBaoCuXiaoDailyAdConfig, XunBaoDailyAdItemUIView>
{
	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    /// <summary>
    /// Remaining ad plays. OnInite binds this to the view's SetAdTimes, so each assignment in
    /// RefreshAdButton also updates the label.
    /// </summary>
    private BindableProperty<int> mAdTimes = new BindableProperty<int>();
    [SerializeField]
    private DaoJishiToolNoLabel daoJiShiToolNoLabel;

    private Action<bool> mShuaXinCuXiaoYeQianHongDian;
    
    protected override void OnInite()
    {
        base.OnInite();
        mAdTimes.AddEvent(mUIView.SetAdTimes, -1);
    }

    public override void SetData(XunBaoCuXiaoDailyAdConfig data)
    {
        base.SetData(data);
        mUIView.SetLabHuoBiCount2(data.HuoBiCount2);
        RefreshAdButton(true);
        // When the server day rolls over, the count is read again and the button shows at once if
        // plays remain.
        daoJiShiToolNoLabel.StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), () =>
        {
            RefreshAdButton(true);
        });
    }

    /// <summary>
    /// 设置刷新活动促销页面红点的回调函数, 因为看完广告才会更新这个页面的红点状态, 那看了广告后要刷新页面红点状态必须要知道这个回调函数
    /// </summary>
    public void SetShuaXinCuXiaoYeQianHongDian(Action<bool> callBack)
    {
        mShuaXinCuXiaoYeQianHongDian = callBack;
    }
    
    /// <summary>
    /// justRefresh chooses between showing the button at once and a five-second countdown first.
    /// For example, with two plays left after a watched ad it gets false, so the button returns
    /// five seconds after the current server time. With zero left, the countdown runs to the next
    /// server day with no finish action, so the button stays hidden until SetData's own countdown
    /// refreshes it.
    /// </summary>
    private void RefreshAdButton(bool justRefresh)
    {
        void OnFinishDaoJiShi()
        {
            mUIView.ShowAdBtn(true);
            mUIView.ShowGobjDaoJiShi(false);
        }
        // Once the battle has ended the offer is closed: the button and countdown are hidden and
        // the red dot is cleared.
        if (dataManager.IsEndBattle())
        {
            mUIView.ShowAdBtn(false);
            mUIView.ShowGobjDaoJiShi(false);
            mShuaXinCuXiaoYeQianHongDian?.Invoke(false);
            return;
        }

        var remainTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailyAdShengYuTimes());
        mShuaXinCuXiaoYeQianHongDian?.Invoke(dataManager.HaveSalePageRedPoint() && remainTimes > 0); // 光看次数没看完时显示红点, 在仓库那几个页面不看次数是不影响红点状态的
        mAdTimes.Value = remainTimes;
        mUIView.ShowAdBtn(false);
        mUIView.ShowGobjDaoJiShi(true);
        
        if (remainTimes > 0)
        {
            if (justRefresh)// 如果是购买完成刷新一下, 就直接显示广告按钮
            {
                OnFinishDaoJiShi();
            }
            else
            {
                var time = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
                mUIView.SetDaoJiShi(time.AddSeconds(5),OnFinishDaoJiShi);
            }
        }
        else
        {
            var endTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate();
            mUIView.SetDaoJiShi(endTime,null);
        }
        
    }

    protected override void ClickBuyButton()
    {
        // This is the same remaining-count check as RefreshAdButton, so a click after the last
        // play shows a message instead of the ad window.
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetDailyAdShengYuTimes()) > 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(
                () =>
                {
                    StartCoroutine(WatchAD(() =>
                    {
                        OnAdRewardSuccess(false);
                    }));
                },
                //使用补偿光告卷成功
                () =>
                {
                    OnAdRewardSuccess(true);
                    
                });
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("YR_DUIHUAN_NEXTAY");
        }
    }

    private IEnumerator WatchAD(Action SuccessCallBack)
    {
        // Buttons stay frozen and a loading indicator shows for the SDK's configured wait before
        // the ad is requested.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
		// SuccessCallBack runs on completion, and OnStartPlayAd logs step 0 when playback starts.
		SDKADTotalManager.sharedInstance.ShowAd(SuccessCallBack, null, ADWeiZhi.HuoDongXiTongDaily, 0,OnStartPlayAd);
    }
    
    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "摸鱼猫活动每日广告奖励", ifAdCoin, false);
    }

    
    /// <summary>
    /// 广告播放开始的Flurry
    /// </summary>
    private void OnStartPlayAd()
    {
        FlurryWatchAd(0,false);
    }

    private void OnAdRewardSuccess(bool isUseJuan)
    {
        // The coupon path never plays an ad, so step 0 is logged here instead of by OnStartPlayAd.
        if (isUseJuan)
        {
            FlurryWatchAd(0, true);
        }
        FlurryWatchAd(1, isUseJuan);
        dataManager.AddGouMaiCiShu(mSaleData.SaleID, "XunBaoDailyAdItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance
            .SetLaiYuan("XunBaoDailySaleItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, () =>
        {
            // Passing isUseJuan means a coupon use shows the button again at once, while a watched
            // ad gets the five-second countdown.
            RefreshAdButton(isUseJuan);
            BuySuceessCllback();
        }, null, GetRewardWay.Normal);
    }


    
}
