/*
 * Builds the list of pooled prefabs for a run, sized per prefab and chosen by the current mode,
 * blade effect, guide progress and event flags, then brings the scene up in stages. The prefab
 * list is built in the order blade effects, general entries, character. StartPreloadBefroAsset
 * hands two callbacks to ObjectPoolAssetManager and waits for PreLoadCanMoveNext. It then turns on
 * the objects under "Momo" frame by frame and waits again, this time for the MgrSceneColor texture
 * callbacks counted in FinishCout. StartPreloadAfterAsset restores audio, starts the player moving
 * and posts the init-complete notification; MyButton.isFreeze stays true from the start of the
 * first coroutine until the end of this one.
 */
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class GamePreloader : ObjectPoolPreload
{
	/// <summary>
	/// Expression-bodied, so the statistics service is asked again on every read; none of these
	/// mode properties caches a value.
	/// </summary>
	private bool isDarkMode => GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetisDarkMode();

	private bool isGoldCityMode => GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetisGoldCityMode();

	private GameBattleMode CurBattleModel => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();

	private GAMEPLAYMODE curPlayMode => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();

	/// <summary>
	/// True when curPlayMode is CHUNJIE or CHUNJIE_LAST. If the mode is not CHUNJIE, the result is
	/// whether it equals CHUNJIE_LAST; otherwise the result is true.
	/// </summary>
	private bool isChunJieMode
	{
		get
		{
			if (curPlayMode != GAMEPLAYMODE.CHUNJIE)
			{
				return curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST;
			}
			return true;
		}
	}

	/// <summary>
	/// Registers entries in a fixed order: blade effects first, then the shared gameplay prefabs,
	/// then the character prefabs.
	/// </summary>
	protected override void InitePrefaInfo()
	{
		AddDaoGuangPreLoadInfo();
		AddOtherPreloadInfo();
		AddCharacter();
	}
	private void AddCharacter()
	{
		// Three names are built from one ID. For ID 3 they are "CharacterFramework3_UI",
		// "CharacterFramework3" (the empty string adds nothing) and "CharacterFramework3_Result",
		// each with one instance.
		int defaultCharacterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
		AddPrePrefabInfo("CharacterFramework" + defaultCharacterID + "_UI", 1);
		AddPrePrefabInfo("CharacterFramework" + defaultCharacterID + "", 1);
		AddPrePrefabInfo("CharacterFramework" + defaultCharacterID + "_Result", 1);
	}



	/// <summary>
	/// Set to false when StartPreloadBefroAsset begins and set to true by AddCallBack; the
	/// coroutine's last WaitUntil polls it.
	/// </summary>
	private bool StartPreloadBefroAssetCanMoveNext;

	/// <summary>
	/// Incremented once per texture callback and compared with MaxCount.
	/// </summary>
	private int FinishCout; //计数


	/// <summary>
	/// Copied from MgrSceneColor.instance.MaxCount just before PreIniteTexture starts, so
	/// AddCallBack knows how many callbacks to expect.
	/// </summary>
	private int MaxCount;


	/// <summary>
	/// Chooses the blade config in three ways. During special event time it uses the default
	/// ZuoLuo's HuoDong config. Otherwise it uses the plain default config when the equipped value
	/// or user ID is empty, or when the user ID is "-1". In every other case it looks the config up
	/// from the processed equipped value.
	/// </summary>
	private void AddDaoGuangPreLoadInfo()
	{
		ZuoLuoData defaultZuoLuo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
		ZuoLuoDaoGuangConfig daoGuangConfig;
		if (GameGate.sharedInstance.isSpecialEventTime())
		{
			daoGuangConfig = defaultZuoLuo.HuoDongDaoGuangConfig;
		}
		else
		{
			string curEquipDaoGuang = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetCurEquipDaoGuang(0);
			string jinxUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
			if (string.IsNullOrEmpty(curEquipDaoGuang) || string.IsNullOrEmpty(jinxUserId) || "-1".Equals(jinxUserId))
			{
				daoGuangConfig = defaultZuoLuo.DaoGuangConfig;
			}
			else
			{
				// Replace removes every occurrence of the user ID from the JieFaLaoZi result. For
				// example, "X123Y" with ID "123" becomes "XY", and that key is passed to
				// GetDaoGuangConfig.
				curEquipDaoGuang = FaLaoHuHang.JieFaLaoZi(curEquipDaoGuang).Replace(jinxUserId, "");
				daoGuangConfig = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDaoGuangConfig(curEquipDaoGuang);
			}
		}
		string DaoGuangPrefab = daoGuangConfig.DaoGuangPrefab;
		string defaultSuffix = "";
		// The suffix is added only for this exact DaoGuangId, and only to the Aoe name and the
		// bare name. For prefab "P" and suffix "-Q" the Aoe entry becomes
		// "particles/DaoGuangPaPa/P/Daoguang_P_Aoe-Q".
		if (daoGuangConfig.DaoGuangId == "DaoGuang_Default_C")
		{
			defaultSuffix = "-" + JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultBaiDaoGuang();
		}
		// All five blade entries sit under a folder named after DaoGuangPrefab, with counts 2, 2,
		// 3, 3 and 1.
		AddPrePrefabInfo("particles/DaoGuangPaPa/" + DaoGuangPrefab + "/Daoguang_" + DaoGuangPrefab + "_Caitou", 2);
		AddPrePrefabInfo("particles/DaoGuangPaPa/" + DaoGuangPrefab + "/Daoguang_" + DaoGuangPrefab + "_Aoe" + defaultSuffix, 2);
		AddPrePrefabInfo("particles/DaoGuangPaPa/" + DaoGuangPrefab + "/Daoguang_" + DaoGuangPrefab + defaultSuffix, 3);
		AddPrePrefabInfo("particles/DaoGuangPaPa/" + DaoGuangPrefab + "/Daoguang_" + DaoGuangPrefab + "_Baodian", 3);
		AddPrePrefabInfo("particles/DaoGuangPaPa/" + DaoGuangPrefab + "/Daoguang_" + DaoGuangPrefab + "_Chongci", 1);
	}


	/// <summary>
	/// Most entries are fixed. The branches below swap or add entries by mode, battle model, event
	/// state and guide progress, and the count passed with each name sets how many instances are
	/// reserved.
	/// </summary>
	private void AddOtherPreloadInfo()
	{
		AddPrePrefabInfo("ZCBuffItem", 5);
		AddPrePrefabInfo("killMonsterScore", 3);
		AddPrePrefabInfo("killMonsterPerfectScore", 3);
		AddPrePrefabInfo("killMonsterPerfectScore_fever", 3);
		if (isChunJieMode)
		{
			AddPrePrefabInfo("killMonsterKouShijian", 3);
		}
		AddPrePrefabInfo("particles/Bomb-DianDao", 2);
		AddPrePrefabInfo("particles/feiyanzoubi", 1);
		AddPrePrefabInfo("particles/fever_EXout", 1);
		AddPrePrefabInfo("particles/fever_EXout_end", 1);
		AddPrePrefabInfo("particles/fever_heidian", 1);
		AddPrePrefabInfo("ClimbTimeSlider", 1);
		AddPrePrefabInfo("particles/fever_ruchang", 1);
		AddPrePrefabInfo("particles/fuhuo", 1);
		AddPrePrefabInfo("particles/fuhuozhendang", 1);
		AddPrePrefabInfo("particles/FYZB_huandao", 1);
		AddPrePrefabInfo("particles/hudun", 1);
		AddPrePrefabInfo("particles/xiaohudun", 1);
		AddPrePrefabInfo("particles/huixue", 1);
		AddPrePrefabInfo("particles/jueseDengQiang", 1);
		AddPrePrefabInfo("particles/jueseDengQiangFever", 1);
		if (isDarkMode || isGoldCityMode)
		{
			AddPrePrefabInfo("particles/DarkHudun", 1);
			AddPrePrefabInfo("particles/DarkHudun-2", 1);
		}
		AddPrePrefabInfo("particles/juesebeiji", 2);
		AddPrePrefabInfo("particles/juesebeiji_part2", 2);
		AddPrePrefabInfo("particles/juesebeijiFever_part2", 2);
		// Because this is an else-if, the CHUNJIE entry is registered only when neither dark mode
		// nor gold city mode is on.
		if (isDarkMode || isGoldCityMode)
		{
			AddPrePrefabInfo("particles/hudunbeiji_part2", 2);
		}
		else if (isChunJieMode)
		{
			AddPrePrefabInfo("particles/HuoWenShiqu", 3);
		}
		AddPrePrefabInfo("particles/juguaisiwang", 1);
		AddPrePrefabInfo("particles/shiqudaoju", 1);
		AddPrePrefabInfo("particles/shiquqiandai", 1);
		AddPrePrefabInfo("particles/TongguoGuoQUASAVIK", 1);
		AddPrePrefabInfo("particles/shiqunengliang", 3);
		AddPrePrefabInfo("particles/chizuanshi", 1);
		AddPrePrefabInfo("particles/quasavik", 1);
		AddPrePrefabInfo("particles/shuangbeinengliang", 3);
		AddPrePrefabInfo("particles/suduxian_fever", 3);
		AddPrePrefabInfo("particles/suduxian", 3);
		AddPrePrefabInfo("particles/SpeedModleEffect", 3);
		AddPrePrefabInfo("particles/tiaoyuefankui", 1);
		AddPrePrefabInfo("particles/tiaoyuefankui_Fever", 1);
		AddPrePrefabInfo("particles/xialuoyanchen", 1);
		AddPrePrefabInfo("particles/xialuoyanchen_Fever", 1);
		AddPrePrefabInfo("particles/Bomb_Fever", 3);
		AddPrePrefabInfo("particles/ShiQuJinBi", 3);
		// Exactly one bomb variant is registered, chosen by the same special-event check that
		// picks the blade config.
		if (!GameGate.sharedInstance.isSpecialEventTime())
		{
			AddPrePrefabInfo("particles/Bomb_normal", 3);
		}
		else
		{
			AddPrePrefabInfo("particles/Bomb_YR", 3);
		}
		AddPrePrefabInfo("particles/DaoGuangPaPa/fever/Daoguang_Fever_Chongci", 1);
		AddPrePrefabInfo("particles/DaoGuangPaPa/fever/Daoguang_Fever", 3);
		AddPrePrefabInfo("particles/DaoGuangPaPa/fever/Daoguang_Fever_Baodian", 2);
		AddPrePrefabInfo("particles/DaoGuangPaPa/fever/Daoguang_Fever_Aoe", 2);
		AddPrePrefabInfo("particles/DaoGuangPaPa/fever/Daoguang_Fever_Caitou", 2);
		AddPrePrefabInfo("BaseE_F_F", 5);
		AddPrePrefabInfo("BaseE_F_N", 10);
		AddPrePrefabInfo("BaseE_N_F", 6);
		AddPrePrefabInfo("BaseE_N_G", 4);
		AddPrePrefabInfo("BaseE_N_H", 2);
		AddPrePrefabInfo("BaseE_N_N", 10);
		AddPrePrefabInfo("BaseE_N_S", 1);
		AddPrePrefabInfo("BaseE_N_TD", 1);
		AddPrePrefabInfo("DiamondTexiao", 1);
		AddPrePrefabInfo("bompbox", 4);
		AddPrePrefabInfo("bumpbox_H16", 2);
		// Dark mode takes priority over gold city mode, so one checkpoint set is registered; dark
		// mode registers two prefabs and the other cases register one.
		if (isDarkMode)
		{
			AddPrePrefabInfo("CheckPoint_true", 1);
			AddPrePrefabInfo("CheckPoint_false", 1);
		}
		else if (isGoldCityMode)
		{
			AddPrePrefabInfo("CheckPoint_GoldCityTrue", 1);
		}
		else
		{
			AddPrePrefabInfo("CheckPoint", 1);
		}
		AddPrePrefabInfo("doubleEnergy", 1);
		// Sets up pickups. Dark mode, gold city mode and JINBI_EVENT get COIN x10, CHUNJIE modes
		// get prefabs from a per-battle-model config, and everything else gets Energy x20. A
		// CHUNJIE battle model outside the five listed adds nothing here.
		if (isDarkMode || isGoldCityMode || curPlayMode == GAMEPLAYMODE.JINBI_EVENT)
		{
			AddPrePrefabInfo("COIN", 10);
		}
		else if (isChunJieMode)
		{
			if (CurBattleModel == GameBattleMode.Normal)
			{
				AddPrePrefabInfo("BaseE_N_C", 10);
				// Each config getter receives true only for CHUNJIE_LAST. The Normal model
				// reserves 410 instances of the config's path, far more than the 20 used by the
				// other models.
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetDaBaInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetHuoBiGamePerfebLuJin(), 410);
			}
			else if (CurBattleModel == GameBattleMode.WenHaoXiangZi)
			{
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetWenHaoXiangZiInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetSuiJiHeZiPrefabName(), 10);
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetWenHaoXiangZiInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetHuoBiGamePerfebLuJin(), 20);
			}
			else if (CurBattleModel == GameBattleMode.BuLang)
			{
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetBuLangInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetHuoBiGamePerfebLuJin(), 20);
			}
			else if (CurBattleModel == GameBattleMode.GoodBadBuLang)
			{
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetGoodBadBuLangInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetHuoBiGamePerfebLuJin(), 20);
			}
			else if (CurBattleModel == GameBattleMode.WuSuoPu)
			{
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetWuSuoPuMonsterPrefabName(), 10);
				AddPrePrefabInfo(JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuInGameConfig(curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST).GetHuoBiGamePerfebLuJin(), 20);
			}
		}
		else
		{
			AddPrePrefabInfo("Energy", 20);
		}
		// This check is independent of the chain above, so JINBI_EVENT registers both COIN and
		// DiaoLuoQianDai.
		if (curPlayMode == GAMEPLAYMODE.JINBI_EVENT)
        {
			AddPrePrefabInfo("DiaoLuoQianDai", 5);
		}
		AddPrePrefabInfo("inGameTool", 1);
		AddPrePrefabInfo("knief", 1);
		AddPrePrefabInfo("LifeBarPanel", 15);
		AddPrePrefabInfo("road-vvv", 4);
		AddPrePrefabInfo("RelivePoint", 8);
		AddPrePrefabInfo("shield", 1);
		AddPrePrefabInfo("Sidebox", 9);
		AddPrePrefabInfo("Sidebox_L6", 5);
		AddPrePrefabInfo("Sidebox_L6_h", 4);
		AddPrePrefabInfo("Sidebox_L11_H", 3);
		AddPrePrefabInfo("Sidebox_L20H50", 3);
		AddPrePrefabInfo("Sidebox_L13", 3);
		AddPrePrefabInfo("Sidebox_L23", 5);
		AddPrePrefabInfo("Sidebox_L29", 2);
		AddPrePrefabInfo("Sidebox_L37", 3);
		AddPrePrefabInfo("Sidebox_L46", 3);
		AddPrePrefabInfo("Sidebox_pureL30", 4);
		AddPrePrefabInfo("Sidebox_Signallight", 3);
		AddPrePrefabInfo("IO_B_w1", 7);
		AddPrePrefabInfo("IO_Co_a_L1", 3);
		AddPrePrefabInfo("IO_Co_a_L2", 1);
		AddPrePrefabInfo("IO_Co_a_L3", 5);
		AddPrePrefabInfo("IO_Co_b_L1", 4);
		AddPrePrefabInfo("IO_Ob_w1_h1_a", 4);
		AddPrePrefabInfo("IO_Ob_w1_h1_b", 3);
		AddPrePrefabInfo("IO_RS_L_a", 3);
		AddPrePrefabInfo("IO_RS_R_a", 3);
		AddPrePrefabInfo("IO_SlD_w1_h1_a", 2);
		AddPrePrefabInfo("IO_SlD_w1_h2_a", 1);
		AddPrePrefabInfo("IO_SlD_w2_h1_a", 2);
		AddPrePrefabInfo("IO_SlD_w2_h2_a", 1);
		AddPrePrefabInfo("IO_SlD_w3_h1_a", 1);
		// Dark mode and gold city mode register the same name; only the remaining modes get the
		// QUASAVIK variant.
		if (isDarkMode)
		{
			AddPrePrefabInfo("IO_SlD_QUASAVIK_XP_Dark", 2);
		}
		else if (isGoldCityMode)
		{
			AddPrePrefabInfo("IO_SlD_QUASAVIK_XP_Dark", 2);
		}
		else
		{
			AddPrePrefabInfo("IO_SlD_w3_h1_QUASAVIK", 2);
		}
		AddPrePrefabInfo("IO_SlD_w3_h1l1", 2);
		AddPrePrefabInfo("IO_SlD_w3_h2_a", 1);
		AddPrePrefabInfo("IO_SlU_w1_h1_a", 2);
		AddPrePrefabInfo("IO_SlU_w1_h2_a", 2);
		AddPrePrefabInfo("IO_SlU_w2_h1_a", 2);
		AddPrePrefabInfo("IO_SlU_w2_h2_a", 2);
		AddPrePrefabInfo("IO_SlU_w3_h1_a", 2);
		AddPrePrefabInfo("IO_SlU_w3_h1l1", 2);
		AddPrePrefabInfo("IO_SlU_w3_h2_a", 1);
		AddPrePrefabInfo("IO_W_a", 14);
		AddPrePrefabInfo("LM_R_w1_middle", 4);
		AddPrePrefabInfo("LM_R_w1_start", 3);
		AddPrePrefabInfo("LM_R_w2_middle", 5);
		AddPrePrefabInfo("LM_R_w2_start", 2);
		AddPrePrefabInfo("LM_R_w3_Con_Buttom", 4);
		AddPrePrefabInfo("LM_R_w3_Con_C", 3);
		AddPrePrefabInfo("LM_R_w3_Con_CM", 5);
		AddPrePrefabInfo("LM_R_w3_Con", 5);
		AddPrePrefabInfo("LM_R_w3_middle", 4);
		AddPrePrefabInfo("LM_R_w3_MineM", 3);
		AddPrePrefabInfo("LM_R_w3_MineP", 4);
		AddPrePrefabInfo("LM_R_w3_MineS", 5);
		AddPrePrefabInfo("LM_R_w3_QLendOpen", 2);
		AddPrePrefabInfo("LM_R_w3_QLstartOpen", 2);
		AddPrePrefabInfo("LM_R_w3_QRend", 2);
		AddPrePrefabInfo("LM_R_w3_QRendOpen", 2);
		AddPrePrefabInfo("LM_R_w3_QRstart", 2);
		AddPrePrefabInfo("LM_R_w3_QRstartOpen", 2);
		AddPrePrefabInfo("LM_R_w3_RailM", 5);
		AddPrePrefabInfo("LM_R_w3_RailS", 4);
		AddPrePrefabInfo("LM_R_w3_ShellE", 2);
		AddPrePrefabInfo("LM_R_w3_ShellM", 3);
		AddPrePrefabInfo("LM_R_w3_ShellMW", 4);
		AddPrePrefabInfo("LM_R_w3_ShellPatch", 4);
		AddPrePrefabInfo("LM_R_w3_ShellPatchW", 3);
		AddPrePrefabInfo("LM_R_w3_ShellS", 2);
		AddPrePrefabInfo("LM_R_w3_start", 4);
		AddPrePrefabInfo("LM_R_w3_TubeM", 4);
		AddPrePrefabInfo("LM_R_w3_TubeS", 4);
		AddPrePrefabInfo("LM_R_w3_TunnelM", 3);
		AddPrePrefabInfo("LM_R_w3_TunnelP", 2);
		AddPrePrefabInfo("LM_R_w3_TunnelS", 3);
		AddPrePrefabInfo("LM_R_w3_Uppermiddle", 4);
		AddPrePrefabInfo("LM_R_w3_Upperstart", 3);
		AddPrePrefabInfo("LM_R_w5_Con", 1);
		AddPrePrefabInfo("LM_R_w5_Con_Buttom", 2);
		AddPrePrefabInfo("LM_R_w5_Con_C", 3);
		AddPrePrefabInfo("LM_R_w5_Con_CM", 1);
		AddPrePrefabInfo("LM_RoadTrigger_w3_L13", 3);
		AddPrePrefabInfo("LM_RThin_Cube", 3);
		AddPrePrefabInfo("LM_RThin_w1_middle", 5);
		AddPrePrefabInfo("LM_RThin_w1_start", 5);
		AddPrePrefabInfo("LM_W_w1_h_s_TL", 3);
		AddPrePrefabInfo("LM_W_w1_h_s_TR", 3);
		AddPrePrefabInfo("LM_W_w1_h_TL", 3);
		AddPrePrefabInfo("LM_W_w1_h_TR", 3);
		AddPrePrefabInfo("LM_W_w1_start", 3);
		// Registered only while the HuShi event is unlocked and not yet complete.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsUnlockHuShiEvent() && !JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsCompleteHuShiEvent())
		{
			AddPrePrefabInfo("HushiChestTexiao", 2);
		}
		AddPrePrefabInfo("LM_W_w1_TL", 3);
		AddPrePrefabInfo("LM_W_w1_TR", 4);
		// Reads element 3 of eventLandRankRewardList and drops the first character of its
		// trophy_id, so "X42" becomes "Weapon/W42". The list must have at least four entries and
		// the ID must not be empty.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())
		{
			string trophy_id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo().eventLandRankRewardList[3].trophy_id;
			AddPrePrefabInfo("Weapon/W" + trophy_id.Substring(1, trophy_id.Length - 1), 1);
		}
		// Everything in this block is registered only when GetIsCreateRealRoad returns false.
		if (!JinxServiceFactory.SharedJinxServiceFactory().GetIsCreateRealRoad())
		{
			// Reduces to gold city mode being on while dark mode is off.
			if (!isDarkMode && isGoldCityMode)
			{
				AddPrePrefabInfo("Sidebox_LightBoxL10", 4);
			}
			// If guide 0 has not occurred, the full tutorial set is registered. Otherwise each of
			// the three monster guides adds its own triggers only while it is still pending.
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
			{
				AddPrePrefabInfo("LVL_Tutorial01_1", 1);
				AddPrePrefabInfo("LVL_TutorialFinal01_1", 1);
				AddPrePrefabInfo("CheckPointForGuide", 1);
				AddPrePrefabInfo("frontGuideStartTrigger", 2);
				AddPrePrefabInfo("forntGuideTrigger", 2);
				AddPrePrefabInfo("frontGuideLastCompleteTrigger", 2);
				AddPrePrefabInfo("frontGuideCompleteTrigger", 1);
				AddPrePrefabInfo("forntGuideTrigger_s", 3);
				AddPrePrefabInfo("GuideBattleEnd", 1);
			}
			else
			{
				bool flyMonsterGuideDone = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(27);
				bool hugeMonsterGuideDone = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24);
				bool aoeMonsterGuideDone = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(36);
				// GuideBattleEnd is registered once if any of the three guides is pending. The two
				// outer branches are exclusive, so it is never added twice.
				if (!flyMonsterGuideDone || !hugeMonsterGuideDone || !aoeMonsterGuideDone)
				{
					AddPrePrefabInfo("GuideBattleEnd", 1);
				}
				if (!flyMonsterGuideDone)
				{
					AddPrePrefabInfo("GuideTriggerFlyMonsterAndFYZBEND", 1);
					AddPrePrefabInfo("FlyMonsterAndFYZBGuideTrigger_s", 5);
					AddPrePrefabInfo("GuideTriggerFlyMonsterAndFYZBStart", 1);
					AddPrePrefabInfo("GuideTriggerFlyMonsterAndFYZBIntro", 1);
					AddPrePrefabInfo("LVL_FYZBNFTutorial01_1", 1);
				}
				if (!hugeMonsterGuideDone)
				{
					AddPrePrefabInfo("GuideTriggerHugeMonsterEND", 1);
					AddPrePrefabInfo("HugeMonsterGuideTrigger_s", 3);
					AddPrePrefabInfo("GuideTriggerHugeMonsterStart", 1);
					AddPrePrefabInfo("GuideTriggerHugeMonsterIntro", 1);
					AddPrePrefabInfo("LVL_NHTutorial01_1", 1);
				}
				if (!aoeMonsterGuideDone)
				{
					AddPrePrefabInfo("GuideTriggerAoeMonsterEND1", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterEND2", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterEND3", 1);
					AddPrePrefabInfo("AoeMonsterGuideTrigger_s", 3);
					AddPrePrefabInfo("GuideTriggerAoeMonsterStart1", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterStart2", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterStart3", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterIntro1", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterIntro2", 1);
					AddPrePrefabInfo("GuideTriggerAoeMonsterIntro3", 1);
					AddPrePrefabInfo("LVL_AOETutorial_01", 1);
				}
			}
		}
		// The NewbieHuoDong battle model adds four particle prefabs, two instances each.
		if (CurBattleModel == GameBattleMode.NewbieHuoDong)
		{
			AddPrePrefabInfo("particles/JinShenPartical1", 2);
			AddPrePrefabInfo("particles/JinShenPartical2", 2);
			AddPrePrefabInfo("particles/ZiDongDaGuaiPartical", 2);
			AddPrePrefabInfo("particles/BianDaPartical", 2);
		}
	}



	protected override IEnumerator StartPreloadBefroAsset()
	{
		// Buttons stay frozen through both coroutines; StartPreloadAfterAsset clears the flag at
		// its end.
		MyButton.isFreeze = true;
		StartPreloadBefroAssetCanMoveNext = false;
		// Starts the asset manager. The WaitUntil below checks PreLoadCanMoveNext each frame until
		// IniteAssetSuccesCallBack has counted every asset.
		StartPreLoadAsset();
		yield return new WaitUntil(() => PreLoadCanMoveNext);
		// Clears the flag after the wait has passed.
		PreLoadCanMoveNext = false;
		Camera.main.backgroundColor = Color.white;
		JinxModeCompounder.sharedModeCompounder().InitData();
		RoadConnector.ClearRoadIndex();
		yield return null;
		// The object named "Momo" must exist. Its children are turned on in order, with an extra
		// frame after the child named "Player" so that child is active before Player.Init runs.
		GameObject momo = GameObject.Find("Momo");
		for (int i = 0; i < momo.transform.childCount; i++)
		{
			GameObject chlidgo = momo.transform.GetChild(i).gameObject;
			chlidgo.SetActive(true);
			if (chlidgo.name == "Player")
			{
				yield return null;
			}
		}
		yield return null;
		Player.sharedPlayer().Init();
		yield return null;
		Player.sharedPlayer().basicMovement.SetOriginalCurrentGroundLevel(9.55f);
		// Every child of Momo's sixth child is activated.
		GameObject LaneRoad = momo.transform.GetChild(5).gameObject;
		for (int i = 0; i < LaneRoad.transform.childCount; i++)
		{
			LaneRoad.transform.GetChild(i).gameObject.SetActive(true);
		}
		yield return null;
		GameObject OldRoad = momo.transform.GetChild(4).gameObject;
		for (int i = 0; i < OldRoad.transform.childCount; i++)
		{
			// Child 0 of Momo's fifth child is turned on only when real road creation is on; all
			// other children are always turned on.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetIsCreateRealRoad() || i != 0)
			{
				OldRoad.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
		// GameObject.Find returns an active object, so "road-vvv" must be active here for its
		// FirstRoadBootstrap to be enabled.
		GameObject.Find("road-vvv").GetComponent<FirstRoadBootstrap>().enabled = true;
		// MaxCount is set before PreIniteTexture runs, so that callbacks fired during that call
		// already compare against the right total.
		MaxCount = MgrSceneColor.instance.MaxCount;
		MgrSceneColor.instance.PreIniteTexture(new System.Action(AddCallBack));
		yield return new WaitUntil(() => StartPreloadBefroAssetCanMoveNext);
	}

	void AddCallBack()
    {
		// With MaxCount 3, the third call sets the flag. Using >= means extra calls leave it true.
		FinishCout++;
		if(FinishCout >= MaxCount)
        {
			StartPreloadBefroAssetCanMoveNext = true;
		}

	}

	/// <summary>
	/// The audio ratio is re-applied only when it is above zero. The player then starts moving at
	/// roadFollower.speedBackup, and one frame later INGAME_GAME_INIT_COMPLETE is posted before
	/// buttons are unfrozen.
	/// </summary>
	protected override IEnumerator StartPreloadAfterAsset()
	{
		float audioEffectRatio = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetAudioEffectRatioValue();
		if (audioEffectRatio > 0f)
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetAudioEffectRatioValue(audioEffectRatio, true);
		}
        Player.sharedPlayer().basicMovement.StartMove(Player.sharedPlayer().roadFollower.speedBackup, false);
		yield return null;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
		MyButton.isFreeze = false;
	}

	/// <summary>
	/// Overridden with an empty body, so nothing runs here for this preloader.
	/// </summary>
	protected override void AddCountCallBackShow()
	{
	}
	private void StartPreLoadAsset()
	{
		// Two callbacks are passed: the first receives the asset total, and the second is called
		// once per loaded asset.
		ObjectPoolAssetManager.ShareSingleTon.IniteGameAsset(IniteConfigSuccesCallBack, IniteAssetSuccesCallBack);
	}
	private int PreLoadMaxCount;
	private bool PreLoadCanMoveNext;
	private int CurPreLoadAddCount;
	/// <summary>
	/// Stores the expected total and clears the go-ahead flag before any asset is counted.
	/// </summary>
	private void IniteConfigSuccesCallBack(int assetCount)
	{
		PreLoadMaxCount = assetCount;
		PreLoadCanMoveNext = false;
	}
	private void IniteAssetSuccesCallBack()
	{
		CurPreLoadAddCount += 1;
		// With a total of 4, the fourth call sets PreLoadCanMoveNext, which releases the first
		// WaitUntil in StartPreloadBefroAsset.
		if (CurPreLoadAddCount >= PreLoadMaxCount)
		{
			PreLoadCanMoveNext = true;
		}
	}


}
