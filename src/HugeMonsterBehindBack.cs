/*
 * Trigger behind a huge monster. When any collider leaves, it resets the monster's idle state.
 * When PlayerNoumenon enters, it plays the attack sound and kills the player, except in these
 * cases: the monster object is named Enemy, a JieFaLaoZheng check returns, the player is in fever,
 * the player already holds this monster as a crash target, or the player is not under control.
 */
using UnityEngine;

public class HugeMonsterBehindBack : MonoBehaviour {
    private Player playerScript;

    private HugeMonster monster;
    // Use this for initialization
    void Start() {
        playerScript = Player.sharedPlayer();
        // The monster is the grandparent transform, and that same object is compared against the
        // crash targets below.
        monster = transform.parent.parent.GetComponent<HugeMonster>();
    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        // A monster named Enemy never reacts, not even with a sound.
        if (monster.gameObject.name.Equals("Enemy")) { return; }
        if (other.gameObject.name == "PlayerNoumenon") {
            if (playerScript == null) {
                playerScript = Player.sharedPlayer();
            }
            int tempHugeMonsterRoadIndex = monster.GetAttackingRoadIndex();

            int tempPlayerRoadIndex = playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex();
            if (FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399) {
                return;
            }
            // In fever mode nothing happens, and that includes the sound.
            if (!Player.sharedPlayer().isFever) {
                monster.PlayAttackSound();


                // If either crash slot already holds the grandparent object, the player survives.
                if (playerScript.rayCastManager.beCrashObj_1 == transform.parent.parent.gameObject ||
                    playerScript.rayCastManager.beCrashObj_2 == transform.parent.parent.gameObject) {}
                else {
                    if (!playerScript.isControl) {return;}
                    // A result of 925 from JinShenDuiGuai also spares the player.
                    if (FaLaoHuHang.JieFaLaoZheng(playerScript.JinShenDuiGuai) == 925) {}
                    else {
                        Player.sharedPlayer().ingamedatamanager.SubBloodToDeath(false, DIEWAY.MonsterKill);
                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24)) {
                            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().addPlayerDieByHMTimes(1);
                        }
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other) {
        // This runs for any collider that leaves, not only the player.
        monster.ResetIdelState();
    }
}
