/*
 * Acts as a pickup on the path. When an object named PlayerNoumenon enters the trigger while not
 * rebirthing, it plays a sound, turns on the electric knife, shows the pick-up effect on the
 * player, reports two task KPIs and deactivates itself. Start subscribes to the refresh-unlock
 * notification. ResetDatas reactivates the object and reapplies the unlock state: the collider and
 * children are on only while "t006" is open.
 */
using BrireRel;
using UnityEngine;

public class SigngleElectricSkniefStarter : PathAwareObject
{
	private bool isShow;

	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REFRESH_SYSTEM_UNLOCK);
	}

	public override void ResetDatas()
	{
		isShow = false;
		base.gameObject.SetActive(value: true);
		JinxRefreshSystemUnlock();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			// During rebirth the pickup is ignored and stays active for a later touch.
			if (Player.sharedPlayer().rebirthManager.isRebirthing)
			{
				return;
			}
			mAudioService.PlaytAudio("SFX_IngameTool_Get");
			Player player = Player.sharedPlayer();
			ToolManager.sharedToolManager.jinxElectricKnief.OnElectricKnife();
			// GetChild(4) is the player's fifth child by index, so the player needs at least five
			// children.
			player.particleActiveManager.PickUpTool(player.transform.GetChild(4));
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_TOOL_ANY);
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_FLASH_TOOL);
			// Stays hidden until ResetDatas reactivates it.
			base.gameObject.SetActive(value: false);
		}
	}

	private void JinxRefreshSystemUnlock()
	{
		if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("t006"))
		{
			base.gameObject.GetComponent<BoxCollider>().enabled = true;
			ShowChild();
		}
		else
		{
			// With the feature locked, turning off the collider stops OnTriggerEnter. Hiding the
			// children removes the visuals while the object itself stays active.
			base.gameObject.GetComponent<BoxCollider>().enabled = false;
			HideChild();
		}
	}

	private void HideChild()
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(value: false);
		}
	}

	private void ShowChild()
	{
		if (!isShow)
		{
			isShow = true;
		}
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(value: true);
		}
	}
}
