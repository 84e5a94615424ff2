/*
 * Base trigger view for the first battle tutorial. Entry is handled only when the player's body
 * enters, guide 0 has not occurred, the player is not being revived and this instance has not
 * handled an entry since its last hide. It then runs a fixed chain of handlers, and each one acts
 * only if the object name nmGobj contains its own marker text. The handlers start or end the
 * guide, feed guide input, nearly freeze time and pause or resume the combo timer.
 * VwFabs4TriggerEndBattle extends this class and adds its own handling after the base call.
 */
using UnityEngine;
using BrireRel;

public class VwFabs4TriggerGuide : ViewBase
{
	protected bool isHandleEnter;

	private INewbieGuideService guideData => JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();

	public Player curPlay => Player.sharedPlayer();

	private InGameDataManager ingamedatamanager => curPlay.ingamedatamanager;

	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	private bool isFinishedBattleGuid => isFinishedGuidByIndex(0);

	public bool isFinishedGuidByIndex(int index)
	{
		return guideData.IsGuideOccured(index);
	}

	/// <summary>
	/// Clearing isHandleEnter lets the next entry after a re-show run the handlers again.
	/// </summary>
	public override void Call4Hide()
	{
		base.Call4Hide();
		isHandleEnter = false;
	}

	/// <summary>
	/// All handlers run in this order, and a name can match several. For example,
	/// "forntGuideTriggerAir" contains "forntGuideTrigger", so both NextDriver and handlerInAir
	/// act. "PlainDescGuideStopTrigger" drives both GuideStopPlayerMove and handlerFinishedPlain.
	/// </summary>
	public override void Call4TriggerEnter(GameObject gobjCollider)
	{
		base.Call4TriggerEnter(gobjCollider);
		if (!isFinishedBattleGuid && !Player.sharedPlayer().rebirthManager.isRebirthing && !isHandleEnter && !(gobjCollider.name != "PlayerNoumenon"))
		{
			isHandleEnter = true;
			handlerStartGuide();
			handlerEndGuide();
			handlerNextDriver();
			handlerInAir();
			handlerStopPlayerMove();
			handlerUnlockComboEndTime();
			handlerFinishedPlain();
		}
	}

	private void handlerStartGuide()
	{
		StartGuide(0, "frontGuideStartTrigger");
	}

	/// <summary>
	/// Guide index 0 also sets the total-guide result flag, activates three guide occurrences and
	/// logs the start. Any matching index removes control and pauses the combo timer.
	/// </summary>
	public void StartGuide(int GuideIndex, string TriggerName)
	{
		if (nmGobj.IndexOf(TriggerName) >= 0)
		{
			guideData.SetGuideIndex(GuideIndex);
			if (GuideIndex == 0)
			{
				ResultNewPageManager.mIsGameTotalGuide = true;
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(14);
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(20000);
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(15);
				FlurryStatisticsGame.Guide_FirstLevelCompleteOrNot(0);
				FlurryStatisticsGame.GuideBattle(1);
			}
			curPlay.isControl = false;
			curPlay.SetisPuaseCombTime(isPuase: true);
		}
	}

	/// <summary>
	/// Guides 0 and 1 are banned and logged only on the first finish. The guide index is reset to
	/// -1 and preferences are flushed on every match.
	/// </summary>
	private void handlerEndGuide()
	{
		if (nmGobj.IndexOf("frontGuideCompleteTrigger") >= 0)
		{
			if (!isFinishedGuidByIndex(0))
			{
				BaseSDKManager<FacebookSDKManager>.ShareInstance.FBLogFinishGuide();
				guideData.BanGuideOccurrence(0);
				guideData.BanGuideOccurrence(1);
				FlurryStatisticsGame.Guide_FirstLevelCompleteOrNot(1);
				FlurryStatisticsGame.GuideBattle(3);
				ResultNewPageManager.isNeedShowWujinGoHome = true;
			}
			guideData.SetGuideIndex(-1);
			PreviewLabs.SunnyPlayerPrefs.Flush();
		}
	}

	private void handlerStopPlayerMove()
	{
		GuideStopPlayerMove("PlainDescGuideStopTrigger");
	}

	/// <summary>
	/// Any name containing "Stop" also qualifies. The player is frozen only when the current guide
	/// step expects one of the four slice inputs.
	/// </summary>
	public void GuideStopPlayerMove(string TriggerName)
	{
		bool isStopTrigger = nmGobj.IndexOf(TriggerName) >= 0;
		if (!isStopTrigger)
		{
			isStopTrigger = nmGobj.IndexOf("Stop") >= 0;
		}
		if (!isStopTrigger)
		{
			return;
		}
		string inputName = guideData.GetGuideStepData().inputName;
		if (inputName == "LeftSlice" || inputName == "RightSlice" || inputName == "UpSlice" || inputName == "DownSlice")
		{
			curPlay.basicMovement.PauseMove();
			mAudioService.StopAudio("SFX_Climb");
			// A tiny positive scale rather than 0, so time still barely advances while the arrow
			// is shown.
			Time.timeScale = 1E-05f;
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.GUIDE_SHOW_ARROW_IMMEDIATE);
		}
	}

	private void handlerNextDriver()
	{
		NextDriver();
	}

	/// <summary>
	/// The optional TriggerName is checked only after the three fixed markers fail.
	/// </summary>
	public void NextDriver(string TriggerName = null)
	{
		bool isGuideTrigger = nmGobj.IndexOf("forntGuideTrigger") >= 0;
		if (!isGuideTrigger)
		{
			isGuideTrigger = nmGobj.IndexOf("PlainDescGuideTrigger") >= 0;
		}
		if (!isGuideTrigger)
		{
			isGuideTrigger = nmGobj.IndexOf("forntGuideUpSliceTrigger") >= 0;
		}
		if (!isGuideTrigger && TriggerName != null)
		{
			isGuideTrigger = nmGobj.IndexOf(TriggerName) >= 0;
		}
		if (isGuideTrigger)
		{
			guideData.InputEvent("DoNotPremisson", InputType.SLICE);
			curPlay.SetisPuaseCombTime(isPuase: true);
		}
	}

	/// <summary>
	/// Slows both the global time scale and the player's own clockScale, and pauses movement.
	/// </summary>
	private void handlerInAir()
	{
		if (nmGobj.IndexOf("forntGuideTriggerAir") >= 0)
		{
			Time.timeScale = 1E-05f;
			curPlay.clockScale = 1E-05f;
			curPlay.basicMovement.PauseMove();
		}
	}

	private void handlerFinishedPlain()
	{
		if (nmGobj.IndexOf("PlainDescGuideStopTrigger") >= 0)
		{
			guideData.InputEvent("PlainDesc", InputType.SLICE);
		}
	}

	private void handlerUnlockComboEndTime()
	{
		if (nmGobj.IndexOf("frontGuideLastCompleteTrigger") >= 0)
		{
			curPlay.SetisPuaseCombTime(isPuase: false);
		}
	}

	private void handlerStatistics()
	{
		_ = nmGobj.IndexOf("guideStatisticsTrigger") >= 0;
	}
}
