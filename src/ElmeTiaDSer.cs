/*
 * Answers, through static predicates and properties, whether home-screen guides, unlocks and sale
 * offers should show. It combines newbie-guide flags, game statistics, gold-city and dark
 * level-mode progress, role level and server time. Each service is fetched afresh through the
 * shared factory or singleton on every call, so nothing is cached here. Many checks build on one
 * another: isUnlockRole gates most guide checks, and isNeedShowChooseGoldCityMode and
 * isNeedTipSGetReward feed iSNeedShowGoldCityStartBthGuide. Two finish-animation flags persist in
 * PlayerPrefs as strings that the setters write and the matching getters read back.
 */
using System;
using UnityEngine;

public static class ElmeTiaDSer
{
	private static bool isOpenNewXiaoBai = true;

	public static bool isGetRewardGuide = false;
	
	/// <summary>
	/// Resolved on every access rather than stored, so callers always see the current shared
	/// instance.
	/// </summary>
	private static GameLevelModeStatisticsService m_GameLevelModeStatisticsService
	{
		get
		{
			return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
		}
	}
	
	private static INewbieGuideService m_GuideService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
		}
	}
	
	private static GameStatisticsService m_GameStaticService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
		}
	}
	
	// 解锁角色
	public static bool isUnlockRole()
	{
		// True once the default character reaches level 2: level 1 gives false, and level 2 or 3
		// gives true. The .level read needs GetCharacter to return a record for the default id.
		string defaultCharacterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacter(defaultCharacterId).level >= 2)
        {
            return true;
        }
		return false;
	}
	
	public static bool isNeedTipSGetReward()
	{
		// The first game session never prompts for rewards, even if a level is already complete.
		if (m_GameStaticService.GetisFirstTimeStartGame())
		{
			return false;
		}
		// Scans gold-city levels 0, 1 and 2 and returns true at the first level that is complete
		// but unclaimed. For example, level 1 complete and unclaimed gives true even while level 0
		// is incomplete.
		for (int i = 0; i < 0x3; i++)
		{
			if (!m_GameLevelModeStatisticsService.GetGoldCityModeRewardisGet(i) && m_GameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(i))
			{
				return true;
			}
		}
		return false;
	}
	
    public static bool isNeedShowGuideToUpGradeWeapon()
    {
        if (isUnlockRole())
        {
            // If either guide 10202 or 10204 has not occurred, the result is just the buy-weapon
            // statistic flag.
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202) || !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10204))
            {
                return m_GameStaticService.GetisNeedShowBuyWeapon();
            }
            int ownMaxLevelZuoLuoMeiLi = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();
            // The null check short-circuits before MonsterBlood is read from the current gold-city
            // mode data.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurGoldCityJinxLevelModeData() != null && ownMaxLevelZuoLuoMeiLi < JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurGoldCityJinxLevelModeData().MonsterBlood && !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202) && !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10204) && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10510))
            {
                return true;
            }
        }

        return false;
    }
	
	public static bool iSNeedShowGoldCityStartBthGuide()
	{
		// Either the choose-mode guide or the tap-to-play guide is enough, but a pending gold-city
		// reward always suppresses this guide, so the reward prompt wins.
		return (isNeedShowChooseGoldCityMode() || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isNeedShowCompleteGuideTapToplay()) && !isNeedTipSGetReward();
	}
	
	public static bool isNeedShowChooseGoldCityMode()
	{
		// GameGate.CancelLightMode suppresses this guide whatever the progress.
		if (GameGate.CancelLightMode)
		{
			return false;
		}
		return (!isCompleteGuidePlayGoldCityMode() && !isNeedShowGuideToUpGradeWeapon());
	}

    public static bool isCompleteGuidePlayGoldCityMode()
    {
        // First-session players count as having completed the guide.
        if (m_GameStaticService.GetisFirstTimeStartGame())
        {
            return true;
        }

        // Otherwise the guide counts as complete once max travel reaches NeedConpleteGuideTravel
        // (2). A max travel of 1 still returns false.
        if (m_GameStaticService.GetMaxTravel("") >= NeedConpleteGuideTravel)
        {
            return true;
        }
        return false;
    }
	
	public static bool isNeedShowGoldCityCompleteGuideBalaBala()
	{
		// True once gold-city level NeedCompleteGuideLeve (3) is complete, outside the first
		// session.
		return (m_GameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(NeedCompleteGuideLeve) && !m_GameStaticService.GetisFirstTimeStartGame());
	}
	
	public static bool isNeedShowTapToPlay()
	{
		if (isNeedShowWujinShouzhi())
		{
			return true;
		}
		if (m_GameStaticService.isNeedShowCompleteGuideTapToplay())
		{
			return true;
		}
		return false;
	}

	// 解锁旅行
	public static bool isUnlockTraval()
	{
		// Both paths return true, so travel counts as unlocked whatever isOldGuide holds.
		if (JinxServiceFactory.isOldGuide)
		{
			return true;
		}
		m_GameStaticService.GetisFirstTimeStartGame();
		return true;
	}

	public static bool IsUnlockNormalTravel()
	{
		return m_GameStaticService.GetIsCompleteEasyTravel();
	}

	public static bool IsUnlockHardTravel()
	{
		// Hard travel unlocks once dark-mode level 30 is complete.
		return m_GameLevelModeStatisticsService.GetDarkModeLevelisCompelet(30);
	}
	
	public static bool NeedShowFreeCoinGuide()
	{
		// Needs guides 10201 and 10204 done, guide 10200 not yet shown, and the gold-city guide
		// complete. The Huodong-shop term is always true because that check returns false.
		return (!m_GuideService.IsGuideOccured(10200) && m_GuideService.IsGuideOccured(10201) && m_GuideService.IsGuideOccured(10204) &&  isCompleteGuidePlayGoldCityMode() && !isNeedShowHuodongShopGuide());
	}

	public static bool NeedShowSystem()
	{
		if (isUnlockRole())
		{
			return true;
		}
		return false;
	}
	
	public static bool IsUnlockHuiZhang()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0);
	}
	
	public static bool CanShowHomeHuiZhangGuide()
	{
		// Same condition as CanShowHomeHeiDongGuide below.
		return (isUnlockRole() && m_GuideService.IsGuideOccured(10202));
	}
	
	public static bool CanShowHomeHeiDongGuide()
	{
		return (isUnlockRole() && m_GuideService.IsGuideOccured(10202));
	}

	
	public static bool NeedShowUPGRADEGuide()
	{
		if(isUnlockRole())
		{
			// Both branches need guides 10201 and 10200 done and 10202 pending. They differ only
			// in needing the buy-weapon flag or a first session, so either one is enough.
			if (m_GameStaticService.GetisNeedShowBuyWeapon() && m_GuideService.IsGuideOccured(10201) && !m_GuideService.IsGuideOccured(10202) && m_GuideService.IsGuideOccured(10200) && !isNeedShowHuodongShopGuide())
			{
				return true;
			}
			if (m_GameStaticService.GetisFirstTimeStartGame() && m_GuideService.IsGuideOccured(10201) && !m_GuideService.IsGuideOccured(10202) && m_GuideService.IsGuideOccured(10200) && !isNeedShowHuodongShopGuide())
			{
				return true;
			}
		}
		return false;
	}
	
	public static bool NeedShowWeaponBuyGuide()
	{
		if(isUnlockRole())
		{
			// For an unlocked role, the second branch already covers the first, so the result
			// reduces to guide 10201 not having occurred.
			if (m_GameStaticService.GetisNeedShowBuyWeapon() && !m_GuideService.IsGuideOccured(10201) && !isNeedShowHuodongShopGuide())
			{
				return true;
			}
			if (!m_GuideService.IsGuideOccured(10201) && !isNeedShowHuodongShopGuide())
			{
				return true;
			}
		}
		return false;
	}
	
	public static bool isUnlockYRShopHuodong()
	{
		// Needs guide 12 and max travel at or above
		// GameGate.sharedInstance.UnlockXiaoChouHuodongTravel.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(12) && m_GameStaticService.GetMaxTravel("") >= GameGate.sharedInstance.UnlockXiaoChouHuodongTravel)
		{
			return true;
		}
		return false;
	}
	
	// 播放完成动画
	private static string K_FF_GC = "K_FF_GC";
	public static bool NeedShowFinishGoldCityAnimation()
	{
		// A missing key means false. bool.Parse reads back the "True" or "False" text that the
		// setter writes through bool.ToString.
		return PlayerPrefs.HasKey(K_FF_GC) && bool.Parse(PlayerPrefs.GetString(K_FF_GC));
	}

	public static void SetNeedShowFinishGoldCityAnimation(bool needShow)
	{
		PlayerPrefs.SetString(K_FF_GC, needShow.ToString());
	}
	
	public static bool isCompleteGoldCityMaxLevel
	{
		get
		{
			// Checks completion of the level whose index equals the gold-city max level that the
			// service reports.
			return m_GameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(m_GameLevelModeStatisticsService.GetGoldCityLevelModeMaxLevel());
		}
	}

	private static string K_FF_DL = "K_FF_DL";
	public static bool NeedShowFinishDarkAnimation()
	{
		return PlayerPrefs.HasKey(K_FF_DL) && bool.Parse(PlayerPrefs.GetString(K_FF_DL));
	}
	
	public static void SetNeedShowFinishDarkAnimation(bool needShow)
	{
		PlayerPrefs.SetString(K_FF_DL, needShow.ToString());
	}
	
	public static bool isCompleteDarkMaxLevel
	{
		get
		{
			// Same pattern as the gold-city check, using the dark-mode max level.
			return m_GameLevelModeStatisticsService.GetDarkModeLevelisCompelet(m_GameLevelModeStatisticsService.GetDarkLevelModeMaxLevel());
		}
	}
	
	public static bool isUnlockSuperBox
	{
		get
		{
			return isUnlockRole();
		}
	}
	
	public static bool isUnlockHomeTips
	{
		get
		{
			// Home tips unlock once gold-city level 18 is complete.
			return m_GameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(18);
		}
	}

	public static bool isNeedShowHuodongShopGuide()
	{
		// Constant false, so every !isNeedShowHuodongShopGuide() term in this class holds.
		return false;
	}
	
	public static bool isNeedShowWujinShouzhi()
	{
		// Outside the first session, guide 10201 having occurred is enough; otherwise the
		// JinxGoldCityPageContral.TravelLessShowCLoseToWujin flag decides.
		if (!m_GameStaticService.GetisFirstTimeStartGame() && m_GuideService.IsGuideOccured(10201))
		{
			return true;
		}
		if (JinxGoldCityPageContral.TravelLessShowCLoseToWujin)
		{
			return true;
		}
		return false;
	}

	private static bool UnlockYiBuDengTianWeaponLevel
	{
		get
		{
			return (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= 4);
		}
	}

	public static bool IsOwnHuGanGift
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn("HuGanGift");
		}
	}

	public static bool HuGanGiftNotStart
	{
		get
		{
			return !m_GuideService.IsGuideOccured(10202);
		}
	}

	public static bool HuGanGiftIsTimeOut
	{
		get
		{
            long ticks = m_GameStaticService.GetHuGanSaleEndTime().Ticks;
			long ticks2 = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
			// Equal ticks count as timed out, since the comparison is less than or equal against
			// the FaLaoHuHang.JieFaLaoChang value for the current server time.
			return ticks <= ticks2;
		}
	}

	public static bool IsOwnPuLuoMiXiuSiGift
	{
		get
		{
			// A recorded Alpha purchase short-circuits the part check below.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn("Alpha"))
			{
				return true;
			}
			IPartData partDataByPartId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_83");
			// Compares FaLaoHuHang.JieFaLaoZi of part h00_83's IsOwn value with its UniqueId plus
			// "_8888". A match is saved as the Alpha sale flag, so later reads take the first
			// branch.
			if (FaLaoHuHang.JieFaLaoZi(partDataByPartId.IsOwn).Equals(partDataByPartId.UniqueId + "_8888"))
			{
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn("Alpha", true);
				return true;
			}
			return false;
		}
	}

	public static bool PuLuoMiXiuSiNotStart
	{
		get
		{
			// Not started while GetUserChongzhi is zero or less and no Alpha end-time key is
			// stored.
			return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi() <= 0 && !m_GameStaticService.isHasAlphaEndTimeKey();
		}
	}

	public static bool PuLuoMiXiuSiIsTimeOut
	{
		get
		{
			long ticks = m_GameStaticService.GetAlphaSaleEndTime().Ticks;
			long ticks2 = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
			return ticks <= ticks2;
		}
	}
	
	public static bool isUnlockLeiChong()
	{
		// Unlocks once max travel reaches TaskTreeUnlockLevelWindow (1), the same threshold that
		// GetLeiChongUnlockValue reports.
		return m_GameStaticService.GetMaxTravel("") >= TaskTreeUnlockLevelWindow;
	}

	public static bool IsUnlockShouShiHideUi()
	{
		// Reads max travel under the "EASYTTRAVEL" key and needs at least 5.
		return m_GameStaticService.GetMaxTravel("EASYTTRAVEL") >= 5;
	}
	
	public static string UnlockLeiChongTypeDEC()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Easy");
	}
	
	public static int GetLeiChongUnlockValue()
	{
		return TaskTreeUnlockLevelWindow;
	}
	
	/// <summary>
	/// Gold-city level whose completion isNeedShowGoldCityCompleteGuideBalaBala checks.
	/// </summary>
	public const int NeedCompleteGuideLeve = 3;
	/// <summary>
	/// Travel threshold used by isCompleteGuidePlayGoldCityMode.
	/// </summary>
	public const int NeedConpleteGuideTravel = 2;
	
	public const int UnlockTravalNeedGoldLevel = 9;
	/// <summary>
	/// Static rather than const, so it can change at runtime; isUnlockLeiChong and
	/// GetLeiChongUnlockValue both read it.
	/// </summary>
	private static int TaskTreeUnlockLevelWindow = 1;
}
