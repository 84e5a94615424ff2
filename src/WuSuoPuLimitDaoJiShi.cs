/*
 * Countdown view around one DaoJishiTool that starts the countdown, pauses or resumes it, and
 * extends its end time.
 */
using System;
using BrireRel;
using UnityEngine;

public class WuSuoPuLimitDaoJiShi : ViewBase
{
    [SerializeField]
    private DaoJishiTool daoJiShiTool;
    /// <summary>
    /// Enables the tool, starts it with the end time and finish action, then activates its object;
    /// skipped when no tool is assigned.
    /// </summary>
    public void SetDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (daoJiShiTool != null)
        {
            daoJiShiTool.enabled = true;
            daoJiShiTool.StartRefreshDaoJiShi(endTime, onFinish);
            daoJiShiTool.gameObject.SetActive(true);
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        daoJiShiTool.Pause(pause);
    }

    /// <summary>
    /// haoMiao goes to the tool's AddEndTime unchanged.
    /// </summary>
    public void AddEndTime(long haoMiao)
    {
        daoJiShiTool.AddEndTime(haoMiao);
    }
}
