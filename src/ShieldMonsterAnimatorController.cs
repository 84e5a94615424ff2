/*
 * Drives a monster animator that has shielded and unshielded clip sets. Idle and die playback
 * choose the shield or normal clip from haveShield. On each call CheckAnimatorState reads the base
 * layer's current state: in either idle state it pushes the pending bool fields into the animator
 * and clears them, and in happy or die states it forces the animator bools to false. Advancing is
 * turned off for this controller: SetAdvanceIndex and AfterUpdate do nothing, and PlayRandomIdel
 * clears IsAdvance.
 */
using UnityEngine;

public class ShieldMonsterAnimatorController : MonsterAnimationController
{
    public override void PlayRandomIdel()
    {
        // 0 to 20 inclusive; multiplied by 0.01 it gives a normalized start time from 0 to 0.2, so
        // a value of 13 starts the idle at 13% of the clip.
        int randomValue = Random.Range(0, 21);
        if (haveShield)
        {
            monsterAnimator.Play("shieldIdle", 0, randomValue * 0.01f);
            
        }
        else
        {
            monsterAnimator.Play("normalIdle", 0, randomValue * 0.01f);

        }

        isAdvance = false;
        monsterAnimator.SetBool("IsAdvance", isAdvance);
    }

    public override void SetAdvanceIndex(int value)
    {
      
    }

    public override void AfterReset()
    {
        // Sets only the animator parameter; ShieldMonster.AfterReset separately calls
        // SetHaveShield(true).
        monsterAnimator.SetBool("HaveShield", true);
    }

    public override void PlayDieAnimation()
    {
        // A disabled controller plays no death clip.
        if (!enabled)
            return;

        if (haveShield)
            monsterAnimator.Play("shieldDie", 0, 0.0f);
        else
            monsterAnimator.Play("normalDie", 0, 0.0f);
    }

    public override void AfterUpdate()
    {
       
    }

    public override void CheckAnimatorState()
    {
        // Layer 0's current state is matched by fullPathHash against hashes of full "Base Layer"
        // paths, which StringToHash recomputes on every call.
        AnimatorStateInfo stateInfo = monsterAnimator.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.idle.shieldIdle"))//idle
        {


            // Pending flags reach the animator only while it idles, and are then cleared so each
            // request is sent once; isHappy, isWarning and isAttackBack are cleared here but never
            // pushed.
            monsterAnimator.SetBool("IsAttack", isAttack);
            monsterAnimator.SetBool("IsAdvance", isAdvance);
            monsterAnimator.SetBool("IsHitBack", isHitBack);
            monsterAnimator.SetBool("IsIdle", isIdle);
            monsterAnimator.SetBool("IsDie", isDie);
            monsterAnimator.SetBool("IsHitStandUp", isHitStandUp);
            monsterAnimator.SetBool("IsRun", isRun);
            monsterAnimator.SetBool("IsScare", isScare);
            monsterAnimator.SetBool("IsAttackStandUp", isAttackStandUp);
            monsterAnimator.SetBool("IsRunOver", isRunOver);


            isAttack = false;
            isAdvance = false;
            isHitBack = false;
            isIdle = false;
            isDie = false;
            isHitStandUp = false;
            isHappy = false;
            isWarning = false;
            isRun = false;
            isScare = false;
            isAttackBack = false;
            isAttackStandUp = false;
            isRunOver = false;
        }


        // Same flush for the unshielded idle.
        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.idle.normalIdle"))//idle
        {


            monsterAnimator.SetBool("IsAttack", isAttack);
            monsterAnimator.SetBool("IsAdvance", isAdvance);
            monsterAnimator.SetBool("IsHitBack", isHitBack);
            monsterAnimator.SetBool("IsIdle", isIdle);
            monsterAnimator.SetBool("IsDie", isDie);
            monsterAnimator.SetBool("IsHitStandUp", isHitStandUp);
            monsterAnimator.SetBool("IsRun", isRun);
            monsterAnimator.SetBool("IsScare", isScare);
            monsterAnimator.SetBool("IsAttackStandUp", isAttackStandUp);
            monsterAnimator.SetBool("IsRunOver", isRunOver);


            isAttack = false;
            isAdvance = false;
            isHitBack = false;
            isIdle = false;
            isDie = false;
            isHitStandUp = false;
            isHappy = false;
            isWarning = false;
            isRun = false;
            isScare = false;
            isAttackBack = false;
            isAttackStandUp = false;
            isRunOver = false;
        }

        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.happy.shieldHappy"))
        {
            // In a happy state the animator bools are cleared directly, and the pending fields are
            // left untouched.
            monsterAnimator.SetBool("IsHappy", false);
            monsterAnimator.SetBool("IsAttack", false);
            monsterAnimator.SetBool("IsAdvance", false);
            monsterAnimator.SetBool("IsHitBack", false);
            monsterAnimator.SetBool("IsIdle", false);
            monsterAnimator.SetBool("IsDie", false);
            monsterAnimator.SetBool("IsHitStandUp", false);
            monsterAnimator.SetBool("IsWarning", false);
            monsterAnimator.SetBool("IsRun", false);
            monsterAnimator.SetBool("IsScare", false);
            monsterAnimator.SetBool("IsAttackBack", false);
            monsterAnimator.SetBool("IsAttackStandUp", false);
        }

        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.happy.normalHappy"))
        {
            monsterAnimator.SetBool("IsHappy", false);
            monsterAnimator.SetBool("IsAttack", false);
            monsterAnimator.SetBool("IsAdvance", false);
            monsterAnimator.SetBool("IsHitBack", false);
            monsterAnimator.SetBool("IsIdle", false);
            monsterAnimator.SetBool("IsDie", false);
            monsterAnimator.SetBool("IsHitStandUp", false);
            monsterAnimator.SetBool("IsWarning", false);
            monsterAnimator.SetBool("IsRun", false);
            monsterAnimator.SetBool("IsScare", false);
            monsterAnimator.SetBool("IsAttackBack", false);
            monsterAnimator.SetBool("IsAttackStandUp", false);
        }

        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.die.normalDie"))
        {
            // Die states clear the same bools as happy except IsIdle and IsDie, which keep their
            // values while dying.
            monsterAnimator.SetBool("IsHappy", false);
            monsterAnimator.SetBool("IsAttack", false);
            monsterAnimator.SetBool("IsAdvance", false);
            monsterAnimator.SetBool("IsHitBack", false);
            monsterAnimator.SetBool("IsHitStandUp", false);
            monsterAnimator.SetBool("IsWarning", false);
            monsterAnimator.SetBool("IsRun", false);
            monsterAnimator.SetBool("IsScare", false);
            monsterAnimator.SetBool("IsAttackBack", false);
            monsterAnimator.SetBool("IsAttackStandUp", false);

        }

        if (stateInfo.fullPathHash == Animator.StringToHash("Base Layer.die.shieldDie"))
        {
            monsterAnimator.SetBool("IsHappy", false);
            monsterAnimator.SetBool("IsAttack", false);
            monsterAnimator.SetBool("IsAdvance", false);
            monsterAnimator.SetBool("IsHitBack", false);
            monsterAnimator.SetBool("IsHitStandUp", false);
            monsterAnimator.SetBool("IsWarning", false);
            monsterAnimator.SetBool("IsRun", false);
            monsterAnimator.SetBool("IsScare", false);
            monsterAnimator.SetBool("IsAttackBack", false);
            monsterAnimator.SetBool("IsAttackStandUp", false);
        }

    }

    public override void PlayHappyAnimation()
    {
        // Sets only the bool; CheckAnimatorState clears it again once a happy state is reached.
        monsterAnimator.SetBool("IsHappy", true);
    }
}
