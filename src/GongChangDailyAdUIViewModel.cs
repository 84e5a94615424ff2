/*
 * Runs the daily ad reward. AutoRefreshData reads the remaining ad times and passes them to
 * RefreshAdButton, which updates the label and decides when the button reappears. ClickAdButton
 * either opens the ad-ticket window or shows a localized message when no times remain. Both the ad
 * path and the ticket path end in LookAdSuccess, which grants two fixed rewards through the
 * owner's mOnFaJiang callback. That callback receives a continuation which refreshes the button.
 * The owner supplies the reward, red-dot and popup callbacks through the three setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GongChangDailyAdUIView))]
public class GongChangDailyAdUIViewModel : ViewModeBase<GongChangDailyAdUIView>
{
    private BindableProperty<int> mAdTimes = new BindableProperty<int>(true, 0);

    private Action<List<JinxReward>, Action, string, string> mOnFaJiang;
    private Action<bool> mShuaXinCuXiaoYeQianHongDian;
    private GongChangHDDataService dataService => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
    private Action<string> ShowSimplePopupWindow;

    protected override void OnInite()
    {
        // Every change of mAdTimes is pushed to the view's times label.
        mAdTimes.AddEvent(mUIView.SetAdTimes, -1, true);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        var adTimes = dataService.GetJinRiShengYuAdTimes().JieFaLaoZheng();
        // justRefresh true makes the button reappear at once when times remain, with no 5-second
        // wait.
        RefreshAdButton(true, adTimes);

        // The sale-page red dot is requested on only while ad times remain and the service also
        // reports a sale-page red point.
        mShuaXinCuXiaoYeQianHongDian?.Invoke(adTimes > 0 && dataService.HaveSalePageRedPoint());
    }


    void ClickAdButton()
    {
        int adTimes = dataService.GetJinRiShengYuAdTimes().JieFaLaoZheng();
        if (adTimes > 0)
        {
            // LookAdAction is the watch-ad path. The second delegate is the ticket path, which
            // logs step 0 with the ticket flag and grants the reward without an ad.
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(
                LookAdAction,
                delegate
                {
                    FlurryWatchAd(0, true);
                    LookAdSuccess(true);
                });
        }
        else
        {
            ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("YR_DUIHUAN_NEXTAY"));
        }
    }

    void LookAdAction()
    {
        StartCoroutine(WatchAD(delegate
        {
            LookAdSuccess(false);
        }));
    }

    IEnumerator WatchAD(Action SuccessCallBack)
    {
        // Buttons stay frozen and the spinner stays shown for SDKADTotalManager.ADwaitTime seconds
        // before the ad is requested.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        // Only the success callback grants the reward; the last delegate only logs step 0 as a
        // non-ticket watch.
        SDKADTotalManager.sharedInstance.ShowAd(SuccessCallBack, null, ADWeiZhi.HuoDongXiTongDaily,0, delegate
        {
            FlurryWatchAd(0, false);
        });
    }

    void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "绿水活动商店每日广告奖励", ifAdCoin);
    }


    void LookAdSuccess(bool isUseJuan)
    {
        FlurryWatchAd(1, isUseJuan);
        dataService.AddJinRiShengYuAdTimes(false);
        // adTimes is the service's value after AddJinRiShengYuAdTimes, minus one. For example, a
        // value of 3 gives 2, and that number feeds the red dot and the button refresh.
        int adTimes = dataService.GetJinRiShengYuAdTimes().JieFaLaoZheng() - 1;
        List<JinxReward> rewards = new List<JinxReward>();
        rewards.Add(new JinxReward()
        {
            rewardType = dataService.GetHuoBiGoodListID(),
            rewardCount = 500
        });
        rewards.Add(new JinxReward()
        {
            rewardType = dataService.GetJiaSuGoodListID(),
            rewardCount = 760
        });

        mShuaXinCuXiaoYeQianHongDian?.Invoke(adTimes > 0 && dataService.HaveSalePageRedPoint());
        // The button refresh is deferred into the continuation passed to mOnFaJiang, so it runs
        // only when that callback invokes it. The last two arguments name this type and
        // ClickAdButton.
        mOnFaJiang?.Invoke(rewards,
            () =>
            {
                RefreshAdButton(isUseJuan, adTimes);
            }, GetType().Name, nameof(ClickAdButton));
    }

    void RefreshAdButton(bool justRefresh,int adTimes)
    {
        mAdTimes.Value = adTimes;
        // The button is hidden first and comes back only through OnFinishDaoJiShi.
        mUIView.SetCanGetAd(false);
        if (adTimes > 0)
        {
            if (justRefresh)
            {
                OnFinishDaoJiShi();
            }
            else
            {
                // Ad path: the button returns 5 seconds of server time from now. For example,
                // 12:00:00 gives 12:00:05.
                var time = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
                mUIView.SetAdDaoJiShi(time.AddSeconds(5), OnFinishDaoJiShi);
            }
            
            return;
        }
        else
        {
            // No times left: the countdown runs to the service's tomorrow end time, then reruns
            // AutoRefreshData to read the times again.
            mUIView.SetAdDaoJiShi(dataService.GetAdTomorrowEndTime(), AutoRefreshData);
        }
        void OnFinishDaoJiShi()
        {
            mUIView.SetCanGetAd(true);
        }
    }


    public void SetFaJiangCallBack(Action<List<JinxReward>, Action, string, string> callBack)
    {
        this.mOnFaJiang = callBack;
    }

    public void SetShuaXinCuXiaoYeQianHongDian(Action<bool> callBack)
    {
        mShuaXinCuXiaoYeQianHongDian = callBack;
    }


    public void SetShowSimplePopupWindow(Action<string> callBack)
    {
        this.ShowSimplePopupWindow = callBack;
    }
}
