/*
 * Runs the AoE-monster tutorial steps when the player body enters a guide trigger. Substrings of
 * the trigger's name nmGobj decide which steps act, so one class serves the intro, start and end
 * triggers of three stages. Call4TriggerEnter acts at most once per show, guarded by
 * isHandleEnter, which Call4Hide clears. Intro steps take control from the player, and start steps
 * go through StartGuide unless the guide is skippable. End steps give back control, buttons and
 * the pause button, and the movement stop and NextDriver run last.
 */
using UnityEngine;

public class GuideTriggeAoeMonster : VwFabs4TriggerGuide
{
	bool isFinishedAoeMonsterGuide {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().IsGuideOccured ((int)NewbieOccurType.AOE_MONSTER);
		}
	}

	/// <summary>
	/// True when the newbie guide service marks the AoE guide as not forced. In that case the start
	/// steps, the player stop and the final-stage bookkeeping are left out.
	/// </summary>
	bool CanSkipGuide{
		get{
			return  JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().GetNoQiangzhiAoeGuide ();
		}
	}
    /// <summary>
    /// Clears the once-only guard so the trigger can react again after it is hidden and shown.
    /// </summary>
    public override void Call4Hide()
    {
        base.Call4Hide();
        isHandleEnter = false;
    }

    private AudioService mAudioService
	{
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();
		}
	}
    
	public override void Call4TriggerEnter(GameObject gobjCollider)
	{
		base.Call4TriggerEnter(gobjCollider);

		// Once the guard is set, further overlaps in the same show return here, so the steps
		// cannot run twice.
		if (isHandleEnter)
			return;

		if (Player.sharedPlayer().rebirthManager.isRebirthing)
		{
			return;
		}

		// Runs for any collider that gets past the checks above, before the name test. Only the
		// end handlers show the button again.
		GameBattleManager.instance.HidePauseBth();

        // Intro and end handlers each test the trigger name and return early on a miss, so calling
        // them all in a row runs only the ones this trigger is named for. For example, a name
        // containing Intro2 passes only handlerIntro2AoeMonster's test among them.
        if (gobjCollider.name == "PlayerNoumenon")
        {
        	isHandleEnter = true;
            handlerIntro1AoeMonster();
        	handlerIntro2AoeMonster();
        	handlerIntro3AoeMonster();

        	handlerStart1Guide();
        	handlerStart2Guide();
        	handlerStart3Guide();

            handlerEnd1Guide();
        	handlerEnd2Guide();
        	handlerEnd3Guide();
        	
        	// Runs after the end handlers, so on an END trigger it must not freeze the buttons
        	// those handlers just unfroze.
        	handlerStopPlayerMove();
            handlerNextDriver();
			
        }
    }
    
    void handlerIntro1AoeMonster()
    {
        // A name without this substring gives IndexOf -1, and the step is skipped.
        if(nmGobj.IndexOf("GuideTriggerAoeMonsterIntro1") < 0)
            return;
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AOE_1_Init);
			// Moves the guide index to this stage's Init value, then sends the same input event
			// every step here uses.
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
			// The skip-button notice is posted only once the statistics service allows it, and
			// handlerEnd3Guide is what turns that flag on.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowAoeGuideSkipBth())
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_CONVERSATION_SKIPBTH);
			// Only the first intro reports to Flurry.
			FlurryStatisticsGame.Guide_CompleteAoeMonster(0);
			Player.sharedPlayer().isControl = false;
    }
		void handlerIntro2AoeMonster()
		{
			if(nmGobj.IndexOf("GuideTriggerAoeMonsterIntro2") < 0)
				return;
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AOE_2_Init);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowAoeGuideSkipBth())
				NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_CONVERSATION_SKIPBTH);
			Player.sharedPlayer().isControl = false;
		}
		void handlerIntro3AoeMonster()
		{
			if(nmGobj.IndexOf("GuideTriggerAoeMonsterIntro3") < 0)
				return;
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AOE_3_Init);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowAoeGuideSkipBth())
				NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_CONVERSATION_SKIPBTH);
			Player.sharedPlayer().isControl = false;
		}

	void handlerStart1Guide()
	{
		// StartGuide gets the stage's Start index and the trigger name it belongs to. Nothing is
		// started when the guide can be skipped.
		if (!CanSkipGuide)
		{
			StartGuide((int)NewbieOccurType.AOE_1_Start, "GuideTriggerAoeMonsterStart1");
		}
	}

	void handlerStart2Guide()
	{
		if (!CanSkipGuide)
		{
			StartGuide((int)NewbieOccurType.AOE_2_Start, "GuideTriggerAoeMonsterStart2");
		}
	}

	void handlerStart3Guide()
	{
		if (!CanSkipGuide)
		{
			StartGuide((int)NewbieOccurType.AOE_3_Start, "GuideTriggerAoeMonsterStart3");
		}
	}

	void handlerEnd1Guide()
	{
        if (nmGobj.IndexOf("GuideTriggerAoeMonsterEND1") < 0)
            return;
		// Ends stage one: plays the voice line and sets the End index. It then restores the combo
		// timer, player control, the buttons and the pause button that was hidden on entry.
		mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AOE_1_End);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
		Player.sharedPlayer().SetisPuaseCombTime(false);
		Player.sharedPlayer().isControl = true;
		MyButton.isFreeze = false;
		GameBattleManager.instance.ShowPauseBth();
	}
	void handlerEnd2Guide()
	{
		if(nmGobj.IndexOf("GuideTriggerAoeMonsterEND2") < 0)
			return;
		mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AOE_2_End);
		JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
		Player.sharedPlayer().SetisPuaseCombTime(false);
		Player.sharedPlayer().isControl = true;
		MyButton.isFreeze = false;
		GameBattleManager.instance.ShowPauseBth();
	}
	void handlerEnd3Guide()
	{
		if(nmGobj.IndexOf("GuideTriggerAoeMonsterEND3") < 0)
			return;
		// When the guide is skippable, the logging, voice and End index are skipped, but control
		// is still restored below.
		if (!CanSkipGuide)
		{
			BaseSDKManager<FacebookSDKManager>.ShareInstance.FBLogFinishGuide();
			// After a forced run reaches the last stage, later intros may offer the skip button.
			if(!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowAoeGuideSkipBth())
				JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanShowAoeGuideSkipBth(true);
			mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.AOE_3_End);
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
			// "GuideTriggerAoeMonsterEND" is contained in END1, END2 and END3, so all three end
			// triggers leave the buttons unfrozen. A Start2 trigger, by contrast, freezes them.
			if (nmGobj.IndexOf("GuideTriggerAoeMonsterEND") < 0)
				MyButton.isFreeze = true;
		}
	}

    void handlerNextDriver()
    {
        // Hands this guide's tag to NextDriver after all steps have run.
        NextDriver("AoeMonsterGuideTrigger_s");
    }
}
