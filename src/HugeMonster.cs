/*
 * A large monster that commits to an attack once the player is within a speed-derived z distance.
 * It picks a weapon hand and a lane beside or on the player's lane, shows a side warning, and
 * swings with a slow-motion window. It needs two shield hits before its normal blood handling
 * runs. AfterReset recomputes the distances and re-finds the triggers and dissolve materials, and
 * AfterUpdate fires MonsterReadyAttack once per reset. ChangeRoad probes walls and ground by
 * raycast before stepping lanes in a delayed coroutine. Coroutines are started by name so other
 * callbacks can stop the hit-audio and slow-motion ones, and death and hiding run dissolve tweens
 * on shared material parameters.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HugeMonster : Monster
{
    #region 属性
    private JinxEventService CurEvnetService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }

    /// <summary>
    /// Set to 1 when the monster's lane index is below the player's, so the attacked lane is one
    /// above the monster's. It is cleared by AfterReset and after a back stop.
    /// </summary>
    private int attckDirection = 0;
    /// <summary>
    /// True once the attack has been decided for this approach. It stops AfterUpdate from deciding
    /// again until AfterReset or SetComfirmStatus clears it.
    /// </summary>
    private bool confirmAttack = false;
    public float attackingSlowTimeScale = 0.5f;
    public float attackingSlowDelayTime = 5f;
    private HugeMonsterAnimationController hugeMonsterAnimationController = null;
    public float changeWeaponHandRatio = 0.8f;
    public bool isBreakShield = false;
    public bool isBreakShield2 = false;

    //溶解
    public Material disolveMaterial;
    private GameObject disolveGameObject;
    public Material disolveBody;
    private GameObject disolveBodyGameObject;
    public GameObject ObjJuGuaiTishi_L;
    public GameObject ObjJuGuaiTishi_R;
    public float rAmount = 0f;
    public float bAmount = 0f;
    public float tweenDisolveTime = 0.01f;
    public float tweenDisappearTime = 0.5f;
    public float waringDistanceRatio = 0.2f;
    public float attactComfirmDistanceRatio = 0.1f;
    public float attactComfirmDistanceAdditional = 0f;
    public float hugeMonsterAttackComfirmDistance = 60f;
    public float HugemontserPlayAttackAnimationDisRatio = 0.16f;
    /// <summary>
    /// Half the attack collider's z size minus its z center, computed in AfterReset; for size.z 10
    /// and center.z 2 it is 3.
    /// </summary>
    private float hugeAttacingTriggerScaleZ = 0;
    public BoxCollider hugeAttacingTrigger;
    public BoxCollider hugeAttacingTriggerFengLu;
    public BoxCollider StartAttackTrigger;
    private Ray rayCheck;
    /// <summary>
    /// -10 marks that no lane has been chosen yet; AfterReset restores this value.
    /// </summary>
    int attckRoadIndex = -10;
    public float hugeMonsterBackDistance = 30;
    #endregion

    public override void AfterReset()
    {
        MonsterbasicMovement.SetOriginalCurrentGroundLevel(-1);
        attckDirection = 0;
        confirmAttack = false;
        attckRoadIndex = -10;
        hugeMonsterAnimationController = this.gameObject.GetComponent<HugeMonsterAnimationController>();
        isBreakShield = false;
        isBreakShield2 = false;
        attackTrigger.gameObject.SetActive(true);
        // These child-index paths depend on the prefab's hierarchy, and reordering the prefab's
        // children breaks the lookups.
        if (hugeAttacingTrigger==null)
        {
            hugeAttacingTrigger = transform.GetChild(2).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<BoxCollider>();
        }
        if (ObjJuGuaiTishi_L == null)
        {
            ObjJuGuaiTishi_L = transform.GetChild(2).GetChild(2).gameObject;
        }
        if (ObjJuGuaiTishi_R == null)
        {
            ObjJuGuaiTishi_R = transform.GetChild(2).GetChild(3).gameObject;
        }
        hugeAttacingTriggerScaleZ = hugeAttacingTrigger.size.z / 2;
        hugeAttacingTriggerScaleZ -= hugeAttacingTrigger.center.z;
        CloseHugeMonsterWarming();
        disolveGameObject = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(1).gameObject;
        if (disolveMaterial == null)
        {
            disolveMaterial = disolveGameObject.GetComponent<SkinnedMeshRenderer>().materials[0];
        }
        // Both dissolve parameters go back to 0 so a reused monster starts fully visible after an
        // earlier dissolve.
        disolveMaterial.SetFloat("_RAmount", 0);
        disolveGameObject.gameObject.SetActive(true);
        disolveBodyGameObject = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).gameObject;
        if (disolveBody == null)
        {
            disolveBody = disolveBodyGameObject.GetComponent<SkinnedMeshRenderer>().materials[0];
        }
        disolveBody.SetFloat("_RAmount", 0);
        // The distances are built from the player's current speed, and a stopped player uses
        // speedBackup + 16 instead. With speed 50 and the default ratios, warning = 17.5 + 50 ×
        // 0.2 = 27.5 and confirm = 27.5 + 50 × 0.1 = 32.5.
        playAttackAnimationDistance = 17.5f;
        unlockLookAtPlayerDistanceA = playAttackAnimationDistance + unlockLookAtPlayerDistanceAOffSet;
        if (playerScript.roadFollower.speed == 0)
        {
            warningTriggerDistance = playAttackAnimationDistance + (playerScript.roadFollower.speedBackup + 16.0f)* waringDistanceRatio;
        }else
        {
            warningTriggerDistance = playAttackAnimationDistance + playerScript.roadFollower.speed * waringDistanceRatio;
        }
        if (playerScript.roadFollower.speed == 0)
        {
            hugeMonsterAttackComfirmDistance = warningTriggerDistance + (attactComfirmDistanceRatio * (playerScript.roadFollower.speedBackup + 16.0f));
        }
        else
        {
            hugeMonsterAttackComfirmDistance = warningTriggerDistance + attactComfirmDistanceRatio * playerScript.roadFollower.speed;
        }
        backDistance = hugeMonsterBackDistance;
        // The attack collider stays off until StartStatusToAttacking enables it.
        HideHugeMonsterCuiziTrriger();
        StartAttackTrigger.enabled = true;
    }

    public override void SetModelConvertPostion(GameObject convert, Vector3 convertLocalPostion)
    {
        convert.transform.localPosition = convertLocalPostion + new Vector3(1.5f, 0, 0);
    }

    public override void AfterUpdate()
    {
        // Only the z separation is compared, so the lane difference plays no part, and a dead
        // monster never starts an attack.
        if (!confirmAttack && Mathf.Abs(transform.position.z - playerScript.transform.position.z) <= hugeMonsterAttackComfirmDistance&&!isDie)
        {
            MonsterReadyAttack();
        }
    }

    void MonsterReadyAttack()
    {
        // Returning before confirmAttack is set means the check repeats on the next frame while
        // the player is dead.
        if (Player.sharedPlayer().fallDie||Player.sharedPlayer().crashDie) return;
        confirmAttack = true;
        int PlayerRoadindex = Player.sharedPlayer().basicLeftRigthMovement.GetNowRoadIndex();
        int MonsterRoadindex = basicLeftRigthMovement.GetNowRoadIndex();
        // The hand must be chosen first, because ChangeRoad reads the attckDirection it sets.
        ChangeWeaponHand(PlayerRoadindex, MonsterRoadindex);
        ChangeRoad(PlayerRoadindex, MonsterRoadindex);
    }

    /// <summary>
    /// 修改换手
    /// </summary>
    /// <param name="_playerIndex"></param>
    /// <param name="_monsterIndex"></param>
    void ChangeWeaponHand(int _playerIndex,int _monsterIndex)
    {
        // A lower monster index means the player is on the higher-index side, which gives weapon
        // hand 1, the right warning and attckDirection 1. Otherwise the monster uses hand 0 and
        // the left warning, and attckDirection keeps its previous value.
        if (_monsterIndex < _playerIndex)
        {
            hugeMonsterAnimationController.PlayChangeWeaponAnimation(1);
            ObjJuGuaiTishi_R.transform.gameObject.SetActive(true);
            ObjJuGuaiTishi_L.transform.gameObject.SetActive(false);
            attckDirection = 1;
        }
        else
        {
            hugeMonsterAnimationController.PlayChangeWeaponAnimation(0);
            ObjJuGuaiTishi_L.transform.gameObject.SetActive(true);
            ObjJuGuaiTishi_R.transform.gameObject.SetActive(false);
        }
    }

    int changeCount = 0;

    /// <summary>
    /// 修改换路
    /// </summary>
    /// <param name="_playerIndex"></param>
    /// <param name="_monsterIndex"></param>
    void ChangeRoad(int _playerIndex,int _monsterIndex)
    {
        // The absolute lane difference; monster 0 and player 3 give 3.
        int ChangeRoadNum = (_monsterIndex < _playerIndex) ? (_playerIndex- _monsterIndex) : (_monsterIndex - _playerIndex);
        changeCount = 0;
        if (_monsterIndex < _playerIndex)
        {
            // When the monster's index is lower, it stops one lane short of the player, so a
            // difference of 3 tries at most two steps. Each step needs no wall at x offset (i-1)*3
            // and ground at i*3. The loop breaks at the first blocked step, so only the clear
            // steps from the start are counted.
            if (ChangeRoadNum > 1){
                for (int i = 1; i < ChangeRoadNum; i++){
                    if (GetRightWall((i - 1) * 3) == null && GetCurrentGroudHasRoad(i * 3))
                    {
                        changeCount ++;
                    }else
                    {
                        break;
                    }
                }
                if (changeCount> 0)
                {
                    hugeMonsterAnimationController.TurnLeft();
                    StartCoroutine("DelayChangeLeft");
                }
            }
        }else
        {
            // Otherwise the monster may move all the way onto the player's lane. Each step i needs
            // no left wall at i*3 and ground at -(i+1)*3, and equal lanes give a difference of 0
            // and no move.
            if (ChangeRoadNum > 0)
            {
                for (int i = 0; i < ChangeRoadNum; i++)
                {
                    if (GetLeftWall(i * 3) == null && GetCurrentGroudHasRoad((i + 1) * -3))
                    {
                        changeCount ++;
                    }
                    else
                    {
                        break;
                    }
                }
                if (changeCount > 0)
                {
                    hugeMonsterAnimationController.TurnRight();
                    StartCoroutine("DelayChangeRight");
                }
            }
        }
        // This value is set now from the current lane and set again by the lane-change coroutine
        // after it steps, so GetAttackingRoadIndex can briefly report the lane before the move.
        // For monster 0, player 3 and two clear steps, it is 0+1 now, then 2+1 = 3 after moving.
        attckRoadIndex = basicLeftRigthMovement.GetNowRoadIndex() + attckDirection;
        MonsterbasicMovement.GetCurrentGroudLevelByRay();
    }

    public float ChangeDelayTime = 0.01f;

    /// <summary>
    /// Paired with the TurnLeft animation started in ChangeRoad. After ChangeDelayTime, it performs
    /// changeCount single-lane steps through basicLeftRigthMovement.TurnRigth.
    /// </summary>
    IEnumerator DelayChangeLeft()
    {
        yield return new WaitForSeconds(ChangeDelayTime);
        for (int i = 0; i < changeCount; i++)
        {
             basicLeftRigthMovement.TurnRigth(0.1f);
        }
        attckRoadIndex = basicLeftRigthMovement.GetNowRoadIndex() + attckDirection;
    }
    /// <summary>
    /// Mirror of DelayChangeLeft: after the delay it steps changeCount lanes with TurnLeft.
    /// </summary>
    IEnumerator DelayChangeRight()
    {
        yield return new WaitForSeconds(ChangeDelayTime);
        for (int i = 0; i < changeCount; i++)
        {
            basicLeftRigthMovement.TurnLeft(0.1f);
        }
        attckRoadIndex = basicLeftRigthMovement.GetNowRoadIndex() + attckDirection;
    }

    /// <summary>
    /// Overridden with no body; the attacking state is entered through StartStatusToAttacking
    /// instead.
    /// </summary>
    public override void ChangeStatusToAttacking()
    {
    }

    //开始攻击
    public void StartStatusToAttacking()
    {
        //状态机转成攻击状态
        mosterState = MonsterState.ATTACKING;
        //根据状态机播放动画
        monsterAnimationController.PlayAttackAnimation();
        // Enables the attack collider before the hit sound so it is live during the swing.
        ShowHugeMonsterTrigger();
        // Started by name so that SetMonsterBlood, HideHugeMonsterCuiziTrriger and PlayDieParticle
        // can stop it by name before the sound plays.
        StartCoroutine("PlayHugeMonsterHitAudio");
    }

    IEnumerator PlayHugeMonsterHitAudio()
    {
        // HugemontserPlayAttackAnimationDisRatio is used here as a delay in seconds, 0.16 by
        // default, and the warnings are hidden as the sound plays.
        yield return new WaitForSeconds(HugemontserPlayAttackAnimationDisRatio);
        CloseHugeMonsterWarming();
        mAudioService.PlayYinXiao("SFX_Huge_Hit", 1f);
    }


    /// <summary>
    /// 慢动作
    /// </summary>
    public void StartHugeMonsterSlowCamera()
    {
        StartCoroutine("AttackingPlayerDelayToSlow");
    }

    public void hugeAttacingTriggerFengLuEnabled()
    {
    }


    public void ReturnToNormalTimeScale()
    {
        // Stops the pending restore first so it cannot fire later and override a new scale.
        StopCoroutine("AttackingPlayerDelayToSlow");
        SetTimeScaleToNormal();
    }

    //慢动作播放逻辑
    IEnumerator AttackingPlayerDelayToSlow()
    {
        // Slows time only from normal speed, so an existing scale other than 1 is left alone.
        if (Time.timeScale == 1)
        {
            Time.timeScale = attackingSlowTimeScale;
        }
        // WaitForSeconds counts scaled time, so multiplying by timeScale makes the wait last about
        // attackingSlowDelayTime + leftRightTime real seconds. With 5 + 0.3 at scale 0.5, it waits
        // 2.65 scaled seconds, which is 5.3 real seconds.
        yield return new WaitForSeconds((attackingSlowDelayTime + playerScript.leftRightTime) * Time.timeScale);
        
        SetTimeScaleToNormal();
    }

    void SetTimeScaleToNormal()
    {
        CloseHugeMonsterWarming();

        // Restores only the scale this class set, leaving any other scale untouched.
        if (Time.timeScale == attackingSlowTimeScale)
        {
            Time.timeScale = 1;
        }
    }
    public override void SelectTriggerRange()
    {
        attackTrigger.gameObject.SetActive(false);
    }
    public int GetAttackingRoadIndex()
    {
        return attckRoadIndex;
    }

    public int GetLastAttackDamagePoint()
    {
        // Damage is 0 until both shields are broken. After that, the first hit uses what
        // JieFaLaoZheng returns for the default ZuoLuo's MeiLi, capped at the event's limit_atk
        // while event mode is on, and later hits deal 1.
        if (isBreakShield && isBreakShield2)
        {
            if (isFirstBeAttack)
            {
                int ret = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().MeiLi);
                if (CurEvnetService.GetEventModeStatus())
                {
                    var eventInfo = CurEvnetService.GetNewStartEventInfo();
                    if (ret > eventInfo.limit_atk)
                        return eventInfo.limit_atk;
                }
                return ret;
            }
            else
            {
                return 1;
            }
        }
        else return 0;
    }

    void TweenDisolve()
    {
        disolveGameObject.gameObject.SetActive(true);
        rAmount = 0;
        disolveMaterial.SetFloat("_RAmount", this.rAmount);
        // Tweens rAmount from 0 to 1 over tweenDisolveTime, pushing it into _RAmount on each
        // update and hiding the object at the end. Disappear tweens the same rAmount, so running
        // both at once would make them overwrite each other's value.
        DOTween.To(() => rAmount, x => rAmount = x, 1, tweenDisolveTime).OnComplete(HideDissolve).OnUpdate(UpDataDisolve);
    }
    void HideDissolve()
    {
        disolveGameObject.gameObject.SetActive(false);
        disolveMaterial.SetFloat("_RAmount", 1);
    }
    void UpDataDisolve()
    {
        disolveMaterial.SetFloat("_RAmount", this.rAmount);
    }
    void TweenDisolveBody()
    {
        disolveBodyGameObject.gameObject.SetActive(true);
        bAmount = 0;
        disolveBody.SetFloat("_RAmount", this.bAmount);
        // Same as TweenDisolve, but for the body material with bAmount, and the body object stays
        // active at the end.
        DOTween.To(() => bAmount, x => bAmount = x, 1, tweenDisolveTime).OnComplete(HideBodyDissolve).OnUpdate(UpDataBodyDisolve);
    }
    void HideBodyDissolve()
    {
        disolveBody.SetFloat("_RAmount", 1);
    }
    void UpDataBodyDisolve()
    {
        disolveBody.SetFloat("_RAmount", this.bAmount);
    }

    public override void SetMonsterBlood(bool isAttack = false)
    {
        // Stops a pending hit sound, so a hit during the swing cancels it.
        StopCoroutine("PlayHugeMonsterHitAudio");
        // The first two calls each only break a shield and refresh the life bar, and blood is
        // reduced from the third call on. The second break also fully dissolves and hides the
        // first dissolve object through HideDissolve.
        if (!isBreakShield)
        {
            isBreakShield = true;
            monsterLifeBar.SetGreenLifeBar();
        }
        else if (!isBreakShield2)
        {
            isBreakShield2 = true;
            monsterLifeBar.SetGreenLifeBar();
            HideDissolve();
        }
        else
            base.SetMonsterBlood(isAttack);
    }

    public override void LookAt()
    {
        // Turns off player tracking and the select collider instead of rotating toward the player.
        isLookAtPlayer = false;
        SetSelectColider(false);
    }

    public override void SetComfirmStatus(bool canComfirmStatus)
    {
        confirmAttack = canComfirmStatus;
    }

    public override void AfterHitBackStop()
    {
        // attckDirection is cleared before the death check, so it resets even when the player has
        // died.
        if (attckDirection == 1) attckDirection = 0;
        if (Player.sharedPlayer().fallDie || Player.sharedPlayer().crashDie) return;
        mosterState = MonsterState.IDEL;
        monsterAnimationController.PlayRandomIdel();
        GetComponent<HugeMonsterAnimationController>().HugeSetToIdle();
    }

    public override void AfterAttackBackStop()
    {
        if (attckDirection == 1) attckDirection = 0;
        if (Player.sharedPlayer().fallDie || Player.sharedPlayer().crashDie) return;
        mosterState = MonsterState.IDEL;
        monsterAnimationController.PlayRandomIdel();
        // Re-enables the start trigger so another attack can begin.
        StartAttackTrigger.enabled = true;
    }

    public override void RotateMonsterModle(int index)
    {
    }

    public override bool GetIsCanAttackMonster()
    {
        // The player can't attack the monster while standing on its attack lane; before a lane is
        // chosen, the index holds -10.
        if (attckRoadIndex == Player.sharedPlayer().basicLeftRigthMovement.GetNowRoadIndex())
        {
            return false;
        }
        else return true;
    }
    public override void PlayDieParticle()
    {
        // Death disables the start trigger and stops both named coroutines, so no slow motion or
        // hit sound follows.
        StartAttackTrigger.enabled = false;
        StopCoroutine("AttackingPlayerDelayToSlow");
        StopCoroutine("PlayHugeMonsterHitAudio");
        
        // At priority 3 no particle or sound plays, and the body dissolve jumps straight to 1.
        if (dieExplosionEeffectsPriority == 3)
        {
            HideBodyDissolve();
            return;
        }
        Player.sharedPlayer().particleActiveManager.CreateHugeMonsterDieParticle(resetMonsterDieParticleTime, transform.GetChild(0));
        mAudioService.PlaytAudio("SFX_Huge_down", 0.3f, false);
        TweenDisolveBody();
    }

    public override void HideMonster()
    {
        CloseHugeMonsterWarming();
        // diePosition is only updated when the model's z is positive; otherwise the previous value
        // stays.
        if (transform.GetChild(0).position.z > 0)
        {
            diePosition = transform.GetChild(0).position;
        }
        monsterLifeBar.ReturnLifeBar();
        Disappear();
    }

    void Disappear()
    {
        rAmount = 0;
        DOTween.To(() => rAmount, x => rAmount = x, 1, tweenDisappearTime).OnComplete(HideDisappear).OnUpdate(UpDataDisappear);
    }

    void HideDisappear()
    {
        disolveMaterial.SetFloat("_RAmount", 1);
        // Parks the monster away from the track. Random.Range(1, 20) with ints yields 1 to 19, so
        // z falls between -205 and -295 in steps of 5.
        transform.position = new Vector3(10, 0, (-200) - UnityEngine.Random.Range(1, 20) * 5);
    }

    void UpDataDisappear()
    {
        disolveMaterial.SetFloat("_RAmount", this.rAmount);
    }

    public override bool GetCanHideMonsterAttackMonsterTrrigger()
    {
        return false;
    }

    private void HideHugeMonsterCuiziTrriger()
    {
        if (hugeAttacingTrigger == null)
        {
            hugeAttacingTrigger = transform.GetChild(2).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<BoxCollider>();
        }
        StopCoroutine("PlayHugeMonsterHitAudio");
        hugeAttacingTrigger.enabled = false;
    }

    public override void CloseColliderWithDelay(MonsterState state, bool isfromPlayer = false)
    {
        // An inactive object skips this because coroutines can't start on it. Any pending restore
        // is replaced, so only one runs at a time.
        if (gameObject.activeSelf)
        {
            if (delayShowClliderCoroutine != null) StopCoroutine(delayShowClliderCoroutine);
            delayShowClliderCoroutine = StartCoroutine(DelayShowCllider(state, isfromPlayer));
        }
    }
    /// <summary>
    /// isHideMonster receives CloseColliderWithDelay's isfromPlayer, so a call that is not from the
    /// player also turns off monsterTrigger. After the state-dependent wait, the triggers come back
    /// only while blood remains or CanShowTrigger allows it.
    /// </summary>
    IEnumerator DelayShowCllider(MonsterState state, bool isHideMonster = true)
    {
        attackTrigger.enabled = false;

        if (!isHideMonster)
        {
            monsterTrigger.enabled = false;
        }
        HideHugeMonsterCuiziTrriger();
        CloseHugeMonsterWarming();
        float yiedColliderData = 0;
        if (state != MonsterState.BEHITBACK)
        {
            yiedColliderData = GetYiedTime();
        }
        else
        {
            yiedColliderData = GetHitBackYiedTime();
        }
        yield return new WaitForSeconds(yiedColliderData);
        if (monsterBlood > 0 || CanShowTrigger())
        {
            attackTrigger.enabled = true;
            MonsterAttackMonsterTrigger.enabled = true;
            monsterTrigger.enabled = true;
        }
    }

    void ShowHugeMonsterTrigger()
    {
        if (hugeAttacingTrigger == null)
        {
            hugeAttacingTrigger = transform.GetChild(2).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<BoxCollider>();
        }
        hugeAttacingTrigger.enabled = true;
    }

    public override void SetBackDirection(Vector3 backDirectionVector, bool isLeftRigthAttack = false, AttackType attackType = AttackType.NONE)
    {
        // Knockback is always along +z, whatever direction is passed in.
        backDirection = new Vector3(0, 0, 1);
    }

    public GameObject GetLeftWall(float newX = -1)
    {
        GameObject findGameObject = null;
        int index = 0;
        // In fever the lane index is computed after subtracting 4000 from x, and the ray origin
        // adds it back, while the non-fever ray starts 1 unit further in z. The origin snaps to
        // the lane's x and newX then shifts it; -1 means no shift, so an offset of exactly -1
        // can't be requested.
        if (playerScript.isFever)
        {
             index = basicLeftRigthMovement.GetFixIndex(transform.GetChild(0).position.x - 4000);
            rayCheck.origin = new Vector3(index * Player.ROAD_WIDTH+ 4000, transform.GetChild(0).position.y, transform.GetChild(0).position.z);
        }
        else
        {
             index = basicLeftRigthMovement.GetFixIndex(transform.GetChild(0).position.x);
            rayCheck.origin = new Vector3(index * Player.ROAD_WIDTH, transform.GetChild(0).position.y, transform.GetChild(0).position.z + 1);
        }

        rayCheck.direction = transform.right.normalized * -1;
        float maxDistance = Player.ROAD_WIDTH;
        if (newX != -1)
        {
            rayCheck.origin = new Vector3(rayCheck.origin.x + newX, rayCheck.origin.y, rayCheck.origin.z);
        }
        RaycastHit findWall_rayCheckHit = new RaycastHit();
        // Casts one road width along -transform.right against layer 25 only. A hit also snaps the
        // movement end and current index to this lane, so the probe has side effects.
        if (Physics.Raycast(rayCheck, out findWall_rayCheckHit, maxDistance, 1 << 25))
        {
            findGameObject = findWall_rayCheckHit.transform.gameObject;
            basicLeftRigthMovement.SetEnd(index * Player.ROAD_WIDTH);
            basicLeftRigthMovement.SetCurrentLeftRigthIndex(index);
        }
        return findGameObject;
    }
    public GameObject GetRightWall(float newX = -1)
    {
        GameObject findGameObject = null;
        int index = 0;
        if (playerScript.isFever)
        {
            index = basicLeftRigthMovement.GetFixIndex(transform.GetChild(0).position.x - 4000);
            rayCheck.origin = new Vector3(index * Player.ROAD_WIDTH+ 4000, transform.GetChild(0).position.y, transform.GetChild(0).position.z);
        }
        else
        {
             index = basicLeftRigthMovement.GetFixIndex(transform.GetChild(0).position.x);
            rayCheck.origin = new Vector3(index * Player.ROAD_WIDTH, transform.GetChild(0).position.y, transform.GetChild(0).position.z + 1);
        }
        // -transform.right * -1 points along transform.right, the opposite direction from
        // GetLeftWall; a hit snaps the lane in the same way.
        rayCheck.direction = -transform.right.normalized*-1;
        float maxDistance = Player.ROAD_WIDTH;
        if (newX != -1)
        {
            rayCheck.origin = new Vector3(rayCheck.origin.x + newX, rayCheck.origin.y, rayCheck.origin.z);
        }
        RaycastHit findWall_rayCheckHit = new RaycastHit();
        if (Physics.Raycast(rayCheck, out findWall_rayCheckHit, maxDistance, 1 << 25))
        {
            findGameObject = findWall_rayCheckHit.transform.gameObject;
            basicLeftRigthMovement.SetEnd(index * Player.ROAD_WIDTH);
            basicLeftRigthMovement.SetCurrentLeftRigthIndex(index);
        }
        return findGameObject;
    }
    /// <summary>
    /// 是否有路
    /// </summary>
    /// <param name="newX"></param>
    /// <returns></returns>
    public bool GetCurrentGroudHasRoad(int newX = 0)
    {
        RaycastHit findRoad_rayCheckHit = new RaycastHit();
        float maxDistance = 15;
        // Starts 6 units above the model and casts 15 units down against layer 23, so ground up to
        // 9 units below the model counts.
        rayCheck.origin = transform.GetChild(0).position + new Vector3(newX, 6, 0);
        rayCheck.direction = transform.up.normalized * -1;
        if (Physics.Raycast(rayCheck, out findRoad_rayCheckHit, maxDistance, 1 << 23))
        {
            GameObject findGameObject = findRoad_rayCheckHit.transform.gameObject;
            return true;
        }
        return false;
    }

    public override void moveBackLeftRight(GameObject sideWall, GameObject monster)
    {
        if (Player.sharedPlayer().isFever) return;
        Vector3 v = monster.transform.InverseTransformPoint(sideWall.transform.position);
        // A wall on the monster's local right (positive x) lowers the index by one and reverses
        // the sideways move, and other cases go to the movement's own handler. Fever skips both.
        if (v.x > 0)
        {
            basicLeftRigthMovement.SetCurrentLeftRigthIndex(basicLeftRigthMovement.GetNowRoadIndex() - 1);
            basicLeftRigthMovement.reverseLeftRightMovement();
        }
        else
            basicLeftRigthMovement.moveBackLeftRight(v, sideWall);
    }

    public override void PlayMonsterHappyAnimator()
    {
        CloseHugeMonsterWarming();
        HideHugeMonsterCuiziTrriger();
        // The warnings and the attack collider are turned off even when the happy animation is
        // skipped.
        if (monsterBlood <= 0) return;
        if (playerScript.isFever) return;
        // During these moving states, the animation is deferred through needPlayHappy instead of
        // interrupting them.
        if (mosterState == MonsterState.ADVANCE
             || mosterState == MonsterState.BEATTACKBACK
             || mosterState == MonsterState.BEHITBACK
            || mosterState == MonsterState.SCAREBACK)
        {
            needPlayHappy = true;
            return;
        }
        else
        {
            monsterAnimationController.PlayHappyAnimation();
            mosterState = MonsterState.IDEL;
        }
    }

    public void CloseHugeMonsterWarming()
    {
        ObjJuGuaiTishi_L.transform.gameObject.SetActive(false);
        ObjJuGuaiTishi_R.transform.gameObject.SetActive(false);
    }
}
