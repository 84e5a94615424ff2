/*
 * Uses physics rays cast from the player to find monsters ahead for side, jump, tread, roll and
 * area attacks, and to find walls beside the player. Each check method first drops the previous
 * targets and sets the ray length. It then casts only against layer 21, stores what it hits in
 * beCrashObj_1 and beCrashObj_2, and returns a forward distance, or -1 when nothing attackable was
 * found. Callers then resolve the hit with CrashDo, CrashJumpMonster, DownAttackMonster or
 * RollAttackMonster, which damage the stored targets and play effects. CleanTarget or
 * DelayCleanTarget then clears those targets. Because the two target fields are shared by every
 * path, a new check stops any pending crash coroutines. RayCastImpact instead hits every monster
 * along five parallel rays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RayCastManager : MonoBehaviour
{
    private const bool IS_LOG_OPEN = false;

    private Player playerScript;

    private BasicLeftRigthMovement PlayerbasicLeftRigthMovement;

    private ToolManager ToolScripts;

    /// <summary>
    /// When both side rays hit, targets whose forward distances differ by more than this are
    /// treated as separate, and only the nearer one is kept.
    /// </summary>
    private const float notTogtherAttackDist = 7f;

    private const float proportion = 1.7f;

    /// <summary>
    /// Length of the straight forward ray that MoveJumpRayCastCheck falls back to when none of the
    /// jump-curve rays finds a target.
    /// </summary>
    private const float jumpForWardAttackMonsterLength = 16f;

    /// <summary>
    /// Replaces the computed ray length in every directional check while the player is in fever.
    /// </summary>
    private const float feverConstLength = 20f;

    /// <summary>
    /// Added to the side-ray length when the player is not in fever, the rays do not start from the
    /// ground, and the player is not in the middle layer.
    /// </summary>
    private const float AirLRATKFlyMAdditionLength = 6f;

    private const float AirLRATKRoundMZoffSet = 1f;

    /// <summary>
    /// Fixed length of the centre AOE ray. The side AOE rays are shortened from it by geometry in
    /// RayCastImpact.
    /// </summary>
    private const float AOERayCastLength = 22f;

    /// <summary>
    /// Z offset added to all five AOE ray origins, so the area attack also reaches monsters
    /// slightly behind the player.
    /// </summary>
    private const float AOELRBackOffset = -4f;

    /// <summary>
    /// Extra forward shift given to the outer side ray, applied only when the inner ray missed.
    /// </summary>
    private const float rayMoreGeDaoSideZoffSet = 0.55f;

    /// <summary>
    /// Height above the player of the second forward ray in InJumpRayCastCheck.
    /// </summary>
    private const float flyMonsterHeigthDisPlayerCanAttack = 3f;

    /// <summary>
    /// The fever offsets below are subtracted from the returned distances only when the result
    /// stays positive.
    /// </summary>
    private const float feverAttackZOffset = 2.4f;

    private const float feverAttackFlyZOffset = 4.5f;

    private const float feverRollAttackZOffset = 0.3f;

    private const float feverJumpAttackGroundMonster = 2.3f;

    /// <summary>
    /// Shared hit buffer, overwritten by every Raycast call in this class.
    /// </summary>
    private RaycastHit hitInfo;

    private Ray rayTread;

    private Ray rayRoll;

    private Ray rayLeft;

    private Ray rayLeftMore;

    private Ray rayRight;

    private Ray rayRightMore;

    private Ray rayJumpingClicleUp;

    private Ray rayWallCheck;

    /// <summary>
    /// Hits of the most recent RaycastAll in RayCastImpact. SetKniefAoeMonster and
    /// SetIsAoeAttackedMoster read this field, and the clean methods set it to null.
    /// </summary>
    private RaycastHit[] AOEHits;

    private Ray jumppingRay;

    /// <summary>
    /// MaxTravel and curTravel feed startrayCastLength. The larger of the two shortens the base ray
    /// length.
    /// </summary>
    private int MaxTravel;

    private int curTravel;

    public const float WIDTH = 3f;

    public List<GameObject> ListbebeCrashObj;

    /// <summary>
    /// First stored target, the monster parent of the hit collider. Most checks fill this one. The
    /// side checks also use beCrashObj_2 for the outer ray.
    /// </summary>
    public GameObject beCrashObj_1;

    public GameObject beCrashObj_2;

    /// <summary>
    /// World position of the transform of the last collider hit. When both side rays hit, the outer
    /// ray's hit overwrites it.
    /// </summary>
    private Vector3 hitPosition = Vector3.zero;

    /// <summary>
    /// Set when a jump or in-jump check hits a target. CleanTarget resets it.
    /// </summary>
    public bool isAttackingJumpTarget;

    /// <summary>
    /// Set by MoveJumpRayCastCheck from which curve ray hit: the first ray gives UP, the last gives
    /// Down, any other gives MIDDLE. JumpCrash reads it to choose notifications and particles.
    /// </summary>
    public JumpAttackType jumpAttackType;

    private float _startrayCastLength;

    private const float BaseRayCastLength = 20f;

    /// <summary>
    /// Public and static, and reassigned at the start of each check, so it holds the length of the
    /// most recent check.
    /// </summary>
    public static float rayCastLength = BaseRayCastLength;

    private Monster commonMonsterScript;

    private bool aoeAttackKnief;

    /// <summary>
    /// Distinct, non-special monsters collected during one RayCastImpact, used to create knife
    /// lightning once per monster.
    /// </summary>
    private List<Monster> BeAoeAttackMonster;

    private float endDistance;

    /// <summary>
    /// Latches true if any AOE ray in the current RayCastImpact hit something. RayCastImpact resets
    /// it at the start and after use.
    /// </summary>
    private bool isAoeCanAttackedMonster;

    /// <summary>
    /// The isAttacked flags are set when a stored target is actually hit in CrashDelayDo and reset
    /// once the attack effects have played.
    /// </summary>
    private bool isAttacked1;

    private bool isAttacked2;

    private string monsterType_1;

    private string monsterType_2;

    private float monsterY;

    private float PlayerY;

    private SpecialRoadPath nowSpecial;

    private Monster beCrashObj_1Script;

    private Monster beCrashObj_2Script;

    /// <summary>
    /// Base ray length for side, jump and in-jump checks. In easy travel mode it is always 20.
    /// Otherwise it is 20 minus 0.7 times the larger of MaxTravel and curTravel, floored at 15.
    /// Example: MaxTravel 3 and curTravel 1 give 20 - 2.1 = 17.9. MaxTravel 8 gives 14.4, which is
    /// clamped to 15.
    /// </summary>
    private float startrayCastLength
    {
        get
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode() == GAMEPLAYMODE.EASYTTRAVEL)
            {
                _startrayCastLength = BaseRayCastLength;
                return _startrayCastLength;
            }

            if (MaxTravel > curTravel)
            {
                _startrayCastLength = BaseRayCastLength - (float)MaxTravel * 0.7f;
            }
            else
            {
                _startrayCastLength = BaseRayCastLength - (float)curTravel * 0.7f;
            }

            if (_startrayCastLength < 15f)
            {
                _startrayCastLength = 15f;
            }

            return _startrayCastLength;
        }
    }

    /// <summary>
    /// Fetched from the service factory on every access rather than cached.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    /// <summary>
    /// Caches the player and tool singletons. Start must run before any check, because
    /// startrayCastLength reads MaxTravel and the checks use playerScript.
    /// </summary>
    private void Start()
    {
        playerScript = Player.sharedPlayer();
        PlayerbasicLeftRigthMovement = playerScript.basicLeftRigthMovement;

        // Keeps the higher of the two stored maximum travel values, queried by their string keys.
        MaxTravel = ((JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL")
            > JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("HELLTTRAVEL"))
            ? JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL")
            : JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("HELLTTRAVEL"));
        ToolScripts = ToolManager.sharedToolManager;
        curTravel = 0;
    }

    /// <summary>
    /// Raising curTravel above MaxTravel further shortens startrayCastLength, down to its floor of
    /// 15.
    /// </summary>
    public void SetRayCurTravel(int tempTravel)
    {
        curTravel = tempTravel;
    }

    /// <summary>
    /// Sets the attack speed now and resolves the hit through DelayCrush after the delay. A
    /// negative delay becomes a small positive one. The coroutine is started by name so CleanTarget
    /// and DelayCleanTarget can stop it with StopCoroutine("DelayCrush").
    /// </summary>
    public void CrashDo(float time)
    {
        if (time < 0f)
        {
            time = 0.001f;
        }

        playerScript.jinxSpeedManager.NEWSetAttackMonsterSpeed();
        StartCoroutine("DelayCrush", time);
    }

    /// <summary>
    /// Returns true if any stored target has neither a FlyMonster nor a FerverFlyMonster component.
    /// Returns false when no target is stored or all stored targets are flying types.
    /// </summary>
    public bool GetMonsterIsInGround()
    {
        if (beCrashObj_1 == null && beCrashObj_2 == null)
        {
            return false;
        }

        if (beCrashObj_1 != null &&
            (beCrashObj_1.GetComponent<FlyMonster>() == null && beCrashObj_1.GetComponent<FerverFlyMonster>() == null))
        {
            return true;
        }

        if (beCrashObj_2 != null &&
            (beCrashObj_2.GetComponent<FlyMonster>() == null && beCrashObj_2.GetComponent<FerverFlyMonster>() == null))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Height difference uses child 2's local y minus the player's local y. Forward difference uses
    /// world z. With no targets, both values are -1.
    /// </summary>
    public JumpAfterAttackParam GetAttackMonsterDist()
    {
        JumpAfterAttackParam jumpAfterAttackParam = new JumpAfterAttackParam();
        if (beCrashObj_1 == null && beCrashObj_2 == null)
        {
            jumpAfterAttackParam.distH = -1f;
            jumpAfterAttackParam.distZ = -1f;
        }

        float distH;
        float distZ;
        if (beCrashObj_1 != null)
        {
            distH = beCrashObj_1.transform.GetChild(2).localPosition.y - playerScript.transform.localPosition.y;
            distZ = beCrashObj_1.transform.position.z - playerScript.transform.position.z;
            jumpAfterAttackParam.distH = distH;
            jumpAfterAttackParam.distZ = distZ;
        }

        if (beCrashObj_2 != null)
        {
            distH = beCrashObj_2.transform.GetChild(2).localPosition.y - playerScript.transform.localPosition.y;
            distZ = beCrashObj_2.transform.position.z - playerScript.transform.position.z;
            // The second target replaces the first only if it is at least 2 units farther ahead.
            // Example: first at z +5 and second at +8 gives 3 ≥ 2, so the second is reported. At
            // +6 the first is kept.
            if (distZ - jumpAfterAttackParam.distZ >= 2f)
            {
                jumpAfterAttackParam.distH = distH;
                jumpAfterAttackParam.distZ = distZ;
            }
        }

        return jumpAfterAttackParam;
    }

    /// <summary>
    /// Reads child 0's local y of the first target, or of the second when the first is null. At
    /// least one target must be stored before calling.
    /// </summary>
    public float GetCrashobjGroundLevel()
    {
        if (beCrashObj_1 != null)
        {
            return beCrashObj_1.transform.GetChild(0).localPosition.y;
        }

        return beCrashObj_2.transform.GetChild(0).localPosition.y;
    }

    /// <summary>
    /// Restores the normal speed before resolving the hit, so the speed change from CrashDo lasts
    /// exactly the delay.
    /// </summary>
    private IEnumerator DelayCrush(float time)
    {
        yield return new WaitForSeconds(time);
        playerScript.jinxSpeedManager.ReduceAttackMonsterSpeed();
        CrashDelayDo();
    }

    /// <summary>
    /// Clears the player's attacking mark for this object after the fever delay, but only if the
    /// player is still in fever when the wait ends.
    /// </summary>
    private IEnumerator DelaySetIsAttcaked(GameObject temp)
    {
        yield return new WaitForSeconds(playerScript.feverClocleScaleDelayTime);
        if (playerScript.isFever)
        {
            playerScript.SetplayerIsAttacking(temp, false);
        }
    }

    /// <summary>
    /// Does the same work as CleanTarget, except that the targets are kept for 0.05 s after the
    /// time scale is normalized. The ray checks and CrashDelayDo stop this coroutine by name, so a
    /// new attack started in that window keeps its own targets.
    /// </summary>
    private IEnumerator DelayCleanTarget()
    {
        if (CheckHasTarget())
        {
            playerScript.basicMovement.StopClimb();
        }

        isAttackingJumpTarget = false;
        StopCoroutine("JumpCrash");
        StopCoroutine("DelayCrush");
        playerScript.normalAttackTimeScaleManerger.NormalizedTimeScale();
        yield return new WaitForSeconds(0.05f);
        beCrashObj_1 = null;
        beCrashObj_2 = null;
        AOEHits = null;
    }

    /// <summary>
    /// Resolves a side attack on both stored targets. For each one it damages the monster, knocks
    /// it back or kills it, may snap the player's height to the ground, and plays lane-specific
    /// effects. It always ends by scheduling DelayCleanTarget.
    /// </summary>
    public void CrashDelayDo()
    {
        int guideIndex = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex();
        // When the player is not in control, the hit is skipped unless the newbie guide index is 0
        // or one of 16 through 36.
        if (!playerScript.isControl && guideIndex != 0 && guideIndex != 16 && guideIndex != 17 && guideIndex != 18 &&
            guideIndex != 19 && guideIndex != 20 && guideIndex != 21 && guideIndex != 22 && guideIndex != 23 &&
            guideIndex != 24 && guideIndex != 25 && guideIndex != 26 && guideIndex != 27 && guideIndex != 28 &&
            guideIndex != 29 && guideIndex != 30 && guideIndex != 31 && guideIndex != 32 && guideIndex != 33 &&
            guideIndex != 34 && guideIndex != 35 && guideIndex != 36)
        {
            return;
        }

        if (!playerScript.isRealLive())
        {
            return;
        }

        // Cancels a pending clean so the targets are not nulled while they are being resolved.
        StopCoroutine("DelayCleanTarget");
        if (beCrashObj_1 != null)
        {
            beCrashObj_1Script = beCrashObj_1.GetComponent<Monster>();
            Vector3 mosterPos = beCrashObj_1Script.GetmodelContainerPos();
            monsterY = mosterPos.y;
            // When the monster is 6 or more units away sideways, the player's own special road
            // path is kept. Otherwise the monster's path is used for the height snap below.
            if (Mathf.Abs(playerScript.transform.position.x - mosterPos.x) >= 6f)
            {
                nowSpecial = playerScript.basicMovement.GetNowSpecialRoadPath();
            }
            else
            {
                nowSpecial = beCrashObj_1.GetComponent<Monster>().GetNowSpecialRoadPath();
            }

            if (CheckCanAttacked(beCrashObj_1Script))
            {
                beCrashObj_1Script.SetMonsterKillState(playerScript.leftRightStateIndex);
                beCrashObj_1Script.SetMonsterBlood(true);
                isAttacked1 = true;
                monsterType_1 = beCrashObj_1Script.GetType().ToString();
                // A hit kills instead of knocking back when blood has run out, when the monster is
                // one of the three listed types, or while the electric knife is active.
                // SpecialMonster gets the extra true flag on its death move.
                if (beCrashObj_1Script.monsterBlood <= 0f || monsterType_1 == "FlyMonster" || monsterType_1 == "SpecialMonster" ||
                    monsterType_1 == "FerverFlyMonster" || ToolScripts.inElectricKnief)
                {
                    if (monsterType_1 == "SpecialMonster")
                    {
                        beCrashObj_1Script.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, true);
                    }
                    else
                    {
                        beCrashObj_1Script.MonsterBackMove(true, MonsterState.DIEBACK);
                        if (monsterType_1 == "FlyMonster")
                        {
                            playerScript.AttackFlyMonsterJump();
                        }
                    }
                }
                else
                {
                    beCrashObj_1Script.MonsterBackMove(true, MonsterState.BEATTACKBACK);
                }

                ToolScripts.jinxElectricKnief.CreateLigthing(beCrashObj_1Script);
                // The player is moved to ground height only for non-FlyMonster targets at a
                // different height, outside fever and outside super jump.
                if (monsterType_1 != "FlyMonster" && playerScript.transform.position.y != monsterY && !playerScript.isFever &&
                    !playerScript.IsSuperJumping())
                {
                    playerScript.basicMovement.SetNowSpecialRoadPath(nowSpecial);
                    PlayerY = playerScript.basicMovement.GetCurrentGroundHeigth();
                    // A ground height of -1 makes the code put the player at the monster's height
                    // instead.
                    if (PlayerY == -1f)
                    {
                        playerScript.transform.position = new Vector3(playerScript.transform.position.x, monsterY, playerScript.transform.position.z);
                    }
                    else
                    {
                        playerScript.basicMovement.SetCurrentGroundLevel(PlayerY);
                        playerScript.transform.position = new Vector3(playerScript.transform.position.x, PlayerY, playerScript.transform.position.z);
                    }
                }

                StartCoroutine("DelaySetIsAttcaked", beCrashObj_1);
                FeverTweenYaw(beCrashObj_1Script);
            }
        }

        if (beCrashObj_2 != null)
        {
            beCrashObj_2Script = beCrashObj_2.GetComponent<Monster>();
            // The second target takes its height and lateral distance from child 0's world
            // position, not from GetmodelContainerPos.
            monsterY = beCrashObj_2.transform.GetChild(0).position.y;
            if (Mathf.Abs(playerScript.transform.position.x - beCrashObj_2.transform.GetChild(0).position.x) >= 6f)
            {
                nowSpecial = playerScript.basicMovement.GetNowSpecialRoadPath();
            }
            else
            {
                nowSpecial = beCrashObj_2.GetComponent<Monster>().GetNowSpecialRoadPath();
            }

            if (CheckCanAttacked(beCrashObj_2Script))
            {
                beCrashObj_2Script.SetMonsterKillState(playerScript.leftRightStateIndex);
                beCrashObj_2Script.SetMonsterBlood(true);
                isAttacked2 = true;
                monsterType_2 = beCrashObj_2Script.GetType().ToString();
                if (beCrashObj_2Script.monsterBlood <= 0f || monsterType_2 == "FlyMonster" || monsterType_2 == "SpecialMonster" ||
                    monsterType_2 == "FerverFlyMonster" || ToolScripts.inElectricKnief)
                {
                    if (monsterType_2 == "SpecialMonster")
                    {
                        beCrashObj_2Script.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, true);
                    }
                    else
                    {
                        beCrashObj_2Script.MonsterBackMove(true, MonsterState.DIEBACK);
                        if (monsterType_2 == "FlyMonster")
                        {
                            playerScript.AttackFlyMonsterJump();
                        }
                    }
                }
                else
                {
                    beCrashObj_2Script.MonsterBackMove(true, MonsterState.BEATTACKBACK);
                }

                ToolScripts.jinxElectricKnief.CreateLigthing(beCrashObj_2Script);
                if (monsterType_2 != "FlyMonster" && playerScript.transform.position.y != monsterY && !playerScript.isFever &&
                    !playerScript.IsSuperJumping())
                {
                    playerScript.basicMovement.SetNowSpecialRoadPath(nowSpecial);
                    PlayerY = playerScript.basicMovement.GetCurrentGroundHeigth();
                    if (PlayerY == -1f)
                    {
                        playerScript.basicMovement.SetCurrentGroundLevel(monsterY);
                        playerScript.transform.position = new Vector3(playerScript.transform.position.x, monsterY, playerScript.transform.position.z);
                    }
                    else
                    {
                        playerScript.basicMovement.SetCurrentGroundLevel(PlayerY);
                        playerScript.transform.position = new Vector3(playerScript.transform.position.x, PlayerY, playerScript.transform.position.z);
                    }
                }

                StartCoroutine("DelaySetIsAttcaked", beCrashObj_2);
                // Tweens the camera yaw from the second target only when there is no first target,
                // so each attack gives at most one tween.
                if (beCrashObj_1 == null)
                {
                    FeverTweenYaw(beCrashObj_2Script);
                }
            }
        }

        // In fever, if every stored target is a flying type, the fever fly-monster attack is
        // triggered.
        if (playerScript.isFever && !GetMonsterIsInGround())
        {
            playerScript.AttackFeverFlyMonster();
        }

        if (isAttacked1 || isAttacked2)
        {
            playerScript.SetIsSuperJump(isSuperJumpState: false, isSetSpeed: false);
            // Lane state picks the effect: 0 gives the left attack, 1 the right, 2 the forward
            // attack. Any other value gives the pitch-down attack, which also restores normal
            // gravity.
            if (playerScript.leftRightStateIndex == 0)
            {
                AttackEffect(0);
                playerScript.animationPlayer.ChangeLeftHad();
            }
            else if (playerScript.leftRightStateIndex == 1)
            {
                AttackEffect(1);
                playerScript.animationPlayer.ChangeRightHad();
            }
            else if (playerScript.leftRightStateIndex == 2)
            {
                AttackEffect(2);
                playerScript.animationPlayer.ChangeHad();
            }
            else
            {
                AttackEffect(3);
                playerScript.animationPlayer.ChangeHad();
                playerScript.basicMovement.SetGravityToNormal();
            }

            // Posts the decline notification only when the player is more than 1 unit above the
            // current ground level.
            if (playerScript.transform.localPosition.y - playerScript.basicMovement.GetCurrentGroundLevel() > 1f)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_DECLINE_AFTER_ATTACK);
            }

            isAttacked1 = false;
            isAttacked2 = false;
        }

        StartCoroutine("DelayCleanTarget");
    }

    /// <summary>
    /// Effect index 0 and 1 post left and right switch-attack notifications. Index 2 and above
    /// drive the animation player directly.
    /// </summary>
    private void AttackEffect(int attactIndex)
    {
        playerScript.isNotAttackedMonster = false;
        if (playerScript.isFever)
        {
            mAudioService.PlayYinXiao("SFX_F_SwitchAttack");
        }

        if (attactIndex == 0)
        {
            playerScript.particleActiveManager.CreateAttackToLeftParticle(2f);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_LEFT_ATTACK);
        }
        else if (attactIndex == 1)
        {
            playerScript.particleActiveManager.CreateAttackToRightParticle(2f);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT_ATTACK);
        }
        else if (attactIndex == 2)
        {
            playerScript.particleActiveManager.CreateattackUpParticle(2f);
            playerScript.animationPlayer.onSwitchForwardAttack();
        }
        else
        {
            playerScript.particleActiveManager.PlayerPitchDownAttack(2f);
            playerScript.animationPlayer.onSwitchPitchDownAttack();
        }
    }

    /// <summary>
    /// Only in fever. The camera yaws positively when the monster's road index is above the
    /// player's last road index, negatively when it is below, and not at all when they are equal.
    /// </summary>
    private void FeverTweenYaw(Monster monster)
    {
        if (playerScript.isFever)
        {
            if (monster.basicLeftRigthMovement.GetNowRoadIndex() > PlayerbasicLeftRigthMovement.GetLastRoadIndex())
            {
                playerScript.cameraManager.StartTweenYaw(playerScript.cameraManager.yawOffset, playerScript.cameraManager.yawTweenCamreaOffsetTime);
                playerScript.cameraManager.StartTweenCameraOffset(playerScript.cameraManager.feverOffset, playerScript.cameraManager.tweenCamreaOffsetTime);
            }
            else if (monster.basicLeftRigthMovement.GetNowRoadIndex() != PlayerbasicLeftRigthMovement.GetLastRoadIndex())
            {
                playerScript.cameraManager.StartTweenYaw((0f - playerScript.cameraManager.yawOffset), playerScript.cameraManager.yawTweenCamreaOffsetTime);
                playerScript.cameraManager.StartTweenCameraOffset(playerScript.cameraManager.feverOffset, playerScript.cameraManager.tweenCamreaOffsetTime);
            }
        }
    }

    /// <summary>
    /// Resolves a downward hit on the first target only and then clears it. Returns false when
    /// there was no first target. isRoll chooses a spark and DIEBACK; otherwise it uses the tread
    /// particle and TREADDIEBACK. Both use kill state 10.
    /// </summary>
    public bool DownAttackMonster(bool isRoll = true)
    {
        if (beCrashObj_1 != null)
        {
            Monster component = beCrashObj_1.GetComponent<Monster>();
            if (isRoll)
            {
                playerScript.particleActiveManager.CreateAttackSpark(beCrashObj_1.transform.GetChild(0).position, 0.35f, isChangeTimeScaleToSlow: true);
            }
            else
            {
                playerScript.particleActiveManager.CreateTreadParticle();
            }

            component.SetMonsterKillState(10);
            component.SetMonsterBlood(true);
            playerScript.SetUnInvincible();
            if (component.monsterBlood <= 0f || component.GetType().ToString() == "FlyMonster" ||
                component.GetType().ToString() == "SpecialMonster" || component.GetType().ToString() == "FerverFlyMonster" ||
                ToolScripts.inElectricKnief)
            {
                if (isRoll)
                {
                    if (component.GetType().ToString() == "SpecialMonster")
                    {
                        component.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, true);
                    }
                    else
                    {
                        component.MonsterBackMove(true, MonsterState.DIEBACK);
                    }
                }
                else
                {
                    component.MonsterBackMove(true, MonsterState.TREADDIEBACK);
                }
            }
            else
            {
                component.MonsterBackMove(true, MonsterState.BEATTACKBACK);
            }

            ToolScripts.jinxElectricKnief.CreateLigthing(component);
            StartCoroutine("DelaySetIsAttcaked", beCrashObj_1);
            if (playerScript.isFever)
            {
                playerScript.cameraManager.StartTweenCameraOffset(playerScript.cameraManager.feverOffset, playerScript.cameraManager.tweenCamreaOffsetTime);
                if (!GetMonsterIsInGround())
                {
                    playerScript.AttackFeverFlyMonster();
                }
            }

            beCrashObj_1 = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Casts two parallel forward rays on the left side, an inner one and an outer one. It stores
    /// the monsters they hit and returns the forward distance to attack, or -1 when nothing
    /// attackable is found.
    /// </summary>
    public float MoveLeftRayCastCheck(bool jumpingCheck = false, bool originGround = false)
    {
        float result = -1f;
        SetIsAttack();
        StopCoroutine("DelayCleanTarget");
        CleanTarget();
        // Example length outside easy mode with startrayCastLength 17.9: in the air and not in the
        // middle layer it becomes 23.9. In fever it is always 20.
        rayCastLength = startrayCastLength;
        if (!originGround && !playerScript.isFever && !playerScript.basicMovement.isInMiddleLayer())
        {
            rayCastLength += AirLRATKFlyMAdditionLength;
        }

        if (playerScript.isFever)
        {
            rayCastLength = feverConstLength;
        }

        // Lane centre x is road index times 3, and f is how far the player has drifted from it.
        // Example: road 1 gives centre 3, and x 3.5 gives f 0.5.
        float x = playerScript.basicLeftRigthMovement.GetNowRoadIndex() * 3f;
        float x2 = playerScript.transform.localPosition.x;
        float f = Mathf.Abs(x - x2);
        float rayLift = (jumpingCheck ? 3 : 0);
        // Both origins are offset sideways by one and two WIDTH_LEFT, corrected by f. A jumping
        // check raises them by 3.
        rayLeft.origin = playerScript.transform.GetChild(0).position +
            playerScript.transform.right * (Player.WIDTH_LEFT - f) + playerScript.transform.up * rayLift;
        rayLeftMore.origin = playerScript.transform.GetChild(0).position +
            playerScript.transform.right * (Player.WIDTH_LEFT * 2f - f) + playerScript.transform.up * rayLift;
        rayLeftMore.direction = (rayLeft.direction = playerScript.transform.parent.forward.normalized);
        if (originGround)
        {
            // Ground-origin rays start at the ground found by ray, but never more than 4.2 below
            // the player. They also start 1 unit forward and are 1 unit shorter.
            float groundY = playerScript.basicMovement.GetCurrentGroudLevelByRay();
            groundY = ((playerScript.transform.localPosition.y - groundY > 4.2f)
                ? (playerScript.transform.localPosition.y - 4.2f)
                : groundY);
            rayLeft.origin = new Vector3(rayLeft.origin.x, groundY, rayLeft.origin.z + 1f);
            rayLeftMore.origin = new Vector3(rayLeftMore.origin.x, groundY, rayLeftMore.origin.z + 1f);
            rayCastLength -= 1f;
        }

        // Targets and hit position are reset before casting, so a miss leaves nothing stored.
        beCrashObj_1 = null;
        beCrashObj_2 = null;
        hitPosition = Vector3.zero;
        if (Physics.Raycast(rayLeft, out hitInfo, rayCastLength, 1 << 21))
        {
            // The hit collider's parent object is taken as the monster.
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
        }

        if (beCrashObj_1 == null)
        {
            rayLeftMore.origin = new Vector3(rayLeftMore.origin.x, rayLeftMore.origin.y, rayLeftMore.origin.z + rayMoreGeDaoSideZoffSet);
        }

        if (Physics.Raycast(rayLeftMore, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_2 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
        }

        if (beCrashObj_1 == null && beCrashObj_2 == null)
        {
            return result;
        }

        // When both rays hit, each distance is the monster's local z, or 0 if it cannot be
        // attacked. Example: distances 4 and 12 differ by 8, which is more than 7, so only the
        // nearer first target is kept. Distances 4 and 9 keep both targets and return the first
        // distance.
        if (beCrashObj_1 != null && beCrashObj_2 != null)
        {
            float firstDistance = 0f;
            float secondDistance = 0f;
            commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                firstDistance = ReadAttackAndGetPlayerWithTargetDistance(commonMonsterScript, AttackType.LEFT_ATTACK);
            }

            commonMonsterScript = beCrashObj_2.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                secondDistance = ReadAttackAndGetPlayerWithTargetDistance(commonMonsterScript, AttackType.LEFT_ATTACK);
            }

            GameObject target;
            float targetDistance;
            if (Mathf.Abs(firstDistance - secondDistance) > notTogtherAttackDist)
            {
                if (firstDistance < secondDistance)
                {
                    targetDistance = firstDistance;
                    beCrashObj_2 = null;
                    target = beCrashObj_1;
                }
                else
                {
                    targetDistance = secondDistance;
                    beCrashObj_1 = null;
                    target = beCrashObj_2;
                }
            }
            else
            {
                targetDistance = firstDistance;
                target = beCrashObj_1;
            }

            if (playerScript.isFever)
            {
                playerScript.SetplayerIsAttacking(target, true);
            }

            endDistance = GetDisTance(targetDistance, target.GetComponent<Monster>());
            result = endDistance;
            return result;
        }

        // With a single hit, the monster it belongs to must pass CheckCanAttacked, or it is
        // dropped. The returned distance uses the hit transform's local z.
        bool canAttack = false;
        if (beCrashObj_1 != null)
        {
            commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                canAttack = true;
            }
            else
            {
                canAttack = false;
                beCrashObj_1 = null;
            }
        }

        if (beCrashObj_2 != null)
        {
            commonMonsterScript = beCrashObj_2.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                canAttack = true;
            }
            else
            {
                canAttack = false;
                beCrashObj_2 = null;
            }
        }

        if (canAttack)
        {
            if (commonMonsterScript.GetType().ToString() == "SpecialMonster")
            {
                commonMonsterScript.SetBackDirection(Vector3.zero, true, AttackType.ROLL_ATTACK);
            }
            else
            {
                commonMonsterScript.SetBackDirection(commonMonsterScript.transform.GetChild(0).position - playerScript.transform.position,
                    true, AttackType.LEFT_ATTACK);
            }

            if (playerScript.isFever)
            {
                playerScript.SetplayerIsAttacking(commonMonsterScript.gameObject, true);
            }

            endDistance = GetDisTance(playerScript.transform.InverseTransformPoint(hitPosition).z, commonMonsterScript);
            result = endDistance;
            return result;
        }

        return result;
    }

    /// <summary>
    /// In fever, shortens a positive jump distance by 2.3 for non-FerverFlyMonster types and by 4.5
    /// for FerverFlyMonster, but only if the result stays positive. Example: 5 on a ground monster
    /// becomes 2.7. Outside fever the distance is unchanged.
    /// </summary>
    public float JumpAttakGroundMonsterOffset(float distance, Monster monsterDis)
    {
        string monsterType = monsterDis.GetType().ToString();
        if (distance > 0f && playerScript.isFever)
        {
            if (distance - feverJumpAttackGroundMonster > 0f && monsterType != "FerverFlyMonster")
            {
                distance -= feverJumpAttackGroundMonster;
            }

            if (distance - feverAttackFlyZOffset > 0f && monsterType == "FerverFlyMonster")
            {
                distance -= feverAttackFlyZOffset;
            }
        }

        return distance;
    }

    /// <summary>
    /// Right-side counterpart of MoveLeftRayCastCheck. The origins are offset by one and two
    /// WIDTH_RIGHT plus the lane drift. It returns the forward distance or -1.
    /// </summary>
    public float MoveRightRayCastCheck(bool jumpingCheck = false, bool originGround = false)
    {
        float result = -1f;
        SetIsAttack();
        StopCoroutine("DelayCleanTarget");
        CleanTarget();
        rayCastLength = startrayCastLength;
        if (!originGround && !playerScript.isFever && !playerScript.basicMovement.isInMiddleLayer())
        {
            rayCastLength += AirLRATKFlyMAdditionLength;
        }

        if (playerScript.isFever)
        {
            rayCastLength = feverConstLength;
        }

        float x = PlayerbasicLeftRigthMovement.GetNowRoadIndex() * 3f;
        float x2 = playerScript.transform.localPosition.x;
        float f = Mathf.Abs(x - x2);
        float rayLift = (jumpingCheck ? 3 : 0);
        rayRight.origin = playerScript.transform.GetChild(0).position +
            playerScript.transform.right * (Player.WIDTH_RIGHT + f) + playerScript.transform.up * rayLift;
        rayRightMore.origin = playerScript.transform.GetChild(0).position +
            playerScript.transform.right * (Player.WIDTH_RIGHT * 2f + f) + playerScript.transform.up * rayLift;
        rayRight.direction = (rayRightMore.direction = playerScript.transform.parent.forward.normalized);
        if (originGround)
        {
            float groundY = playerScript.basicMovement.GetCurrentGroudLevelByRay();
            groundY = ((playerScript.transform.localPosition.y - groundY > 4.2f)
                ? (playerScript.transform.localPosition.y - 4.2f)
                : groundY);
            rayRight.origin = new Vector3(rayRight.origin.x, groundY, rayRight.origin.z + 1f);
            rayRightMore.origin = new Vector3(rayRightMore.origin.x, groundY, rayRightMore.origin.z + 1f);
            rayCastLength -= 1f;
        }

        beCrashObj_1 = null;
        beCrashObj_2 = null;
        hitPosition = Vector3.zero;
        if (Physics.Raycast(rayRight, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
        }

        if (beCrashObj_1 == null)
        {
            rayRightMore.origin = new Vector3(rayRightMore.origin.x, rayRightMore.origin.y,
                rayRightMore.origin.z + rayMoreGeDaoSideZoffSet);
        }

        if (Physics.Raycast(rayRightMore, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_2 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
        }

        if (beCrashObj_1 == null && beCrashObj_2 == null)
        {
            return result;
        }

        if (beCrashObj_1 != null && beCrashObj_2 != null)
        {
            float firstDistance = 0f;
            float secondDistance = 0f;
            commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                firstDistance = ReadAttackAndGetPlayerWithTargetDistance(commonMonsterScript, AttackType.RIGHT_ATTACK);
            }

            commonMonsterScript = beCrashObj_2.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                secondDistance = ReadAttackAndGetPlayerWithTargetDistance(commonMonsterScript, AttackType.RIGHT_ATTACK);
            }

            // Same 7-unit rule as the left check: the nearer target is kept and marked as attacked
            // in fever. Otherwise both are kept and the first distance is used.
            if (Mathf.Abs(firstDistance - secondDistance) > notTogtherAttackDist)
            {
                if (firstDistance < secondDistance)
                {
                    beCrashObj_2 = null;
                    if (playerScript.isFever)
                    {
                        playerScript.SetplayerIsAttacking(beCrashObj_1, true);
                    }

                    endDistance = GetDisTance(firstDistance, beCrashObj_1.GetComponent<Monster>());
                    firstDistance = endDistance;
                    result = firstDistance;
                    return result;
                }

                beCrashObj_1 = null;
                if (playerScript.isFever)
                {
                    playerScript.SetplayerIsAttacking(beCrashObj_2, true);
                }

                endDistance = GetDisTance(secondDistance, beCrashObj_2.GetComponent<Monster>());
                secondDistance = endDistance;
                result = secondDistance;
                return result;
            }

            if (playerScript.isFever)
            {
                playerScript.SetplayerIsAttacking(beCrashObj_1, true);
            }

            endDistance = GetDisTance(firstDistance, beCrashObj_1.GetComponent<Monster>());
            firstDistance = endDistance;
            result = firstDistance;
            return result;
        }

        // With a single hit, the first target is tried before the second. The first one that can
        // be attacked returns at once, and one that cannot is cleared.
        if (beCrashObj_1 != null)
        {
            commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                if (commonMonsterScript.GetType().ToString() == "SpecialMonster")
                {
                    commonMonsterScript.SetBackDirection(Vector3.zero, true, AttackType.ROLL_ATTACK);
                }
                else
                {
                    commonMonsterScript.SetBackDirection(beCrashObj_1.transform.GetChild(0).position - playerScript.transform.position,
                        true, AttackType.RIGHT_ATTACK);
                }

                if (playerScript.isFever)
                {
                    playerScript.SetplayerIsAttacking(beCrashObj_1, true);
                }

                endDistance = GetDisTance(playerScript.transform.InverseTransformPoint(hitPosition).z, commonMonsterScript);
                result = endDistance;
                return result;
            }

            beCrashObj_1 = null;
        }

        if (beCrashObj_2 != null)
        {
            commonMonsterScript = beCrashObj_2.GetComponent<Monster>();
            if (CheckCanAttacked(commonMonsterScript))
            {
                if (beCrashObj_2.GetComponent<Monster>().GetType().ToString() == "SpecialMonster")
                {
                    beCrashObj_2.GetComponent<Monster>().SetBackDirection(Vector3.zero, true, AttackType.ROLL_ATTACK);
                }
                else
                {
                    beCrashObj_2.GetComponent<Monster>().SetBackDirection(beCrashObj_2.transform.GetChild(0).position - playerScript.transform.position,
                        true, AttackType.RIGHT_ATTACK);
                }

                if (playerScript.isFever)
                {
                    playerScript.SetplayerIsAttacking(beCrashObj_2, true);
                }

                endDistance = GetDisTance(playerScript.transform.InverseTransformPoint(hitPosition).z, beCrashObj_2.GetComponent<Monster>());
                result = endDistance;
                return result;
            }

            beCrashObj_2 = null;
        }

        return result;
    }

    /// <summary>
    /// Casts one ray down and slightly forward to find a monster to tread on. It returns the
    /// distance below the player, or -1. It does not stop a pending DelayCleanTarget.
    /// </summary>
    public float DownTreadRayCastCheck()
    {
        SetIsAttack();
        CleanTarget();
        // Length scales with the backed-up road speed, capped at 20. Example: a speedBackup of 17
        // gives 10.
        rayCastLength = playerScript.roadFollower.speedBackup / 1.7f;
        if (rayCastLength > 20f)
        {
            rayCastLength = 20f;
        }

        rayTread.origin = playerScript.transform.position;
        // Down plus 0.4 of forward. Unity normalizes a ray's direction when it is assigned.
        rayTread.direction = playerScript.transform.up.normalized * -1f + playerScript.transform.forward.normalized * 0.4f;
        beCrashObj_1 = null;
        beCrashObj_2 = null;
        hitPosition = Vector3.zero;
        if (Physics.Raycast(rayTread, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
        }

        if (beCrashObj_1 == null)
        {
            return -1f;
        }

        commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
        // The back direction is set before CheckCanAttacked, so it is set even on a monster that
        // is then rejected.
        commonMonsterScript.SetBackDirection(Vector3.zero, false, AttackType.TREAD_ATTACK);
        if (!CheckCanAttacked(commonMonsterScript))
        {
            beCrashObj_1 = null;
            return -1f;
        }

        if (playerScript.isFever)
        {
            playerScript.SetplayerIsAttacking(beCrashObj_1, true);
        }

        // Local y is negated, so a monster below the player gives a positive distance.
        endDistance = GetDisTance(playerScript.transform.InverseTransformPoint(hitPosition).y * -1f,
            beCrashObj_1.GetComponent<Monster>());
        return endDistance;
    }

    /// <summary>
    /// Resolves a roll hit on the first target with kill state 3 and always clears the target
    /// afterwards. A target already in DIEBACK is left untouched. Unlike the other paths,
    /// FlyMonster is not on the list of types that force death here.
    /// </summary>
    public void RollAttackMonster()
    {
        if (beCrashObj_1 != null)
        {
            Monster component = beCrashObj_1.GetComponent<Monster>();
            if (component.mosterState == MonsterState.DIEBACK)
            {
                return;
            }

            component.SetMonsterKillState(3);
            component.SetMonsterBlood(true);
            component.SetBackDirection(Vector3.zero, false, AttackType.ROLL_ATTACK);
            if (component.monsterBlood <= 0f || ToolScripts.inElectricKnief || component.GetType().ToString() == "SpecialMonster")
            {
                if (component.GetType().ToString() == "SpecialMonster")
                {
                    component.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, true);
                }
                else
                {
                    component.MonsterBackMove(true, MonsterState.DIEBACK);
                }
            }
            else
            {
                component.MonsterBackMove(true, MonsterState.BEATTACKBACK);
            }

            ToolScripts.jinxElectricKnief.CreateLigthing(component);
            StartCoroutine("DelaySetIsAttcaked", beCrashObj_1);
            if (playerScript.isFever)
            {
                playerScript.cameraManager.StartTweenCameraOffset(playerScript.cameraManager.feverOffset, playerScript.cameraManager.tweenCamreaOffsetTime);
                if (!GetMonsterIsInGround())
                {
                    playerScript.AttackFeverFlyMonster();
                }

                mAudioService.PlayYinXiao("SFX_F_SweepAttack");
            }
        }

        beCrashObj_1 = null;
    }

    /// <summary>
    /// Casts a forward roll ray and returns the distance to an attackable monster, or -1. Passing a
    /// ground height other than -1 moves the ray to that height.
    /// </summary>
    public float DownRollRayCastCheck(float _SetCurrentGround = -1f)
    {
        SetIsAttack();
        CleanTarget();
        StopCoroutine("DelayCleanTarget");
        rayRoll.origin = playerScript.transform.position;
        rayRoll.direction = playerScript.transform.parent.forward.normalized;
        // On a slope path the ray starts at the path's last point height instead of the player's
        // height.
        if (playerScript.basicMovement.GetNowSpecialRoadPath() != null && (playerScript.basicMovement.GetNowSpecialRoadPath().isSlowpUp ||
            playerScript.basicMovement.GetNowSpecialRoadPath().isSlowpDown))
        {
            rayRoll.origin = new Vector3(rayRoll.origin.x, playerScript.basicMovement.GetNowSpecialRoadPath().GetLastPointY(),
                rayRoll.origin.z);
        }

        rayRoll.origin = new Vector3(rayRoll.origin.x, rayRoll.origin.y, rayRoll.origin.z - 2f);
        // Example: speedBackup 34 gives 20 after the cap, 24 after the +4, and 29 when a ground
        // height is given. Fever replaces all of that with 20.
        rayCastLength = playerScript.roadFollower.speedBackup / 1.7f;
        if (rayCastLength > 20f)
        {
            rayCastLength = 20f;
        }

        rayCastLength += 4f;
        if (_SetCurrentGround != -1f)
        {
            if (playerScript.isFever)
            {
                rayRoll.origin = new Vector3(rayRoll.origin.x, _SetCurrentGround + 4000f, rayRoll.origin.z);
            }
            else
            {
                rayRoll.origin = new Vector3(rayRoll.origin.x, _SetCurrentGround, rayRoll.origin.z);
            }

            rayCastLength += 5f;
        }

        if (playerScript.isFever)
        {
            rayCastLength = feverConstLength;
        }

        beCrashObj_1 = null;
        beCrashObj_2 = null;
        hitPosition = Vector3.zero;
        if (Physics.Raycast(rayRoll, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
        }

        if (beCrashObj_1 == null)
        {
            return -1f;
        }

        commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
        commonMonsterScript.SetBackDirection(Vector3.zero, false, AttackType.ROLL_ATTACK);
        // Roll targets must also report GetIsCanAttackMonster, not only pass CheckCanAttacked.
        if (!CheckCanAttacked(commonMonsterScript) || !commonMonsterScript.GetIsCanAttackMonster())
        {
            beCrashObj_1 = null;
            return -1f;
        }

        if (playerScript.isFever)
        {
            playerScript.SetplayerIsAttacking(beCrashObj_1, true);
        }

        endDistance = GetRollAttackZOffset(playerScript.transform.InverseTransformPoint(hitPosition).z,
            commonMonsterScript);
        return endDistance;
    }

    /// <summary>
    /// Samples rays along the player's jump arc to find a monster to hit mid-jump. It returns the
    /// forward distance, or falls back to a straight forward ray.
    /// </summary>
    public float MoveJumpRayCastCheck(float jumpHeigth, float jumpTime, int rayNum = 5)
    {
        SetIsAttack();
        StopCoroutine("DelayCleanTarget");
        CleanTarget();
        rayCastLength = startrayCastLength;
        if (!playerScript.isFever)
        {
            rayCastLength += 1.5f;
        }
        else
        {
            rayCastLength = feverConstLength;
        }

        hitPosition = Vector3.zero;
        beCrashObj_1 = null;
        beCrashObj_2 = null;
        for (int i = 0; i < rayNum; i++)
        {
            // Time fractions are 2i/rayNum. With five rays they are 0, 0.4, 0.8, 1.2 and 1.6, so
            // the samples cover the rise and part of the fall.
            jumppingRay = GetRayByTimeCurve(2f * i / rayNum, jumpHeigth, jumpTime);
            if (i == rayNum - 1)
            {
                // Only the last sampled ray gets 2 extra units, because the increase is applied
                // once, at the final index.
                rayCastLength += 2f;
            }

            if (Physics.Raycast(jumppingRay, out hitInfo, rayCastLength, 1 << 21))
            {
                beCrashObj_1 = hitInfo.transform.parent.gameObject;
                hitPosition = hitInfo.transform.position;
                isAttackingJumpTarget = true;
                // A hit more than 5 units behind the player is discarded. The loop stops at the
                // first hit either way.
                if (hitPosition.z - playerScript.transform.GetChild(0).position.z > -5f)
                {
                    if (i == 0)
                    {
                        jumpAttackType = JumpAttackType.UP;
                    }
                    else if (i == rayNum - 1)
                    {
                        jumpAttackType = JumpAttackType.Down;
                    }
                    else
                    {
                        jumpAttackType = JumpAttackType.MIDDLE;
                    }

                    if (playerScript.isFever)
                    {
                        playerScript.SetplayerIsAttacking(beCrashObj_1, true);
                    }

                    beCrashObj_1.GetComponent<Monster>().SetBackDirection(Vector3.zero, false, AttackType.JUMP_ATTACK);
                    commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
                    if (CheckCanAttacked(commonMonsterScript))
                    {
                        beCrashObj_1.GetComponent<Monster>().SetBackDirection(Vector3.zero, false, AttackType.JUMP_ATTACK);
                        endDistance = JumpAttakGroundMonsterOffset(hitPosition.z - playerScript.transform.GetChild(0).position.z,
                            beCrashObj_1.GetComponent<Monster>());
                        return endDistance;
                    }

                    // An unattackable curve hit clears the target and falls through to the forward
                    // ray instead of trying later curve rays.
                    CleanTarget();
                    break;

                }

                CleanTarget();
                break;
            }
        }

        // Fallback straight forward ray of fixed length 16. Any hit counts as an UP jump attack.
        jumppingRay.origin = playerScript.transform.GetChild(0).position;
        jumppingRay.direction = playerScript.transform.parent.forward.normalized;
        if (Physics.Raycast(jumppingRay, out hitInfo, jumpForWardAttackMonsterLength, 1 << 21))
        {
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            hitPosition = hitInfo.transform.position;
            jumpAttackType = JumpAttackType.UP;
            if (playerScript.isFever)
            {
                playerScript.SetplayerIsAttacking(beCrashObj_1, true);
            }

            beCrashObj_1.GetComponent<Monster>().SetBackDirection(Vector3.zero, false, AttackType.JUMP_ATTACK);
            commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
            if (!commonMonsterScript.GetIsCanAttackMonster())
            {
                beCrashObj_1 = null;
                return -1f;
            }

            if (CheckCanAttacked(commonMonsterScript))
            {
                beCrashObj_1.GetComponent<Monster>().SetBackDirection(Vector3.zero, false, AttackType.JUMP_ATTACK);
                endDistance = JumpAttakGroundMonsterOffset(hitPosition.z - playerScript.transform.GetChild(0).position.z,
                    beCrashObj_1.GetComponent<Monster>());
                return endDistance;
            }
        }

        return -1f;
    }

    /// <summary>
    /// Looks for flying monsters while in a jump. It casts forward from the player and then from 3
    /// units higher, and returns the first attackable FlyMonster or FerverFlyMonster distance, or
    /// -1.
    /// </summary>
    public float InJumpRayCastCheck()
    {
        SetIsAttack();
        StopCoroutine("DelayCleanTarget");
        CleanTarget();
        rayCastLength = startrayCastLength;
        if (playerScript.isFever)
        {
            rayCastLength = feverConstLength;
        }

        rayJumpingClicleUp.origin = playerScript.transform.position;
        rayJumpingClicleUp.direction = playerScript.transform.forward.normalized;
        hitPosition = Vector3.zero;
        if (Physics.Raycast(rayJumpingClicleUp, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            // Hits on other monster types are ignored, and the target is cleared before the higher
            // ray is tried.
            if (beCrashObj_1.GetComponent<FlyMonster>() != null ||
                beCrashObj_1.GetComponent<FerverFlyMonster>() != null)
            {
                isAttackingJumpTarget = true;
                hitPosition = hitInfo.transform.position;
                if (playerScript.isFever)
                {
                    playerScript.SetplayerIsAttacking(beCrashObj_1, true);
                }

                commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
                if (CheckCanAttacked(commonMonsterScript))
                {
                    endDistance = GetDisTance(hitPosition.z - playerScript.transform.GetChild(0).position.z,
                        beCrashObj_1.GetComponent<Monster>());
                    return endDistance;
                }

                CleanTarget();
            }

            beCrashObj_1 = null;
        }

        rayJumpingClicleUp.origin = playerScript.transform.position +
            playerScript.transform.up.normalized * flyMonsterHeigthDisPlayerCanAttack;
        rayJumpingClicleUp.direction = playerScript.transform.forward.normalized;
        if (Physics.Raycast(rayJumpingClicleUp, out hitInfo, rayCastLength, 1 << 21))
        {
            beCrashObj_1 = hitInfo.transform.parent.gameObject;
            if (beCrashObj_1.GetComponent<FlyMonster>() != null ||
                beCrashObj_1.GetComponent<FerverFlyMonster>() != null)
            {
                hitPosition = hitInfo.transform.position;
                if (playerScript.isFever)
                {
                    playerScript.SetplayerIsAttacking(beCrashObj_1, true);
                }

                commonMonsterScript = beCrashObj_1.GetComponent<Monster>();
                if (CheckCanAttacked(commonMonsterScript))
                {
                    endDistance = GetDisTance(hitPosition.z - playerScript.transform.GetChild(0).position.z,
                        commonMonsterScript);
                    return endDistance;
                }
            }

            beCrashObj_1 = null;
        }

        return -1f;
    }

    /// <summary>
    /// Sets the attack speed and starts JumpCrash by name, so CleanTarget can cancel it.
    /// </summary>
    public void CrashJumpMonster(float time)
    {
        playerScript.jinxSpeedManager.NEWSetAttackMonsterSpeed();
        StartCoroutine("JumpCrash", time);
    }

    /// <summary>
    /// Splits the given time into waits of 50%, 30% and 20%. Example: time 1 gives pauses of 0.5,
    /// 0.3 and 0.2. The monster type is read at the halfway point, and the hit is resolved at the
    /// end.
    /// </summary>
    private IEnumerator JumpCrash(float time)
    {
        playerScript.SetIsSuperJump(isSuperJumpState: false, isSetSpeed: true);
        yield return new WaitForSeconds(time * 0.5f);
        string monsterType = "";
        if (beCrashObj_1 != null && playerScript.isRealLive())
        {
            monsterType = beCrashObj_1.GetComponent<Monster>().GetType().ToString();
        }

        yield return new WaitForSeconds(time * 0.3f);
        // At the 80% mark, a ground target posts the up or down jump-attack notification chosen by
        // jumpAttackType.
        if (beCrashObj_1 != null && playerScript.isRealLive() && GetMonsterIsInGround())
        {
            if (jumpAttackType == JumpAttackType.UP)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_JUMP_UP_ATTACK);
            }
            else if (jumpAttackType == JumpAttackType.MIDDLE)
            {
                if (GetMonsterIsInGround())
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_JUMP_DOWN_ATTACK);
                }
                else
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_JUMP_UP_ATTACK);
                }
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_JUMP_DOWN_ATTACK);
            }
        }

        yield return new WaitForSeconds(time * 0.2f);
        // At the end, flying targets get the up particle and notification for UP or MIDDLE, or a
        // spark for Down. Ground targets get only the up particle for UP or MIDDLE.
        if (beCrashObj_1 != null && playerScript.isRealLive())
        {
            if (!GetMonsterIsInGround())
            {
                if (jumpAttackType == JumpAttackType.MIDDLE || jumpAttackType == JumpAttackType.UP)
                {
                    playerScript.particleActiveManager.CreateattackUpParticle(2f);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_JUMP_UP_ATTACK);
                }
                else
                {
                    if (beCrashObj_1.GetComponent<Monster>().GetType().ToString() == "FlyMonster")
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_JUMP_UP_ATTACK);
                    }

                    playerScript.particleActiveManager.CreateAttackSpark(beCrashObj_1.transform.GetChild(0).position,
                        0.35f, isChangeTimeScaleToSlow: true);
                }
            }
            else if (GetMonsterIsInGround() && (jumpAttackType == JumpAttackType.MIDDLE ||
                jumpAttackType == JumpAttackType.UP))
            {
                playerScript.particleActiveManager.CreateattackUpParticle(2f);
            }
        }

        playerScript.jinxSpeedManager.ReduceAttackMonsterSpeed();
        AttackJumpMonsterDo(monsterType);
    }

    /// <summary>
    /// Only ever sets the flag, never clears it, so one non-empty ray in an AOE is enough.
    /// </summary>
    private void SetIsAoeAttackedMoster()
    {
        if (AOEHits.Length != 0)
        {
            isAoeCanAttackedMonster = true;
        }
    }

    /// <summary>
    /// Damages the first target with kill state 2, then always clears the targets. If the player's
    /// recover index is 3, it replays the player's last operation.
    /// </summary>
    private void AttackJumpMonsterDo(string monsterStr)
    {
        if (beCrashObj_1 != null && playerScript.isRealLive())
        {
            Monster component = beCrashObj_1.GetComponent<Monster>();
            if (playerScript.isFever)
            {
                mAudioService.PlayYinXiao("SFX_F_JumpAttack");
            }

            component.SetMonsterKillState(2);
            component.SetMonsterBlood(true);
            if (component.monsterBlood <= 0f || component.GetType().ToString() == "FlyMonster" ||
                component.GetType().ToString() == "SpecialMonster" || component.GetType().ToString() == "FerverFlyMonster" ||
                ToolScripts.inElectricKnief)
            {
                if (component.GetType().ToString() == "SpecialMonster")
                {
                    component.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, true);
                }
                else
                {
                    if (component.GetType().ToString() == "FlyMonster")
                    {
                        playerScript.AttackFlyMonsterJump();
                    }

                    component.MonsterBackMove(true, MonsterState.DIEBACK);
                }
            }
            else
            {
                component.MonsterBackMove(true, MonsterState.BEATTACKBACK);
            }

            ToolScripts.jinxElectricKnief.CreateLigthing(component);
            StartCoroutine("DelaySetIsAttcaked", beCrashObj_1);
            if (playerScript.isFever)
            {
                playerScript.cameraManager.StartTweenCameraOffset(playerScript.cameraManager.feverOffset, playerScript.cameraManager.tweenCamreaOffsetTime);
                if (!GetMonsterIsInGround())
                {
                    playerScript.AttackFeverFlyMonster();
                }
            }

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_DECLINE_AFTER_ATTACK);
        }

        StopCoroutine("DelayCleanTarget");
        CleanTarget();
        if (playerScript.GetRecoverLastOperateIndex() == 3)
        {
            playerScript.RcoverLastOperate();
        }
    }

    /// <summary>
    /// Area attack. It casts five rays, all starting 4 units behind the player, hits every monster
    /// on layer 21 along them, and chooses slow or normal fever time depending on whether anything
    /// was hit.
    /// </summary>
    public void RayCastImpact()
    {
        SetIsAttack();
        StopCoroutine("DelayCleanTarget");
        CleanTarget();
        rayCastLength = AOERayCastLength;
        float x = PlayerbasicLeftRigthMovement.GetNowRoadIndex() * 3f;
        float x2 = playerScript.transform.localPosition.x;
        float laneOffset = Mathf.Abs(x - x2);
        // Each side ray's length is 22·sin(acos(d/22)) = √(22² − d²), where d is its lateral
        // offset. Every ray therefore ends 22 units from the centre origin. Example: d = 3 gives
        // √475 ≈ 21.8.
        float rightAngle = Mathf.Acos((Player.WIDTH_RIGHT + laneOffset) / rayCastLength);
        float rightMoreAngle = Mathf.Acos((Player.WIDTH_RIGHT * 2f + laneOffset) / rayCastLength);
        float leftAngle = Mathf.Acos((Player.WIDTH_RIGHT - laneOffset) / rayCastLength);
        float leftMoreAngle = Mathf.Acos((Player.WIDTH_RIGHT * 2f - laneOffset) / rayCastLength);
        Transform transform = playerScript.transform;
        Vector3 rhs = new Vector3(0f, 0f, AOELRBackOffset);
        rayRight.origin = transform.GetChild(0).position + transform.right * (Player.WIDTH_RIGHT + laneOffset) + rhs;
        rayRightMore.origin = transform.GetChild(0).position + transform.right * (Player.WIDTH_RIGHT * 2f + laneOffset) + rhs;
        rayRight.direction = (rayRightMore.direction = transform.parent.forward.normalized);
        rayLeft.origin = transform.GetChild(0).position + transform.right * (Player.WIDTH_LEFT - laneOffset) + rhs;
        rayLeftMore.origin = transform.GetChild(0).position + transform.right * (Player.WIDTH_LEFT * 2f - laneOffset) + rhs;
        rayLeftMore.direction = (rayLeft.direction = transform.parent.forward.normalized);
        rayRoll.origin = transform.GetChild(0).position + rhs;
        rayRoll.direction = transform.parent.forward.normalized;
        aoeAttackKnief = true;
        BeAoeAttackMonster = new List<Monster>();
        isAoeCanAttackedMonster = false;
        // The same steps repeat for each ray: collect knife targets, latch the hit flag, then
        // start a separate AttackAllHits coroutine on that ray's hits.
        AOEHits = Physics.RaycastAll(rayRoll, rayCastLength, 1 << 21);
        TrySetisPerfect();
        SetKniefAoeMonster(AOEHits);
        SetIsAoeAttackedMoster();
        StartCoroutine(AttackAllHits(AOEHits));
        AOEHits = Physics.RaycastAll(rayLeft, rayCastLength * Mathf.Sin(leftAngle), 1 << 21);
        TrySetisPerfect();
        SetKniefAoeMonster(AOEHits);
        SetIsAoeAttackedMoster();
        StartCoroutine(AttackAllHits(AOEHits));
        AOEHits = Physics.RaycastAll(rayRight, rayCastLength * Mathf.Sin(rightAngle), 1 << 21);
        TrySetisPerfect();
        SetKniefAoeMonster(AOEHits);
        SetIsAoeAttackedMoster();
        StartCoroutine(AttackAllHits(AOEHits));
        AOEHits = Physics.RaycastAll(rayLeftMore, rayCastLength * Mathf.Sin(leftMoreAngle), 1 << 21);
        TrySetisPerfect();
        SetKniefAoeMonster(AOEHits);
        SetIsAoeAttackedMoster();
        StartCoroutine(AttackAllHits(AOEHits));
        AOEHits = Physics.RaycastAll(rayRightMore, rayCastLength * Mathf.Sin(rightMoreAngle), 1 << 21);
        TrySetisPerfect();
        SetKniefAoeMonster(AOEHits);
        SetIsAoeAttackedMoster();
        StartCoroutine(AttackAllHits(AOEHits));
        // Creates lightning once per distinct collected monster, after all five rays have been
        // gathered.
        if (aoeAttackKnief && BeAoeAttackMonster != null)
        {
            for (int i = 0; i < BeAoeAttackMonster.Count; i++)
            {
                ToolScripts.jinxElectricKnief.CreateLigthing(BeAoeAttackMonster[i]);
            }

            aoeAttackKnief = false;
        }

        // With any hit, AOE storage ends normally and time slows. Otherwise it ends immediately
        // and time returns to normal.
        if (isAoeCanAttackedMonster)
        {
            playerScript.feverModeManager.feverStorageInput.EndAoeStorage();
            playerScript.feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
            isAoeCanAttackedMonster = false;
        }
        else
        {
            playerScript.feverModeManager.feverStorageInput.EndAoeStorageImmediately();
            playerScript.feverModeManager.feverTimeScaleManager.SetTimeScaleToNormal(AttackType.AOE);
        }
    }

    /// <summary>
    /// Iterates the AOEHits field, which RayCastImpact also passes as the argument. It adds each
    /// non-special monster once, using a linear membership search.
    /// </summary>
    private void SetKniefAoeMonster(RaycastHit[] aoeRollHits)
    {
        for (int i = 0; i < AOEHits.Length; i++)
        {
            if (BeAoeAttackMonster == null)
            {
                if (!AOEHits[i].transform.parent.GetComponent<Monster>().isSpecialMonster)
                {
                    BeAoeAttackMonster.Add(AOEHits[i].transform.parent.GetComponent<Monster>());
                }
            }
            else if (!GetMonsterInAoeKniefMonster(AOEHits[i].transform.parent.GetComponent<Monster>()) && !AOEHits[i].transform.parent.GetComponent<Monster>().isSpecialMonster)
            {
                BeAoeAttackMonster.Add(AOEHits[i].transform.parent.GetComponent<Monster>());
            }
        }
    }

    private bool GetMonsterInAoeKniefMonster(Monster _findmonster)
    {
        for (int i = 0; i < BeAoeAttackMonster.Count; i++)
        {
            if (BeAoeAttackMonster[i] == _findmonster)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Marks every hit monster as not attackable right away, so other checks reject them during the
    /// short wait. After the wait, each one gets its own AttackImpactMoster. An empty hit array
    /// only assigns AOTNiuBi.
    /// </summary>
    private IEnumerator AttackAllHits(RaycastHit[] rollHits, float time = 0.02f)
    {
        for (int j = 0; j < rollHits.Length; j++)
        {
            Monster component = rollHits[j].transform.parent.GetComponent<Monster>();
            if (!(component == null))
            {
                component.canAttackedByPlayer = false;
            }
        }

        yield return new WaitForSeconds(time);
        if (rollHits.Length != 0)
        {
            for (int i = 0; i < rollHits.Length; i++)
            {
                Monster component2 = rollHits[i].transform.parent.GetComponent<Monster>();
                if (!(component2 == null))
                {
                    StartCoroutine(AttackImpactMoster(component2, time));
                }
            }
        }
        else
        {
            playerScript.AOTNiuBi = FaLaoHuHang.JiaFaLao(21);
        }
    }

    /// <summary>
    /// Pushes the monster away from the player, waits, and makes it attackable again. It then
    /// damages the monster with kill state 4 as a perfect attack, unless the monster is currently a
    /// stored target of another attack.
    /// </summary>
    private IEnumerator AttackImpactMoster(Monster mosterScript, float time)
    {
        mosterScript.SetBackDirection(mosterScript.transform.GetChild(0).position - playerScript.transform.position, false, AttackType.NONE);
        yield return new WaitForSeconds(time);
        mosterScript.canAttackedByPlayer = true;
        if (CheckCanAttacked(mosterScript) && !CheckISAttackedByOtherOperate(mosterScript))
        {
            mosterScript.SetIsPerfectAttack(true);
            playerScript.particleActiveManager.CreateAttackSpark(mosterScript.transform.GetChild(0).position, 1.5f);
            mosterScript.SetMonsterKillState(4);
            mosterScript.SetMonsterBlood(true);
            if (mosterScript.monsterBlood <= 0f || mosterScript.GetType().ToString() == "FlyMonster" ||
                mosterScript.GetType().ToString() == "SpecialMonster" || mosterScript.GetType().ToString() == "FerverFlyMonster" ||
                ToolScripts.inElectricKnief)
            {
                if (mosterScript.GetType().ToString() == "SpecialMonster")
                {
                    mosterScript.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, true);
                }
                else
                {
                    mosterScript.MonsterBackMove(true, MonsterState.DIEBACK);
                }
            }
            else
            {
                mosterScript.MonsterBackMove(true, MonsterState.BEATTACKBACK);
            }
        }

        playerScript.AOTNiuBi = FaLaoHuHang.JiaFaLao(29);
    }

    /// <summary>
    /// Casts one ROAD_WIDTH-long ray on layer 25 to the left, from the centre of the lane the
    /// player is fixed to. On a hit it snaps lateral movement to that lane and returns the wall
    /// object, or returns null.
    /// </summary>
    public GameObject GetLeftWall(float newZ = -1f)
    {
        GameObject result = null;
        rayWallCheck.direction = transform.right.normalized * -1f;
        int value;
        if (playerScript.isFever)
        {
            // In fever, the lane index is computed with 4000 removed from x, and the same 4000 is
            // added back to the ray origin.
            value = PlayerbasicLeftRigthMovement.GetFixIndex(base.transform.GetChild(0).position.x - 4000f);
            rayWallCheck.origin = new Vector3((float)value * Player.ROAD_WIDTH + 4000f, base.transform.GetChild(0).position.y,
                base.transform.GetChild(0).position.z);
        }
        else
        {
            playerScript.basicMovement.GetCurrentGroundLevel();
            float rayY;
            // The ray starts at child 0's height. When falling and at least 2 above ground, it
            // starts 3.5 lower, and it is pushed 1.5 forward.
            if (playerScript.basicMovement.GetVelocityY() > 0f)
            {
                rayY = base.transform.GetChild(0).position.y;
            }
            else if (playerScript.basicMovement.GetVelocityY() < 0f &&
                base.transform.GetChild(0).position.y - playerScript.basicMovement.GetCurrentGroundLevel() >= 2f)
            {
                rayY = base.transform.GetChild(0).position.y - 3.5f;
            }
            else
            {
                rayY = base.transform.GetChild(0).position.y;
            }

            value = PlayerbasicLeftRigthMovement.GetFixIndex(base.transform.GetChild(0).position.x);
            rayWallCheck.origin = new Vector3((float)value * Player.ROAD_WIDTH, rayY, base.transform.GetChild(0).position.z + 1.5f);
        }

        float checkDistance = Player.ROAD_WIDTH;
        // A given z replaces the origin z (plus 1) and moves the origin 1 unit right, toward the
        // lane interior.
        if (newZ != -1f)
        {
            rayWallCheck.origin = new Vector3(rayWallCheck.origin.x + 1f, rayWallCheck.origin.y, newZ + 1f);
        }

        if (Physics.Raycast(rayWallCheck, out var hitInfo, checkDistance, 1 << 25))
        {
            result = hitInfo.transform.gameObject;
            PlayerbasicLeftRigthMovement.SetEnd((float)value * Player.ROAD_WIDTH);
            PlayerbasicLeftRigthMovement.SetCurrentLeftRigthIndex(value);
        }

        return result;
    }

    /// <summary>
    /// Mirror of GetLeftWall that casts to the right. With a given z, the origin moves 1 unit left.
    /// </summary>
    public GameObject GetRightWall(float newZ = -1f)
    {
        GameObject result = null;
        int value;
        if (playerScript.isFever)
        {
            value = PlayerbasicLeftRigthMovement.GetFixIndex(base.transform.GetChild(0).position.x - 4000f);
            rayWallCheck.origin = new Vector3((float)value * Player.ROAD_WIDTH + 4000f, base.transform.GetChild(0).position.y,
                base.transform.GetChild(0).position.z);
        }
        else
        {
            float y;
            if (playerScript.basicMovement.GetVelocityY() > 0f)
            {
                y = base.transform.GetChild(0).position.y;
            }
            else if (playerScript.basicMovement.GetVelocityY() < 0f &&
                base.transform.GetChild(0).position.y - playerScript.basicMovement.GetCurrentGroundLevel() >= 2f)
            {
                y = base.transform.GetChild(0).position.y - 3.5f;
            }
            else
            {
                y = base.transform.GetChild(0).position.y;
            }

            value = PlayerbasicLeftRigthMovement.GetFixIndex(base.transform.GetChild(0).position.x);
            rayWallCheck.origin = new Vector3((float)value * Player.ROAD_WIDTH, y, base.transform.GetChild(0).position.z + 1.5f);
        }

        rayWallCheck.direction = transform.right.normalized;
        float checkDistance = Player.ROAD_WIDTH;
        if (newZ != -1f)
        {
            rayWallCheck.origin = new Vector3(rayWallCheck.origin.x - 1f, rayWallCheck.origin.y, newZ + 1f);
        }

        if (Physics.Raycast(rayWallCheck, out var hitInfo, checkDistance, 1 << 25))
        {
            result = hitInfo.transform.gameObject;
            PlayerbasicLeftRigthMovement.SetEnd((float)value * Player.ROAD_WIDTH);
            PlayerbasicLeftRigthMovement.SetCurrentLeftRigthIndex(value);
        }

        return result;
    }

    /// <summary>
    /// Both constants are 20, so the result is 20 with or without fever.
    /// </summary>
    public float GetNormalMonsterLength()
    {
        float result = BaseRayCastLength;
        if (playerScript.isFever)
        {
            result = feverConstLength;
        }

        return result;
    }

    /// <summary>
    /// In fever, trims 0.3 from a positive roll distance for non-FerverFlyMonster types if it stays
    /// positive. Example: 2 becomes 1.7.
    /// </summary>
    public float GetRollAttackZOffset(float distance, Monster monsterDis)
    {
        string monsterType = monsterDis.GetType().ToString();
        if (distance > 0f && playerScript.isFever && distance - feverRollAttackZOffset > 0f &&
            monsterType != "FerverFlyMonster")
        {
            distance -= feverRollAttackZOffset;
        }

        return distance;
    }

    /// <summary>
    /// In fever, trims 2.4 for ground types or 4.5 for FerverFlyMonster, only if the result stays
    /// positive. Example: 6 becomes 3.6 on a ground monster and 1.5 on a FerverFlyMonster. 2 on a
    /// ground monster stays 2.
    /// </summary>
    public float GetDisTance(float distance, Monster monsterDis)
    {
        if (distance > 0f && playerScript.isFever)
        {
            string monsterType = monsterDis.GetType().ToString();
            if (distance - feverAttackZOffset > 0f && monsterType != "FerverFlyMonster")
            {
                distance -= feverAttackZOffset;
            }

            if (distance - feverAttackFlyZOffset > 0f && monsterType == "FerverFlyMonster")
            {
                distance -= feverAttackFlyZOffset;
            }
        }

        return distance;
    }

    /// <summary>
    /// True when the monster is one of the currently stored targets. The AOE path uses this to skip
    /// monsters already claimed by another attack.
    /// </summary>
    private bool CheckISAttackedByOtherOperate(Monster _monsterScript)
    {
        if (beCrashObj_1 == _monsterScript.gameObject || beCrashObj_2 == _monsterScript.gameObject)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rejects monsters that are running, scared, already dying back, or flagged not attackable by
    /// the player.
    /// </summary>
    private bool CheckCanAttacked(Monster _monsterScript)
    {
        if (_monsterScript.mosterState != MonsterState.SCARERUN && _monsterScript.mosterState != MonsterState.DIEBACK &&
            _monsterScript.mosterState != MonsterState.SCAREBACK && _monsterScript.mosterState != MonsterState.RUN &&
            _monsterScript.mosterState != MonsterState.RUNCALLUP && _monsterScript.canAttackedByPlayer)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Immediate cleanup. It stops climbing only if a target was stored, cancels both pending crash
    /// coroutines by name so no delayed hit lands, and normalizes the time scale.
    /// </summary>
    public void CleanTarget()
    {
        if (CheckHasTarget())
        {
            playerScript.basicMovement.StopClimb();
        }

        isAttackingJumpTarget = false;
        StopCoroutine("JumpCrash");
        StopCoroutine("DelayCrush");
        beCrashObj_1 = null;
        beCrashObj_2 = null;
        AOEHits = null;
        playerScript.normalAttackTimeScaleManerger.NormalizedTimeScale();
    }

    /// <summary>
    /// In fever, removes the player's attacking mark from the current targets before a new check
    /// replaces them.
    /// </summary>
    public void SetIsAttack()
    {
        if (playerScript.isFever)
        {
            if (beCrashObj_1 != null)
            {
                playerScript.SetplayerIsAttacking(beCrashObj_1, false);
            }

            if (beCrashObj_2 != null)
            {
                playerScript.SetplayerIsAttacking(beCrashObj_2, false);
            }
        }
    }

    /// <summary>
    /// Treats the jump as a parabola of height h and duration T: gravity g = −2h/T² and launch
    /// speed v0 = 2h/T. The ray points along forward·speed plus up·(v0 + g·T·rate). Example: h 4
    /// and T 1 give g −8 and v0 8. Rate 0.8 gives 1.6 upward, and rate 1.6 gives −4.8, plus 5
    /// because rate exceeds 1.5, so 0.2.
    /// </summary>
    private Ray GetRayByTimeCurve(float timeRate, float jumpHeigth, float jumpTime)
    {
        Ray result = default(Ray);
        float gravity = -2f * jumpHeigth / (jumpTime * jumpTime);
        float launchSpeed = (0f - gravity) * jumpTime;
        float speed = playerScript.basicMovement.roadFollower.speed;
        result.origin = playerScript.transform.GetChild(0).position;
        if (timeRate > 1.5f)
        {
            result.direction = (playerScript.transform.parent.forward * speed + playerScript.transform.parent.up *
                (launchSpeed + gravity * jumpTime * timeRate + 5f)).normalized;
        }
        else
        {
            result.direction = (playerScript.transform.parent.forward * speed + playerScript.transform.parent.up *
                (launchSpeed + gravity * jumpTime * timeRate)).normalized;
        }

        return result;
    }

    /// <summary>
    /// Passes the flag to each stored target's perfect-attack setting. The default of false clears
    /// it.
    /// </summary>
    public void TrySetisPerfect(bool isForceTrue = false)
    {
        if (beCrashObj_1 != null)
        {
            beCrashObj_1.GetComponent<Monster>().SetIsPerfectAttack(isForceTrue);
        }

        if (beCrashObj_2 != null)
        {
            beCrashObj_2.GetComponent<Monster>().SetIsPerfectAttack(isForceTrue);
        }
    }

    public bool CheckObjIsBeattack(GameObject obj)
    {
        if (beCrashObj_1 == obj || beCrashObj_2 == obj)
        {
            return true;
        }

        return false;
    }

    public bool CheckHasTarget()
    {
        if (beCrashObj_1 != null || beCrashObj_2 != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the monster's knock-back for this attack type, using a zero direction with ROLL_ATTACK
    /// for SpecialMonster. Returns the monster root's z in the player's local space.
    /// </summary>
    private float ReadAttackAndGetPlayerWithTargetDistance(Monster TargetMonster, AttackType CurAttackType)
    {
        if (TargetMonster.GetType().ToString() == "SpecialMonster")
        {
            TargetMonster.SetBackDirection(Vector3.zero, true, AttackType.ROLL_ATTACK);
        }
        else
        {
            TargetMonster.SetBackDirection(TargetMonster.transform.GetChild(0).position - playerScript.transform.position, true, CurAttackType);
        }

        return playerScript.transform.InverseTransformPoint(TargetMonster.transform.position).z;
    }
}
