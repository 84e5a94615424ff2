/*
 * Keeps three currency labels in step with their data sources. InitHuoBiManager subscribes each
 * label setter to a count-change event, and registers OnDestroyEvent to remove those same
 * subscriptions later. Each setter writes the received count straight into its label. The buy
 * click opens the voucher sale window and passes a callback that forwards to the stored close-page
 * action.
 */
using System;
using BrireRel;
using UnityEngine;

public class HeiDongHuoBiManager : MonoBehaviour
{
	[SerializeField]
	private UILabel labHeiDongCoinCount;

	[SerializeField]
	private UILabel labHeiDongExchangeCoinCount;

	[SerializeField]
	private UILabel labDianQuanCount;

	private Action mSetBackBtnToClosePage;

	public void InitHuoBiManager()
	{
		QiaoYeBiManager.RegisterUI2DianJuanCount(SetDianQuanCount, defalutCall: true);
		HeiDongDataManager.RegisterHeiDongCoinCountEvent(SetLabHeiDongCoinCount);
		HeiDongDataManager.RegisterHeiDongExchangeCoinCountEvent(SetLabHeiDongExchangeCoinCount);
		// OnDestroyEvent must undo each registration above with the same method groups. Delegates
		// built from the same method on the same instance compare equal, so the unregister calls
		// match them.
		HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
	}

	private void OnDestroyEvent()
	{
		QiaoYeBiManager.UnregisterUI2DianJuanCount(SetDianQuanCount);
		HeiDongDataManager.UnregisterHeiDongCoinCountEvent(SetLabHeiDongCoinCount);
		HeiDongDataManager.UnregisterHeiDongExchangeCoinCountEvent(SetLabHeiDongExchangeCoinCount);
	}

	private void SetLabHeiDongCoinCount(int count)
	{
		this.labHeiDongCoinCount.SetTextEx(count);
	}

	private void SetLabHeiDongExchangeCoinCount(int count)
	{
		this.labHeiDongExchangeCoinCount.SetTextEx(count);
	}

	private void SetDianQuanCount(int count)
	{
		this.labDianQuanCount.SetTextEx(count);
	}

	private void OnClickBuyDianQuan()
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, SetBackBtnToClosePage);
	}

	private void SetBackBtnToClosePage()
	{
		// The null-conditional call turns the popup's callback into a no-op while no close-page
		// action is held.
		mSetBackBtnToClosePage?.Invoke();
	}
}
