/*
 * Every so often, probes ahead of the shared Player with forward rays at three heights, in line
 * with it and shifted to each side, and issues turn and swim commands when the way ahead is
 * blocked. Update decodes three Player values to decide whether to probe, and spaces the probes by
 * road speed. LaunchRay rebuilds every ray from the player's transform and walks a fixed priority
 * list. Each Ray* helper casts one ray against layer 20 and writes a canGo flag field, which
 * LaunchRay reads right after. When IS_LOG_OPEN is set, the helper also logs the hit and draws the
 * ray in the scene view.
 */
using UnityEngine;

public class RaycastAutoTurner : MonoBehaviour
{
    /// <summary>
    /// Each Raycast call overwrites this shared hit record, and only the logging code reads it.
    /// </summary>
    private RaycastHit hitInfo;
    /// <summary>
    /// Nine of these rays get their origins and direction in LaunchRay. Mid rays start at the
    /// player, and Left and Right rays are shifted by Player.WIDTH_LEFT and Player.WIDTH_RIGHT
    /// along the player's right axis.
    /// </summary>
    private Ray rayMidStright,rayMidJump,rayMidSlip,rayMidCliff;
    private Ray rayLeftStright, rayLeftJump, rayLeftSlip, rayLeftCliff;
    private Ray rayRightStright, rayRightJump, rayRightSlip, rayRightCliff;

    /// <summary>
    /// A flag is true when its ray found nothing on layer 20 within rayCastLength. Only the
    /// matching helper writes it, and it is read straight after that helper runs.
    /// </summary>
    private bool canGoMidStright,canGoMidJump, canGoMidSlip;
    private bool canGoLeftStright, canGoLeftJump, canGoLeftSlip;
    private bool canGoRightStright, canGoRightJump, canGoRightSlip;

    /// <summary>
    /// Time summed since the last probe, in Player.dt units. It resets on each launch and is frozen
    /// while Update exits early.
    /// </summary>
    private float dt;
    /// <summary>
    /// Wait between probes, recomputed every active frame from the road speed.
    /// </summary>
    private float launchRayDt;
    /// <summary>
    /// Cast distance, set at the start of each LaunchRay. The debug lines also use it as their
    /// display duration.
    /// </summary>
    private float rayCastLength;

    /// <summary>
    /// Debug switch. When true, each helper logs the name of the hit object and draws the cast: a
    /// red line to the hit point on a hit, or a yellow 5-unit segment on a miss.
    /// </summary>
    private bool IS_LOG_OPEN = false;

    /// <summary>
    /// Both flags are refreshed every frame from decoded Player values before Update decides
    /// whether to probe.
    /// </summary>
    private bool isWeiZhiWudi = false;
    private bool isBianDa = false;
    // Update is called once per frame
    void Update()
    {
        // JieFaLaoZheng decodes the stored value, and only an exact match with 1121 sets the flag.
        isWeiZhiWudi = (FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetIsTianShengXiaFang()) == 1121);
        // Set only when the decoded value equals 8686, and it overrides every other reason to skip
        // probing.
        isBianDa = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetPlayisHugeState()) == 8686;
        // This flag is kept local because it matters only for this frame's gate.
        bool QianChongWuD = (FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().QianChongWDI) == 808);

        // && binds tighter than ||, so this reads ((neither flag) || bouncing) && !isBianDa. With
        // isBianDa true, probing always runs, even while bouncing. For example, isWeiZhiWudi
        // false, QianChongWuD true, bouncing true and isBianDa false returns early, but the same
        // case with isBianDa true goes on.
        if ((!isWeiZhiWudi && !QianChongWuD || Player.sharedPlayer().IsBouncingFromSide()) && !isBianDa)
        {
            return;
        }
        // dt only adds up on frames that pass the gate, so time spent gated off does not count
        // toward the next probe.
        dt += Player.dt;
        // The interval grows with speed: 25 gives 0.2, 50 gives 0.4, and 0 gives 0, which fires a
        // probe on every frame.
        launchRayDt = Player.sharedPlayer().roadFollower.speed / 125;
        if (dt >= launchRayDt)
        {
            // Resetting to 0 instead of subtracting the interval drops any time past it.
            dt = 0;
            LaunchRay();
        }
    }

    private void LaunchRay()
    {
        // Unlike the interval above, the reach comes from speedBackup divided by 2.5, so a
        // speedBackup of 30 reaches 12 units.
        rayCastLength = Player.sharedPlayer().roadFollower.speedBackup / 2.5f;

        // The base origin is the player's first child raised 0.3 along the player's up axis. Every
        // other origin is built from it, so it has to be set first.
        rayMidStright.origin = Player.sharedPlayer().transform.GetChild(0).position + Player.sharedPlayer().transform.up * 0.3f;
        // The upper middle probe adds 70% of swimUpHeight, and the lower one adds swimDownHeight
        // unscaled.
        rayMidJump.origin = rayMidStright.origin + Player.sharedPlayer().transform.up * (Player.sharedPlayer().swimUpHeight) * 0.7f;
        rayMidSlip.origin = rayMidStright.origin + Player.sharedPlayer().transform.up * Player.sharedPlayer().swimDownHeight;

        // The side origins move the base along the player's right axis by the Player width
        // constants, then add the same kinds of vertical offset.
        rayLeftStright.origin = rayMidStright.origin + Player.sharedPlayer().transform.right * Player.WIDTH_LEFT;
        rayLeftJump.origin = rayLeftStright.origin + Player.sharedPlayer().transform.up * (Player.sharedPlayer().swimUpHeight) * 0.7f;
        rayLeftSlip.origin = rayLeftStright.origin + Player.sharedPlayer().transform.up * Player.sharedPlayer().swimDownHeight;

        rayRightStright.origin = rayMidStright.origin + Player.sharedPlayer().transform.right * Player.WIDTH_RIGHT;
        rayRightJump.origin = rayRightStright.origin + Player.sharedPlayer().transform.up * (Player.sharedPlayer().swimUpHeight);
        rayRightSlip.origin = rayRightStright.origin + Player.sharedPlayer().transform.up * Player.sharedPlayer().swimDownHeight;

        // A single chained assignment points all nine probes along the parent's forward direction,
        // normalized.
        rayRightSlip.direction = rayRightJump.direction = rayRightStright.direction = rayLeftSlip.direction = rayLeftJump.direction =  rayLeftStright.direction = rayMidSlip.direction = rayMidJump.direction =  rayMidStright.direction = Player.sharedPlayer().transform.parent.forward.normalized;

        // The checks run in a fixed order. If straight ahead is clear, nothing is done; otherwise
        // a clear lower probe gives SwimRoll and a clear upper probe gives SwimUp, and only then
        // are sideways moves tried. The first clear result returns, so each probe issues at most
        // one set of commands.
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

        // From the middle, the right side is tried before the left, each in straight, lower, upper
        // order. If sideways movement is frozen, the status still equals MIDDLE, so neither branch
        // below matches and no sideways command is issued.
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
            // autoTurnMiddle, with a roll or rise when the lower or upper probe is the clear one.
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
            // When none of the rays offset to the right is clear, autoTurnRight is still called.
            Player.sharedPlayer().autoTurnRight();
        }
        else if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.RIGHT)
        {
            // From RIGHT, the rays offset to the left are checked, and a clear one leads to
            // autoTurnMiddle, with the matching swim action for the lower or upper probe.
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
            // When none of the rays offset to the left is clear, autoTurnLeft is still called.
            Player.sharedPlayer().autoTurnLeft();
        }
    }

    /// <summary>
    /// Casts against layer 20 only (mask 1 &lt;&lt; 20), up to rayCastLength. A hit sets the flag
    /// to false and a miss sets it to true. The other flag helpers below follow this same pattern
    /// for their own ray.
    /// </summary>
    private void RayMidStraight()
    {
        if (Physics.Raycast(rayMidStright, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                // Reads hitInfo.transform, which exists here only because this runs inside the hit
                // branch.
                Debug.Log(hitInfo.transform.gameObject.name);
                // The duration argument reuses rayCastLength, so at a reach of 12 the red line
                // stays visible for 12 seconds.
                Debug.DrawLine(rayMidStright.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoMidStright = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                // On a miss, the drawn segment is a fixed 5 units long, whatever the actual cast
                // length.
                Debug.DrawLine(rayMidStright.origin, rayMidStright.origin + rayMidStright.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoMidStright = true;
        }
    }

    private void RayMidJump()
    {
        if (Physics.Raycast(rayMidJump, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayMidJump.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoMidJump = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayMidJump.origin, rayMidJump.origin + rayMidJump.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoMidJump = true;
        }
    }

    private void RayMidSlip()
    {
        if (Physics.Raycast(rayMidSlip, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayMidSlip.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoMidSlip = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayMidSlip.origin, rayMidSlip.origin + rayMidSlip.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoMidSlip = true;
        }
    }

    /// <summary>
    /// Casts and, with logging on, draws the result, but stores no flag.
    /// </summary>
    private void RayMidCliff()
    {
        if (Physics.Raycast(rayMidCliff, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayMidCliff.origin, hitInfo.point, Color.red, rayCastLength);
            }
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayMidCliff.origin, rayMidCliff.origin + rayMidCliff.direction.normalized * 5, Color.yellow, rayCastLength);
            }
        }
    }

    private void RayLeftStraight()
    {
        if (Physics.Raycast(rayLeftStright, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayLeftStright.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoLeftStright = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayLeftStright.origin, rayLeftStright.origin + rayLeftStright.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoLeftStright = true;
        }
    }

    private void RayLeftJump()
    {
        if (Physics.Raycast(rayLeftJump, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayLeftJump.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoLeftJump = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayLeftJump.origin, rayLeftJump.origin + rayLeftJump.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoLeftJump = true;
        }
    }

    private void RayLeftSlip()
    {
        if (Physics.Raycast(rayLeftSlip, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayLeftSlip.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoLeftSlip = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayLeftSlip.origin, rayLeftSlip.origin + rayLeftSlip.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoLeftSlip = true;
        }
    }

    /// <summary>
    /// Like the other Cliff helper: it casts and optionally draws, but keeps no result.
    /// </summary>
    private void RayLeftCliff()
    {
        if (Physics.Raycast(rayLeftCliff, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayLeftCliff.origin, hitInfo.point, Color.red, rayCastLength);
            }
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayLeftCliff.origin, rayLeftCliff.origin + rayLeftCliff.direction.normalized * 5, Color.yellow, rayCastLength);
            }
        }
    }

    private void RayRightStraight()
    {
        if (Physics.Raycast(rayRightStright, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayRightStright.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoRightStright = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayRightStright.origin, rayRightStright.origin + rayRightStright.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoRightStright = true;
        }
    }

    private void RayRightJump()
    {
        if (Physics.Raycast(rayRightJump, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayRightJump.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoRightJump = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayRightJump.origin, rayRightJump.origin + rayRightJump.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoRightJump = true;
        }
    }

    private void RayRightSlip()
    {
        if (Physics.Raycast(rayRightSlip, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayRightSlip.origin, hitInfo.point, Color.red, rayCastLength);
            }
            canGoRightSlip = false;
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayRightSlip.origin, rayRightSlip.origin + rayRightSlip.direction.normalized * 5, Color.yellow, rayCastLength);
            }
            canGoRightSlip = true;
        }
    }

    /// <summary>
    /// Like the other Cliff helpers: it casts and optionally draws, but keeps no result.
    /// </summary>
    private void RayRightCliff()
    {
        if (Physics.Raycast(rayRightCliff, out hitInfo, rayCastLength, 1 << 20))
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.Log(hitInfo.transform.gameObject.name);
                Debug.DrawLine(rayRightCliff.origin, hitInfo.point, Color.red, rayCastLength);
            }
        }
        else
        {
            if (IS_LOG_OPEN == true)
            {
                Debug.DrawLine(rayRightCliff.origin, rayRightCliff.origin + rayRightCliff.direction.normalized * 5, Color.yellow, rayCastLength);
            }
        }
    }
}
