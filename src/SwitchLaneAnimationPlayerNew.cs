/*
 * Drives the player character's Animator from gameplay events, choosing left-hand or right-hand
 * animation variants and playing run sounds. Awake caches the Animator, its starting speed and
 * controller, then registers for a long list of in-game notifications whose handlers below play
 * states directly or set Animator bool parameters. Update runs each frame: it sets the animation
 * speed from the player's clock scale, caches the current state of layer 0 in stateInfo, starts or
 * stops the run sound, and clears one-shot bools once their target state has been entered. Most
 * handlers read that cached stateInfo, so they see the state from the last Update. Handedness
 * lives in the Animator's "isLeftHand" parameter; GetIsLeftHand reads it to pick the L_ or R_
 * variant of a state.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SwitchLaneAnimationPlayerNew : MonoBehaviour, ISwitchAnimationPlayer
{
    /// <summary>
    /// Fetched from the service factory on every access rather than stored, so each use goes
    /// through JinxServiceFactory.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public bool randomLeftRightAnim;

    /// <summary>
    /// Lazily fills the animator field if it is still null, so callers can use it even before Awake
    /// has run.
    /// </summary>
    public Animator objAnimator
    {
        get
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }

            return animator;
        }
    }

    /// <summary>
    /// Animator speed read in Awake. Running speed is this value times the player's clockScale; for
    /// example 1 × 0.5 gives 0.5.
    /// </summary>
    private float speedBackup;
    private Animator animator; // Player角色动画对象
    /// <summary>
    /// Holds layer 0's state as of the last Update or Start, except where onSwimupDecline and
    /// onSwimupLand refresh it themselves; most handlers compare state names against this snapshot.
    /// </summary>
    private AnimatorStateInfo stateInfo; // Player角色动画信息
    
    private bool isResult = false;
    /// <summary>
    /// Controller present on the Animator at Awake, kept so ResetRuntimeAnimator can put it back
    /// after a fever or road controller swap.
    /// </summary>
    private RuntimeAnimatorController runTimeAnimationController;
    private Player playerScript;
    /// <summary>
    /// Hash of the "CanReturnToRun" parameter, computed once in Awake so Update avoids a string
    /// lookup every frame.
    /// </summary>
    private int hashCanReturnToRun;
    /// <summary>
    /// Local pause flag set through setIsPause; while it is true, Update returns before doing
    /// anything, so the speed of 0 is not overwritten.
    /// </summary>
    private bool isPause;

    /// <summary>
    /// Restores the controller captured in Awake, assigning only if it differs, and then goes to
    /// idle through onIdle, which is still subject to onIdle's enabled/control guard.
    /// </summary>
    public void ResetRuntimeAnimator()
    {
        if (animator.runtimeAnimatorController != runTimeAnimationController)
            animator.runtimeAnimatorController = runTimeAnimationController;
        onIdle();
    }
    
    // 角色动画状态初始化
    void Awake()
    {
        // Speed and controller must be captured here, before any handler or Start can change them,
        // because setIsPause, Update, ReturnGame and ResetRuntimeAnimator all rely on these
        // values.
        animator = GetComponent<Animator>();
        speedBackup = animator.speed;
        runTimeAnimationController = animator.runtimeAnimatorController;

        // Each of these notifications leads to one of the handler methods below.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SPECIAL_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMUP_RISE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMUP_LAND);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMUP_DECLINE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMUP_DECLINE_FORCE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_DECLINE_AFTER_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_STOP_DELAY_DECLINE); 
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
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_BEATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_BEATTACK_BY_WALL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_FERVER_ENTER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_FERVER_LIUCHENG_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_FERVER_HALFWAY_DOWN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_FERVER_DESTINATION_DOWN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CHANGE_ANIMATORCONTROLLER_FEVER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CHANGE_ANIMATORCONTROLLER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_UP);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_DOWN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_WALL_BUMPER_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_WALL_BUMPER_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_CLIMB_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_CLIMB_LEFT_END);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_CLIMB_RIGHT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_CLIMB_RIGHT_END);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGMAE_ON_DIVE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGMAE_ON_ATTACK_RECOVER_RUN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_VICTORY);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_JUMP_UP_ATTACK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESULT_IN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_TREAD);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SUPER_JUMP);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_OFF_SUPER_JUMP);
        // Cached once; Update dereferences it without its own null check, relying on the earlier
        // sharedPlayer() null test in Update.
        playerScript = Player.sharedPlayer();
        
        hashCanReturnToRun =  Animator.StringToHash("CanReturnToRun");
    }
    
    

    /// <summary>
    /// Any value set here lasts only until the next unpaused Update, which rewrites speed from
    /// speedBackup and clockScale.
    /// </summary>
    public void setAnimatorSpeed(float speed)
    {
        animator.speed = speed;
    }

    /// <summary>
    /// Pausing forces speed 0 and returns. Unpausing restores speedBackup × clockScale, or 1 when
    /// there is no player.
    /// </summary>
    public void setIsPause(bool isPause)
    {
        this.isPause = isPause;
        if (isPause)
        {
            setAnimatorSpeed(0);
            return;
        }

        if (Player.sharedPlayer() != null)
        {
            animator.speed = speedBackup * Player.sharedPlayer().clockScale;
        }
        else
        {
            animator.speed = 1;
        }
    }
    
    // 游戏初始化动画状态
    void Start()
    {
        // The road controller is swapped in only when a player exists and is not in the result
        // screen. stateInfo is then read once so handlers that fire before the first Update still
        // have a value.
        if (Player.sharedPlayer() != null)
        {
            if (!Player.sharedPlayer().isInResult)
            {
                ChangeControllerToRoad();
            }
        }
        
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
    }
    
    /// <summary>
    /// The early returns on local pause, missing player or result screen skip everything below, so
    /// speed, sounds and bool clearing all freeze in those cases.
    /// </summary>
    private void Update()
    {
        if (isPause)
        {
            return;
        }

        if (Player.sharedPlayer() == null)
        {
            return;
        }

        if (Player.sharedPlayer().isInResult)
        {
            return;
        }
        
        // CanReturnToRun is false while the player is rolling, down, jumping, climbing, diving,
        // rebirthing or dead by fall or crash, and true otherwise; it is recomputed every frame,
        // so any value set elsewhere, as in onDie, holds for at most one frame.
        if (playerScript.basicMovement.isRoll || playerScript.basicMovement.isDown ||
            playerScript.basicMovement.isJumping || playerScript.basicMovement.isClimbing || playerScript.basicMovement.isDiveDown
            || playerScript.rebirthManager.isRebirthing || playerScript.fallDie || playerScript.crashDie)
        {
            animator.SetBool(hashCanReturnToRun, false);
        }
        else
        {
            animator.SetBool(hashCanReturnToRun, true);
        }
        
        
        // When the player itself reports pause and no result is flagged, the run sound is stopped
        // and the frame ends before speed and state handling.
        bool isPausing = false;
        if (!isResult && Player.sharedPlayer() != null && Player.sharedPlayer().isPause)
        {
            isPausing = true;
        }

        if (Player.sharedPlayer() != null && isPausing)
        {
            mAudioService.StopAudio("SFX_Run");
            return;
        }

        // Speed is rewritten every frame here, so clockScale changes take effect on the next
        // frame.
        if (Player.sharedPlayer() != null)
        {
            animator.speed = speedBackup * Player.sharedPlayer().clockScale;
        }
        else
        {
            animator.speed = 1;
        }

        // Refreshing the snapshot here is what lets every later handler and coroutine compare
        // against the current state name.
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        // Run sound plays only in a run state after the game has started, using the fever variant
        // during fever; both plays are skipped when Time.timeScale is at or below 0.01. Every
        // other case stops "SFX_Run".
        if (stateInfo.IsName("R_run") || stateInfo.IsName("L_run"))
        {
            if (Player.sharedPlayer().isStarted)
            {
                animator.SetBool("GoDownEnd", false);
                // SFX_F_Run               
                if (Player.sharedPlayer().isFever)
                {
                    //游戏时间如果是0的话，会导致OnStop之后就不能正常播放，初步确认原因为声音引擎中Play 和 Update 的时间差，
                    //如果 半帧内，时间为0，那么 OnStop之后 Play就不会被调用
                    if (Time.timeScale > 0.01f)
                    {
                        mAudioService.PlaytAudio("SFX_F_Run", 1f, false);
                    }
                }
                else
                {
                    if (Time.timeScale > 0.01f)
                    {
                        mAudioService.PlaytAudio("SFX_Run", 1f, false);
                    }
                }
            }
            else
            {
                mAudioService.StopAudio("SFX_Run");
            }
        }
        else
        {
            mAudioService.StopAudio("SFX_Run");
        }

        // Each bool below works like a trigger: it is set by a handler and cleared here on the
        // first frame its target state is current, so the transition does not fire again.
        if (stateInfo.IsName("L_toRight") || stateInfo.IsName("R_toRight"))
        {
            animator.SetBool("GoRight", false);
        }

        if (stateInfo.IsName("R_toLeft") || stateInfo.IsName("L_toLeft"))
        {
            animator.SetBool("GoLeft", false);
        }

        if (stateInfo.IsName("R_upRise") || stateInfo.IsName("L_upRise"))
        {
            animator.SetBool("GoUp", false);
        }

        if (stateInfo.IsName("leftAttack"))
        {
            animator.SetBool("GoLeftAttack", false);
            animator.SetBool("GoRight", false);
            animator.SetBool("GoLeft", false);
        }

        if (stateInfo.IsName("rightAttack"))
        {
            animator.SetBool("GoRightAttack", false);
            animator.SetBool("GoRight", false);
            animator.SetBool("GoLeft", false);
        }

        if (stateInfo.IsName("downStart"))
        {
            animator.SetBool("GoDownStart", false);
        }

        if (stateInfo.IsName("L_downEnd") || stateInfo.IsName("R_downEnd"))
        {
            animator.SetBool("GoDownEnd", false);
        }

        if (stateInfo.IsName("happy"))
        {
            animator.SetBool("GoHappy", false);
        }

        if (stateInfo.IsName("downAttack"))
        {
            animator.SetBool("GoDownAttack", false);
        }

        if (stateInfo.IsName("beattacked"))
        {
            animator.SetBool("GoBeAttack", false);
        }

        // The climb-end bools are cleared whenever the matching end state is not current, which is
        // the opposite test from the blocks above.
        if (!stateInfo.IsName("leftClimbWallEnd"))
        {
            animator.SetBool("GoLeftCliambEnd", false);
        }

        if (!stateInfo.IsName("rightClimbWallEnd"))
        {
            animator.SetBool("GoRightCliambEnd", false);
        }
    }

    // 切换到左面Go,R_toLeft和L_toLeft为动画状态名，根据当前实际角色来判断
    void onSwitchLeft()
    {
        // Returns only when the component is disabled and the player has control; a disabled
        // component still reacts when isControl is false. The same guard opens most handlers
        // below.
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Jump-attack, opposite-side and rise bools are cleared first so a pending transition
        // cannot override the forced Play that follows.
        animator.SetBool("GoRightJumpAttack", false);
        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoRight", false);
        animator.SetBool("GoUp", false);

        // Right-hand characters play R_toLeft and left-hand ones L_toLeft, each from normalized
        // time 0 on layer 0.
        if (!GetIsLeftHand())
        {
            animator.Play("R_toLeft", 0, 0f);
        }
        else
        {
            animator.Play("L_toLeft", 0, 0f);
        }
    }

    // 切换到右面Go,L_toRight和R_toRight为动画状态名，根据当前实际角色来判断
    void onSwitchRight()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        animator.SetBool("GoRightJumpAttack", false);
        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoLeft", false);
        animator.SetBool("GoUp", false);

        if (GetIsLeftHand())
        {
            animator.Play("L_toRight", 0, 0f);
        }
        else
        {
            animator.Play("R_toRight", 0, 0f);
        }
    }

    // 准备切换到左面攻击Go
    void onSwitchReadyAttackLeft()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // The bool is set and the ready state is played at once, while the bools of the other side
        // and of plain attacks are cleared so the Animator does not leave the ready pose for
        // another transition.
        animator.SetBool("GoLeftJumpAttack", true);
        animator.Play("leftJumpAttack", 0, 0f);

        animator.SetBool("GoRightJumpAttack", false);
        animator.SetBool("GoRightAttack", false);
        animator.SetBool("GoRight", false);
        animator.SetBool("GoLeft", false);
    }

    // 准备切换到右面攻击Go
    void onSwitchReadyAttackRight()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        animator.SetBool("GoRightJumpAttack", true);
        animator.Play("rightJumpAttack", 0, 0f);

        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoLeftAttack", false);
        animator.SetBool("GoRight", false);
        animator.SetBool("GoLeft", false);
    }

    // 切换到左面攻击Go
    void onSwitchLeftAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Starting leftAttack at normalized time 0.01 rather than 0 begins just inside the clip;
        // Update clears GoLeftAttack once leftAttack is current.
        animator.SetBool("GoLeftAttack", true);
        animator.SetBool("GoLeftJumpAttack", false);

        animator.Play("leftAttack", 0, 0.01f);
    }

    public void onSwitchReadyAttackForward()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Picks the hand variant of the forward attack ready pose, then clears all side and jump
        // attack bools.
        if (GetIsLeftHand())
        {
            animator.Play("forwardAttackReady_L", 0, 0f);
        }
        else
        {
            animator.Play("forwardAttackReady_R", 0, 0f);
        }

        animator.SetBool("GoRightJumpAttack", false);
        animator.SetBool("GoRightAttack", false);
        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoLeftAttack", false);
        animator.SetBool("GoRight", false);
        animator.SetBool("GoLeft", false);
    }

    public void onSwitchForwardAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Clears the prepare bool before playing the attack, again starting at normalized time
        // 0.01.
        animator.SetBool("GoForwardAttackPrepare", false);
        if (GetIsLeftHand())
        {
            animator.Play("forwardAttack_L", 0, 0.01f);
        }
        else
        {
            animator.Play("forwardAttack_R", 0, 0.01f);
        }
    }

    public void onSwitchReadyJumpRushAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Hand variant chosen from the Animator's isLeftHand parameter; no bools are changed here.
        if (GetIsLeftHand())
        {
            animator.Play("JumpRushAttackReady_L", 0, 0f);
        }
        else
        {
            animator.Play("JumpRushAttackReady_R", 0, 0f);
        }
    }

    public void onSwitchReadyPitchDownAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        if (GetIsLeftHand())
        {
            animator.Play("PitchDownReady_L", 0, 0f);
        }
        else
        {
            animator.Play("PitchDownReady_R", 0, 0f);
        }
    }

    public void onSwitchPitchDownAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        if (GetIsLeftHand())
        {
            animator.Play("PitchDownAttack_L", 0, 0f);
        }
        else
        {
            animator.Play("PitchDownAttack_R", 0, 0f);
        }
    }


    private void OnSpecialAttack()
    {
        // Turns a jump-attack ready pose into the matching side attack with a 2-second particle
        // effect; in any other cached state it does nothing.
        if (stateInfo.IsName("leftJumpAttack"))
        {
            Player.sharedPlayer().particleActiveManager.CreateAttackToLeftParticle(2f);
            animator.SetBool("GoLeftAttack", true);
            animator.SetBool("GoLeftJumpAttack", false);
            animator.Play("leftAttack", 0, 0.01f);
        }
        else if (stateInfo.IsName("rightJumpAttack"))
        {
            Player.sharedPlayer().particleActiveManager.CreateAttackToRightParticle(2f);
            animator.SetBool("GoRightAttack", true);
            animator.SetBool("GoRightJumpAttack", false);
            animator.Play("rightAttack", 0, 0.01f);
        }
    }

    // 切换到右面攻击Go
    void onSwitchRightAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        animator.SetBool("GoRightAttack", true);
        animator.SetBool("GoRightJumpAttack", false);

        animator.Play("rightAttack", 0, 0.01f);
    }

    /// <summary>
    /// Flips the hand parameter: if isLeftHand was true it becomes false, and the next
    /// hand-dependent Play picks the R_ variant.
    /// </summary>
    public void ChangeHad()
    {
        bool isLefthand = GetIsLeftHand();
        animator.SetBool("isLeftHand", !isLefthand);
    }

    public void ChangeRightHad()
    {
        animator.SetBool("isLeftHand", false);
    }

    public void ChangeLeftHad()
    {
        animator.SetBool("isLeftHand", true);
    }
    
    /// <summary>
    /// Plays the hit state without the enabled/control guard or the climb-wall check used by
    /// onSwitchBeattack.
    /// </summary>
    void OnAttackedByWall()
    {
        animator.Play("beattacked", 0, 0f);
    }

    // 被障碍物攻击受伤 - 播放受伤动画
    void onSwitchBeattack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        if (stateInfo.IsName("leftClimbWall") || stateInfo.IsName("rightClimbWall"))
        {
            //当角色靠墙的时候，不播放碰撞动画，跳过被攻击事件。
            return;
        }

        animator.Play("beattacked", 0, 0f);
    }

    // 是否可以播放角色移动时踏步的声音
    public bool ifStepSound()
    {
        // False as soon as either GoDie or InUI is set, so step sounds stop on death and on idle
        // in the UI.
        if (!animator.GetBool("GoDie") && !animator.GetBool("InUI"))
        {
            return true;
        }

        return false;
    }

    // 跳起来的攻击状态  跳起和下降的攻击
    void onJumpDownAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Only sets the bool; Update clears it once downAttack is current.
        animator.SetBool("GoDownAttack", true);
    }
    
    // 上升中的空中攻击 
    private void onJumpUpAttack()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // From a rise state the up attack starts at 0.01, otherwise at 0. Afterwards the player's
        // animationPlayer flips handedness, so the next hand-dependent state uses the other side.
        if (stateInfo.IsName("R_upRise") || stateInfo.IsName("L_upRise"))
        {
            if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
            {
                animator.Play("L_upAttack", 0, 0.01f);
            }
            else
            {
                animator.Play("R_upAttack", 0, 0.01f);
            }
        }
        else
        {
            if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
            {
                animator.Play("L_upAttack", 0, 0f);
            }
            else
            {
                animator.Play("R_upAttack", 0, 0f);
            }
        }
        
        // Flipping after the Play means the attack itself used the old hand.
        playerScript.animationPlayer.ChangeHad();

        animator.SetBool("GoUp", false);
    }


    // 开始俯冲加速
    private void onSwimDownStart()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        int state = stateInfo.fullPathHash;

        //如果切换到俯冲过程中马上切换到下游俯冲 实现的曲线动画，在起始起有一帧的控制问题。故调整回流第一帧数
        if (stateInfo.IsName("dive"))
        {
            // Coming from dive, downStart begins at normalized time 0.07 instead of its start; in
            // every other state it plays with Play's default time.
            animator.Play("downStart", 0, 0.07f);
        }
        else
        {
            animator.Play("downStart");
        }

        // GoDownStart stays true until Update sees downStart as current; GoDownEnd is cleared so
        // an older end transition cannot fire.
        animator.SetBool("GoDownStart", true);
        animator.SetBool("GoDownEnd", false);
    }

    // 复活
    void onRebirth()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // dieDown is cleared in both branches; only outside "ferverEnter" does it also force the
        // run state for the current hand.
        if (stateInfo.IsName("ferverEnter"))
        {
            animator.SetBool("dieDown", false);
        }
        else
        {
            animator.SetBool("dieDown", false);
            if (GetIsLeftHand())
            {
                animator.Play("L_run");
            }
            else
            {
                animator.Play("R_run");
            }
        }
    }

    void onDie()
    {
        // Every movement and attack bool is cleared and GoDie set before die is played from the
        // start, so no pending transition can leave it.
        animator.SetBool("GoDie", true);
        animator.SetBool("GoDownStart", false);
        animator.SetBool("GoDownEnd", false);
        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoRightJumpAttack", false);
        animator.SetBool("GoLeft", false);
        animator.SetBool("GoRight", false);
        animator.SetBool("GoBeAttack", false);
        // Same parameter Update writes through hashCanReturnToRun, so Update overwrites this on
        // its next unpaused frame.
        animator.SetBool("CanReturnToRun", true);

        animator.Play("die", 0, 0f);
    }

    IEnumerator DelayOnHappy()
    {
        // Posts the happy expression after 1 s, then RecoverNormalExpression posts the normal one
        // 1.2 s later, 2.2 s after onHappy in all.
        yield return new WaitForSeconds(1f);
        //观众开心  特别是下降过久 & 冲过高
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_HAPPY);
        StartCoroutine(RecoverNormalExpression());
    }
    
    void onHappy()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Started by name, so it could be stopped by name; repeated calls each start their own
        // delay.
        StartCoroutine("DelayOnHappy");
    }

    void onIdle()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Needs a player; clears GoDie, plays idle, marks InUI (which also silences ifStepSound)
        // and puts the player's shadow into idle.
        if (Player.sharedPlayer() != null)
        {
            animator.SetBool("GoDie", false);
            animator.Play("idle");
            animator.SetBool("InUI", true);
            Player.sharedPlayer().Shadow_iDle();
        }
    }

    void onGo()
    {
        // InUI is cleared before the guard, so the clear happens even when the guard would return.
        animator.SetBool("InUI", false);
        if (!enabled)
        {
            if (Player.sharedPlayer().isControl)
            {
                return;
            }
        }
        
    }

    //爆炸次数增加 复活高
    void RebirthUp()
    {
        // RebirthUp, Rebirth, RebirthDown and RebirthDownComplete each clear the previous bool and
        // set the next, so they must be called in that order for the chain to reach run.
        animator.SetBool("GoDie", false);
        animator.SetBool("dieUp", true);
    }

    //复活
    void Rebirth()
    {
        animator.SetBool("dieUp", false);
        animator.SetBool("rebirth", true);
    }

    //复活完毕状态
    void RebirthDown()
    {
        animator.SetBool("rebirth", false);
        animator.SetBool("dieDown", true);
    }

    void RebirthDownComplete()
    {
        animator.SetBool("dieDown", false);
        // Sets an Animator bool named "L_run"; this is a parameter, unlike the Play("L_run") calls
        // elsewhere.
        animator.SetBool("L_run", true);
    }


    IEnumerator RecoverNormalExpression()
    {
        // Delay counted from when DelayOnHappy starts this coroutine.
        yield return new WaitForSeconds(1.2f);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_NORMAL);
    }

    // 上升动作过渡特效
    void onSwimupRise()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }

        // Down and jump-attack bools are cleared and GoUp set before the rise state is chosen;
        // Update clears GoUp once a rise state is current.
        animator.SetBool("GoDownStart", false);
        animator.SetBool("GoDownEnd", false);
        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoRightJumpAttack", false);
        animator.SetBool("GoUp", true);

        // From a climb-wall state the rise blends in over 0.03 s; from anything else it is played
        // from the start with no blend.
        if (stateInfo.IsName("leftClimbWall") || stateInfo.IsName("rightClimbWall"))
        {
            if (GetIsLeftHand())
            {
                animator.CrossFade("L_upRise", 0.03f);
            }
            else
            {
                animator.CrossFade("R_upRise", 0.03f);
            }
        }
        else
        {
            if (GetIsLeftHand())
            {
                animator.Play("L_upRise", 0, 0f);
            }
            else
            {
                animator.Play("R_upRise", 0, 0f);
            }
        }

        //条状攻击结束之后的下降起始状态, 如果正好处于上升的取消掉
        StopCoroutine("_AttackRecoverRun");
    }


    // 下降阶段攻击特效
    void onSwimupDecline()
    {
        // Refreshed here rather than relying on the last Update, so the check below uses the state
        // at the moment of the event.
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (CutScene())
        {
            return;
        }
        else
        {
            if (!Player.sharedPlayer().basicMovement.isClimbing)
            {
                if (stateInfo.IsName("R_upRise") || stateInfo.IsName("L_upRise"))
                {
                    // Decline starts only when the player is more than 1 unit above ground. From a
                    // rise it blends over 0.09 s.
                    if (Player.sharedPlayer().basicMovement.GetCurrentDistYFormPlayerToGround() > 1f)
                    {
                        if (GetIsLeftHand())
                        {
                            animator.CrossFade("L_upDecline", 0.09f);
                        }
                        else
                        {
                            animator.CrossFade("R_upDecline", 0.09f);
                        }
                    }
                }

                if (stateInfo.IsName("R_run") || stateInfo.IsName("L_run"))
                {
                    // From run the same decline uses a longer 0.3 s blend. Climbing skips both
                    // cases.
                    if (Player.sharedPlayer().basicMovement.GetCurrentDistYFormPlayerToGround() > 1f)
                    {
                        if (GetIsLeftHand())
                        {
                            animator.CrossFade("L_upDecline", 0.3f);
                        }
                        else
                        {
                            animator.CrossFade("R_upDecline", 0.3f);
                        }
                    }
                }
            }
        }
    }

    void StopAttack()
    {
        // Clears both dive bools so neither the start nor the end transition fires.
        animator.SetBool("GoDownEnd", false);
        animator.SetBool("GoDownStart", false);
    }

    void onVictory()
    {
        if (CutScene())
        {
            return;
        }

        // If rolling, GoDownEnd is set so the roll's end transition is requested before levelUP02
        // is played; during a fever cut scene nothing happens.
        if (playerScript.basicMovement.isRoll)
        {
            animator.SetBool("GoDownEnd", true);
            animator.SetBool("GoDownStart", false);
        }

        animator.Play("levelUP02");
    }

    // 下降阶段攻击特效
    void onSwimupDeclineForce()
    {
        // Uses the cached stateInfo, unlike onSwimupDecline which refreshes it first.
        if (CutScene())
        {
            return;
        }

        //加速完之后自动下降切换到左右行走动画，游戏中出现下降变成平行运动。强制让下降播放
        if (stateInfo.IsName("R_toLeft") || stateInfo.IsName("R_toRight") || stateInfo.IsName("L_toRight") ||
            stateInfo.IsName("L_toLeft"))
        {
            //左右切换动画执行中，
            if (!Player.sharedPlayer().basicMovement.isClimbing)
            {
                //如果玩家在空中
                if (Player.sharedPlayer().basicMovement.GetCurrentDistYFormPlayerToGround() > 1)
                {
                    if (GetIsLeftHand())
                    {
                        animator.CrossFade("L_upDecline", 0.09f);
                    }
                    else
                    {
                        animator.CrossFade("R_upDecline", 0.09f);
                    }
                }
            }
        }
        else if (stateInfo.IsName("R_upRise") || stateInfo.IsName("L_upRise") || stateInfo.IsName("R_upDecline"))
        {
            // From a rise or R_upDecline the decline is played at normalized time 0.3 without a
            // height check, as long as the player is not climbing.
            if (!Player.sharedPlayer().basicMovement.isClimbing)
            {
                if (GetIsLeftHand())
                {
                    // Starting at 0.3 skips the first part of the decline clip.
                    animator.Play("L_upDecline", 0, 0.3f);
                }
                else
                {
                    animator.Play("R_upDecline", 0, 0.3f);
                }
            }
        }
    }

    public void StopSwimupDeclineAfterAttack()
    {
        // Stops only the pending decline started by onDeclineAfterAttack.
        StopCoroutine("DelayDeclineAfterAttackDo");
    }

    // 攻击结束正常恢复下滑技能
    void onDeclineAfterAttack()
    {
        //批量技能第二段跳起来尽量多悬空一会儿，需要停止上一个动作的Duration结束后的事件设置
        StopCoroutine("DelayDeclineAfterAttackDo");
        // Stopping by name before starting keeps at most one pending decline, so the delay
        // restarts from each new attack.
        StartCoroutine("DelayDeclineAfterAttackDo");
    }

    IEnumerator DelayDeclineAfterAttackDo()
    {
        // The waits below re-read stateInfo, which Update refreshes meanwhile. If the state is an
        // up attack and later a side attack, both hang times are waited. Example: rightAttack with
        // afterAttackHangTime 0.2 gives 0.1 + 0.2 = 0.3 s.
        yield return new WaitForSeconds(0.1f);

        if (stateInfo.IsName("R_upAttack") || stateInfo.IsName("L_upAttack"))
        {
            //根据UP攻击的速度变更后的悬空停留时间
            yield return new WaitForSeconds(Player.sharedPlayer().afterJumpAttackHangTime);
        }

        if (stateInfo.IsName("rightAttack") || stateInfo.IsName("leftAttack"))
        {
            yield return new WaitForSeconds(Player.sharedPlayer().afterAttackHangTime);
        }

        // Declines only if the character is still in an attack state after the waits and no fever
        // cut scene is playing; blend time is 0.03 s.
        if (stateInfo.IsName("R_upAttack") || stateInfo.IsName("L_upAttack") || stateInfo.IsName("rightAttack") ||
            stateInfo.IsName("leftAttack"))
        {
            if (GetIsLeftHand())
            {
                if (!CutScene())
                {
                    animator.CrossFade("L_upDecline", 0.03f);
                }
            }
            else
            {
                if (!CutScene())
                {
                    animator.CrossFade("R_upDecline", 0.03f);
                }
            }
        }
    }

    /// <summary>
    /// True during the fever entry and exit states; decline and victory handlers return early or
    /// skip their cross-fade while it holds.
    /// </summary>
    private bool CutScene()
    {
        return stateInfo.IsName("feverEnter") || stateInfo.IsName("feverFinalExit") ||
               stateInfo.IsName("feverHalfExit");
    }

    // 下降着陆动作过渡特效
    void onSwimupLand()
    {
        // Refreshed here so landing is judged on the current state; only decline or rise states
        // are replaced by the hand's ground landing.
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.IsName("R_upDecline") || stateInfo.IsName("L_upDecline") || stateInfo.IsName("R_upRise") ||
            stateInfo.IsName("L_upRise"))
        {
            if (GetIsLeftHand())
            {
                animator.Play("L_upGround");
            }
            else
            {
                animator.Play("R_upGround");
            }
        }

        // Stopped on every landing, also when no landing state was played, so a delayed decline
        // cannot start after touching ground.
        StopCoroutine("DelayDeclineAfterAttackDo");
    }

    void WallBumperLeft()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }
        // Dust and bumper play, then handedness is forced to left; WallBumperRigth does the mirror
        // and forces right.
        Player.sharedPlayer().particleActiveManager.CreateKnockDust(true);
        animator.Play("wallBumperLeft", 0, 0f);
        ChangeLeftHad();
    }

    void WallBumperRigth()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }
        Player.sharedPlayer().particleActiveManager.CreateKnockDust(false);
        animator.Play("wallBumperRight", 0, 0f);
        ChangeRightHad();
    }


    // 下降俯冲结束Go
    void onSwimDownEnd()
    {
        // The end of a dive is played only when the cached state is still downStart; otherwise the
        // event is ignored.
        if (stateInfo.IsName("downStart"))
        {
            animator.SetBool("GoDownEnd", true);
            if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
            {
                animator.Play("L_downEnd", 0, 0f);
            }
            else
            {
                animator.Play("R_downEnd", 0, 0f);
            }
        }
    }

    /// <summary>
    /// Update rewrites speed on its next unpaused frame, so this stop lasts only while Update
    /// returns early.
    /// </summary>
    void PauseGame()
    {
        animator.speed = 0;
    }

    public void ReturnGame()
    {
        // Uses the player's clockScale with no null check, unlike setIsPause.
        animator.speed = speedBackup * Player.sharedPlayer().clockScale;
    }

    void ferverEnter()
    {
        animator.Play("feverEnter", 0, 0f);
        ChangeRightHad();
    }

    void ferverEnterLiuchengAnimation()
    {
    }

    void ferverDestinationDown()
    {
        // Any roll is ended before the final exit is played; the camera's fever-end effect is
        // shown and handedness reset to right.
        if (playerScript.basicMovement.isRoll)
        {
            playerScript.basicMovement.EndRoll();
        }
        playerScript.cameraManager.followCamera.ShowFerverEnd();
        animator.Play("feverFinalExit");
        ChangeRightHad();
    }

    void ferverHalfWayDown()
    {
        if (playerScript.basicMovement.isRoll)
        {
            playerScript.basicMovement.EndRoll();
        }

        animator.Play("feverHalfExit");
        ChangeRightHad();
    }

    void OnClimbLeft()
    {
        // Transition is picked by cached state: falling, diving or hit states snap with Play from
        // 0; the opposite wall blends over 0.01 s; airborne motion over 0.009 s; anything else
        // cross-fades with 0. R_upDecline and L_upDecline match the first branch before the third.
        int state = stateInfo.fullPathHash;
        if (stateInfo.IsName("downStart") || stateInfo.IsName("dive") || stateInfo.IsName("R_upDecline") ||
            stateInfo.IsName("L_upDecline") || stateInfo.IsName("beattacked") || stateInfo.IsName("L_beAttacked"))
        {
            animator.Play("leftClimbWall", 0, 0f);
        }
        else if (stateInfo.IsName("rightClimbWall"))
        {
            animator.CrossFade("leftClimbWall", 0.01f);
        }
        else if (stateInfo.IsName("R_upRise") || stateInfo.IsName("L_upRise") || stateInfo.IsName("R_upDecline") ||
                 stateInfo.IsName("L_upDecline") || stateInfo.IsName("leftAttack") || stateInfo.IsName("rightAttack") ||
                 stateInfo.IsName("R_upAttack") || stateInfo.IsName("L_upAttack")) //空中带有速度状态到靠墙
        {
            animator.CrossFade("leftClimbWall", 0.009f);
        }
        else
        {
            animator.CrossFade("leftClimbWall", 0f);
        }

        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoRightJumpAttack", false);
    }

    void OnClimbLeftEnd()
    {
        // Skipped while rising, in a side or jump attack, or in wallBumperLeft; otherwise the hand
        // is set to right and the climb end plays from the start.
        if (!stateInfo.IsName("R_upRise") && !stateInfo.IsName("L_upRise") && !stateInfo.IsName("rightAttack") &&
            !stateInfo.IsName("rightJumpAttack") && !stateInfo.IsName("leftAttack") &&
            !stateInfo.IsName("leftJumpAttack") && !stateInfo.IsName("wallBumperLeft"))
        {
            // Going through the player's animationPlayer rather than calling ChangeRightHad here
            // directly.
            Player.sharedPlayer().animationPlayer.ChangeRightHad();
            animator.Play("leftClimbWallEnd", 0, 0f);
        }
    }

    /// <summary>
    /// Mirror of OnClimbLeft, but with the enabled/control guard that OnClimbLeft does not have.
    /// </summary>
    void OnClimbRight()
    {
        if (!enabled && Player.sharedPlayer().isControl)
        {
            return;
        }
        int state = stateInfo.fullPathHash;

        if (stateInfo.IsName("downStart") || stateInfo.IsName("dive") || stateInfo.IsName("R_upDecline") ||
            stateInfo.IsName("L_upDecline") || stateInfo.IsName("beattacked") || stateInfo.IsName("L_beAttacked"))
        {
            animator.Play("rightClimbWall", 0, 0f);
        }
        else if (stateInfo.IsName("leftClimbWall"))
        {
            animator.CrossFade("rightClimbWall", 0.01f);
        }
        else if (stateInfo.IsName("R_upRise") || stateInfo.IsName("L_upRise") || stateInfo.IsName("R_upDecline") ||
                 stateInfo.IsName("L_upDecline") || stateInfo.IsName("leftAttack") || stateInfo.IsName("rightAttack") ||
                 stateInfo.IsName("R_upAttack") || stateInfo.IsName("L_upAttack")) //空中带有速度状态到靠墙
        {
            animator.CrossFade("rightClimbWall", 0.009f);
        }
        else
        {
            animator.CrossFade("rightClimbWall", 0f);
        }

        animator.SetBool("GoLeftJumpAttack", false);
        animator.SetBool("GoRightJumpAttack", false);
    }

    void OnClimbRightEnd()
    {
        if (!stateInfo.IsName("R_upRise") && !stateInfo.IsName("L_upRise") && !stateInfo.IsName("rightAttack") &&
            !stateInfo.IsName("rightJumpAttack") && !stateInfo.IsName("leftAttack") &&
            !stateInfo.IsName("leftJumpAttack") && !stateInfo.IsName("wallBumperRight"))
        {
            Player.sharedPlayer().animationPlayer.ChangeLeftHad();
            animator.Play("rightClimbWallEnd", 0, 0f);
        }
    }

    void OnDive()
    {
        // An existing dive is not restarted, so repeated events leave its playback time alone.
        if (stateInfo.IsName("dive"))
        {
            return;
        }

        animator.Play("dive", 0, 0f);
    }

    void onSwitchResultIn()
    {
        // Plays resultIn and sets InResult for the Animator's own result transitions.
        animator.Play("resultIn", 0, 0f);
        animator.SetBool("InResult", true);
    }

    public void ChangeControllerTofever()
    {
        // Gets the Battle animator from ObjectHolder and assigns it only when it differs from the
        // current controller, so repeated calls do not reset the Animator.
        var tmpRuntimeAnimatorController = ObjectHolder.Holder.GetCharacterAnimator(CharacterAnimatorType.Battle);
        if (animator.runtimeAnimatorController == tmpRuntimeAnimatorController)
        {
            return;
        }
        animator.runtimeAnimatorController = tmpRuntimeAnimatorController;
    }

    public void ChangeControllerToRoad()
    {
        // Same lookup and assignment as ChangeControllerTofever, also with
        // CharacterAnimatorType.Battle.
        var tmpRuntimeAnimatorController = ObjectHolder.Holder.GetCharacterAnimator(CharacterAnimatorType.Battle);
        if (animator.runtimeAnimatorController == tmpRuntimeAnimatorController)
        {
            return;
        }
        animator.runtimeAnimatorController = tmpRuntimeAnimatorController;
    }

    public bool GetIsLeftHand()
    {
        // Single source of handedness; every L_/R_ choice in this class goes through this
        // parameter.
        return animator.GetBool("isLeftHand");
    }
    
    public void onSwitchTread()
    {
        // Reads handedness through the player's animationPlayer, then plays the matching tread
        // state from the start.
        if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
        {
            animator.Play("L_Tread", 0, 0f);
        }
        else
        {
            animator.Play("R_Tread", 0, 0f);
        }
    }
    
    void onSuperJump()
    {
        animator.SetBool("superJump",true);
        // The bool is set and SuperJump is played from normalized time 0.4, skipping the first
        // part of the clip.
        animator.Play("SuperJump", 0, 0.4f);
    }

    void outSuperJump()
    {
        // Only the bool is cleared; the Animator's own transitions leave SuperJump.
        animator.SetBool("superJump",false);
    }
    
}
