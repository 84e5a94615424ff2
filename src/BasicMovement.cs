/*
 * Moves a character through a level in one Update pass: a RoadFollower carries it along the path
 * while this component owns the vertical axis. Each frame it takes the ground height from a pool
 * of SpecialRoadPath triggers and then applies gravity, jump arcs, timed Y tweens, wall climbs and
 * rolls. Trigger callbacks add and remove roads, and the insert order matters because Update takes
 * the last entry, or the last one flagged isInSideInOtherTrigger, as the current road. Jump, Down,
 * DiveDown, ClimbWall, Roll and startTweenLocalY only set up gravity, velocity and timers that use
 * -1 for inactive. Update then advances those timers with Player.dt and sends
 * BaisicMovementListener callbacks when a phase ends. A BacicMovementStrategy must be set before
 * Update runs, since Update calls it directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BasicMovement : MonoBehaviour
{
    /// <summary>
    /// Carries the character along the path while movement is on; Update calls its UpdatePosition
    /// each frame, and StartMove and Reset pass speed and direction to it.
    /// </summary>
    public RoadFollower roadFollower;
    /// <summary>
    /// Roads the character is inside, in priority order: Update takes the last entry as current
    /// unless an entry is flagged isInSideInOtherTrigger, so EnterSpecialRoadTrigger inserts lower
    /// roads before the ones that must keep priority.
    /// </summary>
    public List<SpecialRoadPath> specialRoadPool;
    /// <summary>
    /// Roll timer in seconds; -1 means no roll, otherwise it is the elapsed time that Update
    /// compares with downTotalTime.
    /// </summary>
    public float downDuration = -1;
    //是否跳跃中
    public bool isJumping;

    //是否下蹲中
    public bool isDown;

    /// <summary>
    /// Set by Roll and cleared by EndRoll or BreakRoll.
    /// </summary>
    public bool isRoll;

    /// <summary>
    /// True from ClimbWall until the climb timer runs out or StopClimb clears it; while true,
    /// Update skips the ground snap and the fall start check.
    /// </summary>
    public bool isClimbing;

    /// <summary>
    /// Set by DiveDown; the landing step in Update clears it and sends LandOver instead of
    /// FallOver.
    /// </summary>
    public bool isDiveDown = false;

    //手动调整玩家初始相对于中间轨道的高度（设为负数则玩家会低于轨道）
    [SerializeField]
    private float currentGroundLevelOrigin = 1f;
    //垂直速度
    private float velocityY = 0;
    //玩家所受重力
    private float gravity;

    /// <summary>
    /// Extra tolerance added to 0.2 in isInMiddleLayer, so the character counts as grounded within
    /// 0.201 of its ground level.
    /// </summary>
    private float middleLayerMargin = 0.001f;

    /// <summary>
    /// Replaced in Awake by the starting local Y, then used there to seed both ground levels.
    /// </summary>
    private float heightAboveWaypoint = 6.1f;
    /// <summary>
    /// Together with normalJumpUpTime it fixes normalGravity and normalUpVelocityY in Awake; the
    /// hop over a climbed wall uses 80% of this height and half that time.
    /// </summary>
    private float normalJumpUpHeight = 6;
    private float normalJumpUpTime = 0.55f;
    /// <summary>
    /// Local Y where the last gravity jump started; GetTotalYMove measures from it while gravity is
    /// nonzero.
    /// </summary>
    private float JumpStartYforAoe;
    /// <summary>
    /// Local Y where the current tween started, re-based by SetStartPsition; the offset getters
    /// measure from it while a tween runs.
    /// </summary>
    private float jumpWithOutGravityStartY;

    /// <summary>
    /// Last nonzero upward speed set through Jump, JumpWithGravityAndVelocity or SetVelocityY.
    /// </summary>
    private float jumpOriginSpeed = 0;

    /// <summary>
    /// True while a tween started with _isLanding runs; cleared when the tween ends, a jump starts
    /// or a climb takes over.
    /// </summary>
    public bool isLanding = false;

    //前行速度
    private float velocityZ;
    //角色是否能水平移动
    [SerializeField]
    private bool isCanMove = false;
    //是否反向移动
    private bool isReverse = false;

    public bool CanLog = false;
    /// <summary>
    /// Frame step copied from Player.dt in each active Update and also read by constraintLerp.
    /// </summary>
    private float dt;

    //当前所在的Collider高度
    private float currentGroundLevel;
    //当前所在的轨道
    private SpecialRoadPath currRoad;

    //上一帧所在的Collider高度
    private float lastGroundLevel;

    //未碰撞时的固定重力值
    private float normalGravity;
    /// <summary>
    /// Launch speed whose arc under normalGravity peaks after normalJumpUpTime; about 32.8 with the
    /// defaults.
    /// </summary>
    private float normalUpVelocityY;

    //碰撞后过渡时间
    private float constraintTime = -1;
    //碰撞后过渡持续时间
    private float constraintPassedTime;
    //碰撞后过渡进度
    private float constraintLerpTime;

    //翻滚持续总时间
    private float downTotalTime = 1f;

    /// <summary>
    /// Default roll length, kept so EndRoll and BreakRoll can restore downTotalTime after Roll
    /// overrides it.
    /// </summary>
    private float finalRollTotalTime;

    //角色下蹲插值开始高度
    private float localYStart;

    //角色下蹲插值结束高度
    private float localYEnd;

    //角色下蹲一次运动的总时间
    private float localYTotalTime;

    //角色下蹲运动的计时器
    private float localYDuration = -1;

    //攀爬计时器
    private float climbCurrentTime = -1;
    //攀爬持续总时间
    private float climbTotalTime = -1;
    //攀爬总高度
    private float climbTargetHeight = -1;

    //是否立即按当前速度停止移动
    private bool isImmediatelyStop = false;

    //当前轨道是否下坡
    [SerializeField]
    private bool isSlowpDown = false;

    //是否停止移动
    [SerializeField]
    private bool isStopping = false;

    //运动策略
    private BacicMovementStrategy bacicMovementStrategy;

    //监听的人
    private List<BaisicMovementListener> listenerLists;

    //是否固定位置
    private bool fixedPostion = false;

    /// <summary>
    /// Set by Down and by the zero-height branch of Jump; when their tween finishes, Update
    /// consumes it and applies gravity -20 so the character settles instead of hovering.
    /// </summary>
    private bool canSetGravity = false;

    /// <summary>
    /// When false, NotifiLandOver sends nothing; startTweenLocalY sets it per tween and a dive
    /// landing forces it true.
    /// </summary>
    private bool localYEndNotif = true;

    //是否只允许沿Z轴移动
    private bool onlyMoveOnZAxis = false;

    //左右墙状态，-1为无
    private int leftOrRightWall = -1;

    /// <summary>
    /// Reused by GetCurrentGroudLevelByRay for each cast.
    /// </summary>
    private Ray ray;

    /// <summary>
    /// Time since the last gravity jump started, or -1 once the peak is handled; while it is 0 or
    /// more, Update does not park the character below ground and watches for velocityY turning
    /// non-positive.
    /// </summary>
    private float jumpCurrentTime = -1;

    /// <summary>
    /// Set when the climb timer runs out and the hop over the top starts, so the hop fires once per
    /// climb; ClimbWall clears it.
    /// </summary>
    private bool climbOverMove = false;

    //记录上次攀爬时间
    private float lastClimbTime = 0;

    /// <summary>
    /// Gravity in effect at the last landing; a value within 1 of 800 suppresses FallOver unless
    /// jumpFallNotifiIsOn is set.
    /// </summary>
    private float fallGravaty = 0f;

    //开始下落，通知开关
    private bool jumpFallNotifiIsOn;

    /// <summary>
    /// Absolute local Y the character is snapped to at the jump peak.
    /// </summary>
    private float jumpTargetHeight;

    private bool isClimbDownCalibration;

    /// <summary>
    /// Offset of the tween from its start in the last frame, or, when a tween overruns, the gap to
    /// the ground before the snap.
    /// </summary>
    private float localYOffsetLastFrame;


    //是否循序攀爬上升
    bool isUpInVelveRenZouBi;

    //是否检查过上下攀爬
    bool isCheckUpDown;

    // Use this for initialization
    void Awake()
    {
        specialRoadPool = new List<SpecialRoadPath>();
        finalRollTotalTime = downTotalTime;
        // Gravity that rises normalJumpUpHeight in normalJumpUpTime is -2h/t², made 20 stronger:
        // -2 * 6 / 0.3025 - 20 ≈ -59.67.
        normalGravity = -2 * (normalJumpUpHeight) / (normalJumpUpTime * normalJumpUpTime) - 20;
        // Launch speed equals gravity times rise time: 59.67 * 0.55 ≈ 32.82.
        normalUpVelocityY = -(normalGravity * normalJumpUpTime);
        // currentGroundLevel still holds its default 0 here, so the character starts at local Y 0
        // and the next lines take that Y as the ground level.
        transform.localPosition = new Vector3(transform.localPosition.x, currentGroundLevel, transform.localPosition.z);
        heightAboveWaypoint = transform.localPosition.y;
        currentGroundLevel = heightAboveWaypoint;
        lastGroundLevel = currentGroundLevel;
        transform.localPosition = new Vector3(transform.localPosition.x, currentGroundLevel, transform.localPosition.z);
    }


    public float GetvelocityZ()
    {
        return velocityZ;
    }
    public void Reset()
    {
        // Returns to an idle grounded state: no roads, zero gravity, a disabled follower at speed
        // 5, ground level 1 rather than currentGroundLevelOrigin, and tween, roll and transition
        // timers back at -1.
        specialRoadPool = new List<SpecialRoadPath>();
        specialRoadPool.Clear();
        currRoad = null;
        currentGroundLevel = 1;
        lastGroundLevel = currentGroundLevel;
        isCanMove = false;
        velocityZ = 0;
        SetGravity(0f);
        velocityY = 0;
        localYDuration = -1f;
        downDuration = -1f;
        constraintTime = -1f;
        isReverse = false;
        roadFollower.enabled = false;
        roadFollower.reverse = false;
        roadFollower.speed = 5;
        isStopping = false;

        isJumping = false;

        isDown = false;

        isRoll = false;

        fixedPostion = false;

        onlyMoveOnZAxis = false;
    }

    //添加BacicMovement的监听者
    public void AddBaisicMovementListener(BaisicMovementListener listener)
    {
        // The list is created on first use, so every notifier checks for null; a listener already
        // present is not added again, so it gets each callback once.
        if (listenerLists == null)
        {
            listenerLists = new List<BaisicMovementListener>();
        }
        if (!listenerLists.Contains(listener))
        {
            listenerLists.Add(listener);
        }
    }

    //获取监听者
    public List<BaisicMovementListener> GetBaisicMovementListener()
    {
        return listenerLists;
    }

    //设置运动策略
    public void SetBasicMovementStrategy(BacicMovementStrategy strategy)
    {
        bacicMovementStrategy = strategy;
    }

    public BacicMovementStrategy GetBacicMovementStrategy()
    {
        return bacicMovementStrategy;
    }

    //设置攀爬定时器
    private void SetLastClimbTime(float time)
    {
        this.lastClimbTime = time;
    }

    //获得角色和当前轨道的距离
    public float GetCurrentDistYFormPlayerToGround()
    {
        // Uses the shared Player's Y, not this object's, measured against this component's ground
        // level.
        return Player.sharedPlayer().transform.localPosition.y - GetCurrentGroundLevel();
    }

    void Update()
    {
        // A fixed position or the Player's result state freezes all movement, timers included.
        if (fixedPostion)
            return;
        if (Player.sharedPlayer().isInResult)
        {
            return;
        }
        //这个if是为了获取当前的SpecialRoadPath
        if (specialRoadPool.Count - 1 >= 0)
        {
            currRoad = specialRoadPool[specialRoadPool.Count - 1];
            for (int i = 0; i < specialRoadPool.Count; ++i)
            {
                if (specialRoadPool[i].isInSideInOtherTrigger)
                {
                    currRoad = specialRoadPool[i];
                }
            }
        }
        else
        {
            currRoad = null;
            // Off-road, a weak gravity between -5 and -1 is replaced by normalGravity so the
            // character drops; the Player keeps the weak value while its raycast manager reports a
            // target.
            if (gravity >= -5f && gravity <= -1f)
            {
                if (name == "Player")
                {
                    if (Player.sharedPlayer().rayCastManager.CheckHasTarget() == false)
                    {
                        SetGravity(normalGravity);
                    }
                }
                else
                {
                    //普通怪下落都需要重力
                    SetGravity(normalGravity);
                }
            }
        }
        // Nothing moves with no gravity, no road and a strategy that forbids position updates.
        if (gravity == 0f && currRoad == null && bacicMovementStrategy.GetIsCanUpdatePostion() == false)
            return;

        // Finishes a deferred StopMove: once the character is on the ground layer, movement is cut
        // and isImmediatelyStop is set so this runs once.
        if (!isImmediatelyStop && isCanMove && isInMiddleLayer() && isStopping)
        {
            isCanMove = false;
            isImmediatelyStop = true;
            velocityZ = 0;
            isReverse = false;
            return;
        }

        // All characters use the Player's time step.
        dt = Player.dt;
        if (isCanMove)
        {
            roadFollower.UpdatePosition();
            // While moving with Z-only movement and no tween running, the vertical logic is
            // skipped for this frame.
            if (onlyMoveOnZAxis && localYDuration == -1f)
            {
                return;
            }
        }

        //物体 Collider碰撞 过渡 一下
        if (constraintTime >= 0)
        {
            constraintLerp();
        }
        // The Player keeps its last ground level while dying from a fall or crash, so the death
        // motion is not pulled back onto a road.
        if (transform.name != "Player" || (!Player.sharedPlayer().fallDie && !Player.sharedPlayer().crashDie))
        {
            lastGroundLevel = currentGroundLevel;
            currentGroundLevel = GetCurrentGroundHeigth();
        }

        if (currRoad == null)
        {
            isSlowpDown = false;
        }
        else
        {
            isSlowpDown = currRoad.isSlowpDown;
        }

        // Ground dropped since last frame while no real gravity acts, so the character walked off
        // an edge: listeners get FallStart and normal gravity starts, except on downhill roads and
        // during climbs. The Player skips gravity while its raycast manager has a target.
        if (lastGroundLevel > currentGroundLevel && Mathf.Abs(gravity) <= 1f && !isSlowpDown && !isClimbing)
        {
            if (listenerLists != null)
            {
                foreach (BaisicMovementListener listener in listenerLists)
                {
                    listener.FallStart();
                }
            }
            if (gameObject.name == "Player" && Player.sharedPlayer().rayCastManager.CheckHasTarget() == true)
            {

            }
            else
            {
                SetGravityToNormal();
            }
        }

        // Resting on a road with no gravity and no tween: any height mismatch, such as after
        // moving onto a road of another height, is removed by snapping to the ground.
        if (Mathf.Abs(currentGroundLevel - transform.localPosition.y) > 0f &&
            gravity == 0f &&
            localYDuration == -1f &&
            currRoad != null && !isClimbing)
        {
            lerpToMiddle();
            transform.localPosition = new Vector3(transform.localPosition.x,
                currentGroundLevel,
                transform.localPosition.z);
        }

        //重力速度改变
        velocityY += gravity * dt;
        // Velocity is updated before position, so the step uses this frame's speed. If the step
        // would sink below the ground outside a jump's rising phase, the character is parked 0.2
        // below it, which lets the landing check below put it back on the ground; a ground level
        // of -1 turns this off.
        if (transform.localPosition.y + velocityY * dt < currentGroundLevel && currentGroundLevel != -1f && jumpCurrentTime < 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
                currentGroundLevel - 0.2f,
                transform.localPosition.z);
        }
        else if (float.IsNaN(transform.localPosition.y + velocityY * dt) == true)
        {
            // A NaN result resets Y to 0 instead of being written to the transform.
            transform.localPosition = new Vector3(transform.localPosition.x,
                0,
                transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
            transform.localPosition.y + velocityY * dt,
            transform.localPosition.z);

        }

        //跳跃计时并判断是否到达最高点
        if (jumpCurrentTime >= 0)
        {
            jumpCurrentTime += dt;

            // The peak is the first frame velocity stops rising. Jump uses gravity -2.1h/t², whose
            // free arc would peak at 1.05h, so the snap tops it at start plus h; for h = 6 the
            // free arc would reach 6.3.
            if (velocityY <= 0 && isJumping == true)
            {
                jumpCurrentTime = -1;
                transform.localPosition = new Vector3(transform.localPosition.x,
                                                jumpTargetHeight,
                                                transform.localPosition.z);
                //notifi
                if (listenerLists != null)
                {
                    foreach (BaisicMovementListener listener in listenerLists)
                    {
                        listener.JumpClimax();
                    }
                }
            }
        }

        //下落中
        if (velocityY <= 0 && transform.localPosition.y < currentGroundLevel
            && constraintTime < 0
            && bacicMovementStrategy.GetIsCanLerpToGroundLevel())
        {
            // Landing, meaning falling and below ground: gravity is recorded before lerpToMiddle
            // can clear it, the character is put on the ground and the jump ends.
            fallGravaty = gravity;
            lerpToMiddle();
            transform.localPosition = new Vector3(transform.localPosition.x,
                    currentGroundLevel,
                    transform.localPosition.z);
            isJumping = false;

            // A dive landing sends LandOver with notifications forced on; other landings send
            // FallOver when the jump asked for it or when the recorded gravity is not about 800.
            if (isDiveDown)
            {
                isDiveDown = false;
                localYEndNotif = true;
                NotifiLandOver();
            }
            else if (jumpFallNotifiIsOn || Mathf.Abs(fallGravaty - 800f) > 1f)
            {
                NotifiFallOver();
            }
        }

        // While the timer runs the character is held at climbTargetHeight with zero gravity; once
        // it passes climbTotalTime, the character hops over the top and the climb ends.
        if (climbCurrentTime >= 0)
        {
            climbCurrentTime += dt;
            //公式
            if (isClimbing && !climbOverMove)
            {
                //判断攀爬是上升还是下降
                if (!isCheckUpDown)
                {
                    // Direction is fixed on the first climbing frame: starting above the target
                    // means a descent, otherwise an ascent, and the clamp below stops motion when
                    // Y crosses the target from that side.
                    if ((transform.localPosition.y - climbTargetHeight) > 0)
                    {
                        isUpInVelveRenZouBi = false;
                    }
                    else
                    {
                        isUpInVelveRenZouBi = true;
                    }
                    isCheckUpDown = true;
                }

                if (isUpInVelveRenZouBi)
                {
                    if (transform.localPosition.y >= climbTargetHeight)
                    {
                        SetVelocityY(0);
                        localYDuration = -1f;
                        isLanding = false;
                        transform.localPosition = new Vector3(transform.localPosition.x,
                                                        climbTargetHeight,
                                                        transform.localPosition.z);
                    }
                }
                else
                {
                    if (transform.localPosition.y <= climbTargetHeight)
                    {
                        SetVelocityY(0);
                        localYDuration = -1f;
                        isLanding = false;
                        transform.localPosition = new Vector3(transform.localPosition.x,
                                                        climbTargetHeight,
                                                        transform.localPosition.z);
                    }
                }
                // Re-applied every climbing frame so nothing set during the climb can pull the
                // character down.
                SetGravity(0f);
            }

            // With the defaults the hop is Jump(4.8, 0.275), launched once thanks to
            // climbOverMove; the elapsed climb time is stored before listeners hear the climb
            // ended.
            if (climbCurrentTime > climbTotalTime && !climbOverMove)
            {
                localYDuration = -1f;
                climbOverMove = true;
                isCheckUpDown = false;
                Jump(normalJumpUpHeight * 0.8f, normalJumpUpTime * 0.5f, true);
                SetLastClimbTime(climbCurrentTime);
                NotifiClimbOver();
                NotifiClimbStatusDefeault();
            }
            // Timer and climbing flag clear in the same frame the hop starts; the gravity and jump
            // stages run the hop from then on.
            if (climbCurrentTime > climbTotalTime)
            {
                climbCurrentTime = -1;
                isClimbing = false;
            }

        }

        // Linear tween, Y = start + (end - start) * elapsed / total. Example: start 1, end 4,
        // total 0.5 s gives Y 2.5 after 0.25 s.
        if (localYDuration >= 0)
        {
            localYDuration += dt;

            //角色正在下蹲
            float perent = localYDuration / localYTotalTime;
            localYOffsetLastFrame = (localYEnd - localYStart) * perent;
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                    localYStart + localYOffsetLastFrame,
                                                    transform.localPosition.z);

            //判断下蹲完成
            bool notifi = false;
            // Done once Y reaches or passes the end from the tween's side; a tween whose start
            // equals its end finishes on its first frame.
            if (localYStart >= localYEnd)
            {
                if (transform.localPosition.y <= localYEnd)
                {
                    notifi = true;
                }
            }
            else
            {
                if (transform.localPosition.y >= localYEnd)
                {
                    notifi = true;
                }
            }

            // Normal end: snap to the end, clear the tween, and for Down or a zero-height Jump
            // switch to gravity -20 before TreadOver. This branch is skipped while the Player is
            // dying.
            if (notifi && !Player.sharedPlayer().fallDie && !Player.sharedPlayer().crashDie)
            {
                transform.localPosition = new Vector3(transform.localPosition.x,
                    localYEnd,
                    transform.localPosition.z);

                localYDuration = -1f;
                isLanding = false;
                isDown = false;
                if (canSetGravity)
                {
                    canSetGravity = false;
                    SetGravity(-20f);
                }
                NotifiTreadOver();
            }

            else if (perent >= 1f)
            {
                // Reached after the full duration when the end test above did not pass, which
                // includes the dying Player case: the character lands on the ground if within 1 of
                // it, otherwise at the tween end, and the tween is finished the same way.
                if (Mathf.Abs(transform.localPosition.y - GetCurrentGroundLevel()) < 1)
                {
                    localYOffsetLastFrame = GetCurrentGroundLevel() - transform.localPosition.y;
                    transform.localPosition = new Vector3(transform.localPosition.x,
                   GetCurrentGroundLevel(),
                   transform.localPosition.z);
                }
                else
                {
                    localYOffsetLastFrame = GetCurrentGroundLevel() - transform.localPosition.y;
                    transform.localPosition = new Vector3(transform.localPosition.x,
                    localYEnd,
                    transform.localPosition.z);
                }

                localYDuration = -1f;
                isLanding = false;
                isDown = false;
                if (canSetGravity)
                {
                    canSetGravity = false;
                    SetGravity(-20f);
                }
                NotifiTreadOver();
            }
        }

        // The roll ends by itself once its elapsed time exceeds downTotalTime.
        if (downDuration >= 0)
        {
            downDuration += dt;
            if (downDuration > downTotalTime)
            {
                EndRoll();
            }
        }

    }

    //角色是否处在下蹲过程中
    public bool isTweenY()
    {
        if (localYDuration != -1)
        {
            return true;
        }
        return false;
    }

    //获得插值过程中的Y偏移
    public float GetTweenLocalYOffset()
    {
        if (localYDuration != -1)
        {
            return transform.localPosition.y - jumpWithOutGravityStartY;
        }
        return 0f;
    }

    /// <summary>
    /// Distance covered by the current move: from the tween start while a tween runs, otherwise
    /// from the last jump start while any gravity acts, and 0 at rest.
    /// </summary>
    public float GetTotalYMove()
    {
        if (localYDuration != -1)
        {
            return transform.localPosition.y - jumpWithOutGravityStartY;
        }
        else if (gravity != 0)
        {
            return transform.localPosition.y - JumpStartYforAoe;
        }
        return 0;
    }

    /// <summary>
    /// Re-bases the tween start used by the offset getters to the current Y; does nothing when no
    /// tween runs.
    /// </summary>
    public void SetStartPsition()
    {
        if (localYDuration != -1)
        {
            jumpWithOutGravityStartY = transform.localPosition.y;
        }
    }

    public float GetJumpOriginSpeed()
    {
        return jumpOriginSpeed;
    }

    //开始移动
    public void StartMove(float _velocityZ, bool _isReverse)
    {
        // Clearing isStopping cancels any deferred stop.
        isCanMove = true;
        velocityZ = _velocityZ;
        isReverse = _isReverse;
        roadFollower.enabled = true;
        roadFollower.reverse = isReverse;
        roadFollower.speed = velocityZ;
        isStopping = false;
    }

    //停止移动
    public void StopMove(bool isImmediately = true)
    {
        // An immediate stop cuts movement now. A deferred stop only sets isStopping and clears
        // isImmediatelyStop, and Update then halts the character the next time it is grounded.
        isStopping = true;
        if (isImmediately)
        {
            isCanMove = false;
            velocityZ = 0;
            isReverse = false;
        }
        else
        {
            isImmediatelyStop = isImmediately;
        }
    }

    //暂时停止移动
    public void PauseMove()
    {
        // Keeps speed, direction and follower settings, so ReStartMove resumes as before.
        isCanMove = false;
    }

    //再开始移动
    public void ReStartMove()
    {
        isCanMove = true;
    }

    //是否开始移动
    public bool GetIsMove()
    {
        return isCanMove;
    }

    public int GetLeftRightWallStatue()
    {
        return leftOrRightWall;
    }

    //设置左右运动状态
    public void SetLeftRightWallStatue(int _leftOrRight)
    {
        leftOrRightWall = _leftOrRight;
    }

    //获取攀爬定时器
    public float GetLastClimbTime()
    {
        return lastClimbTime;
    }

    public void StopClimb(bool _setDownWall = true, bool _setGravity = true, bool _setClimbingStatus = true, bool _postNotifi = true)
    {
        // Ends a climb in parts chosen by the flags: it clears the climbing flag, stores the
        // elapsed climb time, either sends ClimbOver or hides the climb UI, and restores normal
        // gravity. Resetting the wall side and sending ClimbStatusDefeult also happen when no
        // climb runs.
        isCheckUpDown = false;
        if (isClimbing)
        {
            if (_setClimbingStatus)
            {
                isClimbing = false;
            }

            if (climbCurrentTime != -1)
            {
                SetLastClimbTime(climbCurrentTime);
                climbCurrentTime = -1;
            }
            if (_postNotifi)
            {
                NotifiClimbOver();
            }
            else
            {
                GameBattleManager.instance.GameEndVelveRenZhouBiHideAllUI();
            }

            if (_setGravity)
            {
                SetGravity(normalGravity);
            }
        }

        if (_setDownWall)
        {
            SetLeftRightWallStatue(-1);
        }

        NotifiClimbStatusDefeault();
    }

    //获得攀爬持续时间
    public float GetCurrentClimbTime()
    {
        return climbCurrentTime;
    }

    //攀爬
    public void ClimbWall(float _climbHeight = 5, float _climbTotaltime = 4f, int _leftOrRightWall = -1)
    {
        // A climb needs a non-negative height and a wall side other than -1. Any jump, dive or
        // landing tween is cancelled and vertical motion zeroed. A 0.2 s tween without LandOver
        // moves toward the target, which the tween raises to 1 if lower and not the ground level,
        // while Update's climb stage holds it there.
        isCheckUpDown = false;
        if (_climbHeight < 0f)
        {
            return;
        }
        if (_leftOrRightWall == -1)
        {
            //没有左右
            return;
        }

        if (isDiveDown || isLanding || isJumping)
        {
            isDiveDown = false;
            isLanding = false;
            isJumping = false;
            localYDuration = -1;
            jumpCurrentTime = -1f;
        }
        SetGravity(0f);

        SetVelocityY(0f);

        constraintTime = -1f;

        isClimbing = true;

        climbCurrentTime = 0f;
        climbTotalTime = _climbTotaltime;
        climbTargetHeight = _climbHeight;

        //插值运动
        startTweenLocalY(climbTargetHeight, 0.2f, false, false);

        SetLeftRightWallStatue(_leftOrRightWall);

        climbOverMove = false;

        GameBattleManager.instance.GameStartVelveRenZouBiShowAllUI();
    }

    //执行Jump，限定重力和速度
    public void JumpWithGravityAndVelocity(float _gravity, float _velovity, float _heigth)
    {
        // Starts a gravity arc from caller values; _heigth is the absolute Y snapped to at the
        // peak, and FallOver is always on for the landing.
        SetVelocityY(_velovity);
        SetGravity(_gravity);
        localYDuration = -1f;
        isLanding = false;
        isJumping = true;
        jumpTargetHeight = _heigth;
        constraintTime = -1f;
        jumpCurrentTime = 0;
        jumpOriginSpeed = velocityY;

        jumpFallNotifiIsOn = true;
    }

    //重力控制角色上升或下落相对于轨道的高度 jumpHeigth设为正数
    public void Jump(float jumpHeigth, float _jumpTime, bool _isNotifiOpen = true)
    {
        // Negative times are ignored. A height of 0 or less becomes a gravity-free tween down by
        // that amount, ending with gravity -20, and after the same time the coroutine calls
        // Player.RcoverLastOperate; stopping it by name first keeps only the latest delay.
        if (_jumpTime < 0)
        {
            return;
        }

        if (jumpHeigth <= 0f && _jumpTime >= 0)
        {
            SetGravity(0);
            canSetGravity = true;
            SetVelocityY(0);
            startTweenLocalY(transform.localPosition.y + jumpHeigth, _jumpTime, true, true);
            StopCoroutine("DelayRcoverLastOperate");
            StartCoroutine("DelayRcoverLastOperate", _jumpTime);
            return;
        }
        else if (_jumpTime == 0f)
        {
            // Positive height with zero time is an instant upward step with no arc or
            // notifications.
            transform.localPosition += new Vector3(0, jumpHeigth, 0);
            isLanding = false;
            return;
        }

        localYDuration = -1f;
        isLanding = false;

        JumpStartYforAoe = transform.localPosition.y;

        jumpHeigth = Mathf.Abs(jumpHeigth);
        jumpTargetHeight = jumpHeigth + transform.localPosition.y;
        isJumping = true;

        // Gravity is -2.1h/t² and launch speed is g·t. Example: h = 6, t = 0.55 gives gravity ≈
        // -41.65 and speed ≈ 22.91; velocity reaches 0 after t, when Update snaps to
        // jumpTargetHeight.
        SetGravity(-2.1f * jumpHeigth / (_jumpTime * _jumpTime));
        velocityY = -gravity * _jumpTime;
        constraintTime = -1f;
        jumpCurrentTime = 0;

        jumpOriginSpeed = velocityY;

        jumpFallNotifiIsOn = _isNotifiOpen;

        if (gameObject.name == "Player")
        {
            Player.sharedPlayer().cameraManager.SetOrigin();
        }
    }

    private void constraintLerp()
    {
        // While this short transition runs, isInMiddleLayer reports grounded and the landing check
        // is skipped. Example: constraintTime 0.1 and dt 0.03 end it on the fourth call.
        constraintPassedTime += dt;
        constraintLerpTime = constraintPassedTime / constraintTime;
        if (constraintLerpTime >= 1f)
        {
            constraintPassedTime = 0;
            constraintTime = -1;
        }
    }

    private void lerpToMiddle()
    {
        // When the strategy allows, starts the 0.1 s transition and zeroes gravity and velocity;
        // callers set Y themselves.
        if (bacicMovementStrategy.GetIsCanLerpToMid() == false)
        {
            return;
        }

        constraintTime = .1f;
        SetGravity(0f);
        velocityY = 0f;
    }

    public void Down(float downTargetY, float downTime)
    {
        // Crouch with no gravity; canSetGravity makes the tween end switch to gravity -20.
        // Clearing isLanding after the tween starts means Down tweens never count as landing.
        velocityY = 0;
        SetGravity(0f);
        canSetGravity = true;

        isDown = true;
        isJumping = false;
        startTweenLocalY(downTargetY, downTime);
        isLanding = false;
    }

    public void JumpWithOutGravity(float downTargetY, float downTime)
    {
        // Also turns on Z-only movement, which stays on until SetOnlyZAxisMove or Reset clears it.
        velocityY = 0;
        SetGravity(0f);
        onlyMoveOnZAxis = true;

        startTweenLocalY(downTargetY, downTime);

    }

    public void Roll(float downTime)
    {
        // Starts the roll timer with a custom length.
        downDuration = 0;
        isRoll = true;
        SetRollTotalTime(downTime);
    }

    public void EndRoll()
    {
        // Restores the default roll length, cancels any Y tween and sends RollOver.
        isRoll = false;
        downDuration = -1f;
        SetRollTotalTime(finalRollTotalTime);
        localYDuration = -1f;
        if (listenerLists != null)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.RollOver();
            }
        }
    }

    public void BreakRoll()
    {
        // Has the same effects as EndRoll, RollOver included.
        isRoll = false;
        downDuration = -1f;
        SetRollTotalTime(finalRollTotalTime);
        localYDuration = -1f;
        if (listenerLists != null)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.RollOver();
            }
        }
    }

    public void startTweenLocalY(float _localYEnd, float __localYTotalTime, bool _LocalYEndNotif = true, bool _isLanding = true)
    {
        // Zero or negative duration jumps straight to the end and sends LandOver if
        // _LocalYEndNotif, without the clamp below.
        if (__localYTotalTime <= 0)
        {
            __localYTotalTime = .01f;
            localYDuration = -1;
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                _localYEnd,
                                                transform.localPosition.z);

            isLanding = false;
            isDown = false;
            this.localYEndNotif = _LocalYEndNotif;
            NotifiLandOver();
            return;
        }

        // Targets under 1 are raised to 1 unless they equal the ground level. Example: end 0.5
        // over ground 1 becomes 1; end 0.5 over ground 0.5 stays.
        if (_localYEnd < 1 && _localYEnd != currentGroundLevel)
        {
            _localYEnd = 1;
        }
        // localYStart drives the interpolation; jumpWithOutGravityStartY feeds the offset getters
        // and can be re-based.
        localYStart = transform.localPosition.y;
        jumpWithOutGravityStartY = transform.localPosition.y;
        localYEnd = _localYEnd;
        localYDuration = 0f;
        localYTotalTime = __localYTotalTime;
        isLanding = _isLanding;
        this.localYEndNotif = _LocalYEndNotif;

        if (gameObject.name == "Player")
        {
            Player.sharedPlayer().cameraManager.SetOrigin();
        }

    }

    public void SetVelocityY(float _velocityY)
    {
        // Zero is not recorded, so stopping keeps the last launch speed readable.
        velocityY = _velocityY;
        if (_velocityY != 0)
        {
            jumpOriginSpeed = _velocityY;
        }
    }

    public void SetGravity(float _gravity)
    {
        // A nonzero gravity on the Player also resets its camera origin.
        if (gameObject.name == "Player" && _gravity != 0)
        {
            Player.sharedPlayer().cameraManager.SetOrigin();
        }
        gravity = _gravity;
    }

    public float GetGravity()
    {
        return gravity;
    }

    public float GetVelocityY()
    {
        return velocityY;
    }

    public void SetGravityToNormal()
    {
        SetGravity(normalGravity);
    }

    public float GetNormalGravity()
    {
        return normalGravity;
    }

    public float GetNomalVlocity()
    {
        return normalUpVelocityY;
    }

    public void DiveDown(float _initalSpeed, float _gravityAddition, bool _isAddNormalGravity = true)
    {
        // By default its gravity is added to normalGravity: an addition of -100 gives about
        // -159.67. The landing step in Update ends the dive with LandOver.
        isDiveDown = true;
        isJumping = false;
        SetVelocityY(_initalSpeed);
        if (_isAddNormalGravity)
        {
            SetGravity(_gravityAddition + normalGravity);
        }
        else
        {
            SetGravity(_gravityAddition);
        }
    }

    public void NotifiFallOver()
    {
        if (listenerLists != null)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.FallOver();
            }
        }
    }

    public void NotifiLandOver()
    {
        // Also gated by localYEndNotif.
        if (listenerLists != null && localYEndNotif)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.LandOver();
            }
        }
    }

    public void NotifiClimbStatusDefeault()
    {
        if (listenerLists != null)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.ClimbStatusDefeult();
            }
        }
    }

    public void NotifiClimbOver()
    {
        if (listenerLists != null)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.ClimbOver();
            }
        }
    }

    public void NotifiTreadOver()
    {
        if (listenerLists != null)
        {
            foreach (BaisicMovementListener listener in listenerLists)
            {
                listener.TreadOver();
            }
        }
    }

    //当前地面的高度
    public float GetCurrentGroundHeigth()
    {
        // Computes without storing: the road's height at the follower's position, or
        // currentGroundLevelOrigin off-road; Update stores the result in the field this local
        // hides.
        float currentGroundLevel = 0;
        if (currRoad != null)
        {
            currentGroundLevel = currRoad.GetYHeigthOffset(roadFollower);
        }
        else
        {
            currentGroundLevel = currentGroundLevelOrigin;
        }
        return currentGroundLevel;
    }

    public float GetCurrentGroundLevel()
    {
        return currentGroundLevel;
    }

    public float GetCurrentGroudLevelByRay()
    {
        // Casts from 4 units above, down and slightly forward, only against layer 23, over (player
        // Y + 1) / cos 45°, about 8.49 for Y 5. A hit returns that road's height at the hit Z and
        // needs a SpecialRoadPath on the hit object; a miss returns the stored level.
        RaycastHit hitInfo;
        float dis = (Player.sharedPlayer().transform.localPosition.y + 1)
                / Mathf.Cos(Mathf.PI / 4);
        ray.origin = transform.position + new Vector3(0, 4, 0);
        ray.direction = transform.up.normalized * -1 + transform.forward.normalized * 0.5f;
        if (Physics.Raycast(ray, out hitInfo, dis, 1 << 23))
        {
            return hitInfo.transform.gameObject.GetComponent<SpecialRoadPath>().GetYHeigthOffset(roadFollower, hitInfo.point.z);
        }
        return currentGroundLevel;
    }

    public float SetCurrentGroundLevel(float _currentGroundLevel)
    {
        // Holds only until Update recomputes the level; returns the new value.
        return currentGroundLevel = _currentGroundLevel;
    }

    //进入不同的SpecialRoadPath
    public void EnterSpecialRoadTrigger(SpecialRoadPath specialRoadPath)
    {
        // Strategies that accept child road points append the road once and skip the priority
        // rules.
        if (bacicMovementStrategy.GetCanEnterChildRoadPoint() == true)
        {
            if (!specialRoadPool.Contains(specialRoadPath))
            {
                specialRoadPool.Add(specialRoadPath);
            }
            return;
        }

        // Falls back to the newest pool entry when no current road is known yet.
        if (currRoad == null && specialRoadPool.Count >= 1)
        {
            currRoad = specialRoadPool[specialRoadPool.Count - 1];
        }

        if (currRoad != null)
        {
            // A road more than 7.5 above the current one is ignored.
            if (specialRoadPath.GetYHeigthOffset(roadFollower) - currRoad.GetYHeigthOffset(roadFollower) > 7.5f)
            { return; }
            // Going uphill, a new road that is not higher and not rising must not take over: if
            // the current road rises, it is inserted at the last rising entry's index so that
            // entry stays later, or at 0 when none is found; otherwise it is dropped.
            if (currRoad.isSlowpUp && !isReverse || currRoad.isSlowpDown && isReverse)
            {
                if (currRoad.GetYHeigthOffset(roadFollower) >= specialRoadPath.GetYHeigthOffset(roadFollower) && !specialRoadPath.isSlowpUp)
                {
                    if (currRoad.isSlowpUp)
                    {
                        int serachNum = 0;
                        for (int i = specialRoadPool.Count - 1; i >= 0; i--)
                        {
                            if (specialRoadPool[i].isSlowpUp)
                            {
                                serachNum = i;
                                specialRoadPool.Insert(serachNum, specialRoadPath);
                                return;
                            }
                        }
                        specialRoadPool.Insert(serachNum, specialRoadPath);
                    }
                    return;
                }
            }

            if (currRoad.isSlowpUp && isReverse || currRoad.isSlowpDown && !isReverse)
            {
                // Going downhill, a lower road is inserted at the current road's index so the
                // current road stays later and Update still picks it.
                if (currRoad.GetYHeigthOffset(roadFollower) > specialRoadPath.GetYHeigthOffset(roadFollower))
                {
                    int serachNum = 0;
                    if (!specialRoadPool.Contains(specialRoadPath))
                    {
                        for (int i = 0; i < specialRoadPool.Count; i++)
                        {
                            if (currRoad == specialRoadPool[i])
                            {
                                serachNum = i;
                            }
                        }
                        specialRoadPool.Insert(serachNum, specialRoadPath);
                    }
                    return;
                }
            }
        }
        // Any other road is appended and so becomes the default current road; a rising road is
        // also made current at once.
        if (!specialRoadPool.Contains(specialRoadPath))
        {
            specialRoadPool.Add(specialRoadPath);
            if (specialRoadPath.isSlowpUp)
            {
                currRoad = specialRoadPool[specialRoadPool.Count - 1];
            }
        }
    }
    public void ExitSpecialRoadTrigger(SpecialRoadPath specialRoadPath)
    {
        // For the Player, roads whose parent object is inactive are pruned too. Leaving a rising
        // road picks the newest remaining road or none; otherwise Update picks again on its next
        // frame.
        specialRoadPool.Remove(specialRoadPath);
        if (gameObject.name == "Player")
        {
            for (int i = specialRoadPool.Count - 1; i >= 0; --i)
            {
                if (specialRoadPool[i].gameObject.transform.parent.gameObject.activeSelf == false)
                {
                    specialRoadPool.RemoveAt(i);
                }
            }
        }
        if (specialRoadPath.isSlowpUp)
        {
            if (specialRoadPool.Count - 1 >= 0)
            {
                currRoad = specialRoadPool[specialRoadPool.Count - 1];
            }
            else
            {
                currRoad = null;
            }
        }
    }

    private IEnumerator ResetRoadFollerPathState()
    {
        yield return null;
    }

    //是否再平行层（与轨道高度差在规定距离内）
    public bool isInMiddleLayer()
    {
        // Example: ground 1 and Y 1.15 counts as grounded since 0.15 ≤ 0.201; Y 1.3 does not,
        // unless a landing transition runs.
        return constraintTime >= 0 || Mathf.Abs(transform.localPosition.y - GetCurrentGroundLevel()) <= middleLayerMargin + 0.2f;
    }

    private void SetRollTotalTime(float time)
    {
        downTotalTime = time;
    }

    public SpecialRoadPath GetNowSpecialRoadPath()
    {
        return currRoad;
    }

    public void SetNowSpecialRoadPath(SpecialRoadPath nowSpecial)
    {
        // Null also empties the pool, so Update finds no road and may switch to normal gravity.
        if (nowSpecial == null)
        {
            specialRoadPool.Clear();
        }
        currRoad = nowSpecial;
    }

    //是否固定位置
    public void SetFixPostion(bool isFixed)
    {
        fixedPostion = isFixed;
    }

    public void ResetLocalYDuring()
    {
        // Cancels the tween and climb timer and leaves the climbing and landing flags unchanged.
        localYDuration = -1;
        climbCurrentTime = -1;
    }

    public void SetOnlyZAxisMove(bool permitted)
    {
        onlyMoveOnZAxis = permitted;
    }

    public void SetOriginalCurrentGroundLevel(float groundLevel = 1f)
    {
        // Ground height used whenever no road is current.
        currentGroundLevelOrigin = groundLevel;
    }

    public float GetOriginalCurrentGroundLevel()
    {
        return currentGroundLevelOrigin;
    }

    private IEnumerator DelayRcoverLastOperate(float time)
    {
        // Waits the tween length in scaled time.
        yield return new WaitForSeconds(time);
        Player.sharedPlayer().RcoverLastOperate();
    }


    //设置攀爬定时器
    public void SetClimbTotalTime(float _TotalTime)
    {
        // Update compares the running climb timer with this each frame, so a shorter value can end
        // a climb on the next frame.
        this.climbTotalTime = _TotalTime;
    }
}
