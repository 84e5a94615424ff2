/*
 * Daily ad reward view with an ad button, a next-time indicator, a label for remaining uses and a
 * countdown; the view model switches between them.
 */
using System;
using BrireRel;
using UnityEngine;

public class JXDGSaleDailyGuangGaoUIView : ViewBase
{
    [SerializeField]
    GameObject GobjGuangGaoButton;
    [SerializeField]
    GameObject GobjXiaCiAdDate;
    [SerializeField]
    UILabel LabGuangGaoTimes;
    [SerializeField]
    DaoJishiTool GuangGaoDaoJiShi;

    public void SetGobjXiaCiAdDate(bool show)
    {
        GobjXiaCiAdDate.SetActiveEx(show);
    }

    public void ShowGobjGuangGaoButton(bool show)
    {
        GobjGuangGaoButton.SetActiveEx(show);
    }

    public void SetAdTimes(int times)
    {
        LabGuangGaoTimes.SetTextEx(times);
    }

    public void SetAdDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        // Enables the tool before starting it, so the countdown ticks even if the component was
        // left disabled.
        GuangGaoDaoJiShi.enabled = true;
        GuangGaoDaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
        GuangGaoDaoJiShi.gameObject.SetActive(true);
    }
}
