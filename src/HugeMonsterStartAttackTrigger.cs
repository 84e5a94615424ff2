/*
 * Watches a trigger volume for the collider named "PlayerNoumenon" and drives a HugeMonster
 * through its slowed-camera and attack phases. On entry, if the player is in control, not in
 * fever, and on the same road the monster is attacking, it starts the monster's slow camera and
 * raises a flag. While that flag is up, Update restores normal time scale on the first touch or
 * arrow key. On exit it may switch a warning monster to attacking, then disables its own
 * BoxCollider.
 */
using UnityEngine;

public class HugeMonsterStartAttackTrigger : MonoBehaviour {
    private Player playerScript;

    [SerializeField]
    private HugeMonster monster;
    // Use this for initialization
    void Start() {
        playerScript = Player.sharedPlayer();
        if (monster == null) {
            // Without an assigned monster, the trigger must sit exactly two levels below the
            // HugeMonster object, or this lookup yields null.
            monster = transform.parent.parent.GetComponent<HugeMonster>();
        }
    }
    bool isSlowCamar = false;
    // Update is called once per frame
    void Update() {
        // Only the first input after a slow camera starts is consumed, because the flag is cleared
        // at once.
        if (isSlowCamar) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    monster.ReturnToNormalTimeScale();
                    isSlowCamar = false;
                }
            }
            // Arrow keys end the slowed phase the same way a touch does.
            if (Input.GetKeyDown("left") || Input.GetKeyDown("right") || Input.GetKeyDown("up") || Input.GetKeyDown("down")) {
                monster.ReturnToNormalTimeScale();
                isSlowCamar = false;
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "PlayerNoumenon") {
            // Start may have run before the player existed, so the reference is fetched again
            // here.
            if (playerScript == null) {
                playerScript = Player.sharedPlayer();
            }
            int tempHugeMonsterRoadIndex = monster.GetAttackingRoadIndex();

            int tempPlayerRoadIndex = playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex();
            // Leaves without touching isSlowCamar when this check matches the compared value or
            // fever is active.
            if (FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399 ||
               playerScript.feverModeManager.isInFever) {
                return;
            }
            if (!playerScript.isControl) {return;}
            // Roads are compared by index only, so a player in any other lane clears the flag and
            // gets no slow camera.
            if (tempPlayerRoadIndex == tempHugeMonsterRoadIndex) {
                monster.StartHugeMonsterSlowCamera();
                isSlowCamar = true;
            } else {
                isSlowCamar = false;
            }

        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.name == "PlayerNoumenon") {
            // Passing depends on the monster's height against 3000: in fever it must be above it,
            // otherwise below. For example, y = 3500 out of fever leaves isPass false and no
            // attack starts.
            bool isPass = false;
            monster.hugeAttacingTriggerFengLuEnabled();

            if (playerScript.feverModeManager.isInFever) {
                if (monster.gameObject.transform.position.y > 3000f) {
                    isPass = true;

                }
            }
            else {
                if (monster.gameObject.transform.position.y < 3000f) {
                    isPass = true;
                }
            }
            if (monster.mosterState == MonsterState.WARNING && playerScript.ingamedatamanager.getBlood() > 0 && isPass) {
                // The newbie guide lets the attack start even without player control whenever its
                // index is not -1.
                if (playerScript.isControl || JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != -1)
                {
                    if (!playerScript.fallDie && !playerScript.crashDie) {
                        monster.ReturnToNormalTimeScale();
                        monster.StartStatusToAttacking();
                    }
                }
            }
            // Once the player leaves, the trigger stops firing until something re-enables this
            // collider.
            transform.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
