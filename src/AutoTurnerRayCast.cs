/*
 * Picks a free lane to move a player or monster into, using physics ray casts. A sideways ray on
 * layer 25 finds the nearest side wall, and that wall's lane number, read from a component or
 * worked out from its position, limits the search. Each lane between the object and that wall is
 * then probed with a forward ray on layer 20, and the first lane with no hit is returned.
 * GetClearRoadIndex searches left and then right, and GetOtherClearRoadIndex searches right and
 * then left. The one-sided methods return 0 when nothing is clear. The Ray fields and hitInfo are
 * shared by all methods and are overwritten on each call.
 */
using UnityEngine;

public class AutoTurnerRayCast : MonoBehaviour {
    /// <summary>
    /// Reach of each forward probe. The sideways wall rays use their own fixed 20 instead of this
    /// field.
    /// </summary>
    private float checkWallLength = 20f;
    Player playerScript;
    /// <summary>
    /// Holds the result of the last ray cast of any method, so it is only meaningful right after
    /// the cast that filled it.
    /// </summary>
    RaycastHit hitInfo;
    Ray leftCheck;
    Ray leftForwardCheck;
    Ray rigthCheck;
    Ray rigthForwardCheck;
    // Use this for initialization
    void Start () {
        // The shared player is cached here, so any query about the player before Start has run
        // fails on a null reference.
        playerScript = Player.sharedPlayer();
    }
	

    /// <summary>
    /// Returns the nearest free lane to the right of go, or GetLeftClearRoadIndex's answer when
    /// none is found. It mirrors the left half of GetClearRoadIndex. Lane indices grow to the
    /// right, so every result here is nowIndex plus the number of lanes stepped over.
    /// </summary>
    public int GetOtherClearRoadIndex(GameObject go)
    {
        int nowIndex = -99;
        int left_rigth = -99;
        // For a Player the lane and bound are read from the shared player, not from go's own
        // component. If go has neither component, both values stay -99.
        if (go.GetComponent<Player>() != null)//如果是角色
        {
            nowIndex = playerScript.basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = playerScript.basicLeftRigthMovement.GetLeftrigthBound();

        }
        else if (go.GetComponent<Monster>() != null)//如果是怪兽
        {

            nowIndex = go.GetComponent<Monster>().basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = go.GetComponent<Monster>().basicLeftRigthMovement.GetLeftrigthBound();

        }

        // go must have at least one child; the first child's world position is where every ray
        // starts.
        rigthCheck.origin = go.transform.GetChild(0).position;

        if (go.GetComponent<Player>() != null)
        {//主角
            // The player's sideways ray follows its parent's axis, while the lane offsets below
            // use go's own right axis.
            rigthCheck.direction = playerScript.transform.parent.right.normalized;
        }
        else if (go.GetComponent<Monster>() != null)
        {//怪兽
            rigthCheck.direction = go.transform.right.normalized;
        }

        // Looks up to 20 units sideways for a side wall on layer 25. Without a hit, the search
        // runs to the lane bound instead.
        if (Physics.Raycast(rigthCheck, out hitInfo, 20f, (1 << 25)))
        {
            int hitSideWallRoadIndex = GetlittleWallSideRoadIndex(hitInfo.collider.gameObject, false);
            if (hitSideWallRoadIndex == 4)//因为右侧墙壁的路线标注取值是从1到4，为了逻辑的统一处理，用路面的编号-1
            {
                hitSideWallRoadIndex = 3;
            }
            // Example: nowIndex 0 and a wall reporting 4 (clamped to 3) give 3-0-1 = 2 probes, of
            // lanes 1 and 2. A wall at nowIndex+1 leaves no lane between, and a wall at or left of
            // nowIndex gives a negative count, so the loop does not run and the code falls through
            // to the fallback.
            if (hitSideWallRoadIndex != nowIndex + 1)
            {
                for (int i = 0; i < hitSideWallRoadIndex - nowIndex - 1; i++)
                {
                    // Probe i starts (i+1) lane widths to the right, so the nearest lane is tested
                    // first.
                    rigthForwardCheck.origin = go.transform.GetChild(0).position + go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                    if (go.GetComponent<Player>() != null)
                    {//主角
                        rigthForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                    }
                    else if (go.GetComponent<Monster>() != null)
                    {//怪兽
                        rigthForwardCheck.direction = go.transform.forward.normalized;
                    }
                    // No obstacle on layer 20 within checkWallLength ahead means this lane is
                    // free, and it is returned at once.
                    if (!Physics.Raycast(rigthForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                    {
                        //没有检测到墙壁
                        return nowIndex + i + 1;

                    }
                }
            }
        }
        else
        {
            // With no side wall in reach, lanes up to the bound are probed. Example: nowIndex 1
            // and bound 3 give 2 probes, of lanes 2 and 3.
            for (int i = 0; i < left_rigth - nowIndex; i++)
            {
                rigthForwardCheck.origin = go.transform.GetChild(0).position + go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                if (go.GetComponent<Player>() != null)
                {//主角
                    rigthForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                }
                else if (go.GetComponent<Monster>() != null)
                {//怪兽
                    rigthForwardCheck.direction = go.transform.forward.normalized;
                }
                if (!Physics.Raycast(rigthForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                {
                    //没有检测到墙壁
                    return nowIndex + i + 1;

                }
            }
        }
        // No free lane on the right, so the left side is tried. That call does not come back here.
        return GetLeftClearRoadIndex(go);
    }

    /// <summary>
    /// 获取当前车辆可移动的空缺路面编号
    /// </summary>
    public int GetClearRoadIndex(GameObject go)
    {
        // Searches left first and falls back to the right. The left search is the same as
        // GetLeftClearRoadIndex; only the fallback differs.
        int nowIndex = -99;
        int left_rigth = -99;
        if (go.GetComponent<Player>() != null)//如果是角色
        {
            nowIndex = playerScript.basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = playerScript.basicLeftRigthMovement.GetLeftrigthBound();

        }
        else if (go.GetComponent<Monster>() != null)//如果是怪兽
        {

            nowIndex = go.GetComponent<Monster>().basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = go.GetComponent<Monster>().basicLeftRigthMovement.GetLeftrigthBound();

        }

        leftCheck.origin = go.transform.GetChild(0).position;//计算射线原点

        if (go.GetComponent<Player>() != null)
        {//主角
            leftCheck.direction = -playerScript.transform.parent.right.normalized;
        }
        else if (go.GetComponent<Monster>() != null)
        {//怪兽
            leftCheck.direction = -go.transform.right.normalized;
        }

        if (Physics.Raycast(leftCheck, out hitInfo, 20f, (1 << 25)))
        {
            int hitSideWallRoadIndex = GetlittleWallSideRoadIndex(hitInfo.collider.gameObject, true);
            if (hitSideWallRoadIndex == -4)//因为左侧墙壁的路线标注取值是从-4到-1，为了逻辑的统一处理，用路面的编号+1
            {
                hitSideWallRoadIndex = -3;
            }
            // Example: nowIndex 1 and a wall reporting -4 (clamped to -3) give 1-(-3)-1 = 3
            // probes, of lanes 0, -1 and -2. If lane 0 is blocked and lane -1 is clear, the result
            // is 1-1-1 = -1.
            if (hitSideWallRoadIndex != nowIndex - 1)
            {
                for (int i = 0; i < nowIndex - hitSideWallRoadIndex - 1; i++)
                {
                    leftForwardCheck.origin = go.transform.GetChild(0).position - go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                    if (go.GetComponent<Player>() != null)
                    {//主角
                        leftForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                    }
                    else if (go.GetComponent<Monster>() != null)
                    {//怪兽
                        leftForwardCheck.direction = go.transform.forward.normalized;
                    }
                    if (!Physics.Raycast(leftForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                    {
                        //没有检测到墙壁
                        return nowIndex - i - 1;

                    }
                }
            }
        }
        else
        {
            // Without a side wall the count is nowIndex + bound. Example: nowIndex 0 and bound 3
            // probe lanes -1, -2 and -3.
            for (int i = 0; i < nowIndex + left_rigth; i++)
            {
                leftForwardCheck.origin = go.transform.GetChild(0).position - go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                if (go.GetComponent<Player>() != null)
                {//主角
                    leftForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                }
                else if (go.GetComponent<Monster>() != null)
                {//怪兽
                    leftForwardCheck.direction = go.transform.forward.normalized;
                }
                if (!Physics.Raycast(leftForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                {
                    //没有检测到墙壁
                    return nowIndex - i - 1;

                }
            }
        }

        // Only when no left lane is free; the right search ends without any further fallback.
        return GetRigthClearRoadIndex(go);
    }

    /// <summary>
    /// 获取已经检测到侧边墙壁的情况下的车辆左侧空缺路面编号
    /// </summary>
    public int GetLeftClearRoadIndex(GameObject go)
    {
        // Left-only search, used as the fallback of GetOtherClearRoadIndex. It returns 0 when no
        // lane to the left is free.
        int nowIndex = -99;
        int left_rigth = -99;
        if (go.GetComponent<Player>() != null)//如果是角色
        {
            nowIndex = playerScript.basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = playerScript.basicLeftRigthMovement.GetLeftrigthBound();

        }
        else if (go.GetComponent<Monster>() != null)//如果是怪兽
        {

            nowIndex = go.GetComponent<Monster>().basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = go.GetComponent<Monster>().basicLeftRigthMovement.GetLeftrigthBound();

        }

        leftCheck.origin = go.transform.GetChild(0).position;//计算射线原点

        if (go.GetComponent<Player>() != null)
        {//主角
            leftCheck.direction = -playerScript.transform.parent.right.normalized;
        }
        else if (go.GetComponent<Monster>() != null)
        {//怪兽
            leftCheck.direction = -go.transform.right.normalized;
        }

        if (Physics.Raycast(leftCheck, out hitInfo, 20f, (1 << 25)))
        {
            int hitSideWallRoadIndex = GetlittleWallSideRoadIndex(hitInfo.collider.gameObject, true);
            if (hitSideWallRoadIndex == -4)//因为左侧墙壁的路线标注取值是从-4到-1，为了逻辑的统一处理，用路面的编号+1
            {
                hitSideWallRoadIndex = -3;
            }
            if (hitSideWallRoadIndex != nowIndex - 1)
            {
                for (int i = 0; i < nowIndex - hitSideWallRoadIndex - 1; i++)
                {
                    leftForwardCheck.origin = go.transform.GetChild(0).position - go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                    if (go.GetComponent<Player>() != null)
                    {//主角
                        leftForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                    }
                    else if (go.GetComponent<Monster>() != null)
                    {//怪兽
                        leftForwardCheck.direction = go.transform.forward.normalized;
                    }
                    if (!Physics.Raycast(leftForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                    {
                        //没有检测到墙壁
                        return nowIndex - i - 1;

                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < nowIndex + left_rigth; i++)
            {
                leftForwardCheck.origin = go.transform.GetChild(0).position - go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                if (go.GetComponent<Player>() != null)
                {//主角
                    leftForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                }
                else if (go.GetComponent<Monster>() != null)
                {//怪兽
                    leftForwardCheck.direction = go.transform.forward.normalized;
                }
                if (!Physics.Raycast(leftForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                {
                    //没有检测到墙壁
                    return nowIndex - i - 1;

                }
            }
        }

        // Reached when every probed lane on the left is blocked, or when none was probed.
        return 0;
    }

    /// <summary>
    /// 获取已经检测到侧边墙壁的情况下的车辆右侧空缺路面编号
    /// </summary>
    public int GetRigthClearRoadIndex(GameObject go)
    {
        // Right-only search, used as the fallback of GetClearRoadIndex. It has the same steps as
        // the start of GetOtherClearRoadIndex but ends with 0 instead of a further search.
        int nowIndex = -99;
        int left_rigth = -99;
        if (go.GetComponent<Player>() != null)//如果是角色
        {
            nowIndex = playerScript.basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = playerScript.basicLeftRigthMovement.GetLeftrigthBound();

        }
        else if (go.GetComponent<Monster>() != null)//如果是怪兽
        {
            nowIndex = go.GetComponent<Monster>().basicLeftRigthMovement.GetNowRoadIndex();
            left_rigth = go.GetComponent<Monster>().basicLeftRigthMovement.GetLeftrigthBound();
        }

        rigthCheck.origin = go.transform.GetChild(0).position;

        if (go.GetComponent<Player>() != null)
        {//主角
            rigthCheck.direction = playerScript.transform.parent.right.normalized;
        }
        else if (go.GetComponent<Monster>() != null)
        {//怪兽
            rigthCheck.direction = go.transform.right.normalized;
        }

        if (Physics.Raycast(rigthCheck, out hitInfo, 20f, (1 << 25)))
        {
            int hitSideWallRoadIndex = GetlittleWallSideRoadIndex(hitInfo.collider.gameObject, false);
            if (hitSideWallRoadIndex == 4)//因为右侧墙壁的路线标注取值是从1到4，为了逻辑的统一处理，用路面的编号-1
            {
                hitSideWallRoadIndex = 3;
            }
            if (hitSideWallRoadIndex != nowIndex + 1)
            {
                for (int i = 0; i < hitSideWallRoadIndex - nowIndex - 1; i++)
                {
                    rigthForwardCheck.origin = go.transform.GetChild(0).position + go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                    if (go.GetComponent<Player>() != null)
                    {//主角
                        rigthForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                    }
                    else if (go.GetComponent<Monster>() != null)
                    {//怪兽
                        rigthForwardCheck.direction = go.transform.forward.normalized;
                    }
                    if (!Physics.Raycast(rigthForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                    {
                        //没有检测到墙壁
                        return nowIndex + i + 1;

                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < left_rigth - nowIndex; i++)
            {
                rigthForwardCheck.origin = go.transform.GetChild(0).position + go.transform.right * (i + 1) * Player.WIDTH_RIGHT;

                if (go.GetComponent<Player>() != null)
                {//主角
                    rigthForwardCheck.direction = playerScript.transform.parent.forward.normalized;
                }
                else if (go.GetComponent<Monster>() != null)
                {//怪兽
                    rigthForwardCheck.direction = go.transform.forward.normalized;
                }
                if (!Physics.Raycast(rigthForwardCheck, out hitInfo, checkWallLength, (1 << 20)))
                {
                    //没有检测到墙壁
                    return nowIndex + i + 1;

                }
            }
        }
        // Reached when no lane on the right is free after the left side has already been tried by
        // the caller.
        Debug.LogError("is in error at getting rigth road index .......  ");

        return 0;
    }

    /// <summary>
    /// Turns a side wall into a lane number from -4 to 4. A SideWallRoadIndex component wins;
    /// otherwise the wall's inner edge x is placed in 3-unit-wide lanes centred on x = 0.
    /// </summary>
    private int GetlittleWallSideRoadIndex(GameObject sideWall, bool isLeft)
    {
        if (sideWall.GetComponent<SideWallRoadIndex>() != null)
        {
            return sideWall.GetComponent<SideWallRoadIndex>().CurrrentRoadIndex;
        }

        float orginX = transform.localPosition.x;

        if (isLeft)
        {
            // Takes the edge facing the road, pulled back by 1 unit. Example: a left wall at x -12
            // with box centre 0 and size 4 gives -12 + (4-2)/2 = -11, which falls in lane -4. The
            // box values are local and are added unscaled to the world x.
            orginX = sideWall.transform.position.x + (sideWall.GetComponent<BoxCollider>().center.x + (sideWall.GetComponent<BoxCollider>().size.x-2)/2);
        }
        else
        {
            orginX = sideWall.transform.position.x + (sideWall.GetComponent<BoxCollider>().center.x - (sideWall.GetComponent<BoxCollider>().size.x - 2) / 2);
        }


        // Lane n spans (3n-1.5, 3n+1.5]. Example: x 5 is above 4.5 and at most 7.5, so it is lane
        // 2. Anything past ±10.5 counts as ±4.
        if (orginX > -1.5f && orginX <= 1.5f)
        {
            return 0;
        }
        else if (orginX <= -1.5f && orginX > -4.5f)
        {
            return -1;
        }
        else if (orginX <= -4.5f && orginX > -7.5f)
        {
            return -2;
        }
        else if (orginX <= -7.5f && orginX > -10.5f)
        {
            return -3;
        }
        else if (orginX <= -10.5f)
        {
            return -4;
        }
        else if (orginX <= 4.5f && orginX > 1.5f)
        {
            return 1;
        }
        else if (orginX <= 7.5f && orginX > 4.5f)
        {
            return 2;
        }
        else if (orginX <= 10.5f && orginX > 7.5f)
        {
            return 3;
        }
        else if (orginX > 10.5f)
        {
            return 4;
        }

        // The ranges above cover every real x, so this is reached only when orginX is NaN.
        return 0;
    }
}
