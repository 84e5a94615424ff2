/*
 * Opens and closes the Elephont event page. ShowHuoDong resets and initialises each sub-window
 * before the base class shows the page. It then may pop up the JuanZeng window and starts the
 * event countdown to the data manager's end time. The page switches between the YuLan and GuaJiang
 * tabs by moving the two managers and playing the RenLang effect. Closing first settles a pending
 * Jiang reward, then the sub-windows unregister their data listeners and the base close runs.
 */
using System;
using UnityEngine;
/// <summary>
/// 象天象局活动的管理器
/// </summary>
public class ElephontEventManager : HuoDongManagerBase
{
	[SerializeField] ElephontJuanZengWindow JuanZengWindow;
	[SerializeField] ElephontGetChuiZiWindow GetChuiZiWindow;
	[SerializeField] ElephontJiangListManager jiangListManager;
	[SerializeField] ElephontYuLanManager yuLanManager;
	[SerializeField] YeQianUIView yuLanBtn;
	[SerializeField] YeQianUIView guaJiangBtn;
	[SerializeField] DaoJishiTool eventDaoJiShi;
	[SerializeField] RenLangTeXiao RenLangMove;
	[SerializeField] KvWindow kvWindow;

	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}
    protected override string mEventBgmName => "Bgm_Yr2024";  //背景音乐

    #region 显示活动
    public override void ShowHuoDong(Action onShowWindow, Action onCloseWindow)
	{
		InitEvent();
		base.ShowHuoDong(onShowWindow, onCloseWindow);

		ShowJuanZengWindow();

		// Runs only when a countdown is assigned.
		if (eventDaoJiShi != null)
		{
			eventDaoJiShi.enabled = true;
			eventDaoJiShi.StartRefreshDaoJiShi(dataManager.GetEndTime(), null);
			eventDaoJiShi.gameObject.SetActive(true);
		}
	}
	#endregion

	#region 关闭活动
	protected override void CloseWindow()
	{
		void RealCloseWindow()
		{
			jiangListManager.OnCloseEvent();
			GetChuiZiWindow.OnCloseEvent();
			yuLanManager.OnCloseEvent();
			base.CloseWindow();
		}

		// With a cell still pending, the reward check runs first and RealCloseWindow runs only
		// from its completion callback. The static is cleared right away here as well as inside
		// that callback.
		if (ElephontJiangItemUIViewModel.IsOnPlayingAnimation != null)
		{
			ElephontJiangItemUIViewModel.IsOnPlayingAnimation.CheckNeedFaJiang(RealCloseWindow);
			ElephontJiangItemUIViewModel.IsOnPlayingAnimation = null;
		}
		else
		{
			RealCloseWindow();
		}

	}
	#endregion

	#region 私有方法
	/// <summary>
	/// The windows are hidden and reset before their Init calls register data listeners.
	/// ShowYuLanPage runs last, so the page always opens on the YuLan tab.
	/// </summary>
	void InitEvent()
	{
		JuanZengWindow.gameObject.SetActive(false);
		GetChuiZiWindow.gameObject.SetActive(false);

		yuLanManager.gameObject.SetActive(true);
		jiangListManager.gameObject.SetActive(true);

		kvWindow.ShowGobjWindow(false);

		JuanZengWindow.InitJuanZengWindow();

		jiangListManager.InitListManager();

		yuLanManager.InitYuLanManager();

		GetChuiZiWindow.InitWindow();

		guaJiangBtn.SetClickCB(ShowGuaJiangPage);

		yuLanBtn.SetClickCB(ShowYuLanPage);

		ShowYuLanPage();
	}

	void ShowGuaJiangPage()
	{
		yuLanManager.HideYuLanManger();
		jiangListManager.ShowYuLanManger();
		guaJiangBtn.SetYeQianOnChoose(true);
		yuLanBtn.SetYeQianOnChoose(false);

		RenLangMove.DoPlayGogo();
	}

	void ShowYuLanPage()
	{
		yuLanManager.ShowYuLanManger();
		jiangListManager.HideYuLanManger();
		guaJiangBtn.SetYeQianOnChoose(false);
		yuLanBtn.SetYeQianOnChoose(true);

		RenLangMove.DoPlayEnd();
	}

	void OnClickGetFree()
	{
		GetChuiZiWindow.ShowGetChuiZiWindow(SetAndroidBackBtn);
	}

	/// <summary>
	/// The JuanZeng window pops up only when the data manager allows it, and its back button
	/// handling is passed as the close callback.
	/// </summary>
	void ShowJuanZengWindow()
	{
		if (dataManager.CanPopupJuanZengWindow())
		{
			JuanZengWindow.ShowJuanZengWindow(SetAndroidBackBtn);
		}
	}

	void ShowKvWin()
	{
		kvWindow.ShowWindow(SetAndroidBackBtn);
	}

	#endregion
}
