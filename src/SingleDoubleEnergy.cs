/*
 * Uses the same pickup pattern to turn on double energy. Instead of task KPIs, it records a
 * battle-tool pickup with the current task-listening manager, except during the guide. Its
 * JinxRefreshSystemUnlock has no feature check, so every reset enables the collider and children.
 */
using BrireRel;
using UnityEngine;

public class SingleDoubleEnergy : PathAwareObject
{
	private bool isShow;

	private RenWuJianTingManager mRenWuJianTingManager => JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();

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
		if (!(other.gameObject.name == "PlayerNoumenon"))
		{
			return;
		}
		// While rebirthing, the touch is ignored and the pickup stays available.
		if (Player.sharedPlayer().rebirthManager.isRebirthing)
		{
			return;
		}
		mAudioService.PlaytAudio("SFX_IngameTool_Get");
		Player player = Player.sharedPlayer();
		ToolManager.sharedToolManager.jinxDoubleEnergy.OnDoubleEnergy();
		player.particleActiveManager.PickUpTool(player.transform.GetChild(4));
		// Guide runs are skipped, so pickups during the guide are not recorded with the manager.
		if (!Player.sharedPlayer().isGuide)
		{
			mRenWuJianTingManager.AddGetBattleTool(FaLaoHuHang.JiaFaLao(1));
		}
		// Deactivated until ResetDatas is called again.
		base.gameObject.SetActive(value: false);
	}

	private void JinxRefreshSystemUnlock()
	{
		// Unlike the other starters, no function-open check gates this pickup.
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		ShowChild();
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
