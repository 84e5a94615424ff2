/*
 * Waits in once-per-second server-time ticks until a set end time, then runs a stored callback
 * once and stops, with no display. Enabling the object or calling StartRefreshDaoJiShi restarts
 * the coroutine, which is started by name.
 */
using System;
using System.Collections;
using UnityEngine;

public class DaoJishiToolNoLabel : MonoBehaviour
{
	private Action TimeUpDoCallBack;

	private DateTime endTime;

	private string nowTime => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();

	private void OnEnable()
	{
		StopCoroutine("RefreshEventPanelTimeInfo");
		StartCoroutine("RefreshEventPanelTimeInfo");
	}

	public void StartRefreshDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
	{
		endTime = _endtime;
		TimeUpDoCallBack = _TimeUpDoCallBack;
		if (isActiveAndEnabled)
		{
			StopCoroutine("RefreshEventPanelTimeInfo");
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
		DateTime nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.nowTime));
		while (!isClosed)
		{
			nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.nowTime));
			// Truncated to whole seconds, so under one second left counts as reached; an end time
			// that was never set is already past.
			if ((int)(endTime - nowTime).TotalSeconds <= 0)
			{
				isClosed = true;
			}
			if (isClosed && TimeUpDoCallBack != null)
			{
				TimeUpDoCallBack();
				// Cleared so the callback cannot run twice; the loop then ends after one more
				// wait.
				TimeUpDoCallBack = null;
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
