/*
 * Coordinates the KaiJiang page. InitKaiJiangManager stores three outer callbacks and hides the
 * QuanPing UI. It then wires the normal manager to this class's private handlers and points the
 * back button at closing. Both StartShowKaiJiang overloads set GuidePanleSFX.ForceStopNoise,
 * activate the page and forward to the normal manager. Closing undoes these steps in reverse. The
 * QuanPing, tips and DingGui flows each get SetBackBtnToClosePage so the back button can be
 * pointed at closing again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class HeiDongKaiJiangManager : MonoBehaviour
{
	[SerializeField]
	private HeiDongQuanPingKaiJiangUIViewModel QuanPingKaiJiangUI;

	[SerializeField]
	private HeiDongNormalKaiJiangManager NormalKaiJiangManager;

	private Action mOnCloseKaiJiangPage;

	private Action<Action, Action> mShowHeiDongHuoBiBuZuTips;

	private Action<Action> mShowDingGuiPage;

	private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

	public void InitKaiJiangManager(Action onCloseKaiJiangPage, Action<Action, Action> showHeiDongHuoBiBuZuTips, Action<Action> showDingGuiPage)
	{
		mOnCloseKaiJiangPage = onCloseKaiJiangPage;
		mShowHeiDongHuoBiBuZuTips = showHeiDongHuoBiBuZuTips;
		mShowDingGuiPage = showDingGuiPage;
		QuanPingKaiJiangUI.HideView();
		NormalKaiJiangManager.InitKaiJiangManager(ClickCloseBtn, StartQuanPingKaiJiang, ShowHeiDongHuoBiBuZuTips, ShowDingGuiPage);
		NormalKaiJiangManager.SetActiveEx(active: true);
		SetBackBtnToClosePage();
	}

	private void SetBackBtnToClosePage()
	{
		QiXunADManager.SetonClickAndBackBth(ClickCloseBtn);
	}

	public void StartShowKaiJiang(HeiDongRewardLevel maxLevel, List<HeiDongKaiJiangRewardData> configs, Action onFinishInit)
	{
		// Set when the page opens and cleared only in ClickCloseBtn, so it stays on for the whole
		// time the page is open.
		GuidePanleSFX.ForceStopNoise = true;
		this.gameObject.SetActive(true);
		NormalKaiJiangManager.StartShowKaiJiang(maxLevel, configs, onFinishInit);
	}

	public void StartShowKaiJiang(HeiDongKaiJiangRewardData data, Action onFinishInit)
	{
		GuidePanleSFX.ForceStopNoise = true;
		this.gameObject.SetActive(true);
		NormalKaiJiangManager.StartShowKaiJiang(data, onFinishInit);
	}

	private void ClickCloseBtn()
	{
		// The page is deactivated and the flag cleared before the outer close callback runs.
		this.gameObject.SetActive(false);
		GuidePanleSFX.ForceStopNoise = false;
		HeiDongKaiJiangAnimaController.ShareKaiJiangAnimaManager.HideKaiJiangAnima();
		mOnCloseKaiJiangPage?.Invoke();
	}

	private void StartQuanPingKaiJiang(HeiDongKaiJiangRewardData data, Action onComfirmDaJiang)
	{
		// When the QuanPing flow confirms, the caller's callback runs first and the back button is
		// then pointed back at closing.
		QuanPingKaiJiangUI.StartQuanPingKaiJiang(data, delegate
		{
			onComfirmDaJiang?.Invoke();
			SetBackBtnToClosePage();
		});
	}

	private void ShowHeiDongHuoBiBuZuTips()
	{
		// Gives the outer tips both a way to close this page and a way to restore the back button.
		mShowHeiDongHuoBiBuZuTips?.Invoke(ClickCloseBtn, SetBackBtnToClosePage);
	}

	private void ShowDingGuiPage()
	{
		mShowDingGuiPage?.Invoke(SetBackBtnToClosePage);
	}
}
