/*
 * Drives a production countdown label, progress slider and speed-up state from the current factory
 * activity data. OnInite fixes the cycle length once. OnReadyShowView turns on per-frame
 * refreshing unless the activity has ended, and OnReadyHideView turns it off. Update and
 * AutoRefreshData both call RefreshShenChanJinDu, which either stops refreshing or restarts a
 * finished cycle through the data service and fires the completion callback.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(GongChangShengChanTimeView))]
public class GongChangShengChanTimeViewModel : ViewModeBase<GongChangShengChanTimeView>
{
    /// <summary>
    /// Resolved from the shared factory on every access, so each read uses whatever activity
    /// service the factory returns at that moment.
    /// </summary>
    private GongChangHDDataService CurGongChangData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }

    /// <summary>
    /// 每次生产需要的总时间
    /// </summary>
    private long _onceShenChanTime;
    private bool isRefreshTimes;
    protected override void OnInite()
    {
        // The converted value is treated as milliseconds and scaled to ticks, so 60000 becomes
        // 600,000,000.
        _onceShenChanTime = FaLaoHuHang.JieFaLaoChang(CurGongChangData.GetShengChanNeedTimes()) * TimeSpan.TicksPerMillisecond;
    }
    /// <summary>
    /// 生产完成执行的方法
    /// </summary>
    System.Action CompleteShengChanCB;
    /// <summary>
    /// Holds a single callback and replaces any earlier one; it fires when a cycle finishes and
    /// whenever refreshing stops.
    /// </summary>
    public void SetSuccessShengChanDo(System.Action SuccesCB)
    {
        CompleteShengChanCB = SuccesCB;
    }
    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        // Only an activity that has not ended turns on refreshing from Update.
        if (CurGongChangData.IsEndBattle())
        {
            isRefreshTimes = false;
            mUIView.ShowEndTips(true);
        }
        else
        {
            isRefreshTimes = true;
            mUIView.ShowEndTips(false);
        }
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        // Without this, Update would keep refreshing the view while it is hidden.
        isRefreshTimes = false;
    }
    protected override void OnRest()
    {
    }
    private void Update()
    {
        if (isRefreshTimes)
        {
            RefreshShenChanJinDu();
        }
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        RefreshShenChanJinDu();
    }

    /// <summary>
    /// 刷新生产进度数据
    /// </summary>
    private void RefreshShenChanJinDu()
    {
        KeLingQuDuiHuanBiCount = CurGongChangData.LessCanLingQuDuiHuanBi();
        // An ended activity or a non-positive claimable count stops refreshing and resets the
        // view. A null count fails the comparison and does not stop it.
        if (CurGongChangData.IsEndBattle() || KeLingQuDuiHuanBiCount <= 0)
        {
            isRefreshTimes = false;
            mUIView.SetDaoJiShiLabel(_onceShenChanTime, false);
            mUIView.SetJinDuSlider(0, false);
            mUIView.SetTimeState(ShengChanShiJianType.Normal);
            mUIView.ShowEndTips(true);
            CompleteShengChanCB?.Invoke();
            return;
        }
        string timesStr;
        if (CurGongChangData.GetShengChanCurGuoTimes(out timesStr))
        {

            bool isJiaSu = false;
            // Each cached string is compared with the fresh one and converted again only when it
            // differs, so conversion does not run every frame.
            if (WaitGetDuiHuanCoin != CurGongChangData.GetWaitGetDuiHuanCoin())
            {
                WaitGetDuiHuanCoin = CurGongChangData.GetWaitGetDuiHuanCoin();
                GetCurCount = FaLaoHuHang.JieFaLaoZheng(WaitGetDuiHuanCoin);
            }
            if (MaxCurCountString != CurGongChangData.GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue)
            {
                MaxCurCountString = CurGongChangData.GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue;
                MaxCurCount = FaLaoHuHang.JieFaLaoZheng(MaxCurCountString);
            }
            long sumTime = _onceShenChanTime;
            string shenXianTimesStr;
            if (CurGongChangData.GetShenXianJiaSuEndLeftTimes(out shenXianTimesStr))//如果有值
            {
                if (shenXianTimesStr != ShenXianLeftTimeStr)
                {
                    ShenXianLeftTimeStr = shenXianTimesStr;
                    ShenXianLeftTime = FaLaoHuHang.JieFaLaoChang(ShenXianLeftTimeStr);
                }

                if (ShenXianLeftTime > 0)//如果剩余时间大于0
                {
                    if (JiaSuFanBeiXiShuString != CurGongChangData.GetJiaSuFanBeiXiShu())
                    {
                        JiaSuFanBeiXiShuString = CurGongChangData.GetJiaSuFanBeiXiShu();
                        JiaSuFanBeiXiShu = FaLaoHuHang.JieFaLaoZheng(JiaSuFanBeiXiShuString);
                    }

                    // During speed-up the cycle is shortened by the multiplier, e.g. 600,000,000
                    // ticks at 2 gives 300,000,000.
                    sumTime = _onceShenChanTime / (JiaSuFanBeiXiShu.Value);
                    isJiaSu = true;

                }
            }

            if (timesStr != LeftTimeStr)
            {
                LeftTimeStr = timesStr;
                LeftTime = FaLaoHuHang.JieFaLaoChang(LeftTimeStr);
            }
            // Remaining time is the cycle length minus the value converted from
            // GetShengChanCurGuoTimes, e.g. 300,000,000 - 100,000,000 = 200,000,000 ticks, which
            // makes the slider 1 - 2/3 ≈ 0.33.
            long _leftTimes = sumTime - LeftTime.Value;
            if (isJiaSu)
            {
                mUIView.SetTimeState(ShengChanShiJianType.JiaSu);
            }
            else
            {
                mUIView.SetTimeState(ShengChanShiJianType.Normal);
            }

            // A negative result means the cycle has run past its length, so the view shows a full
            // countdown and an empty bar, and a new cycle is started.
            if (_leftTimes >= 0)
            {
                mUIView.SetDaoJiShiLabel(_leftTimes, isJiaSu);
                mUIView.SetJinDuSlider(1 - (_leftTimes * 1.0f / sumTime), isJiaSu);
            }
            else
            {
                mUIView.SetDaoJiShiLabel(sumTime, isJiaSu);
                mUIView.SetJinDuSlider(0, isJiaSu);

                // If either count is still null, the lifted comparison is false and the else
                // branch runs.
                if (GetCurCount < MaxCurCount)
                {
                    CurGongChangData.RefreshStartShengChanTimesAndJiBI();

                }
                else
                {
                    CurGongChangData.RefreshStartShengChanTimes(false);
                }
                CompleteShengChanCB?.Invoke();
            }

        }
        else    ////如果GetShengChanCurGuoTimes拿不到结束时间说明已经领起了并且要重新记录开始时间点
        {
            long sumTime = _onceShenChanTime;
            // Only OnReadyShowView sets the flag back to true, so per-frame refreshing stays off
            // until the view is shown again.
            isRefreshTimes = false;
            mUIView.SetDaoJiShiLabel(sumTime, false);
            mUIView.SetJinDuSlider(0, false);
            mUIView.SetTimeState(ShengChanShiJianType.Normal);
            CompleteShengChanCB?.Invoke();
        }







    }

    string WaitGetDuiHuanCoin;
    /// <summary>
    /// The nullable caches stay null until the matching string is first converted.
    /// </summary>
    int? GetCurCount = null;
    private string MaxCurCountString;
    private int? MaxCurCount = null;

    /// <summary>
    /// 神仙模式倍速的最大容量和剩余时间
    /// </summary>
    private string ShenXianLeftTimeStr;
    private long? ShenXianLeftTime = null;
    /// <summary>
    /// 剩余可领取兑换币
    /// </summary>
    string KeLingQuDuiHuanBiCountStr;
    int? KeLingQuDuiHuanBiCount = null;
    /// <summary>
    /// 加速倍数
    /// </summary>
    string JiaSuFanBeiXiShuString;
    int? JiaSuFanBeiXiShu = null;
    string LeftTimeStr;
    long? LeftTime = null;
}
