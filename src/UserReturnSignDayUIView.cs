/*
 * View for one daily sign-in cell with future, today and done node groups, each with its own count
 * and day labels.
 */
using BrireRel;
using UnityEngine;

public class UserReturnSignDayUIView : ViewBase
{
	[Header("未来节点")]
	[CustomLabel("父节点")]
	[SerializeField]
	private GameObject GobjFuture;

	[CustomLabel("数量文本")]
	[SerializeField]
	private UILabel LabCountFuture;

	[CustomLabel("天数文本")]
	[SerializeField]
	private UILabel LabDayFuture;

	[Header("今日节点")]
	[CustomLabel("父节点")]
	[SerializeField]
	private GameObject GobjToday;

	[CustomLabel("已完成标识")]
	[SerializeField]
	private GameObject GobjTodayDone;

	[CustomLabel("数量文本")]
	[SerializeField]
	private UILabel LabCountToday;

	[CustomLabel("天数文本")]
	[SerializeField]
	private UILabel LabDayToday;

	[Header("完成节点")]
	[CustomLabel("父节点")]
	[SerializeField]
	private GameObject GobjDone;

	[CustomLabel("数量文本")]
	[SerializeField]
	private UILabel LabCountDone;

	[CustomLabel("天数文本")]
	[SerializeField]
	private UILabel LabDayDone;

	public void SetLabCount(int count)
	{
		// All three groups get the same text, so whichever group is active is already up to date;
		// a count of 360 shows as x360.
		string arg = $"x{count}";
		UIViewEx.SetTextEx(LabCountDone, arg);
		UIViewEx.SetTextEx(LabCountToday, arg);
		UIViewEx.SetTextEx(LabCountFuture, arg);
	}

	public void SetLabDay(int count)
	{
		// The day text is the localized HoliDaySign_DayIndex format with the day number as its
		// argument.
		string arg = string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex"), count);
		UIViewEx.SetTextEx(LabDayDone, arg);
		UIViewEx.SetTextEx(LabDayToday, arg);
		UIViewEx.SetTextEx(LabDayFuture, arg);
	}

	public void ShowGobjDone(bool show)
	{
		UIViewEx.SetActiveEx(GobjDone, show);
	}

	public void ShowGobjToday(bool show)
	{
		UIViewEx.SetActiveEx(GobjToday, show);
	}

	public void ShowGobjTodayDone(bool show)
	{
		// The done mark sits inside the today group, so it is seen only while that group is
		// active.
		UIViewEx.SetActiveEx(GobjTodayDone, show);
	}

	public void ShowGobjFuture(bool show)
	{
		UIViewEx.SetActiveEx(GobjFuture, show);
	}
}
