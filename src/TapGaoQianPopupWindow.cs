/*
 * Review-style popup built on HaoPingWindowBase. Showing it records the configured tag as the
 * current popup tag. The jump action opens a configured URL.
 */
using System;
using UnityEngine;

public class TapGaoQianPopupWindow : HaoPingWindowBase
{
	public static string NeedPopTag => GameGate.sharedInstance.getCfgValStr("TapGaoQianTag");

	public static string CurPopTag => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCurPopupTapGaoQianTag();

	public void ShowTapGaoQianPopupWindow(Action closeWindowCallback, Action onClickJumpCallback)
	{
		// The tag is stored before the window initializes, so CurPopTag reports NeedPopTag
		// afterward.
		JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCurPopupTapGaoQianTag(NeedPopTag);
		InitWindow(closeWindowCallback, onClickJumpCallback);
		base.gameObject.SetActive(value: true);
	}

	protected override void RealJumpToPingJia()
	{
		string cfgValStr = GameGate.sharedInstance.getCfgValStr("TapGaoQianUrl");
		Debug.Log("url===" + cfgValStr);
		// If the config has no URL, the jump does nothing beyond the log.
		if (!string.IsNullOrEmpty(cfgValStr))
		{
			Application.OpenURL(cfgValStr);
		}
	}
}
