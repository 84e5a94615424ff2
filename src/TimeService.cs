/*
 * Stores per-key timestamps and counters in SunnyPlayerPrefs, each under a GMKeys prefix joined to
 * the caller's key. It covers daily reset dates, cooldown counts (whole cooldown periods elapsed
 * since a stored start time, optionally capped), daily amounts whose day boundary is shifted by an
 * hour offset, and start/end tick values kept in the form FaLaoHuHang.JiaFaLao produces. "Now"
 * comes either from UnbiasedTime.Instance.Now() or from the server time decoded by
 * FaLaoHuHang.JieFaLaoChang, depending on the method. The Register methods must run before the
 * Get/Use methods that throw when their key is missing.
 */
using PreviewLabs;
using System;
using System.Text;
using UnityEngine;

public class TimeService : ITimeService
{
    /// <summary>
    /// 600 seconds is ten minutes per cooldown unit.
    /// </summary>
    public static int STRENGTH_CD = 600;//体力cd 单位/秒
    /// <summary>
    /// 21600 seconds is six hours.
    /// </summary>
    public static int CHEST_0_CD = 21600;//宝箱1倒计时 单位/秒
    /// <summary>
    /// Prefixes for the start-time and end-time keys; every start/end method appends the caller's
    /// key to one of these.
    /// </summary>
    static string StartTime = GMKeys.K_T_ST_;
    static string EndTime = GMKeys.K_T_ED_;
    #region 属性定义
    private const string BUY_REMAIN_NUM = "BUY_REMAIN_NUM_";

    /// <summary>
    /// 体力最后时间key
    /// </summary>
    static string dailyLastTime { get { return GMKeys.K_T_DLAST_; } }

    /// <summary>
    /// 体力最后时间key
    /// </summary>
    public static string countLastTime { get { return GMKeys.K_T_CLAST_; } }

    /// <summary>
    ///  每日偏移体力最后时间key
    /// </summary>
    public static string dailyOffSetLastTime { get { return GMKeys.K_T_DOSLAST_; } }

    /// <summary>
    /// 用于倒计时
    /// </summary>
    public static string countDownKey { get { return GMKeys.K_CD_; } }
    /// <summary>
    /// 当天当前
    /// </summary>
    public static string dailyAmountKey { get { return GMKeys.K_DM_; } }
    /// <summary>
    /// 每日值
    /// </summary>
    public static string dailyTotalCount { get { return GMKeys.K_DTC_; } }
    /// <summary>
    /// 用于总的体力值
    /// </summary>
    public static string totalAmountKey { get { return GMKeys.K_TM_; } }

    /// <summary>
    /// 偏移体力值
    /// </summary>
    public static string dailyAmountOffSetKey { get { return GMKeys.K_DMS_; } }

    /// <summary>
    /// 偏移时间内总游戏次数
    /// </summary>
    public static string dailyTotalOffSetCount { get { return GMKeys.K_DTS_; } }

    /// <summary>
    /// 偏移时间跨度
    /// </summary>
    public static string dailyOffSetTime { get { return GMKeys.K_DOS_; } }
    #endregion


    /// <summary>
    /// 注册倒计时次数
    /// </summary>
    public void RegisterCountDown(string key, int duration, int offsetSeconds = 0)
    {
        // The stored duration is the divisor GetCountDownAmount uses later. The start time is now
        // shifted by offsetSeconds and written in the culture's default format, which
        // Convert.ToDateTime reads back with the same culture.
        SunnyPlayerPrefs.SetInt(countDownKey + key, duration, false);
        SunnyPlayerPrefs.SetString(countLastTime + key,
                  UnbiasedTime.Instance.Now().AddSeconds(offsetSeconds).ToString(JinxServerTimeServiceImpl.cultureInfo), false);
    }

    public void RegisterDailyAmountOffSet(string key, int count, int offSetTime)
    {
        // The total and the current amount both begin at count. offSetTime is read back as hours,
        // and the last day is stored as a yyyyMMdd integer that the offset readers compare
        // against.
        SunnyPlayerPrefs.SetInt(dailyTotalOffSetCount + key, count, false);
        SunnyPlayerPrefs.SetInt(dailyAmountOffSetKey + key, count, false);
        SunnyPlayerPrefs.SetInt(dailyOffSetTime + key, offSetTime, false);
        SunnyPlayerPrefs.SetInt(dailyOffSetLastTime + key, int.Parse(UnbiasedTime.Instance.Now().ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo)), false);
    }



    /// <summary>
    /// 获得最后时间
    /// </summary>
    public DateTime GetLastDateTime(string key)
    {
        // Returns the parsed stored date, which is midnight because SetLastDateTime writes only
        // yyyy-MM-dd. If the value is missing or unparsable, it returns UnbiasedTime's current
        // time instead.
        string time = SunnyPlayerPrefs.GetString(dailyLastTime + key);
        DateTime newtime = UnbiasedTime.Instance.Now();
        DateTime date;
        if (!string.IsNullOrEmpty(time) && DateTime.TryParse(time, JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out date))
        {
            newtime = date;
        }
        return newtime;
    }

    int GetLastDay(string key)
    {
        return int.Parse(GetLastDateTime(key).ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo));
    }
    /// <summary>
    /// 设置最后时间
    /// </summary>
    public void SetLastDateTime(string key, bool needSave = true)
    {
        // Uses the decoded server ticks rather than UnbiasedTime and drops the time of day, so
        // every call on the same server day stores the same string.
        DateTime time = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        SunnyPlayerPrefs.SetString(dailyLastTime + key, time.ToString("yyyy-MM-dd", JinxServerTimeServiceImpl.cultureInfo), needSave);
    }

    public void ChangeLastDateTime(string original, string target)
    {
        // Moves the stored date from one caller key to another, so later lookups must use target.
        SunnyPlayerPrefs.ChangeKey(dailyLastTime + original, dailyLastTime + target);
    }

    public void SetLastDateTimeOnlyOnece(string key, Action onSet)
    {
        this.SetLastDateTimeOnlyOnece(key, 0, onSet);
    }

    public void SetLastDateTimeOnlyOnece(string key, int offDays, Action onSet)
    {
        // Only the first call for a key writes anything. onSet runs before the write, and later
        // calls skip both.
        if (!SunnyPlayerPrefs.HasKey(dailyLastTime + key))
        {
            if (onSet != null)
            {
                onSet();
            }
            // offDays shifts the stored date, so a value of 1 makes the key read as tomorrow.
            DateTime time = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())).AddDays(offDays);
            SunnyPlayerPrefs.SetString(dailyLastTime + key, time.ToString("yyyy-MM-dd", JinxServerTimeServiceImpl.cultureInfo), true);// when set the lastTime ,need set ture to save ;
        }
    }

    public void SetLastDateTimeOnlyOnece(string key, int offDays = 0)
    {
        this.SetLastDateTimeOnlyOnece(key, offDays, null);
    }

    public bool isHasLastDateTimeKey(string key)
    {
        return SunnyPlayerPrefs.HasKey(dailyLastTime + key);
    }

    /// <summary>
    /// 如果时间过了当前日期 返回T
    /// </summary>
    public bool IsAfterLastTime(string key)
    {
        // A missing date counts as already passed, so a new key reports true.
        string value = SunnyPlayerPrefs.GetString(dailyLastTime + key);
        if (string.IsNullOrEmpty(value))
        {
            return true;
        }

        DateTime lastTime = GetLastDateTime(key);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));

        // Both dates are fixed-width eight-digit yyyyMMdd strings, so an ordinal string comparison
        // matches date order. Only a later calendar day returns true, never an earlier time on the
        // same day.
        string lastDate = lastTime.ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo);
        string nowDate = now.ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo);

        return nowDate.CompareTo(lastDate) > 0f;
    }
    public void DeletLastTimeKEY(string key, bool needSave = true)
    {
        SunnyPlayerPrefs.DeleteKey(dailyLastTime + key, needSave);
    }

    public int DistanceDayLastTime(string key)
    {
        return this.DistanceDayLastTime(key, true);
    }

    /// <summary>
    /// 取得当前时间和存储时间相差的天数 差值
    /// </summary>
    public int DistanceDayLastTime(string key, bool noHaveKeyNeedSetDefValue)
    {
        string value = SunnyPlayerPrefs.GetString(dailyLastTime + key);
        // With no stored date the result is 0. When asked to, it also stores today, so counting
        // starts from the current server day.
        if (string.IsNullOrEmpty(value))
        {
            if (noHaveKeyNeedSetDefValue)
            {
                SetLastDateTime(key, true);
            }

            return 0;
        }
        DateTime lastTime = GetLastDateTime(key);
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Days truncates. The stored value is midnight and now carries the time of day, so a date
        // stored yesterday read at 15:00 today gives 1 day 15 hours, which is 1.
        return now.Subtract(lastTime).Days;
    }

    /// <summary>
    /// 偏移的用
    /// </summary>
    public void UseDailyAmountCountOffSet(string key)
    {
        // RegisterDailyAmountOffSet must have run for this key first.
        if (!SunnyPlayerPrefs.HasKey(dailyAmountOffSetKey + key))
        {
            throw new Exception();
        }
        int temp = SunnyPlayerPrefs.GetInt(dailyAmountOffSetKey + key);
        int lastDay = SunnyPlayerPrefs.GetInt(dailyOffSetLastTime + key);
        int day;
        // Moving now back by the offset hours makes the day change that many hours after midnight;
        // with offset 5, 03:00 still counts as the previous day.
        DateTime now = UnbiasedTime.Instance.Now().AddHours(-SunnyPlayerPrefs.GetInt(dailyOffSetTime + key));
        // The same-day test accepts either the full yyyyMMdd value or the day of the month alone.
        // On the same day with nothing left, the method returns without writing anything.
        if ((day = int.Parse(now.ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo))) == lastDay || day % 100 == lastDay)
        {
            if (temp <= 0)
            {
                return;
            }
        }
        else
        {
            // On a new day the amount refills to the registered total before one is used. With a
            // total of 3, the first use of the day stores 2.
            temp = SunnyPlayerPrefs.GetInt(dailyTotalOffSetCount + key);
        }
        temp--;
        SunnyPlayerPrefs.SetInt(dailyAmountOffSetKey + key, temp, false);
        SunnyPlayerPrefs.SetInt(dailyOffSetLastTime + key, day, false);
        // Also moves the daily last date to the current server day, which GetDailyAmount and the
        // other dailyLastTime readers compare against.
        SetLastDateTime(key, true);
    }


    /// <summary>
    /// 重置计时开始时间
    /// </summary>
    public void ResetCountDown(string key)
    {
        string TIMEFORM = "yyyy-MM-dd HH:mm:ss";
        // Writing now as the start restarts the count at zero periods.
        string last = UnbiasedTime.Instance.Now().ToString(TIMEFORM, JinxServerTimeServiceImpl.cultureInfo);
        SunnyPlayerPrefs.SetString(countLastTime + key, last, false);
    }

    public int GetCountDownAmount(string key)
    {
        if (!SunnyPlayerPrefs.HasKey(countDownKey + key))
        {
            throw new Exception();
        }
        int temp = SunnyPlayerPrefs.GetInt(countDownKey + key);
        // Duration() takes the absolute gap, so a start time placed in the future by
        // RegisterCountDown's offset still counts up. With 1500 seconds of gap and a stored
        // duration of 600, the result is 2. A stored duration of 0 makes the integer division
        // throw.
        DateTime dt = Convert.ToDateTime(SunnyPlayerPrefs.GetString(countLastTime + key), JinxServerTimeServiceImpl.cultureInfo);
        TimeSpan curSpan = new TimeSpan(dt.Ticks);
        TimeSpan now = new TimeSpan(UnbiasedTime.Instance.Now().Ticks);
        TimeSpan leftTimes = curSpan.Subtract(now).Duration();
        int total = (int)leftTimes.TotalSeconds;
        return total / temp;
    }
    /// <summary>
    /// Fills in whichever of the divisor and the start time is missing, with the start set to now,
    /// and saves immediately.
    /// </summary>
    void CheckKey(string key, int coolDown)
    {
        if (!SunnyPlayerPrefs.HasKey(countDownKey + key))
        {
            SunnyPlayerPrefs.SetInt(countDownKey + key, coolDown, true);
        }
        if (!SunnyPlayerPrefs.HasKey(countLastTime + key))
        {
            string TIMEFORM = "yyyy-MM-dd HH:mm:ss";
            string last = UnbiasedTime.Instance.Now().ToString(TIMEFORM, JinxServerTimeServiceImpl.cultureInfo);
            SunnyPlayerPrefs.SetString(countLastTime + key, last, true);
        }
    }
    public int GetDailyAmount(string key)
    {
        if (!SunnyPlayerPrefs.HasKey(dailyAmountKey + key))
        {
            throw new Exception();
        }
        int temp = SunnyPlayerPrefs.GetInt(dailyAmountKey + key);
        // The last day comes from the dailyLastTime date, but today comes from UnbiasedTime, so
        // the two clocks decide together when a new day begins.
        int lastDay = GetLastDay(key);
        int day;
        if ((day = int.Parse(UnbiasedTime.Instance.Now().ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo))) == lastDay)
        {
            return temp;
        }
        else
        {
            // On a different day the stored amount refills to the daily total. The last date is
            // not updated here, so it stays as set elsewhere, for example by
            // UseDailyAmountCountOffSet.
            SunnyPlayerPrefs.SetInt(dailyAmountKey + key, SunnyPlayerPrefs.GetInt(dailyTotalCount + key), false);
            return SunnyPlayerPrefs.GetInt(dailyTotalCount + key);
        }
    }

    /// <summary>
    /// 获得当前体力
    /// </summary>
    public int GetDailyAmountOffSet(string key)
    {

        if (!SunnyPlayerPrefs.HasKey(dailyAmountOffSetKey + key))
        {
            throw new Exception("没有这个键 " + dailyAmountOffSetKey + key);
        }
        int temp = SunnyPlayerPrefs.GetInt(dailyAmountOffSetKey + key);
        int lastDay = SunnyPlayerPrefs.GetInt(dailyOffSetLastTime + key);

        DateTime now = UnbiasedTime.Instance.Now().AddHours(-SunnyPlayerPrefs.GetInt(dailyOffSetTime + key));
        int day = int.Parse(now.ToString("yyyyMMdd", JinxServerTimeServiceImpl.cultureInfo));
        if (day == lastDay || day % 100 == lastDay)//older saves hold the day of the month only
        {
            return temp;
        }
        else
        {
            // Refills to the registered total without writing the day, so the day only advances
            // when UseDailyAmountCountOffSet runs.
            SunnyPlayerPrefs.SetInt(dailyAmountOffSetKey + key, SunnyPlayerPrefs.GetInt(dailyTotalOffSetCount + key), false);
            return SunnyPlayerPrefs.GetInt(dailyAmountOffSetKey + key);
        }
    }

    public int GetLastDailyToNowTime(string key)
    {
        // Taking the value modulo 100 yields the day of the month from either stored form. It must
        // be between 1 and 31, because the loop below stops only when a formatted day equals it.
        int lastDay = SunnyPlayerPrefs.GetInt(dailyOffSetLastTime + key) % 100;
        int day;
        int days;
        DateTime now = UnbiasedTime.Instance.Now().AddHours(-SunnyPlayerPrefs.GetInt(dailyOffSetTime + key));
        day = int.Parse(now.ToString("dd", JinxServerTimeServiceImpl.cultureInfo));
        days = 0;
        // Steps back 24 hours at a time from the offset-shifted now until the day of the month
        // matches, counting the steps. A stored day of 28 read on the 2nd of a 30-day following
        // month gives 4.
        while (day != lastDay)
        {
            days++;
            now = UnbiasedTime.Instance.Now().AddHours(-(SunnyPlayerPrefs.GetInt(dailyOffSetTime + key) + (24 * days)));
            day = int.Parse(now.ToString("dd", JinxServerTimeServiceImpl.cultureInfo));
        }
        return days;
    }

    /// <summary>
    /// 还需要等待的剩余倒计时
    /// </summary>
    public int GetCountDownAmountByMaxCount(string key, int maxCount, int coolDown)
    {

        if (!SunnyPlayerPrefs.HasKey(countDownKey + key))
        {
            // The stored divisor is created if missing, but the count below divides by the
            // coolDown argument.
            SunnyPlayerPrefs.SetInt(countDownKey + key, coolDown, true);
        }
        if (!SunnyPlayerPrefs.HasKey(countLastTime + key))
        {
            // A missing or unparsable start is reset to the 1970 value, so the elapsed time is
            // huge and the cap below applies at once.
            SunnyPlayerPrefs.SetString(countLastTime + key, "1970-01-01 00:00:00", true);
        }
        int strengthMaxCountDown = coolDown;
        string value = SunnyPlayerPrefs.GetString(countLastTime + key);
        DateTime dt;
        try
        {
            dt = Convert.ToDateTime(value, JinxServerTimeServiceImpl.cultureInfo);
        }
        catch (Exception ex)
        {
            Debug.Log("ex===" + ex);
            SunnyPlayerPrefs.SetString(countLastTime + key, "1970-01-01 00:00:00", true);
            value = SunnyPlayerPrefs.GetString(countLastTime + key);
            dt = Convert.ToDateTime(value, JinxServerTimeServiceImpl.cultureInfo);
        }
        TimeSpan curSpan = new TimeSpan(dt.Ticks);
        DateTime curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        TimeSpan now = new TimeSpan(curTime.Ticks);
        // Elapsed time is measured against the server clock, not UnbiasedTime, and Duration()
        // keeps it positive.
        TimeSpan leftTimes = curSpan.Subtract(now).Duration();

        int cdTimes = (int)leftTimes.TotalSeconds / strengthMaxCountDown;

        //设置最大值
        if (cdTimes > maxCount)
        {
            // Rewinds the saved start to coolDown*maxCount+1 seconds before now, so counting
            // restarts from exactly the cap. With coolDown 600 and maxCount 5, 3001/600 gives 5,
            // and further periods accrue only as real time passes.
            dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())).AddSeconds(-((coolDown * maxCount) + 1));
            curSpan = new TimeSpan(dt.Ticks);
            leftTimes = curSpan.Subtract(now).Duration();
            cdTimes = (int)leftTimes.TotalSeconds / strengthMaxCountDown;

            string TIMEFORM = "yyyy-MM-dd HH:mm:ss";
            string last = dt.ToString(TIMEFORM, JinxServerTimeServiceImpl.cultureInfo);
            SunnyPlayerPrefs.SetString(countLastTime + key, last, true);
        }

        return cdTimes;
    }

    /// <summary>
    /// 获得绝对cd剩余时间
    /// </summary>
    /// <param name="key">保存的MaxCountDownAmountTime key</param>
    /// <param name="cooldown">重置时间cd</param>
    /// <returns>获得绝对cd剩余时间</returns>
    public int GetAbsoluteCountDownRemainedDuration(string key, int cooldown)
    {
        // CheckKey sets a missing start to now, so the first call for a new key returns the full
        // cooldown.
        CheckKey(key, cooldown);
        if (!SunnyPlayerPrefs.HasKey(countDownKey + key))
        {
            throw new System.Exception();
        }
        DateTime dt = Convert.ToDateTime(SunnyPlayerPrefs.GetString(countLastTime + key), JinxServerTimeServiceImpl.cultureInfo);
        TimeSpan curSpan = new TimeSpan(dt.Ticks);
        TimeSpan now = new TimeSpan(UnbiasedTime.Instance.Now().Ticks);
        TimeSpan _timespan = curSpan.Subtract(now).Duration();
        // Adding cooldown until the value is no longer negative keeps the result in 0..cooldown.
        // With cooldown 600, 1500 seconds elapsed gives 300 and 1200 elapsed gives 0. Cooldown
        // must be positive for the loop to finish.
        int remainingTime = cooldown - (int)_timespan.TotalSeconds;
        while (remainingTime < 0)
        {
            remainingTime += cooldown;
        }
        return remainingTime;
    }

    public void UseTimeCountdownAmount(string key, int cooldown)
    {
        if (!SunnyPlayerPrefs.HasKey(countDownKey + key))
        {
            throw new Exception();
        }
        DateTime dt = Convert.ToDateTime(SunnyPlayerPrefs.GetString(countLastTime + key), JinxServerTimeServiceImpl.cultureInfo);

        string TIMEFORM = "yyyy-MM-dd HH:mm:ss";
        // Advancing the start by cooldown removes one period from the count. With 1800 seconds
        // elapsed and a cooldown of 600, the count drops from 3 to 2.
        string last = dt.AddSeconds(cooldown).ToString(TIMEFORM, JinxServerTimeServiceImpl.cultureInfo);
        SunnyPlayerPrefs.SetString(countLastTime + key, last, true);
    }

    public void UseAbsoluteCount(string key, int maxCount, int coolDown, int useCount = 1)
    {
        // Runs through the factory's time service rather than this instance. It advances the start
        // by coolDown*useCount, so 600*2 consumes two periods at once.
        JinxServiceFactory.SharedJinxServiceFactory().GetTimeService().UseTimeCountdownAmount(key, coolDown * useCount);
    }

    #region CD次数




    /// <summary>
    /// 設置現金購買剩餘次數
    /// </summary>
    public void SetBuyCurRemain(string key, int curRemain)
    {
        SunnyPlayerPrefs.SetInt(BUY_REMAIN_NUM + key, curRemain, false);
    }

    /// <summary>
    /// 獲取現金購買剩餘次數
    /// </summary>
    public int GetBuyCurRemain(string key)
    {
        // A key that was never set reads as 0 remaining purchases.
        return SunnyPlayerPrefs.GetInt(BUY_REMAIN_NUM + key, 0);
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    /// <param name="_targetTime">目标时间</param>
    /// <param name="_endtimefunction">结束执行function</param>
    /// <param name="_starttimefunction">开始执行function</param>
    public void UpdateTimeString(System.DateTime _targetTime, System.Action _endtimefunction, System.Action<string> _starttimefunction)
    {
        // Measures against server time. Any remaining time below zero seconds calls the end
        // callback; otherwise the start callback receives the formatted text. Both callbacks are
        // invoked without a null check.
        System.DateTime time = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        TimeSpan _leftime = _targetTime - time;
        int lefttime = (int)_leftime.TotalSeconds;

        if (lefttime < 0)
        {
            _endtimefunction();
            return;
        }

        int hour;
        int minute;
        int second;

        // Hours are not wrapped at 24, so 90061 seconds formats as 25:01:01.
        hour = lefttime / (60 * 60);
        minute = (lefttime - hour * 60 * 60) / 60;
        second = lefttime % 60;


        String leftTimeStr = String.Format("{0}:{1}:{2}", hour.ToString("00"), minute.ToString("00"), second.ToString("00"));
        _starttimefunction(leftTimeStr);
    }


    /// <summary>
    /// 设置 RegTime
    /// </summary>
    public void SetStartTime(string key, bool needFlush)
    {
        // The current server ticks go through FaLaoHuHang.JiaFaLao before storage, so the stored
        // value has the same form as values passed to the other overload.
        string startTicks = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())).Ticks.ToString();
        SetStartTime(key, FaLaoHuHang.JiaFaLao(startTicks), needFlush);
    }

    public void SetStartTime(string key, string JiaMiStartTIMES, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(StartTime + key, JiaMiStartTIMES, needFlush);
    }


    /// <summary>
    /// 获得 RegTime
    /// </summary>
    public bool GetStartTime(string key, out string ShuChuTime)
    {
        // Read up front so that the fallback output can carry the current server ticks, run
        // through longTool.ToStringEX and FaLaoHuHang.JiaFaLao.
        long StartTimems = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()); //取当前系统时间
        if (SunnyPlayerPrefs.HasKey(StartTime + key))
        {
            string startValueString = SunnyPlayerPrefs.GetString(StartTime + key); //为空字符串则无记录
            // A key holding an empty string counts as no record: false is returned and the current
            // time is output instead.
            if (!string.IsNullOrEmpty(startValueString))
            {
                ShuChuTime = startValueString;
                return true;
            }
            else
            {
                ShuChuTime = FaLaoHuHang.JiaFaLao(longTool.ToStringEX(StartTimems));
                return false;
            }
        }
        else
        {
            ShuChuTime = FaLaoHuHang.JiaFaLao(longTool.ToStringEX(StartTimems));
            return false;
        }
    }

    public string GetCurPassTimeBySaveKey(string key)
    {
        string _startTime;

        if (!GetStartTime(key, out _startTime))
        {
            // The fallback from GetStartTime is replaced with the raw server time string, which
            // JieFaLaoChang decodes in the same way as GetCurSvDateTime elsewhere, so the elapsed
            // time comes out near zero.
            _startTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime(); //取当前系统时间
        }

        return GetCurPassTime(_startTime);
    }

    public string GetCurPassTime(string StartTimeJiaMiTicks)
    {
        // Returns elapsed ticks (server now minus start) passed through FaLaoHuHang.JiaFaLao; the
        // caller must decode it with the matching FaLaoHuHang call.
        return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()) - FaLaoHuHang.JieFaLaoChang(StartTimeJiaMiTicks));
    }

    public string GetCurPassZiRanDayBySaveKey(string key)
    {
        string _startTime;

        if (!GetStartTime(key, out _startTime))
        {
            _startTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime(); //取当前系统时间
        }

        long StartTimems = FaLaoHuHang.JieFaLaoChang(_startTime);
        DateTime startTime = new DateTime(StartTimems);
        DateTime curDay = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Days truncates, so a start one day and 23 hours ago gives 1. With no stored start, the
        // same fallback as GetCurPassTimeBySaveKey gives 0.
        int passDay = curDay.Subtract(startTime).Days;
        return FaLaoHuHang.JiaFaLao(passDay);
    }

    public string GetCurPassZiRanDay(string StartTimeJiaMiTicks)
    {
        long StartTimems = FaLaoHuHang.JieFaLaoChang(StartTimeJiaMiTicks);
        DateTime startTime = new DateTime(StartTimems);
        DateTime cur = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Same whole-day count as above, but the caller supplies the start value, which must be in
        // the form FaLaoHuHang.JieFaLaoChang decodes.
        int passDay = cur.Subtract(startTime).Days;
        return FaLaoHuHang.JiaFaLao(passDay);
    }

    public void ChangeStartTime(string original, string target)
    {
        // Moves the stored start value to the target key, leaving the original key to whatever
        // ChangeKey does with it.
        SunnyPlayerPrefs.ChangeKey(StartTime + original, StartTime + target);
    }


    /// <summary>
    /// 刪除记录開始時間
    /// </summary>
    public void ShanChuKaiShiTimeKEY(string key, bool needFlush)
    {
        SunnyPlayerPrefs.DeleteKey(StartTime + key, needFlush);
    }
    #endregion
    #region 记录结束时间
    public void SetEndTime(string key, string MiTics, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(EndTime + key, MiTics, needFlush);
    }


    public bool GetEndTime(string key, out string MiTics)
    {
        if (!SunnyPlayerPrefs.HasKey(EndTime + key))
        {
            // With no record, the output is the server time plus 100 days, run through
            // FaLaoHuHang.JiaFaLao, and false is returned.
            long EndTimems;
            DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            now = now.AddDays(100);
            EndTimems = now.Ticks;
            MiTics = FaLaoHuHang.JiaFaLao(longTool.ToStringEX(EndTimems));
            return false;
        }
        else
        {
            MiTics = SunnyPlayerPrefs.GetString(EndTime + key); //为空字符串则无记录
            // A key holding an empty string returns false, and MiTics is that empty string rather
            // than a fallback value.
            if (!string.IsNullOrEmpty(MiTics))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }


    public void ChangeEndTime(string original, string target)
    {
        // Moves the stored end value from one caller key to another, so later lookups must use
        // target.
        SunnyPlayerPrefs.ChangeKey(EndTime + original, EndTime + target);
    }

    /// <summary>
    /// 刪除記錄結束時間
    /// </summary>
    public void ShanChuJieShuTimeKEY(string key, bool needFlush)
    {
        SunnyPlayerPrefs.DeleteKey(EndTime + key, true);
    }



    #endregion
}
