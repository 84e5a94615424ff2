/*
 * Drives a shielded summoner monster that waits in reset-idle ahead of the player, calls up child
 * monsters from a data table, then runs ahead along a table of waypoints and stops to wait again.
 * AfterReset loads the summon and waypoint tables and shifts the current waypoint group to where
 * the monster actually sits. AfterUpdate checks the player's distance every frame to choose
 * between summoning, starting a run, warning, attacking or running off, and CheckMonsterPosition
 * steers each run. Reaching the last waypoint calls MagicResetIdle, which advances resetIdleCount
 * and pointGroupIndex so the next summon and route come from the next table rows. When the player
 * dies the current state is saved, and on rebirth a run is restored from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class MagicMonster : Monster
{
    /// <summary>
    /// False until the first hit; SetMonsterBlood spends that hit on the shield instead of health.
    /// </summary>
    [HideInInspector]
    public bool isBreakShield;

    [SerializeField]
    float callUpDistance = 50.0f; //两个monster离得多近开始放alert

    public float callUpOffSet = 5.0f;
    /// <summary>
    /// Once a type 2 summon has set canRuncallUp, the monster starts RunCallUp when the player
    /// comes within this distance.
    /// </summary>
    public float startRunCallUpDistance = 30.0f;
    /// <summary>
    /// A RUN or RUNCALLUP monster that gets this far ahead of the player has its speed clamped to
    /// the player's backup speed, once until isOverSpeed is cleared.
    /// </summary>
    public float monsterSpeedLimitingDistance = 200f;


    /// <summary>
    /// Counts finished runs since reset; together with monsterLevel it picks the summon row in
    /// GetCallUpInfo.
    /// </summary>
    [HideInInspector]
    public int resetIdleCount;
    MagicMonsterInfoService MagicMonsterInfoService;
    IDictionary<string, List<MagicMonsterInfo>> magicMonsterChildDic;
    IDictionary<string, string> magicMonsterChildRandomDic;
    /// <summary>
    /// Waypoint table keyed by level name, then by group id as a string.
    /// </summary>
    IDictionary<string, IDictionary<string, List<Vector3>>> magicMontserPointDic;

    MagicMonsterAnimatorController magicMonsterAnimatorController;
    /// <summary>
    /// The waypoint groups of monsterLevel, looked up once per reset.
    /// </summary>
    IDictionary<string, List<Vector3>> pointList;

    /// <summary>
    /// The current group's waypoints shifted to this monster's position; null once the table has no
    /// group for pointGroupIndex, which turns off summoning and waypoint steering.
    /// </summary>
    List<Vector3> newPointList;
    int pointIndex = 0; //用这个找point
    /// <summary>
    /// Group id of the current route, advanced by one per finished run.
    /// </summary>
    int pointGroupIndex = 0;
    float bornZ;
    /// <summary>
    /// World z captured at reset; with bornZ it gives the shift applied to the table's waypoints.
    /// </summary>
    float monsterPositionZ;
    List<Monster> magicChild;
    /// <summary>
    /// Empty after reset so GetMagicPointDic fills it with the current level, or with the previous
    /// level if the table lacks that one.
    /// </summary>
    string monsterLevel;

    public float WaitToCallUpTime;
    /// <summary>
    /// Order matters here: monsterLevel must be cleared before GetMagicPointDic runs, and
    /// monsterPositionZ and bornZ must be read before GetNewPointList uses them for the z shift.
    /// </summary>
    public override void AfterReset()
    {
        monsterLevel = "";
        isBreakShield = false;
        isOverSpeed = false;
        //在Afterreset里面重置yuanshidi
        MonsterbasicMovement.SetOriginalCurrentGroundLevel(-1f);
        pointIndex = 0;
        pointGroupIndex = 0;
        // Reset-idle is the only state from which AfterUpdate starts a summon, a warning or an
        // attack.
        mosterState = MonsterState.RESETIDLE;
        stateForPlayerDie = MonsterState.NONE;
        isSaveStateForPlayerDie = false;
        resetIdleCount = 0;
        finishCallUp = false;
        canRuncallUp = false;
        MagicMonsterInfoService = JinxServiceFactory.SharedJinxServiceFactory().GetMagicMonsterInfoService();
        magicMonsterChildDic = MagicMonsterInfoService.GetMagicChildDic();
        magicMonsterChildRandomDic = MagicMonsterInfoService.GetMagicMonsterChildRandomDic();
        magicMontserPointDic = MagicMonsterInfoService.GetMagicMontserPointDic();
        magicMonsterAnimatorController = this.gameObject.GetComponent<MagicMonsterAnimatorController>();
        monsterPositionZ = transform.position.z;
        bornZ = transform.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition().z;
        showshield();
        pointList = GetMagicPointDic();
        newPointList = GetNewPointList(pointList);
        magicChild = new List<Monster>();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RETURN_MONSTER_STATE_FOR_PLAYER_RIBERTH);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAYER_GO_TO_FEVER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RETURN_MONSTER_STATE_FOR_PLAYER_OUT_TO_FEVER);
    }

    /// <summary>
    /// Checks run in a fixed order within one frame, so an earlier branch can change mosterState
    /// and block later ones. A type 1 summon moves to IDLECALLUP and so skips the warning and
    /// attack checks. A type 2 summon leaves RESETIDLE in place, so RunCallUp, attack or warning
    /// can still fire in the same frame if the player is close enough. Every call-up branch also
    /// needs the monster ahead of the player in z.
    /// </summary>
    public override void AfterUpdate()
    {
        //如果在resetidle状态，检查离上一个出生的monst的距离 如果够近就生小怪
        if (distanceWithPlayer <= callUpDistance
          && callUpDistance > 0
          && (transform.position.z - playerScript.transform.position.z) > 0
          && mosterState == MonsterState.RESETIDLE
          && !playerScript.fallDie
          && !playerScript.crashDie
          && !canRuncallUp
          && !playerScript.isFever
          && (null != newPointList)
        )
        {
            // The !canRuncallUp condition stops a second summon while a type 2 summon waits for
            // the player to approach.
            MagicMonsterCallUp();
        }

        if (distanceWithPlayer <= startRunCallUpDistance
        && startRunCallUpDistance > 0
        && (transform.position.z - playerScript.transform.position.z) > 0
        && mosterState == MonsterState.RESETIDLE
        && !playerScript.fallDie
        && !playerScript.crashDie
        && canRuncallUp
        && !playerScript.isFever
        && (null != newPointList)
      )
        {
            RunCallUp();
        }

        // Example: with the default 200, a running monster 210 units ahead drops to
        // roadFollower.speedBackup; isOverSpeed keeps this from being reapplied every frame.
        if (distanceWithPlayer >= monsterSpeedLimitingDistance
        && monsterSpeedLimitingDistance > 0
        && (transform.position.z - playerScript.transform.position.z) > 0)
        {
            if (mosterState == MonsterState.RUN || mosterState == MonsterState.RUNCALLUP)
            {
                if (!playerScript.fallDie && !playerScript.crashDie && !isOverSpeed)
                {
                    SetMonsterSpeed(playerScript.roadFollower.speedBackup);
                    isOverSpeed = true;
                }
            }
        }

        //攻击玩家检查
        if (distanceWithPlayer <= playAttackAnimationDistance
          && mosterState == MonsterState.RESETIDLE
          && Player.sharedPlayer().isControl
          && playAttackAnimationDistance > 0f
          && !playerScript.fallDie
          && !playerScript.crashDie
        )
        {
            // Attack wins over warning, because the warning branch below needs the distance
            // strictly above playAttackAnimationDistance, and after this call the state is no
            // longer RESETIDLE.
            ResetIdleToAttack();
        }

        if (distanceWithPlayer <= warningTriggerDistance
          && distanceWithPlayer > playAttackAnimationDistance
          && mosterState == MonsterState.RESETIDLE
          && Player.sharedPlayer().isControl
          && warningTriggerDistance > 0f
          && playAttackAnimationDistance > 0f
          && !playerScript.fallDie
          && !playerScript.crashDie
        )
        {
            ResetIdleToWarning();
        }

        //如果是在攻击状态需要running的教研dit
        if (distanceWithPlayer < 0
          && mosterState == MonsterState.ATTACKING
          && Player.sharedPlayer().isControl
          && !playerScript.isFever
        )
        {
            // Reached when distanceWithPlayer is below zero while attacking; the monster runs off
            // only if the player is in another lane and neither crash ray object is this monster.
            int a = basicLeftRigthMovement.GetNowRoadIndex();
            int b = playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex();
            if (a != b)
            {
                if (b < a + 3 || b > a - 3 && (null != newPointList))
                {
                    if (playerScript.rayCastManager.beCrashObj_1 != this.gameObject && playerScript.rayCastManager.beCrashObj_2 != this.gameObject)
                    {
                        MonsterRun();
                    }
                }
            }
        }
        // Per-frame follow-ups: waypoint steering, revealing run-summoned children, and recording
        // the state once the player dies.
        CheckMonsterPosition();
        CheckChildPosion();
        CheckMonsterStateForPlayerDie();

        CheckMonsterTouchTrigger();
    }

    /// <summary>
    /// The first hit only breaks the shield, hides its particles and switches the bar to green;
    /// only later hits reach the base health logic.
    /// </summary>
    public override void SetMonsterBlood(bool isAttack = false)
    {
        if (!isBreakShield)
        {
            isBreakShield = true;
            HidePartical();
            monsterLifeBar.SetGreenLifeBar();
        }
        else
        {
            base.SetMonsterBlood(isAttack);
        }
    }

    //开始生怪叫小弟来  
    public void MagicMonsterCallUp()
    {
        // callType is read from the row's first entry only. Type 2 places children now and waits
        // for the player before running; type 1 hammers in place and reveals children after a
        // delay; any other value goes to IDEL without summoning. magicChild is replaced, so
        // children from an earlier call-up are no longer tracked here.
        List<MagicMonsterInfo> infoList = GetCallUpInfo();
        string callType = infoList[0].callType;
        magicChild = new List<Monster>();
        if (callType.Equals("2"))
        {
            InitMagicMonsterChild(infoList, true);
            canRuncallUp = true;
        }
        else if (callType.Equals("1"))
        {
            IdleCallUp();
            InitMagicMonsterChild(infoList, false);
        }
        else
        {
            mosterState = MonsterState.IDEL;
        }
    }
    bool finishCallUp = false;
    /// <summary>
    /// finishCallUp lets this place children only once per idle cycle, and MagicResetIdle clears
    /// it. The pool callback receives the index passed as the third argument, so it reads
    /// info[index] rather than the loop variable. Offsets are parsed with en-US culture so a '.'
    /// decimal works under any device locale. Children start hidden and are revealed by
    /// CheckChildPosion (type 2) or ShowMagicChildModel (type 1).
    /// </summary>
    void InitMagicMonsterChild(List<MagicMonsterInfo> info, bool isRunCallUp)
    {
        if (!finishCallUp)
        {
            finishCallUp = true;
            for (int i = 0; i < info.Count; i++)
            {
                ObjectPool.DefaultObjectPool.GetObjectFromPoolMutplie(info[i].enermyType, (gobj, index) =>
                {
                    GameObject go = gobj;
                    DestinationData destinationData = MonsterbasicMovement.roadFollower.GetDestinationZpropotionPath(float.Parse(info[index].offSetZ, new CultureInfo("en-US")));
                    PathAwareObject pathAwareObject = go.transform.GetComponent<PathAwareObject>();
                    // Child x is the model's local x plus offSetX, y is one unit below the model,
                    // and z is offSetZ past this transform's local z; for example, model x 3 with
                    // offSetX "-3" gives x 0.
                    Vector3 childPosition = new Vector3(transform.GetChild(0).localPosition.x + float.Parse(info[index].offSetX, new CultureInfo("en-US")), transform.GetChild(0).localPosition.y - 1, transform.localPosition.z + float.Parse(info[index].offSetZ, new CultureInfo("en-US")));
                    pathAwareObject.setBornPosition(destinationData.destinationPath, destinationData.destinationZporportion, childPosition);
                    Monster monster = go.GetComponent<Monster>();
                    monster.SetISFaShiZhaoHuan();
                    monster.HideMonsterModel();
                    magicChild.Add(monster);
                    monster.isBeCallUp = true;
                    if (isRunCallUp)
                    {
                        monster.isCallUp = 2;
                    }
                    else
                    {
                        monster.isCallUp = 1;
                    }
                }, i, transform);
            }
        }
    }

    /// <summary>
    /// Keys are built as level_count_random and level_count_index. Example: level L1 with
    /// resetIdleCount 2 reads "L1_2_random"; if it holds "2", Unity's integer Random.Range excludes
    /// its upper bound, so index 0, 1 or 2 is drawn and the row comes from "L1_2_0" through
    /// "L1_2_2".
    /// </summary>
    List<MagicMonsterInfo> GetCallUpInfo()
    {
        string randomKey = monsterLevel + "_" + resetIdleCount.ToString() + "_random";
        int randomMax = int.Parse(magicMonsterChildRandomDic[randomKey]);
        int randomIndex = Random.Range(0, randomMax + 1);
        string childKey = monsterLevel + "_" + resetIdleCount.ToString() + "_" + randomIndex.ToString();
        return magicMonsterChildDic[childKey];
    }

    /// <summary>
    /// Keeps monsterLevel if it is already set, otherwise takes the current level; if the waypoint
    /// table has no entry for it, it logs an error and switches to the previous level.
    /// </summary>
    IDictionary<string, List<Vector3>> GetMagicPointDic()
    {
        string currentLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
        string lastLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetLastLevel();
        if (monsterLevel == "")
        {
            monsterLevel = currentLevel;
        }
        if (!magicMontserPointDic.ContainsKey(monsterLevel))
        {
            Debug.LogError("怪的位置和表不对应  路名===" + monsterLevel + "    怪出生位置==" + bornZ.ToString() + "  用上一段路" + lastLevel + "的数据  （补丁）");
            monsterLevel = lastLevel;
            if (!magicMontserPointDic.ContainsKey(monsterLevel))
            {
                Debug.LogError("再报错就无能为力了。。上帝保佑====newstring==" + monsterLevel);
            }
        }
        return magicMontserPointDic[monsterLevel];
    }

    /// <summary>
    /// Run-summoned children are revealed once they are behind this monster in z, that is, as the
    /// running monster passes them.
    /// </summary>
    void CheckChildPosion()
    {
        if (magicChild.Count != 0)
        {
            for (int i = 0; i < magicChild.Count; i++)
            {
                if ((magicChild[i].transform.position.z - transform.position.z < 0) && !magicChild[i].isShowModel && magicChild[i].isCallUp == 2)
                {
                    magicChild[i].ShowMonsterModel();
                    magicChild[i].ShowPartical();
                }
            }
        }
    }

    /// <summary>
    /// Called from WaitToIdel; reveals the idle-summoned (type 1) children that are still hidden.
    /// </summary>
    void ShowMagicChildModel()
    {
        if (magicChild.Count != 0)
        {
            for (int i = 0; i < magicChild.Count; i++)
            {
                if (!magicChild[i].isShowModel && magicChild[i].isCallUp == 1)
                {
                    magicChild[i].ShowMonsterModel();
                    magicChild[i].ShowPartical();
                }
            }
        }
    }

    /// <summary>
    /// On death, hides run-summoned children that were never revealed.
    /// </summary>
    public override void AfterDie()
    {
        if (magicChild.Count != 0)
        {
            for (int i = 0; i < magicChild.Count; i++)
            {
                if (!magicChild[i].isShowModel && magicChild[i].isCallUp == 2)
                {
                    magicChild[i].HideMonster();
                }
            }
        }
    }


    /// <summary>
    /// Stopping WaitToIdel by name works because IdleCallUp started it by name; otherwise its
    /// delayed MagicIdle would overwrite WARNING.
    /// </summary>
    void ResetIdleToWarning()
    {
        StopCoroutine("WaitToIdel");
        mosterState = MonsterState.WARNING;
        magicMonsterAnimatorController.PlayResetIdleToWarning();
    }

    void ResetIdleToAttack()
    {
        StopCoroutine("WaitToIdel");
        mosterState = MonsterState.ATTACKING;
        magicMonsterAnimatorController.PlayResetIdleToAttack();
    }

    [HideInInspector]
    public MonsterState stateForPlayerDie = MonsterState.NONE;
    [HideInInspector]
    public bool isSaveStateForPlayerDie;
    /// <summary>
    /// Runs every frame but acts once per player death, because isSaveStateForPlayerDie blocks
    /// repeats until rebirth clears it. The saved state lets rebirth resume a run. Movement is
    /// halted unless a hit-back is in progress.
    /// </summary>
    void CheckMonsterStateForPlayerDie()
    {
        if (!playerScript.fallDie && !playerScript.crashDie)
        {
            return;
        }

        if (isSaveStateForPlayerDie)
        {
            return;
        }
        isSaveStateForPlayerDie = true;
        stateForPlayerDie = mosterState;
        StopCoroutine("StartRun");
        if (mosterState != MonsterState.BEHITBACK)
        {
            MonsterbasicMovement.StopMove(false);
        }
    }
    /// <summary>
    /// The flags are reset even for a dying monster, but a DIEBACK state is kept.
    /// </summary>
    public override void LetAllMonsterIdel()
    {
        canAdvancing = true;
        needPlayHappy = false;
        if (mosterState == MonsterState.DIEBACK)
        {
            return;
        }
        monsterAnimationController.PlayRandomIdel();
        mosterState = MonsterState.RESETIDLE;
    }
    /// <summary>
    /// During fever nothing happens; during knock-back states the happy animation is only queued
    /// through needPlayHappy; beyond 150 units it is skipped.
    /// </summary>
    public override void PlayMonsterHappyAnimator()
    {
        if (Player.sharedPlayer().isFever)
        {
            return;
        }
        if (mosterState == MonsterState.ADVANCE || mosterState == MonsterState.BEATTACKBACK || mosterState == MonsterState.BEHITBACK || mosterState == MonsterState.SCAREBACK)
        {
            //这里要覆盖以前的scare back
            needPlayHappy = true;
            return;
        }
        if (distanceWithPlayer > 150)
        {
            return;
        }
        monsterAnimationController.PlayHappyAnimation();
        mosterState = MonsterState.RESETIDLE;
    }



    bool isOverSpeed;
    void PlayerGoToFever()
    {
        MonsterbasicMovement.StopMove(false);
    }
    void ReturnMonsterStateForPlayerOutToFever()
    {
        MonsterbasicMovement.StopMove(true);
    }
    /// <summary>
    /// Clears the death guard and drops the speed clamp only if the monster is back inside
    /// monsterSpeedLimitingDistance. It then resumes the run type the monster had when the player
    /// died; any other saved state is discarded.
    /// </summary>
    void ReturnMonsterStateForPlayerRiberth()
    {
        isSaveStateForPlayerDie = false;
        if (distanceWithPlayer < monsterSpeedLimitingDistance)
        {
            isOverSpeed = false;
        }
        if (mosterState == MonsterState.DIEBACK)
        {
            return;
        }
        if (stateForPlayerDie == MonsterState.RUN)
        {
            MonsterRun();
        }
        else if (stateForPlayerDie == MonsterState.RUNCALLUP)
        {
            RunCallUp(true);
        }
        stateForPlayerDie = MonsterState.NONE;
    }

    /// <summary>
    /// Copies group pointGroupIndex with z shifted by the whole-unit difference between the
    /// monster's reset z and its born local z. Example: monsterPositionZ 512.8 and bornZ 500 give
    /// 12.8, truncated to 12, so (3, 0, 40) becomes (3, 0, 52). The cast truncates toward zero, so
    /// -3.6 becomes -3. Returns null when there is no table or no group, and later code treats that
    /// as the end of the route.
    /// </summary>
    List<Vector3> GetNewPointList(IDictionary<string, List<Vector3>> list)
    {
        if (null == list)
        {
            string currentLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
            Debug.Log("表里的路径点不够，跑完了。。关卡名为:" + currentLevel + ",路点ID:" + pointGroupIndex);
            return null;
        }
        if (!list.ContainsKey(pointGroupIndex.ToString()))
        {
            string currentLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
            Debug.Log("表里的路径点不够，跑完了。。关卡名为:" + currentLevel + ",路点ID:" + pointGroupIndex);
            return null;
        }
        List<Vector3> value = list[pointGroupIndex.ToString()];
        List<Vector3> newValue = new List<Vector3>();
        //参数
        float PathOffSerZ = monsterPositionZ - bornZ;
        PathOffSerZ = (int)PathOffSerZ;
        for (int i = 0; i < value.Count; i++)
        {
            Vector3 pointAfterCalc = new Vector3(value[i].x, value[i].y, value[i].z + PathOffSerZ);
            newValue.Add(pointAfterCalc);
        }
        return newValue;
    }
    /// <summary>
    /// Sets pointIndex to the number of waypoints at or behind the given z; with waypoints in
    /// increasing z, this is the first one still ahead. Example: z values 10, 20 and 30 with the
    /// monster at z 25 give pointIndex 2. A null list leaves pointIndex unchanged.
    /// </summary>
    void CheckPointIndex(float magicMonsterPostionZ)
    {
        int sum = 0;
        if (null != newPointList)
        {
            for (int i = 0; i < newPointList.Count; i++)
            {
                if (magicMonsterPostionZ >= newPointList[i].z)
                {
                    sum += 1;
                }
            }
            pointIndex = sum;
        }
    }
    void ChangePointIndex()
    {
        pointIndex += 1;
    }

    /// <summary>
    /// Re-enables the monster-monster trigger that MonsterRun disabled and snaps the model to the
    /// next waypoint's x; the local named currentZ holds that x.
    /// </summary>
    public override void WhenStopRun()
    {
        MonsterAttackMonsterTrigger.enabled = true;
        //返回先直接回到下个Z点的X轴位置
        float currentZ;
        if (null != newPointList && pointIndex < newPointList.Count)
        {
            currentZ = newPointList[pointIndex].x;
            transform.GetChild(0).localPosition = new Vector3(currentZ, transform.GetChild(0).localPosition.y, transform.GetChild(0).localPosition.z);
        }
        else
        {
            string currentLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
            Debug.Log("表里的路径点不够，跑完了。。关卡名为:" + currentLevel + ",路点ID:" + pointGroupIndex);
        }
    }

    /// <summary>
    /// Ends a run: it stops movement, clears the per-cycle flags so the next approach can summon
    /// again, and moves to the next waypoint group. Nothing happens while the monster is dying.
    /// </summary>
    public void MagicResetIdle()
    {
        if (mosterState == MonsterState.DIEBACK)
        {
            return;
        }
        LookAt();
        MonsterbasicMovement.StopMove(false);

        finishCallUp = false;
        canRuncallUp = false;
        isOverSpeed = false;
        isRuning = false;
        mosterState = MonsterState.RESETIDLE;
        magicMonsterAnimatorController.PlayRunToResetIdle();
        StopCoroutine("StartRun");
        ChangeMonsterResetIdelIndex();
        Shadow.SetActive(true);
    }

    /// <summary>
    /// resetIdleCount and pointGroupIndex both advance, so the next call-up row and the next route
    /// stay matched; pointIndex restarts at the new group's first point.
    /// </summary>
    public void ChangeMonsterResetIdelIndex()
    {
        resetIdleCount++;
        //这个才是小怪的ID
        pointGroupIndex += 1;
        //和newPointList的index对其
        pointIndex = 0;
        newPointList = GetNewPointList(pointList);
    }

    /// <summary>
    /// Refuses to start if the player is more than 2 units past the monster or fever is running.
    /// The speed is backVelcityZ plus offSet, and isRightNow false plays the rebirth variant of the
    /// run animation. CheckPointIndex skips waypoints already behind, so steering resumes at the
    /// right point.
    /// </summary>
    public override void MonsterRun(bool isRightNow = true)
    {
        if (playerScript.transform.position.z - transform.position.z > 2f)
        {
            return;
        }
        if (playerScript.feverModeManager.isPlayInCameraAnimation || playerScript.isFever)
        {
            return;
        }
        MonsterAttackMonsterTrigger.enabled = false;
        NotLookAt();
        // Rotates the model 180 degrees about y for the run.
        centralPivot.transform.GetChild(0).localEulerAngles = new Vector3(0, -180, 0);
        float velcityZ = backVelcityZ;
        //这是back speed
        MonsterbasicMovement.StartMove(velcityZ + offSet, false);
        if (isRightNow)
        {
            magicMonsterAnimatorController.PlayMagicRun();
        }
        else
        {
            monsterAnimationController.PlayRunAnimationByPlayerRiberth();
        }
        mosterState = MonsterState.RUN;
        float nowMonsterZporportion = transform.position.z;
        CheckPointIndex(nowMonsterZporportion);
        Shadow.SetActive(true);
        isRuning = true;
    }
    /// <summary>
    /// While running, this handles the current waypoint once it is less than 3 units ahead or
    /// already passed. It turns by whole steps toward the waypoint's x, then either advances to the
    /// next point or, at the last point, ends the run and snaps to that x. The step count is the
    /// integer x difference divided by 3 with the sign dropped: pointX 6 from x 0 passes 2 to
    /// MonsterTurnRightN, while pointX -4 gives -4/3 = -1, so 1 step left.
    /// </summary>
    void CheckMonsterPosition()
    {
        if (isRuning)
        {
            if (mosterState == MonsterState.DIEBACK)
            {
                return;
            }
            if (null == newPointList)
            {
                string currentLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel();
                Debug.Log("表里的路径点不够，跑完了。。关卡名为:" + currentLevel + ",路点ID:" + pointGroupIndex);
                return;
            }
            if (pointIndex > newPointList.Count - 1)
            {
                return;
            }
            if ((newPointList[pointIndex].z - transform.position.z) < 3)
            {
                float pointX = newPointList[pointIndex].x;
                float currentX = transform.GetChild(0).localPosition.x;
                int x = Mathf.Abs(((int)pointX - (int)currentX) / 3);
                if (pointX > currentX)
                {
                    MonsterTurnRightN(x);
                }
                else if (pointX < currentX)
                {
                    MonsterTurnLeftN(x);
                }
                if (pointIndex + 1 == newPointList.Count)
                {
                    // MagicResetIdle replaces newPointList, so the snap uses the pointX saved
                    // above.
                    MagicResetIdle();
                    transform.GetChild(0).localPosition = new Vector3(pointX, transform.GetChild(0).localPosition.y, transform.GetChild(0).localPosition.z);
                }
                else
                {
                    ChangePointIndex();
                }
            }
        }
    }

    /// <summary>
    /// Extra speed a run call-up adds on top of the player's speed.
    /// </summary>
    private const float AddSpeed = 40f;

    bool canRuncallUp;

    void StopRunCallUp()
    {
        LookAt();
        MonsterbasicMovement.StopMove(false);
        StopCoroutine("StartRun");
        MagicIdle();
    }

    //开始装逼敲锤子
    public void RunCallUp(bool playerIsDie = false)
    {
        // Runs faster than the player: speedBackup plus the player's add speed plus AddSpeed and
        // offSet. Setting isRuning makes CheckMonsterPosition steer it along the waypoints.
        mosterState = MonsterState.RUNCALLUP;
        magicMonsterAnimatorController.PlayRunCallUp();
        float velcity = playerScript.roadFollower.speedBackup + Player.GetPlayerAddSpeed() + AddSpeed;
        MonsterbasicMovement.StartMove(offSet + velcity, false);
        isRuning = true;
    }
    //原地敲锤子
    public void IdleCallUp()
    {
        // The coroutine is started by name so ResetIdleToWarning and ResetIdleToAttack can cancel
        // it.
        mosterState = MonsterState.IDLECALLUP;
        magicMonsterAnimatorController.PlayIdleCallUp();
        StartCoroutine("WaitToIdel");
    }
    /// <summary>
    /// Reveals idle-summoned children after WaitToCallUpTime, then switches to MagicIdle 0.15
    /// seconds later.
    /// </summary>
    IEnumerator WaitToIdel()
    {
        yield return new WaitForSeconds(WaitToCallUpTime);
        ShowMagicChildModel();
        yield return new WaitForSeconds(0.05f + 0.1f);
        MagicIdle();
    }

    void MagicIdle()
    {
        mosterState = MonsterState.IDEL;
        magicMonsterAnimatorController.PlayMagicIdle();
    }
    /// <summary>
    /// After a hit-back caused by another monster, the monster idles in place; otherwise it runs
    /// off.
    /// </summary>
    public override void AfterHitBackStop()
    {
        if (isByOtherMonsterTouch)
        {
            monsterAnimationController.PlayRandomIdel();
            mosterState = MonsterState.IDEL;
            return;
        }
        MonsterRun();
    }
    public override void AfterAttackBackStop()
    {
        MonsterRun();
    }


    /// <summary>
    /// 怪物跳跃
    /// </summary>
    /// <param name="height">跳跃高度</param>
    /// <param name="time">跳跃时间</param>
    public override void MonsterJump(float height, float time)
    {
        // The shadow stays hidden until WaitStopJump, which waits twice the jump time before the
        // stop animation.
        Shadow.SetActive(false);
        MonsterbasicMovement.Jump(height, time, true);
        monsterAnimationController.PlayJumpAnimation();
        StartCoroutine(WaitStopJump(time * 2f));
    }

    /// <summary>
    /// 等待怪物停止跳跃
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator WaitStopJump(float time)
    {
        yield return new WaitForSeconds(time);
        monsterAnimationController.PlayStopJumpAnimation();

        Shadow.SetActive(true);
    }
}
