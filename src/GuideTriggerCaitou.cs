/*
 * Runs the UPGRADE newbie guide from trigger volumes. The first handled PlayerNoumenon entry after
 * each Call4Hide runs a fixed chain of handlers. The intro and end handlers act only when this
 * object's name, nmGobj, contains their marker text. The intro handler sets UPGRADE_Init and takes
 * control away; the end handler sets UPGRADE_End, bans all three UPGRADE steps and restores
 * control, the pause button and the shield state. Nothing runs once UPGRADE_End has occurred or
 * while the player is rebirthing.
 */
using UnityEngine;

public class GuideTriggerCaitou : VwFabs4TriggerGuide
{
	bool isFinishedCaitouGuid {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().IsGuideOccured ((int)NewbieOccurType.UPGRADE_End);
		}
	}
    /// <summary>
    /// Clearing isHandleEnter lets the next entry after hiding run the handler chain again.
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

		// Latches after one handled entry, so repeated trigger contacts during the guide are
		// ignored.
		if (isHandleEnter)
			return;

		if (isFinishedCaitouGuid || Player.sharedPlayer().rebirthManager.isRebirthing)
		{
			return;
		}

		// Runs for any collider that gets past the guards above, not only the player.
		GameBattleManager.instance.HidePauseBth();

        if (gobjCollider.name == "PlayerNoumenon")
        {
        	// Set before the handlers so nothing they trigger can re-enter the chain.
        	isHandleEnter = true;
            handlerIntroCaitouGuide();
            handlerStartGuide();
            handlerEndGuide();

        	handlerStopPlayerMove();
            handlerNextDriver();
        }
    }
    
    void handlerIntroCaitouGuide()
    {
        // IndexOf below zero means the marker is absent from the name, so non-intro triggers skip
        // this step.
        if(nmGobj.IndexOf("GuideTriggerCaitouIntro") < 0)
            return;
		if (!isFinishedCaitouGuid)
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.UPGRADE_Init);
			JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().InputEvent ("DoNotPremisson", InputType.SLICE);
			FlurryStatisticsGame.Guide_AOELevel(0);
		}
		Player.sharedPlayer().SetisPuaseCombTime(false);
		Player.sharedPlayer().isControl = false;
    }

	void handlerStartGuide()
	{
		StartGuide((int)NewbieOccurType.UPGRADE_Start, "GuideTriggerCaitouStart");
		Player.sharedPlayer().isGuide = true;
		// The shield turned on here is removed by KillShield in handlerEndGuide.
		ToolManager.sharedToolManager.jinxShield.OnShield(10,true);
	}

	void handlerEndGuide()
	{
        if(nmGobj.IndexOf("GuideTriggerCaitouEND") < 0)
            return;
		if (!isFinishedCaitouGuid)
		{
			BaseSDKManager<FacebookSDKManager>.ShareInstance.FBLogFinishGuide();
			mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.UPGRADE_End);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)NewbieOccurType.UPGRADE_Init, true);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)NewbieOccurType.UPGRADE_Start, true);
			JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)NewbieOccurType.UPGRADE_End, true);
			FlurryStatisticsGame.Guide_AOELevel(1);
		}
		// These resets run on every END trigger and undo the guide flag, the frozen buttons, the
		// hidden pause button and the shield set by earlier steps.
		Player.sharedPlayer().SetisPuaseCombTime(false);
		Player.sharedPlayer().isGuide = false;
		Player.sharedPlayer().isControl = true;
		MyButton.isFreeze = false;
		GameBattleManager.instance.ShowPauseBth();
		ToolManager.sharedToolManager.jinxShield.KillShield();
	}

	void handlerStopPlayerMove()
	{
		if(!isFinishedCaitouGuid)
		{
			// MyButton stays frozen until handlerEndGuide clears it.
			GuideStopPlayerMove("GuideStop");
			MyButton.isFreeze = true;
		}
	}

    void handlerNextDriver()
    {
        NextDriver("CaitouGuideTrigger_s");
    }
}
