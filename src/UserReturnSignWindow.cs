/*
 * Shows the returning-user sign-in popup. The static ShowWindow loads the "UI/PlayerBackWin"
 * prefab under the given parent with a loading indicator. The instance ShowWindow then starts the
 * sign event, builds the day items and the three preview items, sets the claim buttons and starts
 * a countdown that closes the window at event end. Previews open a model display that cycles
 * through indexes 0 to 2. Closing destroys the window object, so each showing loads a new
 * instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserReturnSignWindow : WindowManagerBase
{
	[SerializeField]
	private GameObject GobjGetBtn;

	[SerializeField]
	private GameObject GobjGotBtn;

	[SerializeField]
	private DaoJishiTool daoJiShiTool;

	[SerializeField]
	private List<UserReturnSignDayUIViewModel> QianDaoItemVMs;

	[SerializeField]
	private List<UserReturnSign7DayUIViewModel> Sign7DayVMs;

	[SerializeField]
	private GameObject m_ShanZhiReward;

	[SerializeField]
	private GameObject m_NormalReward;

	private UserReturnSignDayUIViewModel TodayItemVM;

	public static void ShowWindow(Transform parent, Action onShowWindow, Action onCloseWindow)
	{
		JinxCommonPopup.JuhuaShow();
		ViewBaseEx.AddChildEx(parent, "UI/PlayerBackWin", delegate(UserReturnSignWindow item)
		{
			// Hides the loading indicator before running the caller's callback and showing the
			// window.
			JinxCommonPopup.JuhuaHide();
			onShowWindow?.Invoke();
			item.ShowWindow(onCloseWindow);
		});
	}

	public override void ShowWindow(Action onCloseWindow, params object[] args)
	{
		BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.StartSignEvent();
		for (int i = 0; i < QianDaoItemVMs.Count; i++)
		{
			// Days are numbered from 1. If several items report being today, the last one wins,
			// and TodayItemVM stays null if none does.
			if (QianDaoItemVMs[i].InitItem(i + 1))
			{
				TodayItemVM = QianDaoItemVMs[i];
			}
		}
		for (int j = 0; j < Sign7DayVMs.Count; j++)
		{
			Sign7DayVMs[j].InitItem(j,ClickYuLanButton);
		}
		// Shows either the claim button or the claimed button, based on whether today is already
		// signed.
		RefreshGetBtn(BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetTodayIsSign());
		base.ShowWindow(onCloseWindow, args);
		daoJiShiTool.enabled = true;
		// The countdown targets the event end plus one second and calls CloseWindow when it
		// expires.
		daoJiShiTool.StartRefreshDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("TIME_LEFT"), BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetSignEndTime().AddSeconds(1.0), CloseWindow);
		daoJiShiTool.gameObject.SetActive(value: true);

        // Once every ShanZhi reward has been obtained, the normal reward panel replaces the
        // ShanZhi panel.
        bool isShanZhi = BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.IsGetAllShanZhiReward();
        BrireRel.UIViewEx.SetActiveEx(m_ShanZhiReward, !isShanZhi);
        BrireRel.UIViewEx.SetActiveEx(m_NormalReward, isShanZhi);
    }

	private void RefreshGetBtn(bool isDone)
	{
		BrireRel.UIViewEx.SetActiveEx(GobjGetBtn, !isDone);
		BrireRel.UIViewEx.SetActiveEx(GobjGotBtn, isDone);
	}

	private void ClickGetButton()
	{
		// A failed sign closes the window instead of refreshing it.
		if (BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.Sign(out var rewards))
		{
			RefreshGetBtn(isDone: true);
			TodayItemVM?.SetTodayIsDone(isDone: true);
			chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards);
		}
		else
		{
			CloseWindow();
		}
	}

	private void ClickYuLanButton(int index)
	{
		// Each preview step calls back into this method, so the display controller is requested
		// again and reinitialized for the new index.
		JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async delegate(RoleModelDisplayController mRoleModelDisplayController)
		{
			ShanZhiData data = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(BrireRel.SingleTon<UserReturnEventManager>.ShareSingleTon.GetShanZhiId(index));
			BuildRoleModelInfo modelInfo = new BuildRoleModelInfo(data);
			// The model display must finish initializing before the model info and labels are set.
			await mRoleModelDisplayController.InitModelDisplay();
			mRoleModelDisplayController.SetRoleModelInfo(modelInfo);
			mRoleModelDisplayController.ShowGetButton(NeedShow: false);
			mRoleModelDisplayController.SetSuitName(data.EquipmentName);
			mRoleModelDisplayController.SetIcon("");
			mRoleModelDisplayController.SetIntro("");
			mRoleModelDisplayController.SetOnCloseWindow(SetBackBtn2CloseWindow);
			mRoleModelDisplayController.ShowModelDisplay(delegate
			{
				// The next and previous handlers change the captured index and wrap within 0 to 2.
				// For example, next from 2 gives 0 and previous from 0 gives 2.
				if (index >= 2)
				{
					index = 0;
				}
				else
				{
					index++;
				}
				ClickYuLanButton(index);
			}, delegate
			{
				if (index <= 0)
				{
					index = 2;
				}
				else
				{
					index--;
				}
				ClickYuLanButton(index);
			});
		});
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		// Destroys the object after the base close.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
