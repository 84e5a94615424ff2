/*
 * Drives a monster's Animator on layer 0 through bool parameters and direct Play calls. The Play*
 * methods jump to or request states such as resetIdle, run, call-up and idle, while
 * CheckAnimatorState reads the current base-layer state and clears or applies flags to match it.
 * Flags requested away from idle wait in inherited is* fields and reach the Animator only once
 * idle is the current state, after which those fields are reset. Several methods lower every other
 * bool so that only the intended condition stays raised.
 */
using UnityEngine;

public class MagicMonsterAnimatorController : MonsterAnimationController
{   
    public override void PlayRandomIdel()
    {
        // Range with int arguments excludes the upper bound, so idleIndex is 0 to 20 and the clip
        // starts at normalized time 0 to 0.20; for example 7 starts it 7% of the way in.
        int idleIndex = UnityEngine.Random.Range(0,21);
        monsterAnimator.Play("resetIdle", 0, idleIndex*0.01f);
        monsterAnimator.SetBool("IsDie", false);
    }

    /// <summary>
    /// Left empty, so this controller ignores any advance index it is given.
    /// </summary>
    public override void SetAdvanceIndex(int value)
    {
    }

    public void PlayRunCallUp()
    {
        // Lowers IsResetIdle before raising the call-up flag; PlayIdleCallUp follows the same
        // order.
        monsterAnimator.SetBool("IsResetIdle",false);
        monsterAnimator.SetBool("IsRunCallUp", true);
    }

    public void PlayIdleCallUp()
    {
        monsterAnimator.SetBool("IsResetIdle",false);
        monsterAnimator.SetBool("IsIdleCallUp", true);
    }

    public void PlayMagicIdle()  //Boss结束播放CallUp
    {
        monsterAnimator.SetBool("IsRunCallUp", false);
        monsterAnimator.SetBool("IsIdleCallUp", false);
        monsterAnimator.SetBool("IsIdle", true);
    }

    public void PlayMagicRun()
    {
        // Restarts the run clip from its beginning instead of waiting for a transition, then
        // raises IsRun and lowers every other action and call-up flag.
        monsterAnimator.Play("run",0,0f);

        monsterAnimator.SetBool("IsRun", true);

        monsterAnimator.SetBool("IsAttack",false);
        monsterAnimator.SetBool("IsAdvance", false);
        monsterAnimator.SetBool("IsHitBack", false);
        monsterAnimator.SetBool("IsHitStandUp", false);
        monsterAnimator.SetBool("IsWarning", false);
        monsterAnimator.SetBool("IsScare", false);
        monsterAnimator.SetBool("IsAttackBack", false);
        monsterAnimator.SetBool("IsAttackStandUp", false);
        monsterAnimator.SetBool("IsResetIdle", false);
        monsterAnimator.SetBool("IsRunCallUp", false);
        monsterAnimator.SetBool("IsIdleCallUp", false);
    }

    public void PlayResetIdleToAttack()
    {
        // Lowers the flag set by PlayIdleCallUp before raising the next action;
        // PlayResetIdleToWarning does the same with IsWarning.
        monsterAnimator.SetBool("IsIdleCallUp", false);

        monsterAnimator.SetBool("IsAttack", true);
    }

    public void PlayResetIdleToWarning()
    {
        monsterAnimator.SetBool("IsIdleCallUp", false);

        monsterAnimator.SetBool("IsWarning", true);
    }

    public void FeverToIdel()
    {
        // Jumps straight to the start of idle without touching any bool parameter.
        monsterAnimator.Play("idle", 0, 0f);
    }

    public void PlayRunToResetIdle()
    {
        // Forces resetIdle from its start and leaves IsResetIdle as the only raised flag;
        // CheckAnimatorState lowers it again once resetIdle is current.
        monsterAnimator.Play("resetIdle", 0, 0f);
        monsterAnimator.SetBool("IsResetIdle", true);
        monsterAnimator.SetBool("IsHappy", false);
        monsterAnimator.SetBool("IsAttack",false);
        monsterAnimator.SetBool("IsAdvance", false);
        monsterAnimator.SetBool("IsHitBack", false);
        monsterAnimator.SetBool("IsIdle", false);
        monsterAnimator.SetBool("IsDie", false);
        monsterAnimator.SetBool("IsHitStandUp", false);
        monsterAnimator.SetBool("IsWarning", false);
        monsterAnimator.SetBool("IsScare", false);
        monsterAnimator.SetBool("IsAttackBack", false);
        monsterAnimator.SetBool("IsAttackStandUp", false);
        monsterAnimator.SetBool("IsRunCallUp", false);
        monsterAnimator.SetBool("IsIdleCallUp", false);
        monsterAnimator.SetBool("IsRun", false);
    }

    public override void CheckAnimatorState()
    {
        // Each block compares the full path hash of layer 0's current state with the hash of a
        // "Base Layer." path, so at most one block runs per call.
        AnimatorStateInfo currentBaseState = monsterAnimator.GetCurrentAnimatorStateInfo(0);
        if (currentBaseState.fullPathHash == Animator.StringToHash("Base Layer.resetIdle"))
        {
            monsterAnimator.SetBool("IsResetIdle", false);
            monsterAnimator.SetBool("IsRun", false);
        }
         if (currentBaseState.fullPathHash == Animator.StringToHash("Base Layer.idle"))
        {
            // Queued fields are applied only here, once idle is current; IsRun and the reset and
            // call-up flags are forced false instead.
            monsterAnimator.SetBool("IsAttack", isAttack);
            monsterAnimator.SetBool("IsAdvance", isAdvance);
            monsterAnimator.SetBool("IsHitBack", isHitBack);
            monsterAnimator.SetBool("IsIdle", isIdle);
            monsterAnimator.SetBool("IsDie", isDie);
            monsterAnimator.SetBool("IsHappy", isHappy);
            monsterAnimator.SetBool("IsHitStandUp", isHitStandUp);
            monsterAnimator.SetBool("IsRun", false);
            monsterAnimator.SetBool("IsScare", isScare);
            monsterAnimator.SetBool("IsAttackStandUp", isAttackStandUp);
           
            monsterAnimator.SetBool("IsResetIdle", false);
            monsterAnimator.SetBool("IsRunCallUp", false);
            monsterAnimator.SetBool("IsIdleCallUp", false);

            // Clearing the fields after applying them delivers each request once; a later call
            // while still in idle writes false to those parameters.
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
            isAttackStandUp =false;
        }
        if (currentBaseState.fullPathHash == Animator.StringToHash("Base Layer.happy"))
        {
            // In happy or die every action flag is lowered so nothing here requests a way out; the
            // die block leaves IsIdle and IsDie as they are.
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
           
            monsterAnimator.SetBool("IsResetIdle", false);
            monsterAnimator.SetBool("IsRunCallUp", false);
            monsterAnimator.SetBool("IsIdleCallUp", false);
        }
        if (currentBaseState.fullPathHash == Animator.StringToHash("Base Layer.die"))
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
            
            monsterAnimator.SetBool("IsResetIdle", false);
            monsterAnimator.SetBool("IsRunCallUp", false);
            monsterAnimator.SetBool("IsIdleCallUp", false);
        }
    }
}
