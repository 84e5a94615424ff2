/*
 * Popup for claiming the daily free ChuiZi. It shows one of two markers depending on the JuanZeng
 * flag, and on confirm it asks the data manager to record today's claim. InitWindow and
 * OnCloseEvent register and unregister the same handler. The close callback given when the window
 * is shown runs only after a successful claim.
 */
using System;
using UnityEngine;

public class ElephontGetChuiZiWindow : MonoBehaviour
{
	[SerializeField] GameObject gobjZero;
	[SerializeField] GameObject gobjPlus;

	Action mOnCloseWindow;

	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	void SetIsBuyJuanZeng(bool isBuy)
	{
		gobjZero.SetActive(!isBuy);
		gobjPlus.SetActive(isBuy);
	}

	public void InitWindow()
	{
		dataManager.RegisterIsBuyJuanZengEvent(SetIsBuyJuanZeng, -1, true);
	}

	public void OnCloseEvent()
	{
		dataManager.UnregisterIsBuyJuanZengEvent(SetIsBuyJuanZeng);
	}

	#region 显示界面
	public void ShowGetChuiZiWindow(Action onCloseWindow)
	{
		mOnCloseWindow = onCloseWindow;
		gameObject.SetActive(true);
	}
	#endregion

	void ClickComfirm()
	{
		// When TodayGetFree returns false, the window stays open and a localized popup is shown
		// instead.
		if (dataManager.TodayGetFree(true))
		{
			gameObject.SetActive(false);
			mOnCloseWindow?.Invoke();
		}
		else
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinRiYiLingQu");
		}
	}
}
