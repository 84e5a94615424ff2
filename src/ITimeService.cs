/*
 * Declares string-keyed time tracking: countdowns with durations and cooldowns, daily amounts with
 * offsets, saved last, start and end times, and elapsed-time strings. The Change methods move a
 * value from an original key to a target key. Several setters and deletes take needSave or
 * needFlush flags that default to true. Start and end times are passed as strings, and
 * GetStartTime and GetEndTime return a bool with the value in an out string.
 */
using System;
using UnityEngine;


public interface ITimeService
{
    #region 监听
    /// <summary>
    /// Because offsetSeconds defaults to 0, a two-argument call registers with no offset.
    /// </summary>
    void RegisterCountDown(string key, int duration, int offsetSeconds = 0);
    void ResetCountDown(string key);
    void RegisterDailyAmountOffSet(string key, int count, int offSetTime);
    void UseDailyAmountCountOffSet(string key);

    #endregion


    // 获取当前key剩余的次数
    int GetCountDownAmount(string key);

    void UseTimeCountdownAmount(string key, int cooldown);

    int GetDailyAmountOffSet(string key);

    int GetLastDailyToNowTime(string key);

    int GetCountDownAmountByMaxCount(string key, int maxCount, int coolDown);

    int GetAbsoluteCountDownRemainedDuration(string key, int cooldown);

    /// <summary>
    /// useCount defaults to 1, so a call without it uses one count.
    /// </summary>
    void UseAbsoluteCount(string key, int maxCount, int coolDown, int useCount = 1);

    void SetBuyCurRemain(string key, int curRemain);

    int GetBuyCurRemain(string key);

    bool IsAfterLastTime(string key);


    /// <summary>
    /// 刷新计时
    /// </summary>
    void UpdateTimeString(DateTime _targetTime, Action _endtimefunction, Action<string> _starttimefunction);

    /// <summary>
    /// String here is the same type as string.
    /// </summary>
    void DeletLastTimeKEY(String key, bool needSave = true);

    DateTime GetLastDateTime(string key);

    void SetLastDateTime(string key, bool needSave = true);

    int DistanceDayLastTime(string key);

    int DistanceDayLastTime(string key, bool noHaveKeyNeedSetDefValue);

    /// <summary>
    /// Two overloads: this one takes a day offset defaulting to 0, the next takes an Action onSet
    /// instead.
    /// </summary>
    void SetLastDateTimeOnlyOnece(string key, int offDays = 0);

    void SetLastDateTimeOnlyOnece(string key, Action onSet);

    bool isHasLastDateTimeKey(string key);

    void ChangeLastDateTime(string original, string target);

    void SetStartTime(string key, bool needFlush = true);

    /// <summary>
    /// The out value is always assigned, so check the returned bool before using it.
    /// </summary>
    bool GetStartTime(string key, out string ShuChuTime);

    void ChangeStartTime(string original, string target);

    void ShanChuKaiShiTimeKEY(string key, bool needFlush = true);

    void SetEndTime(string key, string MiTics, bool needFlush = true);

    bool GetEndTime(string key, out string MiTics);

    void ChangeEndTime(string original, string target);

    void ShanChuJieShuTimeKEY(string key, bool needFlush = true);

    void SetStartTime(string key, string JiaMiStartTIMES, bool needFlush = true);

    string GetCurPassTimeBySaveKey(string key);
    string GetCurPassTime(string StartTimeJiaMiTicks);

    string GetCurPassZiRanDayBySaveKey(string key);
    string GetCurPassZiRanDay(string StartTimeJiaMiTicks);
}
