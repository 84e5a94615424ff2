/*
 * Kill volume that decides, when the player's body leaves it, whether the player dies, is only
 * hurt, or is spared. Exit runs a chain of skips, then either dies at once or starts DelayCheck,
 * which waits one frame and compares the player's position with the box: inside means Die, outside
 * means Hurt. Entry handles other colliders: fireball obstacles explode, and monsters whose side
 * wall touches it die, adding a combo if they were knocked back. The isCheckDie flag stops a
 * second DelayCheck from starting while one is pending.
 */
using UnityEngine;
using System.Collections;

public class Demise : MonoBehaviour {

    public bool rebirthChangeLane = false;
    AudioService mAudioService	{get{return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();}}
    private Player playerScript;
    public bool demiseForceMiddle;
    private bool immediatelyDie = false;
    private float lastPlayerX = 0.0f;
    private float currentPlayerX;
    private float currentPlayerY;
    private float PlayerEnterY = 0;
    private bool isCheckDie = false;

    void OnEnable()
    {
        // Re-enabling drops any DelayCheck left from before and clears its flag, so the next exit
        // can start a fresh check.
        isCheckDie = false;
        StopAllCoroutines();
      
    }
	// Use this for initialization
	void Start () {
        gameObject.layer = 20;


	}

    void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "PlayerNoumenon") {
            PlayerEnterY = Player.sharedPlayer().transform.position.y;
		} else if(other.gameObject.name == "BaseE_N_GoodHuoQiu" || other.gameObject.name == "BaseE_N_HuoQiu") {
            other.GetComponent < DongTaiZhangAiManagerBase>().ZhangAiBoom();
            return;
        } else if(other.transform.parent.parent.gameObject.name.StartsWith("E_N_T") || other.transform.parent.parent.gameObject.name.StartsWith("E_N_S")) {
			return;
		} else if(other.gameObject.name == "sideWallTrriger") {
			Monster monster = other.transform.parent.parent.GetComponent<Monster>();
			monster.MonsterDie(false);
			if(monster.lastState == (int)MonsterState.BEATTACKBACK) {
				Player.sharedPlayer().ingamedatamanager.TriggerCombo();
			}
		}

	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon") {
			playerScript = Player.sharedPlayer ();

			if (playerScript.isRealLive () == false) {
				return;
			}
            
			if (playerScript.inDieAnimation == false) {

                Ray ray = new Ray(playerScript.transform.position, playerScript.transform.parent.up);
               
                // Anything on layer 19 straight above the player, along the parent's up axis,
                // cancels the whole check.
                if (Physics.Raycast(ray, Mathf.Infinity, 1 << 19))
                {
                    return;
                }
                if (Player.sharedPlayer().isControl == false || Player.sharedPlayer().rebirthManager.isRebirthing || playerScript.feverModeManager.isInFever)
                {
                    return;
                }
                playerScript.fallDie = false;
				if(immediatelyDie){
					Die();
				} else {
                    // A crash object in either ray slot, or a DelayCheck already waiting, skips
                    // the check; these early returns also skip the force-to-middle step below.
                    if (playerScript.rayCastManager.beCrashObj_1 != null ||
                        playerScript.rayCastManager.beCrashObj_2 != null)
                    {
                        return;
                    }
                    else if (isCheckDie)
                    {
                        return;
                    }
                    else
                    {
                        StartCoroutine("DelayCheck");
                    }
				}

				if(demiseForceMiddle) {
					playerScript.setToMiddle();
				}
			}
		
		}
	}

    IEnumerator DelayCheck()
    {
        isCheckDie = true;
        // The player is measured one frame after the exit, not at the exit itself.
        yield return null;
        isCheckDie = false;

        currentPlayerX = Player.sharedPlayer().transform.position.x;
        currentPlayerY = Player.sharedPlayer().transform.position.y;

        float demiseX = GetComponent<Transform>().GetComponent<BoxCollider>().center.x + transform.position.x;
        float demiseY = GetComponent<Transform>().GetComponent<BoxCollider>().center.y + transform.position.y;
        float demiseWidth = GetComponent<Transform>().GetComponent<BoxCollider>().size.x;
        float demiseHeight = GetComponent<Transform>().GetComponent<BoxCollider>().size.y;

        // Compares only x and y against half the box size, using the box center added to the world
        // position without scale or rotation. Example: a box at x 10 with width 4 and the player
        // at x 13 gives 3 > 2, so Hurt.
        float taxiX = Mathf.Abs(currentPlayerX - demiseX);
        float taxiY = Mathf.Abs(currentPlayerY - demiseY);
        if (taxiX > demiseWidth / 2 || taxiY > demiseHeight / 2)
        {
            Hurt();
        }
        else
        {
            Die();
        }
    }

	void Hurt() {
        // Both flags compare decoded player values against fixed numbers. A shield or the first
        // flag blocks all damage; the second rewrites QianChongWDI to the encoded 65 instead of
        // dealing damage.
        bool invincible = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GuaiDBSi) == 824;
        bool pierce = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().QianChongWDI) == 808;
        if(ToolManager.sharedToolManager.inShield || invincible) {
			return;
		}
        if (pierce) {
            Player.sharedPlayer().SetQianChongWDI(FaLaoHuHang.JiaFaLao(65));
            return;
        }
		mAudioService.PlaytAudio("SFX_Hurt");

		// playerScript was set by OnTriggerExit, the only path that reaches this method.
		playerScript.ingamedatamanager.BeiDaLePe (false, FaLaoHuHang.JiaFaLao(-1));
	}

	void Die() {
        bool pierce = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().QianChongWDI) == 808;

		// diePost is raised even when the pierce flag prevents the death below.
		if(playerScript.diePost == false) {
			playerScript.diePost = true;
		}
        if (!pierce)
        {
            mAudioService.PlaytAudio("KnockToDeath");
            Player.sharedPlayer().particleActiveManager.CreateGetHurtParticle(0.32f);
            playerScript.Die(this.gameObject, rebirthChangeLane, DIEWAY.CrashDie);
        }
	}
}
