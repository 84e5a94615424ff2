/*
 * Runs the sign-in window. ShowWindow initializes every cell, remembers the cell that reports
 * today, sets the get/got buttons from the service and registers CloseWindow for back handling.
 * ClickGetButton signs today, then updates both the buttons and today's cell before showing the
 * reward.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class AdCoinQianDaoManager : MonoBehaviour
{
	[SerializeField]
	private GameObject GobjGetBtn;

	[SerializeField]
	private GameObject GobjGotBtn;

	[SerializeField]
	private List<AdCoinQianDaoItemUIViewModel> QianDaoItemVMs;

	private Action mOnCloseWindow;

	private AdCoinQianDaoItemUIViewModel TodayItemVM;

	public void ShowWindow(Action callBack)
	{
		mOnCloseWindow = callBack;
		for (int i = 0; i < QianDaoItemVMs.Count; i++)
		{
			// Day numbers are 1-based, so element i gets day i+1; with today index 3, element 2
			// becomes TodayItemVM.
			if (QianDaoItemVMs[i].InitItem(i + 1))
			{
				TodayItemVM = QianDaoItemVMs[i];
			}
		}
		RefreshGetBtn(AdCoinQianDaoService.ShareSingleTon.TodayIsDone());
		base.gameObject.SetActive(value: true);
		QiXunADManager.SetonClickAndBackBth(CloseWindow);
	}

	private void RefreshGetBtn(bool isDone)
	{
		GobjGetBtn.SetActiveEx(!isDone);
		GobjGotBtn.SetActiveEx(isDone);
	}

	private void ClickGetButton()
	{
		string text = AdCoinQianDaoService.ShareSingleTon.SignToday();
		// A null or empty result from SignToday closes the window without showing any reward.
		if (string.IsNullOrEmpty(text))
		{
			CloseWindow();
			return;
		}
		// Any exception in this block, including one from converting text into the count, closes
		// the window.
		try
		{
			JinxReward awardReward = new JinxReward
			{
				rewardType = "NotAdCoin",
				rewardCount = text.JieFaLaoZheng()
			};
			RefreshGetBtn(isDone: true);
			TodayItemVM.SetTodayIsDone(isDone: true);
			chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(awardReward, null);
		}
		catch (Exception)
		{
			CloseWindow();
		}
	}

	private void CloseWindow()
	{
		// The callback runs before the GameObject is destroyed.
		mOnCloseWindow?.Invoke();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
