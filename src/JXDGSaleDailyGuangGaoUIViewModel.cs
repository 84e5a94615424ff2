/*
 * View model for a daily ad reward. AutoRefreshData reads the remaining ad count and sets the
 * button state. ClickAdButton opens a popup whose two options are watching an ad or the isUseJuan
 * path; either way GetGuangGaoBack records the use, builds a fixed two-currency reward and passes
 * it to mOnFaJiang. Afterward RefreshAdButton shows a 5-second countdown, or, with no uses left, a
 * countdown to tomorrow's end time that triggers a full refresh. The owner must supply the reward
 * and red-dot callbacks through the two setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGSaleDailyGuangGaoUIView))]
public class JXDGSaleDailyGuangGaoUIViewModel : ViewModeBase<JXDGSaleDailyGuangGaoUIView>
{
    /// <summary>
    /// Resolved through the factory on every access rather than cached.
    /// </summary>
    JXDGDataLoginManager dataService => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();

    BindableProperty<int> mAdTimes = new BindableProperty<int>(true);

    /// <summary>
    /// Null until SetFaJiangCallBack is called; while null, rewards are silently skipped.
    /// </summary>
    Action<List<JinxReward>, Action, string, string> mOnFaJiang;
    Action<bool> mShuaXinCuXiaoYeQianHongDian;


    protected override void OnInite()
    {
        mAdTimes.AddEvent(mUIView.SetAdTimes);
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        // Passes justRefresh as true, so an available ad shows its button at once without the
        // 5-second wait.
        int adTimes = FaLaoHuHang.JieFaLaoZheng(dataService.GetJinRiShengYuAdTimes());
        RefreshAdButton(true, adTimes);
        // The red dot is on only when ads remain and the data service also reports a sale page red
        // point.
        mShuaXinCuXiaoYeQianHongDian?.Invoke(adTimes > 0 && dataService.HaveSalePageRedPoint());
    }

    void ClickAdButton()
    {
        // Read again at click time; the value is captured for the popup callbacks.
        int adTimes = FaLaoHuHang.JieFaLaoZheng(dataService.GetJinRiShengYuAdTimes());
        if (adTimes > 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() => StartCoroutine(WatchAD(() =>
            {
                GetGuangGaoBack(false, adTimes);
            })), () =>
            {
                GetGuangGaoBack(true, adTimes);
            }, null);
            return;
        }
        // With no uses left, a localized message is shown instead.
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("YR_DUIHUAN_NEXTAY");
    }

    IEnumerator WatchAD(Action SuccessCallBack)
    {
        // Freezes buttons and shows a loading indicator for ADwaitTime seconds before requesting
        // the ad, so no other click lands during the wait.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        // Only the success callback grants the reward; the failure callback is null.
        SDKADTotalManager.sharedInstance.ShowAd(SuccessCallBack, null, ADWeiZhi.HuoDongXiTongDaily, 0, OnStartPlayAd);
    }

    void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "机械帝国活动每日广告奖励", ifAdCoin);
    }

    void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    void GetGuangGaoBack(bool isUseJuan, int adTimes)
    {
        if (isUseJuan)
        {
            // On the isUseJuan path WatchAD never runs, so step 0 is logged here instead of by
            // OnStartPlayAd.
            FlurryWatchAd(0, true);
        }

        FlurryWatchAd(1, isUseJuan);

        // Records the use before the reward is granted. The local copy is decremented instead of
        // being read again, so 3 becomes 2.
        dataService.AddJinRiShengYuAdTimes();
        adTimes--;

        List<JinxReward> tempReward = new List<JinxReward>();
        // Fixed amounts per ad: 1000 of the HuoBi goods and 300 of the DuiHuanBi goods.
        tempReward.Add(new JinxReward()
        {
            rewardType = dataService.GetHuoBiGoodsInfo().goodListID,
            rewardCount = 1000
        });

        tempReward.Add(new JinxReward()
        {
            rewardType = dataService.GetDuiHuanBiGoodsInfo().goodListID,
            rewardCount = 300
        });
        mShuaXinCuXiaoYeQianHongDian?.Invoke(adTimes > 0 && dataService.HaveSalePageRedPoint());
        // Passes isUseJuan as justRefresh: after a watched ad (false) the button returns after a
        // 5-second countdown, and after the isUseJuan path (true) it shows at once, provided uses
        // remain.
        mOnFaJiang?.Invoke(tempReward, () => RefreshAdButton(isUseJuan, adTimes), "GongChangDailyAdUIViewModel", "ClickAdButton");
    }

    void RefreshAdButton(bool justRefresh, int adTimes)
    {
        // Once the battle has ended, both the button and the indicator are hidden and the count
        // label is not updated.
        if (dataService.IsEndBattle())
        {
            mUIView.SetGobjXiaCiAdDate(false);
            mUIView.ShowGobjGuangGaoButton(false);
        }
        else
        {
            mAdTimes.Value = adTimes;
            mUIView.SetGobjXiaCiAdDate(true);
            // The default layout is indicator shown and button hidden; the branches below decide
            // when to flip it.
            mUIView.ShowGobjGuangGaoButton(false);

            if (adTimes > 0)
            {
                if (justRefresh)
                {
                    OnFinishDaoJiShi();
                }
                else
                {
                    // The current server time is unwrapped by JieFaLaoChang into a long used as
                    // DateTime ticks, and the countdown ends 5 seconds later.
                    DateTime endtime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
                    mUIView.SetAdDaoJiShi(endtime.AddSeconds(5), OnFinishDaoJiShi);

                }
            }
            else
            {
                // At zero uses it waits until GetAdTomorrowEndTime, then reruns AutoRefreshData to
                // pick up the new count.
                mUIView.SetAdDaoJiShi(dataService.GetAdTomorrowEndTime(), AutoRefreshData);
            }
        }
    }

    void OnFinishDaoJiShi()
    {
        mUIView.SetGobjXiaCiAdDate(false);
        mUIView.ShowGobjGuangGaoButton(true);
    }

    public void SetFaJiangCallBack(System.Action<List<JinxReward>, Action, string, string> callBack)
    {
        mOnFaJiang = callBack;
    }
    public void SetShuaXinCuXiaoYeQianHongDian(System.Action<bool> callBack)
    {
        mShuaXinCuXiaoYeQianHongDian = callBack;
    }
}
