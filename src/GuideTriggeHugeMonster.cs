/*
 * Runs the huge-monster tutorial when the player body enters a guide trigger, with one intro, one
 * start and one end step. The trigger's name nmGobj decides which steps act, and isHandleEnter
 * lets entry act once per show until Call4Hide clears it. The intro takes control away, the start
 * step goes through StartGuide unless the guide is not forced, and the end step gives control,
 * buttons and the pause button back.
 */
using UnityEngine;

public class GuideTriggeHugeMonster : VwFabs4TriggerGuide
{
	bool isFinishedHugeMonsterGuide {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().IsGuideOccured ((int)NewbieOccurType.HUGE_MONSTER);
		}
	}

	/// <summary>
	/// Reads the not-forced flag for the huge-monster guide. When it is true, start, stop and end
	/// bookkeeping are left out.
	/// </summary>
	bool CanSkipGuide{
		get{
			return  JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().GetNoQiangzhiHugeGuide ();
		}
	}

	private AudioService mAudioService
	{
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();
		}
	}
    public override void Call4Hide()
    {
        base.Call4Hide();
        isHandleEnter = false;
    }
    
	public override void Call4TriggerEnter(GameObject gobjCollider)
	{
		base.Call4TriggerEnter(gobjCollider);

		// This guard is set below on a player hit, so repeat overlaps in one show are ignored.
		if (isHandleEnter)
			return;

		if (Player.sharedPlayer().rebirthManager.isRebirthing)
		{
			return;
		}

		// Hidden before the name check, and handlerEndGuide is the step that shows it again.
		GameBattleManager.instance.HidePauseBth();

        if (gobjCollider.name == "PlayerNoumenon")
        {
        	isHandleEnter = true;
            handlerIntroHugeMonster();
            handlerStartGuide();
            handlerEndGuide();
        	handlerStopPlayerMove();
            handlerNextDriver();
        }
    }
    
    void handlerIntroHugeMonster()
    {
        if(nmGobj.IndexOf("GuideTriggerHugeMonsterIntro") < 0)
            return;

			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.HUGE_Init);
            JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().InputEvent ("DoNotPremisson", InputType.SLICE);
			// The skip-button notice appears only after a forced run through handlerEndGuide has
			// enabled it.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowHugeGuideSkipBth())
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_CONVERSATION_SKIPBTH);
			FlurryStatisticsGame.Guide_CompleteHugeMonster(0);
			Player.sharedPlayer().isControl = false;
    }

	void handlerStartGuide()
	{
		if (!CanSkipGuide)
		{
			StartGuide((int)NewbieOccurType.HUGE_Start, "GuideTriggerHugeMonsterStart");
		}
	}

	void handlerEndGuide()
	{
        if(nmGobj.IndexOf("GuideTriggerHugeMonsterEND") < 0)
            return;
		// When the guide is skippable, only the control restore below runs.
		if (!CanSkipGuide)
		{
			BaseSDKManager<FacebookSDKManager>.ShareInstance.FBLogFinishGuide();
			if(!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowHugeGuideSkipBth())
				JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanShowHugeGuideSkipBth(true);
			mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.HUGE_End);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
		}

		Player.sharedPlayer().SetisPuaseCombTime(false);
		Player.sharedPlayer().isControl = true;
		MyButton.isFreeze = false;
		GameBattleManager.instance.ShowPauseBth();
	}

	void handlerStopPlayerMove()
	{
		if(!CanSkipGuide)
		{
			GuideStopPlayerMove("GuideStop");
			// On the end trigger the buttons stay unfrozen, because this runs after
			// handlerEndGuide has unfrozen them.
			if(nmGobj.IndexOf("GuideTriggerHugeMonsterEND") < 0)
				MyButton.isFreeze = true;
		}
	}

    void handlerNextDriver()
    {
        NextDriver("HugeMonsterGuideTrigger_s");
    }
}
