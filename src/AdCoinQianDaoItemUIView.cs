/*
 * Renders one day cell of a sign-in grid in three alternative looks (future, today and done), each
 * with its own root object, count label and day label. The text setters write the same text into
 * all three label sets, so whichever root is active already shows current values. The Show methods
 * only toggle roots; the view model decides which one is visible.
 */
using BrireRel;
using UnityEngine;

public class AdCoinQianDaoItemUIView : ViewBase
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
		// A count of 5 renders as "x5".
		string text = $"x{count}";
		LabCountDone.SetTextEx(text);
		LabCountToday.SetTextEx(text);
		LabCountFuture.SetTextEx(text);
	}

	public void SetLabDay(int count)
	{
		// The localized template is looked up on every call, and count is substituted into its
		// format placeholder.
		string text = string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex"), count);
		LabDayDone.SetTextEx(text);
		LabDayToday.SetTextEx(text);
		LabDayFuture.SetTextEx(text);
	}

	public void ShowGobjDone(bool show)
	{
		GobjDone.SetActiveEx(show);
	}

	public void ShowGobjToday(bool show)
	{
		GobjToday.SetActiveEx(show);
	}

	public void ShowGobjTodayDone(bool show)
	{
		// Toggles only the completed mark inside the today root, independently of ShowGobjToday.
		GobjTodayDone.SetActiveEx(show);
	}

	public void ShowGobjFuture(bool show)
	{
		GobjFuture.SetActiveEx(show);
	}
}
