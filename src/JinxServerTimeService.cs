/*
 * Contract for server time. It fetches network time with an optional callback that receives a
 * bool, returns the current server time in milliseconds or as date values, and sets it from a
 * date-time string plus an int time-zone offset. It also computes the next weekday, next day and
 * next month dates. Each of these date helpers has an overload that takes the current time as a
 * string.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;


public interface JinxServerTimeService
{
    /// <summary>
    /// 获取网络时间
    /// </summary>
    void GetServerNowTime(System.Action<bool> callFunc=null);
    /// <summary>
    /// 获取当前服务器时间,0时区的UTC（现在是从活动中获取具体的服务器时间）
    /// </summary>
    long GetCurSvTimebyms();
    void SetSvTime(string ymd_hms, int diffTzh);

    System.DateTime GetRefreshRankTime();
    /// <summary>
    /// isNoInterNet defaults to false, so the offline case has to be passed explicitly.
    /// </summary>
    void SetRefreshRankTime(long _times, bool isNoInterNet = false);

    //2019-11-08T09:00:00 to 2019-11-08T17:00:00
    string GmtTime2LocalWeekTime(string CurTime);


    string GetCurSvDateTime();
    System.DateTime GetCurSvDateTime2() ;

    int GetIntervalDaysFromSignUpDate();


    void SetBattleTimes(bool flush = true);

    int GetBattleTimes();

    string GetNextDayOfWeekDateTime(System.DayOfWeek dayOfWeek = System.DayOfWeek.Monday, int offHours = 0);

    string GetNextDayOfWeekDateTime(string curDateTimeMi, System.DayOfWeek dayOfWeek = System.DayOfWeek.Monday, int offHours = 0);

    System.DateTime GetNextDayOfWeekDate(System.DayOfWeek dayOfWeek = System.DayOfWeek.Monday, int offHours = 0);

    System.DateTime GetNextDayOfWeekDate(string curDateTimeMi, System.DayOfWeek dayOfWeek = System.DayOfWeek.Monday, int offHours = 0);


    System.DateTime GetNextDate();

    System.DateTime GetNextDate(string curDateTimeMi);


    string GetNextMonthDate(int DayOfMonth= 1, double offHours = 0.0d);
    
    string GetNextMonthDate(string curDateTimeMi, int DayOfMonth=1, double offHours = 0.0d);
}
