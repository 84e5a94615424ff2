/*
 * Runs the MOVE newbie guide from trigger volumes. The first handled PlayerNoumenon entry after
 * each Call4Hide runs a fixed chain of handlers, and the intro and end handlers act only when
 * nmGobj contains their marker. The intro handler sets MOVE_Init and removes control. The end
 * handler sets MOVE_End, bans the three MOVE steps and restores control, buttons and the pause
 * button. Everything is skipped once MOVE has occurred or while the player is rebirthing.
 */
using UnityEngine;

public class GuideTriggerVelverenZouBi : VwFabs4TriggerGuide
{
    bool isFinishedVelverenZouBi
	{
		get {
			// Checks MOVE itself rather than MOVE_End.
			return JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().IsGuideOccured ((int)NewbieOccurType.MOVE);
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
        // Resetting the latch lets the trigger run again after being hidden.
        isHandleEnter = false;
    }
    
	public override void Call4TriggerEnter(GameObject gobjCollider)
	{
		base.Call4TriggerEnter(gobjCollider);

		// isHandleEnter makes each shown trigger handle at most one entry.
		if (isHandleEnter)
			return;

		if (isFinishedVelverenZouBi || Player.sharedPlayer().rebirthManager.isRebirthing)
		{
			return;
		}

		// Runs for any collider past the guards, before the player-name check.
		GameBattleManager.instance.HidePauseBth();

        if (gobjCollider.name == "PlayerNoumenon")
        {
        	// Latched before the handlers so they run once per showing.
        	isHandleEnter = true;
            handlerIntroVelverenZouBi();
            handlerStartGuide();
            handlerEndGuide();

        	handlerStopPlayerMove();
            handlerNextDriver();
        }
    }
    
    void handlerIntroVelverenZouBi()
    {
        // A negative IndexOf means this is not the intro trigger, so the step is skipped.
        if(nmGobj.IndexOf("GuideTriggerVelverenZouBiIntro") < 0)
            return;
		if (!isFinishedVelverenZouBi)
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.MOVE_Init);
			JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().InputEvent ("DoNotPremisson", InputType.SLICE);
			FlurryStatisticsGame.Guide_VelveRenZouBiLevel(0);
		}
		// Control is taken away on the intro trigger whether or not the guide step was set.
		Player.sharedPlayer().isControl = false;
    }

	void handlerStartGuide()
	{
		// Unlike the upgrade guide, no player guide flag or shield is set here.
		StartGuide((int)NewbieOccurType.MOVE_Start, "GuideTriggerVelverenZouBiStart");
    }

	void handlerEndGuide()
	{
        if(nmGobj.IndexOf("GuideTriggerVelverenZouBiEND") < 0)
            return;
		if (!isFinishedVelverenZouBi)
		{
			BaseSDKManager<FacebookSDKManager>.ShareInstance.FBLogFinishGuide();
			mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.MOVE_End);
			JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().InputEvent ("DoNotPremisson", InputType.SLICE);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)NewbieOccurType.MOVE_Init, true);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)NewbieOccurType.MOVE_Start, true);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)NewbieOccurType.MOVE_End, true);
			FlurryStatisticsGame.Guide_VelveRenZouBiLevel(1);
		}

        // These restores run on every END trigger and undo the intro and stop steps.
        Player.sharedPlayer().SetisPuaseCombTime(false);
        Player.sharedPlayer().isControl = true;
        MyButton.isFreeze = false;

		GameBattleManager.instance.ShowPauseBth();
    }

    void handlerStopPlayerMove()
    {
		if(!isFinishedVelverenZouBi)
		{
			// MyButton stays frozen until handlerEndGuide releases it.
			GuideStopPlayerMove("GuideStop");

			MyButton.isFreeze = true;
		}
    }

    void handlerNextDriver()
    {
        NextDriver("FeiyanzoubiGuideTrigger_s");
    }
}
