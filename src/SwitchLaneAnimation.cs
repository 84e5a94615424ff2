/*
 * Drives the character's Animator from in-game events and plays or stops the running sound effect.
 * The on... handlers, which nothing in this class calls directly, either record a requested move
 * in private go... flags or set Animator parameters and jump to a state at once. Each frame,
 * Update scales Animator speed by the player's clock and copies the pending flags into the
 * Animator only while the "empty" state is current, then clears them. It also resets each
 * parameter once its target state is reached, so each move plays a single time. Pause and death
 * stop the run sound and skip this work.
 */
using UnityEngine;

public class SwitchLaneAnimation : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake; every other method uses it without a null check.
    /// </summary>
    private Animator animator;

    /// <summary>
    /// Pending move requests. They reach the Animator only on an Update frame in the "Base
    /// Layer.empty" state, so a request made mid-animation waits instead of cutting the current
    /// clip.
    /// </summary>
    private bool goRight = false;
    private bool goLeft = false;
    private bool goUp = false;
    private bool goDownEnd = false;
    private bool goDie = false;
    private bool goHappy = false;
    private bool goLeftAttack = false;
    private bool goRightAttack = false;
    private bool goJumpAttack = false;

    /// <summary>
    /// When true, lane switches animate only about half the time; see onSwitchLeft.
    /// </summary>
    public bool randomLeftRightAnim = false;

    /// <summary>
    /// Looked up through the factory on every access rather than cached.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    /// <summary>
    /// The Animator's speed as found in Awake, used as the base that clockScale multiplies.
    /// </summary>
    private float speedBackup;
    private bool isResult;
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT_ATTACK);
        NotificationCenter.DefaultCenter
            .AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_LEFT);
        NotificationCenter.DefaultCenter
            .AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMUP_RISE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMDOWN_START);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMDOWN_END);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_DIE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REBIRTH);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_HAPPY);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_JUMP_DOWN_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_GAME);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_RETURN_GAME);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_IDLE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_GO);
        animator = GetComponent<Animator>();
        speedBackup = animator.speed;
    }

    void Start()
    {
        if (Player.sharedPlayer() != null)
        {
        }
    }

    void Update()
    {
        bool isPaused = false;
        if (!isResult && Player.sharedPlayer() != null && Player.sharedPlayer().isPause)
        {
            isPaused = true;
        }

        // Returning early while paused also keeps the speed of 0 set by PauseGame, since the speed
        // assignment below would otherwise overwrite it.
        if (Player.sharedPlayer() != null && isPaused)
        {
            mAudioService.StopAudio("SFX_Run");
            return;
        }

        // A player that is not alive gets no animation updates until onRebirth.
        if (Player.sharedPlayer() != null && !Player.sharedPlayer().isRealLive())
        {
            mAudioService.StopAudio("SFX_Run");
            return;
        }

        if (Player.sharedPlayer() != null)
        {
            // Example: speedBackup 1 and clockScale 1.5 give speed 1.5. With no player the speed
            // falls back to 1.
            animator.speed = speedBackup * Player.sharedPlayer().clockScale;
        }
        else
        {
            animator.speed = 1f;
        }

        AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
        // The run loop plays only in the running state once the player has started, and fever
        // picks a different clip. Any other state stops SFX_Run.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.Take 001") && Player.sharedPlayer() != null && Player.sharedPlayer().isStarted)
        {
            animator.SetBool("GoDownEnd", false);
            if (Player.sharedPlayer().isFever)
            {
                mAudioService.PlaytAudio("SFX_F_Run", 1f, false);
            }
            else
            {
                mAudioService.PlaytAudio("SFX_Run", 1f, false);
            }
        }
        else
        {
            mAudioService.StopAudio("SFX_Run");
        }

        // Once the attack state is current, the ready flags set by onSwitchReadyAttack... are
        // cleared so the jump-attack transition fires once.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.leftAttack"))
        {
            animator.SetBool("GoLeftJumpAttack", false);
        }
        else if (currentState.fullPathHash == Animator.StringToHash("Base Layer.rightAttack"))
        {
            animator.SetBool("GoRightJumpAttack", false);
        }
        else if (currentState.fullPathHash == Animator.StringToHash("Base Layer.GoDownEnd"))
        {
            animator.SetBool("GoDownStart", false);
            animator.SetBool("GoDownEnd", false);
        }


        // Push the pending requests and clear them in one step. Example: onSwitchLeft sets goLeft,
        // and the next empty-state frame sets GoLeft true and goLeft false. When the "left" state
        // is current, GoLeft is reset below.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.empty"))
        {
            animator.SetBool("UserInput", false);
            animator.SetBool("GoLeft", goLeft);
            animator.SetBool("GoRight", goRight);
            animator.SetBool("GoUp", goUp);
            animator.SetBool("GoDownEnd", goDownEnd);
            animator.SetBool("GoDie", goDie);
            animator.SetBool("GoHappy", goHappy);
            animator.SetBool("GoLeftAttack", goLeftAttack);
            animator.SetBool("GoRightAttack", goRightAttack);
            animator.SetBool("GoJumpAttack", goJumpAttack);

            goLeft = false;
            goRight = false;
            goUp = false;
            goDownEnd = false;
            goDie = false;
            goHappy = false;
            goLeftAttack = false;
            goRightAttack = false;
            goJumpAttack = false;
        }

        // Clear each parameter once its state has been entered, so returning to empty does not
        // retrigger it.
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.right"))
        {
            animator.SetBool("GoRight", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.left"))
        {
            animator.SetBool("GoLeft", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.up"))
        {
            animator.SetBool("GoUp", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.leftAttack"))
        {
            animator.SetBool("GoLeftAttack", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.rightAttack"))
        {
            animator.SetBool("GoRightAttack", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.downEnd"))
        {
            animator.SetBool("GoDownEnd", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.happy"))
        {
            animator.SetBool("GoHappy", false);
        }

        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.jumpAttack"))
        {
            animator.SetBool("GoJumpAttack", false);
        }
    }


    void onSwitchLeft()
    {
        if (!enabled) return;

        // Random.value lies in [0,1], so with randomLeftRightAnim set, roughly half of the calls
        // are ignored entirely, with no flag changed.
        if (!randomLeftRightAnim || Random.value > 0.5)
        {
            // Only one direction is kept pending; an earlier up, jump-attack or attack request is
            // dropped. GoDownStart is cleared so a swim-down does not override the switch.
            animator.SetBool("UserInput", true);
            goUp = false;
            goJumpAttack = false;
            goLeft = true;
            goRight = false;
            goLeftAttack = false;
            goRightAttack = false;
            animator.SetBool("GoDownStart", false);
        }
    }

    void onSwitchRight()
    {
        if (!enabled) return;

        if (!randomLeftRightAnim || Random.value > 0.5)
        {
            animator.SetBool("UserInput", true);
            goUp = false;
            goJumpAttack = false;
            goLeft = false;
            goRight = true;
            goLeftAttack = false;
            goRightAttack = false;
            animator.SetBool("GoDownStart", false);
        }
    }


    /// <summary>
    /// Attacks skip the pending-flag queue: the parameter is set and the state played immediately.
    /// goLeftAttack stays true until a switch or swim-up clears it, or the next empty-state pass
    /// pushes and clears it.
    /// </summary>
    void onSwitchLeftAttack()
    {
        if (!enabled) return;

        goLeftAttack = true;
        animator.SetBool("GoLeftAttack", goLeftAttack);
        animator.SetBool("GoDownStart", false);
        animator.Play("leftAttack");
    }

    void onSwitchRightAttack()
    {
        if (!enabled) return;

        goRightAttack = true;
        animator.SetBool("GoRightAttack", goRightAttack);
        animator.SetBool("GoDownStart", false);
        animator.Play("rightAttack");
    }

    /// <summary>
    /// True only when the character is neither dead nor in the UI idle pose set by onIdle.
    /// </summary>
    public bool ifStepSound()
    {
        if (!animator.GetBool("GoDie") && !animator.GetBool("InUI"))
        {
            return true;
        }

        return false;
    }

    void onSwimup()
    {
        if (!enabled) return;

        animator.SetBool("UserInput", true);
        animator.SetBool("GoDownStart", false);
        goUp = true;
        goJumpAttack = false;
        goLeft = false;
        goRight = false;
        goLeftAttack = false;
        goRightAttack = false;
    }

    void onJumpDownAttack()
    {
        if (!enabled) return;

        goJumpAttack = true;
        animator.SetBool("GoJumpAttack", goJumpAttack);
        animator.SetBool("GoDownStart", false);
        animator.Play("jumpAttack");
    }

    /// <summary>
    /// Set directly rather than queued. It is cleared by switches, swim-up, attacks, onSwimDownEnd
    /// and the GoDownEnd state in Update.
    /// </summary>
    void onSwimDownStart()
    {
        if (!enabled) return;

        animator.SetBool("GoDownStart", true);
    }

    /// <summary>
    /// Clears death on both the flag and the Animator, then jumps straight to "Take 001", the
    /// running state checked in Update.
    /// </summary>
    void onRebirth()
    {
        if (!enabled) return;

        goDie = false;
        animator.SetBool("GoDie", goDie);
        animator.Play("Take 001");
    }

    /// <summary>
    /// Death is queued like a move and reaches the Animator on the next empty-state frame; within
    /// this class only onRebirth clears GoDie.
    /// </summary>
    void onDie()
    {
        if (!enabled) return;

        animator.SetBool("UserInput", true);
        goDie = true;
    }


    /// <summary>
    /// After 1 s it queues the happy animation and posts the happy expression.
    /// RecoverNormalExpression posts the normal one 1.2 s later, about 2.2 s after onHappy.
    /// </summary>
    System.Collections.IEnumerator DelayOnHappy()
    {
        yield return new WaitForSeconds(1);
        animator.SetBool("UserInput", true);
        goHappy = true;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_HAPPY);
        StartCoroutine(RecoverNormalExpression());
    }

    void onHappy()
    {
        if (!enabled) return;

        // Started by name, so it can also be stopped by name.
        StartCoroutine("DelayOnHappy");
    }

    /// <summary>
    /// Puts the character in the UI idle pose; onGo clears InUI again.
    /// </summary>
    void onIdle()
    {
        if (!enabled) return;

        animator.Play("idle");
        animator.SetBool("InUI", true);
    }

    void onGo()
    {
        animator.SetBool("InUI", false);
    }

    /// <summary>
    /// Cleared in Update once the leftAttack state is current; onSwitchReadyAttackRight pairs with
    /// rightAttack the same way.
    /// </summary>
    void onSwitchReadyAttackLeft()
    {
        animator.SetBool("GoLeftJumpAttack", true);
    }

    void onSwitchReadyAttackRight()
    {
        animator.SetBool("GoRightJumpAttack", true);
    }

    System.Collections.IEnumerator RecoverNormalExpression()
    {
        yield return new WaitForSeconds(1.2f);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_NORMAL);
    }

    /// <summary>
    /// Sets end and clears start directly. Update clears GoDownEnd again once the GoDownEnd or
    /// downEnd state, or the running state after start, is current.
    /// </summary>
    void onSwimDownEnd()
    {
        animator.SetBool("GoDownEnd", true);
        animator.SetBool("GoDownStart", false);
    }


    /// <summary>
    /// Freezes the Animator. Update leaves it frozen while isPause is set, because it returns
    /// before reassigning speed.
    /// </summary>
    private void PauseGame()
    {
        animator.speed = 0;
    }

    /// <summary>
    /// Restores the clock-scaled speed, which Update also recomputes on each unpaused frame.
    /// </summary>
    private void ReturnGame()
    {
        animator.speed = speedBackup * Player.sharedPlayer().clockScale;
    }
}
