/*
 * Drives the panel that shows how a LuFei item can be obtained. ShowUnlockUI must run first: it
 * stores the chosen item in CurGetWayChooseItem, which every click handler and the ad coroutine
 * read, and it picks the panel layout from the item's unlock type. The get buttons do not unlock
 * anything here: they pass the chosen ItemUnlockConfig to the callback set by IniteUnlockUI,
 * either the item's own config or the second way from the role service. A successful ad view goes
 * through a coroutine that animates the progress and grants the item once the stored ad count
 * reaches the price.
 */
using System;
using System.Collections;
using DG.Tweening;
using PreviewLabs;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LuFeiUnlockManager))]
public class LuFeiUnlockUIViewModel : BrireRel.ViewModeBase<LuFeiUnlockManager>
{
	/// <summary>
	/// Item whose ways of being obtained are on screen; it is set only by ShowUnlockUI.
	/// </summary>
	public ILuFeiItemUIViewModelBase CurGetWayChooseItem;

	/// <summary>
	/// Receives the unlock config the player chose; the click handlers skip the call when it is
	/// null.
	/// </summary>
	private System.Action<ItemUnlockConfig> mClickGetButton;

	/// <summary>
	/// Running ad-progress coroutine, kept so a new ad success can stop the old one before it
	/// finishes.
	/// </summary>
	private Coroutine watchTweenValue;

	private RoleService roleService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
		}
	}

	private AudioService audioService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}

	public void IniteUnlockUI(Action<ItemUnlockConfig> clickGetButton)
	{
		mClickGetButton = clickGetButton;
	}

	/// <summary>
	/// Only a Coin or Diamond second way replaces the "want quick get" button with the quick buy
	/// price; any other type, or no second way, leaves the panel as it is.
	/// </summary>
	private void ClickWantQuickGetButton()
	{
		ItemUnlockConfig quickGetConfig;
		if (roleService.GetSecondGetWay(CurGetWayChooseItem.CurBaseData.GoodListID, out quickGetConfig))
		{
			switch (quickGetConfig.UnlockType)
			{
				case ItemUnlockType.Coin:
				case ItemUnlockType.Diamond:
					mUIView.ShowGobjWantQuickGetButton(false);
					mUIView.ShowQuickBuyGet(quickGetConfig.TypeSpriteName, quickGetConfig.AtlasType, quickGetConfig.UIUnlockCost);
					break;
			}
		}
	}

	/// <summary>
	/// Sends the item's second way, not its main unlock config, to the get callback.
	/// </summary>
	private void ClickQuickGetButton()
	{
		ItemUnlockConfig quickGetConfig;
		if (roleService.GetSecondGetWay(CurGetWayChooseItem.CurBaseData.GoodListID, out quickGetConfig))
		{
			if (mClickGetButton != null)
				mClickGetButton(quickGetConfig);
		}
	}

	private void ClickGetButton()
	{
		if (mClickGetButton != null)
			mClickGetButton(CurGetWayChooseItem.CurBaseData.UnlockConfig);
	}

	/// <summary>
	/// Stopping the previous coroutine first means that two quick successes run one animation at a
	/// time.
	/// </summary>
	public void WatchADGetLuFeiSuccess(Action<string> getLuFeiItem)
	{
		if (watchTweenValue != null)
		{
			StopCoroutine(watchTweenValue);
		}
		watchTweenValue = StartCoroutine(DelayWatchADGetLuFeiSuccess(getLuFeiItem));
	}

	/// <summary>
	/// Freezes MyButton input while the progress bar tweens, then grants the item if the ad count
	/// kept under UnlockConfig.Desc has reached the price.
	/// </summary>
	private IEnumerator DelayWatchADGetLuFeiSuccess(Action<string> getLuFeiItem)
	{
		MyButton.isFreeze = true;
		int UserCollect = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
			.GetWatchADItemTimes(CurGetWayChooseItem.CurBaseData.UnlockConfig.Desc);
		int price = FaLaoHuHang.JieFaLaoZheng(CurGetWayChooseItem.CurBaseData.UnlockConfig.UnlockCost);

		// The 0.7 s wait below is longer than this 0.5 s tween, so the bar has finished before the
		// result is checked.
		mUIView.TweenWatchAdValue(UserCollect, price, 0.5f, null);
		audioService.PlaytAudio("SFX_ExpUp");
		yield return new WaitForSeconds(0.7f);
		MyButton.isFreeze = false;
		// With 3 ads counted and a price of 3 the item is granted and the count is deleted; with 2
		// only the animation plays. The ad analytics below are sent in both cases.
		if (UserCollect >= price)
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
				.DeletWatchADItemTimes(CurGetWayChooseItem.CurBaseData.UnlockConfig.Desc);
			if (getLuFeiItem != null)
			{
				getLuFeiItem(CurGetWayChooseItem.CurBaseData.GoodListID);
			}
		}
		FlurryStatisticsGame.WatchAD_GetSkin(true);
		FlurryStatisticsGame.WatchAD_GetSkinDetail(CurGetWayChooseItem.CurBaseData.GoodListID, true);
	}

	public void ShowUnlockUI(ILuFeiItemUIViewModelBase itemModel)
	{
		CurGetWayChooseItem = itemModel;
		// The "want quick get" button is shown only when the role service finds a second way for
		// this GoodListID.
		mUIView.ShowGobjWantQuickGetButton(roleService.GetSecondGetWay(CurGetWayChooseItem.CurBaseData.GoodListID, out var config));

		var UnlockConfig = itemModel.CurBaseData.UnlockConfig;
		switch (UnlockConfig.UnlockType)
		{
			case ItemUnlockType.Holiday:
			case ItemUnlockType.LeiChong:
			case ItemUnlockType.HolidaySale:
			case ItemUnlockType.HolidayLeiChong:
				mUIView.ShowHolidayGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(UnlockConfig.JumpButtonName));
				break;
			// UIUnlockCost is used as the key of a time-limited reward here. Outside the reward's
			// show window the way is shown as unknown; with no reward found, or inside the window,
			// it falls through to the holiday layout.
			case ItemUnlockType.HeiDong:
				var heiDongRewardConfig =
					JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetHaveTimeLimitReward(UnlockConfig.UIUnlockCost);
				if (heiDongRewardConfig != null)
				{
					// The result is compared with DateTime.Ticks, so StartShowTime and EndShowTime
					// act as inclusive bounds on the current server time.
					var time = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
					if (heiDongRewardConfig.StartShowTime.HasValue)
					{
						if (time < heiDongRewardConfig.StartShowTime.Value.Ticks)
						{
							mUIView.ShowUnKnowGet();
							break;
						}
					}
					if (heiDongRewardConfig.EndShowTime.HasValue)
					{
						if (time > heiDongRewardConfig.EndShowTime.Value.Ticks)
						{
							mUIView.ShowUnKnowGet();
							break;
						}
					}
				}
				mUIView.ShowHolidayGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(UnlockConfig.JumpButtonName));
				break;
			// After the event has really ended, the panel shows a fixed sprite name and atlas
			// instead of the config's jump button.
			case ItemUnlockType.LastHoliday:
				if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true))
				{
					mUIView.ShowBeforeHolidayGet("GuoWang", AtlasTypes.Jinx_UI_Player0824);
				}
				else
				{
					mUIView.ShowHolidayGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType,
						JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(UnlockConfig.JumpButtonName));
				}
				break;
			case ItemUnlockType.ElephontEvent:
				if (JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd())
				{
					mUIView.ShowBeforeHolidayGet("GuoWang", AtlasTypes.Jinx_UI_Player0824);
				}
				else
				{
					mUIView.ShowHolidayGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType,
						JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(UnlockConfig.JumpButtonName));
				}
				break;
			case ItemUnlockType.ObsoleteHoliday:
				mUIView.ShowBeforeHolidayGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType);
				break;
			case ItemUnlockType.LoginDays:
				var logInTotalDays = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays();
				mUIView.ShowLoginDayGet(logInTotalDays, FaLaoHuHang.JieFaLaoZheng(UnlockConfig.UnlockCost));
				break;
			case ItemUnlockType.Dark:
				var language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
					.GetLanguage(UnlockConfig.JumpButtonName);
				// The cost and the localized button text are joined with one space; when
				// GameLanguageIP.isAR is set the cost comes first.
				mUIView.ShowHolidayGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType,
					GameLanguageIP.isAR ? UnlockConfig.UIUnlockCost + " " + language : language + " " + UnlockConfig.UIUnlockCost);
				break;
			case ItemUnlockType.WatchAd:
				var WatchADTimes = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
					.GetWatchADItemTimes(UnlockConfig.Desc);
				// Shows the ads watched so far for this Desc against the required count, the same
				// values the ad coroutine compares.
				mUIView.ShowWatchAdGet(WatchADTimes, FaLaoHuHang.JieFaLaoZheng(UnlockConfig.UnlockCost));
				break;
			case ItemUnlockType.Coin:
			case ItemUnlockType.Diamond:
				mUIView.ShowBuyGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType, UnlockConfig.UIUnlockCost);
				break;
			case ItemUnlockType.Other:
				mUIView.ShowOtherGet(UnlockConfig.TypeSpriteName, UnlockConfig.AtlasType,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(UnlockConfig.JumpButtonName));
				break;
			case ItemUnlockType.HuiZhang:
				// For this type UIUnlockCost holds a number, which is parsed to an int here.
				mUIView.ShowHuiZhangGetWay(IntTool.Parse(UnlockConfig.UIUnlockCost));
				break;
			default:
				mUIView.ShowUnKnowGet();
				break;
		}
	}
}
