/*
 * Drives the NoAdGift bundle panel. OnInite fills the reward previews and prices and binds each
 * flag to a view setter, and AutoRefreshData then pushes ownership, buy-button and intro state
 * through those bindings. A purchase goes through the billing service and is checked against the
 * fee table; on success it builds a reward list and shows the reward page, and when that page is
 * closed it marks the bundle as got. Owners set callbacks and window mode beforehand, and a
 * windowed panel destroys itself when closed.
 */
using System;
using BrireRel;
using UnityEngine.SceneManagement;

[UnityEngine.RequireComponent(typeof(JinxMarketNoAdGiftUIView))]
public class JinxMarketNoAdGiftUIViewModel : ViewModeBase<JinxMarketNoAdGiftUIView>
{
	private BindableProperty<bool> isOwnFreeCoin = new BindableProperty<bool>(true, false);

	private BindableProperty<bool> isOwnRebrith = new BindableProperty<bool>(true, false);

	private BindableProperty<bool> isOwnBattle3 = new BindableProperty<bool>(true, false);

	private BindableProperty<bool> isGot = new BindableProperty<bool>(true, false);

	private BindableProperty<bool> isWindow = new BindableProperty<bool>(true, false);

	private BindableProperty<bool> canShowIntroBtn = new BindableProperty<bool>(true, false);

	private Action mOnCloseWindow;

	private Action mOnBuySuccess;

	private Action mOnClickBuyBtn;

	private Action mOnBuyFailed;

	protected override void OnInite()
	{
		// The counts 666, 888 and 1288 match the CJHeiDongBi amounts GrantNoAdGiftRewards gives
		// for an already-owned item, so each preview shows what an owner receives instead.
		mUIView.SetFreeCoinChangeReward("XinPian", AtlasTypes.Jinx_UI_Player0824, 666);
		mUIView.SetRebrithChangeReward("XinPian", AtlasTypes.Jinx_UI_Player0824, 888);
		mUIView.SetBattle3ChangeReward("XinPian", AtlasTypes.Jinx_UI_Player0824, 1288);
		mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString("NoAdHeJi", "300"));
		mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString("NoAdHeJi", "30"));
		mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString("NoAdHeJi", "30"));
		isOwnFreeCoin.AddEvent(mUIView.ShowFreeCoin, -1, true);
		isOwnRebrith.AddEvent(mUIView.ShowRebrith, -1, true);
		isOwnBattle3.AddEvent(mUIView.ShowBattle3, -1, true);
		isWindow.AddEvent(mUIView.ShowBg, -1, true);
		isGot.AddEvent(mUIView.SetIsGot, -1, true);
		canShowIntroBtn.AddEvent(mUIView.SetIntroBtnStatus, -1, true);
	}

	public override void AutoRefreshData()
	{
		base.AutoRefreshData();
		isOwnFreeCoin.Value = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().IsNoADsFreeCoin();
		isOwnRebrith.Value = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsRebirth;
		isOwnBattle3.Value = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsGameOver3timeRewardNoAD;
		RefreshBuyButtonStatus();
		// Each refresh clears the got state, so the buy button reappears until a new purchase
		// completes.
		isGot.Value = false;
		// Intro buttons appear only when the active scene is named SC_Home.
		canShowIntroBtn.Value = SceneManager.GetActiveScene().name == "SC_Home";
	}

	public void RefreshBuyButtonStatus()
	{
		// Passing false means DianQuan is never offered from here; the billing flag picks between
		// DouZuan and ZhiGou.
		mUIView.SetBuyButtonStatus(false, JinxBillingService.IsPayForDouZuan);
	}

	public void SetIsGot(bool _isGot)
	{
		isGot.Value = _isGot;
	}

	private void ClickBuyButton()
	{
		mOnClickBuyBtn?.Invoke();
		PurchaseNoAdGift("");
	}

	public void SetIsWindow(bool _isWindow)
	{
		isWindow.Value = _isWindow;
		if (_isWindow)
		{
			// In window mode CloseWindow is handed to AlneNorADManager, so its click-and-back
			// handling closes this panel.
			AlneNorADManager.SetonClickAndBackBth(CloseWindow);
		}
	}

	public void SetOnCloseWindowCallBack(Action onCloseWindow)
	{
		mOnCloseWindow = onCloseWindow;
	}

	public void SetOnBuySuccessCallBack(Action onBuySuccess)
	{
		mOnBuySuccess = onBuySuccess;
	}

	public void SetPayFunc(Action onClickBuyBtn, Action onBuyFailed)
	{
		mOnClickBuyBtn = onClickBuyBtn;
		mOnBuyFailed = onBuyFailed;
	}

	public void CloseWindow()
	{
		// The panel is hidden first, then the owner is notified, then the object is destroyed; the
		// callback still sees a live object, because Unity destroys it at the end of the frame.
		HideView();
		mOnCloseWindow?.Invoke();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ShowFreeCoinIntro()
	{
		string language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ItemInfo_ShowName_NoAds_Freecoins");
		string language2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ItemInfo_InfoDetail_NoAds_Freecoins");
		JinxCommonPopup.jinxCommonPopupInstance.ShowSaleItemInfoWindow("FreecoinNoad", AtlasTypes.Shop, language, language2);
	}

	private void ShowRebrithIntro()
	{
		string language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ItemInfo_ShowName_NoAds_Rebirth");
		string language2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ItemInfo_InfoDetail_NoAds_Rebirth");
		JinxCommonPopup.jinxCommonPopupInstance.ShowSaleItemInfoWindow("rebirth_Noad", AtlasTypes.Shop, language, language2);
	}

	private void ShowBattle3Intro()
	{
		string language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ItemInfo_ShowName_NoAds_Battlex3");
		string language2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ItemInfo_InfoDetail_NoAds_Battlex3");
		JinxCommonPopup.jinxCommonPopupInstance.ShowSaleItemInfoWindow("x3_Noad", AtlasTypes.Shop, language, language2);
	}

	private void PurchaseNoAdGift(string dianQuanMsg = "")
	{
		JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB("NoAdHeJi", delegate(string msg)
		{
			LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee("NoAdHeJi");
			// A success callback is accepted only when a fee entry for NoAdHeJi exists and its
			// goodsCode equals the returned message; otherwise the failure popup shows, but
			// mOnBuyFailed is not invoked.
			if (fee == null || !fee.goodsCode.Equals(msg))
			{
				GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===NoAdHeJi===" + msg);
				JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
			}
			else
			{
				FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxMarKetCoinSaleBth", "ClickBuyButton");
				GrantNoAdGiftRewards();
			}
		}, delegate
		{
			// This billing failure path is the only place mOnBuyFailed is called.
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
			mOnBuyFailed?.Invoke();
		});
		// This is logged right after the purchase request is issued, whatever its outcome.
		FlurryStatisticsGame.PurchaseInfo("NoAdHeJi", "JinxMarketNoAdGiftUIViewModel", "ClickBuyButton");
	}

	private void GrantNoAdGiftRewards()
	{
		// Each of the three items adds one reward: the item itself with count 1 if it is not yet
		// owned, or CJHeiDongBi if it is. A player owning only rebirth gets noadsfreecoin x1,
		// CJHeiDongBi x888 and noadsGameOver x1.
		System.Collections.Generic.List<JinxReward> list = new System.Collections.Generic.List<JinxReward>();
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().IsNoADsFreeCoin())
		{
			list.Add(new JinxReward
			{
				rewardType = "CJHeiDongBi",
				rewardCount = 666
			});
		}
		else
		{
			list.Add(new JinxReward
			{
				rewardType = "noadsfreecoin",
				rewardCount = 1
			});
		}
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsRebirth)
		{
			list.Add(new JinxReward
			{
				rewardType = "CJHeiDongBi",
				rewardCount = 888
			});
		}
		else
		{
			list.Add(new JinxReward
			{
				rewardType = "noadsrebirth",
				rewardCount = 1
			});
		}
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsGameOver3timeRewardNoAD)
		{
			list.Add(new JinxReward
			{
				rewardType = "CJHeiDongBi",
				rewardCount = 1288
			});
		}
		else
		{
			list.Add(new JinxReward
			{
				rewardType = "noadsGameOver",
				rewardCount = 1
			});
		}
		// The panel stays hidden while the reward page is up and is shown again in its callback.
		// That callback sets isGot so the got marker replaces the buy button, fires the success
		// callback and closes a windowed panel.
		mUIView.DoHide();
		chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(list, delegate
		{
			mUIView.DoShow();
			isGot.Value = true;
			mOnBuySuccess?.Invoke();
			if (isWindow.Value)
			{
				CloseWindow();
			}
		}, null, GetRewardWay.Normal);
	}
}
