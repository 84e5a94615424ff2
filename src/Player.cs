/*
 * Drives the runner character: it turns lane, jump and dive input into movement and attacks, and
 * it handles fever-road switching, death, rebirth and the result page, plus timed buffs. Awake
 * adds the helper components and registers the static instance. Init must run before Update or
 * UserInput do anything, because the inited flag gates both. UserInput filters each input, then
 * calls a detection method; that method asks RayCastManager for the distance to a target, turns it
 * into seconds with AttackMonsterSpeed, and schedules turnLeft/turnRight, PlayJump and CrashDo.
 * Die starts the GotoRebirthPage coroutine, which leads either to PlayerRebirth or to the rebirth
 * page and finally GoToReultPage. Several states are kept as strings from FaLaoHuHang.JiaFaLao and
 * are tested by comparing JieFaLaoZheng with fixed integers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Expects a BasicMovement and a CameraManager on the same GameObject, and a fixed child order: 0
/// body, 3 avatar (child 0 of it is the mount), 4 particle. The parent's child 5 holds the rocket
/// track. Most lateral and vertical motion is delegated to BasicLeftRigthMovement and
/// BasicMovement.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// Statics are shared by every Player and can be read without an instance.
    /// </summary>
    public static float ROAD_WIDTH = 2.9f;
    /// <summary>
    /// Awake copies this into isZiDongDaGuai and isZiDongRun. GoToReultPage clears it, so the next
    /// run starts without auto play unless it is set again.
    /// </summary>
    public static bool isZiDongGuaJi = false;
    public static bool canClimbWall = false;
    public static bool canClimbJump = false;
    public static bool canFly = false;
    public static bool ClimbingWall = false;
    public static float HEIGHT_UP = 3.48f;
    public static float HEIGHT_DOWN = 0.5f;
    public static float WIDTH_LEFT = -3f;
    public static float WIDTH_RIGHT = 3f;
    public static float seaHeight = 14.5f;
    /// <summary>
    /// Scaled frame time. Awake seeds it from the target frame rate, and Update reassigns it each
    /// frame as Time.deltaTime times clockScale. The Update timers and the SetPosition z steps
    /// advance by it, so they stop when clockScale is 0.
    /// </summary>
    public static float dt = 0.02f;

    public const float fixedDt = 1f / 45f;
    /// <summary>
    /// Exposed through the static GetPlayerAddSpeed.
    /// </summary>
    private const float XiHuaJiasuDu = 18f;
    /// <summary>
    /// Seconds, on unscaled time, over which StatPuaseGame tweens Time.timeScale down to 0 before
    /// the real pause.
    /// </summary>
    private const float TweenPauseSpeedTime = 2f;
    /// <summary>
    /// Road speed used while StatPuaseGame slows the game, and after a super jump ends while
    /// isSlowDownState is true.
    /// </summary>
    private const float inTriggerSpeed = 38f;

    /// <summary>
    /// Cache behind m_trsfSelf, filled on first access.
    /// </summary>
    private Transform _trsfSelf = null;
    public Transform m_trsfSelf {
        get {
            if (_trsfSelf == null)
            {
                // Checks gameObject before touching transform, so an access made while the object
                // is being torn down returns null rather than throwing.
                if (gameObject) _trsfSelf = gameObject.transform;             
            }
            return _trsfSelf;
        }
    }
	
    public bool isSuitCase = false;

	/// <summary>
	/// Last lateral action: 0 after a plain left move, 1 after a plain right move, 2 for a forward
	/// ground attack, 7 for a pitch-down attack.
	/// </summary>
	public int leftRightStateIndex = 0;

	public BasicMovement basicMovement;
	public BasicLeftRigthMovement basicLeftRigthMovement;

	public FeverModeManager feverModeManager;
	public NormalAttackTimeScaleManerger normalAttackTimeScaleManerger;
	
	///死亡的变量
	public bool fallDie = false;
	/// <summary>
	/// Set by Die. It blocks input, and Update skips movement after the avatar sync while it is
	/// set.
	/// </summary>
	public bool crashDie = false;
    //正在播放死亡动画
    public bool inDieAnimation = false;

    //角色身上的前冲无敌
    public string QianChongWDI;

	public float currentGroundLevel;
	/// <summary>
	/// Raised by FeverToRoad. Update lowers it once justReturnedFrameCount passes 4, so it stays
	/// true for five updates.
	/// </summary>
	public bool justReturnedToRoad = false;
	
	public bool isFever;
	
	public bool isStop = false;
	/// <summary>
	/// Raised by PauseGame and lowered by ReturnGame. While true, input is refused and Update stops
	/// after the avatar sync.
	/// </summary>
	[HideInInspector] public bool isPause = false;
	/// <summary>
	/// Set in GoToReultPage. Update returns at its top, and Die and fallDown ignore calls once this
	/// is true.
	/// </summary>
	public bool isInResult = false;

	/// <summary>
	/// Points at underRoadFollower or feverRoadFollower; TransmitToFever and FeverToRoad swap it.
	/// speed is the live speed and speedBackup is the base that temporary changes restore to.
	/// </summary>
	public  RoadFollower roadFollower;

	/// <summary>
	/// Grows in Update by dt times road speed while the clock runs, the camera follows, and neither
	/// success mode nor the intro pause is active.
	/// </summary>
	public float totalDist;

	public string xiangLevelName;
	/// <summary>
	/// When non-null, UserInput treats a push toward an occupied or frozen side as a request to
	/// switch to this path. TransferToXiang performs the switch and SwitchTweenComplete clears the
	/// path.
	/// </summary>
	public Path xiangPath;

    public float nextGroundLevel;
    /// <summary>
    /// One-shot request: the next SwimUp or fever jump-attack tweens the camera ground level to
    /// nextGroundLevel over 0.2 s and clears the flag.
    /// </summary>
    public bool shouldChangeCameraGround;
    public bool hasSwitchedToXiang;
    public bool rebirthSwitchingToXiang;
    public bool introPause;
    public GameObject superJumpEffect;
    /// <summary>
    /// While true, SwimRoll and SwimDown do nothing, and Die lets the player survive during the
    /// forward-rush state.
    /// </summary>
    public bool isJumpingByAutoPilot;
    /// <summary>
    /// Raised by the autoTurn methods; canTurnLeftRight returns false while it is set.
    /// </summary>
    public bool isAutoTurning;
    public RebirthManager rebirthManager;
    public RayCastManager rayCastManager;
    public InGameDataManager ingamedatamanager;
    public ParticleActiveManager particleActiveManager;
    public JinxSpeedManager jinxSpeedManager;
    public SuperJumpManagerNew superJumpManager;
    public bool shouldNotBounce;
    /// <summary>
    /// When true, Update stops adding to totalDist.
    /// </summary>
    public bool isSuccessMode;
    [HideInInspector]
    public bool CreateRoadFever;
    [HideInInspector]
    public bool isAttackMontser;
    [HideInInspector]
    public bool AOTIsAttacke;
    [HideInInspector]
    public bool isNotAttackedMonster;
    [HideInInspector]
    public bool slopeUpTimeScale;
    [HideInInspector]
    public ToolManager _ToolManager;
    /// <summary>
    /// The monster SetplayerIsAttacking is tracking; a different monster only replaces it when
    /// reported as attacked.
    /// </summary>
    private GameObject nowAttackMonster;
    /// <summary>
    /// A group id of 0 stops GoToReultPage from saving the death level.
    /// </summary>
    private int RealCurrectLevelGroupID;
    public bool zidongpao;
    /// <summary>
    /// True when the guide index was 0 at Awake. Update then pauses the fly-monster model tweens
    /// whenever BasicMovement reports no movement.
    /// </summary>
    private bool isInTotal;
    private PlayerBasicMovementListener playerBasicMovementListener;
    private PlayerBasicMovementStrategy playerBasicMovementStrategy;
    private SwitchLaneAnimationPlayerNew _animationPlayer;
    public bool isZiDongRun;
    [HideInInspector]
    public bool isEnegyMax;
    /// <summary>
    /// Lane index saved when entering fever; FeverToRoad puts the player back on it.
    /// </summary>
    private int transTofeverRoadIndex;
    /// <summary>
    /// Ground level and height saved by TransmitToFever so FeverToRoad can restore them.
    /// </summary>
    private float playerGroundLevel;
    private float playerGroundLevelHeigth;
    [HideInInspector]
    public bool diePost;
    /// <summary>
    /// Frames counted since the return from fever; see justReturnedToRoad.
    /// </summary>
    private int justReturnedFrameCount;
    public string WeiZhiTianShengXiaFang;
    public string JinShenDuiGuai;
    /// <summary>
    /// Scaled seconds elapsed in the current invincibility; InvincibleStart and EndInviceble reset
    /// it.
    /// </summary>
    private float invinciblePassedTime;
    private float deathRushTotalTime;
    private bool useFixedDt;
    /// <summary>
    /// Becomes true once Update has averaged dtTotalSample frame times.
    /// </summary>
    private bool dtFixed;
    [HideInInspector]
    private bool _isGuide;
    [HideInInspector]
    public bool isControl;
    [HideInInspector]
    public bool isStarted;
    private NotificationCenter pauseCenter;
    /// <summary>
    /// Posted to by MotificationDelete with the "DeleteRoad" name.
    /// </summary>
    private NotificationCenter deleteRoadCenter;
    private RoadFollower underRoadFollower;
    /// <summary>
    /// Kept inactive until TransmitToFever enables it; it then becomes roadFollower.
    /// </summary>
    private RoadFollower feverRoadFollower;
    /// <summary>
    /// When true, plain left and right input does not change lane, and canTurnLeftRight returns
    /// false. The autoTurn methods lower it briefly around their own turn.
    /// </summary>
    private bool freezeLeftRight;
    private float avgDt;
    /// <summary>
    /// Frames skipped before dt sampling starts, and frames averaged so far; compared with
    /// dtBeginSample and dtTotalSample.
    /// </summary>
    private float dtBeginSampleCount;
    private float dtSampleCount;
    private GameObject feverRoadStart;
    private Vector3 playerRisingStart;
    private Vector3 playerRisingEnd;
    private bool isCameraBouncingFromSide;
    /// <summary>
    /// Unscaled seconds counter that Update wraps back to 0 each time it passes 1.
    /// </summary>
    private float starttonow;
    [HideInInspector]
    public string AOTNiuBi;
    [HideInInspector]
    public string GuaiDBSi;
    private GameObject wallGameObject;
    /// <summary>
    /// Copy of the follow camera's shouldFollowCamera taken in Init. It gates distance counting and
    /// SetPosition, and SetPlayerCamerashouldFollowCamera overrides it.
    /// </summary>
    private bool PlayerCamerashouldFollowCamera;
    /// <summary>
    /// SetPlayerisHuge grows the player when this decodes to 8686 and shrinks it back otherwise.
    /// </summary>
    private string BianDaWDState;
    /// <summary>
    /// Null until InitCurrentWeapon runs; GetCurrentWeaponLevel falls back to the default mount
    /// while it is null.
    /// </summary>
    private ZuoLuoData currentWeapon;
    [HideInInspector]
    public PlayerAttackStatus playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;

    public bool isZiDongDaGuai;
    /// <summary>
    /// Timer coroutine of the auto-attack buff. While it is non-null, a new UseZiDongAttactMonster
    /// call first undoes the running one.
    /// </summary>
    private Coroutine curDelayReoveZiDongAttactMonster;
    /// <summary>
    /// Base speed saved before the auto-attack boost; RemoveZiDongAttactMonster restores it.
    /// </summary>
    private float CurBackSpeedBeforZiDongDaGuai;
    /// <summary>
    /// Each coroutine/flag pair tracks one timed buff. A non-null handle means a timer is running,
    /// and the Remove method stops it and clears the flag.
    /// </summary>
    private Coroutine curDelayRemoveJinShen;
    public bool isJinShen;
    private Coroutine curDelayRemoveJinShen2;
    public bool isJinShen2;
    private Coroutine curDelayRemoveJinShen3;
    public bool isJinShen3;
    private Coroutine curDelayRemoveHUGE;
    public bool isHuge;

    /// <summary>
    /// Fallback track lengths used by GetCurLevelJinDuBaiFenbi; IniteCurLevelTotalLenth and
    /// RefreshCurLevelTotalLenth replace the normal one.
    /// </summary>
    private float currentLevelTotalLength = 2099.4058f;
    private float currentFeverLevelTotalLength = 662.5346f;

    /// <summary>
    /// The service properties ask the factory on every access and cache nothing.
    /// </summary>
    private JinxEventService EvnetSerivice
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService(); }
    }

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    private GameStatisticsService CurGameStaticService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); }
    }

    private GAMEPLAYMODE CurGamePlayMode
    {
        get { return CurGameStaticService.GetStartGameMode(); }
    }

    private GameBattleMode CurBattleModel
    {
        get { return CurGameStaticService.GetBattleModel(); }
    }

    private RenWuJianTingManager mRenWuJianTingManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); }
    }

    /// <summary>
    /// Gives false when no Player is registered, so callers need no null check.
    /// </summary>
    public static bool IS_IN_RESULT
    {
        get { return sharedPlayer() != null && sharedPlayer().isInResult; }
    }

    /// <summary>
    /// velocityY and gravity pass straight through to BasicMovement.
    /// </summary>
    public float velocityY
    {
        get { return basicMovement.GetVelocityY(); }
        set { basicMovement.SetVelocityY(value); }
    }

    public float gravity
    {
        get { return basicMovement.GetGravity(); }
        set { basicMovement.SetGravity(value); }
    }

    public float normalGravity
    {
        get { return basicMovement.GetNormalGravity(); }
    }

    /// <summary>
    /// True whenever the UI colour type is not Dark. Under Dark, it depends on whether guide 30000
    /// has occurred.
    /// </summary>
    private bool guideOccured30000
    {
        get
        {
            if (DarkLightTool.mColorType.Value != UIColorType.Dark)
            {
                return true;
            }
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(30000);
        }
    }

    /// <summary>
    /// The getter resets _isGuide from the current level name each time, so its result equals the
    /// level test. A value given to the setter holds only until the next get.
    /// </summary>
    public bool isGuide
    {
        get
        {
            // Guide levels are the fever level, the listed tutorial maps, and any name starting
            // with lv_preLevel. RealCurrectLevelName starts as an empty string, so the test can
            // run before SetCurrectLevelName.
            bool isGuideLevel = RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName
                || RealCurrectLevelName == "lv_NHTutorial_01"
                || RealCurrectLevelName == "lv_FYZBNFTutorial_01"
                || RealCurrectLevelName == "lv_Tutorial_01"
                || RealCurrectLevelName == "lv_TutorialFinal_01"
                || RealCurrectLevelName == "lv_AOETutorial_01"
                || RealCurrectLevelName == "lv_TutorialNext_01"
                || RealCurrectLevelName.StartsWith("lv_preLevel");
            if (isGuideLevel)
            {
                _isGuide = true;
            }
            if (_isGuide && !isGuideLevel)
            {
                _isGuide = false;
            }
            return _isGuide;
        }
        set { _isGuide = value; }
    }

    private bool isChunJieMode
    {
        get { return CurGamePlayMode == GAMEPLAYMODE.CHUNJIE || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE_LAST; }
    }

    /// <summary>
    /// Decodes MeiLi from the equipped mount, or from the default mount when none is set. In
    /// JINXEVENT mode the default-mount value is capped at the event's limit_atk; for example, 50
    /// with a limit of 30 gives 30. An equipped mount is not capped.
    /// </summary>
    public int GetCurrentWeaponLevel()
    {
        if (currentWeapon == null)
        {
            int defaultLevel = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().MeiLi);
            if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
            {
                JinxEventInfo eventInfo = EvnetSerivice.GetNewStartEventInfo();
                if (defaultLevel > eventInfo.limit_atk)
                {
                    return eventInfo.limit_atk;
                }
            }
            return defaultLevel;
        }
        return FaLaoHuHang.JieFaLaoZheng(currentWeapon.MeiLi);
    }

    public void InitCurrentWeapon()
    {
        currentWeapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
    }

    /// <summary>
    /// Clears the static instance so sharedPlayer() does not return a destroyed Player.
    /// </summary>
    protected virtual void OnDestroy()
    {
        _sharedPlayer = null;
    }

    public void SetCanSwimDown(bool _canSwimDown)
    {
        canSwimDown = _canSwimDown;
    }

	public bool isFixedDt()
	{
		return useFixedDt;
	}

	public float GetAttactMonsterLength()
	{
		return rayCastManager.GetNormalMonsterLength();
	}

	public float getHeightAboveWaypoint()
	{
		return 1f;
	}

	public bool IsBouncingFromSide()
	{
		return false;
	}

	public bool isFreezeLeftRight()
	{
		return freezeLeftRight;
	}

	public void setFreezeLeftRight(bool value)
	{
		freezeLeftRight = value;
	}

	/// finish intro
	public void endIntroIfNecessary() {
		// Acts only while an intro prompt is pending (introType 0 or more) and the userInput field
		// matches it. It then clears the prompt, tweens clockScale back to 1 over 0.2 s and lifts
		// introPause.
		if (introType >= 0 && userInput == introType) {
			introType = -1;
			DOTween.To(()=>clockScale, x => clockScale = x, 1, 0.2f);
			introPause = false;
		}
	}

	public float GetIntroType() {
		return introType;
	}

	public void SetIntroType(float _type) {
		introType = _type;
	}

	
	
	//角色在播放动画是不在一条路上的
	public void completeLeftRightMovement()
	{
		basicLeftRigthMovement.completeLeftRightMovement();
	}
	
	/// <summary>
	/// Set by Init. Until then Update and isCanDoUserInput refuse to act.
	/// </summary>
	bool inited = false;

	public bool GetInited()
	{
		return inited;
	}

	/// <summary>
	/// Found lazily in children on first use, unless the setter supplied one.
	/// </summary>
	public SwitchLaneAnimationPlayerNew animationPlayer
	{
		get { 
			if (_animationPlayer == null) {
				_animationPlayer = m_trsfSelf.GetComponentInChildren<SwitchLaneAnimationPlayerNew>();
			}
			return _animationPlayer; 
		}
		set { 
			_animationPlayer = value; 
		}
	}
	/// <summary>
	/// Binds the road followers and resets per-run statistics. It must follow Awake, because it
	/// uses cameraManager, ingamedatamanager and superJumpManager, which Awake creates.
	/// </summary>
	public void Init()
	{
        RoadSelector.ReSetCurrentTollgate();

        // Raised early so Update and input work from the next frame.
        inited = true;

        // Looked up by scene object name; this throws if "RoadFollowerTrigger" is missing. Zeroing
        // the local position aligns it with its parent.
        underRoadFollower = GameObject.Find("RoadFollowerTrigger").GetComponent<RoadFollower>();
        underRoadFollower.transform.localPosition = Vector3.zero;

		//添加火箭轨道
		if(!m_trsfSelf.parent.GetChild(5).gameObject.activeInHierarchy)
		{
			// Activates the parent's sixth child if it is inactive in the hierarchy.
			m_trsfSelf.parent.GetChild(5).gameObject.SetActive(true);
		}

		feverRoadFollower = GameObject.Find("FeverFollowerTrigger").GetComponent<RoadFollower>();
		feverRoadFollower.transform.localPosition = Vector3.zero;

		// The fever follower stays disabled so only the normal follower drives the road until
		// TransmitToFever.
		feverRoadFollower.gameObject.SetActive(false);

		roadFollower = underRoadFollower;
		// The run starts stationary; speed must be set elsewhere before the road moves.
		roadFollower.speed = 0f; //wait guide to start game               

        // TransmitToFever reads the Path from this object's first child.
        feverRoadStart = GameObject.Find("road-Fever-Start");

		
		cameraManager.followCamera.AdjustCamera();
	
		// Replaces the field default with 3 s plus the permanent climb skill bonus; a bonus of 0.5
		// gives 3.5 s. ClimbLeft and ClimbRight use it both as the maximum climb time and to size
		// the wall they look for.
		climbTime = 3f + JinxServiceFactory.SharedJinxServiceFactory().GetSkillService().GetPermanantJinXSkillsUp(JINX_TOOL_TYPE.CLIMB_WALL);

		//刷新玩家本局游戏的combo
		CurGameStaticService.RefreshBeforeTotallCombo();
		// These snapshot combo, perfect, score, kill and max-level values at the start of the run.
		CurGameStaticService.RefreshBeforeTotalPerfect();
		CurGameStaticService.RefreshBeforeTotalScore();
		CurGameStaticService.RefreshBeforeTotalKill();
		ingamedatamanager.temporarySavePointDataManager.saveBeforeMaxLevel();

        // The level name must be set here, because isGuide, PlayerRebirth and GoToReultPage
        // compare against it.
        SetCurrectLevelName();
        IniteCurLevelTotalLenth();
        PlayerCamerashouldFollowCamera = cameraManager.followCamera.shouldFollowCamera;
        // Hands the super-jump manager this Player's callbacks, so the manager can start a jump
        // and set descent gravity without holding a Player reference.
        IniteSuperJumpManager(AnyHeigthSuperJump, JumpDownYSpeed, roadFollower, transform);
    }

	public LevelManager levelManager;

	/// <summary>
	/// When localYDuration is 0 or more, Update moves local y linearly from localYStart to
	/// localYEnd over localYTotalTime.
	/// </summary>
	private float localYStart,localYEnd,localYTotalTime;

	/// <summary>
	/// Height recorded by fallDown; GetFallFrom exposes it.
	/// </summary>
	private float fallFromY = 0;
	public float GetFallFrom() {
		return fallFromY;
	}

	/// <summary>
	/// Raised by AnyHeigthSuperJump and lowered through SetIsSuperJump.
	/// </summary>
	private bool isSuperjumping = false;

	/// <summary>
	/// Copied from JinxSpeedManager in Awake, and added to speedBackup by AttackMonsterSpeed.
	/// </summary>
	private float AttackMonsterAddSpeed = 0;

	/// <summary>
	/// Order matters here. The frame rate is set before dt is derived from it, and the static
	/// instance is registered before components that may call sharedPlayer() are added.
	/// BasicMovement must already be on the object, because it is fetched rather than added.
	/// </summary>
	void Awake()
	{
        Application.targetFrameRate = DownAssetManager.ZhenLv;
        isShownStartAnimaiton = false;

        _sharedPlayer = this;
		basicMovement = gameObject.GetComponent<BasicMovement>();
		basicLeftRigthMovement = gameObject.AddComponent<BasicLeftRigthMovement>();

		cameraManager = GetComponent<CameraManager>();	
		feverModeManager = GetComponent<FeverModeManager>();
        if (feverModeManager == null) {
            feverModeManager = gameObject.AddComponent<FeverModeManager>();
        }

        playerBasicMovementStrategy = gameObject.AddComponent<PlayerBasicMovementStrategy>();
        basicMovement.SetBasicMovementStrategy(playerBasicMovementStrategy);
        playerBasicMovementListener = gameObject.AddComponent<PlayerBasicMovementListener>();
        basicMovement.AddBaisicMovementListener(playerBasicMovementListener);
        normalAttackTimeScaleManerger = gameObject.AddComponent<NormalAttackTimeScaleManerger>();

		// Seeds dt as one target frame; for example, a target of 60 gives about 0.0167 s. Update
		// replaces it from its first frame on.
		Player.dt = 1.0f / Application.targetFrameRate;

		isControl = false;
        isStop = false;
        alive = true;
        isPauseNew = false;

        // Each encoded state starts as JiaFaLao(0), so no check against 4399, 925, 808, 1121 or
        // 8686 passes at the start.
        GuaiDBSi = FaLaoHuHang.JiaFaLao(0);//怪打不死
        AOTNiuBi = FaLaoHuHang.JiaFaLao(0);//AOT怒币
		JinShenDuiGuai = FaLaoHuHang.JiaFaLao(0);//金身对怪
		WeiZhiTianShengXiaFang = FaLaoHuHang.JiaFaLao(0);//未知天生遐纺
		BianDaWDState = FaLaoHuHang.JiaFaLao(0);//变大无敌对战状态

		// Registers for the pause and return notifications on the default centre.
		pauseCenter = NotificationCenter.DefaultCenter;		
		pauseCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_GAME);
		pauseCenter.AddObserver(this, NotificationConstant.INGAME_RETURN_GAME);

		jinxSpeedManager = gameObject.AddComponent<JinxSpeedManager>();
        superJumpManager = gameObject.AddComponent<SuperJumpManagerNew>();
        
        QianChongWDI = FaLaoHuHang.JiaFaLao(0);//前冲无敌


        //初始化
        levelManager = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager();
        // The level manager is reset before the fever level manager's data.
        levelManager.IniteLevelManager();
        JinxServiceFactory.SharedJinxServiceFactory().GetFeverLevelManager().ResetData();

		rayCastManager = gameObject.AddComponent<RayCastManager>();
		ingamedatamanager = gameObject.AddComponent<InGameDataManager>();
		particleActiveManager = gameObject.AddComponent<ParticleActiveManager>();
		rebirthManager = gameObject.AddComponent<RebirthManager>();

        // Static flag, reset for every new Player.
        FeverModeManager.isCanNextFever = true;

		AttackMonsterAddSpeed = jinxSpeedManager.AttackMonsterAddSpeed;

		// Guide index 0 marks the first tutorial run; see isInTotal.
		isInTotal = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() == 0;//当前教程的位置（0教程）

		_ToolManager = ToolManager.sharedToolManager;

		// Saves the starting jump height, which SetPlayerJumpHeigh later overwrites as it stores
		// the value to restore.
		OrigeJumpUpHeight = jumpUpHeight;

	    // Spring Festival modes disable the speed tween at save points; GoToReultPage turns it
	    // back on.
	    if (isChunJieMode)
		{
			isSavePointCanTweenSpeed = false;
		}
		else
		{
			isSavePointCanTweenSpeed = true;
		}

        //隐藏出生点接触的怪
        ShowRootMonster(true);

        //新的战斗模式
        GameBattleManager.instance.Inite();

        //添加自动跑管理
        gameObject.AddComponent<AutoRunControl>();

        #region 自动挂机

        // A static request for auto play turns on both auto attack and auto run for this run.
        if (isZiDongGuaJi)
        {
            isZiDongDaGuai = true;
            isZiDongRun = true;
        }
        else
        {
            isZiDongDaGuai = false;
            isZiDongRun = false;
        }
        #endregion
    }

    /// <summary>
    /// Activates every camera child except the last; with four children, indices 0 to 2 are shown.
    /// </summary>
    void ShowMainCameraAllChild()
    {
        for (int i = 0; i < Camera.main.transform.childCount - 1; ++i)
        {
            Camera.main.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

	void Start()
	{
        // No climb retry is queued at the start, and the lane state starts in the middle.
        readyTryClimb = -1;

		leftRightStatus = LeftRightStatus.MIDDLE;

        ShowMainCameraAllChild();
    }

	/// <summary>
	/// 是否非法飞行
	/// </summary>
	/// <returns></returns>
	public bool IsIllegalFlying()
	{
		return false;
	}

	/// <summary>
	/// 玩家是否处于空中
	/// </summary>
	public bool PlayerisInTheAir()
	{
		// Counts as airborne during a jump, a climb or a dive.
		return (basicMovement.isJumping || basicMovement.isClimbing || basicMovement.isDiveDown);
	}

    /// <summary>
    /// Jumps toward a flying target reached by a jump. The flight time is (distZ + 6) /
    /// speedBackup, with a floor of 0.21 s. For example, distZ 12 at speed 60 gives 0.3 s, while
    /// distZ 0 gives 0.1 s, raised to 0.21. The height is |6 + distH|.
    /// </summary>
    public void AttackFlyMonsterJump()
	{
		if (!isFever && rayCastManager.CheckHasTarget() && !feverModeManager.isPlayInCameraAnimation)
		{
			JumpAfterAttackParam result = rayCastManager.GetAttackMonsterDist();
			// The speed tween is ended first so speedBackup is stable while the time is computed.
			jinxSpeedManager.EndSpeedTween();
			float toTargetTime = (result.distZ + attackMonsterJumpTargetDist)/roadFollower.speedBackup;
			if (toTargetTime < 0.21f)
			{
				toTargetTime = 0.21f;
			}
			PlayJump (Mathf.Abs (attackMonsterJumpTargetHeight + result.distH), toTargetTime);

			AttackFlyMonsterMove(toTargetTime);
		}
	}

    public void SetPlayerCamerashouldFollowCamera(bool _shouldFollow)
    {
        PlayerCamerashouldFollowCamera = _shouldFollow;
    }

    /// <summary>
    /// Delayed form of AttackFlyMonsterJump. The target is checked before the wait, and the camera
    /// animation after it.
    /// </summary>
    IEnumerator SetGravityAfterAttackFlyMonster(float delyTime)
	{
		if (!isFever && rayCastManager.CheckHasTarget())
		{
            // A zero or negative delay becomes 0.001 s, so the coroutine still yields before
            // jumping.
            if (delyTime <= 0)
            {
                delyTime = 0.001f;
            }
			yield return new WaitForSeconds(delyTime);

            if (!feverModeManager.isPlayInCameraAnimation)
            {
                // A multiplier of 1 applied to both the jump and the model rise time.
                float xishu = 1;
                JumpAfterAttackParam result = rayCastManager.GetAttackMonsterDist();
                jinxSpeedManager.EndSpeedTween();

                float toTargetTime = (result.distZ + attackMonsterJumpTargetDist) / roadFollower.speedBackup;
                if (toTargetTime < 0.21f)
                {
                    toTargetTime = 0.21f;
                }
                PlayJump(Mathf.Abs(attackMonsterJumpTargetHeight + result.distH), toTargetTime * xishu);

                AttackFlyMonsterMove(toTargetTime * xishu);
            }
		}
	}


	/// <summary>
	/// Fever version: it divides by the live speed instead of speedBackup, has no 0.21 s floor, and
	/// does not take the absolute height.
	/// </summary>
	public void AttackFeverFlyMonster()
	{	
		JumpAfterAttackParam result = rayCastManager.GetAttackMonsterDist();
		float toTargetTime = (result.distZ + attackMonsterJumpTargetDist)/roadFollower.speed;
        PlayJump(attackMonsterJumpTargetHeight + result.distH, toTargetTime);
		AttackFlyMonsterMove(toTargetTime);
	}

	/// <summary>
	/// Refuses input before Init, after death, while paused, or while clockScale is 0. Without
	/// control, only input equal to introType passes.
	/// </summary>
	public bool isCanDoUserInput(int userInput)
	{
		if (!inited || !alive || isPause || crashDie)
		{
			return false;
		}

		if (!isControl && userInput != introType)
		{
			return false;
		}
		
		if (clockScale == 0|| fallDie)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same life checks as isCanDoUserInput, but ignores pause, control and intro state.
	/// </summary>
	public bool isRealLive()
	{
		if(!alive || crashDie || clockScale== 0 || fallDie)
		{
			return false;
		}
		return true;
	}


	//用户进行左中右的输入
	public void UserInput(int userInput)
	{
	    // Input codes: 0 is left, 1 is right, 2 is jump, 3 is dive or roll, and -1 is none. The
	    // gates run in order (permission, fever camera animation, mirroring, path switch, fever
	    // storage), and then each code runs its own branch.
	    if (!isCanDoUserInput(userInput))
			return;
		
        //要进入金猪等，火箭等不让他动
	    if (feverModeManager.isInoutCmeraAnimation || feverModeManager.isPlayInCameraAnimation)
	    {
	        return;
	    }

        // Mirrored controls swap 0 and 1 before any other use, so every later branch sees the
        // swapped direction.
        if (isFanXiang)
        {
            switch (userInput)
            {
                case 0:
                    userInput = 1;
                    break;
                case 1:
                    userInput = 0;
                    break;
                default:
                    break;
            }

        }



        // With a path switch pending, pushing toward a side that is frozen, or where the player
        // already stands, marks hasSwitchedToXiang and consumes the input. The left side counts
        // only before the switch is marked.
        if (xiangPath != null && (isControl || introType >= 0) && (userInput == introType || introType == -1))
        {
            if ((!hasSwitchedToXiang && userInput == 0 && (freezeLeftRight || leftRightStatus == LeftRightStatus.LEFT)) || (userInput == 1 && (freezeLeftRight || leftRightStatus == LeftRightStatus.RIGHT)))
            {
                endIntroIfNecessary();
                hasSwitchedToXiang = true;
                return;
            }

            // After the switch is marked, reaching the prompted side ends the intro.
            if (hasSwitchedToXiang && ((introType == 0 && leftRightStatus == LeftRightStatus.LEFT) || (introType == 1 && leftRightStatus == LeftRightStatus.RIGHT)))
            {
                endIntroIfNecessary();
            }
        }
	    //接触金身的对怪
	    bool IsAOTNiuBi = FaLaoHuHang.JieFaLaoZheng(AOTNiuBi) == 4399;
	    // Saved for canTurnLeftRight, which uses it for the lane-edge test.
	    userInputLeftRigth = userInput;
		if (userInput == 0 || userInput == 1)
		{
            // Outside fever, a sideways input cancels the 4399 AOT state and restarts the
            // AOTIsAttackeDelay timer.
            if (IsAOTNiuBi && !isFever)//AOT发起进攻
			{
                AOTNiuBi = FaLaoHuHang.JiaFaLao(0);//AOT取消进攻
                StopCoroutine ("AOTIsAttackeDelay");
				StartCoroutine ("AOTIsAttackeDelay");
			}
		}

        if (userInput == 0 || userInput == 1 || userInput == 2)
        {
			// Any move or jump ends the 925 state, which TreadLaserDetection sets.
			if(FaLaoHuHang.JieFaLaoZheng(JinShenDuiGuai) == 925)
			{
				JinShenDuiGuai = FaLaoHuHang.JiaFaLao(2);//退出对怪金身
			}
        }

		// When fever storage accepts input, the input is queued instead of run. When operations
		// are locked, it is dropped. A -1 skips both checks.
		if (userInput != -1 && feverModeManager.feverStorageInput.GetCanStorage())//多种可以存储操作金猪状态
		{
			feverModeManager.feverStorageInput.AddFeverOperateStrategyFirst(userInput);

			return;
		}
		else if (userInput != -1 && !feverModeManager.feverStorageInput.GetCanDoOperate())
		{
			return;
		}

		// Left: end any roll, leave a side-1 wall, then look for a left wall. No wall means a lane
		// change or attack, a climbable wall means climbing, and any other wall means a bump.
		if (userInput == 0 && !freezeLeftRight)//左转
		{
			
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.LET_MONSTER_NOT_LOOK_AT_PLAYER);
			// A sideways input discards any jump or dive stored for RcoverLastOperate.
			SetRecoverLastOperateIndex(-1);
			if (basicMovement.isRoll)
			{
					rayCastManager.SetIsAttack();
					rayCastManager.CleanTarget();			
					basicMovement.EndRoll();
			}
			// Side 1 is the side ClimbRight passes to ClimbWall; pressing left while on it drops
			// the player off that wall.
			if(basicMovement.GetLeftRightWallStatue() == 1)
			{
				basicMovement.StopClimb(false, true, false, true);
				isLeaveWall = true;
			}
			StopDelayDecline();
			// A second left press while the left turn is still running is ignored.
			if(basicLeftRigthMovement.isTurnning && leftRightStatus == LeftRightStatus.LEFT)
			{
				return;
			}
			wallGameObject = rayCastManager.GetLeftWall();
            if (wallGameObject == null)//是否是空
            {
				//越左大于0的时候
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TURN, 1);
				leftRightStateIndex = 0;
				// Index -3 is the leftmost lane, so pressing left there only bumps.
				if (basicLeftRigthMovement.GetNowRoadIndex() == -3)//是否是为左的最后一个轨道
				{
					if(basicMovement.isClimbing)
					{
						basicMovement.StopClimb(true, true, true, true);
					}
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_LEFT);
				}
				else if (basicMovement.isJumping || basicMovement.isClimbing || basicMovement.isDiveDown)//正在执行跳跃，正在执行爬墙操作，正在执行潜水
				{
					// More than jumpingHeightThreshold (1) above the ground uses the airborne
					// search; a lower jump or climb uses the normal ray check.
					if (m_trsfSelf.localPosition.y - basicMovement.GetCurrentGroundLevel() > jumpingHeightThreshold)
					{
						JumpLeftLaserDetection();//跳跃鼠标激光的位置检测
					}
					else
					{
						LeftLaserDetection();//鼠标钢炮的左边雷达检测
					}
				}
				else
				{
					LeftLaserDetection();//鼠标钢炮的左边雷达检测
				}

				animationPlayer.ChangeLeftHad();
			}
			else if (wallGameObject.GetComponent<LittleObstacleSide>() != null && wallGameObject.GetComponent<LittleObstacleSide>().canClimb && !beMonsterAttackToClimb)
			{
                // A crash target whose name starts with "E" cancels the climb.
                if (rayCastManager.beCrashObj_2 != null && rayCastManager.beCrashObj_2.name.StartsWith("E"))
                {
                    return;
                }

                if (rayCastManager.beCrashObj_1 != null && rayCastManager.beCrashObj_1.name.StartsWith("E"))
                {
                    return;
                }


                animationPlayer.ChangeLeftHad();
				rayCastManager.SetIsAttack();
				rayCastManager.CleanTarget();
				ClimbLeft(wallGameObject);
			}
			else if (wallGameObject.GetComponent<LittleObstacleSide>() != null)
			{
				// A wall that cannot be climbed, or any wall while beMonsterAttackToClimb is set,
				// gives a bump and ends a current climb.
				if (!wallGameObject.GetComponent<LittleObstacleSide>().canClimb || (wallGameObject.GetComponent<LittleObstacleSide>().canClimb && beMonsterAttackToClimb))
				{
                    rayCastManager.SetIsAttack();
                    rayCastManager.CleanTarget();
					if(basicMovement.isClimbing)
					{
						basicMovement.StopClimb(true, true, true, true);
					}
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_LEFT);
				}
			}
		}
		
		// Mirror of the left branch. Side 0 is the wall to leave, index 3 is the rightmost lane,
		// and the stop-decline notification is also posted.
		if (userInput == 1 && !freezeLeftRight)//右转
		{ 
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.LET_MONSTER_NOT_LOOK_AT_PLAYER);
			
			SetRecoverLastOperateIndex(-1);
			if (basicMovement.isRoll)
			{
					rayCastManager.SetIsAttack();
					rayCastManager.CleanTarget();			
					basicMovement.EndRoll();
			}
			if(basicMovement.GetLeftRightWallStatue() == 0)
			{
				basicMovement.StopClimb(false, true, false, true);
				isLeaveWall = true;
			}
			StopDelayDecline();
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_STOP_DELAY_DECLINE);
			if(basicLeftRigthMovement.isTurnning && leftRightStatus == LeftRightStatus.RIGHT)
			{
				return;
			}
			
			wallGameObject = rayCastManager.GetRightWall();
            if (wallGameObject == null)//是否是空
            {
				//越右小于0的时候
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TURN, 1);
				leftRightStateIndex = 1;
				if (basicLeftRigthMovement.GetNowRoadIndex() == 3)
				{
					if(basicMovement.isClimbing)
					{
						basicMovement.StopClimb(true, true, true, true);
					}
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_RIGHT);
				}
				else if (basicMovement.isJumping || basicMovement.isClimbing || basicMovement.isDiveDown)
				{
					if (m_trsfSelf.localPosition.y - basicMovement.GetCurrentGroundLevel() > jumpingHeightThreshold)
					{
						JumpRightLaserDetection();
					}
					else
					{
						RightLaserDetection();
					}
				}
				else
				{
					RightLaserDetection();
				}

				animationPlayer.ChangeRightHad();
			}
			else if (wallGameObject.GetComponent<LittleObstacleSide>() != null && wallGameObject.GetComponent<LittleObstacleSide>().canClimb && !beMonsterAttackToClimb)
			{
                if (rayCastManager.beCrashObj_2 != null && rayCastManager.beCrashObj_2.name.StartsWith("E"))
                {
                    return;
                }

                if (rayCastManager.beCrashObj_1 != null && rayCastManager.beCrashObj_1.name.StartsWith("E"))
                {
                    return;
                }


                animationPlayer.ChangeRightHad();
				rayCastManager.SetIsAttack();
				rayCastManager.CleanTarget();
                ClimbRight(wallGameObject);
			}
			else if (wallGameObject.GetComponent<LittleObstacleSide>() != null)
			{
				if (!wallGameObject.GetComponent<LittleObstacleSide>().canClimb || (wallGameObject.GetComponent<LittleObstacleSide>().canClimb && beMonsterAttackToClimb))
				{
                    rayCastManager.SetIsAttack();
                    rayCastManager.CleanTarget();
					if(basicMovement.isClimbing)
					{
						basicMovement.StopClimb(true, true, true, true);
					}
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_RIGHT);
				}
			}
		}
		
		// Dive or roll needs control or a pending prompt, and the input must match the prompt when
		// one is set.
		if ((isControl || introType >= 0) && userInput == 3 && (userInput == introType || introType == -1))//下潜
		{
			// Outside fever, a dive pressed while landing is stored as 3 for RcoverLastOperate and
			// not run now.
			if (!isFever && basicMovement.isLanding)
			{
				SetRecoverLastOperateIndex(3);
				return;
			}

            // During a turn the dive is stored as 3 but still runs now.
            if (!isFever && basicLeftRigthMovement.isTurnning)
            {
                SetRecoverLastOperateIndex(3);
            }

			// An airborne target stores the dive and cancels it.
			if(!isFever && rayCastManager.CheckHasTarget()&&!rayCastManager.GetMonsterIsInGround())
			{
				SetRecoverLastOperateIndex(3);
				return;
			}
			// Below local y 1 there is no room to dive, so the input is dropped.
			if (m_trsfSelf.localPosition.y < 1) {
				return;
			}
		    bool isInSlopeUp = false;
            if (basicMovement.GetNowSpecialRoadPath() != null && basicMovement.GetNowSpecialRoadPath().isSlowpUp)
            {
                isInSlopeUp = true;
            }

		    // Exact float comparisons: on either ground value, or on an upward slope, the player
		    // rolls; anywhere else it does a tread or dive.
		    if (m_trsfSelf.localPosition.y == basicMovement.GetCurrentGroundLevel() || isInSlopeUp || m_trsfSelf.localPosition.y == basicMovement.GetCurrentGroudLevelByRay())//地面上
		    {
                animationPlayer.ChangeHad();


                RollLaserDetection(!IsAOTNiuBi);

                // A roll counts toward the roll task only when it did not start from the AOT
                // state.
                if (!IsAOTNiuBi)
                {
                    TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_ROLL, 1);
                }
            }
		    else
		    {
			    TreadLaserDetection();//上墙角色冲撞设置
		    }				
		}
		
        // The intro pause counts as being on the ground, so a jump prompt can be answered.
        bool isMiddle = basicMovement.isInMiddleLayer() || introPause;
		if ((isControl || introType >= 0) && userInput == 2 && (userInput == introType || introType == -1))//跳跃
		{
			// A jump during a turn or a jump attack is stored as 2 for later instead of run.
			if (!isFever && (basicLeftRigthMovement.isTurnning || rayCastManager.isAttackingJumpTarget))
			{
				SetRecoverLastOperateIndex(2);
				return;
			}

			// A downDuration other than -1 means a roll is running, so the roll is ended before
			// jumping.
			if (basicMovement.downDuration != -1)
			{
				rayCastManager.SetIsAttack();
				rayCastManager.CleanTarget();				
				basicMovement.EndRoll();
			}
			// From a wall the player does an air jump with shouldJump true, so it still jumps when
			// there is no target.
			if(basicMovement.isClimbing)
			{
				AirJumpLaserDetection(true);
			}
			else if(isMiddle)
			{
				StopDelayDecline();
				JumpLaserDetection();
			}
			else if (!isMiddle && m_trsfSelf.localPosition.y - basicMovement.GetCurrentGroundLevel() > jumpingHeightThreshold)
			{
				AirJumpLaserDetection();
			}
		}
		// Feeds the repeated-press check in canTurnLeftRight.
		if (userInput != -1)
		    lastUserInput = userInput;
	}

	/// <summary>
	/// Replays an input that was stored while it could not run; stored sideways codes are simply
	/// cleared. Nothing is replayed in fever or after death.
	/// </summary>
	public void RcoverLastOperate()
	{
		if (!isFever && !fallDie && !crashDie)
		{
			
			if (recoverLastOperateIndex == 0)
			{
				SetRecoverLastOperateIndex(-1);
			}
			else if (recoverLastOperateIndex == 1)
			{
				SetRecoverLastOperateIndex(-1);
			}
			else if(recoverLastOperateIndex == 2)
			{
				SetRecoverLastOperateIndex(-1);
				UserInput(2);					
			}
			else if(recoverLastOperateIndex == 3)
			{
				SetRecoverLastOperateIndex(-1);
				// introType is set to 3 for the replayed dive so the intro gate passes even
				// without control, and is restored afterwards.
				float tempIntroType = this.introType;
				SetIntroType(3);
				UserInput(3);
				SetIntroType(tempIntroType);					
			}
		}
	}
	//滑行
	public void RollLaserDetection(bool NeedAddSpeed = true)
	{
		// If the fly-monster rise tween exists, it is killed, and the return tween is started and
		// completed at once, so the model is back at rest before rolling.
		if (upTweener != null)
		{
			upTweener.Kill();
            OtherMove();
			downTweener.Complete();
		}
        playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
        SwimRoll(0.6f, true);
	}
	//左转
	private void LeftLaserDetection()
	{
		// RayCastManager gives -1 when nothing is in the left lane; otherwise it gives the
		// distance, which becomes seconds at attack speed.
		float result = -1;
		
		result = rayCastManager.MoveLeftRayCastCheck();
		//直接设置为左轨道
		if (result == -1)
		{
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			turnLeft();
			cameraManager.followCamera.StartRefrezzeYAxis(leftRightTime);
		}
		else
		{
			//获取怪物离地面的距离
			float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
			jinxSpeedManager.OnRollAcceleratorEndImmediately();
	
			playerAttackStatus = PlayerAttackStatus.LEFT_ATTACK;
			rayCastManager.TrySetisPerfect(false);
			float toTargetTime = result/AttackMonsterSpeed();
			// Far targets stretch the lane change to arrive on time and crash 0.08 s earlier; near
			// ones use the normal lane time and crash at leftRightTime minus 0.1. Example at
			// attack speed 80: 20 units gives 0.25 s, and 0.17 > 0.16, so a 0.25 s turn with the
			// crash at 0.17. 10 units gives 0.125 s, so a 0.16 s turn with the crash at 0.06.
			if (toTargetTime - 0.08f > leftRightTime)
			{
				rayCastManager.CrashDo(toTargetTime - 0.08f);
				turnLeft(toTargetTime, true);
				cameraManager.followCamera.StartRefrezzeYAxis(toTargetTime);
			}
			else
			{
				rayCastManager.CrashDo(leftRightTime - 0.1f);
				turnLeft();
				cameraManager.followCamera.StartRefrezzeYAxis(leftRightTime);
			}
			
			//怪物在空中
			bool attackAir = AttackAir(toTargetTime);
			if(crashObjLevel < basicMovement.transform.localPosition.y && !attackAir && crashObjLevel > 0)
			{
                PlayJump(-(m_trsfSelf.localPosition.y - crashObjLevel), toTargetTime);
			}
		}
	}
	//跳跃时左转的
	private void JumpLeftLaserDetection()
	{
		// The airborne left search tries three rays in turn: the lane after the turn, then the
		// jump ray, then the ground ray. A ground target farther than the normal monster length is
		// discarded.
		if(basicMovement.isClimbing)
		{
			basicMovement.StopClimb(false, true, true, false);
		}
		
		float distance = -1;
		float jumpingDistance = -1;
        float groundDistance = -1;
		float toTargetTime;
		//如果能攻击，将根据轨道位置切换后的位置判断，如果有怪物则攻击,将会往当前轨道的动，会摇晃
		distance = rayCastManager.MoveLeftRayCastCheck();
        if (rayCastManager.GetMonsterIsInGround() && distance > rayCastManager.GetNormalMonsterLength())
        {
            distance = -1;
        }

        if (distance != -1)
		{
			toTargetTime = distance/AttackMonsterSpeed();
		}
		else//不能攻击，根据当前轨道往右轨道判断，如果有怪物则攻击,将会往当前轨道右延长线的动，不会摇晃
		{
			jumpingDistance = rayCastManager.MoveLeftRayCastCheck(true);
			toTargetTime = jumpingDistance/AttackMonsterSpeed();
            if (rayCastManager.GetMonsterIsInGround() && jumpingDistance > rayCastManager.GetNormalMonsterLength())
            {
                jumpingDistance = -1;
            }
            
            if (jumpingDistance == -1)
            {
                groundDistance = rayCastManager.MoveLeftRayCastCheck(false, true);
                toTargetTime = groundDistance / AttackMonsterSpeed();
            }
		}
		
		// With no target the player only turns. readyTryClimb 0 records the side; the right
		// version writes 1.
		if (distance == -1 && jumpingDistance == -1 && groundDistance == -1)
		{
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			turnLeft();
            readyTryClimb = 0;
			return;
		}
		//攻击设置参数
		playerAttackStatus = PlayerAttackStatus.LEFT_ATTACK;
		jinxSpeedManager.OnRollAcceleratorEndImmediately();
		rayCastManager.TrySetisPerfect(false);
		//获取怪物离地面的距离
		float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
		float crashObjDis = crashObjLevel - basicMovement.transform.localPosition.y;
		// Long approaches turn and jump over the full time and crash 0.08 s earlier. Short ones
		// use the larger of toTargetTime and leftRightTime for all three. Example: 0.12 s against
		// 0.16 gives 0.16 for the turn, the jump and the crash.
		if (toTargetTime - 0.08f > leftRightTime)
		{
			turnLeft(toTargetTime, true);
			PlayJump(crashObjDis, toTargetTime);
			toTargetTime=toTargetTime-0.08f;
			rayCastManager.CrashDo(toTargetTime);
		}
		else
		{
			float needTime;
			if(toTargetTime>leftRightTime)
			{
				needTime=toTargetTime;
			}
			else
			{
				needTime=leftRightTime;
			}
			turnLeft(needTime, true);
			PlayJump(crashObjDis, needTime);
			rayCastManager.CrashDo(needTime);
		}
	}
	
	//跳跃时右转的
	private void JumpRightLaserDetection()
	{
		// Mirror of JumpLeftLaserDetection for the right side.
		if(basicMovement.isClimbing)
		{
			basicMovement.StopClimb(false, true, true, false);
		}
		float distance = -1;
		float jumpingDistance = -1;
        float groundDistance = -1;
		float toTargetTime;
		//如果能攻击，将根据轨道位置切换后的位置判断，如果有怪物则攻击,将会往当前轨道的动，会摇晃
		distance = rayCastManager.MoveRightRayCastCheck();
        if (rayCastManager.GetMonsterIsInGround() && distance > rayCastManager.GetNormalMonsterLength())
        {
            distance = -1;
        }

        if (distance != -1)
		{
			toTargetTime = distance/AttackMonsterSpeed();
		}
		else//不能攻击，根据当前轨道往右轨道判断，如果有怪物则攻击,将会往当前轨道右延长线的动，不会摇晃
		{
            jumpingDistance = rayCastManager.MoveRightRayCastCheck(true);
			toTargetTime = jumpingDistance/AttackMonsterSpeed();

            if (rayCastManager.GetMonsterIsInGround() && jumpingDistance > rayCastManager.GetNormalMonsterLength())
            {
                jumpingDistance = -1;
            }

			if (jumpingDistance == -1)
            {
                groundDistance = rayCastManager.MoveRightRayCastCheck(false, true);
                toTargetTime = groundDistance / AttackMonsterSpeed();
            }
		}
		
		if (distance == -1 && jumpingDistance == -1 && groundDistance == -1)
		{
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			turnRight();
            readyTryClimb = 1;
			return;
		}
		//攻击设置参数
		jinxSpeedManager.OnRollAcceleratorEndImmediately();
		playerAttackStatus = PlayerAttackStatus.RIGHT_ATTACK;
		rayCastManager.TrySetisPerfect(false);
		//获取怪物离地面的距离
		float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
		float crashObjDis = crashObjLevel - basicMovement.transform.localPosition.y;
		if (toTargetTime - 0.08f > leftRightTime)
		{
			turnRight(toTargetTime, true);
			PlayJump(crashObjDis, toTargetTime);
			toTargetTime=toTargetTime-0.08f;
			rayCastManager.CrashDo(toTargetTime);
		}
		else
		{
			float needTime;
			if(toTargetTime>leftRightTime)
			{
				needTime=toTargetTime;
			}
			else
			{
				needTime=leftRightTime;
			}
			turnRight(needTime, true);
			PlayJump(crashObjDis, needTime);
			rayCastManager.CrashDo(needTime);
		}
	}
	//右转的
	private void RightLaserDetection()
	{
		// Mirror of LeftLaserDetection for the right side, with the same timing rules.
		float result = rayCastManager.MoveRightRayCastCheck();
		if (result == -1)
		{
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			turnRight();
			cameraManager.followCamera.StartRefrezzeYAxis(leftRightTime);
		}
		else
		{
			float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
			jinxSpeedManager.OnRollAcceleratorEndImmediately();
		
			playerAttackStatus = PlayerAttackStatus.RIGHT_ATTACK;
			rayCastManager.TrySetisPerfect(false);
			float toTargetTime = result/AttackMonsterSpeed();
			if (toTargetTime - 0.08f > leftRightTime)
			{
				rayCastManager.CrashDo(toTargetTime - 0.08f);
				turnRight(toTargetTime, true);
				cameraManager.followCamera.StartRefrezzeYAxis(toTargetTime);
			}
			else
			{
				rayCastManager.CrashDo(leftRightTime - 0.1f);
				turnRight();
				cameraManager.followCamera.StartRefrezzeYAxis(leftRightTime);
			}

			bool attackAir = AttackAir(toTargetTime);
			if(crashObjLevel < basicMovement.transform.localPosition.y && !attackAir && crashObjLevel > 0)
			{
                PlayJump(-(m_trsfSelf.localPosition.y - crashObjLevel), toTargetTime);
			}
		}
	}
	//跳跃动作
	private void JumpLaserDetection()
	{
		// The ray distance is divided by attack speed, so -1 (no hit) becomes negative and goes to
		// the plain-jump branch.
		float result = rayCastManager.MoveJumpRayCastCheck(jumpUpHeight, jumpUpTime, 5)/AttackMonsterSpeed();
		
		if (result > 0)
		{
			rayCastManager.TrySetisPerfect(false);
			jinxSpeedManager.OnRollAcceleratorEndImmediately();
		
			// A ground target gets a forward dash; an airborne one gets a jump attack.
			if(rayCastManager.GetMonsterIsInGround())//地面攻击
			{
				leftRightStateIndex = 2;
				ForwardAttack(result);			
			}
			else//跳跃攻击
			{

				JumpUpAttak(result);
			}
		}
		else	
		{
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			rayCastManager.isAttackingJumpTarget = false;
			rayCastManager.CleanTarget();
            SwimUp(-1);
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_JUMP, 1);	
		}
		endIntroIfNecessary();
	}
	

    /// <summary>
    /// 前冲攻击
    /// </summary>
    /// <param name="time">时间</param>
    private void ForwardAttack(float time)
	{
        // Any earlier expiry timer is stopped first, so it cannot clear the new 808 state early.
        // The state lasts time seconds, then DelayenlargeInvincibleFalse writes 9.
        StopCoroutine("DelayenlargeInvincibleFalse");
        if (!isFever)
            QianChongWDI = FaLaoHuHang.JiaFaLao(808);//角色增加无敌
        // The particle effect is parented under child 4, the particle transform.
        rayCastManager.CrashDo(time - 0.1f);
		particleActiveManager.CreateForwardAttack(m_trsfSelf.GetChild(4));
		playerAttackStatus = PlayerAttackStatus.FORWARD_ATTACK;
        TrySetAttackTimeScale(AttackType.FORWARD_ATTACK);
		animationPlayer.onSwitchReadyAttackForward();
        StartCoroutine("DelayenlargeInvincibleFalse", time);
    }

    IEnumerator DelayenlargeInvincibleFalse(float time)
    {
        yield return new WaitForSeconds(time);
        QianChongWDI = FaLaoHuHang.JiaFaLao(9); //角色取消无敌
    }

    /// <summary>
    /// 跳跃攻击
    /// </summary>
    /// <param name="time">时间</param>
    private void JumpUpAttak(float time)
	{
        // The crash fires 0.1 s before the jump ends, with a floor of 0.01 s. For 0.35 the crash
        // is at 0.25 and the jump lasts 0.35. For 0.05 the value is kept, so the crash is at 0.05
        // and the jump lasts 0.15.
        playerAttackStatus = PlayerAttackStatus.JUMP_ATTACK;

        float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
        float crashObjDis = crashObjLevel - basicMovement.transform.localPosition.y;
        
        if(time > 0.1f)
        {
            time -= 0.1f;
        }   
        if (time <= 0)
        {
            time = 0.01f;
        }

        PlayJump(crashObjDis, time + 0.1f);
        animationPlayer.onSwitchReadyJumpRushAttack();
        rayCastManager.CrashJumpMonster(time);
		
        // In fever the target jump is followed by a full normal jump, with the rise notification,
        // the pending camera ground change and the jump sound.
        if (isFever)
        {
            PlayJump(jumpUpHeight, jumpUpTime);

		    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP_RISE);

		    if (shouldChangeCameraGround)
		    {
			    shouldChangeCameraGround = false;
			    cameraManager.StartTweenCameraGroundLevel(nextGroundLevel, 0.2f);
		    }

		    if (basicMovement.GetCurrentGroundLevel() == m_trsfSelf.localPosition.y)
		    {
			    particleActiveManager.CreateFeedBackOfJumpParticle();
		    }

		    mAudioService.PlaytAudio("SFX_F_Jump");

		    endIntroIfNecessary();
        }

        TrySetAttackTimeScale(AttackType.JUMP_ATTACK);
	}

	/// <summary>
	/// On a wall, the climb is stopped first and haveStop is noted, so the targetless jump from a
	/// wall rises jumpUpHeight plus 2.
	/// </summary>
	private void AirJumpLaserDetection(bool shouldJump = false)
	{
		//在空中跳动注意

		bool haveStop = false;	
		if(basicMovement.isClimbing)
		{
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_SWIMUP_RISE);
            haveStop = true;
			basicMovement.StopClimb(false, true, true, false);
		}
		float result = rayCastManager.InJumpRayCastCheck()/AttackMonsterSpeed();
		
		if (result > 0)
		{
            CheckSuperJumpStatus();
			jinxSpeedManager.OnRollAcceleratorEndImmediately();
			playerAttackStatus = PlayerAttackStatus.JUMP_ATTACK;
			rayCastManager.TrySetisPerfect(false);
			//获取怪物离地面的距离
			float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
			float crashObjDis = crashObjLevel - basicMovement.transform.localPosition.y;
			
			rayCastManager.jumpAttackType = JumpAttackType.MIDDLE;
            // The crash comes 0.1 s before the jump ends, or at 0 for short times. 0.3 gives a
            // crash at 0.2 and a 0.3 s jump; 0.08 gives a crash at 0 and a 0.18 s jump.
            if (result > 0.1f)
            {
                result = result - 0.1f;
            }
            else
            {
                result = 0;
            }
            rayCastManager.CrashJumpMonster(result);
            PlayJump(crashObjDis, result + 0.1f);
			//3.1震荡
			if(rayCastManager.beCrashObj_1 != null || rayCastManager.beCrashObj_2 != null)
			{
				if(isFever)
				{
					feverModeManager.feverTimeScaleManager.SetTimeScaleToFast(AttackType.JUMP_ATTACK);
				}
				else
				{
					normalAttackTimeScaleManerger.SetTimeScaleToFast(AttackType.JUMP_ATTACK);
				}		
			}
		}
		else if(shouldJump)
		{
            CheckSuperJumpStatus();
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			rayCastManager.isAttackingJumpTarget = false;
			rayCastManager.CleanTarget();
			if(haveStop)
			{
				SwimUp(jumpUpHeight + 2);
			}
			else
			{
			    SwimUp(-1);
			}
			
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_JUMP, 1);
		}
	}

	/// <summary>
	/// Stops any climb, then looks straight down. With nothing below, the height above the
	/// ray-measured ground picks the action: above impactHeight (5) an AOE dive at -75; from
	/// airPitchdown (2) up to 5 either a pitch-down attack or a dive at -30; below 2 a dive at -30.
	/// </summary>
	public void TreadLaserDetection()
	{
		if(basicMovement.isClimbing)
		{
			basicMovement.StopClimb(true, false, true, true);
		}
        jinxSpeedManager.OnRollAcceleratorEndImmediately();

		float result = (rayCastManager.DownTreadRayCastCheck());
		if (result == -1)//下面没有撞击
		{
			playerAttackStatus = PlayerAttackStatus.NOT_ATTACK;
			
			float tempGroundLevel1 = basicMovement.GetCurrentGroudLevelByRay();
			float tempdis1 = m_trsfSelf.localPosition.y - tempGroundLevel1;
			if (tempdis1 > impactHeight)//5海拔高度就开启AOE
			{
                if (!isFever)
                {
                    SetRecoverLastOperateIndex(3);
                }
                // Arms the AOE; ImpactRelease reads 4399 on landing, and DelaySetFever clears
                // AOTIsAttacke later.
                AOTNiuBi = FaLaoHuHang.JiaFaLao(4399);//可以AOT
				AOTIsAttacke = true; //开启AOE的时候赞开启下潜震荡，和时间延长
				if(isFever)
				{
					feverModeManager.feverTimeScaleManager.SetTimeScaleToFast(AttackType.AOE);
				}
				else
				{
					normalAttackTimeScaleManerger.SetTimeScaleToFast(AttackType.AOE);
				}
				// 925 marks the invincible contact state; SetUnInvincible, a later move, or Die
				// clears it.
				JinShenDuiGuai = FaLaoHuHang.JiaFaLao(925);//金身对怪
				StopCoroutine("DelaySetFever");
				StartCoroutine("DelaySetFever");
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGMAE_ON_DIVE);
				basicMovement.DiveDown(-75, -1, false);
			}
            else if (tempdis1 < impactHeight && tempdis1 >= airPitchdown)//2和5之间
			{
				float oneRayResult = rayCastManager.DownRollRayCastCheck(tempGroundLevel1);
                if (oneRayResult != -1)//前方有撞击
				{
					// The forward ray found a target, so the player drops the full height while
					// closing the distance, and crashes 0.1 s before arrival.
					float toTargetTime = (oneRayResult)/AttackMonsterSpeed();
					leftRightStateIndex = 7;
					animationPlayer.onSwitchReadyPitchDownAttack();
					playerAttackStatus = PlayerAttackStatus.UPDOWN_ATTACK;
					TrySetAttackTimeScale(AttackType.PITCHDOWN_ATTACK);
					rayCastManager.TrySetisPerfect(false);
                    PlayJump(-tempdis1, toTargetTime, false);
                    rayCastManager.CrashDo(toTargetTime - 0.1f);
				}
				else
				{
                    if (!isFever)
                    {
                        SetRecoverLastOperateIndex(3);
                    }
                    basicMovement.DiveDown(-30, -1,true);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGMAE_ON_DIVE);
				}
			}
			else
			{
                if (!isFever)
                {
                    SetRecoverLastOperateIndex(3);
                }
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGMAE_ON_DIVE);
				basicMovement.DiveDown(-30, -1,true);
			}
		}
		else//下面有撞击
		{
			playerAttackStatus = PlayerAttackStatus.TREAD_ATTACK;
			InvincibleStart(0.25f);
			rayCastManager.TrySetisPerfect(true);
			isReadyTread = true;
			// The target height sits 4 below the hit value; at or below 0 it is half a unit under
			// the current height. Example at height 8: a hit of 10 gives 6, so the call is
			// SwimDown(5.9, 0.06). A hit of 3 gives 7.5, so the call is SwimDown(7.4, 0.015).
			result = result - 4;
			if (result <= 0)
			{
                result = m_trsfSelf.localPosition.y - 0.5f;
			}
			else
			{
                result = m_trsfSelf.localPosition.y - result;
			}
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_TREAD);
			SwimDown(result-0.1f, 0.03f*(m_trsfSelf.localPosition.y - result));
			if(rayCastManager.beCrashObj_1 != null)
			{
				if (isFever)
				{
					feverModeManager.feverTimeScaleManager.SetTimeScaleToFast(AttackType.TREAD_ATTACK);
				}
				else
				{
					normalAttackTimeScaleManerger.SetTimeScaleToFast(AttackType.TREAD_ATTACK);
				}	
			}
		}
	}

	/// <summary>
	/// Landing handler: it ends the 925 state, then resolves an armed 4399 AOE with 0.2 s
	/// invincibility, effects, an impact ray and the AOE sound. Both paths play the landing sound.
	/// </summary>
	public void ImpactRelease()
	{
		SetUnInvincible ();

		if (FaLaoHuHang.JieFaLaoZheng(AOTNiuBi) == 4399) //AOT冲撞
		{
			playerAttackStatus = PlayerAttackStatus.AOE_ATTACK;
			InvincibleStart (0.2f);
			particleActiveManager.CreateSlopeAOEParticle (2f);
			if (isFever)
			{
				// Stopping before playing restarts the sound if it is already running.
				mAudioService.StopAudio("SFX_F_AOE");
				mAudioService.PlaytAudio("SFX_F_AOE");
			}
			else
			{
				mAudioService.StopAudio("SFX_AOE");
				mAudioService.PlaytAudio("SFX_AOE");
			}
			rayCastManager.RayCastImpact ();
			rayCastManager.TrySetisPerfect (false);
			StopCoroutine ("AOTIsAttackeDelay");
			StartCoroutine ("AOTIsAttackeDelay");
			PlayeLandAudio ();
		}
		else
		{
			PlayeLandAudio ();
		}
	}

	void PlayeLandAudio()
	{
		if (isFever)
		{
			mAudioService.PlaytAudio("SFX_F_CharacterLanding");
		}
		else
		{
			mAudioService.PlaytAudio("SFX_CharacterLanding");
		}
	}

	/// <summary>
	/// Outside fever, it disarms the AOE by writing 8, then restarts the delayed cleanup.
	/// </summary>
	public void StopImpact ()
	{
		if (isFever) {
			return;
		}
		AOTNiuBi = FaLaoHuHang.JiaFaLao(8);//取消AOT冲撞
		StopCoroutine ("AOTIsAttackeDelay");
		StartCoroutine ("AOTIsAttackeDelay");
	}

	public void StopDelayDecline()
	{
		animationPlayer.StopSwimupDeclineAfterAttack();  
	}

	//在空中攻击
	private bool AttackAir(float toTargetTime)
	{
		// Only an airborne target causes a jump of the height difference; the caller's downward
		// jump is skipped when this returns true.
		if (!rayCastManager.GetMonsterIsInGround())
		{
			//获取怪物离地面的距离
			float crashObjLevel = rayCastManager.GetCrashobjGroundLevel();
			float attackHeight = crashObjLevel - basicMovement.transform.localPosition.y;
            PlayJump(attackHeight, toTargetTime);
			return true;
		}
		return false;
	}

	//当面冲撞结束的时候取消金身对怪
	public void SetUnInvincible()
	{
        // Clears 925 only, so other values are left alone.
        if(FaLaoHuHang.JieFaLaoZheng(JinShenDuiGuai) == 925)
        {
            JinShenDuiGuai = FaLaoHuHang.JiaFaLao(8);//取消金身对怪
        }
    }

	//获取重新接受玩家操作
	public int GetRecoverLastOperateIndex()
	{
		// -1 is nothing stored, 2 is a jump and 3 is a dive; see RcoverLastOperate.
		return recoverLastOperateIndex;
	}

	//设置重新接受玩家操作
	private void SetRecoverLastOperateIndex(int index)
	{
		recoverLastOperateIndex = index;
	}

	//设置重新接受玩家操作
	public void PublicSetRecoverLastOperateIndex(int index)
	{
		SetRecoverLastOperateIndex(index);
	}

	/// <summary>
	/// With the default delay of 0.4 this waits 1.1 scaled seconds, then clears AOTIsAttacke only
	/// if the AOE is still armed.
	/// </summary>
	IEnumerator DelaySetFever()
	{
		yield return new WaitForSeconds(feverClocleScaleDelayTime + 0.7f);
		if (FaLaoHuHang.JieFaLaoZheng(AOTNiuBi) == 4399)
		{
			AOTIsAttacke = false;
		}
	}

	private Transform _PlayerNoumenon = null;
	/// <summary>
	/// Cached child lookups. Each depends on the fixed child order and is read once.
	/// </summary>
	private Transform PlayerNoumenon
	{
		get
		{
			if (_PlayerNoumenon == null)
			{
				_PlayerNoumenon = m_trsfSelf.GetChild(0).transform;
			}
			return _PlayerNoumenon;
		}
	}

	private Transform _avatar = null;
	private Transform avatar
	{
		get
		{
			if (_avatar == null)
			{
				_avatar = m_trsfSelf.GetChild(3).transform;
			}
			return _avatar;
		}
	}

	private Transform _particle = null;
	private Transform particle
	{
		get
		{
			if (_particle == null)
			{
				_particle = m_trsfSelf.GetChild(4).transform;
			}
			return _particle;
		}
	}

	private Transform _avatarMount = null;
	private Transform avatarMount
	{
		get
		{
			if (_avatarMount == null)
			{
				_avatarMount = m_trsfSelf.GetChild(3).GetChild(0).transform;
			}
			return _avatarMount;
		}
	}

	/// <summary>
	/// Runs in this order: dt sampling, dt, the avatar sync (even when dead or paused), then
	/// timers, distance, and the fall and sea checks.
	/// </summary>
	void Update()
	{
		if (!inited || isInResult)
		{
            return;
		}

		//调整deltatime
		if (!dtFixed)
		{
			// The first dtBeginSample (200) frames are only counted. After that dt follows
			// Time.deltaTime, and the next dtTotalSample (200) frame times are averaged once.
			if (dtBeginSampleCount < dtBeginSample)
			{
				dtBeginSampleCount++;
			}
			else
			{
				dt = Time.deltaTime;
			}
		}

		if (dtBeginSampleCount >= dtBeginSample && !dtFixed && dtSampleCount < dtTotalSample)
		{
			dtSampleCount++;
			avgDt += Time.deltaTime; 
			if (dtSampleCount == dtTotalSample)
			{
				avgDt /= dtSampleCount;
				dt = 0.0004f / avgDt;

				dtFixed = true;
			}
		}

        // On a fever slope the clock is forced to feverEndRate.
        if (isFever && slopeUpTimeScale)
        {
            clockScale = feverEndRate;
        }

		// Scaled frame time; at 0.016 s with clockScale 0.5 this gives 0.008. A clockScale of 0
		// freezes every dt-driven timer below.
		dt = Time.deltaTime * clockScale;

        avatarLoction = avatar.localPosition;
        // The body follows the avatar with a small fixed offset, and the particle root follows in
        // x and z but keeps its own y.
        PlayerNoumenon.localPosition = avatarLoction + addUpdatePlayerVector;
        particle.localPosition = new Vector3(avatarLoction.x, particle.localPosition.y, avatarLoction.z);

        // Dead or paused players still get the sync above, but nothing below.
        if (!alive || isPause || crashDie)
        {
			return;
		}

        m_trsfSelfLoction = m_trsfSelf.localPosition; 

		// Linear height tween. With start 0, end 2 and total 0.5, y is 1 at 0.25 s, and it snaps
		// to 2 and stops once the ratio reaches 1.
		if(localYDuration >= 0)
		{
			localYDuration += dt; 
			m_trsfSelf.localPosition = new Vector3(m_trsfSelfLoction.x, localYStart + (localYEnd-localYStart) * (localYDuration / localYTotalTime), m_trsfSelfLoction.z);
			if (localYDuration / localYTotalTime >= 1)
			{
				m_trsfSelf.localPosition = new Vector3(m_trsfSelfLoction.x, localYEnd, m_trsfSelfLoction.z);
				localYDuration = -1;
			}

		}

		if(playerRisingDuration >= 0)
		{
			playerRisingDuration += dt;
            m_trsfSelf.localPosition = Vector3.Lerp(playerRisingStart, playerRisingEnd, localYDuration / localYTotalTime);
		}
		
		// When the rush ends it writes 5 and starts a 3 s invincibility.
		if (deathRushDuration >= 0)
		{
			deathRushDuration += dt;
			if (deathRushDuration >= deathRushTotalTime)
			{
				deathRushDuration = -1;
				
				WeiZhiTianShengXiaFang = FaLaoHuHang.JiaFaLao(5);//天生遐纺取消
				InvincibleStart(3);
			}
		}
				

		if(topCoinPitchDuraiton >= 0)
		{
			topCoinPitchDuraiton += dt;
		}
				
		// 1121 is the invincible state from InvincibleStart; it ends once invincibleTotalTime
		// scaled seconds have passed.
		if(FaLaoHuHang.JieFaLaoZheng(WeiZhiTianShengXiaFang)==1121)
		{
			invinciblePassedTime += dt;
			
			if (invinciblePassedTime >= invincibleTotalTime)
			{
				EndInviceble();
			}
		}


		if (clockScale > 0 && !isSuccessMode && PlayerCamerashouldFollowCamera && !introPause)
		{
			totalDist += dt * roadFollower.speed;
            starttonow += Time.deltaTime;
            if (starttonow > 1)
            {
                starttonow = 0;

            }

        }
		
		if (justReturnedToRoad)
		{
			justReturnedFrameCount++;
			if (justReturnedFrameCount > 4)
			{
				justReturnedToRoad = false;
			}
		}

        // After a fall, dropping below -6 triggers the death path and returns the avatar and mount
        // to their rest offset and scale.
        if (fallDie && alive && m_trsfSelfLoction.y < -6)
        {
            if (upTweener != null)
            {
                upTweener.Kill();
            }
            Die(null, false, DIEWAY.FallDie);
            DOTween.To(()=> avatar.localPosition, x=> avatar.localPosition = x, new Vector3(avatarLoction.x, avatarLoction.y, 0), 0.1f);
            DOTween.To(()=> avatarMount.localScale, x=> avatarMount.localScale = x, new Vector3(1.8f, 1.8f, 1.8f), 0.1f);
            isMoveToBound = false;
        }
		//下降到水下的时候挂掉
        if (!fallDie && m_trsfSelfLoction.y <= -0.9f) 
		{
			fallDown(0);
		}
		// In the first tutorial, the model rise and return tweens hold still whenever
		// BasicMovement is not moving.
		if(isInTotal)
		{
			if(basicMovement.GetIsMove() == false)
			{
				if (downTweener != null)
				{
					downTweener.Pause();
				}
				
				if (upTweener != null)
				{
					upTweener.Pause();
				}
			}
			else
			{
				if (downTweener != null)
				{
					downTweener.Play();
				}
				
				if (upTweener != null)
				{
					upTweener.Play();
				}
			}
		}
		// Auto run feeds a jump input every frame; the normal gates still apply.
		if (zidongpao)
		{
			UserInput(2);
		}
    }

	IEnumerator HidePlayer()
	{
		yield return new WaitForSeconds (0.1f);
		m_trsfSelf.GetChild(3).gameObject.SetActive (false);
	}

	/// <summary>
	/// Writes 9, so the 1121 test in Update and fallDown stops passing.
	/// </summary>
	public void EndInviceble()
	{
		WeiZhiTianShengXiaFang = FaLaoHuHang.JiaFaLao(9);//天生遐纺取消
		invinciblePassedTime = 0;
	}

	public string GetIsTianShengXiaFang()
	{
		//天生遐纺状态返回
		return WeiZhiTianShengXiaFang;
	}

	/// <summary>
	/// Fall Down
	/// </summary>
	/// <param name="fromY">From y.</param>
	public void fallDown(float fromY)
	{
        // Invincibility or the result page makes falls harmless.
        if ((FaLaoHuHang.JieFaLaoZheng(WeiZhiTianShengXiaFang) == 1121)||isInResult)
        {
            return;
        }

		fallFromY = fromY;

		basicMovement.SetVelocityY( 0);
		// Gravity is raised to 2.5 times normal so the fall is quick.
		basicMovement.SetGravity(2.5f * normalGravity);
		mAudioService.PlayYuYin("c000_VO_Fall", 1f);

        // During the 808 forward-rush state the player keeps control and buttons stay live.
        if (FaLaoHuHang.JieFaLaoZheng(QianChongWDI) != 808)
        {
            isControl = false;
            MyButton.isFreeze = true;
        }

        cameraManager.SetFollowCameraToFalse();
        
		////do not respawn for cliff fall
		fallDie = true;

		// Slow motion, 0.25 by default; GotoRebirthPage and reallyGoResultPage set it back to 1.
		Time.timeScale = DieTimeScale;
        //移除碰撞，移除跳跃
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_PlayerDieEffect);
        basicMovement.PauseMove();
	}


    /// <summary>
    /// 普通跳跃
    /// </summary>
   public void SwimUp(float _jumpUpHeight = -1)
    {
        // -1 means the current jumpUpHeight, which the jump-height buff may have changed.
        if (_jumpUpHeight == -1)
        {
            _jumpUpHeight = jumpUpHeight;
        }

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP_RISE);

        if (shouldChangeCameraGround)
        {
            shouldChangeCameraGround = false;
            cameraManager.StartTweenCameraGroundLevel(nextGroundLevel, 0.2f);
        }
		PlayJump(_jumpUpHeight, jumpUpTime);

        // The launch particle appears only when the jump starts exactly at ground level.
        if (basicMovement.GetCurrentGroundLevel() == m_trsfSelf.localPosition.y)
        {
            particleActiveManager.CreateFeedBackOfJumpParticle();
        }


        if (isFever)
        {
            mAudioService.StopAudio("SFX_F_Jump");
            mAudioService.PlaytAudio("SFX_F_Jump");
        }
        else
        {
            mAudioService.StopAudio("SFX_Jump");
            mAudioService.PlaytAudio("SFX_Jump");
        }
	}
	///精靈進化-滑行

    public void SwimRoll(float endRollTime = 0.6f, bool isNeedAddSpeed = true)
    {
        // Skipped during autopilot jumps, or when diving is disabled through SetCanSwimDown.
        if (isJumpingByAutoPilot)
        {
            return;
        }

        if (canSwimDown == false)
        {
            return;
        }
        jinxSpeedManager.OnRollAcceleratorStart(isNeedAddSpeed);
        if (isFever)
        {
            mAudioService.StopAudio("SFX_F_Sweep");
            mAudioService.PlaytAudio("SFX_F_Sweep");
        }
        else
        {
            // Outside fever the sweep sound is skipped while the AOE sound plays.
            if (!mAudioService.GetIsPlaying("SFX_AOE"))
            {
                mAudioService.StopAudio("SFX_F_Sweep");
                mAudioService.PlaytAudio("SFX_F_Sweep");
            }
        }

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMDOWN_START);
        basicMovement.Roll(endRollTime);
    }

    /// <summary>
    /// 精灵进化-下潜
    /// </summary>
    public void SwimDown(float endLocalY, float endTime)
    {
        // Every early exit lowers AOTIsAttacke, so an AOE that did not dive does not stay marked.
        if (isJumpingByAutoPilot)
        {
            AOTIsAttacke = false;
            return;
        }
        if (canSwimDown == false || m_trsfSelf.localPosition.y < 1)
        {
            AOTIsAttacke = false;
            return;
        }
        // With a guided missile active, the dive input ends the missile instead of diving.
        if (_ToolManager.inGuidedMissile)
        {
            _ToolManager.guidedMissileManager.KillGuidedMissile();
            return;
        }
        basicMovement.Down(endLocalY, endTime);
    }

    bool isOnTop()
    {
        return false;
    }

    
	/// <summary>
	/// Invincibles the start.
	/// </summary>
	/// <param name="totalTime">Total time.</param>
	/// <param name="shouldBlink">If set to <c>true</c> should blink.</param>
	public void InvincibleStart(float totalTime, bool shouldBlink = false)
	{
		// Restarts the timer at 0 and sets the 1121 state; Update counts up to totalTime.
		invinciblePassedTime = 0;
		WeiZhiTianShengXiaFang = FaLaoHuHang.JiaFaLao(1121);//天生遐纺状态
		invincibleTotalTime = totalTime;
	}
	/// <summary>
	/// Decaths the rush.
	/// </summary>
	public void DeathRush()
	{
		// Starts the rush timer that Update advances, with invincibility for the same length.
		deathRushDuration = 0;
		InvincibleStart(deathRushTotalTime);
	}
	
	public void SkipStart()
	{
		isControl = false;
	}


	public void Die(GameObject obstacle, bool _rebirthChangeLane, DIEWAY PDieWay)
	{
        // Deaths are ignored on the result page and during fever.
        if (isInResult || feverModeManager.isInFever)
        {
            return;
        }

        #region 角色死亡隐藏自动格斗
        GameBattleManager.instance.SetDaoJiShiIsPause(true);
        GameBattleManager.instance.GameComboInfoUIHide();
        #endregion

        crashDie = true;
        alive = false;
		JinShenDuiGuai = FaLaoHuHang.JiaFaLao(20);//金身对怪取消
	    // During the 808 forward rush, with health left and not falling, the hit is survived.
	    // Given an obstacle, the RoadFollower under its root object is disabled so it stops
	    // moving.
	    if(FaLaoHuHang.JieFaLaoZheng(QianChongWDI)==808&&!fallDie&&ingamedatamanager.getBlood()!=0)
		{
			if(isJumpingByAutoPilot)
			{
			    crashDie = false;
			    alive = true;
				return;
            }
			if (obstacle==null)
			{
			    crashDie = false;
			    alive = true;
                return;
            }
			Transform transParent=obstacle.transform;
			while (transParent.parent!=null)
			{
				transParent=transParent.parent;
			}
			
			if(transParent.GetComponentInChildren<RoadFollower>()!=null)
			{
				transParent.GetComponentInChildren<RoadFollower>().enabled = false;
			}
		    crashDie = false;
		    alive = true;
			return;
		}

		// From here the death is real: slow motion, stored inputs cleared, any climb stopped and
		// the path switch dropped.
		Time.timeScale = DieTimeScale;
		
		SetRecoverLastOperateIndex(-1);

		basicMovement.StopClimb(true, false, true, false);
		hasSwitchedToXiang = false;

		crashDie = true;

        GameBattleManager.instance.ShowHurtCover();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_PlayerDieEffect);

        // A dark shield absorbs the hit by dropping to zero. Otherwise health drops to 0, and the
        // last non-zero value is kept in BefroeDieBlood.
        if (ingamedatamanager.GetDarkShield () > 0) {
			ingamedatamanager.SubSheilToZero ();
		} else {
			if (ingamedatamanager.getBlood()  != 0) {
				ingamedatamanager.BefroeDieBlood = ingamedatamanager.getBlood ();
			}
			ingamedatamanager.blood = 0;
			ingamedatamanager.RefreshBoold ();
		}
        //移除碰撞，移除跳跃
        basicMovement.PauseMove();

        basicMovement.SetVelocityY(0);
        // A gravity of exactly 0 is left at 0; any other value is raised to 2.5 times normal.
        if (gravity != 0)
        {
            basicMovement.SetGravity(2.5f * normalGravity);
        }
		isControl = false;

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_DIE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_DIE);

        // A crash freezes the camera. A fall instead stops the body with zero gravity and
        // velocity.
        if (!fallDie)
        {
            //被大怪物撞死之后相机不在移动
            cameraManager.followCamera.shouldFollowCamera = false;
        }
        else
        {
            if (!diePost)
            {
                diePost = true;
                var annie = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
                if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
                {
                    var strr = "-" + JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
                }
            }

            basicMovement.SetGravity(0);
            basicMovement.SetVelocityY(0);
        }
		MyButton.isFreeze = true;

		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CHECK_LOOK_AT_PLAYER_BY_PLAYER_DIE);
		mAudioService.StopAudio("SFX_Run");
		// The happy animation coroutine is restarted, so only one is pending per death.
		StopCoroutine ("Delayplayhappy");

		//角色死亡播放开心动画
		StartCoroutine ("Delayplayhappy");

		StartCoroutine(GotoRebirthPage(PDieWay));
	}

	/// <summary>
	/// Decides between revival and the rebirth page. A shield, then a pre-shield, then the 234 buff
	/// is used up to revive. Under WaitForSeconds the 0.3 s wait at time scale 0.25 takes 1.2 real
	/// seconds before the scale is set back to 1.
	/// </summary>
	private IEnumerator GotoRebirthPage(DIEWAY PDieWay)
	{
        InputManager.isInContralTips = false;

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);

        // Waits one frame before hiding the nested avatar child.
        yield return null;

        m_trsfSelf.GetChild(3).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);

		if (_ToolManager.inDoubleEnergy)
		{
			_ToolManager.jinxDoubleEnergy.KillDoubleEnergy();
		}

		if (_ToolManager.inElectricKnief)
		{
			_ToolManager.jinxElectricKnief.KillElectricKnief();
		}

		if (_ToolManager.inGuidedMissile)
		{
			_ToolManager.guidedMissileManager.KillGuidedMissile ();
		}

		bool canUserTool;
		// In Spring Festival battle modes BuLang, WenHaoXiangZi and GoodBadBuLang, no tool can
		// revive after the battle timer runs out.
		if (isChunJieMode)
		{
			if ((CurBattleModel == GameBattleMode.BuLang) || (CurBattleModel == GameBattleMode.WenHaoXiangZi) || (CurBattleModel == GameBattleMode.GoodBadBuLang))
			{
				if (GameBattleManager.instance.isTimeOut())
				{
					canUserTool = false;
				}
				else
				{
					canUserTool = true;
				}
			}
			else
			{
				canUserTool = true;	
			}
		}
		else
		{
			canUserTool = true;
		}
		if (_ToolManager.inShield && canUserTool)
		{
			_ToolManager.jinxShield.KillShield();
			yield return new WaitForSeconds(0.3f);
			Time.timeScale = 1;
			PlayerRebirth();
		}

		else if (_ToolManager.inPreShield && canUserTool)
		{
			_ToolManager.KillPreShield();
			yield return new WaitForSeconds(0.3f);
			Time.timeScale = 1;
			PlayerRebirth();
		}

		else if (ingamedatamanager.GetHaveHuGanDun() == FaLaoHuHang.JiaFaLao(234) && canUserTool)
		{
			ingamedatamanager.ClearHuGanBuff(true);
			yield return new WaitForSeconds(0.3f);
			Time.timeScale = 1;
			PlayerRebirth();
		}
		else
		{
			// Without revival, leftover protective tools are still used up before the page shows.
			if (_ToolManager.inPreShield)
			{
				_ToolManager.KillPreShield();
			}

			if (_ToolManager.inShield)
			{
				_ToolManager.jinxShield.KillShield();
			}

			if (ingamedatamanager.GetHaveHuGanDun() == FaLaoHuHang.JiaFaLao(234))
			{
				ingamedatamanager.ClearHuGanBuff(true);
			}

			yield return new WaitForSeconds(0.3f);
			Time.timeScale = 1;
			yield return new WaitForSeconds(1f);
			GameBattleManager.instance.JinxRebirthPageShow();
			//probe_status_death_reason 玩家被怪物杀 打到障碍物死 坠落死 掉入海中死 冲出赛道死 
			int annieDieTimes = FaLaoHuHang.JieFaLaoZheng( JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRebirthTimeInThisRound());
			int PDieTimes;
			switch(annieDieTimes)
			{
			case 1111: PDieTimes = 1;break;
			case 2222: PDieTimes = 2;break;
			case 3333: PDieTimes = 3;break;
			case 9999:PDieTimes = 0;break;
			default: PDieTimes = 0;break;
			}
			// Progress as a whole percent, truncated; a ratio of 0.456 reports 45.
			UpdateBattleDieInfoForFlurry(PDieTimes,PDieWay,(int)(GetCurLevelJinDuBaiFenbi()*100));
			FlurryStatisticsGame.Game_PlayerDie(PDieWay);
			if (isChunJieMode || (CurBattleModel == GameBattleMode.NewbieHuoDong))
			{
				BrireRel.SingleTon<BuffManager>.ShareSingleTon.KillDieNeedMoveBuff();
			}
		}
	}

	/// <summary>
	/// Before guide 0 has occurred, or on the three function-guide levels, a revival goes straight
	/// to the result page; otherwise RebirthManager performs it.
	/// </summary>
	private void PlayerRebirth()
	{
		bool isNoShowGuide = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0);
		bool isNoShowBigMostGuideLevle = (RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE));
		bool isNoShowFlyMostGuideLevle = (RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE));
		bool isNoShowaoeMostGuideLevle = (RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE));
		
		if (!isNoShowGuide || isNoShowBigMostGuideLevle || isNoShowFlyMostGuideLevle || isNoShowaoeMostGuideLevle)
		{	
			Time.timeScale = 1;
            MyButton.isFreeze = false;

            // The first-level path also bans guides 0 and 1 and sets the guide index to -1.
            if (!isNoShowGuide)
			{
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(0, true);
				ResultNewPageManager.isNeedShowWujinGoHome = true;

				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(1, true);
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(-1);
				FlurryStatisticsGame.Guide_FirstLevelCompleteOrNot(2);
				FlurryStatisticsGame.GuideBattle(2);
			}
			else if (isNoShowBigMostGuideLevle)
			{
                FlurryStatisticsGame.Guide_CompleteHugeMonster(3);
			}
			else if (isNoShowFlyMostGuideLevle)
			{
                FlurryStatisticsGame.Guide_CompleteFYZBANDFlyMonster(3);
			}
			GoToReultPage();//结算页
		}
		else
		{
            rebirthManager.Reberth();

        }
	}

	/// <summary>
	/// Ends the run: auto modes off, tools and combo ended, the road stopped, and the round score
	/// stored. The death level is saved only when the guide condition holds, the group id is
	/// non-zero, the level is not a guide, and the mode is not DARK or CHUNJIE.
	/// </summary>
	public void GoToReultPage()
	{
        mAudioService.StopAudio("SFX_Heartbeat");

        isZiDongGuaJi = false;
        isZiDongRun = false;
        isZiDongDaGuai = false;
        isInResult = true;
		PlayerNoumenon.transform.gameObject.SetActive(false);
        FlurryStatisticsGame.Game_Result_Settment_ForFever();
        FlurryStatisticsGame.Game_Result_Settment_ForSecondTimePlay();
		particleActiveManager.Recyclefeverjinru();
        ingamedatamanager.ClearHuGanBuff(false);
        GameBattleManager.instance.HideZhunXin();

        if (basicMovement.isClimbing)
		{
			basicMovement.StopClimb(true, true, true, true);
		}
		//角色死亡结束combo
		ingamedatamanager.EndCombo();
		
		//把工具全杀了
		_ToolManager.KillAllTool();
		isSavePointCanTweenSpeed = true;
        roadFollower.speed = 0;
        basicMovement.SetGravity(0);
        basicMovement.SetVelocityY(0);
        isPauseNew = false;
        BrireRel.SingleTon<BuffManager>.ShareSingleTon.ResetService();
        StopCoroutine ("GotoRebirthPage");
        //死亡需要把一局的积分保存下来
        CurGameStaticService.RefreshCurrentRoundScore (ingamedatamanager.GetCurrentRoundScore ());

        if (guideOccured30000 && RealCurrectLevelGroupID != 0 && !isGuide && CurGamePlayMode != GAMEPLAYMODE.DARK && CurGamePlayMode != GAMEPLAYMODE.CHUNJIE)
        {
            CurGameStaticService.saveDieLevelName(RealCurrectLevelName);
            CurGameStaticService.saveDieLevel(RealCurrectLevelGroupID);
            SaveShowGuideTimes ();
        }
        reallyGoResultPage(); 	
	}

	/// <summary>
	/// Counts another guide showing when the save point's difficulty is below the player's attack.
	/// </summary>
	private void SaveShowGuideTimes()
	{
		if (ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel () < ingamedatamanager.GetCurPlayerATK())
            CurGameStaticService.AddNeedShowGuideTimes();
	}

    /// <summary>
    /// Restores normal time before showing the result page and hiding the rebirth page.
    /// </summary>
    void reallyGoResultPage()
    {
        Time.timeScale = 1;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_RESULT_PAGE_SHOW);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REBIRTH_PAGE_HIDE);
    }

	/// <summary>
	/// Lane side comes from the sign of local x, so at exactly 0 neither side reports true.
	/// </summary>
	public bool isOnLeftLane()
	{
        return m_trsfSelf.localPosition.x < 0;
	}

	public bool isOnRightLane()
	{
        return m_trsfSelf.localPosition.x > 0;
	}


	public void GoInToSpecialRoad(SpecialRoadPath nowSpecialPath)
	{
		basicMovement.EnterSpecialRoadTrigger(nowSpecialPath);
	}

	public void ExitSpecialRoad(SpecialRoadPath nowSpecialPath)
	{
		basicMovement.ExitSpecialRoadTrigger(nowSpecialPath);
	}

	/// <summary>
	/// Determines whether this instance can turn left right.
	/// </summary>
	/// <returns><c>true</c> if this instance can turn left right; otherwise, <c>false</c>.</returns>
	public bool canTurnLeftRight()
	{
        //左右连续触摸3次(左左左,右右右)会顺滑地淡入淡出切换，
        if ((userInput == 0 && lastUserInput == 0) || (userInput == 1 && lastUserInput == 1))
		{
			// A repeated press in the same direction is refused while bouncing from a side;
			// IsBouncingFromSide reports false.
			if (isCameraBouncingFromSide || IsBouncingFromSide())

				return false;
		}
		
		// At the lane bound the turn is refused with a bump, without sound while a guided missile
		// runs. With bound 3, index -3 pressing left bumps.
		if(userInputLeftRigth == 0 && basicLeftRigthMovement.GetNowRoadIndex() <= -basicLeftRigthMovement.GetLeftrigthBound())
		{
			if (!_ToolManager.inGuidedMissile)
			{
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_LEFT);
            }
			
			return false;
		}
		else if(userInputLeftRigth == 1 && basicLeftRigthMovement.GetNowRoadIndex() >= basicLeftRigthMovement.GetLeftrigthBound())
		{
			if (!_ToolManager.inGuidedMissile)
			{
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_RIGHT);
            }
			
			return false;
		}
		return  !freezeLeftRight && !isAutoTurning;
	}

	/// <summary>
	/// Autos the turn left.
	/// </summary>
	public void autoTurnLeft()
	{
		// Lowers the freeze flag just for this turn so canTurnLeftRight passes, then restores it.
		// isAutoTurning is raised after the turn so it blocks later turns, not this one.
		bool lastFreezeLeftRight = freezeLeftRight;
		freezeLeftRight = false;
	    turnLeft(false);
	    isAutoTurning = true;
		freezeLeftRight = lastFreezeLeftRight;
	}

	/// <summary>
	/// Autos the turn right.
	/// </summary>
	public void autoTurnRight()
	{
        bool lastFreezeLeftRight = freezeLeftRight;
        freezeLeftRight = false;
		turnRight(false);
	    isAutoTurning = true;
		freezeLeftRight = lastFreezeLeftRight;
	}

	/// <summary>
	/// Autos the turn middle.
	/// </summary>
	public void autoTurnMiddle()
	{
		// Moves nothing; it only raises isAutoTurning.
		bool lastFreezeLeftRight = freezeLeftRight;
		freezeLeftRight = false;
	    isAutoTurning = true;
		freezeLeftRight = lastFreezeLeftRight;
	}

	/// <summary>
	/// Tries the climb right.
	/// </summary>
	public void TryClimbRight()
	{
        // Clears the queued retry in every case. After a fall, a crash or in fever it then stops.
        if (fallDie || crashDie || feverModeManager.isInFever)
        {
            readyTryClimb = -1;
            return;
        }
        readyTryClimb = -1;
		wallGameObject = GetRightWall();
		if (wallGameObject != null && wallGameObject.GetComponent<LittleObstacleSide>() != null && wallGameObject.GetComponent<LittleObstacleSide>().canClimb)
		{
			ClimbRight(wallGameObject);
		}
	}

	/// <summary>
	/// Climbs the right.
	/// </summary>
	/// <param name="wall">Wall.</param>
	public void ClimbRight(GameObject wall)
	{
		// Climbing resumes and refreshes the combo timer. A repeat climb also speeds up briefly,
		// then slows 0.5 s later unless a roll is on.
		SetisPuaseCombTime(false);
		RefrehsComboEndTimes() ;
		if (basicMovement.isClimbing)
		{
			jinxSpeedManager.OnRollAcceleratorStart();
            StopCoroutine("DelayReduceClimbWallSpeed");
			StartCoroutine("DelayReduceClimbWallSpeed");
		}
		// In fever only the combo and speed effects above apply.
		if (isFever)
		{
			return;
		}
        CheckSuperJumpStatus();

		StopImpact();
		// Remaining length ahead is the collider length minus the end margin minus how far past
		// the wall origin the player is; 30 − 2.5 − 5 gives 22.5. Up to ten lookups add the length
		// of climbable walls starting at the end point within 2 units of height. This stops once
		// speed × climbTime is covered, for example 40 × 3 = 120.
		float wallLength = wall.GetComponent<BoxCollider>().size.z - wallEndLength - (m_trsfSelf.position.z - wall.transform.position.z);
		for (int i = 0; i < 10; i++) {
			if (wallLength >= roadFollower.speed * climbTime) {
				break;
			}
			GameObject nextWall = rayCastManager.GetRightWall(m_trsfSelf.position.z + wallLength + wallEndLength);
			if (nextWall && nextWall.GetComponent<LittleObstacleSide>() != null && nextWall.GetComponent<LittleObstacleSide>().canClimb && Mathf.Abs(wall.transform.position.y - nextWall.transform.position.y)<2) {
				wallLength += nextWall.GetComponent<BoxCollider>().size.z;
			}
		}

		float toTargetTime = wallLength/roadFollower.speed;
		
		// Only when not already on side 1 does the climb start, lasting the wall time capped at
		// climbTime. A second press on side 1 either notifies the climb again or bumps if the wall
		// was left.
		if (basicMovement.GetLeftRightWallStatue() != 1)
		{
			isLeaveWall = false;  
			if (toTargetTime > climbTime)
			{
				toTargetTime = climbTime;
			}
			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_CLIMB_RIGHT);
			basicMovement.ClimbWall(wall.transform.position.y + climbHeight, toTargetTime, 1);
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_CLIMB, 1);
            // Guide levels skip the task counter.
            if (!sharedPlayer().isGuide)
            {
                mRenWuJianTingManager.AddVelveRenZouBi(FaLaoHuHang.JiaFaLao(1));
            }

		        particleActiveManager.CreateClimbChangeRoad();

		        
		}
		else
		{
			if(basicMovement.isClimbing && !isLeaveWall)
			{
                NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_CLIMB_RIGHT); 
			}
			else if(!basicMovement.isClimbing || isLeaveWall)
			{
                NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_WALL_BUMPER_RIGHT);
			}
		}
	}
    
	/// <summary>
	/// Tries the climb left.
	/// </summary>
	public void TryClimbLeft()
	{
        if (fallDie || crashDie || feverModeManager.isInFever)
        {
            readyTryClimb = -1;
            return;
        }
        readyTryClimb = -1;
        wallGameObject = GetLeftWall();
		if (wallGameObject != null && wallGameObject.GetComponent<LittleObstacleSide>() != null && wallGameObject.GetComponent<LittleObstacleSide>().canClimb)
		{
			ClimbLeft(wallGameObject);
		}
	}

	
	/// <summary>
	/// Runs 0.5 s after a repeat climb's speed boost and ends the boost unless a roll is running.
	/// </summary>
	IEnumerator DelayReduceClimbWallSpeed()
	{
		yield return new WaitForSeconds(0.5f);

		if (!basicMovement.isRoll)
		{
			jinxSpeedManager.OnRollAcceleratorEnd();
		}
	}

	/// <summary>
	/// Mirror of ClimbRight for side 0; the wall chaining here has no height check.
	/// </summary>
	public void ClimbLeft(GameObject wall)
	{
		SetisPuaseCombTime(false);
		RefrehsComboEndTimes();
		if (basicMovement.isClimbing)
		{
			jinxSpeedManager.OnRollAcceleratorStart();
			StopCoroutine("DelayReduceClimbWallSpeed");
			StartCoroutine("DelayReduceClimbWallSpeed");
		}
		if (isFever)
		{
			return;
		}
        CheckSuperJumpStatus();

        StopImpact();
		float wallLength = wall.GetComponent<BoxCollider>().size.z - wallEndLength - (m_trsfSelf.position.z - wall.transform.position.z);

		for (int i = 0; i < 10; i++) {
			if (wallLength >= roadFollower.speed * climbTime) {
				break;
			}
			GameObject nextWall = rayCastManager.GetLeftWall(m_trsfSelf.position.z + wallLength + wallEndLength);
			if (nextWall && nextWall.GetComponent<LittleObstacleSide>() != null && nextWall.GetComponent<LittleObstacleSide>().canClimb) {
				wallLength += nextWall.GetComponent<BoxCollider>().size.z;
			}
		}
		float toTargetTime = wallLength/roadFollower.speed;
		
		if (basicMovement.GetLeftRightWallStatue() != 0)
		{
			isLeaveWall = false; 
			if (toTargetTime > climbTime)
			{
				toTargetTime = climbTime;
			}
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_CLIMB_LEFT);		
			basicMovement.ClimbWall( wall.transform.position.y + climbHeight, toTargetTime, 0);
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_CLIMB, 1);
            particleActiveManager.CreateClimbChangeRoad();

            if (!sharedPlayer().isGuide)
            {
                mRenWuJianTingManager.AddVelveRenZouBi(FaLaoHuHang.JiaFaLao(1));
            }
		}
		else
		{
			if(basicMovement.isClimbing && !isLeaveWall)
			{
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_CLIMB_LEFT);
                
            }
			else if(!basicMovement.isClimbing || isLeaveWall)
			{
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_WALL_BUMPER_LEFT);
            }
		}
	}
	

	/// <summary>
	/// Turns the left.
	/// </summary>
	/// <param name="isJumpAttack">If set to <c>true</c> is jump attack.</param>
	public void turnLeft(bool isJumpAttack=false)
	{
		// Fixed-length lane change; the notification says whether it is an attack approach. Lane
		// sound is skipped while a guided missile runs.
		if(!canTurnLeftRight())
		{
			return;
		}
		basicLeftRigthMovement.TurnLeft(leftRightTime);
        CheckLeftRigthAddTimeScale();

        if (isJumpAttack)

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_LEFT);

        else
		    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        if (!_ToolManager.inGuidedMissile)
        {
            PlayerWitchLaneAudio();
        }

        leftRightStatus = LeftRightStatus.LEFT;
		shouldNotBounce = false;
	}

	public void PlayerWitchLaneAudio()
	{
		if (isFever)
		{
			mAudioService.PlayYinXiao("SFX_F_Switch");
		}
		else
		{
			mAudioService.PlayYinXiao("SFX_Switch");
		}
	}

    /// <summary>
    /// The quick time-scale effect only applies when a crash target is marked.
    /// </summary>
    void CheckLeftRigthAddTimeScale()
    {
        if (rayCastManager.beCrashObj_1 != null || rayCastManager.beCrashObj_2 != null)
        {
            if (isFever)
            {
                feverModeManager.feverTimeScaleManager.SetTimeScaleToFast(AttackType.LEFTRIGHTATTACK);
            }
            else
            {
                normalAttackTimeScaleManerger.SetTimeScaleToFast(AttackType.LEFTRIGHTATTACK);
            }
        }
    }

    void TrySetAttackTimeScale(AttackType attackType)
    {
        if (rayCastManager.beCrashObj_1 != null || rayCastManager.beCrashObj_2 != null)
        {
            if (isFever)
            {
                feverModeManager.feverTimeScaleManager.SetTimeScaleToFast(attackType);
            }
            else
            {
                normalAttackTimeScaleManerger.SetTimeScaleToFast(attackType);
            }
        }
    }

    /// <summary>
    /// Turns the left.
    /// </summary>
    /// <param name="isJumpAttack">If set to <c>true</c> is jump attack.</param>
    public void turnLeft(float time, bool isJumpAttack = false)
	{
		// Same as the other turnLeft, but the lane change lasts the given time so it can match an
		// attack's arrival.
		if(!canTurnLeftRight())
		{
			return;
		}
		basicLeftRigthMovement.TurnLeft(time);

        CheckLeftRigthAddTimeScale();

        if (isJumpAttack)

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_LEFT);

        else
		    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        if (!_ToolManager.inGuidedMissile)
        {
	        PlayerWitchLaneAudio();
        }

        leftRightStatus = LeftRightStatus.LEFT;
		shouldNotBounce = false;
	}

	/// <summary>
	/// Mirror of turnLeft with leftRightTime.
	/// </summary>
	public void turnRight(bool isJumpAttack=false)
	{
		if (!canTurnLeftRight())
			return;

		basicLeftRigthMovement.TurnRigth(leftRightTime);	
        CheckLeftRigthAddTimeScale();

        if (isJumpAttack)

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_RIGHT);
        else
		    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
        if (!_ToolManager.inGuidedMissile)
        {
            PlayerWitchLaneAudio();
        }

        leftRightStatus = LeftRightStatus.RIGHT;
		shouldNotBounce = false;
	}
	/// <summary>
	/// Mirror of the timed turnLeft.
	/// </summary>
	public void turnRight(float time, bool isJumpAttack = false)
	{
		if (!canTurnLeftRight())
			return;
		
		basicLeftRigthMovement.TurnRigth(time);
        CheckLeftRigthAddTimeScale();

        if (isJumpAttack)

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_READY_ATTACK_RIGHT);
        else
		    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
		if (!_ToolManager.inGuidedMissile)
		{
            PlayerWitchLaneAudio();
        }

		leftRightStatus = LeftRightStatus.RIGHT;
		shouldNotBounce = false;
	}

	public void setToMiddle()
	{
		basicLeftRigthMovement.SetToMiddle();
	}

	public void SetToRoadWithIndex(int index)
	{
		basicLeftRigthMovement.SetToMiddleWithIndex(index);
	}
	
	/// <summary>
	/// The wall position is changed into the parent's local space before BasicLeftRigthMovement
	/// uses it.
	/// </summary>
	public void moveBackLeftRight(GameObject sideWall)
	{
		Vector3 wallLocation = m_trsfSelf.parent.InverseTransformPoint(sideWall.transform.position);
		basicLeftRigthMovement.moveBackLeftRight(wallLocation, sideWall);
	}
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; a later Player's Awake replaces it.
	/// </summary>
	static Player _sharedPlayer = null;
	public static Player sharedPlayer()
	{
		return _sharedPlayer;
	}
	
	private void MotificationDelete()
	{
		deleteRoadCenter.PostNotification(this, "DeleteRoad");
	}
	
	public void ReturnGame()
	{
		isPause = false;
        BrireRel.SingleTon<BuffManager>.ShareSingleTon.SetBuffisPause(false);
    }

	public void StopRebirth()
	{
		// Only acts mid-rebirth. It disables the manager and fixes BasicMovement's position.
		if (rebirthManager.isRebirthing)
		{
			rebirthManager.enabled = false;
			rebirthManager.isRebirthing = false;
			basicMovement.SetFixPostion(true);
		}
	}
	
	public void PauseGame()
    {
        GameBattleManager.instance.SetDaoJiShiIsPause(true);
        isPause = true;
        BrireRel.SingleTon<BuffManager>.ShareSingleTon.SetBuffisPause(true);
	}

    /// <summary>
    /// 切换金猪
    /// </summary>
	public void TransmitToFever()
	{
		// Saves the lane to restore after fever. Mid-turn, the lane is read from a side wall's
		// index: right wall minus 1, then left wall plus 1, with the left wall taking precedence.
		// With no walls it falls back to the last lane index.
		transTofeverRoadIndex = basicLeftRigthMovement.GetNowRoadIndex();
		
        #region 切换失误问题修复
		if(basicLeftRigthMovement.isTurnning)
		{
			if(GetRightWall() != null && GetRightWall().GetComponent<SideWallRoadIndex>() != null)
			{
				transTofeverRoadIndex = GetRightWall().GetComponent<SideWallRoadIndex>().CurrrentRoadIndex-1 ;
			}
			
			if(GetLeftWall() != null && GetLeftWall().GetComponent<SideWallRoadIndex>() != null)
			{
				transTofeverRoadIndex = GetLeftWall().GetComponent<SideWallRoadIndex>().CurrrentRoadIndex+1 ;
			}
			if(GetRightWall() == null && GetLeftWall() == null)
			{
				transTofeverRoadIndex = basicLeftRigthMovement.GetLastRoadIndex();
			}
		}
        #endregion

		// Stops sideways motion and saves ground level, height and z before the player is moved.
		basicLeftRigthMovement.StopLeftRigthMovement();
        playerGroundLevel = basicMovement.GetCurrentGroundLevel();
        playerGroundLevelHeigth = basicMovement.transform.localPosition.y;
        enterFeverZPosition = m_trsfSelf.parent.position.z;
        basicMovement.SetNowSpecialRoadPath(null);
		
		setToMiddle();
        m_trsfSelf.localPosition = new Vector3(m_trsfSelf.localPosition.x, 0, 0);
		// The followers are swapped, and the fever follower inherits the normal base speed as both
		// speed and speedBackup.
		underRoadFollower.gameObject.SetActive(false);
		feverRoadFollower.gameObject.SetActive(true);
		feverRoadFollower.Reset();
		float backupSpeed = roadFollower.speedBackup;
		
		roadFollower = feverRoadFollower;
		basicMovement.roadFollower = feverRoadFollower;
		basicMovement.roadFollower.speed = backupSpeed;
		basicMovement.roadFollower.speedBackup = backupSpeed;
        // Moves the player root to (4000, 4000, 0) and puts the camera rig at a fixed small offset
        // from it.
        m_trsfSelf.parent.position = new Vector3(4000, 4000, 0); 
        m_trsfSelf.localPosition = new Vector3(m_trsfSelf.localPosition.x, 1, m_trsfSelf.localPosition.y);
        Camera.main.transform.parent.position = new Vector3(3999.986f, 4000, 0.366759f);
        // The fever start path is sent to listeners in a table, then set on the follower.
        var nextRoadData=new Hashtable();
		nextRoadData[ObstacleManager.NEXT_ROAD_KEY] = feverRoadStart.gameObject.transform.GetChild(0).GetComponent<Path>(); 
		NotificationCenter.DefaultCenter.PostNotification(new Notification(this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD, nextRoadData));
		basicMovement.roadFollower.setPath((Path)nextRoadData[ObstacleManager.NEXT_ROAD_KEY]);
		
		// Fever starts with no gravity, no vertical speed and no pending height tween.
		basicMovement.SetGravity(0);
		basicMovement.SetVelocityY(0);
		basicMovement.ResetLocalYDuring();

		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_FERVER_UI_SHOW);

        //处理血量显示
        ingamedatamanager.temporarySavePointDataManager.EnterFeverChangeUI();
        GameBattleManager.instance.RefreshBloodUI();

        //清理自动格斗
        isAttackMontser = false;
        AOTIsAttacke = false;
	}

	public void ChangeSkyBoxToFever()
	{
		//彩虹的开始
		cameraManager.followCamera.ChangeBigSkyRenderActive(false);
	}

    /// <summary>
    /// 切换回地面
    /// </summary>
    public void FeverToRoad()
    {
        // Reverses TransmitToFever. It restores the lane, height and camera ground, clears
        // obstacles, roads and generated coins, and swaps the followers back at base speed. Energy
        // is set to 0.
        m_trsfSelf.GetChild(3).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
        ShowMainCameraAllChild();

        SetToRoadWithIndex(transTofeverRoadIndex);
        m_trsfSelf.localPosition = new Vector3(m_trsfSelf.localPosition.x, playerGroundLevelHeigth, m_trsfSelf.localPosition.z);
        basicMovement.SetNowSpecialRoadPath(null);
        cameraManager.SetCameraGroundLevel(playerGroundLevel);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REMOVE_ROAD);
        //清体一下自动生成金币
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REMOVE_AUTOGENERATED_COIN);
        feverRoadFollower.gameObject.SetActive(false);
        underRoadFollower.gameObject.SetActive(true);
        roadFollower = underRoadFollower;
        basicMovement.roadFollower = underRoadFollower;
        basicMovement.roadFollower.speed = basicMovement.roadFollower.speedBackup;

        // Marks the return for five updates; see justReturnedToRoad.
        justReturnedToRoad = true;
        justReturnedFrameCount = 0;

		ingamedatamanager.SetEnergy(0);
		
        cameraManager.followCamera.ChangeBigSkyRenderActive(true);
        isAttackMontser = false;
    }

    public void AdjustHeightUp()
    {
        // Lowers both the player and the camera ground by the up offset times path height; an
        // offset of 0.5 on height 4 gives 2.
        m_trsfSelf.localPosition -= Vector3.up.normalized * RoadConnector.ROAD_OFFSET_UP_Y * roadFollower.pathScript.height;
        cameraManager.cameraGroundLevel -= RoadConnector.ROAD_OFFSET_UP_Y * roadFollower.pathScript.height;
    }

    public void AdjustHeightDown()
    {
        m_trsfSelf.localPosition -= Vector3.up.normalized * RoadConnector.ROAD_OFFSET_DOWN_Y * roadFollower.pathScript.height;
        cameraManager.cameraGroundLevel -= RoadConnector.ROAD_OFFSET_DOWN_Y * roadFollower.pathScript.height;
    }

    /// <summary>
    /// 小熊转杖
    /// </summary>
	public void TransferToXiang()
	{
        // Without a marked switch, the move happens only during the 1121 or 808 state, and only if
        // the current path freezes lanes or has no path script.
        bool isInTianShengXiaFang = FaLaoHuHang.JieFaLaoZheng(GetIsTianShengXiaFang()) == 1121;
        bool isInQianChognWudi = FaLaoHuHang.JieFaLaoZheng(QianChongWDI) == 808;

        if (!hasSwitchedToXiang && !isInTianShengXiaFang && !isInQianChognWudi) {
            return;
        }

        if (!hasSwitchedToXiang && roadFollower.pathScript != null && !roadFollower.pathScript.freezeLeftRight) {
            return;
        }
        hasSwitchedToXiang = false;

        // Tweens the root to 10% along the target path over 0.2 s; SwitchTweenComplete then
        // attaches the follower there.
        var positionAndRotation = RoadFollower.getPositionByProportion(xiangPath, 0.1f);
        freezeLeftRight = true;
        DOTween.To(()=> m_trsfSelf.parent.position, x=>m_trsfSelf.parent.position = x, positionAndRotation.position, 0.2f);
        m_trsfSelf.parent.transform.DORotateQuaternion(positionAndRotation.rotation, 0.2f).OnComplete(SwitchTweenComplete);

        // Outside special levels, the level and road managers also switch and existing roads are
        // deleted.
        if (!levelManager.GetIsSpecialLevel())
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);
            Debug.Log("还可以切换关卡？");
            levelManager.SwitchToLevel(xiangLevelName);
            roadFollower.GetComponent<RoadSelector>().OnSwitchToXiang();
			roadFollower.GetComponent<PatternManager>().OnNextRoadReady(xiangPath);

			roadFollower.deleteAllRoads();
		}
    }

    /// <summary>
    /// Attaches the follower to the path at the same 10% point the tween aimed for, then clears the
    /// pending path.
    /// </summary>
    private void SwitchTweenComplete()
    {
        roadFollower.setPath(xiangPath);
        roadFollower.setCurrentProportion(0.1f);
        rebirthSwitchingToXiang = false;
        xiangPath = null;
    }

	public void ChangeGravityForFly()
	{
		basicMovement.SetGravity(-1);
	}

	public void ResetPlayerRotate()
	{
        m_trsfSelf.rotation = Quaternion.Euler(new Vector3(0,0,0));
	}
	/// <summary>
	/// 为了在飞行后触摸地面改变角色的状态
	/// </summary>
	public void ResetPlayerState()
	{
		basicMovement.SetGravity(normalGravity);
	}

	/// <summary>
	/// Gets the left wall.
	/// </summary>
	/// <returns>The left wall.</returns>
	private GameObject GetLeftWall()
	{
		return rayCastManager.GetLeftWall();
	}
	
	/// <summary>
	/// Gets the right wall.
	/// </summary>
	/// <returns>The right wall.</returns>
	private GameObject GetRightWall()
	{
		return rayCastManager.GetRightWall();
	}
	/// <summary>
	/// 在金猪的时候设置玩家状态是否关联自动格斗
	/// </summary>
	/// <param name="attackedMonster"></param>
	/// <param name="isAttacked"></param>
	public void SetplayerIsAttacking(GameObject attackedMonster, bool isAttacked)
	{
		// Only in fever. A new monster replaces the tracked one only when reported as attacked,
		// and the same monster updates the flag either way.
		if(!isFever)
			return;

		if(nowAttackMonster == null)
		{
			nowAttackMonster = attackedMonster;
			isAttackMontser = isAttacked;
		}
		else 
		{
			if(attackedMonster == nowAttackMonster)
			{
				isAttackMontser = isAttacked;
			}
			else 
			{
				if(isAttacked)
				{
					nowAttackMonster = attackedMonster;
					isAttackMontser = true;
				}
			}
		}
		isNotAttackedMonster = isAttackMontser;
	}

	IEnumerator AOTIsAttackeDelay()
	{
		// Clears the AOE mark after the delay, and only in fever.
		yield return new WaitForSeconds(feverClocleScaleDelayTime);
		if (isFever)
		{
			AOTIsAttacke = false;
		}
	}

	bool isMoveToBound;
	Tweener modelPostionTweener;
	Tweener modelScaleTweener;
	Tweener upTweener;
	Tweener downTweener;
	float bound;
	Vector3 zViewPoint;
	/// <summary>
	/// Pushes the avatar (child 3) back in z by dt × speed while it stays inside the viewport
	/// bound. It steps back, samples the viewport position, then undoes the step. The step is kept
	/// if the sample is above the bound; otherwise isMoveToBound is raised. After that the avatar
	/// is pulled forward while it is below the bound.
	/// </summary>
	public void SetPosition(bool isOnDive = false)
	{
        if (!cameraManager.usedTween || !PlayerCamerashouldFollowCamera)
        {
            return;
        }

        if (isFever || CreateRoadFever)
		{
			return;
		}

        if (feverModeManager.isPlayInCameraAnimation)
        {
            return;
        }

        if (isOnDive)
		{
			bound = cameraManager.diveBound;
		}
		else
		{
			bound = cameraManager.fallBound;
		}

		zViewPoint = Camera.main.WorldToViewportPoint(m_trsfSelf.GetChild(3).position);

        if(isMoveToBound)
        {
            if (zViewPoint.y < bound)
            {
                if (isOnDive)
                {
                    m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, dt * cameraManager.diveSpeed);
                }
                else
                {
                    m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, dt * cameraManager.jumpSpeed);
                }
            }
            else
            {
                return;
            }
        }


		if (isOnDive)
		{
			m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, -dt * cameraManager.diveSpeed);
		}
		else
		{
			m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, -dt * cameraManager.jumpSpeed);
		}
	    
		
		zViewPoint = Camera.main.WorldToViewportPoint(m_trsfSelf.GetChild(3).position);

		if (isOnDive)
		{
			m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, dt * cameraManager.diveSpeed);
		}
		else
		{
			m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, dt * cameraManager.jumpSpeed);
		}


		if (zViewPoint.y > bound)
		{
			if (isOnDive)
			{
				m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, -dt * cameraManager.diveSpeed);
			}
			else
			{
				m_trsfSelf.GetChild(3).localPosition += new Vector3(0, 0, -dt * cameraManager.jumpSpeed);
			}
		}
		else
		{
			isMoveToBound = true;
		}
	}

	public void ResetAllCameraTweener()
	{
		// Kills every model tween and snaps the avatar and mount to rest: avatar at 0, mount scale
		// 1.8 at (0, -1.3, -0.4).
		if (modelPostionTweener != null)
		{
			modelPostionTweener.Kill();
		}
		if (modelScaleTweener != null)
		{
			modelScaleTweener.Kill();
		}
		if (upTweener != null)
		{
			upTweener.Kill();
		}
		if (downTweener != null)
		{
			downTweener.Kill();
		}
		m_trsfSelf.GetChild(3).localPosition = Vector3.zero;
		m_trsfSelf.GetChild(3).GetChild(0).localScale = Vector3.one * 1.8f;
		m_trsfSelf.GetChild(3).GetChild(0).localPosition = new Vector3(0f, -1.3f, -0.4f);
		basicLeftRigthMovement.StopLeftRigthMovement();
	}

	/// <summary>
	/// Tweens the avatar z back to 0 and the mount scale to 1.8, over the dive or jump reset time.
	/// </summary>
	public void SetLocalPostionToORiginal(bool isOnDive = false)
	{
        if (feverModeManager.isPlayInCameraAnimation)
        {
            return;
        }

        KillModelTween();

        if (!cameraManager.usedTween)
        {
            return;
        }

        if (isFever || CreateRoadFever)
        {
            return;
        }

		isMoveToBound = false;
		float time;

		if (isOnDive)
		{
			time = cameraManager.diveResetPositionTime;
		}
		else
		{
			time = cameraManager.jumpResetPositionTime;
		}

		modelPostionTweener = DOTween.To(()=> m_trsfSelf.GetChild(3).localPosition,x=> m_trsfSelf.GetChild(3).localPosition= x, new Vector3(m_trsfSelf.GetChild(3).localPosition.x, m_trsfSelf.GetChild(3).localPosition.y, 0), time);
		modelScaleTweener = DOTween.To(()=> m_trsfSelf.GetChild(3).GetChild(0).localScale,x=> m_trsfSelf.GetChild(3).GetChild(0).localScale= x, new Vector3(1.8f, 1.8f, 1.8f), time);
	}

	/// <summary>
	/// Does nothing without camera tweening or in fever.
	/// </summary>
	public void KillModelTween()
    {
        if (!cameraManager.usedTween)
        {
            return;
        }

        if (isFever)
        {
            return;
        }

        if (modelPostionTweener != null)
        {
            modelPostionTweener.Kill();
        }
        if (modelScaleTweener != null)
        {
            modelScaleTweener.Kill();
        }
    }

	/// <summary>
	/// Raises the mount from -1.3 to the rise height minus 1.3 with an OutQuad ease; OtherMove then
	/// drops it back.
	/// </summary>
	public void AttackFlyMonsterMove(float time)
	{
        if (!cameraManager.usedTween)
        {
            return;
        }

        if (feverModeManager.isPlayInCameraAnimation)
        {
            return;
        }

        if (upTweener != null)
		{
			upTweener.Kill();
		}
		if (downTweener != null)
		{
			downTweener.Kill();
		}
		if (isFever)
		{
			upTweener = DOTween.To(()=> m_trsfSelf.GetChild(3).GetChild(0).localPosition, x=>m_trsfSelf.GetChild(3).GetChild(0).localPosition= x, new Vector3(0f, cameraManager.attackFeverFlyMonsterRiseHeigth - 1.3f, -0.4f), time).SetEase(Ease.OutQuad).OnComplete(OtherMove);
		}
		else
		{
			upTweener = DOTween.To(()=> m_trsfSelf.GetChild(3).GetChild(0).localPosition, x=>m_trsfSelf.GetChild(3).GetChild(0).localPosition= x, new Vector3(0f, cameraManager.attackFlyMonsterRiseHeigth - 1.3f, -0.4f), time).SetEase(Ease.OutQuad).OnComplete(OtherMove);
		}
	}

	public void CollectGetReward(string chestId)
	{
		List<string> chestIds = new List<string>();

		chestIds.Add(chestId);

		chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(chestIds);
	}

	/// <summary>
	/// Return half of the rise tween, back to the rest position (0, -1.3, -0.4) with an InQuad
	/// ease.
	/// </summary>
	void OtherMove()
	{
        if (feverModeManager.isPlayInCameraAnimation)
        {
            return;
        }

        if (isFever)
		{
			downTweener = DOTween.To(()=> m_trsfSelf.GetChild(3).GetChild(0).localPosition, x=>m_trsfSelf.GetChild(3).GetChild(0).localPosition= x, new Vector3(0f, -1.3f, -0.4f), cameraManager.attactFeverFlyMonsterRiseTime).SetEase(Ease.InQuad);
		}
		else
		{
			downTweener = DOTween.To(()=> m_trsfSelf.GetChild(3).GetChild(0).localPosition, x=>m_trsfSelf.GetChild(3).GetChild(0).localPosition= x, new Vector3(0f, -1.3f, -0.4f), cameraManager.attactFlyMonsterRiseTime).SetEase(Ease.InQuad);
		}
	}

	/// <summary>
	/// 在下坡的情况下上潜俯冲
	/// </summary>
	public void UpDeclineAnimation()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP_DECLINE_FORCE);
	}
	public void Shadow_Run()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHADOW_CONVERT_RUN);
	}
	public void Shadow_iDle()
	{
		//播放开始动画
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHADOW_CONVERT_Idle);
	}
	public void Shadow_QUASAVIK()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHADOW_ChangetoQUASAVIK);
	}

	/// <summary>
	/// -1 means not yet computed; the value is worked out once per Player. It is 1, or the event's
	/// addition sum when a JINXEVENT run uses addition mode 1.
	/// </summary>
	int addtionMutiple = -1;
	public int GetAddtionMutiple()
	{
		if (addtionMutiple == -1)
		{
			addtionMutiple = 1;
			if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
			{
				if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetAddtionMode() == 1)
				{
					addtionMutiple = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetAddtionSum();
				}
			}
		}
		return addtionMutiple;
	}

    /// <summary>
    /// 改变角色的无敌buff
    /// </summary>
    /// <param name="EnlargeInvincible1"></param>
    public void SetQianChongWDI(string EnlargeInvincible1)
    {
        QianChongWDI = EnlargeInvincible1;
    }

	/// <summary>
	/// 0.7 scaled seconds. With the 0.25 death scale reset after 0.3 scaled seconds, this is about
	/// 1.6 real seconds, if nothing else changes Time.timeScale.
	/// </summary>
	private IEnumerator Delayplayhappy()
	{
		//死亡播放开心得动作
		yield return new WaitForSeconds (0.7f);

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.PLAY_MONSTER_HAPPY_ANIMATOR);
	}

    public void SetIsInCheckPoint(bool _isInCheckPoint)
    {
        isInCheckPoint = _isInCheckPoint;
    }

    public bool GetIsLianxuVelveRenZouBi(GameObject _Feiyanzoubi,float TriggerChangdu)
    {
        // Reads the ObstacleManager on the road follower's second child, and gives false when it
        // has none.
        return roadFollower.transform.GetChild(1).GetComponent<ObstacleManager>() && roadFollower.transform.GetChild(1).GetComponent<ObstacleManager>().GetVelveRenZoubiLianxu(_Feiyanzoubi, TriggerChangdu);
    }

    public void SetCurrectLevelName() 
	{
		RealCurrectLevelName = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
        RealCurrectLevelGroupID = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetbigGroupIdx();
    }

    /// <summary>
    /// Base speed plus the attack bonus; for example, 60 + 20 gives 80, which the detection methods
    /// divide distances by.
    /// </summary>
    float AttackMonsterSpeed()
    {
        return roadFollower.speedBackup + AttackMonsterAddSpeed;
    }
	/// <summary>
	/// 恢复游戏
	/// </summary>
	public void ResumeGame()
	{
        // Resumes DOTween and puts the player in the waiting state with control off.
        if (isFever)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_TASK_PAGE_HIDE);
        }



        isControl = false;
		DOTween.PlayAll();
        if ((!isInPreGameToolPage) || (!ExPub4Cfg.IS_IN_PRE_USE_BUFF_2))
        {
            GameBattleManager.instance.ShowWaitTimeUi(true);

        }
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE_RE);

	    IOSHelper.shareInstance.ContinueRec();
	}

    private GameObject _gobjRootMonster;
    protected GameObject gobjRootMonster
    {
        get
        {
            // Finds Root_Monster by name, or creates an empty one, so the getter does not return
            // null.
            if (_gobjRootMonster == null)
            {
                _gobjRootMonster = GameObject.Find("Root_Monster");
            }

            if (_gobjRootMonster == null)
            {
                _gobjRootMonster = new GameObject("Root_Monster");
            }

            return _gobjRootMonster;
        }
    }


    /// <summary>
    /// 寻找最近的怪物
    /// </summary>
    /// <returns></returns>
    public Vector3 FindeNestMonsterVector3()
    {

        // Among children named with "E_N_", it measures from the player's local x and y, paired
        // with the parent's z, to each monster's child 2 x and y, paired with the monster's z. It
        // gives the nearest x and y, or zero when there are none.
        float nestX = 99999f;
        float dis = 99999f;
        Vector3 pos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.parent.localPosition.z);
        Vector2 nestMonsterPos = Vector2.zero;

        Vector3 tempMonsterPos = Vector3.zero;

        for (int i = 0; i < gobjRootMonster.transform.childCount; i++)
        {
            if (gobjRootMonster.transform.GetChild(i).gameObject.name.StartsWith("E_N_"))
            {
                tempMonsterPos = new Vector3(gobjRootMonster.transform.GetChild(i).GetChild(2).localPosition.x, gobjRootMonster.transform.GetChild(i).GetChild(2).localPosition.y, gobjRootMonster.transform.GetChild(i).localPosition.z);

                dis =  Vector3.Distance(pos, tempMonsterPos);

                if (dis < nestX)
                {
                    nestX = dis;
                    nestMonsterPos = new Vector2(gobjRootMonster.transform.GetChild(i).GetChild(2).localPosition.x, gobjRootMonster.transform.GetChild(i).GetChild(2).localPosition.y);
                }
            }
        }

        return nestMonsterPos;
    }

    public void ShowRootMonster(bool iSShow)
    {
        if (gobjRootMonster != null)
        {
            gobjRootMonster.gameObject.SetActive(iSShow);
        }
    }

    public GuideContralTips GetRealContralTips()
    {
        Vector2 playerPos = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Vector2 monsterPos = Vector2.zero;

        monsterPos = FindeNestMonsterVector3();

        GuideContralTips realTips = GuideContralTips.Up;

        // More than 2.5 to the right of the monster means Left, more than 2.5 to the left means
        // Right, higher means Down, else Up. Player x 3 against monster x 0 gives Left.
        float xCha = playerPos.x - monsterPos.x;

        if (xCha > 2.5f)
        {
            realTips = GuideContralTips.Left;
        }
        else if (xCha < -2.5f)
        {
            realTips = GuideContralTips.Right;
        }
        else if (playerPos.y > monsterPos.y)
        {
            realTips = GuideContralTips.Down;
        }
        else
        {
            realTips = GuideContralTips.Up;
        }

        return realTips;
    }

    [SerializeField]
    private bool isShownStartAnimaiton = false;

    public void SetisShownStartAnimaiton(bool isdown)
    {
        isShownStartAnimaiton = isdown;
    }

    public bool GetisShownStartAnimaiton()
    {
        return isShownStartAnimaiton;
    }

    /// <summary>
    /// 跳动
    /// </summary>
    /// <param name="jumpHeigth"></param>
    /// <param name="_jumpTime"></param>

    public void PlayJump(float jumpHeigth, float _jumpTime, bool _isNotifiOpen = true)
    {

        // Any jump also extends the combo time by half its maximum.
        basicMovement.Jump(jumpHeigth, _jumpTime, _isNotifiOpen);
        AddComboTimeHalfMaxTime();
    }

    public void JumpWithGravityAndVelocity(float _gravity, float _velovity, float _heigth)
    {
        basicMovement.JumpWithGravityAndVelocity(_gravity, _velovity, _heigth);
        // Gravity-driven jumps pause the combo timer instead.
        SetisPuaseCombTime(true);
    }

    /// <summary>
    /// Called by the super-jump manager through the callback given in Init; it marks the super jump
    /// without changing speed.
    /// </summary>
    public void AnyHeigthSuperJump(float superJumpGravity, float superJumpVelocity, float superJumpHeigth)
    {
        SetIsSuperJump(true, false);

        JumpWithGravityAndVelocity(superJumpGravity, superJumpVelocity, superJumpHeigth);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP_RISE);
    }

    public void SetisFeverPuaseCombTime(bool isPause)
    {
        ingamedatamanager.SetisFeverPuaseCombTime(isPause);
    }

    /// <summary>
    /// 是否暂停Combo计时工具
    /// </summary>
    public void SetisPuaseCombTime(bool isPuase)
    {
        if (isPuase)
            ingamedatamanager.PauseComboEndTiming();
        else
            ingamedatamanager.UnPauseComboEndTiming();
    }

    /// <summary>
    /// Combo 时间加50%
    /// </summary>
    public void AddComboTimeHalfMaxTime()
    {
        ingamedatamanager.AddHalfDurationTime();
    }

    /// <summary>
    /// 刷新Combo结束计时
    /// </summary>
    public void RefrehsComboEndTimes()
    {
        ingamedatamanager.RefreshComboDurationTime();
    }

    void IniteSuperJumpManager(Action<float, float, float> PAnyHeigthSuperJump, Action<float, float> PSetJumpDownYSpeed, RoadFollower PCurRoadFollower, Transform PManagerTransform)
    {
        superJumpManager.IniteCallBack(PAnyHeigthSuperJump, PSetJumpDownYSpeed, PCurRoadFollower, PManagerTransform);
    }

    void JumpDownYSpeed(float JumpGravity, float JumpVelocityY)
    {
        // Descent gravity is never below normal.
        if (JumpGravity < basicMovement.GetNormalGravity())
        {
            JumpGravity = basicMovement.GetNormalGravity();
        }

        basicMovement.SetGravity(JumpGravity);

        basicMovement.SetVelocityY(JumpVelocityY);
    }

    public void SetReadyToJump(bool isRead)
    {
        superJumpManager.SetReadyToJump(isRead);
    }


    public void WaitToReadyPosition(float SuperJumpStartZposition, float SuperJumpHeight, float SuperJumpZLength, float SuperJumpStartYposition)
    {
        superJumpManager.WaitToReadyPosition(SuperJumpStartZposition, SuperJumpHeight, SuperJumpZLength, SuperJumpStartYposition);
    }

    /// <summary>
    /// Ends a super jump, restoring speed. If one was armed, it is disarmed and base speed
    /// restored. The roll is cancelled either way.
    /// </summary>
    public void ReadyForSuperJump()
    {
        if (IsSuperJumping())
        {
            SetIsSuperJump(false, true);
        }

        if (GetiSReadSuperJump())
        {
            SetReadyToJump(false);
            roadFollower.speed = roadFollower.speedBackup;
        }
        SetCurSuperJumpRollcancleState(true);
        basicMovement.EndRoll();
    }

    public bool GetiSReadSuperJump()
    {
        return superJumpManager.GetiSReadToJump();
    }

    public bool GetsuperJumpRollcancleState()
    {
        return superJumpManager.GetsuperJumpRollcancleState();
    }

    public void SetCurSuperJumpRollcancleState(bool isNeedCancleJumpRoll)
    {
        superJumpManager.SetCurSuperJumpRollcancleState(isNeedCancleJumpRoll);
    }

	public void CancelSuperJumpZhuangtai()
	{
		if (IsSuperJumping())
		{
			SetIsSuperJump(false, true);
		}

	}


    public bool IsSuperJumping()
    {
        return isSuperjumping;
    }

    public void SetIsSuperJump(bool isSuperJumpState, bool isSetSpeed = true)
    {
        // Ending with isSetSpeed restores road speed: inTriggerSpeed while slowed, else the base
        // speed. Ending when not super jumping changes nothing.
        if (isSuperJumpState == false && isSetSpeed)
        {
            if (!IsSuperJumping())
            {
                return;
            }

            if (isSlowDownState())
            {
                basicMovement.roadFollower.speed = inTriggerSpeed;
            }

            else

            {
                basicMovement.roadFollower.speed = roadFollower.speedBackup;
            }
        }

            isSuperjumping = isSuperJumpState;
    }

    public void SuperJumpDown()
    {
        superJumpManager.SuperJumpDown();
    }

    void CheckSuperJumpStatus()
    {


        // Ends a super jump before another action and restores speed the same way, without the
        // early return.
        if (IsSuperJumping())
        {
            SetIsSuperJump(false, false);

            if (isSlowDownState())
            {
                basicMovement.roadFollower.speed = inTriggerSpeed;
            }

            else

            {
                basicMovement.roadFollower.speed = roadFollower.speedBackup;
            }

        }
    }

	/// <summary>
	/// 角色变大
	/// </summary>
	/// <param name="PisHuge"></param>
	public void SetPlayerisHuge(string PisHuge)
	{
		// Grows the root to 2 and adds 70 to speed when the state decodes to 8686, saving the base
		// first; otherwise it returns to scale 1 and the saved base.
		if(FaLaoHuHang.JieFaLaoZheng(BianDaWDState) == 8686)//8686
		{
			//变大20帧
			transform.localScale = new Vector3(2f,2f,2f);

			OriSpeedBackUp = roadFollower.speedBackup;

			roadFollower.speed += 70;
			roadFollower.speedBackup = roadFollower.speed;
		}
		else 
		{
			transform.localScale = Vector3.one;

			roadFollower.speed = OriSpeedBackUp;
			roadFollower.speedBackup = OriSpeedBackUp;
		}
	}

	public string GetPlayisHugeState()
	{
		return BianDaWDState;
	}

	
	private float OriSpeedBackUp;
    private float OrigiSpeedBackUp;
    private bool iSNeedHuanYuanSpeed;

	public void AddSpeed(float Speed, float time)
	{
        // Saves the base, then shifts both speed and base by Speed; RestSpeed undoes it.
        OrigiSpeedBackUp = roadFollower.speedBackup;
        roadFollower.speed += Speed;
        roadFollower.speedBackup += Speed;
        iSNeedHuanYuanSpeed = true;
    }

	IEnumerator DelayRestSpeed(float Time)
	{
		yield return new WaitForSeconds(Time);
		RestSpeed();
	}

	public void RestSpeed()
	{
        if (iSNeedHuanYuanSpeed)
        {
            StopCoroutine("DelayRestSpeed");
            roadFollower.speed = OrigiSpeedBackUp;
            roadFollower.speedBackup = OrigiSpeedBackUp;
        }
    }

    /// <summary>
    /// True when AddSpeed lowered the base, for example 60 with −20 gives 40, below 60.
    /// </summary>
    public bool isSlowDownState()
    {
        if (iSNeedHuanYuanSpeed && OrigiSpeedBackUp > roadFollower.speedBackup)
        {
            return true;
        }

        return false;
    }

	private float OrigeJumpUpHeight;
    private bool NeedHuanYuanGaoDu;

    public void SetPlayerJumpHeigh(float PjumpUpHeight, float time)
	{
		// Saves the current height so HuanYuanJumpHeigh can restore it.
		OrigeJumpUpHeight = jumpUpHeight;
		jumpUpHeight = PjumpUpHeight;

        NeedHuanYuanGaoDu = true;
	}

	IEnumerator DelayRestJumpHeigh(float Time)
	{
		yield return new WaitForSeconds(Time);
		HuanYuanJumpHeigh();
	}

	public void HuanYuanJumpHeigh()
	{
        if (NeedHuanYuanGaoDu)
        {
            StopCoroutine("DelayRestJumpHeigh");
            jumpUpHeight = OrigeJumpUpHeight;
            NeedHuanYuanGaoDu = false;
        }
	}

	private float OrigejumpUpTime;
    private bool NeedHuanYuanJumpUpTime;

    public void SetPlayerJumpUpTime(float PjumpUpTime, float time)
	{
		// Saves the current jump time so HuanYuanJumpUpTime can restore it.
		OrigejumpUpTime = jumpUpTime;
		jumpUpTime = PjumpUpTime;
        NeedHuanYuanJumpUpTime = true;
	}

	IEnumerator DelayRestJumpUpTime(float Time)
	{
		yield return new WaitForSeconds(Time);
		HuanYuanJumpUpTime();
	}

	public void HuanYuanJumpUpTime()
	{
        if (NeedHuanYuanJumpUpTime)
        {
            StopCoroutine("DelayRestJumpHeigh");
            jumpUpTime = OrigejumpUpTime;
            NeedHuanYuanJumpUpTime = false;
        }
	}

	[SerializeField]
	private bool isFanXiang = false;//是否左右反向
	/// <summary>
	/// UserInput swaps left and right while this is on.
	/// </summary>
	public void SetPlayerisLeftRinghtFanXiang(bool PisFanXiang, float NeedTime)
	{
		isFanXiang = PisFanXiang;
	}

	IEnumerator DelayRestFanXiang(float Time)
	{
		yield return new WaitForSeconds(Time);
		HuanYuanLeftRinghtFanXiang();
	}

	public void HuanYuanLeftRinghtFanXiang()
	{
        StopCoroutine("DelayRestFanXiang");

        isFanXiang = false;
	}

	private Vector3 PlayerOrigScale;
	bool isNeedHuanYuan = false;
	/// <summary>
	/// 角色变大
	/// </summary>
	/// <param name="ScaleXishu"></param>
	public void SetPlayerScale(float ScaleXishu, float Time)
	{
		// Scales the avatar and saves its previous scale for HuanYuanPlayerScale.
		PlayerOrigScale = (m_trsfSelf.GetChild(3)).localScale;
        (m_trsfSelf.GetChild(3)).localScale = Vector3.one * ScaleXishu;

        isNeedHuanYuan = true;
	}

	IEnumerator DelayRestScale(float Time)
	{
		yield return new WaitForSeconds(Time);
		HuanYuanPlayerScale();
	}

	public void HuanYuanPlayerScale()
	{
        if (isNeedHuanYuan)
        {
            StopCoroutine("DelayRestScale");
            (m_trsfSelf.GetChild(3)).localScale = PlayerOrigScale;
            isNeedHuanYuan = false;
        }
	}

    Action RealPauseGameDo;

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void StatPuaseGame(Action actionDo = null)
    {
        // Slows Time.timeScale to 0 over 2 s. SetUpdate(true) runs the tween on unscaled time, so
        // it keeps going as the scale reaches 0. RealPauseGame then finishes the pause.
        ScreenshotTool.SetCanAutoPopupShareWindow(false);
        RealPauseGameDo = actionDo;//
        isControl = false;
        ingamedatamanager.SetisXiaoXiongDuiHuaPuaseCombTime(true);
        SetIntroType(-1);
        jinxSpeedManager.OnRollAcceleratorEndImmediately();
        roadFollower.speed = inTriggerSpeed;
        DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 0, (TweenPauseSpeedTime)).OnComplete(RealPauseGame).SetUpdate(true).SetEase(Ease.Linear);
    }

    void RealPauseGame()
    {
        // Time scale returns to 1, and the pause is held by the flags and paused movement instead.
        Time.timeScale = 1.0f;
        GameBattleManager.instance.HidePauseBth();
        PauseGame();
        BrireRel.SingleTon<BuffManager>.ShareSingleTon.SetBuffisPause(true);
        basicMovement.PauseMove();
        animationPlayer.setIsPause(true);
        // Runs the action that was passed to StatPuaseGame, if any.
        RealPauseGameDo?.Invoke();
    }

    private bool isSavePointCanTweenSpeed = true;
    public bool GetPassSavePointCanDoTweenSpeed()
    {
        return isSavePointCanTweenSpeed;
    }

    bool isPauseNew = false;
    public bool GetPlayerHuanManJianSu()
    {
        return isPauseNew;
    }

    /// <summary>
    /// 恢复游戏
    /// </summary>
    public void ReduceGame()
    {
        // Undoes StatPuaseGame and restores base speed; the combo timer pause lifts 0.5 s later.
        GameBattleManager.instance.ShowPauseBth();
        ScreenshotTool.SetCanAutoPopupShareWindow(true);
        isControl = true;
        SetIntroType(-1);
        ReturnGame();
        BrireRel.SingleTon<BuffManager>.ShareSingleTon.SetBuffisPause(false);
        basicMovement.ReStartMove();
        animationPlayer.setIsPause(false);
        roadFollower.speed = roadFollower.speedBackup;
        StopCoroutine("DelayRefuseComboJiShi");
        StartCoroutine(DelayRefuseComboJiShi());
    }

    IEnumerator DelayRefuseComboJiShi()
    {
        yield return new WaitForSeconds(0.5f);
        ingamedatamanager.SetisXiaoXiongDuiHuaPuaseCombTime(false);
    }
    /// <summary>
    /// Road z at the last length refresh; progress is measured from here.
    /// </summary>
    private float lastTotalDistance = 0;

    public static float GetPlayerAddSpeed()
    {
        return XiHuaJiasuDu;
    }
	public float GetCurPlayerLevelSpeed()
	{
		return JinxServiceFactory.SharedJinxServiceFactory().GetLevelMapConfiguration().GetStartSpeed();
	}

    public void RefreshMonsterBlood()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Monster_RefreshLife);
    }




    /// <summary>
    /// 角色死亡次数更新
    /// </summary>
    void UpdateBattleDieInfoForFlurry(int DieTimes,DIEWAY PDieWay,int PBaiFenBI)
    {
        // Sends death info to each statistics bucket whose first-run, second-run or easy-travel
        // condition holds.
        if(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisFirstTimeStartGame()&&!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeStartGame())
        {
            FlurryStatisticsGame.Guide_FirstFreeBattleDieInfo(DieTimes,PDieWay,PBaiFenBI,JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode());
        }

        if(FlurryStatisticsGame.isSecondTimePlayGame)
        {
            FlurryStatisticsGame.Guide_SecondFreeBattleDieInfo(DieTimes,PDieWay,PBaiFenBI,JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode());

        }

        if(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeStartGame()&&JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GettISFirstTimeClickEasyTravelGame())
        {
            FlurryStatisticsGame.Guide_FreeBattleDieInfo(DieTimes,PDieWay,PBaiFenBI,JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode());
        }
    }


    Vector3 addUpdatePlayerVector = new Vector3(0, 0.02f, -0.008f);
    Vector3 m_trsfSelfLoction;
    Vector3 avatarLoction;


    //视频录制
    public void PlayerScaleForVideo()
    {
        // Finds the avatar and particle children by name.
        transform.Find("3-avatar").localScale = Vector3.one * 1.3f;
        transform.Find("4-particle").localScale = Vector3.one * 1.3f;
    }

    //染色体玩法进度表现
    public bool GetISDaGuide()
    {
        return isInTotal;
    }

    /// <summary>
    /// In fever, progress is z over the fever length. Otherwise it is the distance since the last
    /// refresh over the level length; z 1500 with base 450 and length 2100 gives 0.5.
    /// </summary>
    public float GetCurLevelJinDuBaiFenbi()
    {
        if (isFever)
        {
            return transform.parent.localPosition.z / currentFeverLevelTotalLength;
        }
        return (transform.parent.localPosition.z - lastTotalDistance) / currentLevelTotalLength;
    }

    /// <summary>
    /// DARK and CHUNJIE modes use the level-model length; progress then counts from the current z.
    /// </summary>
    public void RefreshCurLevelTotalLenth()
    {
        currentLevelTotalLength = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevelLength();
        if (CurGamePlayMode == GAMEPLAYMODE.DARK || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE)
        {
            currentLevelTotalLength = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevelLengthForLevelModel();
        }
        lastTotalDistance = transform.parent.localPosition.z;
    }

    /// <summary>
    /// Same length rules, but progress counts from 0.
    /// </summary>
    public void IniteCurLevelTotalLenth()
    {
        currentLevelTotalLength = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevelLength();
        if (CurGamePlayMode == GAMEPLAYMODE.DARK || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE)
        {
            currentLevelTotalLength = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevelLengthForLevelModel();
        }
        lastTotalDistance = 0;
    }

    public PlayerAttackStatus GetPlayerAttackState()
    {
        return playerAttackStatus;
    }

    /// <summary>
    /// 自动打怪
    /// </summary>
    public void UseZiDongAttactMonster(float ChiXuTimes)
    {
        // Removing a running buff first restores its saved speed, so the saved base is never the
        // boosted one. Base 60 becomes 80.
        if (curDelayReoveZiDongAttactMonster != null)
        {
            RemoveZiDongAttactMonster();
        }
        isZiDongDaGuai = true;
        isZiDongRun = true;
        InputManager.isBanControl = true;
        CurBackSpeedBeforZiDongDaGuai = roadFollower.speedBackup;
        roadFollower.speed = CurBackSpeedBeforZiDongDaGuai + 20f;
        roadFollower.speedBackup = roadFollower.speed;
        particleActiveManager.ShowZiDongDaGuaiPartical();
        GuaiDBSi = FaLaoHuHang.JiaFaLao(824);
        curDelayReoveZiDongAttactMonster = StartCoroutine(DelayRemoveZiDongAttactMonste(ChiXuTimes));
    }

    IEnumerator DelayRemoveZiDongAttactMonste(float Time)
    {
        yield return new WaitForSeconds(Time);
        RemoveZiDongAttactMonster();
    }

    /// <summary>
    /// Restores speed and control only if the buff was on; the particle is hidden in every case.
    /// </summary>
    public void RemoveZiDongAttactMonster()
    {
        if (curDelayReoveZiDongAttactMonster != null)
        {
            StopCoroutine(curDelayReoveZiDongAttactMonster);
        }
        particleActiveManager.HideZiDongDaGuaiPartical();
        if (isZiDongDaGuai)
        {
            isZiDongDaGuai = false;
            isZiDongRun = false;
            InputManager.isBanControl = false;
            roadFollower.speedBackup = CurBackSpeedBeforZiDongDaGuai;
            roadFollower.speed = roadFollower.speedBackup;
            curDelayReoveZiDongAttactMonster = null;
            GuaiDBSi = FaLaoHuHang.JiaFaLao(0);
        }
    }

    /// <summary>
    /// 金身
    /// </summary>
    public void UseJinShen(float ChiXuTimes)
    {
        // Restarts the timer if it is already running, so the buff lasts ChiXuTimes from the last
        // call.
        Debug.Log("(curDelayRemoveJinShen != null====" + (curDelayRemoveJinShen != null).ToString());
        if (curDelayRemoveJinShen != null)
        {
            RemoveJinShen();
        }
        Debug.Log("UseJinShen====");
        isJinShen = true;
        particleActiveManager.ShowJinShenPartical();
        curDelayRemoveJinShen = StartCoroutine(DelayRemoveJinShen(ChiXuTimes));
    }

    IEnumerator DelayRemoveJinShen(float Time)
    {
        yield return new WaitForSeconds(Time);
        RemoveJinShen();
    }

    public void RemoveJinShen()
    {
        if (curDelayRemoveJinShen != null)
        {
            StopCoroutine(curDelayRemoveJinShen);
        }
        particleActiveManager.HideJinShenPartical();
        if (isJinShen)
        {
            curDelayRemoveJinShen = null;
            isJinShen = false;
            Debug.Log("isJinShen====");
        }
    }

    /// <summary>
    /// Second version of the same timed buff, with its own flag and particle.
    /// </summary>
    public void UseJinShen2(float ChiXuTimes)
    {
        if (curDelayRemoveJinShen2 != null)
        {
            RemoveJinShen2();
        }
        isJinShen2 = true;
        particleActiveManager.ShowJinShen2Partical();
        curDelayRemoveJinShen2 = StartCoroutine(DelayRemoveJinShen2(ChiXuTimes));
    }

    IEnumerator DelayRemoveJinShen2(float Time)
    {
        yield return new WaitForSeconds(Time);
        RemoveJinShen2();
    }

    public void RemoveJinShen2()
    {
        if (curDelayRemoveJinShen2 != null)
        {
            StopCoroutine(curDelayRemoveJinShen2);
        }
        particleActiveManager.HideJinShen2Partical();
        if (isJinShen2)
        {
            curDelayRemoveJinShen2 = null;
            isJinShen2 = false;
        }
    }

    /// <summary>
    /// Third version; an existing timer is stopped before removal.
    /// </summary>
    public void UseJinShen3(float ChiXuTimes)
    {
        if (curDelayRemoveJinShen3 != null)
        {
            StopCoroutine(curDelayRemoveJinShen3);
            RemoveJinShen3();
        }
        isJinShen3 = true;
        particleActiveManager.ShowJinShen3Partical();
        curDelayRemoveJinShen3 = StartCoroutine(DelayRemoveJinShen3(ChiXuTimes));
    }

    IEnumerator DelayRemoveJinShen3(float Time)
    {
        yield return new WaitForSeconds(Time);
        RemoveJinShen3();
    }

    public void RemoveJinShen3()
    {
        if (curDelayRemoveJinShen3 != null)
        {
            StopCoroutine(curDelayRemoveJinShen3);
        }
        particleActiveManager.HideJinShen3Partical();
        if (isJinShen3)
        {
            curDelayRemoveJinShen3 = null;
            isJinShen3 = false;
        }
    }

    /// <summary>
    /// 角色变大
    /// </summary>
    public void UsePlayerHuge(float BigXiShu, float ChiXuTimes)
    {
        // Scales both the avatar (child 3) and particle (child 4); RemovePlayerHuge returns both
        // to scale 1.
        if (curDelayRemoveHUGE != null)
        {
            RemovePlayerHuge();
        }
        isHuge = true;
        PlayerOrigScale = m_trsfSelf.GetChild(3).localScale;
        m_trsfSelf.GetChild(3).localScale = Vector3.one * BigXiShu;
        m_trsfSelf.GetChild(4).localScale = Vector3.one * BigXiShu;
        particleActiveManager.ShowBianDaPartical();
        curDelayRemoveHUGE = StartCoroutine(DelayRemovePlayerHuge(ChiXuTimes));
    }

    IEnumerator DelayRemovePlayerHuge(float Time)
    {
        yield return new WaitForSeconds(Time);
        RemovePlayerHuge();
    }

    public void RemovePlayerHuge()
    {
        if (curDelayRemoveHUGE != null)
        {
            StopCoroutine(curDelayRemoveHUGE);
        }
        particleActiveManager.HideBianDaPartical();
        if (isHuge)
        {
            isHuge = false;
            PlayerOrigScale = m_trsfSelf.GetChild(3).localScale;
            m_trsfSelf.GetChild(3).localScale = Vector3.one;
            m_trsfSelf.GetChild(4).localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Keeps the given transform's y at the negative of the player's height: the local y above 1 in
    /// fever, or BasicMovement's total Y move otherwise. In fever at height 4 this gives -3.
    /// </summary>
    public static void UpdateAoeKeepDown(Transform transform)
    {
        Player player = sharedPlayer();
        if (player != null)
        {
            if (player.isFever)
            {
                transform.localPosition = new Vector3(0, -(player.transform.localPosition.y - 1f), 0);
                return;
            }
            transform.localPosition = new Vector3(0, -player.basicMovement.GetTotalYMove(), 0);
        }
    }



    /// <summary>
    /// Time scale used for the slow-motion death.
    /// </summary>
    float DieTimeScale = 0.25f;




    float feverEndRate = 1f;

    // Time to slow down before enter fever mode
    public float feverClocleScaleDelayTime = 0.4f;

    /// <summary>
    /// Height bands for TreadLaserDetection: above 5 an AOE dive, from 2 up to 5 a pitch-down
    /// check.
    /// </summary>
    float impactHeight = 5f;
    float airPitchdown = 2f;
    /// <summary>
    /// Extra height and distance added when jumping at a flying target.
    /// </summary>
    float attackMonsterJumpTargetHeight = 6f;
    float attackMonsterJumpTargetDist = 6f;

    /// <summary>
    /// Default jump height and duration; the buff setters change them and save the old values.
    /// </summary>
    public float jumpUpHeight = 4.2f;
    public float jumpUpTime = 0.4f;

    /// <summary>
    /// Seconds for a normal lane change; attack turns are compared against it.
    /// </summary>
    public float leftRightTime = 0.16f;

    // last recover operation key
    int recoverLastOperateIndex = -1;

    public float feverIntensity = 1f;
    public float swimUpHeight = 4.5f;
    public bool isReadyTread = false;
    public bool isInCheckPoint;

    public bool beAttacking = false;
    public bool beMonsterAttackToClimb = false;
    public CameraManager cameraManager;
    public float enterFeverZPosition;

    public bool alive = true;
    public LeftRightStatus leftRightStatus = LeftRightStatus.MIDDLE;

    //死亡时间计算
    public float deathRushDuration = -1f;

    public bool isInPreGameToolPage = true;

    public float swimDownTransitionTime = 0.1f;
    public float swimDownHeight = -0.4f;

    public float leftRightDuration = -1f;

    /// <summary>
    /// Multiplies frame time in Update; 0 freezes play and blocks input.
    /// </summary>
    public float clockScale = 1f;

    //上墙爬墙的参数
    public float climbHeight = 6f;
    /// <summary>
    /// Init replaces this with 3 plus the climb skill bonus.
    /// </summary>
    public float climbTime = 2f;
    /// <summary>
    /// Wall length kept back from the end when measuring a climb.
    /// </summary>
    [SerializeField]
    public float wallEndLength = 2.5f;

    public float afterAttackHangTime = 0.6f;
    public float afterJumpAttackHangTime = 0.6f;

    /// <summary>
    /// True once the player has pushed away from a wall, which turns a repeat climb press into a
    /// bump.
    /// </summary>
    bool isLeaveWall = true;

    public string RealCurrectLevelName = "";
    /// <summary>
    /// Frames skipped before sampling, then frames averaged.
    /// </summary>
    float dtBeginSample = 200;
    float dtTotalSample = 200;

    /// <summary>
    /// Height above ground beyond which sideways input uses the airborne search.
    /// </summary>
    float jumpingHeightThreshold = 1f;

    /// <summary>
    /// Length of the current invincibility, set by InvincibleStart.
    /// </summary>
    float invincibleTotalTime = 5f;


    float playerRisingDuration = -1f;

    float localYDuration = -1f;

    /// <summary>
    /// -1 means no intro prompt; otherwise the input code the player is being asked for.
    /// </summary>
    float introType = -1f;
    /// <summary>
    /// Last non-negative input, used by canTurnLeftRight's repeated-press test.
    /// </summary>
    int lastUserInput = -1;
    int userInput = -1;
    int userInputLeftRigth = -1;

    float topCoinPitchDuraiton = -1f;

    /// <summary>
    /// SetCanSwimDown toggles it; when false, rolls and dives are skipped.
    /// </summary>
    bool canSwimDown = true;
    /// <summary>
    /// -1 means no climb retry is queued; the jump searches write 0 for left and 1 for right.
    /// </summary>
    [HideInInspector]
    public int readyTryClimb = -1;
}
