/*
 * A ground monster that hides its mode and particle children on reset and shows them once the
 * player comes within ShowMonsterDistance on z. Under the warning conditions it reshapes the
 * attack trigger by lane.
 */
using UnityEngine;

public class FerverMonster : Monster {
	public float ShowMonsterDistance;
	private GameObject mode;
	private GameObject particles;
	private bool isModeShow;

	public override void PlayFirstAnimation() {
	}

	public override void AfterReset()
	{
		mode = this.gameObject.transform.GetChild(2).gameObject;
		particles = this.gameObject.transform.GetChild(0).GetChild(4).gameObject;
		monsterAnimationController.ResetIdel();
		HideMode();
		LookAt();
	}
	public override void AfterUpdate()
	{
		// isModeShow is cleared in HideMode, so ShowMode runs once after each reset.
		if (Mathf.Abs(base.transform.position.z - this.playerScript.transform.position.z) <= ShowMonsterDistance&&!isModeShow)
		{
			ShowMode();
		}
		if (distanceWithPlayer <= unlockLookAtPlayerDistanceA && mosterState == MonsterState.WARNING && isLookAtPlayer && Player.sharedPlayer().isControl)
		{
			SelectTriggerRange();
		}
	}

	void HideMode()
	{
		particles.SetActive(false);
		mode.SetActive(false);
		isModeShow = false;
	}
	void ShowMode()
	{
		particles.SetActive(true);
		mode.SetActive(true);
		isModeShow = true;
	}
	/// <summary>
	/// The empty body means calling SelectLifeBar on this monster does nothing.
	/// </summary>
	public override void SelectLifeBar()
	{

	}
    public override void PlayMonsterDieSound()
    {
        mAudioService.PlayYinXiao("SFX_F_NormalDead", 1.0f);
    }
}
