/*
 * Switches a character Animator between runtime controllers and plays named states on it. Each
 * page setter writes a CharacterAnimatorType into a bindable property, and the property's change
 * event loads the matching controller from ObjectHolder. Init runs lazily from the objAnimator
 * getter and from every setter, so the Animator lookup and event subscription happen only once.
 * Start registers this component with NotificationCenter for part, upgrade, equip and pause/play
 * notifications. The Play methods restart a named state on layer 0 from its beginning.
 */
using UnityEngine;


public class SwitchAnimationPlayerInUI : MonoBehaviour, ISwitchAnimationPlayer
{
    /// <summary>
    /// Starts as Role. The controller is only loaded once something sets a value or
    /// ResetRuntimeAnimator runs.
    /// </summary>
    private BindableProperty<CharacterAnimatorType> characterAnimatorType = new BindableProperty<CharacterAnimatorType>(true, CharacterAnimatorType.Role);

    private Animator _objAnimator;
    private bool isInit;

    public Animator objAnimator
    {
        get
        {
            Init();
            return _objAnimator;
        }
    }



    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_PART0_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_PART1_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_PART2_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_PART3_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_PART4_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_ROLE_PAGE_UPGRADE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_WEAPON_PAGE_EQUIP);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_WEAPON_PAGE_EQUIP);

        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_UI_ANIMATOR_PAUSE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAY_UI_ANIMATOR_PLAY);
    }

    void Init()
    {
        // isInit is set before the lookup, so re-entry through the objAnimator getter during
        // initialization returns early.
        if (isInit)
            return;
        isInit = true;
        _objAnimator = gameObject.GetComponent<Animator>();
        this.characterAnimatorType.AddEvent(OnChangeCharacterAnimatorType);
    }

    void OnChangeCharacterAnimatorType(CharacterAnimatorType animatorType)
    {
        this.objAnimator.runtimeAnimatorController = ObjectHolder.Holder.GetCharacterAnimator(animatorType);
    }

    public void InitRuntimeAni(int state, float delay)
    {
        // A delay of zero or less applies the change at once. Otherwise a coroutine waits for the
        // delay in scaled time, and it stops if this GameObject is deactivated first.
        if (delay <= 0)
        {
            _excuteChange(state);
            return;
        }

        StartCoroutine(_excuteCoroutine(state,delay));

    }

    System.Collections.IEnumerator _excuteCoroutine(int state, float delay)
    {
        yield return new WaitForSeconds(delay);
        _excuteChange(state);
    }

    void _excuteChange(int state)
    {
        // State 1 selects Suit and state 2 selects Weapon. Any other value, such as 0 or 7, falls
        // back to Role.
        switch (state)
        {
            case 1:
                SetAnimationControllerToSuitPage();
                break;
            case 2:
                SetAnimationControllerToWeaponPage();
                break;

            default:

                SetAnimationControllerToRolePage();

                break;
        }
    }
    public void SetAnimationControllerToRolePage()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.Role;
    }

    public void SetAnimationControllerToSuitPage()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.Suit;
    }

    public void SetAnimationControllerToWeaponPage()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.Weapon;
    }

    public void SetAnimationControllerToBlaBlaPage()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.BlaBla;
        // Only this setter changes updateMode, so the animator keeps running while time scale is
        // zero. The other setters do not reset it.
        objAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public void SetAnimationControllerToAWeiPage()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.AWei;
    }

    public void SetAnimationControllerToZiPaiPage()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.ZiPai;
    }

    public void SetAnimationControllerToRankPage(bool isNotWeapon)
    {
        Init();
        // true selects RankNotWeapon and false selects Rank.
        this.characterAnimatorType.Value = isNotWeapon ? CharacterAnimatorType.RankNotWeapon : CharacterAnimatorType.Rank;
    }

    public void SetAnimationControllerToAPose()
    {
        Init();
        this.characterAnimatorType.Value = CharacterAnimatorType.APose;
    }

    public void SetAnimationControllerType(CharacterAnimatorType type)
    {
        Init();
        this.characterAnimatorType.Value = type;
    }

    public void ResetRuntimeAnimator()
    {

        // Reloads the controller for the current value without changing it, which restores it if
        // another controller was assigned directly.
        this.OnChangeCharacterAnimatorType(this.characterAnimatorType.Value);
    }

    public void ChangeZiPaiPose(int index)
    {
        // Index is zero-based and padded to two digits, so index 0 plays "Pose01" and index 9
        // plays "Pose10".
        objAnimator.Play(string.Format("Pose{0:D2}", index + 1));
    }

    public void PlayRolePageUpGrade()
    {
        // Layer 0 at normalized time 0 restarts the state even if it is already playing.
        objAnimator.Play("upGrade", 0, 0f);
    }

    public void PlayWeaponPageCatch()
    {
        objAnimator.Play("catchWeapon", 0, 0f);
    }

    #region 播放动画
    public void PlayPart0Animation()
    {
        objAnimator.Play("Body", 0, 0f);
    }

    public void PlayPart1Animation()
    {
        objAnimator.Play("Hand", 0, 0f);
    }

    public void PlayPart2Animation()
    {
        objAnimator.Play("Pant", 0, 0f);
    }

    public void PlayPart3Animation()
    {
        objAnimator.Play("Shoe", 0, 0f);
    }

    public void PlayPart4Animation()
    {
        objAnimator.Play("Hair", 0, 0f);
    }
    #endregion

    void PlayUiAnimatorPause()
    {
        // Speed 0 freezes the animator. PlayUiAnimatorPlay sets speed back to 1, not to any speed
        // used before.
        objAnimator.speed = 0;
    }

    void PlayUiAnimatorPlay()
    {
        objAnimator.speed = 1;
    }
}
