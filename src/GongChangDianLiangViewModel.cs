/*
 * Shows the activity's power and charges it back over time. RefreshDianLiang works out the current
 * amount from three things: the stored amount, the battery building's level config and the time
 * left until full. It writes any gain back to the data service and pushes the amount, maximum,
 * slider and block count to the view. While a full-charge end time is pending, Update repeats this
 * every frame. UsePower and DianChangLeveUpRefresh refresh first so the stored amount is current,
 * then change the data, then refresh again with a tween.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 工场电量：领取兑换币时扣电，扣完后按电厂的充电时间慢慢充回满电。
/// 数据里只存电量和充满的时间点，当前电量按离充满还剩的时间推算
/// </summary>
[RequireComponent(typeof(GongChangDianLiangView))]
public class GongChangDianLiangViewModel : ViewModeBase<GongChangDianLiangView>
{
    private Action mClickSkipBthDo;

    /// <summary>
    /// Each RefreshDianLiang sets this. It is true only while an end time exists and has not yet
    /// passed, and that is the only thing that keeps Update polling.
    /// </summary>
    private bool isChongDian;

    private GongChangHDDataService CurGongChangData
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); }
    }

    /// <summary>电量不够时点跳过按钮（打开立即充电窗口）</summary>
    public void SetClickSkipBthDo(Action clickSkipBthDo)
    {
        mClickSkipBthDo = clickSkipBthDo;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        RefreshDianLiang(false);
    }

    private void Update()
    {
        if (isChongDian)
        {
            RefreshDianLiang(false);
        }
    }

    /// <summary>
    /// 扣电，并从扣完的电量开始重新充电
    /// </summary>
    /// <param name="useCount">要扣的电量（加密的）</param>
    public void UsePower(string useCount)
    {
        // Brings the stored amount up to date with the charge gained so far, so the deduction
        // starts from the charged amount.
        RefreshDianLiang(false);
        // The amount actually reduced, read back as an int, is what the view animates in its
        // deduction queue.
        int reduce = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.ReduceCurDianLiangByAddDuiBi(useCount, false));
        CurGongChangData.SetWanXiuFuEndTimes(true);
        mUIView.AddKouDianQueue(reduce);
        RefreshDianLiang(true);
    }

    /// <summary>
    /// 电厂升级后：满电上限变了，按新上限重算充满的时间
    /// </summary>
    public void DianChangLeveUpRefresh()
    {
        RefreshDianLiang(false);
        CurGongChangData.SetWanXiuFuEndTimes(true);
        mUIView.DianChangLevelUpShow();
        RefreshDianLiang(true);
    }

    private void RefreshDianLiang(bool needTween)
    {
        DianChiJianZhuData dianChiData = CurGongChangData.GetCurLevelDianChiJinZhu();
        int maxDianLiang = FaLaoHuHang.JieFaLaoZheng(dianChiData.ShengJiDaDaoValue);
        int kuaiCount = FaLaoHuHang.JieFaLaoZheng(dianChiData.DianChiKuaiCount);
        int curDianLiang = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetCurDianLiang());

        isChongDian = CurGongChangData.GetCurWanXiuFuLeftTime(out string leftTicksMi);
        if (isChongDian)
        {
            long leftTicks = FaLaoHuHang.JieFaLaoChang(leftTicksMi);
            // Time is up. The amount becomes at least the maximum, and a larger stored value is
            // kept. The end time is removed and polling stops.
            if (leftTicks <= 0)
            {
                curDianLiang = Mathf.Max(curDianLiang, maxDianLiang);
                CurGongChangData.SetCurDianLiang(FaLaoHuHang.JiaFaLao(curDianLiang), false);
                CurGongChangData.DeleteWanXiuFuEndTime(true);
                isChongDian = false;
            }
            else
            {
                // 从空电充满要 每块的充电时间 x 块数
                long totalTicks = FaLaoHuHang.JieFaLaoChang(CurGongChangData.GetConfigChongDianNeedMaxTimesHaoMiao()) * kuaiCount * TimeSpan.TicksPerMillisecond;
                // This is a linear estimate. With max 100 and 4 blocks at 30000 each, the total is
                // 30000*4*10000 = 1.2e9 ticks, and 0.3e9 ticks left gives 100 - 25 = 75. A total
                // of 0 counts as full.
                int chongDaoDianLiang = totalTicks > 0 ? maxDianLiang - (int)(maxDianLiang * (leftTicks / (double)totalTicks)) : maxDianLiang;
                // The estimate only ever raises the stored amount, so power already above the
                // estimate is not taken away.
                if (chongDaoDianLiang > curDianLiang)
                {
                    curDianLiang = chongDaoDianLiang;
                    CurGongChangData.SetCurDianLiang(FaLaoHuHang.JiaFaLao(curDianLiang), false);
                }
            }
        }

        mUIView.SetChongDianState(isChongDian);
        mUIView.ShowSkipButton(CurGongChangData.GetFirstWanXiuFuLeftTime(out _));
        mUIView.SetChongDianLiang(curDianLiang, maxDianLiang);
        mUIView.SetMaxDianLiang(maxDianLiang);
        mUIView.SetDianLiangSlider(maxDianLiang > 0 ? curDianLiang * 1f / maxDianLiang : 0f, needTween);
        // The view shows whole filled blocks. Max 100 with 4 blocks makes one block 25, so an
        // amount of 75 shows 3. Zero blocks, or a block size of 0, shows 0.
        int oneKuaiDianLiang = kuaiCount > 0 ? maxDianLiang / kuaiCount : 0;
        mUIView.SetLabDianChiCount(oneKuaiDianLiang > 0 ? curDianLiang / oneKuaiDianLiang : 0);
    }

    private void ClickSkipButton()
    {
        mClickSkipBthDo?.Invoke();
    }
}
