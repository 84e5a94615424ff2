/*
 * Counts down a boss battle by timing each frame with a stopwatch, pushing the remaining time and
 * its fraction to the view, and running an end action when time runs out. IniteBossDaoJishi stores
 * the action, and StartBossBattleDaoJiShi loads the total from the current boss data.
 * SetCurDaoJiShiIsPause and SetisStartDaoJiShi halt ticking.
 */
using System.Diagnostics;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBossDaoJiShiView))]
public class JXDGBossDaoJiShiViewModel : ViewModeBase<JXDGBossDaoJiShiView>
{
    private System.Action _endTimeDo;
    private long DaoJishiLeftTimes;
    private long DaoJiShiMaxTimes;
    Stopwatch sw = new Stopwatch();
    private bool isStartDaoJiShi;

    private bool _isPause;

    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public void IniteBossDaoJishi(System.Action endTimeDo)
    {
        _endTimeDo = endTimeDo;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mUIView.SetDaoJiShiLabel(DaoJishiLeftTimes);
        mUIView.SetDaoJiShiSlider(DaoJishiLeftTimes * 1.0f / DaoJiShiMaxTimes);
    }

    public void StartBossBattleDaoJiShi()
    {
        DaoJiShiMaxTimes = FaLaoHuHang.JieFaLaoChang(curJXDGDataLoginManager.GetCurBossConfigData().TotlTimes);
        DaoJishiLeftTimes = DaoJiShiMaxTimes;
        isStartDaoJiShi = true;
    }



    public void SetCurDaoJiShiIsPause(bool isPause)
    {
        _isPause = isPause;
    }

    private void Update()
    {
        // Stopping first freezes the time since the last restart; while paused the stopwatch stays
        // stopped, so time spent paused is not subtracted.
        sw.Stop();

        if (_isPause)
        {
            return;
        }
        if (isStartDaoJiShi)
        {
            // Example: a total of 60000 with 15000 measured across frames leaves 45000 and a
            // slider of 0.75.
            DaoJishiLeftTimes -= sw.ElapsedMilliseconds;
            if (DaoJishiLeftTimes > 0)
            {
                AutoRefreshData();
            }
            else
            {
                _endTimeDo?.Invoke();
                // The remaining time is clamped to zero after the end action runs.
                DaoJishiLeftTimes = 0;
            }
            // Restarting resets the measurement so the next frame subtracts only its own interval.
            sw.Restart();
        }

    }

    /// <summary>
    /// 是否开始倒计时
    /// </summary>
    /// <param name="isStart"></param>
    public void SetisStartDaoJiShi(bool isStart)
    {
        isStartDaoJiShi = isStart;
    }

}
