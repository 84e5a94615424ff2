/*
 * Controls a button that starts a timed ten mode, by ad or through the ShowGuangGaoJuanWindows
 * alternative, and keeps the button state matched to server time. InitTenBtn stores the host
 * callbacks and binds mBtnState to mUIView.SetTenState. AutoRefreshData compares the current
 * server time with the mode's end time and next allowed start, sets mBtnState to 0, 1 or 2, and
 * schedules a countdown that calls AutoRefreshData again. Starting the mode by either path calls
 * dataManager.FeverTenModeStart and then AutoRefreshData.
 */
using System;
using System.Collections;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WuSuoPuFeverTenButtonUIView))]
public class WuSuoPuFeverTenButtonUIViewModel : ViewModeBase<WuSuoPuFeverTenButtonUIView>
{
    [SerializeField]
    private Transform BtnPaPa;

    private Action mOnStartWatchAd;

    private Action mOnFinishWatchAd;

    private Action<bool> mOnChangeTenState;

    private WuSuoPuDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    private BindableProperty<int> mBtnState = new BindableProperty<int>(true, 0);

    /// <summary>
    /// 初始化10连按钮
    /// </summary>
    public void InitTenBtn(Action onStartWatchAd, Action onFinishWatchAd, Action<bool> onChangeTenState)
    {
        mOnStartWatchAd = onStartWatchAd;
        mOnFinishWatchAd = onFinishWatchAd;
        mOnChangeTenState = onChangeTenState;
        // Every later assignment to mBtnState.Value is forwarded to SetTenState.
        mBtnState.AddEvent(mUIView.SetTenState);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // The position is reset on each refresh. Only the branch with no next start time moves
        // BtnPaPa to x = 2000, so any other outcome brings it back.
        BtnPaPa.localPosition = Vector3.zero;
        DateTime endDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetFeverTenEndTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // The end time has passed, so the mode is not running and the host is told false.
        if (curSvDateTime >= endDateTime)
        {
            mOnChangeTenState?.Invoke(false);
            // The bool return says whether a next start time exists; the time itself comes through
            // the out string.
            if (dataManager.GetNextFeverTenCanOpenTime(false, out string nextCanStartDate))
            {
                DateTime nextCanStartDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(nextCanStartDate));
                if (curSvDateTime >= nextCanStartDateTime)
                {
                    mBtnState.Value = 0;
                }
                else
                {
                    // True when the next start is less than one second ahead. Example: 0.5 s ahead
                    // gives state 0; 10 s ahead gives state 2 and a countdown.
                    bool canStart = -(curSvDateTime.Ticks - nextCanStartDateTime.Ticks) < TimeSpan.TicksPerSecond;
                    mBtnState.Value = canStart ? 0 : 2;
                    if (!canStart)
                    {
                        // The extra second makes the refresh land after the boundary, where the >=
                        // check above succeeds.
                        mUIView.SetNextDaoJiShi(nextCanStartDateTime.AddSeconds(1), AutoRefreshData);
                    }
                }
            }
            else
            {
                // With no next start time, state 2 waits for the next server date.
                mBtnState.Value = 2;
                mUIView.SetNextDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), AutoRefreshData);
                BtnPaPa.localPosition = new Vector3(2000f, 0, 0);
            }
        }
        else
        {
            mOnChangeTenState?.Invoke(true);
            mBtnState.Value = 1;
            // The countdown fires one second after the end time, so the next refresh takes the
            // ended branch.
            mUIView.SetOnDaoJiShi(endDateTime.AddSeconds(1), AutoRefreshData);
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        if (!pause)
        {
            // Unpausing refreshes first, so the countdowns are rebuilt from the current server
            // time.
            AutoRefreshData();
        }
        mUIView.PauseDaoJiShi(pause);
    }

    private void OnClickStartTen()
    {
        // The second path starts the mode without an ad and logs steps 0 and 1 with ifAdCoin true.
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
        {
            StartCoroutine(WatchAD());
        }, () =>
        {
            FlurryWatchAd(0, true);
            FlurryWatchAd(1, true);
            FeverTenModeStart();
        }, null, false, null);
    }

    private IEnumerator WatchAD()
    {
        mOnStartWatchAd?.Invoke();
        // The pause here is matched by CheckPauseFeverGuaJi on both the success and failure paths.
        dataManager.PauseFeverGuaJi();
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(WatchADSuccess, WatchADFailed, ADWeiZhi.HuoDongXiTongSpecail, 0, OnStartPlayAd);
    }

    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "开启宾果小队活动30倍模式", ifAdCoin, false);
    }

    private void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    private void WatchADSuccess()
    {
        FlurryWatchAd(1, false);
        FeverTenModeStart();
        dataManager.CheckPauseFeverGuaJi();
        mOnFinishWatchAd?.Invoke();
    }

    private void WatchADFailed(string msg)
    {
        // A failure leaves the mode off but still undoes the pause and notifies the host.
        dataManager.CheckPauseFeverGuaJi();
        mOnFinishWatchAd?.Invoke();
    }

    private void FeverTenModeStart()
    {
        dataManager.FeverTenModeStart();
        // The refresh re-reads the end time, so the button shows the running state and its
        // countdown.
        AutoRefreshData();
    }
}
