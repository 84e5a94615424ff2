/*
 * Runs a timed weapon sale window. ShowWindow loads the prefab under a parent while a busy
 * indicator shows, then preselects the manager's first weapon, wires the list callbacks, sets the
 * price label, the countdown and the back button. Item clicks change the selection and play its
 * audio. A purchase goes through the billing service, is checked against the configured fee, then
 * counted, rewarded, and the window either closes or refreshes. CloseWindow is the exit for
 * timeout, back button and sold-out cases.
 */
using System;
using System.Collections.Generic;
using Bridge;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class WeaponOptionalSaleWindow : MonoBehaviour
{
	[SerializeField]
	private WeaponOptionalSaleList m_WeaponOptionalSaleList;

	[SerializeField]
	private BuyButtonUIView ZhiGouBuyBtn;

	[SerializeField]
	private DaoJishiTool DaoJishi;

	[SerializeField]
	private UILabel labLessTimes;

	private int curDetailViewDataId = -1;

	private ZuoLuoData OnChoosedZuoLuo;

	private Action CloseWindowCallBack;

	private AudioService audioService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}

	public static void ShowWindow(Transform parent, Action onShowWindow, Action onCloseWindow)
	{
		JinxCommonPopup.JuhuaShow();
		parent.AddChildEx<WeaponOptionalSaleWindow>("UI/ZuoLuoOptionalSale/WeaponOptionalSaleWindow", delegate(WeaponOptionalSaleWindow item)
		{
			JinxCommonPopup.JuhuaHide();
			if (onShowWindow != null)
			{
				onShowWindow();
			}
			item.ShowWeaponOptionalSaleWindow(onCloseWindow);
		});
	}

	private void ShowWeaponOptionalSaleWindow(Action onCloseWindow)
	{
		// Static flag shared with all item views; it is set back to false in CloseWindow.
		IZBItemUIViewModelBase.CanLoadItemModel = true;
		CloseWindowCallBack = onCloseWindow;
		// GetZuoLuoDatas must not be empty. The first weapon starts selected, and
		// curDetailViewDataId mirrors it so that clicking it again changes nothing.
		OnChoosedZuoLuo = SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetZuoLuoDatas()[0];
		curDetailViewDataId = OnChoosedZuoLuo.UniqueIdInt;
		m_WeaponOptionalSaleList.InitList();
		m_WeaponOptionalSaleList.SetOnClickPartItem(OnClickWeaponItem);
		m_WeaponOptionalSaleList.OnClickTryButton = OnClickTryButton;
		m_WeaponOptionalSaleList.CheckOnChooseCallBack = CheckItemOnChoose;
		m_WeaponOptionalSaleList.CheckOnEquipedCallBack = CheckItemOnEquiped;
		m_WeaponOptionalSaleList.SetIsShowing(true);
		string productId = "HOLIDAYSALE_YINGHUO_CUXIAO";
		// One second is added here and another at the SetDaoJiShi call, so an end time of 12:00:00
		// times out at 12:00:02.
		DateTime endTime = SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetEndTime().AddSeconds(1.0);
		ZhiGouBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(productId, "0"));
		SetDaoJiShi(endTime.AddSeconds(1.0), CloseWindow);
		SetBackBtnToCloseWindow();
		RfreshLeftTimes();
	}

	private void RfreshLeftTimes()
	{
		labLessTimes.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFormatLanguage("WuQiCuXiaoXuanGou02", SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetLessBuyTimes()));
	}

	private void SetBackBtnToCloseWindow()
	{
		AlneNorADManager.SetonClickAndBackBth(CloseWindow);
	}

	private void OnClickTryButton(ZuoLuoData obj)
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowTryWeaponWindow(obj, SetBackBtnToCloseWindow);
	}

	private void OnClickWeaponItem(WeaponOptionalSaleItemViewModel partItem)
	{
		ZuoLuoData curPart = partItem.CurPart;
		JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAllWeaponAudio();
		bool isOwnForSort = curPart.IsOwnForSort;
		// A UIAudio of "0" means no clip, so the BGM volume is restored to 1 instead. A
		// DailyCoffe-unlocked weapon plays only once it is owned.
		if (curPart.UIAudio != "0")
		{
			if (curPart.UnlockConfig.UnlockType != ItemUnlockType.DailyCoffe || isOwnForSort)
			{
				audioService.PlayWeaponUIAudioDelayResuceBGM(curPart.UIAudio, curPart.UIAudioVolume);
			}
		}
		else
		{
			audioService.SetUIBGMVolume(1f);
		}
		// Audio still plays on a repeat click; only the selection change is skipped.
		if (curDetailViewDataId >= 0 && curDetailViewDataId == curPart.UniqueIdInt)
		{
			return;
		}
		curDetailViewDataId = curPart.UniqueIdInt;
		// Passes the old id and then the new one, so the list can clear one item and mark the
		// other. OnChoosedZuoLuo must update after this call.
		m_WeaponOptionalSaleList.SetItemToChoose(OnChoosedZuoLuo.UniqueIdInt, curPart.UniqueIdInt);
		OnChoosedZuoLuo = curPart;
	}

	private void CheckItemOnChoose(WeaponOptionalSaleItemViewModel zuoLuoItem)
	{
		zuoLuoItem.SetPartOnChoose(IsOnChoose(zuoLuoItem.CurPart));
	}

	private void CheckItemOnEquiped(WeaponOptionalSaleItemViewModel zuoLuoItem)
	{
		// Items in this window never show as equipped.
		zuoLuoItem.SetPartOnEquiped(false);
	}

	private bool IsOnChoose(ZuoLuoData zuoluo)
	{
		if (OnChoosedZuoLuo == null)
		{
			return false;
		}
		return OnChoosedZuoLuo.Equals(zuoluo);
	}

	private void CloseWindow()
	{
		// The callback runs before Destroy; Unity defers Destroy to the end of the frame, so the
		// lines after it still run.
		IZBItemUIViewModelBase.CanLoadItemModel = false;
		if (CloseWindowCallBack != null)
		{
			CloseWindowCallBack();
		}
		UnityEngine.Object.Destroy(base.gameObject);
		GuidePanleSFX.StopALLNoise = false;
		if (OnChoosedZuoLuo != null && OnChoosedZuoLuo.UIAudio != "0")
		{
			audioService.StopAudio(OnChoosedZuoLuo.UIAudio);
		}
	}

	private void OnBuySuccess()
	{
		base.gameObject.SetActive(true);
		// This is the callback for the closing reward page. It shows the window again, then closes
		// if no purchases remain or the first weapon is owned.
		if (SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetLessBuyTimes() <= 0 || SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetZuoLuoDatas()[0].IsOwnForSort)
		{
			CloseWindow();
		}
		else
		{
			m_WeaponOptionalSaleList.RefreshWrapIndex();
			m_WeaponOptionalSaleList.RefreshList();
			m_WeaponOptionalSaleList.ResetPanel();
			RfreshLeftTimes();
		}
	}

	private void ClickBuyButton()
	{
		if (OnChoosedZuoLuo == null || SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetLessBuyTimes() <= 0)
		{
			return;
		}
		if (OnChoosedZuoLuo.IsOwnForSort)
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("WuQiYiYongYouTip");
			return;
		}
		string saleType = "HOLIDAYSALE_YINGHUO_CUXIAO";
		JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleType, delegate(string msg)
		{
			LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(saleType);
			// A reward is given only when msg equals the goodsCode configured for this product;
			// otherwise the mismatch is reported and the purchase grants nothing.
			if (fee == null || !fee.goodsCode.Equals(msg))
			{
				GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleType + "===" + msg);
			}
			else
			{
				FlurryStatisticsGame.GaoChengGGetReward(msg, "WeaponOptionalSaleWindow", "ClickBuyButton");
				OnBuySuccess(true);
			}
		});
		// Logged when the purchase starts, before the billing callback runs.
		FlurryStatisticsGame.PurchaseInfo(saleType, "WeaponOptionalSaleWindow", "ClickBuyButton");
	}

	private void OnBuySuccess(bool isRMB)
	{
		FlurryStatisticsGame.ZhiFuSuccess(isRMB, OnChoosedZuoLuo.UniqueId);
		// The purchase count rises before the window hides behind the reward page. Passing
		// OnBuySuccess as an Action selects the parameterless overload, which later reopens the
		// window.
		SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.AddBuyTimes();
		base.gameObject.SetActive(false);
		List<JinxReward> list = new List<JinxReward>();
		list.Add(new JinxReward
		{
			rewardType = OnChoosedZuoLuo.UniqueId,
			rewardCount = 1
		});
		chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(list, OnBuySuccess, null, GetRewardWay.Normal);
	}

	private void SetDaoJiShi(DateTime endTime, Action onTimeOut)
	{
		// The countdown is optional; without it the window only closes through the back button or
		// a purchase.
		if (DaoJishi != null)
		{
			DaoJishi.enabled = true;
			DaoJishi.StartRefreshDaoJiShi(endTime, onTimeOut);
			DaoJishi.gameObject.SetActive(true);
		}
	}
}
