/*
 * Attack trigger for a huge monster. When the object named PlayerNoumenon enters it, the monster
 * plays its attack sound, and the player dies unless one of several checks returns first. The
 * monster reference comes from the inspector, or else from six parents up in Start. The player
 * comes from Player.sharedPlayer and is fetched again on contact if it is still null.
 * DelaySubBloodToDeath holds the same kill steps behind a 0.1 s wait and a check on the player's
 * crash targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HugeMonsterAttaking : MonoBehaviour {
    private Player playerScript;

    [SerializeField]
    private HugeMonster monster;
    // Use this for initialization
    void Start() {
        playerScript = Player.sharedPlayer();
        if (monster == null) {
            // If the hierarchy is shallower than six parents, this chain throws a null reference.
            monster = transform.parent.parent.parent.parent.parent.parent.GetComponent<HugeMonster>();
        }
    }

    void OnTriggerEnter(Collider other) {

        // Only the object named PlayerNoumenon counts; any other collider that enters is ignored.
        if (other.gameObject.name == "PlayerNoumenon") {
            // This lookup is retried because sharedPlayer may have returned null during Start.
            if (playerScript == null) {
                playerScript = Player.sharedPlayer();
            }
            int tempHugeMonsterRoadIndex = monster.GetAttackingRoadIndex();

            int tempPlayerRoadIndex = playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex();
            // When JieFaLaoZheng of AOTNiuBi gives 4399, or the player is in fever, the method
            // returns before the sound plays and the player takes no harm.
            if (FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399 ||
               playerScript.feverModeManager.isInFever) {
                return;
            }
            // The sound plays even when the player is not under control, because the control check
            // comes after it.
            monster.PlayAttackSound();

            if (!playerScript.isControl) {return;}
            // A result of 824 from GuaiDBSi leaves the player alive. Any other value goes down the
            // kill path.
            if (FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GuaiDBSi) == 824) {

            }
            else {

                if (FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399)
                    return;

                // This block runs only while diePost is false, and it sets diePost on entry.
                if (!playerScript.diePost) {
                    playerScript.diePost = true;
                    JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())
                        JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
                }

                // Before death, the roll accelerator is ended and the jump-target state is
                // cleared. SubBloodToDeath is then called with DIEWAY.MonsterKill.
                playerScript.jinxSpeedManager.OnRollAcceleratorEndImmediately();
                playerScript.rayCastManager.isAttackingJumpTarget = false;
                playerScript.rayCastManager.CleanTarget();
                Player.sharedPlayer().ingamedatamanager.SubBloodToDeath(false, DIEWAY.MonsterKill);
                // The death counts toward the huge-monster kill statistic only while guide 24 has
                // not occurred.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24)) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().addPlayerDieByHMTimes(1);
                }
            }
        }

    }

    void OnTriggerExit(Collider other) {

    }

    IEnumerator DelaySubBloodToDeath() {
        float tempTime = 0f;
        // tempTime is 0, so the wait is 0.1 s.
        yield return new WaitForSeconds(tempTime + 0.1f);

        if (playerScript.rayCastManager.beCrashObj_1 != monster.gameObject || playerScript.rayCastManager.beCrashObj_2 != monster.gameObject) {
            playerScript.jinxSpeedManager.OnRollAcceleratorEndImmediately();
            playerScript.rayCastManager.isAttackingJumpTarget = false;
            playerScript.rayCastManager.CleanTarget();
            Player.sharedPlayer().ingamedatamanager.SubBloodToDeath(false, DIEWAY.MonsterKill);
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24)) {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().addPlayerDieByHMTimes(1);
            }
        }
    }
}
