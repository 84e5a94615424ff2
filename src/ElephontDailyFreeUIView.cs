/*
 * Renders the daily free panel: the bonus label, the claim button or the claimed marker, and a
 * countdown.
 */
using System;
using UnityEngine;
using BrireRel;

public class ElephontDailyFreeUIView : ViewBase
{
	[SerializeField] UILabel labFreeCount;
	[SerializeField] GameObject gobjBtn;
	[SerializeField] GameObject gobjGot;
	[SerializeField] DaoJishiTool daoJiShiTool;

	public void SetIsBuyJuanZeng(bool isBuy)
	{
		// Shows +3 when the JuanZeng flag is set and +2 otherwise.
		labFreeCount.SetTextEx(string.Format("+{0}", isBuy ? 3 : 2));
	}

	public void SetCanGetFree(bool canGet)
	{
		gobjBtn.SetActive(canGet);
		gobjGot.SetActive(!canGet);
	}

	/// <summary>
	/// Enables the countdown component and starts it before activating its object, passing the
	/// optional callback on to StartRefreshDaoJiShi.
	/// </summary>
	public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
	{
		daoJiShiTool.enabled = true;
		daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
		daoJiShiTool.gameObject.SetActive(true);
	}
}
