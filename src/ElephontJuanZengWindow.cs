/*
 * JuanZeng popup with a buy view, an intro view and a close confirmation. InitJuanZengWindow
 * resets each part to the buy view and hands OnBuyJuanZengSuccess to the buttons, so any purchase
 * swaps the buy view for the intro view. Closing takes two steps: CloseWindow hides the buttons
 * and shows the confirmation, ComfirmCloseWindow hides the window and runs the stored callback,
 * and ConcelCloseWindow restores the buttons.
 */
using System;
using UnityEngine;

public class ElephontJuanZengWindow : MonoBehaviour
{
	[SerializeField] GameObject gobjBuyWindow;
	[SerializeField] GameObject gobjIntroWindow;
	[SerializeField] ElephontJuanZengBtnList btnList;
	[SerializeField] GameObject gobjComfirmWindow;
	[SerializeField] GameObject gobjCloseBtn;

	Action mOnCloseWindow;

	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	#region 外部调用
	public void InitJuanZengWindow()
	{
		gobjBuyWindow.SetActive(true);
		gobjIntroWindow.SetActive(false);
		btnList.gameObject.SetActive(true);
		gobjComfirmWindow.SetActive(false);
		gobjCloseBtn.SetActive(true);

		btnList.InitJuanZengBtn(OnBuyJuanZengSuccess);
	}

	public void ShowJuanZengWindow(Action onCloseWindow)
	{
		mOnCloseWindow = onCloseWindow;
		gameObject.SetActive(true);
		// Records the popup with the data manager each time the window is shown.
		dataManager.PopupJuanZengWindow();
    }
	#endregion

	void OnBuyJuanZengSuccess()
	{
		gobjBuyWindow.SetActive(false);
		gobjIntroWindow.SetActive(true);
	}

	void CloseWindow()
	{
		btnList.gameObject.SetActive(false);
		gobjComfirmWindow.SetActive(true);
		gobjCloseBtn.SetActive(false);
	}

	void ComfirmCloseWindow()
	{
		gameObject.SetActive(false);
		mOnCloseWindow?.Invoke();
	}

	void ConcelCloseWindow()
	{
		btnList.gameObject.SetActive(true);
		gobjComfirmWindow.SetActive(false);
		gobjCloseBtn.SetActive(true);
	}
}
