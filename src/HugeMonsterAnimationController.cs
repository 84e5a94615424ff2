/*
 * Drives a large monster's Animator through named bool parameters, and forces some states directly
 * with Play. weaponHand picks the hand: 1 selects the right-hand variants and any other value
 * selects the left. Each Play* method clears the flags that would conflict before it raises its
 * own. PlayChangeWeaponAnimation records the hand, and a coroutine clears the change flags 0.1 s
 * later. AfterUpdate watches the current base-layer state and clears flags once their state has
 * been entered. Every method reads monsterAnimator, which GetAnimator assigns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HugeMonsterAnimationController : MonsterAnimationController {
    //武器放哪只手上
    private int weaponHand;
    public override void SetAdvanceIndex(int value) {
    }

    public override void AfterReset() {
        // Resetting to 0 puts the monster back on the left-hand variants, because only 1 selects
        // the right.
        weaponHand = 0;
    }

    public override void GetAnimator() {
        // The Animator sits on the first child of this transform's third child. If the prefab has
        // fewer than three children, GetChild throws.
        monsterAnimator = transform.GetChild(2).GetChild(0).GetComponent<Animator>();
    }

    /// <summary>
    /// This method is empty here, so the call to it in SetToIdle only leaves the weapon-change
    /// flags cleared.
    /// </summary>
    public override void PlayRandomIdel() {
    }

    public override void PlayAttackAnimation() {
        // When the controller is disabled, the request is ignored and the Animator parameters are
        // left as they were.
        if (!this.enabled) {
            return;
        }

        isAttack = true;

        monsterAnimator.SetBool("IsAttack", isAttack);
        // The warning flags for both hands are cleared, since PlayWarningAnimation may have raised
        // either one before the hand changed.
        monsterAnimator.SetBool("IsWarning", false);
        monsterAnimator.SetBool("leftWaring", false);
        monsterAnimator.SetBool("rightWaring", false);
        if (weaponHand == 1) {
            monsterAnimator.SetBool("IsRightAttack", true);

            // Play starts the attack state on layer 0 at normalized time 0. A repeated attack
            // therefore restarts from its first frame instead of waiting for a transition.
            monsterAnimator.Play("IsRightAttack", 0, 0);
        }
        else {
            monsterAnimator.SetBool("IsLeftAttack", true);
            monsterAnimator.Play("LeftAttack", 0, 0);
        }
    }

    public override void PlayHitBackAnimation() {
        if (!this.enabled) {
            return;
        }
        monsterAnimator.SetBool("IsAttack", false);
        monsterAnimator.SetBool("IsRightAttack", false);
        monsterAnimator.SetBool("IsLeftAttack", false);
        monsterAnimator.SetBool("IsHitBack", true);

        // The hand-specific back flag raised here stays set until AfterUpdate reaches the matching
        // back state and calls SetAllFalse.
        if (weaponHand == 1) {
            monsterAnimator.SetBool("RigthBack", true);
        }
        else {
            monsterAnimator.SetBool("leftBack", true);
        }
    }

    public override void PlayAttackBackAnimation() {
        if (!this.enabled) {
            return;
        }

        monsterAnimator.SetBool("IsAttack", false);
        monsterAnimator.SetBool("IsRightAttack", false);
        monsterAnimator.SetBool("IsLeftAttack", false);
        // This works like PlayHitBackAnimation, except that it raises IsAttackBack. SetAllFalse
        // clears that flag as well.
        monsterAnimator.SetBool("IsAttackBack", true);
        if (weaponHand == 1) {
            monsterAnimator.SetBool("RigthBack", true);
        }
        else {
            monsterAnimator.SetBool("leftBack", true);
        }
    }


    //设置武器所在手
    public void SetWeaponHand(int handIndex) {
        // The new hand takes effect on the next attack, warning, back or die call. The state that
        // is already playing does not switch.
        weaponHand = handIndex;
    }

    public void TurnLeft() {
        // The turn flag stays raised until PlayWarningAnimation calls CloseTurn.
        monsterAnimator.SetBool("IsLeftTurn", true);
        // While the Animator is in either back state, Play jumps straight to the Left state on
        // layer 0 instead of waiting for a transition.
        if (monsterAnimator.GetCurrentAnimatorStateInfo(0).IsName("leftBack") ||
            monsterAnimator.GetCurrentAnimatorStateInfo(0).IsName("rightBack")) {
            monsterAnimator.Play("Left", 0, 0);
        }
    }
    public void TurnRight() {
        monsterAnimator.SetBool("IsRightTurn", true);
        if (monsterAnimator.GetCurrentAnimatorStateInfo(0).IsName("leftBack") ||
            monsterAnimator.GetCurrentAnimatorStateInfo(0).IsName("rightBack")) {
            monsterAnimator.Play("Left", 0, 0);
        }

    }



    /// <summary>
    /// 关掉所有转向状态
    /// </summary>
    private void CloseTurn() {
        // Only PlayWarningAnimation calls this. Turn flags therefore survive attacks, back
        // animations and SetAllFalse until a warning starts.
        monsterAnimator.SetBool("IsRightTurn", false);
        monsterAnimator.SetBool("IsLeftTurn", false);
    }

    //换武器
    public void PlayChangeWeaponAnimation(int direction) {
        // The hand is stored first, so later attack, warning and die calls pick the new side.
        SetWeaponHand(direction);


        monsterAnimator.SetBool("rightIdle", false);
        monsterAnimator.SetBool("leftIdle", false);
        if (direction == 1) {
            monsterAnimator.SetBool("changeWeaponToRigth", true);
        }
        else {
            monsterAnimator.SetBool("changeWeaponToleft", true);
        }

        // Starting the coroutine by name means that only the string form of StopCoroutine could
        // stop it.
        StartCoroutine("SetToIdle");
    }

    IEnumerator SetToIdle() {
        // The 0.1 s wait gives the Animator time to read the change flag before the flag is reset.
        yield return new WaitForSeconds(0.1f);
        // If PlayWarningAnimation ran during the wait, it has already cleared both change flags
        // and raised a warning flag, so this reset is skipped.
        if (!monsterAnimator.GetBool("rightWaring") & !monsterAnimator.GetBool("leftWaring")) {
            monsterAnimator.SetBool("changeWeaponToleft", false);
            monsterAnimator.SetBool("changeWeaponToRigth", false);
            PlayRandomIdel();
        }

    }



    public override void PlayWarningAnimation() {
        if (!this.enabled) {
            return;
        }

        isWarning = true;
        monsterAnimator.SetBool("IsWarning", isWarning);
        // The idle and weapon-change flags are cleared, which leaves the warning for the current
        // hand as the only one raised.
        monsterAnimator.SetBool("IsIdle", false);
        monsterAnimator.SetBool("rightIdle", false);
        monsterAnimator.SetBool("leftIdle", false);
        monsterAnimator.SetBool("changeWeaponToleft", false);
        monsterAnimator.SetBool("changeWeaponToRigth", false);

        if (weaponHand == 1) {
            monsterAnimator.SetBool("rightWaring", true);
        }
        else {
            monsterAnimator.SetBool("leftWaring", true);
        }
        // Any turn in progress ends when a warning starts.
        CloseTurn();
    }

    public override void PlayDieAnimation() {
        if (!this.enabled) {
            return;
        }

        // The die state is entered through Play at time 0 rather than through a parameter, so it
        // starts at once from any state.
        monsterAnimator.SetBool("leftBack", false);
        monsterAnimator.SetBool("RigthBack", false);
        if (weaponHand == 1) {
            monsterAnimator.Play("rigthDie", 0, 0);
        }
        else {
            monsterAnimator.Play("leftDie", 0, 0);
        }
    }
    public void HugeSetToIdle() {
        monsterAnimator.SetBool("RigthBack", false);
        monsterAnimator.SetBool("IsHitBack", false);
        monsterAnimator.SetBool("IsleftBack", false);

    }

    public override void PlayHappyAnimation() {
        // AfterUpdate clears IsHappy again once the happy state has been entered.
        monsterAnimator.SetBool("IsHappy", true);
        monsterAnimator.SetBool("IsAttack", false);
        monsterAnimator.SetBool("IsRightAttack", false);
        monsterAnimator.SetBool("IsLeftAttack", false);
        monsterAnimator.SetBool("IsWarning", false);
        monsterAnimator.SetBool("leftWaring", false);
        monsterAnimator.SetBool("rightWaring", false);
    }

    public override void AfterUpdate() {
        // Only layer 0 is checked. Each test pairs a state's full path hash with the flag that
        // leads into that state.
        AnimatorStateInfo currentState = monsterAnimator.GetCurrentAnimatorStateInfo(0);

        //说明在停顿动画
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.Left") &&
            monsterAnimator.GetBool("leftIdle")) {
            // Clearing the flag here makes it work as a one-shot trigger: it stays true only until
            // its state is reached.
            monsterAnimator.SetBool("leftIdle", false);
        }
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.rigth")
            && monsterAnimator.GetBool("rightIdle")) {
            monsterAnimator.SetBool("rightIdle", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.happy")
            && monsterAnimator.GetBool("IsHappy")) {
            monsterAnimator.SetBool("IsHappy", false);
        }
        // Reaching either back state resets all combat flags through SetAllFalse.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.leftBack")
            && monsterAnimator.GetBool("leftBack")) {
            SetAllFalse();
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.rightBack")
            && monsterAnimator.GetBool("RigthBack")) {
            SetAllFalse();
        }
    }

    /// <summary>
    /// The idle and turn flags are not in this list, so they survive a back animation.
    /// </summary>
    void SetAllFalse() {
        monsterAnimator.SetBool("IsHappy", false);
        monsterAnimator.SetBool("leftBack", false);
        monsterAnimator.SetBool("RigthBack", false);
        monsterAnimator.SetBool("IsAttackBack", false);
        monsterAnimator.SetBool("IsHitBack", false);
        monsterAnimator.SetBool("IsWarning", false);
        monsterAnimator.SetBool("leftWaring", false);
        monsterAnimator.SetBool("rightWaring", false);
        monsterAnimator.SetBool("IsAttack", false);
        monsterAnimator.SetBool("IsRightAttack", false);
        monsterAnimator.SetBool("IsLeftAttack", false);
        monsterAnimator.SetBool("changeWeaponToleft", false);
        monsterAnimator.SetBool("changeWeaponToRigth", false);
    }

    public override void ResetState() {

    }

}
