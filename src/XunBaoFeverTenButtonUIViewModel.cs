/*
 * Controls the ten-times mode button. It compares the stored end time with server time, then
 * switches the view between the ready state and the countdown state. InitTenBtn must run first: it
 * stores the callbacks and binds mBtnState to SetTenState, so each later change to the value
 * updates the view. Starting the mode goes through an ad or ad-coin popup, and both grant paths
 * call FeverTenModeStart and then refresh.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(XunBaoFeverTenButtonUIView))]
public class XunBaoFeverTenButtonUIViewModel : BrireRel.ViewModeBase<XunBaoFeverTenButtonUIView>
{
    private Action mOnStartWatchAd;
    private Action mOnFinishWatchAd;
    private Action<bool> mOnChangeTenState;
    private Action mFinishOnDaoJiShi;
    private BindableProperty<bool> mBtnState = new BindableProperty<bool>(true, false);
    

    private XunBaoDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    #region Prop Public Function

    public void InitTenBtn(Action onStartWatchAd, Action onFinishWatchAd, Action<bool> onChangeTenState)
    {
        mOnStartWatchAd = onStartWatchAd;
        mOnFinishWatchAd = onFinishWatchAd;
        mOnChangeTenState = onChangeTenState;
        mBtnState.AddEvent(mUIView.SetTenState);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mUIView.DoShow();
        // Both times are decoded to tick counts and turned into DateTime values, so the comparison
        // below is done on server-based times.
        DateTime endTime = new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetFeverTenEndTime(false)));
        DateTime curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (curTime >= endTime)
        {
            mBtnState.Value = false;
            mOnChangeTenState?.Invoke(false);
            // Once the mode has expired, the button is hidden if it has been opened at least once.
            // If it has never been opened, it stays visible in the ready state.
            if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetFeverTenOpenTimes()) >= 1)
            {
                mUIView.DoHide();
            }
        }
        else
        {
            mOnChangeTenState?.Invoke(true);
            mBtnState.Value = true;
            // The countdown targets one second past endTime. For example, an end time of 12:00:00
            // means it finishes at 12:00:01, so the refresh it triggers should fall into the
            // expired branch.
            mUIView.SetOnDaoJiShi(endTime.AddSeconds(1), FinishOnDaoJiShi);
        }
    }

    /// <summary>
    /// The extra callback is one-shot: it is cleared after it runs, so a later countdown will not
    /// fire it again unless it is set again.
    /// </summary>
    private void FinishOnDaoJiShi()
    {
        AutoRefreshData();
        if (mFinishOnDaoJiShi != null)
        {
            mFinishOnDaoJiShi();
            mFinishOnDaoJiShi = null;
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        if (!pause)
        {
            // When resuming, the state is refreshed before the countdown is unpaused, so the time
            // that passed during the pause is taken into account.
            AutoRefreshData();
        }
        mUIView.PauseDaoJiShi(pause);
    }
    
    private void OnClickStartTen()
    {
        mOnStartWatchAd?.Invoke();
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
        {
            StartCoroutine(WatchAD());
        }, AdCoinSuccess, WatchADFailed);
    }

    private IEnumerator WatchAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(WatchADSuccess, WatchADFailed, ADWeiZhi.HuoDongXiTongSpecail, 0, () =>
        {
            FlurryWatchAd(0, false);
        });
    }

    /// <summary>
    /// No ad plays on this path, so start step 0 is logged here rather than by the ShowAd start
    /// callback.
    /// </summary>
    private void AdCoinSuccess()
    {
        FlurryWatchAd(0, true);
        WatchADSuccess(true);
    }

    private void WatchADSuccess()
    {
        WatchADSuccess(false);
    }

    private void WatchADSuccess(bool ifAdCoin)
    {
        FlurryWatchAd(1, ifAdCoin);
        dataManager.FeverTenModeStart();
        AutoRefreshData();
        mOnFinishWatchAd?.Invoke();
    }

    private void WatchADFailed(string msg)
    {
        mOnFinishWatchAd?.Invoke();
    }

    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "摸鱼猫活动开启10倍模式", ifAdCoin);
    }

    public bool GetBtnState()
    {
        return mBtnState.Value;
    }

    public void SetFinishOnDaoJiShiCallback(Action callback)
    {
        mFinishOnDaoJiShi = callback;
    }
    #endregion
}
