/*
 * Controls the ten-mode button during fever. AutoRefreshData uses the fever end time, the ten-mode
 * open count and the ten-mode end time to decide whether the button appears and whether its
 * countdown runs; Update then redraws the countdown each frame until it expires. Starting goes
 * through an ad popup, either playing an ad in WatchAD or starting directly, and both paths end in
 * FeverTenModeStart, which updates the data and re-runs AutoRefreshData. InitTenBtn must be called
 * first, since it supplies the callbacks, the duration and the view binding.
 */
using BrireRel;
using System;
using System.Collections;
using UnityEngine;

public class GongChangShengChanTenButtonViewModel : ViewModeBase<GongChangShengChanTenButtonView>
{
    /// <summary>
    /// Starts true; InitTenBtn binds it to the view's SetTenState.
    /// </summary>
    BindableProperty<bool> mBtnState = new BindableProperty<bool>(true);

    /// <summary>
    /// 开始观看广告
    /// </summary>
    private System.Action mOnStartWatchAd;
    /// <summary>
    /// 结束观看广告
    /// </summary>
    private System.Action mOnFinishWatchAd;
    /// <summary>
    /// 改变ten按钮的状态
    /// </summary>
    private System.Action<bool> mOnChangeTenState;

    /// <summary>
    /// 正在倒计时ten的持续时间
    /// </summary>
    private bool isDaoJiShi;

    private GongChangHDDataService dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }

    public void InitTenBtn(System.Action onStartWatchAd, System.Action onFinishWatchAd, System.Action<bool> onChangeTenState)
    {
        mOnStartWatchAd = onStartWatchAd;
        mOnFinishWatchAd = onFinishWatchAd;
        mOnChangeTenState = onChangeTenState;
        // Ten-mode duration multiplied by TimeSpan.TicksPerMillisecond (10,000); RefreshDaoJiShi
        // divides by it to fill the slider.
        ShengXianChiXuTimes = FaLaoHuHang.JieFaLaoChang(dataManager.GetShenXianTenModeChiXuTimes()) * TimeSpan.TicksPerMillisecond;
        mBtnState.AddEvent(mUIView.SetTenState, -1, true);


    }

    /// <summary>
    /// 神仙持续时间
    /// </summary>
    long ShengXianChiXuTimes;
    private void Update()
    {
        if (isDaoJiShi && !isPause)
        {
            RefreshDaoJiShi();
        }
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Starts hidden with the countdown off, so any case not matched below, such as no fever,
        // leaves the button hidden.
        mUIView.DoHide();
        isDaoJiShi = false;
        string timesStr;
        if (dataManager.GetShenXianJiaSuEndLeftTimes(out timesStr) && FaLaoHuHang.JieFaLaoChang(timesStr) >= 0)//说明是fever模式
        {
            //判断是否是第一次开启
            if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetShenXianTenModeOpenTimes()) <= 0)//如果是第一次看广告显示
            {
                string tenTimesStr;
                if (dataManager.GetShenXianTenModeEndLeftTimes(out tenTimesStr) && FaLaoHuHang.JieFaLaoChang(tenTimesStr) > 0)//也在持续时间中去掉这个有点不科学
                {
                    mUIView.DoShow();
                    mBtnState.Value = true;
                    isDaoJiShi = true;
                    mOnChangeTenState?.Invoke(true);
                }
            }
            else//如果不是第一次
            {
                // Later openings always show the button and report false, then switch to true if
                // ten mode is still running, so mOnChangeTenState can fire twice in one refresh.
                mUIView.DoShow();
                mBtnState.Value = false;
                mOnChangeTenState?.Invoke(false);//这代表不是第一次看广告
                string tenTimesStr;
                if (dataManager.GetShenXianTenModeEndLeftTimes(out tenTimesStr) && FaLaoHuHang.JieFaLaoChang(tenTimesStr) > 0)//说明是钻石充值并且还再ten模式
                {
                    mBtnState.Value = true;
                    isDaoJiShi = true;
                    mOnChangeTenState?.Invoke(true);
                }
            }
        }
    }
    /// <summary>
    /// 刷新加速倒计时
    /// </summary>
    private void RefreshDaoJiShi()
    {

        string timesStr;
        if (dataManager.GetShenXianTenModeEndLeftTimes(out timesStr))
        {
            long LeftTimes = FaLaoHuHang.JieFaLaoChang(timesStr);

            if (LeftTimes >= 0)
            {

                mUIView.SetDaoJiShiLabel(LeftTimes);
                mUIView.SetJinDuSlider((LeftTimes * 1.0f) / ShengXianChiXuTimes);
            }
            else
            {
                isDaoJiShi = false;
                mBtnState.Value = false;
                mOnChangeTenState?.Invoke(false);
                // Re-running AutoRefreshData after expiry re-evaluates the fever and ten-mode
                // data, which may leave the button hidden or shown as inactive.
                AutoRefreshData();//刷新视图这样就能判断是否是神仙模式了因为神仙模式也先结束了
            }

        }
        else
        {
            isDaoJiShi = false;
            mBtnState.Value = false;
            mOnChangeTenState?.Invoke(false);

        }
    }
    bool isPause;
    public void PauseDaoJiShi(bool pause)
    {
        isPause = pause;
    }
    /// <summary>
    /// 点击TEN按钮执行方法
    /// </summary>
    private void OnClickStartTen()
    {
        // The first popup path plays an ad through WatchAD; the second starts ten mode directly
        // and logs steps 0 and 1 with ifAdCoin true.
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(delegate ()
        {
            StartCoroutine(WatchAD());
        }, delegate ()
        {
            FlurryWatchAd(0, true);
            FlurryWatchAd(1, true);
            FeverTenModeStart();
        }, null, false);
    }

    IEnumerator WatchAD()
    {
        // mOnStartWatchAd fires before the wait, and both WatchADSuccess and WatchADFailed call
        // mOnFinishWatchAd, so the two calls stay paired whatever the ad result.
        mOnStartWatchAd?.Invoke();
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(WatchADSuccess, WatchADFailed, ADWeiZhi.HuoDongXiTongSpecail,
            0, () =>
            {
                FlurryWatchAd(0, false);
            });
    }
    /// <summary>
    /// 看广告的位置 0点击看广告成功了 //这里是看广告养宠物的位置 1看广告回复成功了
    /// </summary>
    /// <param name="step"></param>
    void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "绿水活动开启30倍模式", ifAdCoin);
    }
    private void WatchADSuccess()
    {
        FlurryWatchAd(1, false);
        FeverTenModeStart();
        mOnFinishWatchAd?.Invoke();
    }

    private void WatchADFailed(string msg)
    {
        mOnFinishWatchAd?.Invoke();
    }

    private void FeverTenModeStart()
    {
        // The end time and the UseShenXianTenModeOpenTimes call come before AutoRefreshData, so
        // the refresh reads the new values.
        dataManager.RefreshShenXianTenModeEndTime(false);
        dataManager.UseShenXianTenModeOpenTimes(true);
        mOnChangeTenState?.Invoke(true);
        AutoRefreshData();
    }

}
