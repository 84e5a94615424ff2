/*
 * Decides whether event 902 is running by comparing server time with the event's start and end
 * times from the event service, then tells the view. When the event isn't running, the view shows
 * a localized title and a time range built from two fixed GMT strings through
 * GmtTime2LocalWeekTime.
 */
using System;
using Core.Kernel;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(YuRenEventTimeTipsUIView))]
public class YuRenEventTimeTipsUIViewModel : ViewModeBase<YuRenEventTimeTipsUIView>
{
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        
        
        bool isOpen = false;
        var admin =  JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetJinxEventInfoById(902);
        if (admin != null)
        {
            // The value from JieFaLaoChang is passed to the DateTime constructor as ticks. Both
            // bounds are parsed with the server time service's culture.
            DateTime dateTime = new DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
            var start_time = System.DateTime.Parse(admin.start_time, JinxServerTimeServiceImpl.cultureInfo);
            var end_time = System.DateTime.Parse(admin.end_time, JinxServerTimeServiceImpl.cultureInfo);
            // The window includes its start and excludes its end; a missing event counts as
            // closed.
            if (dateTime >= start_time && dateTime < end_time)
            {
                isOpen = true;
            }
        }
        if (!isOpen)
        {
            var tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("YR_eventtime_tittle");

            var   startTime= JinxServerTimeServiceImpl.SharedJinxServerTimeService.GmtTime2LocalWeekTime("2020-03-07 12:00:00");
            var   endTime= JinxServerTimeServiceImpl.SharedJinxServerTimeService.GmtTime2LocalWeekTime("2020-03-10 12:00:00");
            var time = startTime + " - "+ endTime;
            // Arabic builds the range with the end first and swaps which label gets the title and
            // which gets the time. Each text keeps its font size: 35 for the title and 25 for the
            // time.
            if (GameLanguageIP.isAR)
            {
                time = endTime+" - " + startTime ;
            }
            
            if (GameLanguageIP.isAR)
            {
                mUIView.SetLabOpenTime(tips, 35);
                mUIView.SetLabTimeTital(time, 25);
            }
            else
            {
                mUIView.SetLabOpenTime(time, 25);
                mUIView.SetLabTimeTital(tips, 35);
            }
        }
        mUIView.SetEventOpenState(isOpen);
    }

    private void ShowEventTips()
    {
        mUIView.PlayShowTipsAnimation("YR_EVENT_TIPS2");
    }
    
    private void closeEventTips()
    {
        mUIView.PlayShowTipsAnimation("YR_EVENT_TIPS3");
    }
}
