/*
 * Revives the player after a death by moving them, with timed tweens and coroutines, onto the
 * nearest revive point found ahead. Reberth is the public entry point: it marks a rebirth in
 * progress, freezes buttons, idles monsters, then branches on fallDie into PlayerFlyToCamera or
 * RebirthAtRelivePointSimple. Both call FindReliveObject; on success DelayToAcutalRelive leads to
 * AcutalRelive, which picks a timing from the z gap and ends through DelayLowLengthMove or
 * DelayDown, then RevirthAoe and rebirthDownEnd. On failure a flag makes Update retry the search
 * each frame and start ActualReliveWithSpeed once a point appears. The point references and
 * isRebirthing are shared across these steps, and rebirthDownEnd clears the references.
 */
using System.Collections;
using UnityEngine;

public class RebirthManager : MonoBehaviour
{
    /// <summary>
    /// Length of the forward raycasts on layer 20 used by CheckClearForward and by the lane scans
    /// in GetClearRoadIndex and GetRigthClearRoadIndex.
    /// </summary>
    float checkWallLength = 20f;
    /// <summary>
    /// Base duration for AcutalRelive: 3 s when the gap is over 80 units, scaled by 80/120 to 2 s
    /// when the gap is between 10 and 80.
    /// </summary>
    float rebirthTotalTime = 3f;
    /// <summary>
    /// Duration for the short-range case (gap of 10 or less); multiplied by 1.5 to 1.875 s when the
    /// straight-line distance exceeds 20.
    /// </summary>
    float rebirthTimeDistanceLow = 1.25f;
    /// <summary>
    /// Height added above the ground level or the fall height when flying up with no revive point
    /// found yet.
    /// </summary>
    float topHeigthDelta = 9;
    /// <summary>
    /// Forward speed used while no revive point has been found.
    /// </summary>
    float speedNotRelivePoint = 80;
    float delayUpTime = 1f;
    float flyToNoRelivePointTopTime = 0.5f;
    /// <summary>
    /// Speed during the final descent in DelayDown, used both to set the road speed and to derive
    /// the descent time.
    /// </summary>
    float noRelivePointSpeedDestination = 80f;
    /// <summary>
    /// Z gap at or below which AcutalRelive takes the short-range path; the longer paths also stop
    /// this far short of the point before descending.
    /// </summary>
    float noRelivePointZDistance = 10;
    float runWaitTime = 0.5f;
    float upToRelivePoint = 9f;//远高度
    float lowToEndLengthUpToRelivePoint = 9f;
    /// <summary>
    /// Multiplies the short-range time; DelayLowLengthMove derives its descent time as time /
    /// upRatio - time, so a value of 1 gives 0 s.
    /// </summary>
    float upRatio = 1f;
    float reliveToUpTimeHavePoint = 0.5f;

    /// <summary>
    /// FasetUp first rises to born y + 9 * 0.25 = 2.25 within 0.05 s at speed 60, then retimes the
    /// rest of the approach.
    /// </summary>
    float fastUpTime = 0.05f;
    float fastUpSpeed = 60;
    float fasetUpHeigthRatio = 0.25f;

    /// <summary>
    /// Cached in Start; many calls below read Player.sharedPlayer() directly instead.
    /// </summary>
    Player playerScript;
    /// <summary>
    /// Helper object created once by FindReliveObject and moved to the player's parent pose on
    /// every search, so the lookup has a transform to measure from.
    /// </summary>
    GameObject gameobjectNewTransform;
    bool _isRebirthing;
    /// <summary>
    /// Coroutines only finish the landing while this is true. Setting it false re-enables the
    /// nested child of the player that Reberth hides.
    /// </summary>
    public bool isRebirthing
    {
        set
        {
            _isRebirthing = value;
            if (!value)
            {
                playerScript.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }
        get
        {
            return _isRebirthing;
        }
    }
    /// <summary>
    /// Shared by every raycast here and overwritten by each cast.
    /// </summary>
    RaycastHit hitInfo;
    Ray forwardCheck;
    Ray leftCheck;
    Ray leftForwardCheck;
    Ray rigthCheck;
    Ray rigthForwardCheck;
    /// <summary>
    /// Revive point found by FindReliveObject. It can be set even when the search reports failure,
    /// and is cleared by rebirthDownEnd.
    /// </summary>
    GameObject reliveGameObj;

    /// <summary>
    /// 查找复活资源用的标记是否有，由于怪的搜索，在资源未加载出来是搜索不到
    /// </summary>
    bool findRelivePoint;

    /// <summary>
    /// Set by PlayerFlyToCamera; Update clears it and restores the camera once the player climbs
    /// back to the fall height.
    /// </summary>
    bool isFlyingToCamera;//飞到相机上

    /// <summary>
    /// Component of reliveGameObj. While it is set, Update pauses movement whenever the player's z
    /// passes it.
    /// </summary>
    RelivePointObject relivePointObjected;

    /// <summary>
    /// 是否是秒杀后复活没后台监控每次扣次数的复活
    /// </summary>
    bool rebirthUseDiamond = false;

    /// <summary>
    /// Resolves the service on each access.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    // Use this for initialization
    void Start()
    {
        playerScript = Player.sharedPlayer();
    }

    // Update is called once per frame
    void Update()
    {

        // Polling path: set when rebirth began without a point. Clearing the flag before the call
        // makes ActualReliveWithSpeed run only once.
        if (findRelivePoint)
        {
            if (FindReliveObject())
            {
                findRelivePoint = false;
                ActualReliveWithSpeed();//速度行走到复活点
            }
        }

        if (isFlyingToCamera)//飞到相机上
        {
            // Compares local y with the height recorded for the fall; the player was placed at y
            // -10 and is rising toward it.
            if (Player.sharedPlayer().transform.localPosition.y >= playerScript.GetFallFrom())
            {
                isFlyingToCamera = false;
                playerScript.cameraManager.CameraMoveZ(false);
                playerScript.cameraManager.followCamera.shouldFollowCamera = true;
                playerScript.cameraManager.SetNotUsedDelayPosition();

            }
        }

        // Unity's implicit bool is false for both null and destroyed objects.
        if (relivePointObjected)
        {
            // Checked every frame while the point is set, so forward motion stays paused for as
            // long as the player is past the point.
            if (relivePointObjected.transform.position.z < playerScript.transform.position.z)
            {
                /// 如果怪已经来了，还未到相机就撞死了
                playerScript.basicMovement.PauseMove();
            }
        }


    }


    /// <summary>
    /// Casts forward from the player's first child along the parent's forward, on layer 20 only. It
    /// returns false only when the hit object has a Demise component; any other hit, or no hit,
    /// returns true.
    /// </summary>
    bool CheckClearForward()
    {
        forwardCheck.origin = Player.sharedPlayer().transform.GetChild(0).position;
        forwardCheck.direction = Player.sharedPlayer().transform.parent.forward.normalized;

        if (Physics.Raycast(forwardCheck, out hitInfo, checkWallLength, 1 << 20))
        {
            if (hitInfo.collider.gameObject.GetComponent<Demise>() != null)
            {
                return false;
            }
        }
        else
        {
            return true;
        }
        return true;
    }

    #region 复活

    /// <summary>
    /// Resumes play where the player died: restarts movement, clears both death flags, returns
    /// control, unpauses the countdown and posts the return and on-rebirth notifications.
    /// </summary>
    void RebirthAtDeathPostion()
    {
        playerScript.basicMovement.ReStartMove();
        playerScript.fallDie = false;
        playerScript.crashDie = false;
        playerScript.isControl = true;
        GameBattleManager.instance.SetDaoJiShiIsPause(false);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REBIRTH);
        playerScript.cameraManager.followCamera.shouldFollowCamera = true;
    }

    /// <summary>
    /// Used by the polling path. zUsed is a time: (point z - player z - 10) / current speed; for a
    /// gap of 90 at speed 80 that is 1 s. The lateral move to the point's lane and the rise to born
    /// y + 9 both take that time, then DelayDown starts the descent.
    /// </summary>
    void ActualReliveWithSpeed()
    {
        relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        float zUsed = (relivePointObjected.transform.position.z - playerScript.transform.position.z - noRelivePointZDistance) / playerScript.basicMovement.roadFollower.speed;
        playerScript.basicLeftRigthMovement.startLeftRightMovement(Player.ROAD_WIDTH * relivePointObjected.CurrrentRoadIndex, zUsed);
        Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y + upToRelivePoint, zUsed);
        InRbirthPointForward(zUsed);
    }

    /// <summary>
    /// 到达指定距离前进
    /// </summary>
    void InRbirthPointForward(float timeKey)
    {
        // Started by name, with timeKey as the single argument.
        StartCoroutine("DelayDown", timeKey);
    }

    /// <summary>
    /// After timeKey it descends the rest of the way. Descent time is the remaining z gap / 80; a
    /// 10-unit gap gives 0.125 s. If isRebirthing is already false when the wait ends, nothing else
    /// runs, and rebirthDownEnd is not called on this path.
    /// </summary>
    IEnumerator DelayDown(float timeKey)
    {
        yield return new WaitForSeconds(timeKey);

        //再查找一次复活点。针对快速复活方式的
        if (relivePointObjected == null)
        {
            FindReliveObject();
            relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        }

        //从最远复活点到下坠点的距离
        float zUsed = (relivePointObjected.transform.position.z - playerScript.transform.position.z) / noRelivePointSpeedDestination;

        // Uses the same speed that the time was derived from, so forward travel and the descent
        // end together.
        playerScript.basicMovement.roadFollower.speed = noRelivePointSpeedDestination;

        Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y, zUsed);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_DOWN);
        yield return new WaitForSeconds(zUsed);
        if (isRebirthing)
        {
            // Pauses movement before RevirthAoe snaps the player onto the point, then waits
            // runWaitTime (0.5 s) before restarting.
            playerScript.basicMovement.PauseMove();
            RevirthAoe();
            // This also re-enables the hidden child through the setter.
            isRebirthing = false;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.RETURN_MONSTER_STATE_FOR_PLAYER_RIBERTH);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.LET_ALL_MONSTER_IDEL);
            yield return new WaitForSeconds(runWaitTime);
            playerScript.basicMovement.ReStartMove();
            rebirthDownEnd();
        }

    }

    /// <summary>
    /// Landing step shared by both descent paths. It shields the player only for a diamond rebirth,
    /// restores speed from speedBackup, snaps the player to the point, re-allows lateral movement,
    /// restores gravity, clears the death and climb flags and plays the landing particles.
    /// </summary>
    void RevirthAoe()
    {
        if (rebirthUseDiamond)
        {
            ToolManager.sharedToolManager.jinxShield.OnShield(3, true);
        }
        playerScript.basicMovement.roadFollower.speed = Player.sharedPlayer().roadFollower.speedBackup;
        reliveGameObj.GetComponent<RelivePointObject>().SetPlayerToRelivePoint();
        Player.sharedPlayer().basicMovement.SetOnlyZAxisMove(false);
        Player.sharedPlayer().basicMovement.SetGravityToNormal();
        playerScript.fallDie = false;
        playerScript.crashDie = false;
        playerScript.beMonsterAttackToClimb = false;
        Player.sharedPlayer().particleActiveManager.CreateRebirthAoeParticle(0.17f, playerScript.transform.GetChild(4).transform);

        Player.sharedPlayer().particleActiveManager.ReturnRebirthParticle(1f);
        // Buttons, frozen in Reberth, are unfrozen one second after landing through DelayCreate.
        StartCoroutine("DelayCreate");
    }

    IEnumerator DelayCreate()
    {
        yield return new WaitForSeconds(1);
        MyButton.isFreeze = false;
    }
    /// <summary>
    /// Final step: returns control, unpauses the countdown, posts the notifications and clears both
    /// point references, which also stops Update's pause check.
    /// </summary>
    void rebirthDownEnd()
    {
        playerScript.isControl = true;
        GameBattleManager.instance.SetDaoJiShiIsPause(false);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REBIRTH);
        relivePointObjected = null;
        reliveGameObj = null;

    }


    /// <summary>
    /// Short-range path. Waits out the rise started by AcutalRelive, then descends to born y over
    /// totalTime2.
    /// </summary>
    IEnumerator DelayLowLengthMove(float time)
    {
        yield return new WaitForSeconds(time);
        // For example, with time 1.25 and upRatio 1 this is 1.25 / 1 - 1.25 = 0 s.
        float totalTime2 = (time / upRatio) - time;

        //再查找一次复活点。针对快速复活方式的
        if (relivePointObjected == null)
        {
            FindReliveObject();
            relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        }
        Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y, (totalTime2));

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_DOWN);
        yield return new WaitForSeconds(totalTime2);
        if (isRebirthing)
        {
            // Unlike DelayDown, the flag is cleared before pausing and RevirthAoe.
            isRebirthing = false;
            playerScript.basicMovement.PauseMove();
            RevirthAoe();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.RETURN_MONSTER_STATE_FOR_PLAYER_RIBERTH);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.LET_ALL_MONSTER_IDEL);
            yield return new WaitForSeconds(runWaitTime);
            playerScript.basicMovement.ReStartMove();
        }
        // Runs even when isRebirthing was already false, unlike in DelayDown.
        rebirthDownEnd();
    }

    /// <summary>
    /// Chooses the approach from the z gap to the point. With a gap of 10 or less it moves straight
    /// there. Otherwise it takes 2 s (gap up to 80) or 3 s (beyond 80) and either runs at a
    /// computed speed (fall rebirth) or goes through FasetUp.
    /// </summary>
    void AcutalRelive(bool isCameraMove)
    {
        float totalTime = 0f;
        //再查找一次复活点。针对快速复活方式的
        if (relivePointObjected == null)
        {
            FindReliveObject();
            relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        }

        // Reads the component again even when it was just set above.
        relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        float zUsdedLength = relivePointObjected.transform.position.z - playerScript.transform.position.z;
        // Example: gap 8 and distance 20 or less gives totalTime 1.25 and road speed 8 / 1.25 =
        // 6.4, so the z travel ends as the rise to born y + 9 ends.
        if (zUsdedLength <= noRelivePointZDistance)
        {
            totalTime = rebirthTimeDistanceLow;
            // Vector3.Distance includes the x and y offsets, so a far lane or a large height
            // difference stretches the time.
            if (Vector3.Distance(relivePointObjected.transform.position, playerScript.transform.position) > 20f)
            {
                totalTime = rebirthTimeDistanceLow * 1.5f;
            }
            float dividLow = zUsdedLength / totalTime;
            playerScript.basicMovement.roadFollower.speed = dividLow;
            playerScript.basicLeftRigthMovement.startLeftRightMovement(Player.ROAD_WIDTH * relivePointObjected.CurrrentRoadIndex, totalTime * upRatio);
            Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y + lowToEndLengthUpToRelivePoint, totalTime * upRatio);
            playerScript.basicMovement.ReStartMove();
            StartCoroutine(DelayLowLengthMove(totalTime * upRatio));
            // Returns so the longer-range timing below does not also start.
            return;
        }

        if (zUsdedLength > noRelivePointZDistance && zUsdedLength <= 80f)
        {
            // (3 / 120) * 80 = 2 s.
            totalTime = (rebirthTotalTime / 120f) * 80f;
        }
        else
        {
            totalTime = rebirthTotalTime;
        }
        if (isCameraMove)
        {
            // Stops 10 units short, matching the descent in DelayDown. Example: gap 50 and
            // totalTime 2 give a speed of 40 / 2 = 20.
            float zUsed = zUsdedLength - noRelivePointZDistance;
            playerScript.basicMovement.roadFollower.speed = zUsed / totalTime;

            playerScript.basicLeftRigthMovement.startLeftRightMovement(Player.ROAD_WIDTH * relivePointObjected.CurrrentRoadIndex, totalTime);
            // The rise takes only 0.5 s, while the lateral move and the run take the full
            // totalTime.
            Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y + upToRelivePoint, reliveToUpTimeHavePoint);

            playerScript.basicMovement.ReStartMove();

            InRbirthPointForward(totalTime);
        }
        else
        {

            StartCoroutine(FasetUp(totalTime));
        }
    }

    /// <summary>
    /// Runs a burst at speed 60, rising 2.25 above born y in 0.05 s. It then resets the speed so
    /// the remaining gap minus 10 is covered in time - 0.05, and finishes the rise to born y + 9
    /// over the remaining 0.45 s.
    /// </summary>
    IEnumerator FasetUp(float time)
    {
        //再查找一次复活点。针对快速复活方式的
        if (relivePointObjected == null)
        {
            FindReliveObject();
            relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        }

        relivePointObjected = reliveGameObj.GetComponent<RelivePointObject>();
        float zUsed = relivePointObjected.transform.position.z - playerScript.transform.position.z;
        float deltaDistance = noRelivePointZDistance;
        playerScript.basicMovement.roadFollower.speed = fastUpSpeed;
        Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y + upToRelivePoint * fasetUpHeigthRatio, fastUpTime);
        playerScript.basicLeftRigthMovement.startLeftRightMovement(Player.ROAD_WIDTH * relivePointObjected.CurrrentRoadIndex, time);
        playerScript.basicMovement.ReStartMove();
        // Started before the burst wait, so DelayDown's timer covers the full time including the
        // burst.
        InRbirthPointForward(time);
        yield return new WaitForSeconds(fastUpTime);
        zUsed = relivePointObjected.transform.position.z - playerScript.transform.position.z;

        // Example: a 47-unit gap after the burst with time 2 gives (47 - 10) / 1.95 ≈ 18.97.
        playerScript.basicMovement.roadFollower.speed = (zUsed - deltaDistance) / (time - fastUpTime);
        Player.sharedPlayer().basicMovement.JumpWithOutGravity(relivePointObjected.GetBornLocalPosition().y + upToRelivePoint, reliveToUpTimeHavePoint - fastUpTime);
    }



    /// <summary>
    /// Finds the nearest revive point by moving the helper object to the player's parent pose and
    /// asking the ObstacleManager on the parent's child 4/1. It returns false when there is no
    /// point, or when the current path freezes left/right movement. In the second case
    /// reliveGameObj still holds the point.
    /// </summary>
    bool FindReliveObject()
    {
        if (gameobjectNewTransform == null)
        {
            gameobjectNewTransform = new GameObject("objrelive");
        }
        gameobjectNewTransform.transform.position = Player.sharedPlayer().transform.parent.position;
        gameobjectNewTransform.transform.rotation = Player.sharedPlayer().transform.parent.rotation;

        reliveGameObj = Player.sharedPlayer().transform.parent.GetChild(4).GetChild(1).GetComponent<ObstacleManager>().GetNearliestRelivePoint(gameobjectNewTransform);


        if (reliveGameObj == null)
        {
            return false;
        }

        if (Player.sharedPlayer().roadFollower.pathScript)
        {
            if (Player.sharedPlayer().roadFollower.pathScript.freezeLeftRight)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 简单的复活到复活点
    /// </summary>
    void RebirthAtRelivePointSimple()
    {

        // On success the camera follows again, and DelayToAcutalRelive(false) waits 0.3 + 1 s
        // before AcutalRelive takes the FasetUp branch. Otherwise Update polls for a point while
        // DelayUpSimpleNoRelivePoint keeps the player moving.
        if (FindReliveObject())
        {
            playerScript.cameraManager.followCamera.shouldFollowCamera = true;
            StartCoroutine(DelayToAcutalRelive(false));
        }
        else
        {
            //播放上抛动作。再播放下降动作，为的是人在地上能显示。再查找周围的点。来进行横向左右移动
            findRelivePoint = true;
            StartCoroutine("DelayUpSimpleNoRelivePoint");
        }

    }

    /// <summary>
    /// After delayUpTime (1 s) it runs forward at speed 80 while rising to 9 above the current
    /// ground level in 0.5 s, until Update's polling finds a point.
    /// </summary>
    IEnumerator DelayUpSimpleNoRelivePoint()
    {
        yield return new WaitForSeconds(delayUpTime);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH);
        playerScript.cameraManager.followCamera.shouldFollowCamera = true;


        playerScript.basicMovement.roadFollower.speed = speedNotRelivePoint;
        playerScript.basicMovement.ReStartMove();

        Player.sharedPlayer().basicMovement.JumpWithOutGravity(topHeigthDelta + Player.sharedPlayer().basicMovement.GetCurrentGroundLevel(), flyToNoRelivePointTopTime);
    }

    /// <summary>
    /// Waits one frame, moves the camera in z and runs forward at speed 80 while rising to 9 above
    /// the fall height in 0.5 s.
    /// </summary>
    IEnumerator DelayUpFlyToCameraNoRelivePoint()
    {
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH);
        playerScript.cameraManager.CameraMoveZ(true);
        playerScript.basicMovement.roadFollower.speed = speedNotRelivePoint;
        playerScript.basicMovement.ReStartMove();

        Player.sharedPlayer().basicMovement.JumpWithOutGravity(topHeigthDelta + Player.sharedPlayer().GetFallFrom(), flyToNoRelivePointTopTime);
    }

    /// <summary>
    /// 从下方飞出屏幕显示，再进行复活
    /// </summary>
    void PlayerFlyToCamera()
    {
        // Starts the player 10 units below with zero gravity and zero vertical velocity, so only
        // the JumpWithOutGravity tweens lift them; Update watches for the climb back to the fall
        // height.
        isFlyingToCamera = true;
        playerScript.transform.GetChild(3).gameObject.SetActive(true);
        playerScript.transform.localPosition = new Vector3(playerScript.transform.localPosition.x, -10, playerScript.transform.localPosition.z);
        playerScript.basicMovement.SetGravity(0);
        playerScript.basicMovement.SetVelocityY(0);


        if (FindReliveObject())
        {
            StartCoroutine(DelayToAcutalRelive(true));
        }
        else
        {
            /// 复活过院的怪也会影响查找复活点
            StartCoroutine("DelayUpFlyToCameraNoRelivePoint");
            findRelivePoint = true;
        }

    }

    /// <summary>
    /// Waits 0.3 s, then moves the camera for the fall rebirth, or waits another delayUpTime
    /// otherwise, before posting the rebirth notification and starting AcutalRelive.
    /// </summary>
    IEnumerator DelayToAcutalRelive(bool isCameraMove)
    {
        yield return new WaitForSeconds(0.3f);
        if (isCameraMove)
        {
            playerScript.cameraManager.CameraMoveZ(true);
        }
        else
        {
            yield return new WaitForSeconds(delayUpTime);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH);
        AcutalRelive(isCameraMove);
    }

    /// <summary>
    /// Yields a single zero-second wait and does nothing else.
    /// </summary>
    IEnumerator DelayToCamera()
    {
        yield return new WaitForSeconds(0);
    }


    /// <summary>
    /// After time seconds, tweens vertically to destination over the rest of totalTime.
    /// </summary>
    IEnumerator StartOtherMove(float time, float totalTime, float destination)
    {
        yield return new WaitForSeconds(time);

        Player.sharedPlayer().basicMovement.JumpWithOutGravity(destination, totalTime - time);
    }



    /// <summary>
    /// Posts the down notification 0.4 s before the end: time 1.5 waits 1.1 s, and time 0.4 or less
    /// waits 0. The rest repeats the restore steps of RevirthAoe and rebirthDownEnd, without the
    /// particles, the button unfreeze or clearing the point references.
    /// </summary>
    IEnumerator DelaySetPlayerToRelivePoint(float time)
    {
        float normalWaitTime = 0;

        if (time > 0.4f)
        {
            normalWaitTime = time - 0.4f;
        }
        else
        {
            normalWaitTime = 0;
        }

        yield return new WaitForSeconds(normalWaitTime);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_DOWN);
        yield return new WaitForSeconds(0.4f);

        playerScript.basicMovement.roadFollower.speed = Player.sharedPlayer().roadFollower.speedBackup;
        reliveGameObj.GetComponent<RelivePointObject>().SetPlayerToRelivePoint();
        Player.sharedPlayer().basicMovement.SetOnlyZAxisMove(false);
        Player.sharedPlayer().basicMovement.SetGravityToNormal();
        playerScript.fallDie = false;
        playerScript.crashDie = false;

        playerScript.isControl = true;
        GameBattleManager.instance.SetDaoJiShiIsPause(false);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REBIRTH);
        if (rebirthUseDiamond)
        {
            ToolManager.sharedToolManager.jinxShield.OnShield(3, true);
        }
    }
    #endregion
    #region 飞天遁地
    void RebirthAtClearRoad()
    {

    }

    /// <summary>
    /// 得到左侧或右侧光墙所在的位置
    /// </summary>
    /// <param name="sideWall">Side wall.</param>
    /// <param name="isLeft">If set to <c>true</c> is left.</param>
    int GetlittleWallSideRoadIndex(GameObject sideWall, bool isLeft)
    {
        // A SideWallRoadIndex component wins. Otherwise it takes the collider edge facing the
        // player (center plus half width for a left wall, minus half width for a right one) and
        // maps it to 3-unit lanes centered on x 0. For example, hitX -5 falls in (-7.5, -4.5] and
        // gives -2; anything beyond ±10.5 gives ±4.
        if (sideWall.GetComponent<SideWallRoadIndex>() != null)
        {
            return sideWall.GetComponent<SideWallRoadIndex>().CurrrentRoadIndex;
        }

        float hitX;
        if (isLeft)
        {   //右侧
            hitX = sideWall.transform.position.x + sideWall.GetComponent<BoxCollider>().center.x + sideWall.GetComponent<BoxCollider>().size.x / 2;
        }
        else
        {
            hitX = sideWall.transform.position.x + sideWall.GetComponent<BoxCollider>().center.x - sideWall.GetComponent<BoxCollider>().size.x / 2;
        }

        if ((hitX > -1.5f) && (hitX <= 1.5f))
        {
            return 0;
        }

        if ((hitX <= -1.5f) && (hitX > -4.5f))
        {
            return -1;
        }

        if ((hitX <= -4.5f) && (hitX > -7.5f))
        {
            return -2;
        }

        if ((hitX <= -7.5f) && (hitX > -10.5f))
        {
            return -3;
        }

        if ((hitX <= -10.5f))
        {
            return -4;
        }

        if ((hitX <= 4.5f) && (hitX > 1.5f))
        {
            return 1;
        }

        if ((hitX <= 7.5f) && (hitX > 4.5f))
        {
            return 2;
        }

        if ((hitX <= 10.5f) && (hitX > 7.5f))
        {
            return 3;
        }

        if ((hitX > 10.5f))
        {
            return 4;
        }

        return 0;
    }

    /// <summary>
    /// 左边清除干净的道路索引。
    /// </summary>
    /// <returns>The clear road index.</returns>
    public int GetClearRoadIndex()
    {

        // Casts left on layer 25 up to 20 units for a side wall. If one is hit, only the lanes
        // between it and the player are probed; otherwise it scans toward the bound. Each probe
        // shifts the origin by WIDTH_RIGHT and casts forward on layer 20, and the first unblocked
        // lane is returned. If none is clear, the right side is tried.
        int currentIndex = playerScript.basicLeftRigthMovement.GetNowRoadIndex();

        int totalisLeftRight = playerScript.basicLeftRigthMovement.GetLeftrigthBound();
        leftCheck.origin = Player.sharedPlayer().transform.GetChild(0).position;
        leftCheck.direction = -Player.sharedPlayer().transform.parent.right.normalized;

        if (Physics.Raycast(leftCheck, out hitInfo, 20f, 1 << 25))
        {

            int wallIndex = GetlittleWallSideRoadIndex(hitInfo.collider.gameObject, true);

            // A wall read as lane -4 is treated as -3.
            if (wallIndex == -4)
            {
                wallIndex = -3;
            }

            if (wallIndex == (currentIndex - 1))
            {
                //同一侧，没又空道路。
            }
            else
            {
                // Example: current lane 1 and a wall at -2 give 1 - (-2) - 1 = 2 probes, for lanes
                // 0 and -1.
                for (int j = 0; j < (currentIndex - wallIndex - 1); j++)
                {
                    leftForwardCheck.origin = Player.sharedPlayer().transform.GetChild(0).position - Player.sharedPlayer().transform.right * (j + 1) * Player.WIDTH_RIGHT;
                    leftForwardCheck.direction = Player.sharedPlayer().transform.parent.forward.normalized;

                    if (!Physics.Raycast(leftForwardCheck, out hitInfo, checkWallLength, 1 << 20))
                    {
                        return currentIndex - j - 1;
                    }

                }
            }

        }
        else
        {

            // Example: current lane 0 and bound 2 probe lanes -1 and -2.
            for (int i = 0; i < (currentIndex + totalisLeftRight); i++)
            {
                leftForwardCheck.origin = Player.sharedPlayer().transform.GetChild(0).position - Player.sharedPlayer().transform.right * (i + 1) * Player.WIDTH_RIGHT;
                leftForwardCheck.direction = Player.sharedPlayer().transform.parent.forward.normalized;

                if (!Physics.Raycast(leftForwardCheck, out hitInfo, checkWallLength, 1 << 20))
                {
                    return currentIndex - i - 1;
                }
            }
        }


        return GetRigthClearRoadIndex();

    }

    /// <summary>
    /// Mirror of GetClearRoadIndex for the right side, with a wall at lane 4 treated as 3. It
    /// returns 0 when nothing is clear on this side either.
    /// </summary>
    int GetRigthClearRoadIndex()
    {

        int currentIndex = playerScript.basicLeftRigthMovement.GetNowRoadIndex();

        int totalisLeftRight = playerScript.basicLeftRigthMovement.GetLeftrigthBound();
        rigthCheck.origin = Player.sharedPlayer().transform.GetChild(0).position;
        rigthCheck.direction = Player.sharedPlayer().transform.parent.right.normalized;

        if (Physics.Raycast(rigthCheck, out hitInfo, 20f, 1 << 25))
        {

            int wallIndex = GetlittleWallSideRoadIndex(hitInfo.collider.gameObject, false);
            if (wallIndex == 4)
            {
                wallIndex = 3;
            }

            if (wallIndex == (currentIndex + 1))
            {
                //同一侧，没又空道路。
            }
            else
            {
                for (int j = 0; j < (wallIndex - currentIndex - 1); j++)
                {
                    rigthForwardCheck.origin = Player.sharedPlayer().transform.GetChild(0).position + Player.sharedPlayer().transform.right * (j + 1) * Player.WIDTH_RIGHT;
                    rigthForwardCheck.direction = Player.sharedPlayer().transform.parent.forward.normalized;

                    if (!Physics.Raycast(rigthForwardCheck, out hitInfo, checkWallLength, 1 << 20))
                    {
                        return currentIndex + j + 1;
                    }

                }
            }

        }
        else
        {

            // Example: current lane 0 and bound 2 probe lanes 1 and 2.
            for (int i = 0; i < (totalisLeftRight - currentIndex); i++)
            {
                rigthForwardCheck.origin = Player.sharedPlayer().transform.GetChild(0).position + Player.sharedPlayer().transform.right * (i + 1) * Player.WIDTH_RIGHT;
                rigthForwardCheck.direction = Player.sharedPlayer().transform.parent.forward.normalized;

                if (!Physics.Raycast(rigthForwardCheck, out hitInfo, checkWallLength, 1 << 20))
                {
                    return currentIndex + i + 1;
                }
            }
        }


        ///什么未找到，也就是说都被围住了
        return 0;
    }



    void RebirthAtRelivePoint()
    {

    }
    #endregion
    /// <summary>
    /// isUsedDiamode is kept for the shield on landing and also passed, negated, to addBlood. It
    /// freezes buttons, which are unfrozen one second after RevirthAoe.
    /// </summary>
    public void Reberth(bool isUsedDiamode = false)
    {
        isRebirthing = true;
        MyButton.isFreeze = true;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.LET_ALL_MONSTER_IDEL);

        playerScript.AOTNiuBi = FaLaoHuHang.JiaFaLao(2);
        playerScript.alive = true;
        rebirthUseDiamond = isUsedDiamode;
        mAudioService.PlaytAudio("SFX_Revive", 1f, false);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REBIRTH_PAGE_HIDE);
        Player.sharedPlayer().particleActiveManager.CreateRebirthParticle(playerScript.transform.GetChild(4).transform);
        // A fall death flies up from below the camera, and any other death rises in place; both
        // then search for a revive point.
        if (playerScript.fallDie)//掉下的复活
        {
            PlayerFlyToCamera();
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_UP);

        }
        else//被秒后的复活复活复活
        {

            RebirthAtRelivePointSimple();
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_UP);

        }
        playerScript.ingamedatamanager.addBlood(!isUsedDiamode, 99);
        // Hides the same nested child that the isRebirthing setter shows again when the landing
        // completes.
        playerScript.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
        playerScript.diePost = false;
    }

}
