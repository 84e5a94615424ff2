/*
 * Keeps an estimate of the server's clock as offsets from the UnbiasedTime clock, and builds
 * server-relative dates, timestamps and stored sign-up and rank-refresh values from those offsets.
 * GetServerNowTime posts a request, and _CFSvTime parses the reply. A numeric reply sets _diff_ms,
 * and a date string sets both _diff_ms and _diff_ms_tz. Each successful sync also restarts a
 * countdown that Update runs down to trigger the next request. Most other methods call
 * GetCurSvDateTime and turn its FaLaoHuHang.JiaFaLao string back into ticks with
 * FaLaoHuHang.JieFaLaoChang.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;
using PreviewLabs;
using UnityEngine;

public class JinxServerTimeServiceImpl : MonoBehaviour, JinxServerTimeService
{
	public static JinxServerTimeService SharedJinxServerTimeService
	{
		get
		{
			// Unity's overloaded bool test also treats a destroyed component as missing, so a new
			// holder object is built in that case too.
			if (!_sharedInstance)
			{
                GameObject gameObject = new GameObject("Default JinxServerTimeService");
				// Keeps the service alive across scene loads, so the offsets and countdown
				// persist.
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				_sharedInstance = gameObject.AddComponent<JinxServerTimeServiceImpl>();
			}
			return _sharedInstance;
		}
	}

	public static CultureInfo cultureInfo
	{
		get
		{
			if (_cultureInfo == null)
			{
				// Fixed culture so numbers and dates parse and format the same whatever the device
				// locale is.
				_cultureInfo = CultureInfo.CreateSpecificCulture("en-US");
			}
			return _cultureInfo;
		}
	}

	private void Update()
	{
		// A negative countdown means no sync has succeeded yet, so automatic refresh stays off
		// until the first success sets it to time_check_second.
		if (this.time_curr_check < 0f)
		{
			return;
		}
		this.time_curr_check -= Time.deltaTime;
		if (this.time_curr_check <= 0f)
		{
			this.GetServerNowTime(null);
		}
	}

	public void GetServerNowTime(Action<bool> callFunc = null)
	{
		// A second request made before the first one answers replaces this callback, so only the
		// latest caller is notified.
		this.m_callFunc = callFunc;
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("state", 4);
		// Reuses an existing JinxHttpPost on this object instead of adding one per request.
		this.httpGetServerTime = NGUITools.AddMissingComponent<JinxHttpPost>(base.gameObject);
		this.httpGetServerTime.StartPostData("/Jinx/servlet/GetNowTimeServlet", wwwform, new JinxHttpPost.HttpPostCallBack(this._CFSvTime));
	}

	private void _CFSvTime(string result, bool status)
	{
		if (status)
		{
			JObject jobject = null;
			try
			{
				jobject = JObject.Parse(result);
			}
			catch (Exception arg)
			{
				Debug.Log("ex====" + arg);
			}
			long num = 0L;
			long num2 = 0L;
			if (jobject != null)
			{
				if (jobject["next_normal"] != null)
				{
					// NumberStyles.None accepts plain digits only, so a signed or padded value
					// leaves num2 at 0, which SetRefreshRankTime ignores.
					long.TryParse(jobject["next_normal"].ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out num2);
				}
				if (jobject["now"] != null)
				{
					result = jobject["now"].ToString();
				}
			}
			// When the JSON has no "now", result still holds the raw body, so a bare millisecond
			// number works too; anything non-numeric goes to the date-string path.
			if (long.TryParse(result, NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out num))
			{
				this.SetTimeDifferenceBetweenServerAndLocal(num);
			}
			else
			{
				this.SetTimeDifferenceBetweenServerAndLocal(result, 8);
			}
			this.SetRefreshRankTime(num2, false);
		}
		if (this.m_callFunc != null)
		{
			this.m_callFunc(status);
			// Cleared after the call so each callback fires once, on failure as well as success.
			this.m_callFunc = null;
		}
	}

	private void SetTimeDifferenceBetweenServerAndLocal(long sv_ms)
	{
		long ticks = UnbiasedTime.Instance.Now().ToLocalTime().Ticks;
		// Milliseconds elapsed on the local unbiased clock since m_defTickLoc; GetCurSvTimebyms
		// later adds the difference back to the UTC elapsed time since m_defTickUtc.
		long num = (ticks - UnbiasedTime.Instance.m_defTickLoc) / 10000L;
		this._diff_ms = sv_ms - num;
		this.time_curr_check = this.time_check_second;
	}

	private void SetTimeDifferenceBetweenServerAndLocal(string ymd_hms, int diffTzh = 8)
	{
		DateTime utcNow = DateTime.UtcNow;
		// On a parse failure neither offset changes, but the countdown below still restarts.
		if (DateTime.TryParse(ymd_hms, JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out utcNow))
		{
			DateTime dateTime = UnbiasedTime.Instance.Now();
			long ticks = dateTime.ToUniversalTime().Ticks;
			long ticks2 = utcNow.ToUniversalTime().Ticks;
			this._diff_ms_tz = (ticks2 - ticks) / 10000L;
			// Shifts the parsed server time back by diffTzh hours before comparing it with device
			// UTC. For example, a server time of 12:00:00 with diffTzh 8 becomes 04:00:00; if
			// device UTC is 03:59:59, _diff_ms is 1000.
			this._diff_ms = (utcNow.AddHours((double)(-(double)diffTzh)).Ticks - ticks) / 10000L;
			this.ServerNowTime = utcNow;
			this.TongBuLocalNowTime = dateTime;
		}
		this.time_curr_check = this.time_check_second;
	}

	public void SetSvTime(string ymd_hms, int diffTzh = 8)
	{
		this.SetTimeDifferenceBetweenServerAndLocal(ymd_hms, diffTzh);
		// The sign-up time is written only once, on the first sync that finds no stored value.
		if (!SunnyPlayerPrefs.HasKey(GMKeys.K_T_SU))
		{
			DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime()));
			SunnyPlayerPrefs.SetString(GMKeys.K_T_SU, dateTime.ToString("yyyy-MM-dd HH:mm:ss", JinxServerTimeServiceImpl.cultureInfo), true);
		}
	}

	public string GetCurSvDateTime()
	{
		long num = this._diff_ms_tz;
		// Zero means no date-string sync has set a zone offset yet, so the unadjusted unbiased
		// time is used.
		if (num == 0L)
		{
			this.ServerNowTime = UnbiasedTime.Instance.Now();
		}
		else
		{
			this.ServerNowTime = UnbiasedTime.Instance.Now().AddMilliseconds((double)num);
		}
		return FaLaoHuHang.JiaFaLao(this.ServerNowTime.Ticks);
	}

	public DateTime GetCurSvDateTime2()
	{
		long num = this._diff_ms_tz;
		if (num == 0L)
		{
			this.ServerNowTime = UnbiasedTime.Instance.Now();
		}
		else
		{
			this.ServerNowTime = UnbiasedTime.Instance.Now().AddMilliseconds((double)num);
		}
		return this.ServerNowTime;
	}

	public long GetCurSvTimebyms()
	{
		long ticks = UnbiasedTime.Instance.Now().ToUniversalTime().Ticks;
		long num = (ticks - UnbiasedTime.Instance.m_defTickUtc) / 10000L;
		return num + this._diff_ms;
	}

	private string KEY_RANKREFRESHTIME
	{
		get
		{
			return GMKeys.K_T_NRANK_R;
		}
	}

	public void SetRefreshRankTime(long _times, bool isNotInterNet = false)
	{
		try
		{
			if (isNotInterNet)
			{
				SunnyPlayerPrefs.SetLong(this.KEY_RANKREFRESHTIME, 0L, true);
			}
			else if (_times != 0L)
			{
				long longSaveLocalForVerify = 0L;
				bool flag = true;
				if (SunnyPlayerPrefs.HasKey(this.KEY_RANKREFRESHTIME))
				{
					longSaveLocalForVerify = SunnyPlayerPrefs.GetLong(this.KEY_RANKREFRESHTIME);
					// Only a changed refresh time counts as new, so the same value arriving again
					// does not reset anything.
					flag = (_times != longSaveLocalForVerify);
				}
				if (flag)
				{
					SunnyPlayerPrefs.SetLong(this.KEY_RANKREFRESHTIME, _times, true);
                    // Passes the FaLaoHuHang.JiaFaLao form of zero ticks to SetAWeekMaxScore each
                    // time a new refresh time is stored.
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetAWeekMaxScore(FaLaoHuHang.JiaFaLao(0L));
                }
			}
		}
		catch (Exception)
		{
			// Whatever failed above, the incoming value is still stored.
			SunnyPlayerPrefs.SetLong(this.KEY_RANKREFRESHTIME, _times, true);
		}
	}

	public DateTime GetRefreshRankTime()
	{
		if (SunnyPlayerPrefs.GetLong(this.KEY_RANKREFRESHTIME) == 0L)
		{
			DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime()));
			DayOfWeek dayOfWeek = dateTime.DayOfWeek;
			// Monday is 1, so Wednesday (3) gives -2 and then 5 days, while Monday itself gives 0
			// and then 7, meaning the following Monday.
			int daysToMonday = 1 - (int)dayOfWeek;
			if (daysToMonday <= 0)
			{
				daysToMonday += 7;
			}
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day).AddDays((double)daysToMonday);
		}
		return UnbiasedTime.Instance.ToSvTime(SunnyPlayerPrefs.GetLong(this.KEY_RANKREFRESHTIME));
	}

	private DateTime Time2Local(string needChageTime)
	{
		DateTime result;
		DateTime.TryParse(needChageTime, JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out result);
		int hours = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Hours;
		DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime()));
		// Estimates the server's UTC offset as whole hours between the server clock and UtcNow. A
		// server 8 hours ahead on a UTC+2 device gives hoursToLocal of -6.
		int serverUtcOffsetHours = Mathf.RoundToInt((float)dateTime.Subtract(DateTime.UtcNow).TotalHours);
		int hoursToLocal = hours - serverUtcOffsetHours;
		return result.AddHours((double)hoursToLocal);
	}

	public string GmtTime2LocalWeekTime(string CurTime)
	{
		DateTime dateTime = this.Time2Local(CurTime);
        string dayName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(dateTime.DayOfWeek.ToString());
		// Round-trips through a short time string to reformat it as 24-hour HH:mm.
		string clockTime = Convert.ToDateTime(dateTime.ToShortTimeString()).ToString("HH:mm", JinxServerTimeServiceImpl.cultureInfo);
		string sysLanguage = GameLanguageIP.sysLanguage;
		// In these languages the day name comes before the clock time.
		if (sysLanguage == "ChineseTraditional" || sysLanguage == "Chinese" || sysLanguage == "Korean" || sysLanguage == "Arabic")
		{
			return dayName + " " + clockTime;
		}
		return clockTime + " " + dayName;
	}

	public static int GetTimeStamp(DateTime date)
	{
		// Whole seconds since the Unix epoch; Convert.ToInt32 throws OverflowException for dates
		// past the Int32 range.
		return Convert.ToInt32((date.ToUniversalTime().Ticks - JinxServerTimeServiceImpl.timeStampStartTime.Ticks) / 10000000L);
	}

	public static long GetTimeStampms(DateTime date)
	{
		return (date.ToUniversalTime().Ticks - JinxServerTimeServiceImpl.timeStampStartTime.Ticks) / 10000L;
	}

	public static int GetUtcNowTimeStamp()
	{
		return JinxServerTimeServiceImpl.GetTimeStamp(DateTime.UtcNow);
	}

    public static int GetSvNowTimeStamp()
	{
		return JinxServerTimeServiceImpl.GetTimeStamp(new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())));
	}

	public static DateTime ToDateTime(long ms_timespan)
	{
		return JinxServerTimeServiceImpl.timeStampStartTime.AddMilliseconds((double)ms_timespan);
	}

	public static DateTime ToDateTime(int s_timespan)
	{
		return JinxServerTimeServiceImpl.timeStampStartTime.AddSeconds((double)s_timespan);
	}

	private string GetSignUpTimeString()
	{
		if (!SunnyPlayerPrefs.HasKey(GMKeys.K_T_SU))
		{
			SunnyPlayerPrefs.SetString(GMKeys.K_T_SU, new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime())).ToString("yyyy-MM-dd HH:mm:ss", JinxServerTimeServiceImpl.cultureInfo), true);
		}
		return SunnyPlayerPrefs.GetString(GMKeys.K_T_SU);
	}

	private DateTime GetSignUpTimeDataTime()
	{
		DateTime result;
		if (!DateTime.TryParse(this.GetSignUpTimeString(), JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out result))
		{
			result = new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime()));
		}
		return result;
	}

	private int TotalGameTimes()
	{
		// Seconds elapsed since the stored sign-up time; this is negative if the sign-up time lies
		// ahead of the current server time.
		TimeSpan timeSpan = new TimeSpan(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime()) - this.GetSignUpTimeDataTime().Ticks);
		return Convert.ToInt32(timeSpan.TotalSeconds);
	}

	public int GetIntervalDaysFromSignUpDate()
	{
		DateTime date = new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime())).Date;
		DateTime date2 = this.GetSignUpTimeDataTime().Date;
		TimeSpan timeSpan = date - date2;
		// Counts calendar days, not 24-hour spans. Signing up at 23:50 and checking at 00:10 the
		// next day gives 1.
		return (int)timeSpan.TotalDays;
	}

	public void SetBattleTimes(bool flush = true)
	{
		int battleTimes = this.TotalGameTimes();
		// A sign-up time in the future is moved to one day before now, so the recount gives about
		// 86400 seconds.
		if (battleTimes < 0)
		{
			DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.GetCurSvDateTime()));
			SunnyPlayerPrefs.SetString(GMKeys.K_T_SU, dateTime.AddDays(-1.0).ToString("yyyy-MM-dd HH:mm:ss", JinxServerTimeServiceImpl.cultureInfo), true);
			battleTimes = this.TotalGameTimes();
		}
		SunnyPlayerPrefs.SetInt(GMKeys.K_F_T_SB, battleTimes, flush);
	}

	public int GetBattleTimes()
	{
		if (!SunnyPlayerPrefs.HasKey(GMKeys.K_F_T_SB))
		{
			this.SetBattleTimes(true);
		}
		// A negative stored value is recomputed rather than returned.
		if (SunnyPlayerPrefs.GetInt(GMKeys.K_F_T_SB) < 0)
		{
			this.SetBattleTimes(true);
		}
		return SunnyPlayerPrefs.GetInt(GMKeys.K_F_T_SB);
	}

	public string GetNextDayOfWeekDateTime(DayOfWeek dayOfWeek = DayOfWeek.Monday, int offHours = 0)
	{
		return this.GetNextDayOfWeekDateTime(this.GetCurSvDateTime(), dayOfWeek, offHours);
	}

	public string GetNextDayOfWeekDateTime(string curDateTimeMi, DayOfWeek dayOfWeek = DayOfWeek.Monday, int offHours = 0)
	{
		DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(curDateTimeMi));
		int num = (int)dateTime.DayOfWeek;
		int num2 = (int)dayOfWeek - num;
		// Zero or less means the target weekday is today or already past, so the result moves into
		// the next week.
		if (num2 <= 0)
		{
			num2 += 7;
		}
		if (offHours > 24)
		{
			offHours = 24;
		}
		DateTime value = dateTime.AddDays((double)num2).Date.AddHours((double)offHours);
		return FaLaoHuHang.JiaFaLao(value.Ticks);
	}

	public DateTime GetNextDayOfWeekDate(DayOfWeek dayOfWeek = DayOfWeek.Monday, int offHours = 0)
	{
		return this.GetNextDayOfWeekDate(this.GetCurSvDateTime(), dayOfWeek, offHours);
	}

	public DateTime GetNextDayOfWeekDate(string curDateTimeMi, DayOfWeek dayOfWeek = DayOfWeek.Monday, int offHours = 0)
	{
		DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(curDateTimeMi));
		int num = (int)dateTime.DayOfWeek;
		int num2 = (int)dayOfWeek - num;
		if (num2 <= 0)
		{
			num2 += 7;
		}
		// Returns 00:00:01 on the target day.
		return dateTime.AddDays((double)num2).Date.AddSeconds(1.0);
	}

	public DateTime GetNextDate()
	{
		return this.GetNextDate(this.GetCurSvDateTime());
	}

	public DateTime GetNextDate(string curDateTimeMi)
	{
		// Returns 00:00:01 on the day after the given time.
		return new DateTime(FaLaoHuHang.JieFaLaoChang(curDateTimeMi)).AddDays(1.0).Date.AddSeconds(1.0);
	}

	public string GetNextMonthDate(int DayOfMonth = 1, double offHours = 0.0)
	{
		return this.GetNextMonthDate(this.GetCurSvDateTime(), DayOfMonth, offHours);
	}

	public string GetNextMonthDate(string curDateTimeMi, int DayOfMonth = 1, double offHours = 0.0)
	{
		DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(curDateTimeMi));
		// Moves back to day 1 and then forward one month. On the 31st, AddDays(-30) gives the 1st,
		// and AddMonths(1) gives the 1st of next month.
		DateTime monthStart = dateTime.AddDays((double)(1 - dateTime.Day)).AddMonths(1).Date;
		if (DayOfMonth > 28)
		{
			// Length of the target month, so asking for day 31 in a 30-day month gives day 30.
			int daysInMonth = monthStart.AddMonths(1).Subtract(monthStart).Days;
			if (DayOfMonth > daysInMonth)
			{
				DayOfMonth = daysInMonth;
			}
		}
		if (offHours >= 24.0)
		{
			// Capped below a full day so the result stays on the chosen date.
			offHours = 23.99;
		}
		return FaLaoHuHang.JiaFaLao(monthStart.AddDays((double)(DayOfMonth - 1)).AddHours(offHours).Ticks);
	}

	private static JinxServerTimeServiceImpl _sharedInstance;

	private static CultureInfo _cultureInfo;

	private JinxHttpPost httpGetServerTime;

	/// <summary>
	/// Server milliseconds minus the local elapsed-time baseline; GetCurSvTimebyms adds it to its
	/// elapsed time.
	/// </summary>
	private long _diff_ms;

	/// <summary>
	/// Milliseconds from device UTC to the parsed server time, set only by the date-string path;
	/// zero means unset.
	/// </summary>
	private long _diff_ms_tz;

	private Action<bool> m_callFunc;

	/// <summary>
	/// Seconds between automatic re-syncs.
	/// </summary>
	private float time_check_second = 300f;

	/// <summary>
	/// Countdown that Update decrements; below zero it is off.
	/// </summary>
	private float time_curr_check = -1f;

	private DateTime ServerNowTime = DateTime.Now;

	private DateTime TongBuLocalNowTime = DateTime.Now;

	/// <summary>
	/// Unix epoch, used as zero for every timestamp conversion here.
	/// </summary>
	private static DateTime timeStampStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
}
