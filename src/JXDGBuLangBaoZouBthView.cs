/*
 * Toggles a button between an available state and a countdown label, formatting a tick count as
 * hours, minutes and seconds with two digits each.
 */
using System;
using UnityEngine;
using BrireRel;

public class JXDGBuLangBaoZouBthView : ViewBase
{
    [SerializeField]
    private GameObject _gobjCanDoBth;
    [SerializeField]
    private GameObject _gobjDaoJiShiBth;
    [SerializeField]
    private UILabel _labDaoJiShiLab;

    /// <summary>
    /// These are scratch values, overwritten on every format call; nothing reads them between
    /// calls.
    /// </summary>
    int hours;
    int minits;
    int seconds;

    public void ShowBuLangState(bool canShow)
    {
        _gobjCanDoBth.SetActive(canShow);
        // Exactly one of the two buttons is shown.
        _gobjDaoJiShiBth.SetActive(!canShow);
    }

    public void SetDaoJiShiLab(long ticks)
    {
        _labDaoJiShiLab.text = GetShowDaoJiShiText(ticks);
    }



    private string GetShowDaoJiShiText(long ticks)
    {
        // Example: 3723 seconds (37,230,000,000 ticks) gives 1 hour, 2 minutes and 3 seconds,
        // shown as 01:02:03.
        hours = (int)(ticks / TimeSpan.TicksPerHour);
        minits = (int)((ticks % TimeSpan.TicksPerHour) / TimeSpan.TicksPerMinute);
        seconds = (int)((ticks % TimeSpan.TicksPerMinute) / TimeSpan.TicksPerSecond);

        string ShowTime = Get2weiShuShowTime(hours) + ":" + Get2weiShuShowTime(minits) + ":" + Get2weiShuShowTime(seconds);
        return ShowTime;
    }

    private string Get2weiShuShowTime(int Value)
    {
        // Values of 99 or more display as 99, so the hour field caps at "99".
        if (Value >= 99)
        {
            return string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", 99);
        }
        else
        {
            return string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", Value);
        }
    }


}
