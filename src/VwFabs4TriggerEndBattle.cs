/*
 * Ends a guide battle when the player's body enters a trigger whose object name contains
 * "GuideBattleEnd". Entry removes control, resets the time scale to 1 and tweens it down toward
 * minScore with DOTween, then records per-mode completion or tutorial cleanup. Update counts down
 * a frame budget and then freezes the player, restores the time scale and posts a notification to
 * show the mode's end UI. A coroutine then waits a second frame budget before hiding that UI and
 * moving to the result page. Both budgets are worked out in frames from the frame time at entry.
 * Call4Hide resets the counters and kills the tween so the instance can run again.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class VwFabs4TriggerEndBattle : VwFabs4TriggerGuide
{
	/// <summary>
	/// Seconds over which the tween lowers timeScore from 1 to minScore.
	/// </summary>
	public float durationSlowly = 0.5f;

	/// <summary>
	/// Delay in seconds before the end UI appears, turned into a frame count when the trigger
	/// fires.
	/// </summary>
	public float begShowEndUI = 0.2f;

	/// <summary>
	/// Seconds the end UI stays up, turned into the frame count that endBattle waits.
	/// </summary>
	public float durationShowEndUI = 5f;

	/// <summary>
	/// Target time scale of the slow-down tween, and also the threshold that updateTimeScore uses
	/// to freeze the player.
	/// </summary>
	private float minScore = 0.01f;

	private DG.Tweening.Sequence quenceGroup1;

	/// <summary>
	/// Frames left before showEndUI runs; it is only read while isCanShowUI is true.
	/// </summary>
	private float count4UI = -1f;

	private bool isCanShowUI;

	private float count4EndUI;

	/// <summary>
	/// The tweened value; the game only sees it through updateTimeScore and rebackTimeScore, which
	/// copy it to Time.timeScale.
	/// </summary>
	public float timeScore { get; set; }

	private GameLevelModeStatisticsService m_GameLevelModeStatisticsService => GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();

	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	private GAMEPLAYMODE CurPlayMode => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();

	/// <summary>
	/// The base class runs its own guide handlers first; the end sequence then starts only for the
	/// object named "PlayerNoumenon".
	/// </summary>
	public sealed override void Call4TriggerEnter(GameObject gobjCollider)
	{
		base.Call4TriggerEnter(gobjCollider);
		if (gobjCollider.name == "PlayerNoumenon")
		{
			handlerGuideEnd();
		}
	}

	/// <summary>
	/// Also clears the inherited isHandleEnter flag, so the base trigger logic can fire again after
	/// this view is shown anew.
	/// </summary>
	public override void Call4Hide()
	{
		base.Call4Hide();
		isHandleEnter = false;
		isCanShowUI = false;
		count4UI = -1f;
		count4EndUI = 0f;
		stopSquence();
	}

	private void stopSquence()
	{
		if (quenceGroup1 != null)
		{
			quenceGroup1.Kill();
			quenceGroup1 = null;
		}
	}

	/// <summary>
	/// Counts frames rather than time, so the slowed time scale does not stretch the delay.
	/// isCanShowUI is cleared before the end steps, so they run once. Example: count4UI of 12
	/// reaches 0 after 12 Updates and fires on the 13th.
	/// </summary>
	private void Update()
	{
		if (isCanShowUI)
		{
			if (count4UI <= 0f)
			{
				isCanShowUI = false;
				stopSquence();
				completeSlowly();
				rebackTimeScore();
				showEndUI();
			}
			count4UI -= 1f;
		}
	}

	private void handlerGuideEnd()
	{
		// Any other trigger name leaves this view to the base class handlers only.
		if (nmGobj.IndexOf("GuideBattleEnd") < 0)
		{
			return;
		}
		curPlay.isControl = false;
		curPlay.SetIntroType(-1f);
		timeScore = 1f;
		// Forces full speed before the tween is built, so the tween always starts from 1.
		Time.timeScale = timeScore;
		stopSquence();
		quenceGroup1 = DOTween.Sequence();
		Tween t = DOTween.To(() => timeScore, delegate(float x)
		{
			timeScore = x;
		}, minScore, durationSlowly).OnUpdate(updateTimeScore);
		quenceGroup1.Append(t);
		quenceGroup1.Play();
		// Example: a deltaTime of 0.02 gives 50 fps, so count4UI = 50 × 0.2 = 10 frames and
		// count4EndUI = 50 × 5 = 250 frames.
		float framesPerSecond = 1f / Time.deltaTime;
		count4UI = framesPerSecond * begShowEndUI;
		count4EndUI = framesPerSecond * durationShowEndUI;
		isCanShowUI = true;
		// GOLDCITY and DARK record mode progress. Every other mode runs tutorial cleanup only when
		// the current level name matches one of three guide levels.
		switch (CurPlayMode)
		{
		default:
			if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
			{
				HugeMonsterLvLGuideEndFunc();
			}
			else if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
			{
				FlyMonsterAndFYZBLvLGuideEndFunc();
			}
			else if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
			{
				AoeMonsterLvlGuideEndFunc();
			}
			break;
		case GAMEPLAYMODE.GOLDCITY:
			GoldCityGuideEndDataDo();
			break;
		case GAMEPLAYMODE.DARK:
			LevelModeGuideEndDataDo();
			break;
		}
	}

	/// <summary>
	/// The level is marked complete only once, but the unlock index is set to the current dark mode
	/// index on every finish.
	/// </summary>
	private void LevelModeGuideEndDataDo()
	{
		GameBattleManager.instance.HidePauseBth();
		ScreenshotTool.SetCanAutoPopupShareWindow(can: false);
		int darkModeIndex = m_GameLevelModeStatisticsService.GetDarkModeIndex();
		if (!m_GameLevelModeStatisticsService.GetDarkModeLevelisCompelet(darkModeIndex))
		{
			m_GameLevelModeStatisticsService.SetDarkModeLevelisCompelet(darkModeIndex);
		}
		m_GameLevelModeStatisticsService.SetDarkModeUnlockIndex(darkModeIndex);
	}

	private void GoldCityGuideEndDataDo()
	{
		GameBattleManager.instance.HidePauseBth();
		ScreenshotTool.SetCanAutoPopupShareWindow(can: false);
		int goldCityModeIndex = m_GameLevelModeStatisticsService.GetGoldCityModeIndex();
		if (!m_GameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(goldCityModeIndex))
		{
			m_GameLevelModeStatisticsService.SetGoldCityModeLevelisCompelet(goldCityModeIndex);
		}
		m_GameLevelModeStatisticsService.SetGoldCityModeUnlockIndex(goldCityModeIndex);
	}

	private void LevelModeGuideEndPlayerDo()
	{
		curPlay.basicMovement.PauseMove();
		Player.sharedPlayer().isPause = true;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_VICTORY);
	}

	/// <summary>
	/// Bans a fixed set of guide occurrences, clears a statistic, disables party start, drops the
	/// level from preloading and logs the completion.
	/// </summary>
	private void HugeMonsterLvLGuideEndFunc()
	{
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(22);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(23);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(24);
		JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().DeletPlayerDieByHMTimes();
		JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(canstart: false);
		JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE);
		FlurryStatisticsGame.Guide_CompleteHugeMonster(1);
	}

	private void FlyMonsterAndFYZBLvLGuideEndFunc()
	{
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(25);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(26);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(27);
		JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(canstart: false);
		JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE);
		FlurryStatisticsGame.Guide_CompleteFYZBANDFlyMonster(1);
	}

	private void AoeMonsterLvlGuideEndFunc()
	{
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(28);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(29);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(30);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(31);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(32);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(33);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(34);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(35);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(36);
		JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(canstart: false);
		JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE);
		FlurryStatisticsGame.Guide_CompleteAoeMonster(1);
	}

	/// <summary>
	/// Runs on every tween step. With the default minScore of 0.01, the player freezes once
	/// timeScore drops below 0.02, that is twice minScore.
	/// </summary>
	private void updateTimeScore()
	{
		Time.timeScale = timeScore;
		if (timeScore - minScore < minScore)
		{
			completeSlowly();
		}
	}

	private void rebackTimeScore()
	{
		timeScore = 1f;
		Time.timeScale = timeScore;
	}

	/// <summary>
	/// Called both as the tween nears its end and again when the end UI shows, so the player stays
	/// paused either way.
	/// </summary>
	private void completeSlowly()
	{
		curPlay.basicMovement.PauseMove();
		curPlay.animationPlayer.setIsPause(isPause: true);
	}

	/// <summary>
	/// Plays the hit sound and raises the background music to full volume, then posts the show-UI
	/// notification for the current mode. Default-mode levels also play the finish voice line.
	/// Finally it starts the endBattle countdown.
	/// </summary>
	private void showEndUI()
	{
		mAudioService.PlaytAudio("SFX_Huge_Hit");
		mAudioService.SetVolumeByName("BGM_Jinx", 1f);
		switch (CurPlayMode)
		{
		case GAMEPLAYMODE.GOLDCITY:
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GOLDCITYMODE_END_UI);
			PlayPataModeRondVo();
			break;
		case GAMEPLAYMODE.DARK:
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_DARKMODE_END_UI);
			PlayPataModeRondVo();
			break;
		default:
			mAudioService.PlayYuYin("c000_VO_Tfinish");
			if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
			{
				NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GUIDE_BATTLE_END_UI);
			}
			else if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
			{
				NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GUIDE_BATTLE_END_UI);
			}
			else if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
			{
				NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GUIDE_BATTLE_END_UI);
			}
			else
			{
				NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GUIDE_BATTLE_END_UI);
			}
			break;
		}
		// Started from this component, so the coroutine stops if the component's GameObject is
		// disabled or destroyed.
		base.StartCoroutine(endBattle());
	}

	/// <summary>
	/// Yields one frame per unit of count4EndUI; a count of zero or less skips the wait. It then
	/// restores the time scale and posts the hide notification that matches the one showEndUI
	/// posted. Last, it kills tools, stops the heartbeat and opens the result page.
	/// </summary>
	private IEnumerator endBattle()
	{
		if (count4EndUI > 0f)
		{
			for (int i = 0; (float)i < count4EndUI; i++)
			{
				yield return null;
			}
		}
		rebackTimeScore();
		switch (CurPlayMode)
		{
		case GAMEPLAYMODE.GOLDCITY:
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HIDE_GOLDCITYMODE_END_UI);
			break;
		case GAMEPLAYMODE.DARK:
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HIDE_DARKMODE_END_UI);
			break;
		default:
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HIDE_GUIDE_BATTLE_END_UI);
			break;
		}
		ToolManager.sharedToolManager.KillAllTool();
		mAudioService.StopAudio("SFX_Heartbeat");
		curPlay.GoToReultPage();
	}

	private void PlayPataModeRondVo()
	{
		// Random.Range with int arguments excludes the upper bound, so one of four voice lines,
		// suffixed 0 to 3, is picked.
		int voiceIndex = UnityEngine.Random.Range(0, 4);
		mAudioService.StopAudio("SFX_Heartbeat");
		mAudioService.PlayYuYin("c000_VO_Darkend_" + voiceIndex.ToString());
		mAudioService.PlaytAudio("SFX_BoxOpen_Fever");
		mAudioService.PlaytAudio("SFX_ElectircSword_Attack");
	}
}
