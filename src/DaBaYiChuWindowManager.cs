/*
 * Shows a popup in one of two view variants, chosen by whether the current or the previous event
 * entry reports CanUpgradeCangKu, and routes that view's continue and close buttons back through
 * this class. ShowWindow stores the caller's two callbacks and then shows the view. ClickJiXu
 * calls CloseWindow first, so the close callback runs before the continue callback. Each callback
 * is cleared after it runs, so it fires at most once until ShowWindow stores a new one.
 */
using System;
using UnityEngine;

public class DaBaYiChuWindowManager : MonoBehaviour
{
	[SerializeField] GameObject                             window;
	[SerializeField] DaBaYiChuWindowUIViewModel CanUpgradeJieDian;
	[SerializeField] DaBaYiChuWindowUIViewModel CanNotUpgradeJieDian;
	
	System.Action OnClickJiXu;
	System.Action OnCloswWindow;
	
	private void Awake()
	{
		window.SetActive(false);
	}

	public void ShowWindow(bool isLastEvent,System.Action onClickJiXu,System.Action onCloswWindow,bool isYiChuPopup)
	{
		window.SetActive(true);
		// isLastEvent picks which event entry answers; true uses GetLastLimitHuoBiBattleRuKou.
		var CanUpgrade = isLastEvent        ? JinxServiceFactory.SharedJinxServiceFactory().GetLastLimitHuoBiBattleRuKou().CanUpgradeCangKu() : JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitHuoBiBattleRuKou().CanUpgradeCangKu();
		OnClickJiXu = onClickJiXu;
		OnCloswWindow = onCloswWindow;
		// Exactly one variant stays visible because the other is hidden first.
		if (CanUpgrade)
		{
			CanNotUpgradeJieDian.HideView();

			CanUpgradeJieDian.SetIsLastEvent(isLastEvent);
			CanUpgradeJieDian.SetOnClickJiXu(ClickJiXu);
			CanUpgradeJieDian.SetCloseWindow(CloseWindow);
			CanUpgradeJieDian.ShowLianXiBtn(isYiChuPopup);
			CanUpgradeJieDian.ShowView(true);
		}
		else
		{
			CanUpgradeJieDian.HideView();

			CanNotUpgradeJieDian.SetIsLastEvent(isLastEvent);
			CanNotUpgradeJieDian.SetOnClickJiXu(ClickJiXu);
			CanNotUpgradeJieDian.SetCloseWindow(CloseWindow);
			CanNotUpgradeJieDian.ShowLianXiBtn(isYiChuPopup);
			CanNotUpgradeJieDian.ShowView(true);

		}
		
		// Closing through AlneNorADManager runs the same CloseWindow path, so the close callback
		// is also cleared there.
		AlneNorADManager.SetonClickAndBackBth(CloseWindow);
	}

	void ClickJiXu()
	{
		CloseWindow();
		OnClickJiXu?.Invoke();
		OnClickJiXu = null;
	}

	void CloseWindow()
	{
		window.SetActive(false);
		OnCloswWindow?.Invoke();
		OnCloswWindow = null;
	}
}
