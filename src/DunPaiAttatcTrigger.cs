/*
 * Handles the object named PlayerNoumenon entering this trigger. A set of player-state checks can
 * cancel the contact. Otherwise the monster two levels up the hierarchy is knocked back, and then,
 * unless one more decoded player flag matches, the player loses one blood through the in-game data
 * manager.
 */
using UnityEngine;

public class DunPaiAttatcTrigger : MonoBehaviour
{
	[SerializeField] private JianTouBoxMonster _jianTouBoxMonster;
	
	private Player playerScript => Player.sharedPlayer();
	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
	private void Awake()
	{
		// A monster set in the Inspector is kept; otherwise it is read from the grandparent, so
		// this trigger must sit two levels below a JianTouBoxMonster.
		if (_jianTouBoxMonster==null)
		{
			_jianTouBoxMonster=transform.parent.parent.GetComponent<JianTouBoxMonster>();
		}	
	}
	
	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.name == "PlayerNoumenon") {
			//player相关
			bool isAOTNiuBi = FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399;
			bool tianshengxiafang = FaLaoHuHang.JieFaLaoZheng(playerScript.GetIsTianShengXiaFang()) == 1121;
			bool hugeStateBool = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
			// Any of these states, or the ray casts already recording this same monster as being
			// crashed into, makes the contact do nothing.
			if ((isAOTNiuBi || !playerScript.alive || playerScript.fallDie || playerScript.crashDie || playerScript.rebirthManager.isRebirthing || playerScript.basicMovement.isDiveDown || playerScript.rayCastManager.beCrashObj_1 == transform.parent.parent.gameObject || playerScript.rayCastManager.beCrashObj_2 == transform.parent.parent.gameObject) || tianshengxiafang || hugeStateBool || ToolManager.sharedToolManager.inShield) {
				return;
			}
			//非feverState
			if (!playerScript.isFever) {
				bool lilalu = FaLaoHuHang.JieFaLaoZheng(playerScript.JinShenDuiGuai) == 925;
				if (playerScript.feverModeManager.isPlayInCameraAnimation || !_jianTouBoxMonster.canAttackedByPlayer|| lilalu)
				{
					return;
				}

				// The knockback happens before the flag check below, so the monster is pushed back
				// even when the player loses no blood.
				SetMonsterByWuDiAttack();
				bool count = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GuaiDBSi) == 824;
				if (count) {
					return;
				}
				SubPlayerBlood();
			}
		}
	}

	void SetMonsterByWuDiAttack() {
		_jianTouBoxMonster.MonsterBackMove(true, MonsterState.BEATTACKBACK, false, true, false, false, true, true);
	}
	void SubPlayerBlood() {
		if (playerScript.feverModeManager.isInFever) {
			return;
		}
		playerScript.jinxSpeedManager.OnRollAcceleratorEndImmediately();
		// At one blood left this hit is fatal, so the death flag and sound are set before the
		// blood is reduced.
		if (playerScript.ingamedatamanager.getBlood() == 1) {
			if (!playerScript.diePost) {
				playerScript.diePost = true;
			}
			mAudioService.PlaytAudio("KnockToDeath");
		}
		playerScript.ingamedatamanager.BeiDaLePe(false, FaLaoHuHang.JiaFaLao(-1));
		_jianTouBoxMonster.ClearPerfectAttackMutiple(true);
	}

}
