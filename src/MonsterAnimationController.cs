/*
 * Drives a monster's Animator through named bool and integer parameters and through direct state
 * plays. Most Play methods set a cached is* flag and the matching Animator parameter, and they
 * only act while this component is enabled. Every frame Update first runs CheckAnimatorState and
 * then the AfterUpdate hook. CheckAnimatorState takes the animator speed from the shared Player's
 * fever clock scale. While the base layer is in idle it pushes the cached flags into the Animator
 * and clears most of them; while in happy or die it holds parameters false. GetAnimator resolves
 * the Animator at Start, OnEnable and Resett, so every other call depends on it having run.
 */
using UnityEngine;

public class MonsterAnimationController : MonoBehaviour
{
    [HideInInspector]
    public Animator monsterAnimator;

    [HideInInspector]
    public bool isAttack;

    [HideInInspector]
    public bool isAdvance;

    [HideInInspector]
    public bool isHitBack;

    [HideInInspector]
    public bool isIdle;

    [HideInInspector]
    public bool isDie;

    [HideInInspector]
    public bool isHappy;

    [HideInInspector]
    public bool isHitStandUp;

    [HideInInspector]
    public bool isWarning;

    [HideInInspector]
    public bool isRun;

    [HideInInspector]
    public bool born;

    [HideInInspector]
    public bool isScare;

    [HideInInspector]
    public bool isAttackBack;

    [HideInInspector]
    public bool isAttackStandUp;

    [HideInInspector]
    public bool isRunOver;

    [HideInInspector]
    public bool haveShield = true;

    /// <summary>
    /// Captured from the freshly resolved animator's speed at Start, OnEnable and Resett.
    /// </summary>
    private float speedBackup;

    private void Start()
    {
        monsterAnimator = null;
        GetAnimator();
        // Read only after GetAnimator, so it reflects the animator just found.
        speedBackup = monsterAnimator.speed;
    }

    public virtual void GetAnimator()
    {
        // Walks to the first child of this object's third child (index 2). A hierarchy with fewer
        // children makes GetChild throw, and the lookup returns null if that child has no
        // Animator.
        monsterAnimator = base.transform.GetChild(2).GetChild(0).GetComponent<Animator>();
    }

    /// <summary>
    /// Unity calls this on every activation, not only the first, so a re-enabled object re-resolves
    /// its Animator before Update resumes.
    /// </summary>
    private void OnEnable()
    {
        monsterAnimator = null;
        GetAnimator();
        speedBackup = monsterAnimator.speed;
    }

    /// <summary>
    /// Re-resolves the Animator, restores the shield flag and then runs the AfterReset hook for
    /// subclasses. It does not clear the is* flags; ResetState does that.
    /// </summary>
    public void Resett()
    {
        GetAnimator();
        speedBackup = monsterAnimator.speed;
        haveShield = true;
        AfterReset();
    }

    private void Update()
    {
        // Base parameter handling runs first, so AfterUpdate in a subclass sees this frame's speed
        // and parameter values already applied.
        CheckAnimatorState();
        AfterUpdate();
    }

    public void PlayBornAnimation()
    {
        // Jumps straight to the "born" state even when the component is disabled. Clearing the
        // pending flags keeps an older request from being pushed at the next idle frame; isRunOver
        // is left as it was.
        born = true;
        monsterAnimator.Play("born");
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
    }

    public virtual void PlayWarningAnimation()
    {
        // A disabled controller ignores the request, and Update does not run while disabled
        // either, so nothing is synced.
        if (base.enabled)
        {
            isWarning = true;
            monsterAnimator.SetBool("IsWarning", isWarning);
            // Warning is raised and idle dropped together, so both bools are never requested at
            // once by this call.
            monsterAnimator.SetBool("IsIdle", false);
        }
    }

    public virtual void PlayAttackAnimation()
    {
        if (base.enabled)
        {
            isAttack = true;
            monsterAnimator.SetBool("IsAttack", isAttack);
            monsterAnimator.SetBool("IsWarning", false);
        }
    }

    public void PlayIdelAnimation()
    {
        Debug.LogError("待机");
        if (base.enabled)
        {
            isIdle = true;
            monsterAnimator.SetBool("IsIdle", isIdle);
        }
    }

    /// <summary>
    /// Writes the parameters at once and also caches isIdle and isRunOver, so they are written
    /// again on the next idle frame before being cleared.
    /// </summary>
    public void PlayRunToIdelAnimation()
    {
        if (base.enabled)
        {
            isIdle = true;
            isRunOver = true;
            monsterAnimator.SetBool("IsIdle", isIdle);
            monsterAnimator.SetBool("IsRunOver", isRunOver);
            monsterAnimator.SetBool("IsAttackBack", false);
            monsterAnimator.SetBool("IsHitBack", false);
        }
    }

    public void PlayAdvanceAnimation()
    {
        if (base.enabled)
        {
            isAdvance = true;
            monsterAnimator.SetBool("IsAdvance", isAdvance);
        }
    }

    /// <summary>
    /// Only the Animator parameter is set, not isRun. While the base layer is in idle, the next
    /// CheckAnimatorState writes IsRun back to the cached value.
    /// </summary>
    public void PlayScareRunAnimation()
    {
        if (base.enabled)
        {
            monsterAnimator.SetBool("IsRun", true);
            monsterAnimator.SetBool("IsHitBack", false);
            monsterAnimator.SetBool("IsAttackBack", false);
        }
    }

    /// <summary>
    /// Has no enabled guard. It plays "run" directly and sets IsRun so the machine stays in the run
    /// branch.
    /// </summary>
    public void PlayRunAnimationByPlayerRiberth()
    {
        monsterAnimator.Play("run");
        monsterAnimator.SetBool("IsRun", true);
    }

    public void PlayJumpAnimation()
    {
        if (base.enabled)
        {
            monsterAnimator.SetBool("IsJump", true);
        }
    }

    /// <summary>
    /// Has no enabled guard, so a jump can be stopped even after the component is disabled.
    /// </summary>
    public void PlayStopJumpAnimation()
    {
        monsterAnimator.SetBool("IsJump", false);
    }

    public void PlayTurnBackAnimation()
    {
        if (base.enabled)
        {
            isRun = false;
            monsterAnimator.SetBool("IsRun", isRun);
        }
    }

    public void PlayScareAnimation()
    {
        if (base.enabled)
        {
            isScare = true;
            monsterAnimator.SetBool("IsIdle", false);
            monsterAnimator.SetBool("IsScare", isScare);
        }
    }

    public virtual void PlayHitBackAnimation()
    {
        if (base.enabled)
        {
            isHitBack = true;
            monsterAnimator.SetBool("IsHitBack", true);
            monsterAnimator.SetBool("IsAttack", false);
            monsterAnimator.SetBool("IsAttackBack", false);
        }
    }

    public virtual void PlayAttackBackAnimation()
    {
        if (base.enabled)
        {
            monsterAnimator.SetBool("IsAttack", false);
            monsterAnimator.SetBool("IsWarning", false);
            monsterAnimator.SetBool("IsAttackBack", true);
        }
    }

    /// <summary>
    /// Restarts the die state on layer 0 at normalized time 0. While it plays, CheckAnimatorState
    /// keeps the action bools false.
    /// </summary>
    public virtual void PlayDieAnimation()
    {
        if (base.enabled)
        {
            monsterAnimator.Play("die", 0, 0f);
        }
    }

    /// <summary>
    /// Has no enabled guard, and objects whose name starts with "E_N_C" are skipped. IsHappy is set
    /// false again by CheckAnimatorState once the happy state is current.
    /// </summary>
    public virtual void PlayHappyAnimation()
    {
        if (!base.name.StartsWith("E_N_C"))
        {
            monsterAnimator.SetBool("IsHappy", true);
            monsterAnimator.Play("happy", 0, 0f);
        }
    }

    public void PlayHitStandUpAnimation()
    {
        if (base.enabled)
        {
            isHitStandUp = true;
            monsterAnimator.SetBool("IsHitBack", false);
            monsterAnimator.SetBool("IsHitStandUp", true);
            // Plays getUp from its start instead of waiting for a transition, and the IsHitStandUp
            // bool is set alongside it.
            monsterAnimator.Play("getUp", 0, 0f);
        }
    }

    public void PlayAttackStandUpAnimation()
    {
        if (base.enabled)
        {
            isAttackStandUp = true;
            monsterAnimator.SetBool("IsAttackBack", false);
            monsterAnimator.SetBool("IsAttackStandUp", true);
        }
    }

    public void ResetIdel()
    {
        if (base.enabled)
        {
            monsterAnimator.SetBool("IsDie", false);
            monsterAnimator.SetBool("IsIdle", true);
        }
    }

    /// <summary>
    /// Each of these *To* helpers clears one recovery flag and raises the warning or attack bool in
    /// the same call, so the Animator's next transition out of that recovery state has its target
    /// set.
    /// </summary>
    public void PlayHitBackToWarning()
    {
        if (base.enabled)
        {
            isHitBack = false;
            monsterAnimator.SetBool("IsWarning", true);
            monsterAnimator.SetBool("IsHitBack", isHitBack);
        }
    }

    public void PlayHitBackToAttack()
    {
        if (base.enabled)
        {
            isHitBack = false;
            monsterAnimator.SetBool("IsAttack", true);
            monsterAnimator.SetBool("IsHitBack", isHitBack);
        }
    }

    public void PlayAttackBackToWarning()
    {
        if (base.enabled)
        {
            isAttackBack = false;
            monsterAnimator.SetBool("IsWarning", true);
            monsterAnimator.SetBool("IsAttackBack", isAttackBack);
        }
    }

    public void PlayAttackBackToAttack()
    {
        if (base.enabled)
        {
            isAttackBack = false;
            monsterAnimator.SetBool("IsAttack", true);
            monsterAnimator.SetBool("IsAttackBack", isAttackBack);
        }
    }

    public void PlayHitGetUpToWarning()
    {
        if (base.enabled)
        {
            isHitStandUp = false;
            monsterAnimator.SetBool("IsWarning", true);
            monsterAnimator.SetBool("IsHitStandUp", isHitStandUp);
        }
    }

    public void PlayHitGetUpToAttack()
    {
        if (base.enabled)
        {
            isHitStandUp = false;
            monsterAnimator.SetBool("IsAttack", true);
            monsterAnimator.SetBool("IsHitStandUp", isHitStandUp);
        }
    }

    public void PlayAttackGetUpToWarning()
    {
        if (base.enabled)
        {
            isAttackStandUp = false;
            monsterAnimator.SetBool("IsWarning", true);
            monsterAnimator.SetBool("IsAttackStandUp", isAttackStandUp);
        }
    }

    public void PlayAttackGetUpToAttack()
    {
        if (base.enabled)
        {
            isAttackStandUp = false;
            monsterAnimator.SetBool("IsAttack", true);
            monsterAnimator.SetBool("IsAttackStandUp", isAttackStandUp);
        }
    }

    public virtual void SetAdvanceIndex(int value)
    {
        monsterAnimator.SetInteger("AdvanceIndex", value);
    }

    /// <summary>
    /// Monsters whose names start with any of these eight prefixes never receive WarnAttackIndex.
    /// </summary>
    public virtual void SetWarnAttackIndex(int value)
    {
        if (!base.name.StartsWith("E_N_C") && !base.name.StartsWith("E_N_T") && !base.name.StartsWith("E_N_F") && !base.name.StartsWith("E_F_N") && !base.name.StartsWith("E_F_F") && !base.name.StartsWith("E_N_S") && !base.name.StartsWith("E_N_H") && !base.name.StartsWith("E_N_G"))
        {
            monsterAnimator.SetInteger("WarnAttackIndex", value);
        }
    }

    public virtual void PlayRandomIdel()
    {
        // The integer overload of Random.Range excludes its upper bound, so this yields 0 to 20.
        // Scaled by 0.01 it becomes a normalized start time of 0 to 0.20; for example, 13
        // crossfades into idle at 13% of the clip over 0.03.
        int startPercent = Random.Range(0, 21);
        // E_F_N and E_F_F objects skip the crossfade, but they still have IsDie and IsAdvance
        // cleared below.
        if (!base.name.StartsWith("E_F_N") && !base.name.StartsWith("E_F_F"))
        {
            monsterAnimator.CrossFade("idle", 3E-2f, 0, (float)startPercent * 0.01f);
        }
        monsterAnimator.SetBool("IsDie", false);
        isAdvance = false;
        monsterAnimator.SetBool("IsAdvance", isAdvance);
    }

    public void SetHaveShield(bool value)
    {
        haveShield = value;
        monsterAnimator.SetBool("HaveShield", value);
    }

    public virtual void AfterReset()
    {
    }

    public virtual void AfterUpdate()
    {
    }

    /// <summary>
    /// Clears every cached flag, including isRunOver, and restores the shield flag. It touches no
    /// Animator parameter and leaves born unchanged.
    /// </summary>
    public virtual void ResetState()
    {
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
        haveShield = true;
    }

    public virtual void CheckAnimatorState()
    {
        // The state is read before the speed change below, so this frame's checks use the state
        // the animator is currently in.
        AnimatorStateInfo currentAnimatorStateInfo = monsterAnimator.GetCurrentAnimatorStateInfo(0);
        // The bool cast uses Unity's object existence check, so a missing or destroyed Player
        // falls through to normal speed.
        if ((bool)Player.sharedPlayer() && Player.sharedPlayer().isFever)
        {
            // A zero clock scale would freeze the animation, so it falls back to 1. With fever on
            // and a clockScale of 0.5, the monster animates at half speed.
            if (Player.sharedPlayer().clockScale != 0f)
            {
                monsterAnimator.speed = Player.sharedPlayer().clockScale;
            }
            else
            {
                monsterAnimator.speed = 1f;
            }
        }
        else
        {
            monsterAnimator.speed = 1f;
        }
        // The full path hash includes the layer name, so only the idle state on "Base Layer"
        // matches.
        if (currentAnimatorStateInfo.fullPathHash == Animator.StringToHash("Base Layer.idle"))
        {
            // isAdvance is pushed here but not cleared below. isAttackBack is cleared below
            // without being pushed.
            monsterAnimator.SetBool("IsAttack", isAttack);
            monsterAnimator.SetBool("IsAdvance", isAdvance);
            monsterAnimator.SetBool("IsHitBack", isHitBack);
            monsterAnimator.SetBool("IsIdle", isIdle);
            monsterAnimator.SetBool("IsDie", isDie);
            monsterAnimator.SetBool("IsHappy", isHappy);
            monsterAnimator.SetBool("IsHitStandUp", isHitStandUp);
            monsterAnimator.SetBool("IsWarning", isWarning);
            monsterAnimator.SetBool("IsRun", isRun);
            monsterAnimator.SetBool("IsScare", isScare);
            monsterAnimator.SetBool("IsAttackStandUp", isAttackStandUp);
            monsterAnimator.SetBool("IsRunOver", isRunOver);
            // Clearing right after the push makes each request one-shot: the first idle frame
            // applies it, and later idle frames write false.
            isAttack = false;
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
        // While happy plays, every listed parameter is held false each frame; the cached flags are
        // left alone.
        if (currentAnimatorStateInfo.fullPathHash == Animator.StringToHash("Base Layer.happy"))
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
        // Unlike happy, IsIdle and IsDie are not forced here, so any values set elsewhere remain
        // during die.
        if (currentAnimatorStateInfo.fullPathHash == Animator.StringToHash("Base Layer.die"))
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
}
