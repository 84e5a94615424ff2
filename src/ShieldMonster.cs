/*
 * Monster variant whose shield absorbs the first hit before it takes normal damage. AfterReset
 * restores the shield, gives the monster and touch triggers their shielded shapes and caches the
 * shield material. The first SetMonsterBlood call only marks the shield broken and tweens the
 * material's _RAmount from 0 to 1, then hides the shield object; later calls reach the base damage
 * path. AfterAttackBackStop clears the animator's shield flag and switches the triggers to their
 * unshielded shapes. Range checks use the inherited attack distance while the shield holds and
 * playAttackAnimationDistanceNoShield once isBreakShield is set.
 */
using UnityEngine;
using DG.Tweening;

public class ShieldMonster : Monster
{
    /// <summary>
    /// False from AfterReset until the first damage call; it decides which attack-trigger shapes
    /// and which attack distance apply.
    /// </summary>
    [HideInInspector]
    public bool isBreakShield;

    /// <summary>
    /// Attack-trigger shapes used by SelectTriggerRange while the shield holds: the forward pair
    /// when the player is on this monster's road, the side pair otherwise.
    /// </summary>
    public Vector3 attackTriggerforwardSizeInShield = new Vector3(3.0f, 3.0f, 2.5f);

    public Vector3 attackTriggerforwardCenterInShield = new Vector3(0f, 1.47f, -2.3f);

    public Vector3 attackTriggerSideSizeInShield = new Vector3(8f, 3.0f, 0.65f);

    public Vector3 attackTriggerSideCenterInShield = new Vector3(0f, 1.47f, -1.0f);

    /// <summary>
    /// Monster-trigger shape applied by SetMonsterTriggerSize after an attack-back stop; the
    /// InShield pair below is applied in AfterReset.
    /// </summary>
    public Vector3 monsterTriggerSideSize = new Vector3(8f, 3.0f, 0.65f);
    public Vector3 monsterTriggerSideCenter = new Vector3(0f, 1.47f, -1.0f);

    public Vector3 monsterTriggerSideSizeInShield = new Vector3(8f, 3.0f, 0.65f);
    public Vector3 monsterTriggerSideCenterInShield = new Vector3(0f, 1.47f, -1.0f);

    /// <summary>
    /// Shapes for MonsterAttackMonsterTrigger: the plain pair goes in after the attack-back stop,
    /// and the toucTrigger InShield pair goes in at reset.
    /// </summary>
    public Vector3 touchTriggerSideSize = new Vector3(8f, 3.0f, 0.65f);
    public Vector3 touchTriggerSideCenter = new Vector3(0f, 1.47f, -1.0f);

    public Vector3 toucTriggerSideSizeInShield = new Vector3(8f, 3.0f, 0.65f);
    public Vector3 toucTriggerSideCenterInShield = new Vector3(0f, 1.47f, -1.0f);
    /// <summary>
    /// Multiplier for the unshielded attack distance computed in AfterReset, playerSpeed times this
    /// plus 1; with playerSpeed 10 and ratio 1 that gives 11.
    /// </summary>
    public float montserPlayAttackAnimationDisRatioNoShield = 1.0f;

    /// <summary>
    /// Compared against the player distance once isBreakShield is set; it is recomputed on each
    /// AfterReset.
    /// </summary>
    float playAttackAnimationDistanceNoShield;

    /// <summary>
    /// Found in AfterReset by a child-index path, so the prefab hierarchy must keep that layout.
    /// </summary>
    GameObject shieldGameObject;
    Material shieldMaterial;

    /// <summary>
    /// Tweened from 0 to 1 when the shield breaks and copied into the material's _RAmount on each
    /// tween update.
    /// </summary>
    public float rAmount;

    /// <summary>
    /// Length of that tween, after which the shield object is hidden.
    /// </summary>
    public float tweenTime = 0.5f;

    public override void AfterReset()
    {
        // Shield state is restored first, so damage and range checks treat the monster as shielded
        // from here on.
        isBreakShield = false;
        // Walks child 2 and then four first children; if the hierarchy is shorter, GetChild throws
        // an index-out-of-range exception.
        shieldGameObject = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
        shieldGameObject.SetActive(true);
        monsterAnimationController.SetHaveShield(true);
        monsterTrigger.size = monsterTriggerSideSizeInShield;
        monsterTrigger.center = monsterTriggerSideCenterInShield;

        MonsterAttackMonsterTrigger.size = toucTriggerSideSizeInShield;
        MonsterAttackMonsterTrigger.center = toucTriggerSideCenterInShield;

        playAttackAnimationDistanceNoShield = playerSpeed * montserPlayAttackAnimationDisRatioNoShield + 1.0f;

        // Starts the break tween again from an intact shield.
        rAmount = 0f;

        MonsterbasicMovement.SetOriginalCurrentGroundLevel(-1f);

        // Pushes the pivot's first child forward to local z 2; SetMonsterBlood moves it back to 0
        // when the shield breaks.
        var rTform = centralPivot.transform.GetChild(0);
        rTform.localPosition = new Vector3(rTform.localPosition.x, rTform.localPosition.y, 2f);

        // Reading materials gives this renderer its own material instances, so _RAmount changes
        // affect only this monster.
        shieldMaterial = shieldGameObject.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0];

        // Needs shieldMaterial, cached on the line above.
        ResetShield();
    }

    public override void SelectTriggerRange()
    {
        SetSelectColider(true);

        // The two branches differ only in which size and center pair they copy; both call
        // NotLookAt on a head-on approach.
        if (isBreakShield != true)
        {
            // The same road index as the player's BasicLeftRigthMovement counts as head-on and
            // takes the forward shape; any other road takes the side shape.
            if (basicLeftRigthMovement.GetNowRoadIndex() == playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex())

            {
                attackTrigger.size = attackTriggerforwardSizeInShield;
                attackTrigger.center = attackTriggerforwardCenterInShield;

                NotLookAt();
            }

            else
            {
                attackTrigger.size = attackTriggerSideSizeInShield;
                attackTrigger.center = attackTriggerSideCenterInShield;
            }
        }
        else
        {
            if (basicLeftRigthMovement.GetNowRoadIndex() == playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex())

            {
                attackTrigger.size = attackTriggerforwardSize;
                attackTrigger.center = attackTriggerforwardCenter;

                NotLookAt();
            }

            else
            {
                attackTrigger.size = attackTriggerSideSize;
                attackTrigger.center = attackTriggerSideCenter;
            }
        }
       
    }

    public override void SetMonsterBlood( bool isAttack =false)
    {
        
        // Blood goes down through the base path only after the shield has broken; the first call
        // spends itself on breaking the shield.
        if (isBreakShield)
        {
            base.SetMonsterBlood(isAttack);
        }
        else
        {
            // Set before the tween starts, so a second hit during the tween already reaches base
            // damage.
            isBreakShield = true;

            monsterLifeBar.SetGreenLifeBar();

            // Over tweenTime the material updates each frame, and at the end the shield object is
            // deactivated until the next AfterReset.
            TweenShield();

            var rTform = centralPivot.transform.GetChild(0);
            rTform.localPosition = new Vector3(rTform.localPosition.x, rTform.localPosition.y, 0f);
            //小技巧：将盾牌上的红色特效移到凹陷在盾牌内部的怪物身上，避免穿帮 
        }
        
    }

    public override void AfterAttackBackStop()
    {
        // Order: the animator drops its shield flag, the distance check picks the next state, then
        // the triggers take their unshielded shapes.
        BreackShield();
        CheckDistanceForAttackBackStop();
        SetMonsterTriggerSize();
    }

    void ResetShield()
    {
        // 0 is the start value of the break tween.
        shieldMaterial.SetFloat("_RAmount", 0);
    }

    void SetShieldMateria()
    {
        // Called from the tween's OnUpdate, so the shader follows rAmount frame by frame.
        shieldMaterial.SetFloat("_RAmount", rAmount);
    }

    void TweenShield()
    {
        DOTween.To(() => rAmount, x => rAmount = x, 1.0f, tweenTime).OnUpdate(SetShieldMateria).OnComplete(HideShield);
    }

    void HideShield()
    {
        // Called from the tween's OnComplete.
        shieldGameObject.SetActive(false);
    }

    public void BreackShield()
    {
        // Changes only the animator flag; SetMonsterBlood sets isBreakShield and the tween hides
        // the mesh.
        monsterAnimationController.SetHaveShield(false);
    }

    void SetMonsterTriggerSize()
    {
        monsterTrigger.size = monsterTriggerSideSize;
        monsterTrigger.center = monsterTriggerSideCenter;

        MonsterAttackMonsterTrigger.size = touchTriggerSideSize;
        MonsterAttackMonsterTrigger.center = touchTriggerSideCenter;
    }

    public override void  CheckDistanceForHitBackStop()
    {
        // Both branches share the same bands; only the attack distance differs between the
        // shielded and broken cases.
        if (isBreakShield )
        { 
            // Uses only the z gap. Example with warningTriggerDistance 20 and an attack distance
            // of 11: a gap of 25 stands up, 15 goes to warning and 8 goes to attack. A failed
            // state or isControl test drops to the final warning branch.
            if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) > warningTriggerDistance && mosterState == MonsterState.BEHITBACK && Player.sharedPlayer().isControl)
            {
                MonsterHitStandUp();
            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= warningTriggerDistance
                && Mathf.Abs(transform.position.z - playerScript.transform.position.z) > playAttackAnimationDistanceNoShield
                && mosterState == MonsterState.BEHITBACK && Player.sharedPlayer().isControl)
            {
                HitBackToWarning();
            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= playAttackAnimationDistanceNoShield && mosterState == MonsterState.BEHITBACK
               && Player.sharedPlayer().isControl)
            {
                HitBackToAttack();
            }
            else
            {
                HitBackToWarning();
            }

        }
        else
        {

            if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) > warningTriggerDistance && mosterState == MonsterState.BEHITBACK && Player.sharedPlayer().isControl)
            {
                MonsterHitStandUp();
            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= warningTriggerDistance
                && Mathf.Abs(transform.position.z - playerScript.transform.position.z) > playAttackAnimationDistance
                && mosterState == MonsterState.BEHITBACK && Player.sharedPlayer().isControl)
            {
                HitBackToWarning();
            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= playAttackAnimationDistance && mosterState == MonsterState.BEHITBACK
               && Player.sharedPlayer().isControl)
            {
                HitBackToAttack();
            }
            else
            {
                HitBackToWarning();
            }
        }
    }


    public override void CheckDistanceForAttackBackStop()
    {
        // Same bands as the hit-back check but for BEATTACKBACK; there is no final branch here, so
        // when no band matches, no transition is called.
        if(isBreakShield)
        {
            if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) > warningTriggerDistance && mosterState == MonsterState.BEATTACKBACK && Player.sharedPlayer().isControl)
            {
                MonsterAttackStandUp();

            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= warningTriggerDistance
                && Mathf.Abs(transform.position.z - playerScript.transform.position.z) > playAttackAnimationDistanceNoShield
                && mosterState == MonsterState.BEATTACKBACK && Player.sharedPlayer().isControl)
            {
                AttackBackToWarning();

            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= playAttackAnimationDistanceNoShield && mosterState == MonsterState.BEATTACKBACK
                && Player.sharedPlayer().isControl)
            {
                AttackBackToAttack();

            }
        }
        else
        {

            if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) > warningTriggerDistance && mosterState == MonsterState.BEATTACKBACK && Player.sharedPlayer().isControl)
            {
                MonsterAttackStandUp();

            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= warningTriggerDistance
                && Mathf.Abs(transform.position.z - playerScript.transform.position.z) > playAttackAnimationDistance
                && mosterState == MonsterState.BEATTACKBACK && Player.sharedPlayer().isControl)
            {
                AttackBackToWarning();

            }
            else if (Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= playAttackAnimationDistance && mosterState == MonsterState.BEATTACKBACK
                && Player.sharedPlayer().isControl)
            {
                AttackBackToAttack();

            }
        }
        
    }

    public override void CheckPlayAttackAnimationDistance()
    {
       
        // True when the world y is above 3000 during fever, or below 3000 outside it; only the
        // WARNING-to-attack transition tests it.
        bool isDistacnePli = false;
        if (playerScript.feverModeManager.isInFever == true)
        {
            if (transform.position.y > 3000)
            {
                isDistacnePli = true;
            }
          }
        else
        {
            if (transform.position.y < 3000)
            {
                isDistacnePli = true;
            }
        }

        // Each transition is tested in turn against the current mosterState. WARNING goes to
        // attack only while player blood is above 0. HITGETUP and ATTACKGETUP go to attack within
        // the attack distance, or to warning between it and warningTriggerDistance. Every test
        // also needs isControl, positive distances and a player who has neither fallen nor crashed
        // to death.
        if (isBreakShield)
        {
            // Example: distance 10 against an unshielded distance of 11, in WARNING with player
            // blood 3, switches to attacking.
            if (distanceWithPlayer <= playAttackAnimationDistanceNoShield && mosterState == MonsterState.WARNING && playerScript.ingamedatamanager.getBlood() > 0 && isDistacnePli && Player.sharedPlayer().isControl
                 && playAttackAnimationDistanceNoShield > 0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                ChangeStatusToAttacking();
            }


            if (distanceWithPlayer <= playAttackAnimationDistanceNoShield && mosterState == MonsterState.HITGETUP && Player.sharedPlayer().isControl
                && playAttackAnimationDistanceNoShield > 0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                HitGetUpToAttack();
            }


            if (distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer > playAttackAnimationDistanceNoShield && mosterState == MonsterState.HITGETUP
                && Player.sharedPlayer().isControl
                && warningTriggerDistance > 0 && playAttackAnimationDistanceNoShield >0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                HitGetUpToWarning();
            }
                
             //CheckAttackGetUpStateToAttackState
            if (distanceWithPlayer <= playAttackAnimationDistanceNoShield && mosterState == MonsterState.ATTACKGETUP && Player.sharedPlayer().isControl
                && playAttackAnimationDistanceNoShield > 0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                AttackGetUpToAttack();
            }


            if (distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer > playAttackAnimationDistanceNoShield && mosterState == MonsterState.ATTACKGETUP
                && Player.sharedPlayer().isControl
                && warningTriggerDistance > 0 && playAttackAnimationDistanceNoShield >0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                AttackGetUpToWarning();
            }

        }
        else
        {
            // Same transitions, using the inherited playAttackAnimationDistance while the shield
            // still holds.
            if (distanceWithPlayer <= playAttackAnimationDistance && mosterState == MonsterState.WARNING && playerScript.ingamedatamanager.getBlood() > 0 && isDistacnePli && Player.sharedPlayer().isControl
                && playAttackAnimationDistance > 0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                ChangeStatusToAttacking();
            }


            if (distanceWithPlayer <= playAttackAnimationDistance && mosterState == MonsterState.HITGETUP && Player.sharedPlayer().isControl
                && playAttackAnimationDistance > 0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                HitGetUpToAttack();
            }


            if (distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer > playAttackAnimationDistance && mosterState == MonsterState.HITGETUP
                && Player.sharedPlayer().isControl
               && warningTriggerDistance > 0 && playAttackAnimationDistance >0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                HitGetUpToWarning();
            }


            //CheckAttackGetUpStateToAttackState
            if (distanceWithPlayer <= playAttackAnimationDistance && mosterState == MonsterState.ATTACKGETUP && Player.sharedPlayer().isControl
                && playAttackAnimationDistance > 0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                AttackGetUpToAttack();
            }


            if (distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer > playAttackAnimationDistance && mosterState == MonsterState.ATTACKGETUP
                && Player.sharedPlayer().isControl
                && warningTriggerDistance > 0 && playAttackAnimationDistance >0 && !playerScript.fallDie && !playerScript.crashDie)
            {
                AttackGetUpToWarning();
            }
        }
      

    }
}
