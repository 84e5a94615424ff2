/*
 * Runs one pooled road enemy through its whole life. Awake, Start and Reset find child objects by
 * fixed child index, pick its blood from config and work out trigger distances and back-move times
 * from the player's speed. After that, Update runs a per-frame state machine held in mosterState,
 * with idle, advance, warning, attack, knock-back, scare-run and die states, chosen by the z
 * distance to the player. Hits from the player, tools and notifications all enter through
 * MonsterBackMove, which starts BasicMovement, sideways turns and jumps; Update then ends each
 * move when a timer or a road proportion reaches its target. MonsterDie pays out score, energy and
 * loot once, hides the model and returns the object to the ObjectPool, and Reset clears the
 * per-life state for the next use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class Monster : MonoBehaviour
{
    /// <summary>
    /// backA and backB set the hit-back length in Reset as 36 * backA + backB; with the defaults
    /// that is 36 * 0.666 + 1.333 = 25.309.
    /// </summary>
    public float backA = 0.666f;

    public float backB = 1.333f;

    /// <summary>
    /// Fraction of backDieTime after which Update ends a DIEBACK move. With 0.6 and a backDieTime
    /// of 0.6 s, the monster dies after 0.36 s. Only at exactly 1 does Update first snap the
    /// monster to the die destination on the road.
    /// </summary>
    public float backDieTimeRatio = 0.6f;

    /// <summary>
    /// The same fraction as backDieTimeRatio, used for the TREADDIEBACK branch of Update against
    /// backTreadDieTime.
    /// </summary>
    public float backTreadDieTimeRatio = 0.6f;

    /// <summary>
    /// Z distance at which a warning monster locks its attack trigger through SelectTriggerRange.
    /// Reset copies unlockLookAtPlayerDistanceAOffSet into it, so the inspector value is
    /// overwritten on every reuse.
    /// </summary>
    [HideInInspector]
    public float unlockLookAtPlayerDistanceA;

    /// <summary>
    /// Lifetime handed to the particle manager for the die and disappear effects.
    /// </summary>
    [HideInInspector]
    public float resetMonsterDieParticleTime = 0.35f;

    /// <summary>
    /// Cached handles for the shared "Root_Monster" object, filled lazily by the properties below.
    /// </summary>
    private GameObject _gobjRootMonster;

    private Transform _trsfRootMonster;

    public bool isSpecialMonster;

    public bool isHuoQiu;

    private Transform _trsfSelf;

    /// <summary>
    /// Current behaviour state. Update, the stop-move methods and the distance checks read and
    /// write it; most transitions also start the matching animation on monsterAnimationController.
    /// </summary>
    public MonsterState mosterState;

    /// <summary>
    /// Push direction of the last hit, set through SetBackDirection. Its x picks a left or right
    /// lane turn in MonsterBackMove, and its z picks the bomb die direction; values beyond ±0.5
    /// count.
    /// </summary>
    [HideInInspector]
    public Vector3 backDirection;

    /// <summary>
    /// How far ahead on z the model starts before stepping back to its spawn spot. At 0 or below,
    /// no advance move happens and the advance trigger distance is fixed at 60.
    /// </summary>
    public float advanceDistance;

    /// <summary>
    /// Road distance of a plain hit-back, derived in Reset from backA and backB.
    /// </summary>
    [HideInInspector]
    public float backDistance;

    public float backAttackDistance;

    public float backDieDistance;

    public float backTreadDieDistance;

    [HideInInspector]
    public float backScareDistance;

    /// <summary>
    /// Durations, each equal to a back or advance distance divided by its z velocity, computed in
    /// Reset. A zero velocity in the inspector gives an infinite or NaN time.
    /// </summary>
    protected float advanceTime;

    protected float backTime;

    [HideInInspector]
    public float backScareTime;

    protected float backAttackTime;

    protected float backDieTime;

    protected float backTreadDieTime;

    /// <summary>
    /// Visual variants that MonsterXingXiangContral switches on and off to match
    /// CurMonsterXingXiang and the battle mode.
    /// </summary>
    [SerializeField]
    private GameObject CjTou;

    [SerializeField]
    private GameObject Xiong;

    [SerializeField]
    private GameObject Guai;

    [SerializeField]
    private GameObject GuaiTou;

    [SerializeField]
    private GameObject GoodSnowMan;

    [SerializeField]
    private GameObject BadSnowMan;

    [SerializeField]
    private GameObject GoodEffect;

    [SerializeField]
    private GameObject BadEffect;

    /// <summary>
    /// Reassigned in Reset from child 2 / child 1 of the root, so any inspector value only lasts
    /// until the first Reset.
    /// </summary>
    public GameObject Shadow;

    public BasicMovement MonsterbasicMovement;

    public GameObject centralPivotModel;

    /// <summary>
    /// Strings from MD5Ex.encrypt of the matching blood value. The blood property getters compare
    /// against them, so the backing floats may only change through the property setters.
    /// </summary>
    private string _md5_monsterBlood = "";

    [HideInInspector]
    private string _md5_monsterTotalBlood = "";

    /// <summary>
    /// Cleared once an advance starts, so MonsterAdvanceMove fires at most once per life unless
    /// LetAllMonsterIdel or Reset sets it again.
    /// </summary>
    protected bool canAdvancing = true;

    [HideInInspector]
    private VwFabs4TriggerMonsterZhunxin MZhunxin;

    [HideInInspector]
    private VwFabs4TriggerGuidTips JianTouGuideTips;

    [HideInInspector]
    private BoxCollider zhunxinBoxCollider;

    [HideInInspector]
    private BoxCollider JianTouGuideTipsBoxCollider;

    /// <summary>
    /// The first damage in a life uses the player's current ATK, and every later hit removes
    /// exactly 1; see SetMonsterBlood.
    /// </summary>
    [HideInInspector]
    public bool isFirstBeAttack = true;

    public RoadFollower Monsterroadfollower;

    /// <summary>
    /// Which skin the monster shows. Only Monster counts toward kill KPIs and shows the CjTou
    /// object; Xiong and the snowmen turn score into time through GetMonsterFinalScore.
    /// </summary>
    private MonsterXingXiangType CurMonsterXingXiang = MonsterXingXiangType.Monster;

    /// <summary>
    /// Decides whether a kill adds score in MonsterDie or changes battle time and currency in
    /// GetMonsterFinalScore.
    /// </summary>
    private ScoreType CurAddScorType = ScoreType.Score;

    [HideInInspector]
    public float showLifeBarDistance = 45f;

    /// <summary>
    /// Per-state elapsed-time accumulators. Each begins at zero when its move starts and grows by
    /// Player.dt in Update.
    /// </summary>
    protected float advanceTotalTime;

    protected float backTotalTime;

    /// <summary>
    /// Road destinations returned by Monsterroadfollower.GetDestinationZpropotionPath when a back
    /// move starts. Update compares the follower's proportion against them to end the move.
    /// </summary>
    private DestinationData backZpoportion;

    protected float backScareTotalTime;

    private DestinationData backScareZpoportion;

    protected float backAttackTotalTime;

    private DestinationData backAttackZpoportion;

    protected float backDieTotalTime;

    protected float backTreadDieTotalTime;

    public float advanceVelcityZ;

    public float backVelcityZ;

    [HideInInspector]
    public float backScareVelcityZ;

    public float backAttackVelcityZ;

    public float backDieVelcityZ;

    private DestinationData backDieZpoportion;

    public float backTreadDieVelcityZ;

    private DestinationData backTreadDieZpoportion;

    public float hitBackJumpHeight;

    [HideInInspector]
    public float hitScareBackJumpHeight;

    public float attackBackJumpHeight;

    public float dieBackJumpHeight;

    public float treadDieBackJumpHeight;

    /// <summary>
    /// Z distance to the player at which an idle monster starts its advance. Derived in Reset from
    /// advanceDistance, player speed and advanceVelcityZ, plus 20.
    /// </summary>
    private float advanceTriggerDistance;

    /// <summary>
    /// Upper z distance for the warning state, computed in Reset as rayCastLength + playerSpeed /
    /// warningOffSet.
    /// </summary>
    protected float warningTriggerDistance;

    /// <summary>
    /// Scales player speed into playAttackAnimationDistance: speed * ratio + 1. At speed 30 and 0.2
    /// this gives 7.
    /// </summary>
    public float montserPlayAttackAnimationDisRatio = 0.2f;

    public float bombToolTotleTime = 1f;

    public float monsterRunTime = 1f;

    public float unlockLookAtPlayerDistanceAOffSet = 1f;

    /// <summary>
    /// In BuLang and GoodBadBuLang modes, the reskin type is rolled once at 70 and the reskin is
    /// applied from 50 onward; see Update.
    /// </summary>
    private float ChangeXiongDistance = 50f;

    private float ChangeXiongWarnDistance = 70f;

    /// <summary>
    /// Set in Start and RestMonster for the BuLang modes, and cleared after the one
    /// CheckMonsterType roll.
    /// </summary>
    private bool CanChangeXiong;

    /// <summary>
    /// Backing floats for the checked blood properties. Write them only through monsterBlood and
    /// monsterTotalBlood so the stored strings stay in step.
    /// </summary>
    private float _monsterBlood;

    private float _monsterTotalBlood;

    public bool isLookAtPlayer;

    /// <summary>
    /// Last model position with positive z, kept by HideMonster and ferverMontserDisaper.
    /// GetPosition returns it once the object has been parked at negative z.
    /// </summary>
    public Vector3 diePosition = Vector3.zero;

    [HideInInspector]
    public MonsterLifeBar monsterLifeBar;

    /// <summary>
    /// Makes MonsterDieMoveDo grant kill energy at most once per life.
    /// </summary>
    private bool isAddKillEnergy;

    /// <summary>
    /// Combo multiplier handed to AddScoreByKillMonster. It is kept between 1 and 2 by
    /// ClearPerfectAttackMutiple and AddPerfectAttackCount.
    /// </summary>
    [HideInInspector]
    public int perfectComboCount = 1;

    /// <summary>
    /// Ensures only one of MonsterDieMoveDo and MonsterDie adds the kill score.
    /// </summary>
    private bool isAddScoreByKillMonster;

    /// <summary>
    /// Speed for scare runs and the base of the turn timings: offSet + playerSpeed, set in Reset.
    /// With speed 30 and offSet 50 it is 80.
    /// </summary>
    [HideInInspector]
    public float monsterRunVelcity;

    protected float monsterRunTotalTime;

    public float offSet = 50f;

    [HideInInspector]
    public AutoTurnerRayCast autoTurnerRayCast;

    public bool isTurning;

    [HideInInspector]
    public float distanceWithPlayer;

    /// <summary>
    /// Bounds of the random x/y offset of the die particle around the model.
    /// </summary>
    public float lowX = -3f;

    public float upX = 3f;

    public float lowY = -3f;

    public float upY = 3f;

    /// <summary>
    /// Lanes to cross sideways on a DIEBACK with a strong x push. At 0, no lane change is made.
    /// </summary>
    public int landCount;

    /// <summary>
    /// Colliders on children 0, 2 and 1 of modelContainer. Names starting with BaseE_N_C have no
    /// monster-against-monster trigger, so every use of MonsterAttackMonsterTrigger outside the
    /// state branches is guarded by that name check.
    /// </summary>
    protected BoxCollider attackTrigger;

    protected BoxCollider monsterTrigger;

    protected BoxCollider MonsterAttackMonsterTrigger;

    /// <summary>
    /// Child 0 of the root, which holds BasicMovement and moves along the road. centralPivot is
    /// child 2 and carries the visible model, shadow and life bar.
    /// </summary>
    protected GameObject modelContainer;

    protected GameObject centralPivot;

    protected GameObject partical;

    /// <summary>
    /// True while the player is within perfectDist. SetIsPerfectAttack turns it into
    /// isPerfectAttack at hit time.
    /// </summary>
    private bool isPerfectStatus;

    [HideInInspector]
    public bool isPerfectAttack;

    public bool isRuning;

    /// <summary>
    /// Local z of centralPivot before Reset pushes it forward by advanceDistance. The advance move
    /// ends there.
    /// </summary>
    private float originChildLocalPostionZ;

    public bool isDie;

    public Color monsterOriginOutlineColor;

    protected float rayCastLength;

    public float playerSpeed;

    /// <summary>
    /// True once the advance move has finished. From then on Update lets centralPivot copy
    /// modelContainer's whole local position instead of keeping its own z.
    /// </summary>
    private bool isAdvanced;

    private const float WaringDistancePlaySpeedBili = 1f;

    public Color monsterPerctAttackColor = Color.green;

    /// <summary>
    /// Below this z distance a warning monster switches to attacking.
    /// </summary>
    protected float playAttackAnimationDistance;

    /// <summary>
    /// Attack trigger shapes picked by SelectTriggerRange: forward when the monster shares the
    /// player's lane, side otherwise.
    /// </summary>
    public Vector3 attackTriggerforwardSize = new Vector3(0f, 0f, 0f);

    public Vector3 attackTriggerforwardCenter = new Vector3(0f, 0f, 0f);

    public Vector3 attackTriggerSideSize = new Vector3(0f, 0f, 0f);

    public Vector3 attackTriggerSideCenter = new Vector3(0f, 0f, 0f);

    protected Player playerScript;

    protected ToolManager ToolScripts;

    protected GameStatisticsService GameStatisticsServiceScripts;

    protected INewbieGuideService NewbieGuideServiceScripts;

    /// <summary>
    /// Divisor of player speed in warningTriggerDistance; a smaller value widens the warning zone.
    /// </summary>
    public float warningOffSet = 5f;

    /// <summary>
    /// Allowed y band, relative to the player, for being chained by the electric knife.
    /// </summary>
    public float electricRangYUpLength = 9f;

    public float electricRangYDownLenght = -9f;

    [HideInInspector]
    public MonsterAnimationController monsterAnimationController;

    [HideInInspector]
    public BasicLeftRigthMovement basicLeftRigthMovement;

    /// <summary>
    /// Starting sideways offset; Reset passes resetX / 3 as the lane index, so 3 gives lane 1 and
    /// -3 gives lane -1.
    /// </summary>
    protected float resetX;

    public bool isfalldie;

    [HideInInspector]
    public bool canAttackedByPlayer = true;

    protected MonsterBasicMovementStrategy monsterBasicMovementStrategy;

    /// <summary>
    /// Scratch holder for positions that Update reads back from the road when it snaps a finished
    /// back move to its destination.
    /// </summary>
    private PositionAndRotation pr;

    private float MonsterCurrentProportion;

    private Path MonsterdestinationPath;

    private Path MonsterroadFollowerPath;

    private float MonsterBackdestination;

    /// <summary>
    /// Perfect-hit distance without and with the attack-accuracy tool. Start raises the normal one
    /// to 13 for names starting with E_N_H.
    /// </summary>
    private float normalPerfectAttackRatio = 8f;

    private float usingToolPerfectAttackRatio = 12f;

    /// <summary>
    /// Shrink tween started on death. It is killed before a new one starts so two tweens never
    /// fight over the scale.
    /// </summary>
    private DG.Tweening.Tweener MonsterDieTweenScal;

    /// <summary>
    /// Model scale taken in Awake and restored in Reset, undoing the die shrink to 0.6.
    /// </summary>
    private Vector3 StartcentralPivotModelScale;

    /// <summary>
    /// Highest effect priority asked for this life: 1 for a DIEBACK, 2 for the shield kill. Only 3
    /// selects the electric particle in PlayDieParticle. Reset sets it back to -1.
    /// </summary>
    public int dieExplosionEeffectsPriority = -1;

    /// <summary>
    /// Threshold that CheckIsPerfect recomputes every frame. The field value is replaced before
    /// use.
    /// </summary>
    private float perfectDist = 25f;

    /// <summary>
    /// Kill type reported to KillMonsterKPIChange by the no-argument overload; -1 after Reset.
    /// </summary>
    public int killState_KillType = -1;

    [HideInInspector]
    public bool isShowModel = true;

    /// <summary>
    /// Road proportion from the previous frame. A drop of more than 0.6 tells Update that the
    /// follower wrapped onto the next path segment.
    /// </summary>
    [HideInInspector]
    public float lastProportion;

    /// <summary>
    /// 1 after a hit-back or scare-back and 2 after an attack-back. Update fires a combo when a
    /// monster in state 2 falls to its death.
    /// </summary>
    [HideInInspector]
    public int lastState;

    public bool isAlreadySelectColider;

    /// <summary>
    /// Set when the happy animation arrives during a move. The move's stop method plays it and
    /// returns to IDEL instead of the usual follow-up.
    /// </summary>
    [HideInInspector]
    public bool needPlayHappy;

    public bool isSuperjumping;

    /// <summary>
    /// Remembers whether the last back move came from another monster, and beforByMonsterHitState
    /// stores the state held before such a hit.
    /// </summary>
    protected bool isByOtherMonsterTouch;

    [HideInInspector]
    public int isCallUp;

    [HideInInspector]
    public MonsterState beforByMonsterHitState;

    public SuperJumpManagerNew superJumpManager;

    private MonsterBasicMovementListener monsterBasicMovementListener;

    public bool isBeCallUp;

    /// <summary>
    /// Cached result of GetMonsterATK, which recomputes it from the play mode on every call.
    /// </summary>
    private int MonsterATK = 1;

    /// <summary>
    /// Once set, ChangeWenHaoBox, ChangeBuffBox and ChangeBaZi skip their roll. isZhaoHuan marks
    /// that a roll already happened; isFaShiZhaoHuan is set from outside through
    /// SetISFaShiZhaoHuan.
    /// </summary>
    private bool isZhaoHuan;

    private bool isFaShiZhaoHuan;

    /// <summary>
    /// Score multiplier from the play mode: 0.5 in EASYTTRAVEL, 2.5 in HELLTTRAVEL, 1 otherwise.
    /// </summary>
    private float BaseScorXishu = 1f;

    /// <summary>
    /// On death the model shrinks to 0.6 of its size over 0.2 s, and the ±45° tilt in
    /// RotateMonsterModle uses the same 0.2 s.
    /// </summary>
    private Vector3 DieTweenToScale = new Vector3(0.6f, 0.6f, 0.6f);

    private float DieNeedTweenTimes = 0.2f;

    /// <summary>
    /// Chance values out of 100 for the mode swaps. A roll Random.Range(0,100) &gt; 100 - value
    /// passes for value - 1 of the 100 results, so 70 passes 69 times in 100 and 100 passes 99
    /// times.
    /// </summary>
    private int ChuWenHaoXiangziGaiLv = 70;

    /// <summary>
    /// Static, so one buff box spawned by any monster blocks ChangeBuffBox for every monster until
    /// something outside clears the flag.
    /// </summary>
    public static bool CurLevelisChange;

    private int BuffBoxGaiLv = 70;

    private int JiantouGaiLv = 100;

    /// <summary>
    /// Makes GetMonsterCoin pay its coin sack once per life.
    /// </summary>
    private bool isGetQianDai;

    /// <summary>
    /// In WuSuoPu mode, the one ChangeBlueXinPian roll happens from this z distance inward and
    /// passes when Random.Range(0,100) &gt;= 50, that is 50 of 100 results.
    /// </summary>
    private float ChangeBlueXinPianDistance = 200f;

    private bool isChangeXinPian;

    private int BuLuXinPianGaiLv = 50;

    /// <summary>
    /// Finds the shared parent by name, or creates it if the scene has none, so spawned boxes and
    /// reset monsters always have a parent.
    /// </summary>
    protected GameObject gobjRootMonster
    {
        get
        {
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
    /// Caches the root's transform after the first lookup through gobjRootMonster.
    /// </summary>
    protected Transform trsfRootMonster
    {
        get
        {
            if (_trsfRootMonster == null)
            {
                _trsfRootMonster = gobjRootMonster.transform;
            }
            return _trsfRootMonster;
        }
    }

    /// <summary>
    /// Lazy cache of this object's transform. It stays null if the GameObject has already been
    /// destroyed.
    /// </summary>
    private Transform m_trsfSelf
    {
        get
        {
            if (_trsfSelf == null && (bool)gameObject)
            {
                _trsfSelf = gameObject.transform;
            }
            return _trsfSelf;
        }
    }

    /// <summary>
    /// Both services are fetched from the factory on every access, not cached.
    /// </summary>
    protected AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    protected NurseShopDataService nurseService => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();

    /// <summary>
    /// Every read recomputes the MD5Ex string and throws if it no longer matches the one stored by
    /// the setter, so the backing float must never be written directly.
    /// </summary>
    public float monsterBlood
    {
        get
        {
            if (!_md5_monsterBlood.Equals(MD5Ex.encrypt(_monsterBlood)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _monsterBlood;
        }
        set
        {
            _monsterBlood = value;
            _md5_monsterBlood = MD5Ex.encrypt(_monsterBlood);
        }
    }

    /// <summary>
    /// Same check-on-read scheme as monsterBlood, for the full blood used in scoring and the
    /// zhunxin check.
    /// </summary>
    public float monsterTotalBlood
    {
        get
        {
            if (!_md5_monsterTotalBlood.Equals(MD5Ex.encrypt(_monsterTotalBlood)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _monsterTotalBlood;
        }
        set
        {
            _monsterTotalBlood = value;
            _md5_monsterTotalBlood = MD5Ex.encrypt(_monsterTotalBlood);
        }
    }

    /// <summary>
    /// These read the current weapon audio key and the battle mode on every access.
    /// </summary>
    public static string WeaponAudioName => InGameDataManager.GetCurWeaponHitAudioKeyName();

    private static GameBattleMode CurBattleMode => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();

    /// <summary>
    /// Needs GameStatisticsServiceScripts, which Start and Reset assign. Calling it earlier throws.
    /// </summary>
    private GAMEPLAYMODE CurPlayMode => GameStatisticsServiceScripts.GetStartGameMode();

    /// <summary>
    /// Damage this monster deals, by mode: EASYTTRAVEL gives 1 and HELLTTRAVEL 3. Other modes give
    /// 1 while guide 0 has not happened and 2 after it.
    /// </summary>
    public int GetMonsterATK()
    {
        if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            MonsterATK = 1;
        }
        else if (CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL)
        {
            MonsterATK = 3;
        }
        else if (!NewbieGuideServiceScripts.IsGuideOccured(0))
        {
            MonsterATK = 1;
        }
        else
        {
            MonsterATK = 2;
        }
        return MonsterATK;
    }

    /// <summary>
    /// Runs before Start. It grabs the pivot and model by child index so the original model scale
    /// is captured before any die tween can shrink it.
    /// </summary>
    protected virtual void Awake()
    {
        // Observer for the life-refresh notification, registered once per object. The per-life
        // observers are added in AddNotifacation from Reset.
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Monster_RefreshLife);
        if (centralPivot == null)
        {
            // Relies on the prefab layout: child 0 is the model container, child 1 is hidden on
            // Reset, and child 2 is the central pivot whose first child is the model.
            centralPivot = m_trsfSelf.GetChild(2).gameObject;
        }
        if (centralPivotModel == null)
        {
            centralPivotModel = centralPivot.transform.GetChild(0).gameObject;
        }
        StartcentralPivotModelScale = centralPivotModel.transform.localScale;
        // Fills missing colliders and components and calls Resett on the animation controller, so
        // later Start and Reset code can use them.
        CheckObjectIsNull();
    }

    /// <summary>
    /// One-time setup: movement strategy, services, optional zhunxin and guide triggers, first skin
    /// and the score multiplier. Reset repeats most lookups because a pooled object may be reused
    /// without Start.
    /// </summary>
    private void Start()
    {
        // Only these two modes reskin monsters, so only they arm the one-time CheckMonsterType
        // roll in Update.
        if (CurBattleMode == GameBattleMode.BuLang || CurBattleMode == GameBattleMode.GoodBadBuLang)
        {
            CanChangeXiong = true;
        }
        // Reuses an existing strategy component, or adds one, and hands it to BasicMovement before
        // anything moves.
        monsterBasicMovementStrategy = gameObject.GetComponent<MonsterBasicMovementStrategy>();
        if (monsterBasicMovementStrategy == null)
        {
            monsterBasicMovementStrategy = gameObject.AddComponent<MonsterBasicMovementStrategy>();
        }
        if (MonsterbasicMovement == null)
        {
            MonsterbasicMovement = m_trsfSelf.GetChild(0).GetComponent<BasicMovement>();
        }
        if (Monsterroadfollower == null)
        {
            Monsterroadfollower = MonsterbasicMovement.roadFollower;
        }
        MonsterbasicMovement.SetBasicMovementStrategy(monsterBasicMovementStrategy);
        // Start sets both blood values from the config table, while Reset re-reads only the total
        // and refills the current blood when the total is not zero.
        monsterBlood = GetMonsterTotalBlood(base.transform.name);
        monsterTotalBlood = monsterBlood;
        // Names starting with E_N_H get a wider perfect-hit distance of 13 instead of 8.
        if (gameObject.name.StartsWith("E_N_H"))
        {
            normalPerfectAttackRatio = 13f;
        }
        if (playerScript == null)
        {
            playerScript = Player.sharedPlayer();
        }
        if (ToolScripts == null)
        {
            ToolScripts = ToolManager.sharedToolManager;
        }
        if (GameStatisticsServiceScripts == null)
        {
            GameStatisticsServiceScripts = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
        if (NewbieGuideServiceScripts == null)
        {
            NewbieGuideServiceScripts = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
        if (modelContainer == null)
        {
            modelContainer = m_trsfSelf.GetChild(0).gameObject;
        }
        if (centralPivot == null)
        {
            centralPivot = m_trsfSelf.GetChild(2).gameObject;
        }
        if (centralPivotModel == null)
        {
            centralPivotModel = centralPivot.transform.GetChild(0).gameObject;
        }
        // Names with these six prefixes have no zhunxin on child 7. For every other name the
        // zhunxin component and collider are read from child 7 of the model container.
        if (!base.name.StartsWith("E_N_H") && !base.name.StartsWith("E_F_F") && !base.name.StartsWith("E_F_N") && !base.name.StartsWith("BaseE_F") && !base.name.StartsWith("BaseE_N_H") && !base.name.StartsWith("BaseE_N_C"))
        {
            if (modelContainer.transform.GetChild(7).GetComponent<VwFabs4TriggerMonsterZhunxin>() != null)
            {
                MZhunxin = modelContainer.transform.GetChild(7).GetComponent<VwFabs4TriggerMonsterZhunxin>();
            }
            if (modelContainer.transform.GetChild(7).GetComponent<BoxCollider>() != null)
            {
                zhunxinBoxCollider = modelContainer.transform.GetChild(7).GetComponent<BoxCollider>();
            }
        }
        // Only names starting with E_N_N carry the guide tips object, on child 8.
        if (gameObject.name.StartsWith("E_N_N"))
        {
            if (modelContainer.transform.GetChild(8).GetComponent<VwFabs4TriggerGuidTips>() != null)
            {
                JianTouGuideTips = modelContainer.transform.GetChild(8).GetComponent<VwFabs4TriggerGuidTips>();
            }
            if (modelContainer.transform.GetChild(8).GetComponent<BoxCollider>() != null)
            {
                JianTouGuideTipsBoxCollider = modelContainer.transform.GetChild(8).GetComponent<BoxCollider>();
            }
        }
        // Before guide 0, CjTou is hidden. After it, CjTou shows only in CHUNJIE mode;
        // MonsterXingXiangContral later also allows CHUNJIE_LAST.
        if (CjTou != null)
        {
            if (!NewbieGuideServiceScripts.IsGuideOccured(0))
            {
                CjTou.SetActive(false);
            }
            else
            {
                CjTou.SetActive(CurPlayMode == GAMEPLAYMODE.CHUNJIE);
            }
        }
        // Every life starts as a plain Monster skin; CheckMonsterType may change that later.
        CurMonsterXingXiang = MonsterXingXiangType.Monster;
        MonsterXingXiangContral(CurMonsterXingXiang);
        if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            BaseScorXishu = 0.5f;
        }
        else if (CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL)
        {
            BaseScorXishu = 2.5f;
        }
        CurAddScorType = ScoreType.Score;
    }

    /// <summary>
    /// Rolls once per life whether an E_N_N monster turns special. Only BuLang and GoodBadBuLang
    /// have a branch. A monster on a road whose parent name contains "w1" or starts with
    /// "LM_RThin_Cube" never turns special, and a monster not on a special road stays plain.
    /// </summary>
    private void CheckMonsterType()
    {
        void CheckBuLang()
        {
            // BuLang: a RandomEx roll above 85 makes the monster a Xiong worth time instead of
            // score, if it is on a special road.
            if (RandomEx.ForLoopNext(0, 100) > 85)
            {
                if (MonsterbasicMovement.specialRoadPool != null && MonsterbasicMovement.specialRoadPool.Count > 0)
                {
                    string roadName = MonsterbasicMovement.specialRoadPool[0].GetComponent<BoxCollider>().gameObject.transform.parent.name;
                    // The road name is read from the parent of the first special road's
                    // BoxCollider, so specialRoadPool[0] must carry one.
                    if (roadName.Contains("w1") || roadName.StartsWith("LM_RThin_Cube"))
                    {
                        isSpecialMonster = false;
                        return;
                    }
                    CurMonsterXingXiang = MonsterXingXiangType.Xiong;
                    CurAddScorType = ScoreType.Time;
                    isSpecialMonster = true;
                }
                return;
            }
            isSpecialMonster = false;
        }

        void CheckSnowman()
        {
            // GoodBadBuLang: a roll of 60 or more allows a swap; a second roll above 50 picks
            // BadSnowMan, otherwise GoodSnowMan. Both switch scoring to time.
            if (RandomEx.ForLoopNext(0, 100) >= 60)
            {
                if (MonsterbasicMovement.specialRoadPool != null && MonsterbasicMovement.specialRoadPool.Count > 0)
                {
                    if (RandomEx.ForLoopNext(0, 100) > 50)
                    {
                        string roadName = MonsterbasicMovement.specialRoadPool[0].GetComponent<BoxCollider>().gameObject.transform.parent.name;
                        if (roadName.Contains("w1") || roadName.StartsWith("LM_RThin_Cube"))
                        {
                            isSpecialMonster = false;
                            return;
                        }
                        CurMonsterXingXiang = MonsterXingXiangType.BadSnowMan;
                        CurAddScorType = ScoreType.Time;
                        isSpecialMonster = true;
                    }
                    else
                    {
                        string roadName = MonsterbasicMovement.specialRoadPool[0].GetComponent<BoxCollider>().gameObject.transform.parent.name;
                        if (roadName.Contains("w1") || roadName.StartsWith("LM_RThin_Cube"))
                        {
                            isSpecialMonster = false;
                        }
                        else
                        {
                            CurMonsterXingXiang = MonsterXingXiangType.GoodSnowMan;
                            CurAddScorType = ScoreType.Time;
                            isSpecialMonster = true;
                        }
                    }
                    return;
                }
                isSpecialMonster = false;
            }
            else
            {
                isSpecialMonster = false;
            }
        }
        // Only E_N_N monsters take part; every other name keeps its default skin.
        if (name.StartsWith("E_N_N"))
        {
            if (CurBattleMode == GameBattleMode.BuLang)
            {
                CheckBuLang();
            }
            else if (CurBattleMode == GameBattleMode.GoodBadBuLang)
            {
                CheckSnowman();
            }
        }
    }

    /// <summary>
    /// Called every frame while a special monster is within ChangeXiongDistance. It applies the
    /// skin, turns the attack trigger back on, drops the life bar and sets blood to 1, so one hit
    /// kills it.
    /// </summary>
    private void ChangeMonster()
    {
        if (CurBattleMode == GameBattleMode.BuLang || CurBattleMode == GameBattleMode.GoodBadBuLang)
        {
            MonsterXingXiangContral(CurMonsterXingXiang);
            attackTrigger.enabled = true;
            if (isSpecialMonster)
            {
                if (monsterLifeBar != null)
                {
                    monsterLifeBar.ReturnLifeBar();
                }
                monsterBlood = 1f;
            }
        }
    }

    /// <summary>
    /// Enables the one skin object that matches the type. The CjTou head and the good and bad
    /// effects are then set from the play mode and battle mode. UIViewEx.SetActiveEx is handed
    /// objects that may be unassigned in some prefabs.
    /// </summary>
    private void MonsterXingXiangContral(MonsterXingXiangType CurXingXiangType)
    {
        BrireRel.UIViewEx.SetActiveEx(Xiong, CurXingXiangType == MonsterXingXiangType.Xiong);
        BrireRel.UIViewEx.SetActiveEx(Guai, CurXingXiangType == MonsterXingXiangType.Monster);
        BrireRel.UIViewEx.SetActiveEx(GoodSnowMan, CurXingXiangType == MonsterXingXiangType.GoodSnowMan);
        BrireRel.UIViewEx.SetActiveEx(BadSnowMan, CurXingXiangType == MonsterXingXiangType.BadSnowMan);
        // Uses the field CurMonsterXingXiang, not the parameter. Callers always pass the field, so
        // both match.
        BrireRel.UIViewEx.SetActiveEx(CjTou, (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST) && CurMonsterXingXiang == MonsterXingXiangType.Monster);
        switch (CurBattleMode)
        {
            case GameBattleMode.BuLang:
                BrireRel.UIViewEx.SetActiveEx(GoodEffect, CurMonsterXingXiang == MonsterXingXiangType.Xiong);
                BrireRel.UIViewEx.SetActiveEx(BadEffect, false);
                break;
            case GameBattleMode.GoodBadBuLang:
                BrireRel.UIViewEx.SetActiveEx(GoodEffect, CurMonsterXingXiang == MonsterXingXiangType.GoodSnowMan);
                BrireRel.UIViewEx.SetActiveEx(BadEffect, CurMonsterXingXiang == MonsterXingXiangType.BadSnowMan);
                break;
            default:
                BrireRel.UIViewEx.SetActiveEx(GoodEffect, false);
                BrireRel.UIViewEx.SetActiveEx(BadEffect, false);
                break;
        }
    }

    /// <summary>
    /// Per-life reset of the mode-swap flags. The reskin roll is re-armed and the plain skin
    /// restored only in the two BuLang modes.
    /// </summary>
    private void RestMonster()
    {
        if (CurBattleMode != GameBattleMode.Normal)
        {
            isZhaoHuan = false;
            isSpecialMonster = false;
            isChangeXinPian = false;
        }
        if (CurBattleMode == GameBattleMode.BuLang || CurBattleMode == GameBattleMode.GoodBadBuLang)
        {
            CanChangeXiong = true;
            CurAddScorType = ScoreType.Score;
            CurMonsterXingXiang = MonsterXingXiangType.Monster;
            MonsterXingXiangContral(CurMonsterXingXiang);
        }
    }

    /// <summary>
    /// Brings a pooled monster back to a fresh life. It returns early when there is no player or
    /// the result screen is showing. Otherwise it re-parents under Root_Monster, clears every
    /// per-life flag and timer, refills blood, resets movement, and derives all trigger distances
    /// from the player's current speed.
    /// </summary>
    public void Reset()
    {
        if (playerScript == null)
        {
            playerScript = Player.sharedPlayer();
        }
        if (ToolScripts == null)
        {
            ToolScripts = ToolManager.sharedToolManager;
        }
        if (GameStatisticsServiceScripts == null)
        {
            GameStatisticsServiceScripts = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
        if (NewbieGuideServiceScripts == null)
        {
            NewbieGuideServiceScripts = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
        // Nothing below runs during the result screen, so the object keeps its previous state.
        if (playerScript == null || playerScript.isInResult)
        {
            return;
        }
        m_trsfSelf.SetParent(trsfRootMonster);
        enabled = true;
        // The total is re-read from config on every reuse, since level and mode may have changed
        // since the last life.
        monsterTotalBlood = GetMonsterTotalBlood(base.transform.name);
        Shadow = base.transform.GetChild(2).GetChild(1).gameObject;
        isBeCallUp = false;
        isCallUp = 0;
        isSuperjumping = false;
        isByOtherMonsterTouch = false;
        needPlayHappy = false;
        isAddScoreByKillMonster = false;
        canAttackedByPlayer = true;
        mosterState = MonsterState.IDEL;
        beforByMonsterHitState = MonsterState.NONE;
        backDirection = new Vector3(0f, 0f, 0f);
        isLookAtPlayer = false;
        canAdvancing = true;
        isfalldie = false;
        isFirstBeAttack = true;
        advanceTotalTime = 0f;
        backTotalTime = 0f;
        backAttackTotalTime = 0f;
        backDieTotalTime = 0f;
        isAddKillEnergy = false;
        isTurning = false;
        isPerfectAttack = false;
        isRuning = false;
        isFaShiZhaoHuan = false;
        isGetQianDai = false;
        // Combo multiplier back to 1.
        ClearPerfectAttackMutiple();
        isDie = false;
        isAlreadySelectColider = false;
        lastState = 0;
        Shadow.SetActive(true);
        // In fever, every monster dies in one hit. A total of 0 leaves monsterBlood as it was.
        if (playerScript.isFever)
        {
            monsterBlood = 1f;
        }
        else if (monsterTotalBlood != 0f)
        {
            monsterBlood = GetMonsterTotalBlood(base.transform.name);
        }
        CheckObjectIsNull();
        if (MonsterbasicMovement != null)
        {
            MonsterbasicMovement.enabled = true;
            MonsterbasicMovement.Reset();
        }
        // basicLeftRigthMovement is created by CheckObjectIsNull on the line above if it was
        // missing, so it is set by this point.
        basicLeftRigthMovement.Reset();
        playerSpeed = playerScript.GetCurPlayerLevelSpeed();
        attackTrigger.enabled = true;
        monsterTrigger.enabled = true;
        // Names starting with BaseE_N_C have no monster-against-monster trigger.
        if (!name.StartsWith("BaseE_N_C"))
        {
            MonsterAttackMonsterTrigger.enabled = true;
        }
        // Example: offSet 50 and player speed 30 give a run speed of 80, and scare runs last
        // monsterRunTime seconds, first set here to the inspector value.
        monsterRunVelcity = offSet + playerSpeed;
        monsterRunTotalTime = monsterRunTime;
        // Random.Range with ints excludes the top, so the advance animation index is 1 to 5 and
        // the E_N_N warn-attack index is 1 to 3.
        int advanceIndex = UnityEngine.Random.Range(1, 6);
        if (advanceDistance == 10f)
        {
            monsterAnimationController.SetAdvanceIndex(advanceIndex);
        }
        else if (advanceDistance == 20f)
        {
            monsterAnimationController.SetAdvanceIndex(advanceIndex);
        }
        else if (advanceDistance == 30f)
        {
            monsterAnimationController.SetAdvanceIndex(advanceIndex);
        }
        int index;
        if (name.StartsWith("E_N_N"))
        {
            index = UnityEngine.Random.Range(1, 4);
        }
        else
        {
            index = 1;
        }
        monsterAnimationController.SetWarnAttackIndex(index);
        // Starting lane index from resetX in 3-unit lanes, for example resetX 6 gives lane 2; the
        // cast truncates toward zero.
        basicLeftRigthMovement.SetCurrentLeftRigthIndex((int)(resetX / 3f));
        advanceTime = advanceDistance / advanceVelcityZ;
        // backDistance is rebuilt from backA and backB here, so edits to it elsewhere last only
        // until the next Reset.
        backDistance = 36f * backA + backB;
        backTime = backDistance / backVelcityZ;
        backAttackTime = backAttackDistance / backAttackVelcityZ;
        backDieTime = backDieDistance / backDieVelcityZ;
        backTreadDieTime = backTreadDieDistance / backTreadDieVelcityZ;
        // Example: advanceDistance 20, player speed 30, add speed 0 and advanceVelcityZ 10 give 20
        // * 30 / 10 + 20 = 80. The advance then starts 80 units away and takes advanceTime = 2 s.
        advanceTriggerDistance = advanceDistance * (playerSpeed + Player.GetPlayerAddSpeed()) / advanceVelcityZ + 20f;
        // With no advance distance, the trigger is a fixed 60. MonsterAdvanceMove then only clears
        // canAdvancing.
        if (advanceTime == 0f)
        {
            advanceTriggerDistance = 60f;
        }
        // Example at player speed 30: attack distance 30 * 0.2 + 1 = 7, rayCastLength capped at
        // 20, warning distance 20 + 30 / 5 = 26. The monster warns between 7 and 26 units and
        // attacks inside 7.
        playAttackAnimationDistance = playerSpeed * montserPlayAttackAnimationDisRatio + 1f;
        unlockLookAtPlayerDistanceA = unlockLookAtPlayerDistanceAOffSet;
        rayCastLength = playerSpeed / 1f;
        if (rayCastLength > 20f)
        {
            rayCastLength = 20f;
        }
        warningTriggerDistance = rayCastLength + playerSpeed / warningOffSet;
        if (modelContainer == null)
        {
            modelContainer = m_trsfSelf.GetChild(0).gameObject;
        }
        if (centralPivot == null)
        {
            centralPivot = m_trsfSelf.GetChild(2).gameObject;
        }
        if (centralPivotModel == null)
        {
            centralPivotModel = centralPivot.transform.GetChild(0).gameObject;
        }
        // Child 3 of the model is the summon and shield particle, hidden at the start of each
        // life.
        partical = centralPivotModel.transform.GetChild(3).gameObject;
        HidePartical();
        monsterAnimationController.ResetState();
        monsterAnimationController.PlayRandomIdel();
        // Fills in the zhunxin parts if Start ran before they existed. The name rules are the same
        // as in Start.
        if ((!base.name.StartsWith("E_N_H") && !base.name.StartsWith("E_F_F") && !base.name.StartsWith("E_F_N") && !base.name.StartsWith("BaseE_F") && !base.name.StartsWith("BaseE_N_H") && !base.name.StartsWith("BaseE_N_C")) && (MZhunxin == null && modelContainer.transform.GetChild(7).GetComponent<VwFabs4TriggerMonsterZhunxin>() != null))
        {
            MZhunxin = modelContainer.transform.GetChild(7).GetComponent<VwFabs4TriggerMonsterZhunxin>();
        }
        if ((!base.name.StartsWith("E_N_H") && !base.name.StartsWith("E_F_F") && !base.name.StartsWith("E_F_N") && !base.name.StartsWith("BaseE_F") && !base.name.StartsWith("BaseE_N_H") && !base.name.StartsWith("BaseE_N_C")) && (zhunxinBoxCollider == null && modelContainer.transform.GetChild(7).GetComponent<BoxCollider>() != null))
        {
            zhunxinBoxCollider = modelContainer.transform.GetChild(7).GetComponent<BoxCollider>();
        }
        if (base.name.StartsWith("E_N_N"))
        {
            if (JianTouGuideTips == null && modelContainer.transform.GetChild(8).GetComponent<VwFabs4TriggerGuidTips>() != null)
            {
                JianTouGuideTips = modelContainer.transform.GetChild(8).GetComponent<VwFabs4TriggerGuidTips>();
            }
            if (JianTouGuideTipsBoxCollider == null && modelContainer.transform.GetChild(8).GetComponent<BoxCollider>() != null)
            {
                JianTouGuideTipsBoxCollider = modelContainer.transform.GetChild(8).GetComponent<BoxCollider>();
            }
        }
        // Child 1 of the root is always hidden at reset, and child 4 of the model container is
        // always shown.
        m_trsfSelf.GetChild(1).gameObject.SetActive(false);
        centralPivot.gameObject.SetActive(true);
        modelContainer.transform.GetChild(4).gameObject.SetActive(true);
        // Undoes the ±45° die tilt and the die shrink from the previous life.
        centralPivotModel.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        centralPivotModel.transform.localScale = StartcentralPivotModelScale;
        Vector3 bornLocalPosition = gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition();
        // The model sits 1 unit above its born position. modelContainer and centralPivot get the
        // same x, y and z.
        bornLocalPosition = new Vector3(bornLocalPosition.x, bornLocalPosition.y + 1f, bornLocalPosition.z);
        modelContainer.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, bornLocalPosition.y, modelContainer.transform.localPosition.z);
        centralPivot.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, bornLocalPosition.y, modelContainer.transform.localPosition.z);
        // Starts a two-frame vertical shift; see GoIntoTrigger.
        StartCoroutine(GoIntoTrigger());
        SelectLifeBar();
        diePosition = Vector3.zero;
        AddNotifacation();
        // Records the resting z before the advance offset below moves the pivot forward; the
        // advance move in Update returns to it.
        originChildLocalPostionZ = centralPivot.transform.transform.localPosition.z;
        isAdvanced = false;
        if (advanceDistance > 0f)
        {
            centralPivot.transform.localPosition += new Vector3(0f, 0f, advanceDistance);
        }
        // Loads the new blood into the life bar that SelectLifeBar picked above.
        MonsterLifeBarShow();
        RotateMonsterModle(0);
        killState_KillType = -1;
        dieExplosionEeffectsPriority = -1;
        AfterReset();
        // During a rebirth, a monster with nearly no advance distance starts in its happy
        // animation.
        if (playerScript.rebirthManager.isRebirthing && advanceDistance < 0.5f)
        {
            monsterAnimationController.PlayHappyAnimation();
        }
        // These must run after the component lookups above, since they toggle the guide and
        // zhunxin objects found there.
        RestGuideTrigger();
        RestZhunXin();
        RestMonster();
    }

    /// <summary>
    /// Hides and re-arms the guide tips, then lets ShowGuideTrigger decide visibility.
    /// ShowGuideTrigger needs JianTouGuideTips set for E_N_N monsters.
    /// </summary>
    private void RestGuideTrigger()
    {
        if (gameObject.name.StartsWith("E_N_N"))
        {
            if (JianTouGuideTips != null)
            {
                JianTouGuideTips.gameObject.SetActive(false);
                JianTouGuideTips.isComing = false;
            }
            if (JianTouGuideTipsBoxCollider != null)
            {
                JianTouGuideTipsBoxCollider.center = new Vector3(JianTouGuideTipsBoxCollider.center.x, JianTouGuideTipsBoxCollider.center.y, JianTouGuideTipsBoxCollider.center.z);
            }
            ShowGuideTrigger();
        }
    }

    /// <summary>
    /// The zhunxin shows always in EASYTTRAVEL. Otherwise it needs the service flag, a total blood
    /// below 3 and a difficulty level below 3.
    /// </summary>
    private bool CanShowZhunxin()
    {
        if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            return true;
        }
        if (GameStatisticsServiceScripts.isNeedShowZhunXin() && monsterTotalBlood < 3f && CurrectGameLevel < 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows or hides the zhunxin, moves its box to z -11.5 for E_N_F names or -10 for others, then
    /// calls CloseZhunXin on it.
    /// </summary>
    private void RestZhunXin()
    {
        if (MZhunxin != null)
        {
            MZhunxin.gameObject.SetActive(CanShowZhunxin());
        }
        if (CanShowZhunxin() && zhunxinBoxCollider != null)
        {
            if (gameObject.name.StartsWith("E_N_F"))
            {
                zhunxinBoxCollider.center = new Vector3(zhunxinBoxCollider.center.x, zhunxinBoxCollider.center.y, -11.5f);
            }
            else
            {
                zhunxinBoxCollider.center = new Vector3(zhunxinBoxCollider.center.x, zhunxinBoxCollider.center.y, -10f);
            }
        }
        CloseZhunXin();
    }

    /// <summary>
    /// Guide tips show below level 2 in EASYTTRAVEL. In other modes they also need the service
    /// flag, and the player must be outside guide mode or on a level whose name starts with
    /// "lv_preLevel".
    /// </summary>
    private bool CanhowGuideTrigger()
    {
        if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL && CurrectGameLevel < 2)
        {
            return true;
        }
        if (CurrectGameLevel < 2 && GameStatisticsServiceScripts.isNeedShowGuideShouZhi())
        {
            if (!playerScript.isGuide || playerScript.RealCurrectLevelName.StartsWith("lv_preLevel"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the tips object active from CanhowGuideTrigger; JianTouGuideTips must be assigned.
    /// </summary>
    private void ShowGuideTrigger()
    {
        JianTouGuideTips.gameObject.SetActive(CanhowGuideTrigger());
    }

    private void CloseZhunXin()
    {
        if (MZhunxin != null)
        {
            MZhunxin.CloseZhunXin();
        }
    }

    /// <summary>
    /// Only E_N_N monsters own guide tips.
    /// </summary>
    public void CloseGuideTips()
    {
        if (gameObject.name.StartsWith("E_N_N") && JianTouGuideTips != null)
        {
            JianTouGuideTips.CloseTips();
        }
    }

    /// <summary>
    /// Subclasses may pick another bar. The base takes the MonsterLifeBar on child 2 of the model.
    /// </summary>
    public virtual void SelectLifeBar()
    {
        monsterLifeBar = centralPivotModel.transform.GetChild(2).GetComponent<MonsterLifeBar>();
    }

    /// <summary>
    /// Registered again on every Reset; the handlers act on bombs, missiles, rebirth AOE, fever,
    /// idle and look-at events.
    /// </summary>
    public virtual void AddNotifacation()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.PLAY_MONSTER_HAPPY_ANIMATOR);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GET_CAN_ELECTRIC_MONSTER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.INGAME_FERVER_MONTSER_DISAPER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_IN_BOMB_RANGE_MONTSER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_IN_GUIDED_MISSILE_RANGE_MONTSER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REBIRTH_AOE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.LET_ALL_MONSTER_IDEL);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.LET_MONSTER_NOT_LOOK_AT_PLAYER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CHECK_LOOK_AT_PLAYER_BY_PLAYER_DIE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REST_MONSTER_BLOOD);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JIN_MONSTER_LIFEBAR_SHOW);
    }

    /// <summary>
    /// The base ignores the lane and attack-type flags, and GetBackDirection ignores the state.
    /// Subclasses may use both.
    /// </summary>
    public virtual void SetBackDirection(Vector3 backDirectionVector, bool isLeftRigthAttack = false, AttackType attackType = AttackType.NONE)
    {
        backDirection = backDirectionVector;
    }

    public virtual Vector3 GetBackDirection(MonsterState state)
    {
        return backDirection;
    }

    /// <summary>
    /// Bomb handler. The notification data must hold a Vector3 under "bombPostion". A monster
    /// within the bomb range is pushed away from the blast, reports a hit to BombToolMonster, and
    /// takes a DIEBACK with jump and the bomb flag.
    /// </summary>
    private void JinxInBombRangeMonster(Notification notif)
    {
        Vector3 vector = (Vector3)notif.data["bombPostion"];
        float inGameToolRange = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolRange(JINX_TOOL_TYPE.BOMB);
        if (Vector3.Distance(modelContainer.transform.position, vector) <= inGameToolRange)
        {
            SetBackDirection(modelContainer.transform.position - vector);
            BombToolMonster.SetIsHaveMonsterInRange(true);
            MonsterBackMove(true, MonsterState.DIEBACK, false, false, true);
        }
    }

    /// <summary>
    /// Same as the bomb handler, with the flying missile range and no BombToolMonster report.
    /// </summary>
    private void JinxInGuidedMissileRangeMonster(Notification notif)
    {
        Vector3 vector = (Vector3)notif.data["bombPostion"];
        float inGameToolRange = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolRange(JINX_TOOL_TYPE.FLY_MISSILE);
        if (Vector3.Distance(modelContainer.transform.position, vector) <= inGameToolRange)
        {
            SetBackDirection(modelContainer.transform.position - vector);
            MonsterBackMove(true, MonsterState.DIEBACK, false, false, true);
        }
    }

    /// <summary>
    /// Kills every monster whose z lies within "aoeLength" of the player, in either direction. The
    /// kill is forced to count as perfect before the DIEBACK starts.
    /// </summary>
    private void JinxRebirthAoe(Notification notif)
    {
        float aoeLength = (float)notif.data["aoeLength"];
        if (Mathf.Abs(modelContainer.transform.position.z - playerScript.transform.position.z) < aoeLength)
        {
            SetIsPerfectAttack(true);
            SetBackDirection(modelContainer.transform.position - playerScript.transform.position);
            MonsterBackMove(true, MonsterState.DIEBACK, false, false, true);
        }
    }

    public virtual void PlayFirstAnimation()
    {
    }

    /// <summary>
    /// Waits one frame, then, when the monster is not on a special road, raises the model 6 units
    /// above its born height for one frame and sets it back to 1 above it.
    /// </summary>
    private IEnumerator GoIntoTrigger()
    {
        yield return null;
        if (MonsterbasicMovement.GetNowSpecialRoadPath() == null)
        {
            Vector3 bornLocalPosition = gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition();
            modelContainer.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, bornLocalPosition.y + 6f, modelContainer.transform.localPosition.z);
            centralPivot.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, bornLocalPosition.y + 6f, centralPivot.transform.localPosition.z);
            yield return null;
            modelContainer.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, bornLocalPosition.y + 1f, modelContainer.transform.localPosition.z);
            centralPivot.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, bornLocalPosition.y + 1f, centralPivot.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Keeps the highest priority asked for. Example: a DIEBACK asks 1 and a shield kill asks 2,
    /// leaving 2; a later request for 1 is ignored.
    /// </summary>
    public void SetDieExplosionPriority(int priority)
    {
        if (priority > dieExplosionEeffectsPriority)
        {
            dieExplosionEeffectsPriority = priority;
        }
    }

    /// <summary>
    /// Subclasses may offset the pivot. The base copies the container's local position.
    /// </summary>
    public virtual void SetModelConvertPostion(GameObject convert, Vector3 convertLocalPostion)
    {
        convert.transform.localPosition = convertLocalPostion;
    }

    /// <summary>
    /// Per-frame driver, in order: attackability from gravity, mode reskins and swaps by distance,
    /// pivot following, facing, warning and attack triggers, advance, each back move's stop check,
    /// shield, scare run, perfect status, falling, a missing path, and recycling once behind the
    /// player.
    /// </summary>
    private void Update()
    {
        if (playerScript == null)
        {
            return;
        }
        if (m_trsfSelf.localScale.Equals(Vector3.zero))
        {
            return;
        }
        // canAttackedByPlayer is rebuilt every frame from gravity, so the monster is attackable
        // only while grounded. Flags set by other methods last only until the next frame.
        if (MonsterbasicMovement.GetGravity() == 0f)
        {
            canAttackedByPlayer = true;
        }
        else
        {
            canAttackedByPlayer = false;
        }
        // Signed z gap: positive while the monster is ahead of the player. The distance checks
        // below use it.
        distanceWithPlayer = m_trsfSelf.position.z - playerScript.transform.position.z;
        if (CanChangeXiong && distanceWithPlayer <= ChangeXiongWarnDistance && !playerScript.isFever)
        {
            CheckMonsterType();
            CanChangeXiong = false;
        }
        // Runs every frame while in range, so blood is held at 1 for a special monster.
        if (isSpecialMonster && distanceWithPlayer <= ChangeXiongDistance && !playerScript.isFever)
        {
            ChangeMonster();
        }
        if (distanceWithPlayer <= ChangeBlueXinPianDistance && !playerScript.isFever && CurBattleMode == GameBattleMode.WuSuoPu)
        {
            ChangeBlueXinPian();
        }
        // Before the advance finishes, only x and y follow the container and the pivot keeps its
        // own z.
        if (advanceDistance <= 0f || (advanceDistance > 0f && isAdvanced))
        {
            SetModelConvertPostion(centralPivot, modelContainer.transform.localPosition);
        }
        else
        {
            centralPivot.transform.localPosition = new Vector3(modelContainer.transform.localPosition.x, modelContainer.transform.localPosition.y, centralPivot.transform.localPosition.z);
        }
        if (isLookAtPlayer)
        {
            centralPivotModel.transform.LookAt(playerScript.m_trsfSelf);
            // Keeps only the yaw so the model never tilts toward the player.
            centralPivotModel.transform.localEulerAngles = new Vector3(0f, centralPivotModel.transform.localEulerAngles.y, 0f);
        }
        // Warning needs the gap between playAttackAnimationDistance and warningTriggerDistance, an
        // IDEL or WARNING state, and a player that is alive and not in the fever camera animation.
        // In fever, only monsters within 6 units sideways warn.
        if (warningTriggerDistance > 0f && distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer >= playAttackAnimationDistance && (mosterState == MonsterState.IDEL || mosterState == MonsterState.WARNING) && !playerScript.fallDie && !playerScript.crashDie && !playerScript.feverModeManager.isPlayInCameraAnimation)
        {
            if (playerScript.isFever)
            {
                if (Mathf.Abs(modelContainer.transform.localPosition.x - playerScript.transform.localPosition.x) < 6f)
                {
                    MonsterWarning();
                }
            }
            else
            {
                MonsterWarning();
            }
        }
        CheckPlayAttackAnimationDistance();
        // Advancing starts once, from IDEL, outside fever.
        if (advanceTriggerDistance > 0f && distanceWithPlayer <= advanceTriggerDistance && canAdvancing && mosterState == MonsterState.IDEL && !playerScript.isFever)
        {
            MonsterAdvanceMove(true);
        }
        // Very close, still warning and facing the player: SelectTriggerRange picks the trigger
        // shape, and in the player's own lane it stops facing.
        if (unlockLookAtPlayerDistanceA > 0f && distanceWithPlayer <= unlockLookAtPlayerDistanceA && mosterState == MonsterState.WARNING && isLookAtPlayer && playerScript.transform.parent.position.y < 3000f && playerScript.isControl && !playerScript.fallDie && !playerScript.crashDie)
        {
            SelectTriggerRange();
        }
        if (mosterState == MonsterState.ADVANCE)
        {
            advanceTotalTime += Player.dt;
            // The pivot moves back toward originChildLocalPostionZ at advanceVelcityZ. When the
            // next step would pass it, the pivot snaps there and the advance ends.
            if (centralPivot.transform.localPosition.z - advanceVelcityZ * Player.dt <= originChildLocalPostionZ)
            {
                MonsterAdvanceStopMove();
                isAdvanced = true;
                centralPivot.transform.localPosition = new Vector3(centralPivot.transform.localPosition.x, centralPivot.transform.localPosition.y, originChildLocalPostionZ);
            }
            else
            {
                centralPivot.transform.localPosition += new Vector3(0f, 0f, (0f - advanceVelcityZ) * Player.dt);
            }
        }
        // The current road proportion; the back-move branches compare it with lastProportion to
        // detect a wrap onto the next path.
        MonsterCurrentProportion = Monsterroadfollower.getCurrentProportion();
        // Hit-back stop. With no destination path it ends after backTime seconds. Otherwise it
        // ends on reaching the destination proportion on the same path, or after a wrap while the
        // destination is near the path end.
        if (mosterState == MonsterState.BEHITBACK)
        {
            backTotalTime += Player.dt;
            MonsterdestinationPath = backZpoportion.destinationPath;
            if (MonsterdestinationPath == null && backTotalTime >= backTime)
            {
                MonsterHitBackStopMove();
                MonsterdestinationPath = backZpoportion.destinationPath;
            }
            MonsterroadFollowerPath = Monsterroadfollower.pathScript;
            MonsterBackdestination = backZpoportion.destinationZporportion;
            // Example: lastProportion 0.95 and current 0.05 differ by 0.9 > 0.6, so with a
            // destination of 0.9 on another path the move ends and the monster snaps to that road
            // position.
            if (lastProportion - MonsterCurrentProportion > 0.6f && MonsterBackdestination > 0.8f && MonsterroadFollowerPath != MonsterdestinationPath || (MonsterCurrentProportion >= MonsterBackdestination && MonsterroadFollowerPath == MonsterdestinationPath))
            {
                MonsterHitBackStopMove();
                pr = RoadFollower.getPositionByProportion(MonsterdestinationPath, MonsterBackdestination);
                m_trsfSelf.position = pr.position;
                modelContainer.transform.rotation = pr.rotation;
                centralPivot.transform.localPosition = new Vector3(centralPivot.transform.localPosition.x, centralPivot.transform.localPosition.y, 0f);
            }
            lastProportion = MonsterCurrentProportion;
        }
        // Same stop rules as hit-back, using the scare destination and timer. The
        // monster-against-monster trigger stays off during it.
        if (mosterState == MonsterState.SCAREBACK)
        {
            MonsterAttackMonsterTrigger.enabled = false;
            backScareTotalTime += Player.dt;
            MonsterdestinationPath = backScareZpoportion.destinationPath;
            if (MonsterdestinationPath == null && backScareTotalTime >= backScareTime)
            {
                MonsterHitScareBackStopMove();
                MonsterdestinationPath = backScareZpoportion.destinationPath;
            }
            MonsterroadFollowerPath = Monsterroadfollower.pathScript;
            MonsterBackdestination = backScareZpoportion.destinationZporportion;
            if (lastProportion - MonsterCurrentProportion > 0.6f && MonsterBackdestination > 0.8f && MonsterroadFollowerPath != MonsterdestinationPath || (MonsterCurrentProportion >= MonsterBackdestination && MonsterroadFollowerPath == MonsterdestinationPath))
            {
                MonsterHitScareBackStopMove();
                pr = RoadFollower.getPositionByProportion(MonsterdestinationPath, MonsterBackdestination);
                m_trsfSelf.position = pr.position;
                modelContainer.transform.rotation = pr.rotation;
            }
            lastProportion = MonsterCurrentProportion;
        }
        // Attack-back stop. A pending happy animation also ends it. The time is recomputed in case
        // SetBackAttactTimeForMonster added 0.3 s.
        if (mosterState == MonsterState.BEATTACKBACK)
        {
            backAttackTotalTime += Player.dt;
            MonsterdestinationPath = backAttackZpoportion.destinationPath;
            if (MonsterdestinationPath == null && backAttackTotalTime >= backAttackTime)
            {
                MonsterAttackBackStopMove();
                backAttackTime = backAttackDistance / backAttackVelcityZ;
                MonsterdestinationPath = backAttackZpoportion.destinationPath;
            }
            MonsterroadFollowerPath = Monsterroadfollower.pathScript;
            MonsterBackdestination = backAttackZpoportion.destinationZporportion;
            if ((lastProportion - MonsterCurrentProportion > 0.6f && MonsterBackdestination > 0.8f && MonsterroadFollowerPath != MonsterdestinationPath) || ((MonsterCurrentProportion >= MonsterBackdestination && MonsterroadFollowerPath == MonsterdestinationPath) || needPlayHappy))
            {
                lastProportion = 0f;
                MonsterAttackBackStopMove();
                backAttackTime = backAttackDistance / backAttackVelcityZ;
                pr = RoadFollower.getPositionByProportion(MonsterdestinationPath, MonsterBackdestination);
                // An overshoot of less than 0.1 is pulled back to the destination. A wrap case,
                // current below 0.1 and destination above 0.9, first puts the follower back on the
                // previous path.
                if (MonsterCurrentProportion - MonsterBackdestination > 0f && MonsterCurrentProportion - MonsterBackdestination < 0.1f)
                {
                    Monsterroadfollower.setCurrentProportion(MonsterBackdestination);
                }
                else if (MonsterCurrentProportion < MonsterBackdestination && MonsterCurrentProportion < 0.1f && MonsterBackdestination > 0.9f)
                {
                    Monsterroadfollower.SetBackOnPath();
                    Monsterroadfollower.setCurrentProportion(MonsterBackdestination);
                }
                Monsterroadfollower.UpdatePosition(true);
            }
            lastProportion = MonsterCurrentProportion;
        }
        // Death moves run for only the ratio part of their time, then MonsterDieStopMove finishes
        // them. For example, 0.6 s * 0.6 ends after 0.36 s.
        if (mosterState == MonsterState.DIEBACK)
        {
            MonsterAttackMonsterTrigger.enabled = false;
            backDieTotalTime += Player.dt;
            MonsterdestinationPath = backDieZpoportion.destinationPath;
            MonsterBackdestination = backDieZpoportion.destinationZporportion;
            if (backDieTotalTime >= backDieTime * backDieTimeRatio)
            {
                // The snap to the road destination happens only at ratio 1, not on a reversed
                // follower, and with a known path.
                if (backDieTimeRatio == 1f && !Monsterroadfollower.reverse && MonsterdestinationPath != null)
                {
                    pr = RoadFollower.getPositionByProportion(MonsterdestinationPath, MonsterBackdestination);
                    m_trsfSelf.position = pr.position;
                    modelContainer.transform.rotation = pr.rotation;
                }
                MonsterDieStopMove();
            }
        }
        if (mosterState == MonsterState.TREADDIEBACK)
        {
            backTreadDieTotalTime += Player.dt;
            MonsterdestinationPath = backTreadDieZpoportion.destinationPath;
            MonsterBackdestination = backTreadDieZpoportion.destinationZporportion;
            if (backTreadDieTotalTime >= backTreadDieTime * backTreadDieTimeRatio)
            {
                if (backTreadDieTimeRatio == 1f && !Monsterroadfollower.reverse && MonsterdestinationPath != null)
                {
                    pr = RoadFollower.getPositionByProportion(MonsterdestinationPath, MonsterBackdestination);
                    m_trsfSelf.position = pr.position;
                    modelContainer.transform.rotation = pr.rotation;
                }
                MonsterDieStopMove();
            }
        }
        // Checked every frame so the shield kills monsters that come into its range.
        AttactedByShield();
        // Ends a scare run after monsterRunTime seconds, which MonsterRun randomises to 2–5.
        if (mosterState == MonsterState.SCARERUN)
        {
            MonsterAttackMonsterTrigger.enabled = false;
            monsterRunTotalTime += Player.dt;
            if (monsterRunTotalTime >= monsterRunTime)
            {
                MonsterRunStop();
            }
        }
        CheckIsPerfect();
        // fallDown set this flag on an earlier frame. The fall kill fires once, adds a combo if
        // the last back move was an attack-back, and fever-type monsters also pay a coin.
        if (isfalldie)
        {
            canAttackedByPlayer = false;
            if (lastState == 2)
            {
                playerScript.ingamedatamanager.TriggerCombo();
            }
            MonsterDie();
            if (GetType().ToString() == "FerverMonster" || GetType().ToString() == "FerverFlyMonster")
            {
                CoinBonus();
            }
            isfalldie = false;
        }
        // A living monster whose model sank to between -1 and -3 local y starts falling. The next
        // frame's branch above then kills it.
        if (!isfalldie && modelContainer.transform.localPosition.y <= -1f && modelContainer.transform.localPosition.y >= -3f && monsterBlood > 0f && !isDie)
        {
            fallDown();
        }
        // A monster whose road path is gone dies at once.
        CheckpathScriptisNull();
        AfterUpdate();
        HuiShouMonster();
    }

    /// <summary>
    /// Once distanceWithPlayer drops below ObstacleManager.MonsterSlepDis, behind the player, the
    /// life bar is handed back and the object returns to the pool.
    /// </summary>
    protected virtual void HuiShouMonster()
    {
        if (distanceWithPlayer < ObstacleManager.MonsterSlepDis)
        {
            if (monsterLifeBar != null)
            {
                monsterLifeBar.ReturnLifeBar();
            }
            ObjectPool.DefaultObjectPool.returnObjectToPool(base.gameObject);
        }
    }

    /// <summary>
    /// Sets ATTACKING and plays the attack animation without the special-monster check that
    /// MonsterAttack makes.
    /// </summary>
    public virtual void ChangeStatusToAttacking()
    {
        mosterState = MonsterState.ATTACKING;
        monsterAnimationController.PlayAttackAnimation();
    }

    /// <summary>
    /// Recomputes the perfect-hit distance and switches the life bar between perfect and normal as
    /// the player crosses it. It is skipped during attack-back, for dead monsters, and while either
    /// of the player's ray-cast crash targets is this monster.
    /// </summary>
    public void CheckIsPerfect(bool _beattack = false)
    {
        // 12 with the accuracy tool, 8 or 13 without it, 20 before guide 0 or on guide levels
        // other than fever and "lv_preLevel" names.
        if (ToolScripts.inAttackAccure)
        {
            perfectDist = usingToolPerfectAttackRatio;
        }
        else
        {
            perfectDist = normalPerfectAttackRatio;
        }
        if (!NewbieGuideServiceScripts.IsGuideOccured(0) || (playerScript.isGuide && playerScript.RealCurrectLevelName != JinxServiceFactory.SharedJinxServiceFactory().feverlevelName && !playerScript.RealCurrectLevelName.StartsWith("lv_preLevel")))
        {
            perfectDist = 20f;
        }
        if (mosterState != MonsterState.BEATTACKBACK)
        {
            if (!isPerfectStatus && distanceWithPlayer <= perfectDist && playerScript.rayCastManager.beCrashObj_1 != gameObject && playerScript.rayCastManager.beCrashObj_2 != gameObject)
            {
                if (isDie)
                {
                    return;
                }
                isPerfectStatus = true;
                if (monsterLifeBar != null)
                {
                    monsterLifeBar.PreChangeToPerfectBar();
                }
            }
            else if (isPerfectStatus && distanceWithPlayer > perfectDist && !isDie)
            {
                isPerfectStatus = false;
                if (monsterLifeBar != null)
                {
                    monsterLifeBar.ChangeToNormalBar();
                }
            }
        }
    }

    /// <summary>
    /// For E_N_N names only, the outline colour becomes red (1,0,0,1); ChangeToNormalShader sets it
    /// back to black (0,0,0,1). Renderer.material gives this object's own material instance.
    /// </summary>
    public void ChangeToPerfectShader()
    {
        if (!gameObject.name.StartsWith("E_N_N"))
        {
            return;
        }
        if (!(bool)centralPivotModel.transform.GetChild(1).GetChild(0).GetComponent<Renderer>())
        {
            return;
        }
        Material material = centralPivotModel.transform.GetChild(1).GetChild(0).GetComponent<Renderer>().material;
        if ((bool)material)
        {
            material.SetVector("_OutlineColor", new Vector4(1f, 0f, 0f, 1f));
        }
    }

    public void ChangeToNormalShader()
    {
        if (!gameObject.name.StartsWith("E_N_N"))
        {
            return;
        }
        if (!(bool)centralPivotModel.transform.GetChild(1).GetChild(0).GetComponent<Renderer>())
        {
            return;
        }
        Material material = centralPivotModel.transform.GetChild(1).GetChild(0).GetComponent<Renderer>().material;
        if ((bool)material)
        {
            material.SetVector("_OutlineColor", new Vector4(0f, 0f, 0f, 1f));
        }
    }

    /// <summary>
    /// While the shield tool is on or isHuge is set, any monster within shield range reports a
    /// type-5 kill KPI each frame. If it is not already in DIEBACK and is not a current crash
    /// target, it is also thrown into DIEBACK away from the player with priority 2.
    /// </summary>
    public virtual void AttactedByShield()
    {
        // isHuge is true only when FaLaoHuHang.JieFaLaoZheng of the player's huge state equals
        // 8686.
        bool isHuge = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
        if ((ToolScripts.inShield || isHuge) && Vector3.Distance(playerScript.transform.position, modelContainer.transform.position) < JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolRange(JINX_TOOL_TYPE.SHIELD))
        {
            onKillMonsterKPIChange(5);
            if (mosterState != MonsterState.DIEBACK && playerScript.rayCastManager.beCrashObj_1 != gameObject && playerScript.rayCastManager.beCrashObj_2 != gameObject)
            {
                SetBackDirection(modelContainer.transform.position - playerScript.transform.position);
                MonsterBackMove(true, MonsterState.DIEBACK);
                SetDieExplosionPriority(2);
            }
        }
    }

    /// <summary>
    /// Lengthens the next attack-back wait by 0.3 s. Update recomputes the plain time when that
    /// move ends.
    /// </summary>
    public void SetBackAttactTimeForMonster()
    {
        backAttackTime = backAttackDistance / backAttackVelcityZ;
        backAttackTime += 0.3f;
    }

    /// <summary>
    /// Special, reskinned monsters never attack.
    /// </summary>
    public void MonsterAttack()
    {
        if (!isSpecialMonster)
        {
            mosterState = MonsterState.ATTACKING;
            monsterAnimationController.PlayAttackAnimation();
        }
    }

    /// <summary>
    /// Adds this monster to the electric knife chain when it is within the knife range of the
    /// origin monster, not behind it on z, not already dying, not the origin itself (distance &gt;
    /// 0), and inside the y band around the player.
    /// </summary>
    private void JinxGetCanElectricMontser()
    {
        float inGameToolRange = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolRange(JINX_TOOL_TYPE.ELECTRIC_KNIFE);
        float distanceToOrigin = Vector3.Distance(ToolScripts.jinxElectricKnief.originMontser.GetPosition(), modelContainer.transform.position);
        if (distanceToOrigin <= inGameToolRange && m_trsfSelf.position.z >= ToolScripts.jinxElectricKnief.originMontser.transform.position.z && mosterState != MonsterState.DIEBACK && distanceToOrigin > 0f && modelContainer.transform.localPosition.y - playerScript.transform.localPosition.y > electricRangYDownLenght && modelContainer.transform.localPosition.y - playerScript.transform.localPosition.y < electricRangYUpLength)
        {
            ToolScripts.jinxElectricKnief.AddAttackedMontser(this);
        }
    }

    /// <summary>
    /// Damage step. The first hit subtracts the player's current ATK, read before RondomATK rerolls
    /// it, and later hits subtract 1. Example: ATK 3 on blood 5 leaves 2, and the next hit leaves
    /// 1. With isAttack a lifesteal roll may heal the player.
    /// </summary>
    public virtual void SetMonsterBlood(bool isAttack = false)
    {
        CheckNeedPlayBeerAudio();
        if (isFirstBeAttack)
        {
            int curPlayerATK = playerScript.ingamedatamanager.GetCurPlayerATK();
            playerScript.ingamedatamanager.RondomATK();
            monsterBlood -= curPlayerATK;
            if (monsterLifeBar != null)
            {
                monsterLifeBar.SubtractLifeBar(curPlayerATK);
            }
            isFirstBeAttack = false;
        }
        else
        {
            monsterBlood -= 1f;
            if (monsterLifeBar != null)
            {
                monsterLifeBar.SubtractLifeBar(1f);
            }
        }
        if (isAttack)
        {
            MosterDieAddPlayerBlood();
        }
    }

    public void MonsterCrashBack()
    {
    }

    public void ShowPerfectComboCount()
    {
        AddPerfectAttackCount();
    }

    /// <summary>
    /// Ends a life. With isReturn, used when a monster is swapped for a box or prefab, no KPI,
    /// sound, loot, score or particle is given and isDie stays false. Otherwise each reward is
    /// given at most once. Either way the model is hidden, the object is pooled and movement is
    /// frozen.
    /// </summary>
    public virtual void MonsterDie(bool isReturn = false)
    {
        if (!isDie && !isReturn)
        {
            onKillMonsterKPIChange();
            isDie = true;
        }
        canAttackedByPlayer = false;
        isFaShiZhaoHuan = false;
        enabled = false;
        if (!isReturn)
        {
            PlayMonsterDieSound();
        }
        if (!isReturn)
        {
            // Names starting with E_N_T give treasure, fever types give nothing here, and in guide
            // mode no loot is given. Otherwise the JINBI_EVENT mode gives a coin sack and other
            // modes roll a chest.
            if (base.transform.name.StartsWith("E_N_T"))
            {
                GetMonsterTreasure();
            }
            else if (!(GetType().ToString() == "FerverMonster") && !(GetType().ToString() == "FerverFlyMonster") && !playerScript.isGuide)
            {
                if (CurPlayMode != GAMEPLAYMODE.JINBI_EVENT)
                {
                    ChestBonus();
                }
                else
                {
                    GetMonsterCoin();
                }
            }
        }
        if (monsterLifeBar != null)
        {
            monsterLifeBar.HideAllBlood();
        }
        // Time-scored skins add no score here. For an imperfect kill, AddPerfectAttackCount then
        // FinalAttackPerfectChangge takes the multiplier 1 → 2 → 1; a perfect kill keeps 2.
        if (CurAddScorType == ScoreType.Score && !isReturn && !isAddScoreByKillMonster)
        {
            isAddScoreByKillMonster = true;
            AddPerfectAttackCount();
            FinalAttackPerfectChangge();
            playerScript.ingamedatamanager.AddScoreByKillMonster(GetMonsterFinalScore(), isPerfectAttack, perfectComboCount);
        }
        if (!isReturn)
        {
            PlayDieParticle();
        }
        // HideMonster returns the object to the pool before the movement stop and animation reset
        // that follow.
        monsterAnimationController.ResetIdel();
        HideMonster();
        MonsterbasicMovement.StopMove();
        MonsterbasicMovement.SetFixPostion(true);
        monsterAnimationController.ResetState();
        AfterDie();
    }

    /// <summary>
    /// Priority 3 selects the electric death effect; anything else gets the front explosion at a
    /// random x/y offset and z -2.
    /// </summary>
    public virtual void PlayDieParticle()
    {
        if (dieExplosionEeffectsPriority == 3)
        {
            playerScript.particleActiveManager.CreateElectricMonsterDieParticle(resetMonsterDieParticleTime, modelContainer.transform);
        }
        else
        {
            playerScript.particleActiveManager.CreateMonsterDieFrontParticle(resetMonsterDieParticleTime, modelContainer.transform, new Vector3(UnityEngine.Random.Range(lowX, upX), UnityEngine.Random.Range(lowY, upY), -2f), false);
        }
    }

    private void ReduceMonsterBlood()
    {
    }

    /// <summary>
    /// Faces the player and starts ADVANCE, which Update steps each frame. With a zero advanceTime
    /// it only clears canAdvancing.
    /// </summary>
    public virtual void MonsterAdvanceMove(bool orientation)
    {
        LookAt();
        if (advanceTime != 0f)
        {
            mosterState = MonsterState.ADVANCE;
            canAdvancing = false;
            monsterAnimationController.PlayAdvanceAnimation();
        }
        else
        {
            canAdvancing = false;
        }
    }

    /// <summary>
    /// The warning voice plays only on entering WARNING, while the animation call repeats every
    /// frame the condition holds.
    /// </summary>
    public virtual void MonsterWarning()
    {
        if (mosterState != MonsterState.WARNING)
        {
            PlayWarningSound();
        }
        mosterState = MonsterState.WARNING;
        monsterAnimationController.PlayWarningAnimation();
    }

    /// <summary>
    /// Starts a scare run at monsterRunVelcity for a random 2–5 s (int Random.Range excludes 6).
    /// The run can't be hit and ignores other monsters. With isRightNow false, the scare animation
    /// plays for 0.6 s before the state becomes SCARERUN.
    /// </summary>
    public virtual void MonsterRun(bool isRightNow = true)
    {
        isRuning = true;
        canAttackedByPlayer = false;
        MonsterAttackMonsterTrigger.enabled = false;
        MonsterbasicMovement.StartMove(monsterRunVelcity, false);
        monsterRunTotalTime = 0f;
        monsterRunTime = UnityEngine.Random.Range(2, 6);
        if (isRightNow)
        {
            mosterState = MonsterState.SCARERUN;
            monsterAnimationController.PlayScareRunAnimation();
        }
        else
        {
            StartCoroutine(WaitScare());
        }
        WhenTheRun();
    }

    public virtual void WhenTheRun()
    {
    }

    /// <summary>
    /// Plays the scare voice and animation, waits 0.6 s, then switches to SCARERUN so Update starts
    /// timing the run.
    /// </summary>
    private IEnumerator WaitScare()
    {
        mAudioService.PlaytAudio("VO_Enemy_Scare", 1f, false);
        monsterAnimationController.PlayScareAnimation();
        yield return new WaitForSeconds(0.6f);
        mosterState = MonsterState.SCARERUN;
        monsterAnimationController.PlayScareRunAnimation();
    }

    /// <summary>
    /// Puts back what MonsterRun turned off and returns to IDEL.
    /// </summary>
    public void MonsterRunStop()
    {
        isRuning = false;
        canAttackedByPlayer = true;
        MonsterAttackMonsterTrigger.enabled = true;
        MonsterbasicMovement.StopMove(false);
        mosterState = MonsterState.IDEL;
        monsterAnimationController.PlayRunToIdelAnimation();
        WhenStopRun();
    }

    public virtual void WhenStopRun()
    {
    }

    /// <summary>
    /// Hit-back: the destination is backDistance along the road, the timer starts at zero, and
    /// Update stops the move.
    /// </summary>
    public void MonsterHitBackMove(float VelcityZ, bool orientation)
    {
        canAttackedByPlayer = false;
        lastState = 1;
        backTotalTime = 0f;
        backZpoportion = Monsterroadfollower.GetDestinationZpropotionPath(backDistance);
        MonsterbasicMovement.StartMove(VelcityZ, orientation);
        mosterState = MonsterState.BEHITBACK;
        monsterAnimationController.PlayHitBackAnimation();
    }

    /// <summary>
    /// Scare-back uses backScareDistance and backScareTime, which are set from outside. Update ends
    /// the move and MonsterHitScareBackStopMove then starts a run.
    /// </summary>
    public void MonsterHitScareBackMove(float VelcityZ, bool orientation)
    {
        canAttackedByPlayer = false;
        mAudioService.PlayYinXiao("VO_Enemy_Scare");
        lastState = 1;
        backScareTotalTime = 0f;
        backScareZpoportion = Monsterroadfollower.GetDestinationZpropotionPath(backScareDistance);
        MonsterbasicMovement.StartMove(VelcityZ, orientation);
        mosterState = MonsterState.SCAREBACK;
        monsterAnimationController.PlayHitBackAnimation();
    }

    public virtual void MonsterScare()
    {
        monsterAnimationController.PlayScareAnimation();
    }

    /// <summary>
    /// Attack-back hides the shadow, zhunxin and guide tips, and marks lastState 2, so a fall
    /// during it still counts a combo.
    /// </summary>
    public void MonsterAttackMove(float VelcityZ, bool orientation)
    {
        Shadow.SetActive(false);
        CloseZhunXin();
        CloseGuideTips();
        canAttackedByPlayer = false;
        lastState = 2;
        backAttackZpoportion = Monsterroadfollower.GetDestinationZpropotionPath(backAttackDistance);
        backAttackTotalTime = 0f;
        MonsterbasicMovement.StartMove(VelcityZ, orientation);
        mosterState = MonsterState.BEATTACKBACK;
        monsterAnimationController.PlayAttackBackAnimation();
    }

    /// <summary>
    /// Shared death start. A bomb from the front (isZhengMian) sends the destination
    /// backDieDistance the other way. The kill score and kill energy are granted here once, and the
    /// state is always set to DIEBACK, whatever CurMonsterState holds.
    /// </summary>
    private void MonsterDieMoveDo(float VelcityZ, bool isZhengMian, MonsterState CurMonsterState)
    {
        if (!isZhengMian)
        {
            backDieZpoportion = Monsterroadfollower.GetDestinationZpropotionPath(backDieDistance);
        }
        else
        {
            backDieZpoportion = Monsterroadfollower.GetDestinationZpropotionPath(0f - backDieDistance);
        }
        if (!isAddScoreByKillMonster)
        {
            isAddScoreByKillMonster = true;
            AddPerfectAttackCount();
            FinalAttackPerfectChangge();
            float monsterFinalScore = GetMonsterFinalScore();
            playerScript.ingamedatamanager.AddScoreByKillMonster(monsterFinalScore, isPerfectAttack, perfectComboCount);
        }
        // Kill energy is skipped in fever, when energy is full, or if already granted this life.
        if (!playerScript.isFever && !isAddKillEnergy && !playerScript.isEnegyMax)
        {
            playerScript.ingamedatamanager.addEnergyByKillMonster(isPerfectAttack);
            playerScript.particleActiveManager.CreatePlayerAddEnergyByKill(0.08f);
            isAddKillEnergy = true;
        }
        backDieTotalTime = 0f;
        MonsterbasicMovement.StartMove(VelcityZ, isZhengMian);
        mosterState = MonsterState.DIEBACK;
        canAdvancing = false;
        monsterAnimationController.PlayDieAnimation();
    }

    private void MonsterDieMove(float VelcityZ, bool orientation)
    {
        canAttackedByPlayer = false;
        MonsterAttackMonsterTrigger.enabled = false;
        Shadow.SetActive(false);
        CloseZhunXin();
        CloseGuideTips();
        MonsterDieMoveDo(VelcityZ, orientation, MonsterState.DIEBACK);
    }

    private void MonsterTreadDieMove(float VelcityZ, bool orientation)
    {
        canAttackedByPlayer = false;
        MonsterDieMoveDo(VelcityZ, orientation, MonsterState.TREADDIEBACK);
    }

    /// <summary>
    /// Ends the advance and returns to IDEL, playing a pending happy animation instead of a random
    /// idle.
    /// </summary>
    public void MonsterAdvanceStopMove()
    {
        canAttackedByPlayer = true;
        if (needPlayHappy)
        {
            needPlayHappy = false;
            monsterAnimationController.PlayHappyAnimation();
        }
        else
        {
            monsterAnimationController.PlayRandomIdel();
        }
        mosterState = MonsterState.IDEL;
    }

    /// <summary>
    /// Ends a hit-back. Unless a happy animation is pending, AfterHitBackStop picks stand-up,
    /// warning or attack by distance.
    /// </summary>
    public virtual void MonsterHitBackStopMove()
    {
        canAttackedByPlayer = true;
        MonsterbasicMovement.StopMove(false);
        LookAt();
        SetComfirmStatus(false);
        if (needPlayHappy)
        {
            mosterState = MonsterState.IDEL;
            needPlayHappy = false;
            monsterAnimationController.PlayHappyAnimation();
        }
        else
        {
            AfterHitBackStop();
        }
    }

    public virtual void SetComfirmStatus(bool canComfirmStatus)
    {
    }

    /// <summary>
    /// Ends a scare-back. Without a pending happy animation the monster flees at once by way of
    /// MonsterRun(false).
    /// </summary>
    public virtual void MonsterHitScareBackStopMove()
    {
        canAttackedByPlayer = true;
        MonsterbasicMovement.StopMove(false);
        LookAt();
        if (needPlayHappy)
        {
            mosterState = MonsterState.IDEL;
            needPlayHappy = false;
            monsterAnimationController.PlayHappyAnimation();
        }
        else
        {
            MonsterRun(false);
        }
    }

    /// <summary>
    /// Ends an attack-back and shows the shadow again that MonsterAttackMove hid.
    /// </summary>
    public void MonsterAttackBackStopMove()
    {
        MonsterbasicMovement.StopMove(false);
        canAttackedByPlayer = true;
        LookAt();
        SetComfirmStatus(false);
        if (needPlayHappy)
        {
            mosterState = MonsterState.IDEL;
            needPlayHappy = false;
            monsterAnimationController.PlayHappyAnimation();
        }
        else
        {
            AfterAttackBackStop();
        }
        Shadow.SetActive(true);
    }

    /// <summary>
    /// For names other than BaseE_N_C, fixes the attack trigger shape. In the player's lane it uses
    /// the forward box and stops facing the player; in other lanes it uses the side box.
    /// </summary>
    public virtual void SelectTriggerRange()
    {
        if (!name.StartsWith("BaseE_N_C"))
        {
            SetSelectColider(true);
            if (basicLeftRigthMovement.GetNowRoadIndex() == playerScript.basicLeftRigthMovement.GetNowRoadIndex())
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

    /// <summary>
    /// Stand-up states are left through CheckPlayAttackAnimationDistance once the player comes
    /// within warning or attack range.
    /// </summary>
    protected void MonsterHitStandUp()
    {
        monsterAnimationController.PlayHitStandUpAnimation();
        mosterState = MonsterState.HITGETUP;
    }

    protected void MonsterAttackStandUp()
    {
        monsterAnimationController.PlayAttackStandUpAnimation();
        mosterState = MonsterState.ATTACKGETUP;
    }

    /// <summary>
    /// Picks the follow-up from the z gap. Beyond warning range: stand up. Between attack and
    /// warning range: warn. Inside attack range: attack. Each needs the BEHITBACK state and player
    /// control. Any other case warns.
    /// </summary>
    public virtual void CheckDistanceForHitBackStop()
    {
        if (Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) > warningTriggerDistance && mosterState == MonsterState.BEHITBACK && playerScript.isControl)
        {
            MonsterHitStandUp();
        }
        else if ((Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) <= warningTriggerDistance && Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) > playAttackAnimationDistance) && mosterState == MonsterState.BEHITBACK && playerScript.isControl)
        {
            HitBackToWarning();
        }
        else if (Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) <= playAttackAnimationDistance && mosterState == MonsterState.BEHITBACK && playerScript.isControl)
        {
            HitBackToAttack();
        }
        else
        {
            HitBackToWarning();
        }
    }

    /// <summary>
    /// The same choice as CheckDistanceForHitBackStop, for the end of an attack-back.
    /// </summary>
    public virtual void CheckDistanceForAttackBackStop()
    {
        if (Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) > warningTriggerDistance && mosterState == MonsterState.BEATTACKBACK && playerScript.isControl)
        {
            MonsterAttackStandUp();
        }
        else if ((Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) <= warningTriggerDistance && Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) > playAttackAnimationDistance) && mosterState == MonsterState.BEATTACKBACK && playerScript.isControl)
        {
            AttackBackToWarning();
        }
        else if (Mathf.Abs(base.transform.position.z - playerScript.transform.position.z) <= playAttackAnimationDistance && mosterState == MonsterState.BEATTACKBACK && playerScript.isControl)
        {
            AttackBackToAttack();
        }
        else
        {
            AttackBackToWarning();
        }
    }

    /// <summary>
    /// The six transition helpers below each start their blend animation and set the target state.
    /// Only the three warning variants also play the warning voice.
    /// </summary>
    public void HitBackToWarning()
    {
        monsterAnimationController.PlayHitBackToWarning();
        mosterState = MonsterState.WARNING;
        PlayWarningSound();
    }

    public void HitBackToAttack()
    {
        monsterAnimationController.PlayHitBackToAttack();
        mosterState = MonsterState.ATTACKING;
    }

    public void AttackBackToWarning()
    {
        monsterAnimationController.PlayAttackBackToWarning();
        mosterState = MonsterState.WARNING;
        PlayWarningSound();
    }

    public void AttackBackToAttack()
    {
        monsterAnimationController.PlayAttackBackToAttack();
        mosterState = MonsterState.ATTACKING;
    }

    public void HitGetUpToWarning()
    {
        monsterAnimationController.PlayHitGetUpToWarning();
        mosterState = MonsterState.WARNING;
        PlayWarningSound();
    }

    public void HitGetUpToAttack()
    {
        monsterAnimationController.PlayHitGetUpToAttack();
        mosterState = MonsterState.ATTACKING;
    }

    public void AttackGetUpToWarning()
    {
        monsterAnimationController.PlayAttackGetUpToWarning();
        mosterState = MonsterState.WARNING;
        PlayWarningSound();
    }

    public void AttackGetUpToAttack()
    {
        monsterAnimationController.PlayAttackGetUpToAttack();
        mosterState = MonsterState.ATTACKING;
    }

    /// <summary>
    /// Finishes a death move: stops movement, shows the shadow and hands over to MonsterDie, which
    /// pools the object. In fever the die animation is played again first.
    /// </summary>
    public virtual void MonsterDieStopMove()
    {
        SetComfirmStatus(false);
        MonsterbasicMovement.StopMove();
        backDieTotalTime = 0f;
        mosterState = MonsterState.IDE;
        if (playerScript.isFever)
        {
            monsterAnimationController.PlayDieAnimation();
        }
        Shadow.SetActive(true);
        MonsterDie();
    }

    /// <summary>
    /// Main hit entry. It may upgrade the state to DIEBACK, plays hit audio, returns early if the
    /// monster is already dying, marks death when blood is gone, fires a combo, starts the move for
    /// the state, adds a lane turn, tilt or shrink from backDirection, adds a jump, and hides
    /// colliders until the move ends.
    /// </summary>
    public virtual void MonsterBackMove(bool isNeedJump, MonsterState state, bool isMonster = false, bool isfromPlayer = false, bool isBombAttack = false, bool isThiefMonster = false, bool isBeAttacked = false, bool isSpecialMonster = false)
    {
        bool isHuge = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
        // With shield or isHuge, every state except SCAREBACK is turned into DIEBACK.
        if ((ToolScripts.inShield || isHuge) && state != MonsterState.DIEBACK && state != MonsterState.SCAREBACK)
        {
            state = MonsterState.DIEBACK;
        }
        // No hit audio in fever. Special monsters use their own sound, and scare-back and hit-back
        // play none.
        if (!playerScript.isFever)
        {
            if (isSpecialMonster)
            {
                mAudioService.PlayYinXiao("SFX_Case_Attack");
            }
            else
            {
                if (state != MonsterState.SCAREBACK && state != MonsterState.BEHITBACK)
                {
                    PlayRandowAttckAudio();
                }
            }
        }
        // A second hit on a dying monster only turns off its monster-against-monster trigger.
        if (mosterState == MonsterState.DIEBACK || isDie)
        {
            MonsterAttackMonsterTrigger.enabled = false;
            return;
        }
        // Death is marked for any state once blood is at or below 0, not only for DIEBACK.
        if (state == MonsterState.DIEBACK || monsterBlood <= 0f)
        {
            onKillMonsterKPIChange();
            if (GetType().ToString() == "FerverMonster" || GetType().ToString() == "FerverFlyMonster")
            {
                CoinBonus();
            }
            isDie = true;
        }
        isByOtherMonsterTouch = isMonster;
        // Only hits from the player that are not scares advance the combo.
        if (!isMonster && !isBeAttacked && state != MonsterState.SCAREBACK)
        {
            playerScript.ingamedatamanager.TriggerCombo();
        }
        if (state == MonsterState.DIEBACK)
        {
            SetDieExplosionPriority(1);
        }
        if (state == MonsterState.BEATTACKBACK)
        {
            MonsterAttackMove(backAttackVelcityZ, false);
        }
        else if (state == MonsterState.BEHITBACK)
        {
            ClearPerfectAttackMutiple();
            if (isMonster)
            {
                beforByMonsterHitState = mosterState;
            }
            MonsterHitBackMove(backVelcityZ, false);
        }
        else if (state == MonsterState.SCAREBACK)
        {
            ClearPerfectAttackMutiple();
            MonsterAttackMonsterTrigger.enabled = false;
            MonsterHitScareBackMove(backScareVelcityZ, false);
        }
        else if (state == MonsterState.DIEBACK)
        {
            // Bomb kills: a push of z below -0.5 runs the death move forward, a push within ±0.5
            // gives a death in place at speed 0, and anything else moves backward.
            if (isBombAttack && backDirection.z < -0.5f)
            {
                MonsterDieMove(backDieVelcityZ, true);
            }
            else if (isBombAttack && backDirection.z <= 0.5f && backDirection.z >= -0.5f)
            {
                MonsterDieMove(0f, false);
            }
            else
            {
                MonsterDieMove(backDieVelcityZ, false);
            }
        }
        else if (state == MonsterState.TREADDIEBACK)
        {
            if (isBombAttack && backDirection.z < -0.5f)
            {
                MonsterTreadDieMove(backTreadDieVelcityZ, true);
            }
            else if (isBombAttack && backDirection.z <= 0.5f && backDirection.z >= -0.5f)
            {
                MonsterTreadDieMove(0f, false);
            }
            else
            {
                MonsterTreadDieMove(backTreadDieVelcityZ, false);
            }
        }
        // x above 0.5 turns right and x below -0.5 turns left, timed to the move. A DIEBACK
        // crosses landCount lanes in backDieTime / landCount per lane and tilts the model. A
        // DIEBACK with a small x only shrinks.
        if (GetBackDirection(state).x > 0.5f)
        {
            if (state == MonsterState.BEATTACKBACK)
            {
                basicLeftRigthMovement.TurnRigth(backAttackTime);
            }
            else if (state == MonsterState.BEHITBACK)
            {
                if (!isThiefMonster)
                {
                    basicLeftRigthMovement.TurnRigth(backTime);
                }
            }
            else if (state == MonsterState.DIEBACK)
            {
                // Example: backDieTime 0.6 s over 3 lanes gives 0.2 s per lane change.
                if (landCount != 0)
                {
                    basicLeftRigthMovement.TurnRightNIndex(backDieTime / (float)landCount, landCount);
                }
                RotateMonsterModle(1);
                if (isNeedJump)
                {
                    MonsterbasicMovement.Jump(dieBackJumpHeight, backDieTime / 2f, true);
                }
            }
        }
        else if (GetBackDirection(state).x < -0.5f)
        {
            if (state == MonsterState.BEATTACKBACK)
            {
                basicLeftRigthMovement.TurnLeft(backAttackTime);
            }
            else if (state == MonsterState.BEHITBACK)
            {
                if (!isThiefMonster)
                {
                    basicLeftRigthMovement.TurnLeft(backTime);
                }
            }
            else if (state == MonsterState.DIEBACK)
            {
                if (landCount != 0)
                {
                    basicLeftRigthMovement.TurnLeftNIndex(backDieTime / (float)landCount, landCount);
                }
                RotateMonsterModle(2);
                if (isNeedJump)
                {
                    MonsterbasicMovement.Jump(dieBackJumpHeight, backDieTime / 2f, true);
                }
            }
        }
        else if (state == MonsterState.DIEBACK)
        {
            MonsterDieTweenScale();
        }
        // Jump height per state, with the apex at half the move time, for example hit-back 1.0 s
        // peaks at 0.5 s.
        if (isNeedJump)
        {
            if (state == MonsterState.BEATTACKBACK)
            {
                MonsterbasicMovement.Jump(attackBackJumpHeight, backAttackTime / 2f, true);
            }
            else if (state == MonsterState.BEHITBACK)
            {
                if (!isThiefMonster)
                {
                    MonsterbasicMovement.Jump(hitBackJumpHeight, backTime / 2f, true);
                }
            }
            else if (state == MonsterState.SCAREBACK)
            {
                MonsterbasicMovement.Jump(hitScareBackJumpHeight, backScareTime / 2f, true);
            }
            else if (state == MonsterState.DIEBACK)
            {
                MonsterbasicMovement.Jump(dieBackJumpHeight, backDieTime / 2f, true);
            }
            else if (state == MonsterState.TREADDIEBACK)
            {
                MonsterbasicMovement.Jump(treadDieBackJumpHeight, backTreadDieTime / 2f, true);
            }
        }
        // Hides this monster's triggers for the length of the move.
        CloseColliderWithDelay(state, isfromPlayer);
    }

    public void ResetBackDirection()
    {
        backDirection = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Turns off all three triggers. The monster-against-monster trigger is skipped for BaseE_N_C
    /// names.
    /// </summary>
    public void HideColliderImmediate()
    {
        if (!base.name.StartsWith("BaseE_N_C"))
        {
            MonsterAttackMonsterTrigger.enabled = false;
        }
        attackTrigger.enabled = false;
        monsterTrigger.enabled = false;
    }

    /// <summary>
    /// Turns the triggers back on. For BaseE_N_C names only the monster trigger is enabled.
    /// </summary>
    public void ShowColliderImmediate()
    {
        if (!base.name.StartsWith("BaseE_N_C"))
        {
            attackTrigger.enabled = true;
            MonsterAttackMonsterTrigger.enabled = true;
        }
        monsterTrigger.enabled = true;
    }

    /// <summary>
    /// The one running trigger-restore coroutine. CloseColliderWithDelay stops it before starting a
    /// new one, so an earlier, shorter wait can't re-enable the triggers mid-move.
    /// </summary>
    protected Coroutine delayShowClliderCoroutine;

    /// <summary>
    /// Starts the wait only while the object is active, since an inactive object can't run
    /// coroutines.
    /// </summary>
    public virtual void CloseColliderWithDelay(MonsterState state, bool isfromPlayer = false)
    {
        if (base.transform.gameObject.activeSelf)
        {
            if (delayShowClliderCoroutine != null) base.StopCoroutine(delayShowClliderCoroutine);
            delayShowClliderCoroutine = StartCoroutine(DelayShowCllider(state, isfromPlayer));
        }
    }

    /// <summary>
    /// Subclasses may return true to restore triggers even at zero blood.
    /// </summary>
    public virtual bool CanShowTrigger()
    {
        return false;
    }

    /// <summary>
    /// Wait used for every state except hit-back: the attack-back distance divided by its speed.
    /// </summary>
    public virtual float GetYiedTime()
    {
        return backAttackDistance / backAttackVelcityZ;
    }

    public float GetHitBackYiedTime()
    {
        return backTime;
    }

    public virtual bool GetCanHideMonsterAttackMonsterTrrigger()
    {
        return true;
    }

    /// <summary>
    /// Turns off the attack trigger, and the monster trigger too when the hit was not from the
    /// player. It waits the move time and turns the triggers back on only if the monster still has
    /// blood or CanShowTrigger allows it.
    /// </summary>
    private IEnumerator DelayShowCllider(MonsterState state, bool isHideMonster = true)
    {
        attackTrigger.enabled = false;
        if (!isHideMonster)
        {
            monsterTrigger.enabled = false;
        }
        if (GetCanHideMonsterAttackMonsterTrrigger())
        {
            MonsterAttackMonsterTrigger.enabled = true;
        }
        float time = 0f;
        if (state != MonsterState.BEHITBACK)
        {
            time = GetYiedTime();
        }
        else
        {
            time = GetHitBackYiedTime();
        }
        yield return new WaitForSeconds(time);
        if (monsterBlood > 0f || CanShowTrigger())
        {
            if (!base.name.StartsWith("BaseE_N_C"))
            {
                attackTrigger.enabled = true;
                MonsterAttackMonsterTrigger.enabled = true;
            }
            monsterTrigger.enabled = true;
        }
    }

    /// <summary>
    /// Outside fever, a monster in the middle of an advance or back move only marks needPlayHappy;
    /// that move's stop method plays the animation. Others play it and go idle at once.
    /// </summary>
    public virtual void PlayMonsterHappyAnimator()
    {
        if (!playerScript.isFever)
        {
            if (mosterState == MonsterState.ADVANCE || mosterState == MonsterState.BEATTACKBACK || mosterState == MonsterState.BEHITBACK || mosterState == MonsterState.SCAREBACK)
            {
                needPlayHappy = true;
                return;
            }
            monsterAnimationController.PlayHappyAnimation();
            mosterState = MonsterState.IDEL;
        }
    }

    /// <summary>
    /// Entering a special road lets an E_N_N monster roll a swap into a question box in
    /// WenHaoXiangZi mode, or into a buff box in NewbieHuoDong until one has been made.
    /// </summary>
    public void GoInToSpecialRoad(SpecialRoadPath nowSpecialPath)
    {
        MonsterbasicMovement.EnterSpecialRoadTrigger(nowSpecialPath);
        if (gameObject.name.StartsWith("E_N_N"))
        {
            if (CurBattleMode == GameBattleMode.WenHaoXiangZi)
            {
                ChangeWenHaoBox();
            }
            else if (CurBattleMode == GameBattleMode.NewbieHuoDong && !CurLevelisChange)
            {
                ChangeBuffBox();
            }
        }
    }

    public void ExitSpecialRoad(SpecialRoadPath nowSpecialPath)
    {
        MonsterbasicMovement.ExitSpecialRoadTrigger(nowSpecialPath);
    }

    /// <summary>
    /// Outside fever, gives the lateral mover the wall position in this monster's local space so it
    /// can push away from it.
    /// </summary>
    public virtual void moveBackLeftRight(GameObject sideWall, GameObject monster)
    {
        if (!playerScript.isFever)
        {
            Vector3 vector = monster.transform.InverseTransformPoint(sideWall.transform.position);
            basicLeftRigthMovement.moveBackLeftRight(vector, sideWall);
        }
    }

    public void ResetIdelState()
    {
    }

    /// <summary>
    /// Starts a fast fall with gravity and downward speed of -30. The flag makes the next Update
    /// kill the monster.
    /// </summary>
    public void fallDown()
    {
        isfalldie = true;
        MonsterbasicMovement.SetGravity(-30f);
        MonsterbasicMovement.SetVelocityY(-30f);
    }

    /// <summary>
    /// Fills any missing references from the fixed child layout and adds missing helper components:
    /// lateral mover, ray caster, movement listener and super-jump manager. The animation
    /// controller and monster trigger are fetched again on every call.
    /// </summary>
    protected void CheckObjectIsNull()
    {
        if (modelContainer == null)
        {
            modelContainer = m_trsfSelf.GetChild(0).gameObject;
        }
        if (centralPivot == null)
        {
            centralPivot = m_trsfSelf.GetChild(2).gameObject;
        }
        if (MonsterbasicMovement == null)
        {
            MonsterbasicMovement = base.gameObject.GetComponentInChildren<BasicMovement>();
        }
        if (Monsterroadfollower == null)
        {
            Monsterroadfollower = MonsterbasicMovement.roadFollower;
        }
        if (basicLeftRigthMovement == null)
        {
            // The lateral mover is added to modelContainer, so it moves with the road-following
            // child.
            basicLeftRigthMovement = modelContainer.gameObject.AddComponent<BasicLeftRigthMovement>();
        }
        monsterAnimationController = base.gameObject.GetComponent<MonsterAnimationController>();
        monsterAnimationController.Resett();
        if (attackTrigger == null)
        {
            attackTrigger = modelContainer.transform.GetChild(0).GetComponent<BoxCollider>();
        }
        if (!name.StartsWith("BaseE_N_C") && MonsterAttackMonsterTrigger == null)
        {
            MonsterAttackMonsterTrigger = modelContainer.transform.GetChild(1).GetComponent<BoxCollider>();
        }
        monsterTrigger = modelContainer.transform.GetChild(2).GetComponent<BoxCollider>();
        if (autoTurnerRayCast == null)
        {
            autoTurnerRayCast = modelContainer.transform.gameObject.AddComponent<AutoTurnerRayCast>();
        }
        // The listener and super-jump manager are added only once per object, so their callbacks
        // are not registered twice when Reset runs again.
        if (monsterBasicMovementListener == null)
        {
            monsterBasicMovementListener = base.gameObject.AddComponent<MonsterBasicMovementListener>();
            MonsterbasicMovement.AddBaisicMovementListener(monsterBasicMovementListener);
        }
        if (superJumpManager == null)
        {
            superJumpManager = modelContainer.transform.gameObject.AddComponent<SuperJumpManagerNew>();
            superJumpManager.IniteCallBack(AnyHeigthSuperJump, JumpDownYSpeed, Monsterroadfollower, base.transform.GetChild(0).transform);
        }
    }

    public virtual void GetMonsterTreasure()
    {
    }

    public SpecialRoadPath GetNowSpecialRoadPath()
    {
        return MonsterbasicMovement.GetNowSpecialRoadPath();
    }

    public virtual void AfterDie()
    {
    }

    public virtual void AfterUpdate()
    {
    }

    /// <summary>
    /// Subclasses extend this per-life hook. The base sets the movement's original ground level to
    /// -1.
    /// </summary>
    public virtual void AfterReset()
    {
        MonsterbasicMovement.SetOriginalCurrentGroundLevel(-1f);
    }

    /// <summary>
    /// Moves warning and stand-up monsters into attack or warning states by distance. The monster
    /// must be on the player's height side: above 3000 in fever and below 3000 otherwise. The
    /// player must be alive; a warning attack also needs player blood and either control or an
    /// active guide.
    /// </summary>
    public virtual void CheckPlayAttackAnimationDistance()
    {
        bool onPlayerLayer = false;
        if (playerScript.feverModeManager.isInFever)
        {
            if (base.transform.position.y > 3000f)
            {
                onPlayerLayer = true;
            }
        }
        else if (base.transform.position.y < 3000f)
        {
            onPlayerLayer = true;
        }
        if (distanceWithPlayer <= playAttackAnimationDistance && mosterState == MonsterState.WARNING && playerScript.ingamedatamanager.getBlood() > 0 && onPlayerLayer && (playerScript.isControl || NewbieGuideServiceScripts.GetGuideIndex() != -1) && playAttackAnimationDistance > 0f && !playerScript.fallDie && !playerScript.crashDie)
        {
            ChangeStatusToAttacking();
        }
        if (distanceWithPlayer <= playAttackAnimationDistance && mosterState == MonsterState.HITGETUP && playerScript.isControl && playAttackAnimationDistance > 0f && !playerScript.fallDie && !playerScript.crashDie)
        {
            HitGetUpToAttack();
        }
        if (distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer > playAttackAnimationDistance && mosterState == MonsterState.HITGETUP && playerScript.isControl && warningTriggerDistance > 0f && playAttackAnimationDistance > 0f && !playerScript.fallDie && !playerScript.crashDie)
        {
            HitGetUpToWarning();
        }
        if (distanceWithPlayer <= playAttackAnimationDistance && mosterState == MonsterState.ATTACKGETUP && playerScript.isControl && playAttackAnimationDistance > 0f && !playerScript.fallDie && !playerScript.crashDie)
        {
            AttackGetUpToAttack();
        }
        if (distanceWithPlayer <= warningTriggerDistance && distanceWithPlayer > playAttackAnimationDistance && mosterState == MonsterState.ATTACKGETUP && playerScript.isControl && warningTriggerDistance > 0f && playAttackAnimationDistance > 0f && !playerScript.fallDie && !playerScript.crashDie)
        {
            AttackGetUpToWarning();
        }
    }

    /// <summary>
    /// Base score by name prefix, checked in order, with 40 for unlisted names. E_N_TC, E_N_TD and
    /// E_N_TR must be tested before any shorter E_N_T match.
    /// </summary>
    public virtual float GetMonsterBasicScore()
    {
        if (name.StartsWith("E_F_F"))
        {
            return 40f;
        }
        if (name.StartsWith("E_F_N"))
        {
            return 20f;
        }
        if (name.StartsWith("E_N_F"))
        {
            return 40f;
        }
        if (name.StartsWith("E_N_G"))
        {
            return 60f;
        }
        if (name.StartsWith("E_N_N"))
        {
            return 20f;
        }
        if (name.StartsWith("E_N_TC"))
        {
            return 40f;
        }
        if (name.StartsWith("E_N_TD"))
        {
            return 40f;
        }
        if (name.StartsWith("E_N_TR"))
        {
            return 40f;
        }
        if (name.StartsWith("E_N_S"))
        {
            return 120f;
        }
        if (name.StartsWith("E_N_H"))
        {
            return 200f;
        }
        return 40f;
    }

    /// <summary>
    /// Time-scored skins also change battle time as a side effect: BadSnowMan adds 2 s, and other
    /// skins subtract through GetJianTime. HuoBi grants currency. The returned score uses blood
    /// capped at 12, for example E_N_N with 4 blood in HELLTTRAVEL gives (20 + 20) * 2.5 = 100.
    /// </summary>
    public virtual float GetMonsterFinalScore()
    {
        if (CurAddScorType == ScoreType.Time)
        {
            if (CurMonsterXingXiang == MonsterXingXiangType.BadSnowMan)
            {
                GetAddTime();
            }
            else
            {
                GetJianTime();
            }
        }
        else if (CurAddScorType == ScoreType.HuoBi)
        {
            GetHuoBi();
        }
        return (GetMonsterBasicScore() + 5f * Mathf.Min(monsterTotalBlood, 12f)) * BaseScorXishu;
    }

    /// <summary>
    /// Extra-time multiplier from the beer hit count: count - 2, limited to 0..3. Example: 3 hits
    /// give 1, 5 hits give 3, 9 hits give 3, and 1 hit gives 0.
    /// </summary>
    private int JianShiJianBeiShu()
    {
        int extraBeerTimes = playerScript.ingamedatamanager.GetAttackBeerTimes() - 2;
        if (extraBeerTimes >= 4)
        {
            return 3;
        }
        if (extraBeerTimes < 0)
        {
            return 0;
        }
        extraBeerTimes %= 4;
        return extraBeerTimes;
    }

    public virtual float GetMonsterTotalBlood()
    {
        return monsterTotalBlood;
    }

    /// <summary>
    /// Fever disappear: plays the effect, keeps the last forward position, drops the life bar, and
    /// parks names starting with E_F off-road at a random negative z.
    /// </summary>
    public virtual void ferverMontserDisaper()
    {
        playerScript.particleActiveManager.CreateMonsterDieFrontParticle(resetMonsterDieParticleTime, modelContainer.transform, new Vector3(UnityEngine.Random.Range(lowX, upX), UnityEngine.Random.Range(lowY, upY), 0f), true);
        if (modelContainer.transform.position.z > 0f)
        {
            diePosition = modelContainer.transform.position;
        }
        if (monsterLifeBar != null)
        {
            monsterLifeBar.ReturnLifeBar();
        }
        if (m_trsfSelf.name.StartsWith("E_F"))
        {
            m_trsfSelf.position = new Vector3(100f, 100f, -200 - UnityEngine.Random.Range(1, 20) * 5);
        }
    }

    /// <summary>
    /// A fever monster that touched the player is hidden and pooled with all its triggers turned
    /// off.
    /// </summary>
    public void FeverMontserAttackPlayer()
    {
        playerScript.particleActiveManager.CreateMonsterDieFrontParticle(resetMonsterDieParticleTime, modelContainer.transform, new Vector3(UnityEngine.Random.Range(lowX, upX), UnityEngine.Random.Range(lowY, upY), 0f), true);
        HideMonster();
        if (!base.name.StartsWith("BaseE_N_C"))
        {
            attackTrigger.enabled = false;
            MonsterAttackMonsterTrigger.enabled = false;
        }
        monsterTrigger.enabled = false;
    }

    /// <summary>
    /// Parks the object at (100, 100, -205…-295) before pooling. Random.Range(1,20) gives 1–19
    /// steps of 5, and the negative z makes GetPosition return diePosition.
    /// </summary>
    public virtual void HideMonster()
    {
        if (modelContainer.transform.position.z > 0f)
        {
            diePosition = modelContainer.transform.position;
        }
        m_trsfSelf.position = new Vector3(100f, 100f, -200 - UnityEngine.Random.Range(1, 20) * 5);
        ObjectPool.DefaultObjectPool.returnObjectToPool(base.gameObject);
    }

    /// <summary>
    /// A position that stays useful after death: the stored diePosition once the model is parked at
    /// z ≤ 0.
    /// </summary>
    public Vector3 GetPosition()
    {
        if (modelContainer.transform.position.z <= 0f)
        {
            return diePosition;
        }
        return modelContainer.transform.position;
    }

    public virtual void PlayAttackSound()
    {
    }

    /// <summary>
    /// Warning voices 1–4, played only when the player's parent is below height 3000.
    /// </summary>
    public virtual void PlayWarningSound()
    {
        if (playerScript.transform.parent.position.y < 3000f)
        {
            int voiceIndex = UnityEngine.Random.Range(1, 5);
            mAudioService.PlayYuYin("VO_Enemy_warning" + voiceIndex, 0.6f);
        }
    }

    public virtual void PlayMonsterDieSound()
    {
        if (!playerScript.isFever)
        {
            mAudioService.PlayYinXiao("SFX_Enemy_Dead_boom");
        }
    }

    /// <summary>
    /// A one-lane turn takes 3 / monsterRunVelcity seconds, for example 3 / 80 = 0.0375 s; the
    /// coroutine clears isTurning afterwards.
    /// </summary>
    public void MonsterTurnLeft()
    {
        basicLeftRigthMovement.TurnLeft(3f / monsterRunVelcity);
        StartCoroutine(WaitSetTurning(3f / monsterRunVelcity));
    }

    public void MonsterTurnRight()
    {
        basicLeftRigthMovement.TurnRigth(3f / monsterRunVelcity);
        StartCoroutine(WaitSetTurning(3f / monsterRunVelcity));
    }

    /// <summary>
    /// An N-lane turn splits the one-lane time by N, so 3 lanes at speed 80 take 0.0125 s each.
    /// Index 0 keeps the one-lane time and avoids dividing by zero.
    /// </summary>
    public void MonsterTurnLeftN(int index)
    {
        float time;
        if (index == 0)
        {
            time = 3f / monsterRunVelcity;
        }
        else
        {
            time = 3f / monsterRunVelcity / (float)index;
        }
        basicLeftRigthMovement.TurnLeftNIndex(time, index);
        StartCoroutine(WaitSetTurning(time));
    }

    public void MonsterTurnRightN(int index)
    {
        float time;
        if (index == 0)
        {
            time = 3f / monsterRunVelcity;
        }
        else
        {
            time = 3f / monsterRunVelcity / (float)index;
        }
        basicLeftRigthMovement.TurnRightNIndex(time, index);
        StartCoroutine(WaitSetTurning(time));
    }

    public virtual void MonsterJump(float height, float time)
    {
        MonsterbasicMovement.Jump(height, time, true);
    }

    public virtual void AfterHitBackStop()
    {
        CheckDistanceForHitBackStop();
    }

    public virtual void AfterAttackBackStop()
    {
        CheckDistanceForAttackBackStop();
    }

    /// <summary>
    /// Facing the player again also clears the locked trigger choice, so SelectTriggerRange runs
    /// again when the monster comes close.
    /// </summary>
    public virtual void LookAt()
    {
        isLookAtPlayer = true;
        SetSelectColider(false);
    }

    public virtual void NotLookAt()
    {
        isLookAtPlayer = false;
    }

    public void SetSelectColider(bool value)
    {
        isAlreadySelectColider = value;
    }

    private IEnumerator WaitSetTurning(float time)
    {
        yield return new WaitForSeconds(time);
        isTurning = false;
    }

    /// <summary>
    /// Copies the perfect status into isPerfectAttack at hit time; isForceSet makes it perfect
    /// regardless of distance.
    /// </summary>
    public void SetIsPerfectAttack(bool isForceSet = false)
    {
        if (isForceSet)
        {
            isPerfectStatus = true;
        }
        if (isPerfectStatus)
        {
            isPerfectAttack = true;
        }
        else
        {
            isPerfectAttack = false;
        }
    }

    /// <summary>
    /// Pays 2 with the double-coin tool and 1 without it, as coins normally or as GainYuRenbi
    /// during special events. Fever-type monsters also add to their own counters.
    /// </summary>
    public virtual void CoinBonus()
    {
        if (ToolScripts.inDoubleCoin)
        {
            if (!GameGate.sharedInstance.isSpecialEventTime())
            {
                playerScript.ingamedatamanager.temporarySavePointDataManager.GainCoin(2);
                if (GetType().ToString() == "FerverMonster" || GetType().ToString() == "FerverFlyMonster")
                {
                    playerScript.ingamedatamanager.temporarySavePointDataManager.FromFeverMonsterCoin += 2;
                }
            }
            else
            {
                playerScript.ingamedatamanager.temporarySavePointDataManager.GainYuRenbi(2);
                if (GetType().ToString() == "FerverMonster" || GetType().ToString() == "FerverFlyMonster")
                {
                    playerScript.ingamedatamanager.temporarySavePointDataManager.FromFeverMonsterYRCoin += 2;
                }
            }
        }
        else if (!GameGate.sharedInstance.isSpecialEventTime())
        {
            playerScript.ingamedatamanager.temporarySavePointDataManager.GainCoin(1);
            if (GetType().ToString() == "FerverMonster" || GetType().ToString() == "FerverFlyMonster")
            {
                playerScript.ingamedatamanager.temporarySavePointDataManager.FromFeverMonsterCoin++;
            }
        }
        else
        {
            playerScript.ingamedatamanager.temporarySavePointDataManager.GainYuRenbi(1);
            if (GetType().ToString() == "FerverMonster" || GetType().ToString() == "FerverFlyMonster")
            {
                playerScript.ingamedatamanager.temporarySavePointDataManager.FromFeverMonsterYRCoin++;
            }
        }
    }

    /// <summary>
    /// Heals the player 3 when outside fever and a CanAddBlood roll passes.
    /// </summary>
    public void MosterDieAddPlayerBlood()
    {
        if (!playerScript.isFever && CanAddBlood())
        {
            playerScript.ingamedatamanager.addBlood(false, 3);
        }
    }

    /// <summary>
    /// 1 tilts the model 45° on z, 2 tilts it -45°, and both also shrink it; any other index resets
    /// the rotation at once, without a tween.
    /// </summary>
    public virtual void RotateMonsterModle(int index)
    {
        if (index == 1)
        {
            centralPivotModel.transform.DOLocalRotate(new Vector3(0f, 180f, 45f), DieNeedTweenTimes);
            MonsterDieTweenScale();
        }
        else if (index == 2)
        {
            centralPivotModel.transform.DOLocalRotate(new Vector3(0f, 180f, -45f), DieNeedTweenTimes);
            MonsterDieTweenScale();
        }
        else
        {
            centralPivotModel.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
    }

    /// <summary>
    /// Names starting with E_N_H keep their size on death. Other models shrink to 0.6 over 0.2 s.
    /// </summary>
    private void MonsterDieTweenScale()
    {
        if (MonsterDieTweenScal != null)
        {
            MonsterDieTweenScal.Kill();
        }
        if (!base.name.StartsWith("E_N_H"))
        {
            MonsterDieTweenScal = DG.Tweening.DOTween.To(() => centralPivotModel.transform.localScale, delegate (Vector3 x)
            {
                centralPivotModel.transform.localScale = x;
            }, DieTweenToScale, DieNeedTweenTimes);
        }
    }

    /// <summary>
    /// Re-arms the advance and drops a pending happy animation. A monster not in DIEBACK or RUN
    /// goes to a random idle.
    /// </summary>
    public virtual void LetAllMonsterIdel()
    {
        canAdvancing = true;
        needPlayHappy = false;
        if (mosterState != MonsterState.DIEBACK && mosterState != MonsterState.RUN)
        {
            monsterAnimationController.ResetState();
            monsterAnimationController.PlayRandomIdel();
            mosterState = MonsterState.IDEL;
        }
    }

    public void LetMonsterNotLookAtPlayer()
    {
        if (isAlreadySelectColider)
        {
            NotLookAt();
        }
    }

    /// <summary>
    /// With the default argument, sets the combo multiplier back to 1.
    /// </summary>
    public void ClearPerfectAttackMutiple(bool _clearComboMutiple = true)
    {
        if (_clearComboMutiple)
        {
            perfectComboCount = 1;
        }
    }

    /// <summary>
    /// Raises the multiplier, capped at 2.
    /// </summary>
    public void AddPerfectAttackCount()
    {
        perfectComboCount++;
        if (perfectComboCount > 2)
        {
            perfectComboCount = 2;
        }
    }

    /// <summary>
    /// For a kill that is not perfect, a multiplier of 2 drops to 1; a perfect kill leaves it
    /// unchanged.
    /// </summary>
    public void FinalAttackPerfectChangge()
    {
        if (!isPerfectAttack)
        {
            if (perfectComboCount > 1 && perfectComboCount != 5)
            {
                perfectComboCount--;
            }
            if (perfectComboCount >= 2)
            {
                isPerfectAttack = true;
            }
        }
    }

    /// <summary>
    /// After the player dies, monsters ahead of the player stop turning toward them.
    /// </summary>
    private void CheckLookAtPlayerByPlayerDie()
    {
        if (base.transform.position.z > playerScript.transform.position.z)
        {
            NotLookAt();
        }
    }

    public void HideMonsterModel()
    {
        isShowModel = false;
        modelContainer.transform.gameObject.SetActive(false);
        centralPivot.transform.gameObject.SetActive(false);
    }

    public void ShowMonsterModel()
    {
        isShowModel = false;
        modelContainer.transform.gameObject.SetActive(true);
        centralPivot.transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Restarts the summon sound, so repeated calls don't stack copies, then shows the particle.
    /// </summary>
    public void ShowPartical()
    {
        mAudioService.StopAudio("SFX_Summoner_Callup");
        mAudioService.PlaytAudio("SFX_Summoner_Callup", 1f, false);
        partical.SetActive(true);
    }

    public void showshield()
    {
        partical.SetActive(true);
    }

    public void HidePartical()
    {
        partical.SetActive(false);
    }

    public virtual bool GetIsCanAttackMonster()
    {
        return true;
    }

    /// <summary>
    /// Super-jump callback given to SuperJumpManagerNew in CheckObjectIsNull. It hides the shadow
    /// and zhunxin while airborne.
    /// </summary>
    public void AnyHeigthSuperJump(float superJumpGravity, float superJumpVelocity, float superJumpHeigth)
    {
        isSuperjumping = true;
        Shadow.SetActive(false);
        CloseZhunXin();
        MonsterbasicMovement.JumpWithGravityAndVelocity(superJumpGravity, superJumpVelocity, superJumpHeigth);
        monsterAnimationController.PlayJumpAnimation();
    }

    /// <summary>
    /// Sets the road follower's speed only when both movement references exist.
    /// </summary>
    public void SetMonsterSpeed(float veloctiy)
    {
        if (MonsterbasicMovement != null && Monsterroadfollower != null)
        {
            Monsterroadfollower.speed = veloctiy;
        }
    }

    public void SetMonsterKillState(int _KillType)
    {
        killState_KillType = _KillType;
    }

    /// <summary>
    /// Reports a kill to the KPI tracker with killState_KillType. Reskinned monsters and kills in
    /// guide mode are not reported.
    /// </summary>
    private void onKillMonsterKPIChange()
    {
        string monsterName = GetType().ToString();
        if (CurMonsterXingXiang == MonsterXingXiangType.Monster && !playerScript.isGuide)
        {
            playerScript.ingamedatamanager.KillMonsterKPIChange(monsterName, killState_KillType, isPerfectAttack, playerScript.ingamedatamanager.GetCurrentCombo());
        }
    }

    public void onKillMonsterKPIChange(int _killType)
    {
        string monsterName = GetType().ToString();
        if (CurMonsterXingXiang == MonsterXingXiangType.Monster && !playerScript.isGuide)
        {
            playerScript.ingamedatamanager.KillMonsterKPIChange(monsterName, _killType, isPerfectAttack, playerScript.ingamedatamanager.GetCurrentCombo());
        }
    }

    /// <summary>
    /// A lost road path ends the monster's life at once.
    /// </summary>
    private void CheckpathScriptisNull()
    {
        if (Monsterroadfollower.pathScript == null)
        {
            MonsterDie();
        }
    }

    /// <summary>
    /// The monster-against-monster trigger is on only in IDEL, WARNING and ATTACKING.
    /// </summary>
    public virtual void CheckMonsterTouchTrigger()
    {
        if (mosterState == MonsterState.IDEL || mosterState == MonsterState.WARNING || mosterState == MonsterState.ATTACKING)
        {
            MonsterAttackMonsterTrigger.enabled = true;
        }
        else
        {
            MonsterAttackMonsterTrigger.enabled = false;
        }
    }

    /// <summary>
    /// Reloads the total blood from config and refills the current blood and life bar.
    /// </summary>
    private void RestMonsterBlood()
    {
        monsterTotalBlood = GetMonsterTotalBlood(base.transform.name);
        monsterBlood = monsterTotalBlood;
        if (monsterLifeBar != null)
        {
            monsterLifeBar.InitMonsterBlood(monsterBlood);
        }
    }

    public Vector3 GetmodelContainerPos()
    {
        return modelContainer.transform.position;
    }

    /// <summary>
    /// Blood from config, checked in order. In DARK and NORMAL modes, an E_N_H with zero
    /// haveBloodOffset uses its table value and the others use the mode's level data. Other E_N_
    /// names use the table, a floor of 3 at low levels, or formulas for EASYTTRAVEL and CHUNJIE,
    /// with the level as fallback. Names outside E_N_ get 1.
    /// </summary>
    private int GetMonsterTotalBlood(string MonsterName)
    {
        Dictionary<string, MonsterParameter> monsterParameter = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMonsterParameter();
        // This branch indexes the table by name for E_N_H before any ContainsKey check, so those
        // names must exist in it.
        if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.NORMAL)
        {
            if (MonsterName.StartsWith("E_N_H") && monsterParameter[MonsterName].haveBloodOffset == 0f)
            {
                return monsterParameter[MonsterName].monsterBlood;
            }
            if (CurPlayMode == GAMEPLAYMODE.DARK)
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData().MonsterBlood;
            }
            if (CurPlayMode == GAMEPLAYMODE.NORMAL)
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurGoldCityJinxLevelModeData().MonsterBlood;
            }
        }
        if (MonsterName.StartsWith("E_N_"))
        {
            // A name missing from the table logs an error and falls back to 1 blood.
            if (!monsterParameter.ContainsKey(MonsterName) || monsterParameter[MonsterName] == null)
            {
                Debug.LogError("Warning!!!配置表缺少origanalame！怪物配置将不起作用！！");
                return 1;
            }
            if (MonsterName.StartsWith("E_N_H") && monsterParameter[MonsterName].haveBloodOffset == 0f)
            {
                return monsterParameter[MonsterName].monsterBlood;
            }
            // Before guide 0, monsters without a blood offset use their table value.
            if (monsterParameter[MonsterName].haveBloodOffset == 0f && !NewbieGuideServiceScripts.IsGuideOccured(0))
            {
                return monsterParameter[MonsterName].monsterBlood;
            }
            // Names starting with E_N_S or E_N_T have 3 blood up to level 3 in any of the
            // remaining modes.
            if (MonsterName.StartsWith("E_N_S") || MonsterName.StartsWith("E_N_T"))
            {
                if (CurrectGameLevel <= 3)
                {
                    return 3;
                }
            }
            if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL)
            {
                // EASYTTRAVEL: half the level, rounded up, at least 1. Level 1 gives 1, level 4
                // gives 2 and level 5 gives 3; E_N_S and E_N_T names add 3.
                int blood = CurrectGameLevel / 2;
                if (blood <= 0)
                {
                    blood = 1;
                }
                else
                {
                    blood += CurrectGameLevel % 2;
                }
                if (MonsterName.StartsWith("E_N_H") && monsterParameter[MonsterName].haveBloodOffset == 0f)
                {
                    blood = monsterParameter[MonsterName].monsterBlood;
                }
                if (MonsterName.StartsWith("E_N_S") || MonsterName.StartsWith("E_N_T"))
                {
                    blood += 3;
                }
                return blood;
            }
            // CHUNJIE modes: 1 before guide 10201, then level plus the buff bonus from
            // BuffManager.
            if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
            {
                if (!NewbieGuideServiceScripts.IsGuideOccured(10201))
                {
                    return 1;
                }
                return CurrectGameLevel + SingleTon<BuffManager>.ShareSingleTon.GetMonsterAddBlood();
            }
            return CurrectGameLevel;
        }
        return 1;
    }

    /// <summary>
    /// Difficulty level from the save data, never below 1.
    /// </summary>
    private int CurrectGameLevel
    {
        get
        {
            if (Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow() > 1)
            {
                return Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow();
            }
            return 1;
        }
    }

    private void PlayRandowAttckAudio()
    {
        if (name.StartsWith("E_N_H"))
        {
            mAudioService.StopAudio("SFX_Huge_Hit");
        }
        mAudioService.PlayYinXiao(WeaponAudioName);
        mAudioService.PlayYinXiao("SFX_Beat");
    }

    private void MonsterLifeBarShow()
    {
        if (monsterLifeBar != null)
        {
            monsterLifeBar.Reset();
            monsterLifeBar.InitMonsterBlood(monsterBlood);
        }
    }

    /// <summary>
    /// Lifesteal roll. The threshold is XiXueOneBloodGailv, read as a percent of 100, and the roll
    /// is 0–99. It passes for 1 ≤ roll ≤ threshold, so a value of 30 passes 30 times in 100.
    /// </summary>
    public bool CanAddBlood()
    {
        int rollRange = 100;
        int threshold = (int)((float)JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().XiXueOneBloodGailv / 100f * (float)rollRange);
        int roll = UnityEngine.Random.Range(0, rollRange);
        if (roll <= threshold && roll > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chest roll in Normal battle mode. It needs the event unlocked and not complete, fewer than 5
    /// chests this run, and this run's count below 900 minus the stored total. The chance per 1000
    /// comes from a level curve with a floor of 10 and may be raised by the role buff and
    /// GameGate.NurseUpGaiLv.
    /// </summary>
    private bool CanGetHuShiChest()
    {
        if (!nurseService.GetIsUnlockHuShiEvent())
        {
            return false;
        }
        if (nurseService.GetIsCompleteHuShiEvent())
        {
            return false;
        }
        int maxChestsPerRun = 5;
        // Both counts pass through FaLaoHuHang.JieFaLaoZheng before use.
        int totalChests = FaLaoHuHang.JieFaLaoZheng(nurseService.GetTotalGetNurseChestCount());
        int chestsLeft = 900 - totalChests;
        if (chestsLeft <= 0)
        {
            return false;
        }
        int runChests = FaLaoHuHang.JieFaLaoZheng(playerScript.ingamedatamanager.temporarySavePointDataManager.GetCurrentTrophyData().HushiChestCount);
        if (runChests >= chestsLeft)
        {
            return false;
        }
        if (runChests >= maxChestsPerRun)
        {
            return false;
        }
        int level = CurrectGameLevel;
        // Example: level 5 gives -3 + 12 + 10 = 19, level 10 peaks at 22, and level 20 falls to
        // the floor of 10. Random.Range(0,1000) <= 19 passes for 20 values in 1000.
        int chance = (int)(-0.12f * (float)level * (float)level + 2.4f * (float)level + 10f);
        if (chance <= 10)
        {
            chance = 10;
        }
        if (nurseService.GetIsGaiLvUp())
        {
            chance = (int)(((float)chance + JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddGetNurseBoxGailvBuff * 15f) * (1f + (float)GameGate.sharedInstance.NurseUpGaiLv * 0.1f));
        }
        if (UnityEngine.Random.Range(0, 1000) <= chance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Event chest roll for the mode-specific battle modes. The mode's config must allow a chest;
    /// the chance per 1200 then comes from a level curve floored at 25.
    /// </summary>
    public bool CanGetHuoDongChest()
    {
        bool result = false;
        
        switch (CurBattleMode)
        {
            case GameBattleMode.BaZi:
                result = playerScript.ingamedatamanager.mDaBaInGameConfig.GetIsCanGetChest();
                break;
            case GameBattleMode.WenHaoXiangZi:
                result =  playerScript.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetIsCanGetChest();
                break;
            case GameBattleMode.BuLang:
                result = playerScript.ingamedatamanager.mBuLangInGameConfig.GetIsCanGetChest();
                break;
            case GameBattleMode.GoodBadBuLang:
                result = playerScript.ingamedatamanager.mGoodBadBuLangInGameConfig.GetIsCanGetChest();
                break;
            case GameBattleMode.WuSuoPu:
                result = playerScript.ingamedatamanager.mWuSuoPuInGameConfig.GetIsCanGetChest();
                break;
        }
        if(result)
        {
            int level = CurrectGameLevel;
            // The curve peaks at level 10 with -12 + 24 + 15 = 27; at most levels the floor of 25
            // applies, giving 26 passing values in 1200.
            int chance = (int)(-0.12f * (float)level * (float)level + 2.4f * (float)level + 15f);
            if (chance <= 25)
            {
                chance = 25;
            }
            if (UnityEngine.Random.Range(0, 1200) <= chance)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each hit on a Xiong skin adds a beer hit. A hurt voice plays on counts 1, 4, 7 and so on,
    /// cycling through three clips by count / 3 % 3: 1 gives clip 1, 4 gives clip 2, 7 gives clip 3
    /// and 10 gives clip 1 again.
    /// </summary>
    private void CheckNeedPlayBeerAudio()
    {
        if (CurMonsterXingXiang == MonsterXingXiangType.Xiong)
        {
            playerScript.ingamedatamanager.AddAttackBeerTimes();
            if (playerScript.ingamedatamanager.GetAttackBeerTimes() % 3 == 1)
            {
                int time = playerScript.ingamedatamanager.GetAttackBeerTimes() / 3 % 3;
                PlayBeerBeAttackAudio(time);
            }
        }
    }

    private void PlayBeerBeAttackAudio(int Time)
    {
        switch (Time)
        {
            case 0:
                mAudioService.PlayYuYin("c000_VO_XiongHurt1");
                break;
            case 1:
                mAudioService.PlayYuYin("c000_VO_XiongHurt2");
                break;
            case 2:
                mAudioService.PlayYuYin("c000_VO_XiongHurt3");
                break;
        }
    }

    /// <summary>
    /// Super-jump landing callback: sets gravity and vertical speed on the movement directly.
    /// </summary>
    public void JumpDownYSpeed(float JumpGravity, float JumpVelocityY)
    {
        MonsterbasicMovement.SetGravity(JumpGravity);
        MonsterbasicMovement.SetVelocityY(JumpVelocityY);
    }

    /// <summary>
    /// Removes 5 plus the beer multiplier in seconds of battle time, for example 3 beer hits take
    /// away 6 s, and returns the negative value.
    /// </summary>
    private int GetJianTime()
    {
        int seconds = 5 + (int)(1f * (float)JianShiJianBeiShu());
        ToolManager.sharedToolManager.AddCJBattleT(-seconds, false);
        return -seconds;
    }

    /// <summary>
    /// Adds a fixed 2 s of battle time.
    /// </summary>
    private int GetAddTime()
    {
        int seconds = 2;
        ToolManager.sharedToolManager.AddCJBattleT(seconds, false);
        return seconds;
    }

    /// <summary>
    /// Grants 10–29 event currency (int Random.Range excludes 30).
    /// </summary>
    private int GetHuoBi()
    {
        int huoBiCount = UnityEngine.Random.Range(10, 30);
        Player.sharedPlayer().ingamedatamanager.GetHuodongBi(huoBiCount, true);
        return huoBiCount;
    }

    public MonsterXingXiangType GetMonsterXingxiang()
    {
        return CurMonsterXingXiang;
    }

    /// <summary>
    /// Same refill as RestMonsterBlood, reachable from outside.
    /// </summary>
    public void RefreshMonsterBloodValue()
    {
        monsterTotalBlood = GetMonsterTotalBlood(base.transform.name);
        monsterBlood = monsterTotalBlood;
        if (monsterLifeBar != null)
        {
            monsterLifeBar.InitMonsterBlood(monsterBlood);
        }
    }

    /// <summary>
    /// In WenHaoXiangZi mode, rolls once per life and turns the monster into a question box 69
    /// times in 100.
    /// </summary>
    private void ChangeWenHaoBox()
    {
        if (CurBattleMode == GameBattleMode.WenHaoXiangZi && !isZhaoHuan && !isFaShiZhaoHuan)
        {
            isZhaoHuan = true;
            if (UnityEngine.Random.Range(0, 100) > 100 - ChuWenHaoXiangziGaiLv)
            {
                ZhaoWenHaoBox();
            }
        }
    }

    /// <summary>
    /// Only on a special road whose collider is longer than 15 on z and wider than 3 on x. The
    /// pooled prefab is placed at the born x/y and this monster's z, then this monster is retired
    /// through the isReturn path, without rewards.
    /// </summary>
    private void ZhaoWenHaoBox()
    {
        if (MonsterbasicMovement.specialRoadPool != null && MonsterbasicMovement.specialRoadPool.Count > 0)
        {
            BoxCollider component = MonsterbasicMovement.specialRoadPool[0].GetComponent<BoxCollider>();
            if (!(component.size.z <= 15f) && !(component.size.x <= 3f))
            {
                string name = playerScript.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetSuiJiHeZiPrefabName();
                // The pool invokes this callback with the fetched object; MonsterDie(true) runs
                // inside it.
                ObjectPool.DefaultObjectPool.GetObjectFromPool(name, delegate (GameObject temp)
                {
                    temp.transform.parent = trsfRootMonster;
                    Vector3 bornLocalPosition = gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition();
                    temp.GetComponent<DongTaiZhangAiManagerBase>().ResetDatas();
                    temp.transform.localPosition = new Vector3(bornLocalPosition.x, bornLocalPosition.y, base.transform.localPosition.z);
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localEulerAngles = Vector3.zero;
                    MonsterDie(true);
                });
            }
        }
    }

    public void SetISFaShiZhaoHuan()
    {
        isFaShiZhaoHuan = true;
    }

    /// <summary>
    /// NewbieHuoDong version of the box swap, with the same 69-in-100 roll.
    /// </summary>
    private void ChangeBuffBox()
    {
        if (CurBattleMode == GameBattleMode.NewbieHuoDong && !isZhaoHuan && !isFaShiZhaoHuan)
        {
            isZhaoHuan = true;
            if (UnityEngine.Random.Range(0, 100) > 100 - BuffBoxGaiLv)
            {
                ShenChengBuffBox();
            }
        }
    }

    private void ShenChengBuffBox()
    {
        if (MonsterbasicMovement.specialRoadPool != null && MonsterbasicMovement.specialRoadPool.Count > 0)
        {
            // The static flag is set as soon as a special road is found, even if the collider is
            // too small to place the box.
            CurLevelisChange = true;
            BoxCollider component = MonsterbasicMovement.specialRoadPool[0].GetComponent<BoxCollider>();
            if (!(component.size.z <= 15f) && !(component.size.x <= 3f))
            {
                string name = "BuffChest";
                ObjectPool.DefaultObjectPool.GetObjectFromPool(name, delegate (GameObject temp)
                {
                    temp.transform.parent = trsfRootMonster;
                    Vector3 bornLocalPosition = gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition();
                    temp.transform.localPosition = new Vector3(bornLocalPosition.x, bornLocalPosition.y + 3f, base.transform.localPosition.z);
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localEulerAngles = Vector3.zero;
                    temp.GetComponent<BuffModeBuffTool>().ResetDatas();
                    MonsterDie(true);
                });
            }
        }
    }

    /// <summary>
    /// BaZi version: with JiantouGaiLv 100 the roll passes 99 times in 100 and swaps in a pooled
    /// BaseE_N_C box monster.
    /// </summary>
    private void ChangeBaZi()
    {
        if (CurBattleMode == GameBattleMode.BaZi && !isZhaoHuan && !isFaShiZhaoHuan)
        {
            isZhaoHuan = true;
            if (UnityEngine.Random.Range(0, 100) > 100 - JiantouGaiLv)
            {
                ZhaoHuanJianTouBox();
            }
        }
    }

    private void ZhaoHuanJianTouBox()
    {
        if (MonsterbasicMovement.specialRoadPool != null && MonsterbasicMovement.specialRoadPool.Count > 0)
        {
            BoxCollider component = MonsterbasicMovement.specialRoadPool[0].GetComponent<BoxCollider>();
            if (!(component.size.z <= 15f) && !(component.size.x <= 3f))
            {
                ObjectPool.DefaultObjectPool.GetObjectFromPool("BaseE_N_C", delegate (GameObject temp)
                {
                    temp.transform.parent = trsfRootMonster;
                    // The born position is fetched but not used; the box takes this monster's own
                    // local position.
                    gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition();
                    temp.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z);
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localEulerAngles = Vector3.zero;
                    temp.GetComponent<JianTouBoxMonster>().Reset();
                    MonsterDie(true);
                });
            }
        }
    }

    /// <summary>
    /// Coin sack of 10–19 coins, paid once per life.
    /// </summary>
    protected void GetMonsterCoin()
    {
        if (!isGetQianDai)
        {
            int count = UnityEngine.Random.Range(10, 20);
            GetMonsterCoin(count);
            isGetQianDai = true;
        }
    }

    /// <summary>
    /// Normal battle mode rolls the CanGetHuShiChest chest, and other battle modes roll the event
    /// chest. Both drop at the position of child 0.
    /// </summary>
    private void ChestBonus()
    {
        if (CurBattleMode == GameBattleMode.Normal)
        {
            if (CanGetHuShiChest())
            {
                HuShiChestBonus();
            }
        }
        else if (CanGetHuoDongChest())
        {
            GetHuoDongChest();
        }
    }

    private void HuShiChestBonus()
    {
        playerScript.ingamedatamanager.GetMonsterBoomHuShiChest(1, base.transform.GetChild(0).position);
    }

    private void GetHuoDongChest()
    {
        playerScript.ingamedatamanager.GetHuoDongChest(1, base.transform.GetChild(0).position);
    }

    protected void GetMonsterDiamond(int Count)
    {
        playerScript.ingamedatamanager.GetBoomDiamond(Count, base.transform.GetChild(0).position);
    }

    protected void GetMonsterCoin(int Count)
    {
        playerScript.ingamedatamanager.GetMonsterBoomQianDai(Count, base.transform.GetChild(0).position);
    }

    /// <summary>
    /// WuSuoPu swap for E_N_N and E_N_G names, rolled once per life; see ChangeBlueXinPianDistance
    /// for the odds.
    /// </summary>
    private void ChangeBlueXinPian()
    {
        if ((gameObject.name.StartsWith("E_N_N") || gameObject.name.StartsWith("E_N_G")) && CurBattleMode == GameBattleMode.WuSuoPu && !isChangeXinPian)
        {
            isChangeXinPian = true;
            if (UnityEngine.Random.Range(0, 100) >= 100 - BuLuXinPianGaiLv)
            {
                ShengChengYinShenBlueXinPian();
            }
        }
    }

    /// <summary>
    /// Replaces this monster with the pooled prefab named by the WuSuoPu config, placed like the
    /// question box, and retires this one without rewards.
    /// </summary>
    private void ShengChengYinShenBlueXinPian()
    {
        string name = playerScript.ingamedatamanager.mWuSuoPuInGameConfig.GetWuSuoPuMonsterPrefabName();
        ObjectPool.DefaultObjectPool.GetObjectFromPool(name, delegate (GameObject temp)
        {
            temp.transform.parent = trsfRootMonster;
            Vector3 bornLocalPosition = gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition();
            temp.GetComponent<DongTaiZhangAiManagerBase>().ResetDatas();
            temp.transform.localPosition = new Vector3(bornLocalPosition.x, bornLocalPosition.y, base.transform.localPosition.z);
            temp.transform.localScale = Vector3.one;
            temp.transform.localEulerAngles = Vector3.zero;
            MonsterDie(true);
        });
    }

    /// <summary>
    /// A monster can be hit only when the per-frame attackable flag is set and it is not running,
    /// scared or dying.
    /// </summary>
    public bool CanBeAttack()
    {
        if (mosterState != MonsterState.SCARERUN && mosterState != MonsterState.DIEBACK && mosterState != MonsterState.SCAREBACK && mosterState != MonsterState.RUN && mosterState != MonsterState.RUNCALLUP && canAttackedByPlayer)
        {
            return true;
        }
        return false;
    }
}
