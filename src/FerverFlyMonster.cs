/*
 * A flying monster that works out each frame whether to rise or sink with the player, and moves
 * its body child (index 0) and child 3 to match. AfterUpdate runs the follow check first, switches
 * the particles on once when the player comes within ShowMonsterDistance on z, and reshapes the
 * attack trigger while the monster is warning. Three flags share the follow state:
 * firstInRangeIsCanFollow holds back the height test until the first entry into range,
 * rangeIsCanFollow keeps that result, and isCanFollow gates the vertical movement.
 * CloseColliderWithDelay turns the triggers off for two seconds.
 */
using System.Collections;
using UnityEngine;

public class FerverFlyMonster : Monster {
	public float followPlayerDistance;
	public float followPlayerHight;
	public float canfollowPlayerHight;
	public float ShowMonsterDistance;
	private GameObject mode;
	private GameObject particles;
	private bool isModeShow;
	public Vector3 attackTriggerOtherSideSize = new Vector3(0f, 0f, 0f);
	public Vector3 attackTriggerOtherSideCenter = new Vector3(0f, 0f, 0f);
	public bool canLogz;
	private float followPostionY;
	private float flyMonsterLocalY;
	private bool isCanFollow;
	private bool firstInRangeIsCanFollow = true;
	private bool rangeIsCanFollow;
	private float Zdist;
	private float Ydist;

	public override void PlayFirstAnimation() {
	}
	IEnumerator DelyShowMode()
	{
		yield return new WaitForSeconds(0.8f);
		mode.SetActive(true);
	}
	public override void AfterReset()
	{
		// Caches the children that later code reads by index. The body's starting local y becomes
		// flyMonsterLocalY, and the follow logic uses flyMonsterLocalY - 1 as its floor.
		mode = this.gameObject.transform.GetChild(2).gameObject;
		particles = this.gameObject.transform.GetChild(0).GetChild(4).gameObject;
		isModeShow = false;
		flyMonsterLocalY = this.gameObject.transform.GetChild(0).localPosition.y;
		isCanFollow = false;
	}
	public override void AfterUpdate()
	{
		CheackPlayerPostionToFollow();
		// Only the particles are switched on here. isModeShow stops this from running again every
		// frame.
		if (Mathf.Abs(base.transform.position.z - this.playerScript.transform.position.z) <= ShowMonsterDistance&&!isModeShow)
		{
			particles.SetActive(true);
			isModeShow = true;
		}
		if (distanceWithPlayer<=unlockLookAtPlayerDistanceA && mosterState == MonsterState.WARNING && isLookAtPlayer && Player.sharedPlayer().isControl)
		{
			SelectTriggerRange();
		}
	}

	void HideMode()
	{
		particles.SetActive(false);
		mode.SetActive(false);
	}
	void ShowMode()
	{
		particles.SetActive(true);
		mode.SetActive(true);
		isModeShow = true;
	}
	public override void SelectTriggerRange()
	{
		SetSelectColider(true);
		// Compares lane indices. In the same lane the monster uses the forward trigger and stops
		// looking at the player. If the monster's index is lower (for example monster 0, player
		// 2), it uses the OtherSide trigger; if it is higher, it uses the Side trigger.
		if (this.basicLeftRigthMovement.GetNowRoadIndex() == this.playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex())
		{
			this.attackTrigger.size = this.attackTriggerforwardSize;
			this.attackTrigger.center = this.attackTriggerforwardCenter;
			this.NotLookAt();
		}
		else if (this.basicLeftRigthMovement.GetNowRoadIndex() < this.playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex())
		{
			this.attackTrigger.size = this.attackTriggerOtherSideSize;
			this.attackTrigger.center = this.attackTriggerOtherSideCenter;
		}
		else
		{
			this.attackTrigger.size = this.attackTriggerSideSize;
			this.attackTrigger.center = this.attackTriggerSideCenter;
		}
	}
	private void CheackPlayerPostionToFollow()
	{
		// Zdist is positive while the monster is ahead of the player on z. Ydist is how far the
		// player sits above child 2.
		Zdist = base.transform.position.z -this.playerScript.transform.position.z;
		//怪物可以随玩家移动，但是玩家不能在怪物高度以下（最好玩家刚进范围内不能在怪物下方）
		Ydist= this.playerScript.transform.localPosition.y - this.gameObject.transform.GetChild(2).localPosition.y;
		//如果玩家进入了追随怪物的范围
		if (Zdist< followPlayerDistance&&Zdist>0) {
			//如果玩家进入了追随怪物的范围,第一次进入
			if (canfollowPlayerHight==0)
			{
				// A canfollowPlayerHight of zero turns off the height test. Range entry then
				// allows following on every frame in range.
				rangeIsCanFollow = true;
			}
			else  if (firstInRangeIsCanFollow)
            {
				//如果第一次进入怪物攻击范围时高度低于追随怪物高度
				if (Ydist<= canfollowPlayerHight) {
                    firstInRangeIsCanFollow = false;
                    rangeIsCanFollow = true;
                }
				else
                {
                    firstInRangeIsCanFollow = false;
                    rangeIsCanFollow = false;
                }
            }
        }
		//如果能Y追随并且Y也往下降了，二次进入玩家高度低于怪物），进入了Y轴追随范围
        if (rangeIsCanFollow&&Ydist >= followPlayerHight && this.gameObject.transform.GetChild(0).localPosition.y >= flyMonsterLocalY - 1)
        {
			isCanFollow = true;
        }
        // When the body drops below the floor, following stops and the body is clamped back to the
        // floor.
        if (isCanFollow&&this.gameObject.transform.GetChild(0).localPosition.y < flyMonsterLocalY - 1)
        {
            isCanFollow = false;
		        this.gameObject.transform.GetChild(0).localPosition = new Vector3(this.gameObject.transform.GetChild(0).localPosition.x,flyMonsterLocalY - 1, this.gameObject.transform.GetChild(0).localPosition.z);
        }
        if (isCanFollow && monsterBlood>0)
        {
            if (this.playerScript.transform.localPosition.y > flyMonsterLocalY - 1)
			{
				// Beyond 20 units the body closes the height gap gradually. It should arrive about
				// when Zdist reaches 20. Example: Zdist 40, speedBackup 10 gives tmp 2 s. A gap of
				// 4 then gives 2 units/s, which is 0.04 per frame at dt 0.02.
				if (Zdist >= 20)
				{
					float tmp = (Zdist - 20) / this.playerScript.roadFollower.speedBackup;
					float tmpspeed = (Ydist- followPlayerHight) / tmp * Player.dt;

					this.gameObject.transform.GetChild(0).localPosition = new Vector3(this.gameObject.transform.GetChild(0).localPosition.x,
					 this.gameObject.transform.GetChild(0).localPosition.y + tmpspeed, this.gameObject.transform.GetChild(0).localPosition.z);
					this.gameObject.transform.GetChild(3).localPosition = new Vector3(this.gameObject.transform.GetChild(3).localPosition.x,
					 this.gameObject.transform.GetChild(3).localPosition.y + tmpspeed, this.gameObject.transform.GetChild(3).localPosition.z);
				}
				else
				{
					// Within 20 units, both children snap to the player's y minus
					// followPlayerHight.
					this.gameObject.transform.GetChild(0).localPosition = new Vector3(this.gameObject.transform.GetChild(0).localPosition.x, this.playerScript.transform.localPosition.y - followPlayerHight,this.gameObject.transform.GetChild(0).localPosition.z);
					this.gameObject.transform.GetChild(3).localPosition = new Vector3(this.gameObject.transform.GetChild(3).localPosition.x, this.playerScript.transform.localPosition.y - followPlayerHight, this.gameObject.transform.GetChild(3).localPosition.z);
				}
			}
            else if (this.gameObject.transform.GetChild(0).localPosition.y > flyMonsterLocalY - 1)
			{
				float tmpspeed=0;
				if (Zdist >= 20)
				{
					float f = (Zdist - 20) / this.playerScript.roadFollower.speedBackup;
					tmpspeed = (Ydist - followPlayerHight) / f * Player.dt;
				}
				else
				{
					// Example: body y 5, player y 0, baseline 3 gives a step of -9, so the body
					// moves to -4. On the next frame the check above clamps it to 2 and following
					// stops.
					tmpspeed = -this.gameObject.transform.GetChild(0).localPosition.y + this.playerScript.transform.localPosition.y - flyMonsterLocalY - 1;
				}

                this.gameObject.transform.GetChild(0).localPosition = new Vector3(this.gameObject.transform.GetChild(0).localPosition.x, this.gameObject.transform.GetChild(0).localPosition.y+ tmpspeed, this.gameObject.transform.GetChild(0).localPosition.z);
                this.gameObject.transform.GetChild(3).localPosition = new Vector3(this.gameObject.transform.GetChild(3).localPosition.x, this.gameObject.transform.GetChild(3).localPosition.y + tmpspeed, this.gameObject.transform.GetChild(3).localPosition.z);
            }
        }
    }
	public  override void CloseColliderWithDelay(MonsterState state,bool isfromPlayer=false)
	{
		if (gameObject.activeSelf)
		{
			// Restarting by name means repeated calls reset the two-second timer rather than
			// stacking timers. The activeSelf check is there because Unity cannot start a
			// coroutine on an inactive object.
			StopCoroutine("DelayShowCllider");
			StartCoroutine("DelayShowCllider");
		}
    }
	IEnumerator DelayShowCllider()
	{
		attackTrigger.enabled = false;
		monsterTrigger.enabled = false;
		MonsterAttackMonsterTrigger.enabled = false;
		yield return new WaitForSeconds(2);
		// The triggers come back only if the monster still has blood, so a dead monster stays
		// without colliders.
		if (monsterBlood>0)
		{
			attackTrigger.enabled = true;
			MonsterAttackMonsterTrigger.enabled = true;
			monsterTrigger.enabled = true;
		}

	}
	public override void PlayMonsterDieSound()
	{
		mAudioService.PlayYinXiao("SFX_F_FlyDead", 1.0f);
	}
}
