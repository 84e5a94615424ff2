/*
 * Moves the object sideways between lanes by interpolating local x over a set time, with each lane
 * centred at ROAD_WIDTH times its index. The turn methods check the lane bounds, which are
 * narrower while the shared Player is in fever, then change the lane index and call
 * startLeftRightMovement to record the start, end and duration. Update advances that duration by
 * Player.dt, snaps x to the end when the move finishes and calls TurnOver on each listener from
 * BasicMovement. On a side-wall hit, moveBackLeftRight corrects the lane index and reverses the
 * move into a bounce, and single-step turns are ignored until the bounce ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicLeftRigthMovement : MonoBehaviour
{
    /// <summary>
    /// A value of -1 means no move is running; Update only advances the move while this is 0 or
    /// more.
    /// </summary>
    private float leftRightDuration = -1;//当前左右移动的进度时间
    private float leftRightXStart = -1;//左右运动的起始x坐标
    private float leftRightXEnd = -1;//左右运动的结束x坐标
    private float leftRightTotalTime = -1;//左右运动的总共时长
    /// <summary>
    /// Copied from leftRightTotalTime each frame; a total of 0 makes Update skip the step, so it
    /// never divides by zero.
    /// </summary>
    private float upLRTotalTime = -1;
    private float leftRightTime = 0.18f;//左右跳动一次的时间
    /// <summary>
    /// Lane x is ROAD_WIDTH times the index, so lane -2 sits at x -6.
    /// </summary>
    private float ROAD_WIDTH = 3;//道路的间隔宽度
    private int currentLeftRightIndex;//当前处于第几路的下标
    /// <summary>
    /// Lane held before the latest change; it is set when a move finishes, by
    /// SetCurrentLeftRigthIndex, and from the wall in moveBackLeftRight.
    /// </summary>
    private int lastLeftRightIndex;
    private float dt;
    private int LEFT_BOUND = -3;//道路最左边的下标
    private int RIGHT_BOUND = 3;//道路最右边的下标
    /// <summary>
    /// In fever, lanes are limited to -2..2 whatever LEFT_BOUND and RIGHT_BOUND say.
    /// </summary>
    private int feverModeRoadBound = 2;//fever状态道路的左右边距
    public bool isTurnning;//是否正在转弯中
    private bool isBouncingFromSide;//撞击到边缘，是转身弹回的过程

    private BasicMovement basicMovement;
    /// <summary>
    /// Refreshed in Start and Reset; read for isFever and written for shouldNotBounce.
    /// </summary>
    public static Player TempPlayer;

    private List<BaisicMovementListener> listenerLists;

    /// <summary>
    /// Clears the move state so Update stops moving, but keeps the lane index and position.
    /// </summary>
    public void Reset()
    {
        leftRightXStart = -1;
        leftRightXEnd = -1;
        leftRightTotalTime = -1;
        leftRightDuration = -1;
        isTurnning = false;
        isBouncingFromSide = false;
        TempPlayer = Player.sharedPlayer();
    }

    void Start()
    {
        basicMovement = transform.GetComponent<BasicMovement>();
        TempPlayer = Player.sharedPlayer();
    }
    /// <summary>
    /// The setter writes only x and keeps y and z.
    /// </summary>
    float PositionX
    {
        get { return transform.localPosition.x; }
        set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
    }
    float leftRightDurationTime;
    /// <summary>
    /// Example: start 0, end 3, total 0.18; after 0.09 s the fraction is 0.5 and x is 1.5.
    /// </summary>
    void Update()
    {
        dt = Player.dt;
        upLRTotalTime = leftRightTotalTime;
        if (leftRightDuration >= 0 && upLRTotalTime != 0)
        {
            leftRightDuration += dt;
            leftRightDurationTime = leftRightDuration / upLRTotalTime;
            PositionX = leftRightXStart + (leftRightXEnd - leftRightXStart) * leftRightDurationTime;
            // The last frame's dt can push the fraction past 1, so x is snapped to the end before
            // the move is cleared and listeners are told.
            if (leftRightDurationTime >= 1)
            {
                PositionX = leftRightXEnd;
                leftRightDuration = -1;
                isTurnning = false;
                lastLeftRightIndex = currentLeftRightIndex;
                // The listener list is fetched from BasicMovement at each finish, and a null list
                // is skipped.
                listenerLists = basicMovement.GetBaisicMovementListener();
                if (listenerLists != null)
                {
                    foreach (BaisicMovementListener listener in listenerLists)
                    {
                        listener.TurnOver();
                    }
                }
                // Ending the move also ends a bounce, so turns are accepted again.
                if (isBouncingFromSide)
                {
                    isBouncingFromSide = false;
                }
            }
        }
    }

    /// <summary>
    /// Unlike SetNowRoadIndex, this keeps the previous lane in lastLeftRightIndex.
    /// </summary>
    public void SetCurrentLeftRigthIndex(int index)
    {
        lastLeftRightIndex = currentLeftRightIndex;
        currentLeftRightIndex = index;
    }

    public void SetNowRoadIndex(int index)
    {
        currentLeftRightIndex = index;
    }

    public int GetNowRoadIndex()
    {
        return currentLeftRightIndex;
    }

    public int GetLastRoadIndex()
    {
        return lastLeftRightIndex;
    }

    /// <summary>
    /// Places the object instantly at (0,1,0), so y and z are set too.
    /// </summary>
    public void SetToMiddle()
    {
        currentLeftRightIndex = 0;
        transform.localPosition = new Vector3(0, 1, 0);
    }

    /// <summary>
    /// Moves back to lane 0 (x 0) over the given time through the normal interpolation.
    /// </summary>
    public void SetToMiddleSlow(float time)
    {
        currentLeftRightIndex = 0;
        startLeftRightMovement(ROAD_WIDTH * currentLeftRightIndex, time);
    }

    /// <summary>
    /// Snaps x straight to the lane centre, keeping y and z, with no interpolation.
    /// </summary>
    public void SetToMiddleWithIndex(int index)
    {
        GetTurnTime(0.1f);
        currentLeftRightIndex = index;
        transform.localPosition = new Vector3(ROAD_WIDTH * currentLeftRightIndex, transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Ignored while bouncing or at the left bound (-2 in fever). A leftTurnTime of 0 uses the
    /// default 0.18 s. The move starts from the present x, so a turn made during another move
    /// continues from where the object is.
    /// </summary>
    public void TurnLeft(float leftTurnTime = 0)
    {
        if (isBouncingFromSide)
        {
            return;
        }
        if (TempPlayer.isFever)
        {
            if (currentLeftRightIndex <= -feverModeRoadBound)
            {
                return;
            }
        }
        else
        {
            if (currentLeftRightIndex <= LEFT_BOUND)
            {
                return;
            }
        }

        float turnTime = GetTurnTime(leftTurnTime);
        if (leftRightDuration >= 0)
        {              
            lastLeftRightIndex = currentLeftRightIndex;       
        }
        isTurnning = true;

        currentLeftRightIndex--;
        startLeftRightMovement(ROAD_WIDTH * currentLeftRightIndex, turnTime);
    }

    /// <summary>
    /// Mirrors TurnLeft: for example, at lane 1 the index becomes 2 and the target x is 6.
    /// </summary>
    public void TurnRigth(float rigthTurnTime = 0)
    {
        if (isBouncingFromSide)
        {
            return;
        }

        if (TempPlayer.isFever)
        {
            if (currentLeftRightIndex >= feverModeRoadBound)
            {
                return;
            }
        }
        else
        {
            if (currentLeftRightIndex >= RIGHT_BOUND)
            {
                return;
            }
        }

        if (leftRightDuration >= 0)
        {         
            lastLeftRightIndex = currentLeftRightIndex;       
        }

        float turnTime = GetTurnTime(rigthTurnTime);
        currentLeftRightIndex++;
        isTurnning = true;
        startLeftRightMovement(ROAD_WIDTH * currentLeftRightIndex, turnTime);
    }

    //向右一口气跳多下
    public float TurnRightNIndex(float rigthTurnTime = 0, int index = 1)
    {
        // Moves up to index lanes in one move, clamped at the bound, with the time scaled per
        // lane, and returns that time, or -1 at the bound. It is not blocked by a bounce and does
        // not set isTurnning. Example in fever: lane 1 asked for 3 gives 1+3=4>2, so 1 lane, 0.18
        // s, lane 2 and x 6.
        if (TempPlayer.isFever)
        {
            if (currentLeftRightIndex >= feverModeRoadBound)
            {
                return -1;
            }
        }
        else
        {
            if (currentLeftRightIndex >= RIGHT_BOUND)
            {
                return -1;
            }
        }

        float turnTime = GetTurnTime(rigthTurnTime);
        int rightBound = TempPlayer.isFever ? feverModeRoadBound : RIGHT_BOUND;
        if ((currentLeftRightIndex + index) > rightBound)
        {
            int fixedIndex = rightBound - currentLeftRightIndex;
            turnTime = turnTime * fixedIndex;
            currentLeftRightIndex = rightBound;
        }
        else
        {
            turnTime = turnTime * index;
            currentLeftRightIndex += index;
        }
        startLeftRightMovement(ROAD_WIDTH * currentLeftRightIndex, turnTime);
        return turnTime;
        
    }

    //向左一口气跳多下
    public float TurnLeftNIndex(float leftTurnTime = 0, int index = 1)
    {
        // Example outside fever: lane -1 asked for 4 gives -5 < -3, so fixedIndex is 2, the time
        // is 0.36 s and the object ends at lane -3, x -9.
        if (TempPlayer.isFever)
        {
            if (currentLeftRightIndex <= -feverModeRoadBound)
            {
                return -1;
            }
        }
        else
        {
            if (currentLeftRightIndex <= LEFT_BOUND)
            {
                return -1;
            }
        }

        float turnTime = GetTurnTime(leftTurnTime);
        int leftBound = TempPlayer.isFever ? -feverModeRoadBound : LEFT_BOUND;
        if ((currentLeftRightIndex - index) < leftBound)
        {
            int fixedIndex = Mathf.Abs(currentLeftRightIndex - leftBound);
            turnTime = turnTime * fixedIndex;
            currentLeftRightIndex = leftBound;
        }
        else
        {
            turnTime = turnTime * index;
            currentLeftRightIndex -= index;
        }
        startLeftRightMovement(ROAD_WIDTH * currentLeftRightIndex, turnTime);
        return turnTime;
    }

    //获得当前转向的时间，如果为0，那么就使用默认的时间
    float GetTurnTime(float turnTime)
    {
        // Only an exact 0 selects the default; any other value, negative included, is returned as
        // given.
        float rturnTime = 0;
        if (turnTime == 0)
        {
            rturnTime = leftRightTime;
        }
        else
        {
            rturnTime = turnTime;
        }
        return rturnTime;
    }

    //跳跃一段左右的距离
    public void startLeftRightMovement(float _leftRightXEnd, float _leftRightTotalTime)
    {
        // Starting from the current x rather than a lane centre keeps the motion continuous, and
        // setting the duration to 0 makes Update start the move.
        leftRightXStart = PositionX;
        leftRightXEnd = _leftRightXEnd;
        leftRightTotalTime = _leftRightTotalTime;
        leftRightDuration = 0;
    }

    //左右中断跳转
    public void completeLeftRightMovement()
    {
        // Snaps to the end and stops, but leaves isTurnning unchanged and does not notify
        // listeners.
        PositionX = leftRightXEnd;
        leftRightDuration = -1;
    }

    //停止左右移动
    public void StopLeftRigthMovement()
    {
        // The object stays wherever it was mid-move.
        leftRightDuration = -1;
    }

    //设置结束的点
    public void SetEnd(float end)
    {
        // Changing the target mid-move keeps the elapsed fraction, so x jumps to match the new
        // end.
        leftRightXEnd = end;
    }

    public void moveBackLeftRight(Vector3 sideWallInverseTransformPlayer, GameObject sildWall)
    {
        // Reacts only when the wall lies ahead in the move direction: moving right with the wall x
        // past the start, or moving left with it before the start. Otherwise, or when start equals
        // end, it returns.
        bool isPositionToLeft = false;
        if (leftRightXEnd > leftRightXStart)
        {
            if (leftRightXStart < sideWallInverseTransformPlayer.x)
            {
                isPositionToLeft = true;
            }
        }
        else if (leftRightXEnd < leftRightXStart)
        {
            if (leftRightXStart > sideWallInverseTransformPlayer.x)
            {
                isPositionToLeft = true;
            }

        }
        if (!isPositionToLeft)
        {
            return;
        }

        int roadIndex = 0;

        // A wall with SideWallRoadIndex supplies the lane directly, and the last lane is set one
        // step further along the move direction.
        if (sildWall.GetComponent<SideWallRoadIndex>() != null)
        {
            roadIndex = sildWall.GetComponent<SideWallRoadIndex>().CurrrentRoadIndex;
            if (leftRightXEnd < leftRightXStart)
            {
                currentLeftRightIndex = roadIndex;
                lastLeftRightIndex = roadIndex + 1;
            }
            else if (leftRightXEnd > leftRightXStart)
            {
                currentLeftRightIndex = roadIndex;
                lastLeftRightIndex = roadIndex - 1;
            }
        }
        else
        {
            // Without it, the lane is worked out from the wall's BoxCollider.
            if (leftRightXEnd < leftRightXStart)
            {
                FixCurrentIndex(-1, sildWall);
            }
            else if (leftRightXEnd > leftRightXStart)
            {
                FixCurrentIndex(1, sildWall);
            }
        }
        //撞不能再连跳，如果正在撞击中，不予执行
        if (isBouncingFromSide)
        {
            return;
        }
        isBouncingFromSide = true;
        if (basicMovement.GetBacicMovementStrategy().GetMovementType())
        {
            TempPlayer.shouldNotBounce = true;
        }
        reverseLeftRightMovement();
    }

    //弹回到原来的位置
    public void reverseLeftRightMovement()
    {
        // Both branches pick the corrected lane's centre. The old end becomes the start and the
        // elapsed time is mirrored: start 0, end 3, total 0.18, elapsed 0.06 becomes 0.12 from 3
        // back to lane 0, and x stays at 1.
        float tmp = leftRightXEnd;
        if (leftRightXEnd > leftRightXStart)
        {
            leftRightXEnd = ROAD_WIDTH * currentLeftRightIndex;
        }
        else
        {
            leftRightXEnd = ROAD_WIDTH * currentLeftRightIndex;
        }
        leftRightXStart = tmp;
        leftRightDuration = leftRightTotalTime - leftRightDuration;
    }

    /// <summary>
    /// Sets symmetric bounds; the fever bound is separate.
    /// </summary>
    public void SetLeftRigthBund(int count)
    {
        LEFT_BOUND = -count;
        RIGHT_BOUND = count;
    }

    public int GetLeftrigthBound()
    {
        return RIGHT_BOUND;
    }

    void FixCurrentIndex(int direction, GameObject sildWall)
    {
        // For a leftward hit, x is the wall x plus the collider centre plus half of (size x minus
        // 2); for a rightward hit, the half is subtracted. That lane becomes the last index, and
        // the current lane is one back toward where the move started.
        float nowPostionX = this.transform.localPosition.x;
        if (direction == -1)
        {
            nowPostionX = sildWall.transform.position.x + sildWall.GetComponent<BoxCollider>().center.x + (sildWall.GetComponent<BoxCollider>().size.x - 2) / 2;
        }
        else
        {
            nowPostionX = sildWall.transform.position.x + sildWall.GetComponent<BoxCollider>().center.x - (sildWall.GetComponent<BoxCollider>().size.x - 2) / 2;
        }
        lastLeftRightIndex = GetFixIndex(nowPostionX);
        if (direction == -1)
        {
            currentLeftRightIndex = lastLeftRightIndex + 1;
        }
        else
        {
            currentLeftRightIndex = lastLeftRightIndex - 1;
        }
    }

    /// <summary>
    /// Maps x to lanes in 3-unit bands centred on multiples of 3: 1.5 gives 0, -1.5 gives -1, -5
    /// gives -2, and anything beyond ±10.5 gives ±4.
    /// </summary>
    public int GetFixIndex(float nowPostionX)
    {
        int resultIndex = 0;

        if (nowPostionX > -1.5f && nowPostionX <= 1.5f) resultIndex = 0;
        else if (nowPostionX <= -1.5f && nowPostionX > -4.5f) resultIndex = -1;
        else if (nowPostionX <= -4.5f && nowPostionX > -7.5f) resultIndex = -2;
        else if (nowPostionX <= -7.5f && nowPostionX > -10.5f) resultIndex = -3;
        else if (nowPostionX <= -10.5f) resultIndex = -4;
        else if (nowPostionX <= 4.5f && nowPostionX > 1.5f) resultIndex = 1;
        else if (nowPostionX <= 7.5f && nowPostionX > 4.5f) resultIndex = 2;
        else if (nowPostionX <= 10.5f && nowPostionX > 7.5f) resultIndex = 3;
        else if (nowPostionX > 10.5f) resultIndex = 4;

        return resultIndex;
    }
}
