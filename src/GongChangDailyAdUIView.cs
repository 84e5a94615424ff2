/*
 * Shows the daily ad block. Either the ad button or the next-ad countdown is visible, a label
 * shows the remaining times, and SetAdDaoJiShi enables and starts the countdown tool with the
 * given timeout callback before making it visible.
 */
using System;
using BrireRel;
using UnityEngine;

public class GongChangDailyAdUIView : ViewBase
{
    [SerializeField] GameObject GobjAdButton;
    [SerializeField] GameObject GobjNextAdDate;
    [SerializeField] UILabel LabAdTimes;
    [SerializeField] DaoJishiTool AdDaoJiShi;

    /// <summary>
    /// canGet true shows the button and hides the countdown; false does the reverse.
    /// </summary>
    public void SetCanGetAd(bool canGet)
    {
        GobjAdButton.SetActiveEx(canGet);
        GobjNextAdDate.SetActiveEx(!canGet);
    }

    public void SetAdTimes(int times)
    {
        LabAdTimes.SetTextEx(times);
    }

    public void SetAdDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        AdDaoJiShi.enabled = true;
        AdDaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
        AdDaoJiShi.gameObject.SetActive(true);
    }
}
