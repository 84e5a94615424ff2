/*
 * Shows a countdown on a UILabel, ticking once per second against server time until an end time,
 * then hides the label and runs an optional callback. StartRefreshDaoJiShi stores the end time,
 * callback and optional text prefix, then restarts the RefreshEventPanelTimeInfo coroutine.
 * OnEnable also restarts it, so a timer set while the object is inactive begins once it is
 * enabled. The coroutine is started and stopped by name because Unity's StopCoroutine(string) only
 * stops coroutines started with the string overload.
 */
using System;
using System.Collections;
using BrireRel;
using UnityEngine;

public class DaoJishiTool : MonoBehaviour
{
	private enum DaoJiShiShowType
	{
		HH,
		HH_MM,
		HH_MM_SS,
		MM_SS
	}

	[SerializeField]
	[CustomLabel("倒计时文本", 0f)]
	private UILabel LabLeftTime;

	[SerializeField]
	[CustomLabel("不使用天数来显示", 0f)]
	private bool NotUseDayFromat;

	[SerializeField]
	[CustomLabel("倒计时显示类型", 0f)]
	private DaoJiShiShowType daoJiShiShowType = DaoJiShiShowType.HH_MM_SS;

	private Action TimeUpDoCallBack;

	/// <summary>
	/// Set before the finish callback runs and cleared by StartRefreshDaoJiShi, so a callback that
	/// starts a new countdown keeps its new callback from being wiped.
	/// </summary>
	private bool isInvokedCloseCallback;

	private DateTime? endTime;

	private string _timeinfo;

	private string mRefreshTimeFormat = "";

	private string stringHour;

	private string stringMinute;

	private string stringSecond;

	private string stringDay;

	private int intHour;

	private int intDay;

	private int intMin;

	private int intSecond;

	private void Start()
	{
		if (LabLeftTime == null)
		{
			LabLeftTime = base.gameObject.transform.GetComponent<UILabel>();
		}
	}

	private string nowTime => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();

	private void OnEnable()
	{
		if (LabLeftTime == null)
		{
			LabLeftTime = base.gameObject.transform.GetComponent<UILabel>();
		}
		string methodName = "RefreshEventPanelTimeInfo";
		StopCoroutine(methodName);
		StartCoroutine(methodName);
	}

	public void StartRefreshDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
	{
		endTime = _endtime;
		isInvokedCloseCallback = false;
		TimeUpDoCallBack = _TimeUpDoCallBack;
		if (isActiveAndEnabled)
		{
			StopCoroutine("RefreshEventPanelTimeInfo");
			StartCoroutine("RefreshEventPanelTimeInfo");
		}
	}

	/// <summary>
	/// Shifts the end time by milliseconds, negative to shorten it; with no end time set, endTime
	/// stays null.
	/// </summary>
	public void AddEndTime(long haoMiao)
	{
		endTime = endTime?.AddMilliseconds(haoMiao);
	}

	public void StartRefreshDaoJiShi(string refreshTimeFormat, DateTime _endtime, Action _TimeUpDoCallBack)
	{
		mRefreshTimeFormat = refreshTimeFormat;
		StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
	}

	public void Pause(bool pause)
	{
		if (pause)
		{
			StopCoroutine("RefreshEventPanelTimeInfo");
		}
		else
		{
			StartCoroutine("RefreshEventPanelTimeInfo");
		}
	}

	private void OnDisable()
	{
		StopCoroutine("RefreshEventPanelTimeInfo");
	}

	private IEnumerator RefreshEventPanelTimeInfo()
	{
		bool isClosed = false;
		int leftTime = 0;
		while (!isClosed)
		{
			// The local name hides the property, hence this.nowTime; the converted value goes to
			// DateTime's ticks constructor.
			DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.nowTime));
			// Remaining time is truncated to whole seconds, so 0.9 s left counts as finished while
			// 1.9 s shows as 1; a null end time also finishes.
			if (endTime.HasValue && (int)(endTime.Value - nowTime).TotalSeconds > 0)
			{
				leftTime = (int)(endTime.Value - nowTime).TotalSeconds;
			}
			else
			{
				isClosed = true;
			}
			if (isClosed)
			{
				LabLeftTime.gameObject.SetActive(value: false);
				if (TimeUpDoCallBack != null)
				{
					isInvokedCloseCallback = true;
					TimeUpDoCallBack();
					if (isInvokedCloseCallback)
					{
						TimeUpDoCallBack = null;
					}
				}
			}
			else
			{
				string timeinfo = GetTimeinForm(leftTime);
				// The mRefreshTimeFormat prefix goes after the time when GameLanguageIP.isAR is
				// set, and before it otherwise.
				LabLeftTime.text = (GameLanguageIP.isAR ? (timeinfo + mRefreshTimeFormat) : (mRefreshTimeFormat + timeinfo));
				LabLeftTime.gameObject.SetActive(value: true);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private string GetTimeinForm(int senconds)
	{
		intHour = senconds / 3600;
		// From 48 hours up, unless NotUseDayFromat is set, only a day count is shown: 50 hours
		// gives 50 / 24 + 1 = 3 days.
		if (intHour >= 48 && !NotUseDayFromat)
		{
			intDay = intHour / 24 + 1;
			string stringDay_AR = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYS");
			stringDay = (GameLanguageIP.isAR ? (stringDay_AR + IntTool.ToStringEX(intDay)) : (IntTool.ToStringEX(intDay) + stringDay_AR));
			_timeinfo = stringDay;
		}
		else
		{
			intMin = senconds % 3600 / 60;
			intSecond = senconds % 60;
			if (intSecond < 0)
			{
				intSecond = 0;
			}
			if (daoJiShiShowType == DaoJiShiShowType.MM_SS)
			{
				// Hours fold into minutes here: 3725 s gives intHour 1, intMin 2, intSecond 5 and
				// the text "62:05".
				stringMinute = IntTool.ToStringEX(intHour * 60 + intMin, "D2");
				stringSecond = IntTool.ToStringEX(intSecond, "D2");
				_timeinfo = stringMinute + ":" + stringSecond;
			}
			else
			{
				stringHour = IntTool.ToStringEX(intHour, "D2");
				stringMinute = IntTool.ToStringEX(intMin, "D2");
				stringSecond = IntTool.ToStringEX(intSecond, "D2");
				// Any layout other than HH_MM_SS, including HH, shows hours and minutes only; 3725
				// s as HH_MM_SS gives "01:02:05".
				_timeinfo = ((daoJiShiShowType != DaoJiShiShowType.HH_MM_SS) ? (_timeinfo = stringHour + ":" + stringMinute) : (_timeinfo = stringHour + ":" + stringMinute + ":" + stringSecond));
			}
		}
		return _timeinfo;
	}
}
