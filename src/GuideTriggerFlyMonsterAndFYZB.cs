/*
 * Runs the flying-monster tutorial, keyed to the AIR_COMBAT guide values, when the player body
 * enters a guide trigger, with one intro, one start and one end step. The trigger's name nmGobj
 * decides which steps act, and isHandleEnter lets entry act once per show until Call4Hide clears
 * it. The intro takes control away, the start step goes through StartGuide unless the guide is not
 * forced, and the end step restores control and the pause button.
 */
using UnityEngine;

public class GuideTriggerFlyMonsterAndFYZB : VwFabs4TriggerGuide
{
	bool isFinishedFlyMonsterAndFYZBGuide {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().IsGuideOccured ((int)NewbieOccurType.AIR_COMBAT);
		}
	}

	/// <summary>
	/// When true, the start step, the movement stop and the end bookkeeping are skipped.
	/// </summary>
	bool CanSkipGuide{
		get{
			return  JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().GetNoQiangzhiFMFYZBGuide ();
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

		// This guard is set only on a player hit, so repeat overlaps before the next hide do
		// nothing.
		if (isHandleEnter)
			return;

		if (Player.sharedPlayer().rebirthManager.isRebirthing)
		{
			return;
		}

		// Hidden for any collider that gets this far, and shown again only by handlerEndGuide.
		GameBattleManager.instance.HidePauseBth();

        if (gobjCollider.name == "PlayerNoumenon")
        {
        	isHandleEnter = true;
            handlerIntroFlyMonsterAndFYZB();
            handlerStartGuide();
            handlerEndGuide();
        	handlerStopPlayerMove();
            handlerNextDriver();
        }
    }
    
    void handlerIntroFlyMonsterAndFYZB()
    {
        if(nmGobj.IndexOf("GuideTriggerFlyMonsterAndFYZBIntro") < 0)
            return;

			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AIR_COMBAT_Init);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("DoNotPremisson",InputType.SLICE);
			// Posts the skip-button notice only once handlerEndGuide has enabled it on an earlier
			// forced run.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowFMFYZBGuideSkipBth())
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_CONVERSATION_SKIPBTH);
			FlurryStatisticsGame.Guide_CompleteFYZBANDFlyMonster(0);
			Player.sharedPlayer().isControl = false;
    }

	void handlerStartGuide()
	{
		if (!CanSkipGuide)
		{
			StartGuide((int)NewbieOccurType.AIR_COMBAT_Start, "GuideTriggerFlyMonsterAndFYZBStart");
		}
	}

	void handlerEndGuide()
	{
		if(nmGobj.IndexOf("GuideTriggerFlyMonsterAndFYZBEND") < 0)
			return;
		// A skippable guide still gets its control and buttons restored below.
		if (!CanSkipGuide)
		{
			BaseSDKManager<FacebookSDKManager>.ShareInstance.FBLogFinishGuide();
			if(!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowFMFYZBGuideSkipBth())
				JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanShowFMFYZBGuideSkipBth(true);
			mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AIR_COMBAT_End);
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
			// Runs after handlerEndGuide, so the end trigger must not freeze the buttons again.
			if(nmGobj.IndexOf("GuideTriggerFlyMonsterAndFYZBEND") < 0)
				MyButton.isFreeze = true;
		}
	}

    void handlerNextDriver()
    {
        NextDriver("FlyMonsterAndFYZBGuideTrigger_s");
    }
}
