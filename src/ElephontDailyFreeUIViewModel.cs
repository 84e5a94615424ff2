/*
 * Binds the daily free panel to the data manager: the JuanZeng flag drives the bonus label, and
 * the can-get-free flag drives the button. When nothing can be claimed, it starts a countdown to
 * the server's next date. The end of that countdown calls RefreshCanGetFree, which asks the data
 * manager to re-evaluate the flag.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(ElephontDailyFreeUIView))]
public class ElephontDailyFreeUIViewModel : ViewModeBase<ElephontDailyFreeUIView>
{
	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	#region 外部调用
	public void RefreshCanGetFree()
	{
		dataManager.RefreshCanGetFree();
	}
	#endregion

	protected override void OnInite()
	{
		base.OnInite();

		dataManager.RegisterIsBuyJuanZengEvent(mUIView.SetIsBuyJuanZeng, -1, true);
		dataManager.RegisterCanGetFreeEvent(OnChangeCanGetFree, -1, true);
	}

	#region 外部调用
	public void OnCloseEvent()
	{
		dataManager.UnregisterIsBuyJuanZengEvent(mUIView.SetIsBuyJuanZeng);
		dataManager.UnregisterCanGetFreeEvent(OnChangeCanGetFree);
	}
	#endregion

	/// <summary>
	/// Only the not-claimable case starts a countdown. A claimable state just shows the button.
	/// </summary>
	void OnChangeCanGetFree(bool canGetFree)
	{
		mUIView.SetCanGetFree(canGetFree);
		if (!canGetFree)
		{
			mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshCanGetFree);
		}
	}
}
