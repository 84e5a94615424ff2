/*
 * Every so often, casts rays forward from the shared Player at three heights, both in line with it
 * and shifted to each side, and steers the player when the way ahead is blocked. Update decides
 * from two decoded Player values and a bounce check whether to probe, then spaces the probes by an
 * interval based on speed. LaunchRay rebuilds every ray from the player's transform and walks a
 * fixed priority list. Each Ray* helper stores its result in a canGo flag field, which LaunchRay
 * reads straight after calling it.
 */
using UnityEngine;

public class LeftRightRaycastAutoTurner : MonoBehaviour
{
    /// <summary>
    /// Each Raycast call overwrites this shared hit record.
    /// </summary>
    private RaycastHit hitInfo;
    /// <summary>
    /// Mid rays start at the player, and Left and Right rays start shifted along the player's right
    /// axis by Player.WIDTH_LEFT and Player.WIDTH_RIGHT.
    /// </summary>
    private Ray rayMidStright,rayMidJump,rayMidSlip,rayMidCliff;
    private Ray rayLeftStright, rayLeftJump, rayLeftSlip, rayLeftCliff;
    private Ray rayRightStright, rayRightJump, rayRightSlip, rayRightCliff;

    /// <summary>
    /// A flag is true when its ray found nothing on layer 20 within rayCastLength. Only the
    /// matching Ray* helper writes it, and LaunchRay always calls that helper just before reading
    /// the flag.
    /// </summary>
    private bool canGoMidStright,canGoMidJump, canGoMidSlip;
    private bool canGoLeftStright, canGoLeftJump, canGoLeftSlip;
    private bool canGoRightStright, canGoRightJump, canGoRightSlip;

    /// <summary>
    /// Time summed since the last probe, in Player.dt units. It resets to 0 on each launch and
    /// stays unchanged while Update exits early.
    /// </summary>
    private float dt;
    private float launchRayDt;
    /// <summary>
    /// Maximum cast distance, recomputed at the start of every LaunchRay.
    /// </summary>
    private float rayCastLength;

    /// <summary>
    /// Refreshed every frame from decoded Player values, and probing only runs while at least one
    /// of the two is true.
    /// </summary>
    private bool isWeiZhiWudi = false;
    private bool QianChongWuD = false;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // JieFaLaoZheng decodes the stored value, and only an exact match with 1121 sets the flag.
        isWeiZhiWudi = (FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetIsTianShengXiaFang()) == 1121);

        QianChongWuD = (FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().QianChongWDI) == 808);

        // With neither flag set, nothing is probed and dt stops adding up, so the next enabled
        // frame resumes from the saved time.
        if (!isWeiZhiWudi && !QianChongWuD)
        {
            return;
        }
        // While the player bounces off a side, no turn or swim command is issued.
        if (Player.sharedPlayer().IsBouncingFromSide())
        {
            return;
        }
        dt += Player.dt;
        // The interval grows with speed: 25 gives 0.2 and 50 gives 0.4, while 0 gives 0, so a
        // probe fires on every frame.
        launchRayDt = Player.sharedPlayer().roadFollower.speed / 125;
        // When dt resets to 0, any time past the interval is dropped rather than carried into the
        // next wait.
        if (dt >= launchRayDt)
        {
            dt = 0;
            LaunchRay();
        }
    }

    private void LaunchRay()
    {
        // The reach grows with speed: 25 reaches 10 units and 50 reaches 20.
        rayCastLength = Player.sharedPlayer().roadFollower.speed / 2.5f;

        // The base origin is the player's first child raised 0.3 along the player's up axis. Every
        // other origin is an offset from it, so it must be set first.
        rayMidStright.origin = Player.sharedPlayer().transform.GetChild(0).position + Player.sharedPlayer().transform.up * 0.3f;
        // The upper probe sits at 70% of swimUpHeight, and the lower probe below adds
        // swimDownHeight unscaled.
        rayMidJump.origin = rayMidStright.origin + Player.sharedPlayer().transform.up * (Player.sharedPlayer().swimUpHeight) * 0.7f;
        rayMidSlip.origin = rayMidStright.origin + Player.sharedPlayer().transform.up * Player.sharedPlayer().swimDownHeight;

        rayLeftStright.origin = rayMidStright.origin + Player.sharedPlayer().transform.right * Player.WIDTH_LEFT;
        rayLeftJump.origin = rayLeftStright.origin + Player.sharedPlayer().transform.up * (Player.sharedPlayer().swimUpHeight) * 0.7f;
        rayLeftSlip.origin = rayLeftStright.origin + Player.sharedPlayer().transform.up * Player.sharedPlayer().swimDownHeight;

        rayRightStright.origin = rayMidStright.origin + Player.sharedPlayer().transform.right * Player.WIDTH_RIGHT;
        rayRightJump.origin = rayRightStright.origin + Player.sharedPlayer().transform.up * (Player.sharedPlayer().swimUpHeight);
        rayRightSlip.origin = rayRightStright.origin + Player.sharedPlayer().transform.up * Player.sharedPlayer().swimDownHeight;

        // A single chained assignment gives all nine probes the parent's forward direction,
        // normalized.
        rayRightSlip.direction = rayRightJump.direction = rayRightStright.direction = rayLeftSlip.direction = rayLeftJump.direction =  rayLeftStright.direction = rayMidSlip.direction = rayMidJump.direction =  rayMidStright.direction = Player.sharedPlayer().transform.parent.forward.normalized;

        // The priority is fixed. If straight ahead is clear, nothing is done; otherwise a clear
        // lower probe gives SwimRoll and a clear upper probe gives SwimUp, and sideways moves come
        // only after that. The first clear option returns, so each probe issues at most one set of
        // commands.
        RayMidStraight();
        if (canGoMidStright)
        {
            return;
        }
        RayMidSlip();
        if (canGoMidSlip)
        {
            Player.sharedPlayer().SwimRoll(0.6f, true);
            return;
        }
        RayMidJump();
        if (canGoMidJump)
        {
            Player.sharedPlayer().SwimUp(-1);
            return;
        }

        // From the middle, right is tried before left, each side in straight, lower, upper order.
        // If sideways movement is frozen or nothing is clear, neither this branch nor the ones
        // below act.
        if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.MIDDLE && !Player.sharedPlayer().isFreezeLeftRight())
        {
            RayRightStraight();
            if (canGoRightStright)
            {
                Player.sharedPlayer().autoTurnRight();
                return;
            }
            RayRightSlip();
            if (canGoRightSlip)
            {
                Player.sharedPlayer().autoTurnRight();
                Player.sharedPlayer().SwimRoll(0.6f, true);
                return;
            }
            RayRightJump();
            if (canGoRightJump)
            {
                Player.sharedPlayer().autoTurnRight();
                Player.sharedPlayer().SwimUp(-1);
                return;
            }
            RayLeftStraight();
            if (canGoLeftStright)
            {
                Player.sharedPlayer().autoTurnLeft();
                return;
            }
            RayLeftSlip();
            if (canGoLeftSlip)
            {
                Player.sharedPlayer().autoTurnLeft();
                Player.sharedPlayer().SwimRoll(0.6f, true);
                return;
            }
            RayLeftJump();
            if (canGoLeftJump)
            {
                Player.sharedPlayer().autoTurnLeft();
                Player.sharedPlayer().SwimUp(-1);
                return;
            }
        }
        else if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.LEFT)
        {
            // From LEFT, the rays offset to the right are checked, and a clear one leads to
            // autoTurnMiddle.
            RayRightStraight();
            if (canGoRightStright)
            {
                Player.sharedPlayer().autoTurnMiddle();
                return;
            }
            RayRightSlip();
            if (canGoRightSlip)
            {
                Player.sharedPlayer().autoTurnMiddle();
                Player.sharedPlayer().SwimRoll(0.6f, true);
                return;
            }
            RayRightJump();
            if (canGoRightJump)
            {
                Player.sharedPlayer().autoTurnMiddle();
                Player.sharedPlayer().SwimUp(-1);
                return;
            }
            // When nothing to the right is clear, autoTurnRight is still called.
            Player.sharedPlayer().autoTurnRight();
        }
        else if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.RIGHT)
        {
            // From RIGHT, the rays offset to the left are checked, and a clear one leads to
            // autoTurnMiddle.
            RayLeftStraight();
            if (canGoLeftStright)
            {
                Player.sharedPlayer().autoTurnMiddle();
                return;
            }
            RayLeftSlip();
            if (canGoLeftSlip)
            {
                Player.sharedPlayer().autoTurnMiddle();
                Player.sharedPlayer().SwimRoll(0.6f, true);
                return;
            }
            RayLeftJump();
            if (canGoLeftJump)
            {
                Player.sharedPlayer().autoTurnMiddle();
                Player.sharedPlayer().SwimUp(-1);
                return;
            }
            // When nothing to the left is clear, autoTurnLeft is still called.
            Player.sharedPlayer().autoTurnLeft();
        }
    }

    /// <summary>
    /// Each helper of this kind casts against layer 20 only (mask 1 &lt;&lt; 20), up to
    /// rayCastLength. A hit stores false and a miss stores true.
    /// </summary>
    private void RayMidStraight()
    {
        if (Physics.Raycast(rayMidStright, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoMidStright = false;
        }
        else
        {
            canGoMidStright = true;
        }
    }

    private void RayMidJump()
    {
        if (Physics.Raycast(rayMidJump, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoMidJump = false;
        }
        else
        {
            canGoMidJump = true;
        }
    }

    private void RayMidSlip()
    {
        if (Physics.Raycast(rayMidSlip, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoMidSlip = false;
        }
        else
        {
            canGoMidSlip = true;
        }
    }

    /// <summary>
    /// Casts against layer 20 without writing any flag.
    /// </summary>
    private void RayMidCliff()
    {
        Physics.Raycast(rayMidCliff, out hitInfo, rayCastLength, 1 << 20);
    }

    private void RayLeftStraight()
    {
        if (Physics.Raycast(rayLeftStright, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoLeftStright = false;
        }
        else
        {
            canGoLeftStright = true;
        }
    }

    private void RayLeftJump()
    {
        if (Physics.Raycast(rayLeftJump, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoLeftJump = false;
        }
        else
        {
            canGoLeftJump = true;
        }
    }

    private void RayLeftSlip()
    {
        if (Physics.Raycast(rayLeftSlip, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoLeftSlip = false;
        }
        else
        {
            canGoLeftSlip = true;
        }
    }

    private void RayLeftCliff()
    {
        Physics.Raycast(rayLeftCliff, out hitInfo, rayCastLength, 1 << 20);
    }

    private void RayRightStraight()
    {
        if (Physics.Raycast(rayRightStright, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoRightStright = false;
        }
        else
        {
            canGoRightStright = true;
        }
    }

    private void RayRightJump()
    {
        if (Physics.Raycast(rayRightJump, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoRightJump = false;
        }
        else
        {
            canGoRightJump = true;
        }
    }

    private void RayRightSlip()
    {
        if (Physics.Raycast(rayRightSlip, out hitInfo, rayCastLength, 1 << 20))
        {
            canGoRightSlip = false;
        }
        else
        {
            canGoRightSlip = true;
        }
    }

    private void RayRightCliff()
    {
        Physics.Raycast(rayRightCliff, out hitInfo, rayCastLength, 1 << 20);
    }
}
