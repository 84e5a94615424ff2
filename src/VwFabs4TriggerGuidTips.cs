/*
 * Shows a direction-arrow hint while the object named PlayerNoumenon is inside this trigger, and
 * may slow game time. OnTriggerEnter returns early at difficulty 2 or above unless the mode is
 * easy travel. Otherwise it sets isComing, may set Time.timeScale to TimeScale, raises
 * InputManager.isInContralTips and calls ShowArrow. While isComing is true, FixedUpdate re-posts
 * the arrow when the player's direction changes and there is no raycast target. CloseTips,
 * OnTriggerExit and OnDisable restore time, clear the input flag and post the close-all-arrows
 * notification.
 */
using System.Collections;
using UnityEngine;

public class VwFabs4TriggerGuidTips : MonoBehaviour
{
	/// <summary>
	/// Static, so all instances share it; once ShowArrow sets it to 1, later slow-downs use 1 as
	/// well.
	/// </summary>
	public static float TimeScale = 0.3f;

	[SerializeField]
	private GuideContralTips ContralTips;

	[SerializeField]
	private bool isUseMianBanContralTips;

	/// <summary>
	/// Last direction ShowArrow posted; FixedUpdate compares against it so an unchanged direction
	/// is not posted again.
	/// </summary>
	private string CurFangXiang = "";

	/// <summary>
	/// Lets UpdataForFlurry add to the counter at most once per instance.
	/// </summary>
	private bool isAddFeverYinDaoBuShu;

	public bool isComing;

	private Player playerScript => Player.sharedPlayer();

	private void FixedUpdate()
	{
		if (isComing)
		{
			string direction = playerScript.GetRealContralTips().ToString();
			if (CurFangXiang != direction && !playerScript.rayCastManager.CheckHasTarget())
			{
				NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
				ShowArrow();
			}
		}
	}

	public void CloseTips()
	{
		// Resets only while the tip's factor is still active, so a different timeScale set
		// elsewhere is kept.
		if (Time.timeScale == TimeScale)
		{
			Time.timeScale = 1f;
		}
		isComing = false;
		InputManager.isInContralTips = false;
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (isComing || !(other.gameObject.name == "PlayerNoumenon"))
		{
			return;
		}
		if (playerScript.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow() >= 2 && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode() != GAMEPLAYMODE.EASYTTRAVEL)
		{
			return;
		}
		isComing = true;
		// For a fixed Up tip while jumping, only the counter is updated; isComing stays true, but
		// no arrow, slow-down or input flag follows.
		if (isUseMianBanContralTips && ContralTips == GuideContralTips.Up && playerScript.basicMovement.isJumping && isUseMianBanContralTips)
		{
			UpdataForFlurry(ContralTips.ToString());
			return;
		}
		if (!playerScript.rayCastManager.CheckHasTarget() && JinxServiceFactory.SharedJinxServiceFactory().GuideModel == 2)
		{
			Time.timeScale = TimeScale;
		}
		InputManager.isInContralTips = true;
		ShowArrow();
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			if (Time.timeScale == TimeScale)
			{
				Time.timeScale = 1f;
			}
			InputManager.isInContralTips = false;
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
			GameBattleManager.instance.ShowPauseBth();
			ScreenshotTool.SetCanAutoPopupShareWindow(can: true);
		}
	}

	private void OnDisable()
	{
		if (isComing)
		{
			Debug.Log("OnDisable");
			if (Time.timeScale == TimeScale)
			{
				Time.timeScale = 1f;
			}
			InputManager.isInContralTips = false;
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
			isComing = false;
		}
	}

	private void ShowArrow()
	{
		Hashtable hashtable = new Hashtable();
		string direction;
		// Uses the player's live direction or the fixed serialized one.
		if (!isUseMianBanContralTips)
		{
			direction = playerScript.GetRealContralTips().ToString();
		}
		else
		{
			direction = ContralTips.ToString();
		}
		hashtable["direction"] = direction;
		CurFangXiang = direction;
		if (JinxServiceFactory.SharedJinxServiceFactory().GuideModel != 2)
		{
			TimeScale = 1f;
		}
		hashtable["timescale"] = TimeScale.ToString();
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_ARROW_FOR_GUIDETIPS, hashtable);
		UpdataForFlurry(direction);
	}

	private void UpdataForFlurry(string Contral)
	{
		if (!isAddFeverYinDaoBuShu)
		{
			TemporarySavePointDataManager.FeverYinDaoBuShu++;
			isAddFeverYinDaoBuShu = true;
		}
	}
}
