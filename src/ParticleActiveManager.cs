/*
 * Spawns pooled visual effects and places them around the player, around monsters and on UI
 * transforms, for attacks, pickups, hits, fever transitions, climbing and buffs. Each spawning
 * method picks a prefab path, often from fever state, special-event time or the configured
 * DaoGuang prefab. It asks ObjectPool.DefaultObjectPool for an instance, then in the callback
 * parents and positions it and usually schedules its return; many also post Notify_Hit_Monster and
 * request a screen shake. Start must run first, because it resolves DaoGuangConfig, which the
 * attack, spark, AOE, tread and forward-attack paths read. Start also points fields at a shared
 * inactive nullObj sentinel that later checks compare against. Long-lived effects stay in fields
 * until a matching ReCycle, Hide, Kill or Return call hands them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour, it must sit on a GameObject for Start and the coroutines to run. Unity
/// stops its StartCoroutine work when that object is disabled.
/// </summary>
public class ParticleActiveManager : MonoBehaviour
{
    /// <summary>
    /// Latest DaoGuang instance from the left or right slash. DelayShowParticle reads this field
    /// when it resumes, so it toggles whichever instance is stored at that moment.
    /// </summary>
    private GameObject attack;

    /// <summary>
    /// Latest spark from CreateAttackSpark. Each delayed pool return receives the reference as it
    /// was when the return was scheduled, so overwriting the field does not cancel an earlier
    /// return.
    /// </summary>
    private GameObject baodian1;

    /// <summary>
    /// Kept so ReSetSlopeParticle can hand the previous jump feedback back before a new one is
    /// requested.
    /// </summary>
    private GameObject feedBackOfJump;

    private GameObject slopeAOE;

    private GameObject getHurt;

    /// <summary>
    /// Returned early by RecyclgetHurtCover before each new cover, so a fresh hit cuts the previous
    /// cover short instead of stacking with it.
    /// </summary>
    private GameObject getHurtCover;

    /// <summary>
    /// Inactive object created in Start that marks "nothing held". Several methods compare fields
    /// with == nullObj rather than null, so those fields must be set back to it, not to null, when
    /// emptied.
    /// </summary>
    private GameObject nullObj;

    /// <summary>
    /// Fever entry effect. SetMonsterBackParent detaches it one second after spawn, and
    /// RecycleFeverInParticle returns it.
    /// </summary>
    private GameObject monsterBack;

    private GameObject monsterDieFront;

    private GameObject monsterElectricDie;

    private GameObject hugeMonsterDie;

    private GameObject juesehuixue;

    /// <summary>
    /// Single held shield-hit effect; RecyclSheildHurt returns it and resets it to nullObj before
    /// each new hit.
    /// </summary>
    private GameObject SheildHurt;

    private GameObject suduxian;

    private GameObject SpeedModleEffect;

    private GameObject playerPickEnergy;

    private GameObject treadHead;

    private GameObject addEnergyByKill;

    private GameObject energyChangeParticles;

    private GameObject feverEixtHalf;

    private GameObject feverEixtfinal;

    private GameObject speedLine;

    /// <summary>
    /// Has no timed return; ReturnFeverSpeedLineParticle hands it back explicitly.
    /// </summary>
    private GameObject feverBlankPoint;

    private GameObject climb;

    private GameObject climbChangeRoad;

    private GameObject rebirthAoe;

    /// <summary>
    /// Held with no timed return until ReturnRebirthParticle schedules one.
    /// </summary>
    private GameObject rebirth;

    /// <summary>
    /// The shield fields below hold looping effects until their ReCycle methods return them. Each
    /// field holds one instance, so pair every Play call with its ReCycle call.
    /// </summary>
    private GameObject shield;

    private GameObject PreGameToolShield;

    private GameObject PreGameToolShield2;

    private GameObject xiaoHudun;

    private GameObject electricle;

    private GameObject pickUpTool;

    private GameObject getDiamodeParticle;

    private GameObject fallDownDust;

    private GameObject attackUp;

    private GameObject rollAttackParticle;

    private GameObject feverJumpLast;

    private GameObject quasavikParticle;

    private GameObject unlockFunctionParticle;

    private GameObject getCoin;

    private GameObject getHuoWen;

    private GameObject getQianDai;

    private GameObject feverjinru;

    private GameObject juesedengqiang;

    private GameObject cross_checkPoint;

    private GameObject forwardAttack;

    /// <summary>
    /// Counts suduxian instances treated as live. The spawn callback raises it and RecycleSuduxian
    /// lowers it after the same time the pool holds the object; SuduxianParticleMaxCount caps it.
    /// </summary>
    private int SuduxianParticleCurrectCount;

    /// <summary>
    /// Same bookkeeping for SpeedModleEffect, lowered by RecycleSuduEffect 0.1 s before the
    /// instance's own return.
    /// </summary>
    private int SpeedModleEffectCurrectCount;

    /// <summary>
    /// Chosen in Start from a try weapon, the default ZuoLuo or the equipped DaoGuang id. Its
    /// DaoGuangPrefab names both the folder and the file stem of every non-fever, non-event
    /// DaoGuang effect.
    /// </summary>
    private ZuoLuoDaoGuangConfig DaoGuangConfig;

    private GameObject _gobjHuGanPartical;

    private GameObject GetBluXinPianTeXiao;

    /// <summary>
    /// Created once under the player root; later calls only toggle it and its children.
    /// </summary>
    private GameObject ShowRandomPartical;

    /// <summary>
    /// The JinShen, ZiDongDaGuai and BianDaPartical fields use null, not nullObj, as their empty
    /// marker. Show fetches only while the field is null, and Hide sets it back to null.
    /// </summary>
    private GameObject JinShen1;

    private GameObject JinShen2;

    private GameObject JinShen3;

    private GameObject ZiDongDaGuai;

    private GameObject BianDaPartical;

    /// <summary>
    /// Once three suduxian instances are counted, further calls return without spawning until a
    /// countdown ends.
    /// </summary>
    private int SuduxianParticleMaxCount = 3;

    /// <summary>
    /// Only one SpeedModleEffect is counted at a time; calls made while one is counted do nothing.
    /// </summary>
    private int SpeedModleEffectMaxCount = 1;

    /// <summary>
    /// Appended as "-" + value to prefab paths when the configured DaoGuang id is
    /// DaoGuang_Default_C. Start replaces this initial value with the value from the ZuoLuo data
    /// service.
    /// </summary>
    private string DefaultBaiDaoGuang = "hong";

    private string DaoGuangattackEffectType = "";

    /// <summary>
    /// Default local position of the attack's first child for sideways slashes when no per-prefab
    /// control applies. The hand-made mirror negates x, giving (0.5, 0, 0).
    /// </summary>
    private Vector3 DaoGuangTongYongPos = new Vector3(-0.5f, 0f, 0f);

    /// <summary>
    /// Default local Euler angles of that child. The hand-made mirror turns (x, y, z) into (x, -y,
    /// jiaodu - z), so (0, 0, 15) becomes (0, 0, 165).
    /// </summary>
    private Vector3 DaoGuangTongYonglocalEulerAngles = new Vector3(0f, 0f, 15f);

    /// <summary>
    /// Mirrored z rotations are computed as 180 minus z. This flips a slash to the other side
    /// without using a negative scale.
    /// </summary>
    private float jiaodu = 180f;

    /// <summary>
    /// Upward-slash defaults. Mirrored by hand they become position (0, 0.5, 0), since x is already
    /// 0, and angles (-31.5, 10, 310).
    /// </summary>
    private Vector3 DaoGuangTongYongUpPos = new Vector3(0f, 0.5f, 0f);

    private Vector3 DaoGuangTongYongUplocalEulerAngles = new Vector3(-31.5f, -10f, -130f);

    /// <summary>
    /// Downward-slash defaults. Mirrored by hand they become position (-0.5, 0.5, 0) and angles
    /// (-30, -10, 45), since 180 - 135 = 45.
    /// </summary>
    private Vector3 DaoGuangTongYongDownPos = new Vector3(0.5f, 0.5f, 0f);

    private Vector3 DaoGuangTongYongDownlocalEulerAngles = new Vector3(-30f, 10f, 135f);

    /// <summary>
    /// These properties resolve their service through the factory on every access instead of
    /// caching it.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    /// <summary>
    /// Read fresh each time, so the CHUNJIE checks in Start and CreateGetHuoDongBiParticle see the
    /// mode current at that call.
    /// </summary>
    private GAMEPLAYMODE CurPlayMode => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();

    private GameBattleMode CurBattleModel => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();

    /// <summary>
    /// Start is the one place in this class that assigns DaoGuangConfig, so no DaoGuang-based spawn
    /// may run before it. It also seeds the sentinel fields.
    /// </summary>
    private void Start()
    {
        // new GameObject() adds an empty object to the active scene. Turning it off keeps it out
        // of play while it serves as the marker.
        nullObj = new GameObject();
        nullObj.gameObject.SetActive(value: false);
        // Fields later tested with == nullObj or passed to the pool start out pointing at the
        // sentinel. GameObject fields not assigned here start as null.
        attack = nullObj;
        feedBackOfJump = nullObj;
        slopeAOE = nullObj;
        getHurt = nullObj;
        getHurtCover = nullObj;
        monsterBack = nullObj;
        monsterDieFront = nullObj;
        treadHead = nullObj;
        addEnergyByKill = nullObj;
        energyChangeParticles = nullObj;
        SpeedModleEffect = nullObj;
        climb = nullObj;
        forwardAttack = nullObj;
        attackUp = nullObj;
        quasavikParticle = nullObj;
        baodian1 = nullObj;
        fallDownDust = nullObj;
        monsterElectricDie = nullObj;
        hugeMonsterDie = nullObj;
        juesehuixue = nullObj;
        SheildHurt = nullObj;
        suduxian = nullObj;
        climbChangeRoad = nullObj;
        rebirthAoe = nullObj;
        shield = nullObj;
        PreGameToolShield = nullObj;
        xiaoHudun = nullObj;
        electricle = nullObj;
        pickUpTool = nullObj;
        feverjinru = nullObj;
        PreGameToolShield2 = nullObj;
        _gobjHuGanPartical = nullObj;
        rollAttackParticle = nullObj;
        speedLine = nullObj;
        // Replaces the "hong" initializer with the service's value before any attack builds a
        // suffix from it.
        DefaultBaiDaoGuang = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultBaiDaoGuang();
        ZuoLuoData zuoLuoData;
        IHuoDongInGameConfig huoDongInGameConfig = null;
        // Set when a try weapon is in use. It then forces DaoGuangConfig to come from that weapon
        // even if the user has a DaoGuang equipped.
        bool flag = false;
        // Only the two CHUNJIE modes look up an event config. The switch maps the battle mode to
        // the matching config on ingamedatamanager; any other battle mode leaves it null.
        if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            // Casting to bool uses UnityEngine.Object's existence check, so a missing or destroyed
            // player skips the lookup and keeps the config null.
            if ((bool)Player.sharedPlayer())
            {
                huoDongInGameConfig = CurBattleModel switch
                {
                    GameBattleMode.BaZi => Player.sharedPlayer().ingamedatamanager.mDaBaInGameConfig,
                    GameBattleMode.WenHaoXiangZi => Player.sharedPlayer().ingamedatamanager.mWenHaoXiangZiInGameConfig,
                    GameBattleMode.BuLang => Player.sharedPlayer().ingamedatamanager.mBuLangInGameConfig,
                    GameBattleMode.GoodBadBuLang => Player.sharedPlayer().ingamedatamanager.mGoodBadBuLangInGameConfig,
                    GameBattleMode.WuSuoPu => Player.sharedPlayer().ingamedatamanager.mWuSuoPuInGameConfig,
                    _ => null,
                };
            }
        }
        // A try weapon applies only when an event config exists and the statistics service says
        // the current event battle is on try. The weapon id from the config then selects the
        // ZuoLuo data.
        if (huoDongInGameConfig != null && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry())
        {
            int tryWeapon = huoDongInGameConfig.GetTryWeapon();
            zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(tryWeapon);
            flag = true;
        }
        else
        {
            // Without a try weapon, the default ZuoLuo supplies the fallback DaoGuangConfig used
            // below.
            zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
        }
        string curEquipDaoGuang = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetCurEquipDaoGuang(0);
        string jinxUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Falls back to the ZuoLuo's own config when a try weapon is active, nothing is equipped,
        // or the user id is empty or "-1". The early return skips the equipped-id lookup.
        if (flag || string.IsNullOrEmpty(curEquipDaoGuang) || string.IsNullOrEmpty(jinxUserId) || "-1".Equals(jinxUserId))
        {
            DaoGuangConfig = zuoLuoData.DaoGuangConfig;
            return;
        }
        // The stored equipped value goes through FaLaoHuHang.JieFaLaoZi, then every occurrence of
        // the user id is removed. The remaining text is the id passed to GetDaoGuangConfig.
        curEquipDaoGuang = FaLaoHuHang.JieFaLaoZi(curEquipDaoGuang).Replace(jinxUserId, "");
        Debug.Log("curDaoGuangId===" + curEquipDaoGuang);
        DaoGuangConfig = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDaoGuangConfig(curEquipDaoGuang);
    }

    /// <summary>
    /// Fetches the current DaoGuang prefab and lays it out as a left slash. time is the delay
    /// before the instance returns to the pool, 2 s by default.
    /// </summary>
    public void CreateAttackToLeftParticle(float time = 2f)
    {
        GetDaoGuangPerfeb(delegate(GameObject gameobject)
        {
            attack = gameobject;
            bool needControl = false;
            bool useMianBan = false;
            // Both components are optional on the prefab. Without DaoGuangVectorControl, the
            // shared DaoGuangTongYong values are used.
            DaoGuangVectorControl vectorControl = attack.GetComponent<DaoGuangVectorControl>();
            DaoGuangShowPrefeb showPrefeb = attack.GetComponent<DaoGuangShowPrefeb>();
            if (showPrefeb != null)
            {
                showPrefeb.SetNeedShowPrefeb(DaoGuangType.left);
            }
            // Fever ignores per-prefab controls: it slows time, ends storage input, restarts the
            // effect through DelayShowParticle, and gives the child a fixed 23-degree z tilt at
            // its origin.
            if (Player.sharedPlayer().isFever)
            {
                Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
                Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
                // Stopping by name first cancels a toggle still pending from an earlier attack, so
                // only one DelayShowParticle runs. A string StopCoroutine only matches coroutines
                // started by name, as here.
                StopCoroutine("DelayShowParticle");
                StartCoroutine("DelayShowParticle");
                attack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                attack.transform.localScale = Vector3.one;
                attack.transform.GetChild(0).localEulerAngles = new Vector3(0f, 0f, 23f);
                attack.transform.GetChild(0).localPosition = new Vector3(0f, 0f, 0f);
            }
            else
            {
                attack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                if (vectorControl != null)
                {
                    needControl = vectorControl.isNeedControlLeft();
                    useMianBan = vectorControl.isUesrMianBan();
                }
                // The control's own angles and position are used only when both the useMianBan
                // flag and the left-control flag are true. Every other combination, including a
                // missing control, uses the shared defaults.
                if (useMianBan)
                {
                    if (!needControl)
                    {
                        attack.transform.localScale = Vector3.one;
                        attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                        attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
                    }
                    else
                    {
                        DaoGuangType eDaoGuang = DaoGuangType.left;
                        attack.transform.localScale = Vector3.one;
                        attack.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang);
                        attack.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang);
                    }
                }
                else
                {
                    attack.transform.localScale = Vector3.one;
                    attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                    attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
                }
            }
            // The root is placed after the child setup. A monster on the ground keeps the root at
            // the anchor's origin with no tilt; otherwise the root is lifted 1.8 units and pitched
            // -10 degrees about x.
            if (Player.sharedPlayer().rayCastManager.GetMonsterIsInGround())
            {
                attack.transform.localPosition = new Vector3(0f, 0f, 0f);
                attack.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                attack.transform.localPosition = new Vector3(0f, 1.8f, 0f);
                attack.transform.localEulerAngles = new Vector3(-10f, 0f, 0f);
            }
            // After scheduling the return, it announces the hit to Notify_Hit_Monster listeners
            // and requests a LeftAttact screen shake.
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(attack, time);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.LeftAttact);
        });
    }

    /// <summary>
    /// Mirror of the left slash, built in one of two ways chosen by DaoGuangMode. JingXiangScale
    /// flips the root with scale (-1, 1, 1) and reuses the left-side child values. Other modes keep
    /// the scale and rewrite the child's angles as (x, -y, 180 - z) and its position as (-x, y, z).
    /// </summary>
    public void CreateAttackToRightParticle(float time = 2f)
    {
        GetDaoGuangPerfeb(delegate(GameObject gameobject)
        {
            attack = gameobject;
            bool needControl = false;
            bool useMianBan = false;
            // Defaults to JingXiangScale, so prefabs without a DaoGuangVectorControl are mirrored
            // by scale.
            DaoGuangMode daoGuangMode = DaoGuangMode.JingXiangScale;
            DaoGuangVectorControl vectorControl = attack.GetComponent<DaoGuangVectorControl>();
            DaoGuangShowPrefeb showPrefeb = attack.GetComponent<DaoGuangShowPrefeb>();
            if (showPrefeb != null)
            {
                showPrefeb.SetNeedShowPrefeb(DaoGuangType.Right);
            }
            if (Player.sharedPlayer().isFever)
            {
                Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
                Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
                StopCoroutine("DelayShowParticle");
                StartCoroutine("DelayShowParticle");
                attack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                // The fever right slash is the fever left slash flipped by negative x scale.
                attack.transform.localScale = new Vector3(-1f, 1f, 1f);
                attack.transform.GetChild(0).localEulerAngles = new Vector3(0f, 0f, 23f);
                attack.transform.GetChild(0).localPosition = new Vector3(0f, 0f, 0f);
            }
            else
            {
                attack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                if (vectorControl != null)
                {
                    needControl = vectorControl.isNeedControlLeft();
                    daoGuangMode = vectorControl.GetCurDaoGuangMode();
                    useMianBan = vectorControl.isUesrMianBan();
                }
                if (daoGuangMode == DaoGuangMode.JingXiangScale)
                {
                    if (!useMianBan)
                    {
                        attack.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                        attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
                    }
                    else if (!needControl)
                    {
                        attack.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                        attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
                    }
                    else
                    {
                        DaoGuangType eDaoGuang = DaoGuangType.left;
                        attack.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attack.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang);
                        attack.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang);
                    }
                }
                else if (!useMianBan)
                {
                    attack.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYonglocalEulerAngles.x, 0f - DaoGuangTongYonglocalEulerAngles.y, jiaodu - DaoGuangTongYonglocalEulerAngles.z);
                    attack.transform.GetChild(0).localPosition = new Vector3(0f - DaoGuangTongYongPos.x, DaoGuangTongYongPos.y, DaoGuangTongYongPos.z);
                }
                else if (!needControl)
                {
                    attack.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYonglocalEulerAngles.x, 0f - DaoGuangTongYonglocalEulerAngles.y, jiaodu - DaoGuangTongYonglocalEulerAngles.z);
                    attack.transform.GetChild(0).localPosition = new Vector3(0f - DaoGuangTongYongPos.x, DaoGuangTongYongPos.y, DaoGuangTongYongPos.z);
                }
                else
                {
                    // The control's values are applied as returned, without the hand mirroring
                    // used by the default branches.
                    DaoGuangType eDaoGuang2 = DaoGuangType.left;
                    attack.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang2);
                    attack.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang2);
                }
            }
            // Same ground and air placement of the root as the left slash.
            if (Player.sharedPlayer().rayCastManager.GetMonsterIsInGround())
            {
                attack.transform.localPosition = new Vector3(0f, 0f, 0f);
                attack.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                attack.transform.localPosition = new Vector3(0f, 1.8f, 0f);
                attack.transform.localEulerAngles = new Vector3(-10f, 0f, 0f);
            }
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(attack, time);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            // Requests the RightAttact screen shake variant.
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.RightAttact);
        });
    }

    /// <summary>
    /// Upward slash whose side comes from the animation's handedness. The left hand shows RightUp
    /// with unmirrored up defaults; the right hand shows LeftUp and mirrors like
    /// CreateAttackToRightParticle, using the isNeedControlLeftUp query.
    /// </summary>
    public void CreateattackUpParticle(float time = 2f)
    {
        GetDaoGuangPerfeb(delegate(GameObject gameobject)
        {
            attackUp = gameobject;
            bool needControl = false;
            bool useMianBan = false;
            DaoGuangVectorControl vectorControl = attackUp.GetComponent<DaoGuangVectorControl>();
            DaoGuangMode daoGuangMode = DaoGuangMode.JingXiangScale;
            DaoGuangShowPrefeb showPrefeb = attackUp.GetComponent<DaoGuangShowPrefeb>();
            // Fever uses fixed child values, angles (0, -20, -120) at (0.5, 2.5, -0.5), flipped by
            // negative x scale for the right hand. Unlike the sideways slashes, it does not run
            // DelayShowParticle.
            if (Player.sharedPlayer().isFever)
            {
                if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
                {
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(0f, -20f, -120f);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0.5f, 2.5f, -0.5f);
                }
                else
                {
                    attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(0f, -20f, -120f);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0.5f, 2.5f, -0.5f);
                }
                Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
                Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
            }
            else if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
            {
                if (showPrefeb != null)
                {
                    showPrefeb.SetNeedShowPrefeb(DaoGuangType.RightUp);
                }
                if (vectorControl != null)
                {
                    needControl = vectorControl.isNeedControlLeftUp();
                    useMianBan = vectorControl.isUesrMianBan();
                }
                if (useMianBan)
                {
                    if (!needControl)
                    {
                        attackUp.transform.localScale = Vector3.one;
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                        attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                    }
                    else
                    {
                        DaoGuangType eDaoGuang = DaoGuangType.LeftUp;
                        attackUp.transform.localScale = Vector3.one;
                        attackUp.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang);
                        attackUp.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang);
                    }
                }
                else
                {
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                }
            }
            else
            {
                if (showPrefeb != null)
                {
                    showPrefeb.SetNeedShowPrefeb(DaoGuangType.LeftUp);
                }
                if (vectorControl != null)
                {
                    needControl = vectorControl.isNeedControlLeftUp();
                    daoGuangMode = vectorControl.GetCurDaoGuangMode();
                    useMianBan = vectorControl.isUesrMianBan();
                }
                if (daoGuangMode == DaoGuangMode.JingXiangScale)
                {
                    if (!useMianBan)
                    {
                        attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                        attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                    }
                    else if (!needControl)
                    {
                        attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                        attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                    }
                    else
                    {
                        DaoGuangType eDaoGuang2 = DaoGuangType.LeftUp;
                        attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attackUp.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang2);
                        attackUp.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang2);
                    }
                }
                else if (!useMianBan)
                {
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongUplocalEulerAngles.x, 0f - DaoGuangTongYongUplocalEulerAngles.y, jiaodu - DaoGuangTongYongUplocalEulerAngles.z);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0f - DaoGuangTongYongUpPos.x, DaoGuangTongYongUpPos.y, DaoGuangTongYongUpPos.z);
                }
                else if (!needControl)
                {
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongUplocalEulerAngles.x, 0f - DaoGuangTongYongUplocalEulerAngles.y, jiaodu - DaoGuangTongYongUplocalEulerAngles.z);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0f - DaoGuangTongYongUpPos.x, DaoGuangTongYongUpPos.y, DaoGuangTongYongUpPos.z);
                }
                else
                {
                    DaoGuangType eDaoGuang3 = DaoGuangType.LeftUp;
                    attackUp.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang3);
                    attackUp.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang3);
                }
            }
            // Parenting happens here, after the child setup. The root then sits at the origin for
            // a ground monster, at the control's GetKongZhongPos in the air, or at (0, 2, 0) in
            // the air when there is no control.
            attackUp.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            if (Player.sharedPlayer().rayCastManager.GetMonsterIsInGround())
            {
                attackUp.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            else if (vectorControl != null)
            {
                attackUp.transform.localPosition = vectorControl.GetKongZhongPos();
            }
            else
            {
                attackUp.transform.localPosition = new Vector3(0f, 2f, 0f);
            }
            // Root rotation is reset to identity in every case; the sideways slashes instead tilt
            // -10 degrees in the air.
            attackUp.transform.localRotation = Quaternion.identity;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.UpAttact);
            // Here the notification and the UpAttact shake come before the delayed return is
            // scheduled.
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(attackUp, time);
        });
    }

    /// <summary>
    /// Downward slash, stored in the attackUp field too, so it replaces the reference held from an
    /// up attack. Side selection follows CreateattackUpParticle, using the Down defaults and the
    /// LeftDown control queries.
    /// </summary>
    public void PlayerPitchDownAttack(float time = 2f)
    {
        GetDaoGuangPerfeb(delegate(GameObject gameobject)
        {
            attackUp = gameobject;
            bool needControl = false;
            bool useMianBan = false;
            DaoGuangMode daoGuangMode = DaoGuangMode.JingXiangScale;
            DaoGuangVectorControl vectorControl = attackUp.GetComponent<DaoGuangVectorControl>();
            DaoGuangShowPrefeb showPrefeb = attackUp.GetComponent<DaoGuangShowPrefeb>();
            // Fever uses fixed child angles (0, 0, 120) at (0, 1, 0), flipped by negative x scale
            // for the right hand.
            if (Player.sharedPlayer().isFever)
            {
                if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
                {
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(0f, 0f, 120f);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0f, 1f, 0f);
                }
                else
                {
                    attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(0f, 0f, 120f);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0f, 1f, 0f);
                }
                Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
                Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
            }
            else if (Player.sharedPlayer().animationPlayer.GetIsLeftHand())
            {
                if (showPrefeb != null)
                {
                    showPrefeb.SetNeedShowPrefeb(DaoGuangType.RightDown);
                }
                if (vectorControl != null)
                {
                    needControl = vectorControl.isNeedControlLeftDown();
                    useMianBan = vectorControl.isUesrMianBan();
                }
                if (useMianBan)
                {
                    if (!needControl)
                    {
                        attackUp.transform.localScale = Vector3.one;
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                        attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                    }
                    else
                    {
                        DaoGuangType eDaoGuang = DaoGuangType.LeftDown;
                        attackUp.transform.localScale = Vector3.one;
                        attackUp.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang);
                        attackUp.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang);
                    }
                }
                else
                {
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                }
            }
            else
            {
                if (showPrefeb != null)
                {
                    showPrefeb.SetNeedShowPrefeb(DaoGuangType.LeftDown);
                }
                if (vectorControl != null)
                {
                    needControl = vectorControl.isNeedControlLeftDown();
                    daoGuangMode = vectorControl.GetCurDaoGuangMode();
                    useMianBan = vectorControl.isUesrMianBan();
                }
                if (daoGuangMode == DaoGuangMode.JingXiangScale)
                {
                    if (useMianBan)
                    {
                        if (!needControl)
                        {
                            attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                            attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                            attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                        }
                        else
                        {
                            DaoGuangType eDaoGuang2 = DaoGuangType.LeftDown;
                            attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                            attackUp.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang2);
                            attackUp.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang2);
                        }
                    }
                    else
                    {
                        attackUp.transform.localScale = new Vector3(-1f, 1f, 1f);
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                        attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                    }
                }
                else if (useMianBan)
                {
                    if (!needControl)
                    {
                        attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongDownlocalEulerAngles.x, 0f - DaoGuangTongYongDownlocalEulerAngles.y, jiaodu - DaoGuangTongYongDownlocalEulerAngles.z);
                        attackUp.transform.GetChild(0).localPosition = new Vector3(0f - DaoGuangTongYongDownPos.x, DaoGuangTongYongDownPos.y, DaoGuangTongYongDownPos.z);
                    }
                    else
                    {
                        DaoGuangType eDaoGuang3 = DaoGuangType.LeftDown;
                        attackUp.transform.GetChild(0).localEulerAngles = vectorControl.GetEulerAngles(eDaoGuang3);
                        attackUp.transform.GetChild(0).localPosition = vectorControl.GetLocPosition(eDaoGuang3);
                    }
                }
                else
                {
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongDownlocalEulerAngles.x, 0f - DaoGuangTongYongDownlocalEulerAngles.y, jiaodu - DaoGuangTongYongDownlocalEulerAngles.z);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(0f - DaoGuangTongYongDownPos.x, DaoGuangTongYongDownPos.y, DaoGuangTongYongDownPos.z);
                }
            }
            // Unlike the up slash, the root sits at the anchor's origin whether or not the monster
            // is on the ground.
            attackUp.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            attackUp.transform.localPosition = new Vector3(0f, 0f, 0f);
            attackUp.transform.localRotation = Quaternion.identity;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            // Requests the DownAttact shake variant.
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.DownAttact);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(attackUp, time);
        });
    }

    /// <summary>
    /// Resolves which DaoGuang prefab to pool and passes the instance to CallBack. Fever outside
    /// the result screen uses the fixed fever prefab. Outside special-event time, DaoGuangConfig's
    /// prefab is used; during special-event time, the default ZuoLuo's HuoDongDaoGuangConfig prefab
    /// is used.
    /// </summary>
    public void GetDaoGuangPerfeb(Action<GameObject> CallBack)
    {
        // isInResult keeps the fever prefab out while the result screen is up, even if isFever is
        // still set.
        if (Player.sharedPlayer().isFever && !Player.sharedPlayer().isInResult)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/DaoGuangPaPa/fever/Daoguang_Fever", delegate(GameObject gameobject)
            {
                CallBack(gameobject);
            });
            return;
        }
        if (!GameGate.sharedInstance.isSpecialEventTime())
        {
            // Path shape: a prefab "X" gives "particles/DaoGuangPaPa/X/Daoguang_X". With id
            // DaoGuang_Default_C and DefaultBaiDaoGuang "hong", it gives
            // "particles/DaoGuangPaPa/X/Daoguang_X-hong".
            string daoGuangPrefab = DaoGuangConfig.DaoGuangPrefab;
            string defaultSuffix = "";
            if (DaoGuangConfig.DaoGuangId == "DaoGuang_Default_C")
            {
                defaultSuffix = "-" + DefaultBaiDaoGuang;
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/DaoGuangPaPa/" + daoGuangPrefab + "/Daoguang_" + daoGuangPrefab + defaultSuffix, delegate(GameObject gameobject)
            {
                CallBack(gameobject);
            });
        }
        else
        {
            // The event path never gets the default suffix.
            string daoGuangPrefab2 = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().HuoDongDaoGuangConfig.DaoGuangPrefab;
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/DaoGuangPaPa/" + daoGuangPrefab2 + "/Daoguang_" + daoGuangPrefab2, delegate(GameObject gameobject)
            {
                CallBack(gameobject);
            });
        }
    }

    /// <summary>
    /// The fever slow-down and storage end run before the sentinel check, so they happen even when
    /// no roll effect is held.
    /// </summary>
    public void PlayerRollAttckParticle()
    {
        if (Player.sharedPlayer().isFever)
        {
            Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
            Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
        }
        // Returns while the field still holds nullObj. Otherwise it resets the held object's local
        // transform and schedules its return after 1.5 s.
        if (rollAttackParticle == nullObj)
        {
            return;
        }
        rollAttackParticle.transform.localScale = Vector3.one;
        rollAttackParticle.transform.localPosition = Vector3.zero;
        rollAttackParticle.transform.localRotation = Quaternion.identity;
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(rollAttackParticle, 1.5f);
    }

    /// <summary>
    /// Chooses the fever or normal jump-last prefab. In fever it also slows time and ends storage
    /// input at call time, before the instance arrives.
    /// </summary>
    public void JumpLastMonster()
    {
        string jumpLastPartical;
        if (Player.sharedPlayer().isFever)
        {
            Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
            Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
            jumpLastPartical = "particles/fever_JumpLast";
        }
        else
        {
            jumpLastPartical = "particles/normal_JumpLast";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(jumpLastPartical, delegate(GameObject gameobject)
        {
            feverJumpLast = gameobject;
            feverJumpLast.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            feverJumpLast.transform.localScale = Vector3.one;
            feverJumpLast.transform.localPosition = Vector3.zero;
            feverJumpLast.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(feverJumpLast, 1.5f);
        });
    }

    /// <summary>
    /// Spark at a world position. The prefab follows GetDaoGuangPerfeb's fever and event rules with
    /// a _Baodian suffix, but has no isInResult exception and no default suffix.
    /// isChangeTimeScaleToSlow lets a caller leave fever time unchanged.
    /// </summary>
    public void CreateAttackSpark(Vector3 _position, float _time = 0.35f, bool isChangeTimeScaleToSlow = true)
    {
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/DaoGuangPaPa/fever/Daoguang_Fever_Baodian";
        }
        else if (!GameGate.sharedInstance.isSpecialEventTime())
        {
            string daoGuangPrefab = DaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab + "/Daoguang_" + daoGuangPrefab + "_Baodian";
        }
        else
        {
            string daoGuangPrefab2 = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().HuoDongDaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab2 + "/Daoguang_" + daoGuangPrefab2 + "_Baodian";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobjct)
        {
            baodian1 = gameobjct;
            baodian1.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            baodian1.transform.localRotation = Quaternion.identity;
            baodian1.transform.localScale = Vector3.one;
            // position is world space and is set after parenting, so the spark lands exactly at
            // _position whatever the anchor's pose.
            baodian1.transform.position = _position;
            if (Player.sharedPlayer().isFever && isChangeTimeScaleToSlow)
            {
                Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
                Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Normal);
            // Returned after _time, 0.35 s by default.
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(baodian1, _time);
        });
    }

    /// <summary>
    /// Turns the attack instance off for one frame and back on, so components that start playing in
    /// OnEnable restart. It reads the attack field after the yield, so it acts on whichever
    /// instance is stored then.
    /// </summary>
    private System.Collections.IEnumerator DelayShowParticle()
    {
        attack.SetActive(value: false);
        yield return null;
        attack.SetActive(value: true);
    }

    /// <summary>
    /// CreateFeedBackOfJumpParticle calls this first, so an older feedback is cut short rather than
    /// overlapping the new one.
    /// </summary>
    public void ReSetSlopeParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(feedBackOfJump);
    }

    /// <summary>
    /// Jump feedback, fever or normal. Default life is 0.3 s.
    /// </summary>
    public void CreateFeedBackOfJumpParticle(float time = 0.3f)
    {
        ReSetSlopeParticle();
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/tiaoyuefankui_Fever";
        }
        else
        {
            partical = "particles/tiaoyuefankui";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            feedBackOfJump = gameobject;
            feedBackOfJump.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            feedBackOfJump.transform.localScale = Vector3.one;
            // The z distance scales with the player's clockScale: with a clockScale of 1.5, the
            // effect sits 6 units ahead (4 × 1.5).
            feedBackOfJump.transform.localPosition = new Vector3(0.1f, 0.75f, 4f * Player.sharedPlayer().clockScale);
            feedBackOfJump.transform.localRotation = Quaternion.identity;
            // Detached after placement, so the effect stays where it spawned instead of following
            // the player.
            feedBackOfJump.transform.parent = null;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(feedBackOfJump, time);
        });
    }

    /// <summary>
    /// No effect in fever. Outside fever, the hit effect also posts Notify_Hit_Monster.
    /// </summary>
    public void CreateGetHurtParticle(float time = 0.32f)
    {
        if (!Player.sharedPlayer().isFever)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/juesebeiji", delegate(GameObject gameobject)
            {
                getHurt = gameobject;
                getHurt.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                getHurt.transform.localScale = Vector3.one;
                getHurt.transform.localPosition = Vector3.zero;
                getHurt.transform.localRotation = Quaternion.identity;
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getHurt, time);
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            });
        }
    }

    /// <summary>
    /// RecyclSheildHurt runs first, returning any previous instance and resetting the field to
    /// nullObj, so an older hit effect does not overlap the new one.
    /// </summary>
    public void CreateGetShieldHurtParticle(Transform trans)
    {
        RecyclSheildHurt();
        if (SheildHurt == nullObj)
        {
            // Placed 100 units along local z under trans, returned after 2 s, with a hit
            // notification and a Normal shake.
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudunbeiji_part2", delegate(GameObject gameobject)
            {
                SheildHurt = gameobject;
                SheildHurt.transform.parent = trans;
                SheildHurt.transform.localScale = Vector3.one;
                SheildHurt.transform.localPosition = new Vector3(0f, 0f, 100f);
                SheildHurt.transform.localRotation = Quaternion.identity;
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(SheildHurt, 2f);
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
                Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Normal);
            });
            return;
        }
        SheildHurt.SetActive(value: true);
        SheildHurt.transform.parent = trans;
        SheildHurt.transform.localScale = Vector3.one;
        SheildHurt.transform.localPosition = new Vector3(0f, 0f, 100f);
        SheildHurt.transform.localRotation = Quaternion.identity;
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(SheildHurt, 2f);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
        Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Normal);
    }

    /// <summary>
    /// Afterwards the field holds the nullObj sentinel, which CreateGetShieldHurtParticle checks.
    /// </summary>
    private void RecyclSheildHurt()
    {
        if (SheildHurt != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(SheildHurt);
        }
        SheildHurt = nullObj;
    }

    /// <summary>
    /// Healing effect at the anchor, 2.5 s by default.
    /// </summary>
    public void CreateAddBloodParticle(float time = 2.5f)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/huixue", delegate(GameObject gameobject)
        {
            juesehuixue = gameobject;
            juesehuixue.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            juesehuixue.transform.localScale = Vector3.one;
            juesehuixue.transform.localPosition = Vector3.zero;
            juesehuixue.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(juesehuixue, time);
        });
    }

    /// <summary>
    /// Capped at SpeedModleEffectMaxCount live instances; the prefab is chosen by fever state.
    /// </summary>
    public void CreateAddSuduModelEffect()
    {
        if (SpeedModleEffectCurrectCount >= SpeedModleEffectMaxCount)
        {
            return;
        }
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/SpeedModleEffectFever";
        }
        else
        {
            partical = "particles/SpeedModleEffect";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            SpeedModleEffect = gameobject;
            SpeedModleEffect.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            SpeedModleEffect.transform.localScale = Vector3.one;
            SpeedModleEffect.transform.localPosition = Vector3.zero;
            SpeedModleEffect.transform.localRotation = Quaternion.identity;
            // Lifetime is the Animation clip's length, so the prefab needs an Animation with a
            // clip. The counter drops 0.1 s before the return: for a 1.5 s clip it drops at 1.4 s,
            // letting the next effect start just before the old one leaves.
            float length = SpeedModleEffect.GetComponent<Animation>().clip.length;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(SpeedModleEffect, length);
            SpeedModleEffectCurrectCount++;
            StartCoroutine(RecycleSuduEffect(length - 0.1f));
        });
    }

    /// <summary>
    /// Pairs with the increment in CreateAddSuduModelEffect; each started coroutine lowers the
    /// count once.
    /// </summary>
    private System.Collections.IEnumerator RecycleSuduEffect(float time)
    {
        yield return new WaitForSeconds(time);
        SpeedModleEffectCurrectCount--;
    }

    /// <summary>
    /// Up to SuduxianParticleMaxCount counted at once. Each arrival increments the counter, and
    /// RecycleSuduxian decrements it after the same time the pool holds the object, 1 s by default.
    /// </summary>
    public void CreateAddSuduxian(float time = 1f)
    {
        if (SuduxianParticleCurrectCount >= SuduxianParticleMaxCount)
        {
            return;
        }
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/suduxian_fever";
        }
        else
        {
            partical = "particles/suduxian";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            suduxian = gameobject;
            suduxian.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            suduxian.transform.localScale = Vector3.one;
            suduxian.transform.localPosition = Vector3.zero;
            suduxian.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(suduxian, time);
            SuduxianParticleCurrectCount++;
            StartCoroutine(RecycleSuduxian(time));
        });
    }

    /// <summary>
    /// Pairs with the increment in CreateAddSuduxian.
    /// </summary>
    private System.Collections.IEnumerator RecycleSuduxian(float time)
    {
        yield return new WaitForSeconds(time);
        SuduxianParticleCurrectCount--;
    }

    /// <summary>
    /// Returns any previous cover first. Outside fever, every child's ParticleSystem start color is
    /// set: Color32(173, 75, 255, 255) when GameGate.LockByPower is set, red otherwise. Fever keeps
    /// its prefab colors.
    /// </summary>
    public void CreateHurtCoverParticle(Transform trans)
    {
        RecyclgetHurtCover();
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/juesebeijiFever_part2";
        }
        else
        {
            partical = "particles/juesebeiji_part2";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            getHurtCover = gameobject;
            if (!Player.sharedPlayer().isFever)
            {
                for (int childIndex = 0; childIndex < getHurtCover.transform.childCount; childIndex++)
                {
                    // main is a struct copy, but Unity's module setters write through to the
                    // particle system, so assigning startColor here takes effect. Every child
                    // needs a ParticleSystem, or the .main access throws.
                    ParticleSystem.MainModule main = getHurtCover.transform.GetChild(childIndex).GetComponent<ParticleSystem>().main;
                    if (GameGate.LockByPower)
                    {
                        main.startColor = new Color32(173, 75, byte.MaxValue, byte.MaxValue);
                    }
                    else
                    {
                        main.startColor = Color.red;
                    }
                }
            }
            // Placed 100 units along local z under trans, returned after 2 s, then a hit
            // notification and a Normal shake.
            getHurtCover.transform.parent = trans;
            getHurtCover.transform.localScale = Vector3.one;
            getHurtCover.transform.localPosition = new Vector3(0f, 0f, 100f);
            getHurtCover.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getHurtCover, 2f);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Normal);
        });
    }

    /// <summary>
    /// After this the field holds the nullObj sentinel.
    /// </summary>
    private void RecyclgetHurtCover()
    {
        if (getHurtCover != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(getHurtCover);
        }
        getHurtCover = nullObj;
    }

    /// <summary>
    /// AOE prefab chosen like GetDaoGuangPerfeb, with the _Aoe suffix placed before the default
    /// suffix: "Daoguang_X_Aoe-hong" for DaoGuang_Default_C.
    /// </summary>
    public void CreateSlopeAOEParticle(float time = 2f)
    {
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/DaoGuangPaPa/fever/Daoguang_Fever_Aoe";
        }
        else if (!GameGate.sharedInstance.isSpecialEventTime())
        {
            string daoGuangPrefab = DaoGuangConfig.DaoGuangPrefab;
            string defaultSuffix = "";
            if (DaoGuangConfig.DaoGuangId == "DaoGuang_Default_C")
            {
                defaultSuffix = "-" + DefaultBaiDaoGuang;
            }
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab + "/Daoguang_" + daoGuangPrefab + "_Aoe" + defaultSuffix;
        }
        else
        {
            string daoGuangPrefab2 = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().HuoDongDaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab2 + "/Daoguang_" + daoGuangPrefab2 + "_Aoe";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            slopeAOE = gameobject;
            slopeAOE.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            slopeAOE.transform.localScale = Vector3.one;
            slopeAOE.transform.localPosition = new Vector3(0f, 0f, 0.5f);
            slopeAOE.transform.localRotation = Quaternion.identity;
            // AoeKeepDown receives the world height after placement 0.5 ahead of the anchor, so
            // the prefab must carry that component.
            slopeAOE.GetComponent<AoeKeepDown>().positionY = slopeAOE.transform.position.y;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(slopeAOE, time);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.AOE);
        });
    }

    /// <summary>
    /// Plays SFX_pick_up_coin when the instance arrives. Default life is 0.15 s.
    /// </summary>
    public void CreateGetCoinParticle(float time = 0.15f)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/ShiQuJinBi", delegate(GameObject gameObject)
        {
            getCoin = gameObject;
            getCoin.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            getCoin.transform.localScale = Vector3.one;
            getCoin.transform.localPosition = Vector3.zero;
            getCoin.transform.localRotation = Quaternion.identity;
            mAudioService.PlayYinXiao("SFX_pick_up_coin");
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getCoin, time);
        });
    }

    /// <summary>
    /// Uses the same pickup sound as the coin.
    /// </summary>
    public void CreateGetHuoWenParticle(float time = 0.15f)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/HuoWenShiqu", delegate(GameObject gameObject)
        {
            getHuoWen = gameObject;
            getHuoWen.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            getHuoWen.transform.localScale = Vector3.one;
            getHuoWen.transform.localPosition = Vector3.zero;
            getHuoWen.transform.localRotation = Quaternion.identity;
            mAudioService.PlayYinXiao("SFX_pick_up_coin");
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getHuoWen, time);
        });
    }

    /// <summary>
    /// Event currency pickup; the config is looked up as in Start. Outside the CHUNJIE modes,
    /// without a player, or for a battle mode not in the switch, nothing spawns. An empty prefab
    /// path from the config also spawns nothing.
    /// </summary>
    public void CreateGetHuoDongBiParticle(float time = 0.15f)
    {
        IHuoDongInGameConfig huoDongInGameConfig = null;
        if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            if ((bool)Player.sharedPlayer())
            {
                huoDongInGameConfig = CurBattleModel switch
                {
                    GameBattleMode.BaZi => Player.sharedPlayer().ingamedatamanager.mDaBaInGameConfig,
                    GameBattleMode.WenHaoXiangZi => Player.sharedPlayer().ingamedatamanager.mWenHaoXiangZiInGameConfig,
                    GameBattleMode.BuLang => Player.sharedPlayer().ingamedatamanager.mBuLangInGameConfig,
                    GameBattleMode.GoodBadBuLang => Player.sharedPlayer().ingamedatamanager.mGoodBadBuLangInGameConfig,
                    GameBattleMode.WuSuoPu => Player.sharedPlayer().ingamedatamanager.mWuSuoPuInGameConfig,
                    _ => null,
                };
            }
        }
        if (huoDongInGameConfig != null)
        {
            string huoBiGetParticalLuJin = huoDongInGameConfig.GetHuoBiGetParticalLuJin();
            if (!string.IsNullOrEmpty(huoBiGetParticalLuJin))
            {
                ObjectPool.DefaultObjectPool.GetObjectFromPool(huoBiGetParticalLuJin, delegate(GameObject gameobject)
                {
                    // Stored in getHuoWen, the same field CreateGetHuoWenParticle uses.
                    getHuoWen = gameobject;
                    getHuoWen.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                    getHuoWen.transform.localScale = Vector3.one;
                    getHuoWen.transform.localPosition = Vector3.zero;
                    getHuoWen.transform.localRotation = Quaternion.identity;
                    // The sound key is read when the instance arrives and played at 0.7 volume
                    // only when non-empty.
                    string huoBiGetAudioKey = huoDongInGameConfig.GetHuoBiGetAudioKey();
                    if (!string.IsNullOrEmpty(huoBiGetAudioKey))
                    {
                        mAudioService.PlayYinXiao(huoBiGetAudioKey, 0.7f);
                    }
                    ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getHuoWen, time);
                });
            }
        }
    }

    /// <summary>
    /// Pickup effect at the anchor, 1.7 s by default.
    /// </summary>
    public void CreateGetQianDaiParticle(float time = 1.7f)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/shiquqiandai", delegate(GameObject gameobectj)
        {
            getQianDai = gameobectj;
            getQianDai.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            getQianDai.transform.localScale = Vector3.one;
            getQianDai.transform.localPosition = new Vector3(0f, 0f, 0f);
            getQianDai.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getQianDai, time);
        });
    }

    /// <summary>
    /// Shares the getQianDai field with CreateGetQianDaiParticle.
    /// </summary>
    public void CreateGetTongguoGuoQUASAVIK(float time = 1f)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/TongguoGuoQUASAVIK", delegate(GameObject gameobectj)
        {
            getQianDai = gameobectj;
            getQianDai.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            getQianDai.transform.localScale = Vector3.one;
            getQianDai.transform.localPosition = new Vector3(0f, 0f, 0f);
            getQianDai.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getQianDai, time);
        });
    }

    /// <summary>
    /// Prefab with the _Caitou suffix, chosen by the same fever and event rules as the spark. In
    /// fever, the callback plays SFX_F_SweepAttack, slows time and ends storage input.
    /// </summary>
    public void CreateTreadParticle(float time = 1f)
    {
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/DaoGuangPaPa/fever/Daoguang_Fever_Caitou";
        }
        else if (!GameGate.sharedInstance.isSpecialEventTime())
        {
            string daoGuangPrefab = DaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab + "/Daoguang_" + daoGuangPrefab + "_Caitou";
        }
        else
        {
            string daoGuangPrefab2 = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().HuoDongDaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab2 + "/Daoguang_" + daoGuangPrefab2 + "_Caitou";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            treadHead = gameobject;
            if (Player.sharedPlayer().isFever)
            {
                mAudioService.PlayYinXiao("SFX_F_SweepAttack");
                Player.sharedPlayer().feverModeManager.feverTimeScaleManager.SetTimeScaleToSlow();
                Player.sharedPlayer().feverModeManager.feverStorageInput.EndStorageOperate();
            }
            treadHead.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            treadHead.transform.localScale = Vector3.one;
            // A ground monster puts the effect 0.5 below the anchor, an airborne one 0.5 above;
            // both are 1 unit ahead.
            if (Player.sharedPlayer().rayCastManager.GetMonsterIsInGround())
            {
                treadHead.transform.localPosition = new Vector3(0f, -0.5f, 1f);
            }
            else
            {
                treadHead.transform.localPosition = new Vector3(0f, 0.5f, 1f);
            }
            treadHead.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(treadHead, time);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Caitou);
        });
    }

    /// <summary>
    /// The prefab depends on ToolManager.inDoubleEnergy at call time.
    /// </summary>
    public void CreatePlayerPickEnergy(float time = 0.08f)
    {
        string partical;
        if (ToolManager.sharedToolManager.inDoubleEnergy)
        {
            partical = "particles/shuangbeinengliang";
        }
        else
        {
            partical = "particles/shiqunengliang";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            playerPickEnergy = gameobject;
            playerPickEnergy.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            playerPickEnergy.transform.localScale = Vector3.one;
            int leftRightWallStatue = Player.sharedPlayer().basicMovement.GetLeftRightWallStatue();
            // Wall status -1 keeps the effect at the anchor, and 0 or 1 lowers it by 0.5. Any
            // other value leaves the local position the pooled object already had.
            if (leftRightWallStatue == -1)
            {
                playerPickEnergy.transform.localPosition = Vector3.zero;
            }
            else if (leftRightWallStatue == 0 || leftRightWallStatue == 1)
            {
                playerPickEnergy.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            }
            playerPickEnergy.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(playerPickEnergy, time);
        });
    }

    /// <summary>
    /// Skipped in fever. The callback parameter shares the field's name, so inside the lambda it is
    /// the new instance and the addEnergyByKill field is left as it was.
    /// </summary>
    public void CreatePlayerAddEnergyByKill(float time = 0.08f)
    {
        if (!Player.sharedPlayer().isFever)
        {
            string partical;
            if (ToolManager.sharedToolManager.inDoubleEnergy)
            {
                partical = "particles/shuangbeinengliang";
            }
            else
            {
                partical = "particles/shiqunengliang";
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject addEnergyByKill)
            {
                addEnergyByKill.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                addEnergyByKill.transform.localScale = Vector3.one;
                addEnergyByKill.transform.localPosition = Vector3.zero;
                addEnergyByKill.transform.localRotation = Quaternion.identity;
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(addEnergyByKill, time);
            });
        }
    }

    /// <summary>
    /// Skipped while feverModeManager plays its camera in/out animation. inDoubleEnergy decides
    /// whether child 0 or child 1 is enabled, so the prefab needs at least two children.
    /// </summary>
    public void CreateUIEnergyChangeParticles(Transform trans)
    {
        if (!Player.sharedPlayer().feverModeManager.isInoutCmeraAnimation)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/nengliangcao_part1", delegate(GameObject gameObject)
            {
                energyChangeParticles = gameObject;
                if (ToolManager.sharedToolManager.inDoubleEnergy)
                {
                    energyChangeParticles.transform.GetChild(0).gameObject.SetActive(value: false);
                    energyChangeParticles.transform.GetChild(1).gameObject.SetActive(value: true);
                }
                else
                {
                    energyChangeParticles.transform.GetChild(0).gameObject.SetActive(value: true);
                    energyChangeParticles.transform.GetChild(1).gameObject.SetActive(value: false);
                }
                energyChangeParticles.transform.parent = trans;
                energyChangeParticles.transform.localScale = Vector3.one;
                // Placed at (-250, -65, -300) under the UI transform and returned after 1 s.
                energyChangeParticles.transform.localPosition = new Vector3(-250f, -65f, -300f);
                energyChangeParticles.transform.localRotation = Quaternion.identity;
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(energyChangeParticles, 1f);
            });
        }
    }

    /// <summary>
    /// Parent, place, then detach: the instance takes the monster's pose and is then unparented, so
    /// it stays in world space when the monster moves or goes away.
    /// </summary>
    public void CreateElectricMonsterDieParticle(float time, Transform monsterTrans)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/Bomb-DianDao", delegate(GameObject gameObject)
        {
            monsterElectricDie = gameObject;
            monsterElectricDie.transform.parent = monsterTrans;
            monsterElectricDie.transform.localScale = Vector3.one;
            monsterElectricDie.transform.localPosition = Vector3.zero;
            monsterElectricDie.transform.localRotation = Quaternion.identity;
            monsterElectricDie.transform.parent = null;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(monsterElectricDie, time);
        });
    }

    /// <summary>
    /// Same detach pattern, plus a hit notification and a Normal shake.
    /// </summary>
    public void CreateHugeMonsterDieParticle(float time, Transform monsterTrans)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/juguaisiwang", delegate(GameObject gameobject)
        {
            hugeMonsterDie = gameobject;
            hugeMonsterDie.transform.parent = monsterTrans;
            hugeMonsterDie.transform.localScale = Vector3.one;
            hugeMonsterDie.transform.localPosition = Vector3.zero;
            hugeMonsterDie.transform.localRotation = Quaternion.identity;
            hugeMonsterDie.transform.parent = null;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(hugeMonsterDie, time);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Normal);
        });
    }

    /// <summary>
    /// The prefab name comes from the particle info registered under "monsterDieFront". rongjie
    /// forces the fever name. Otherwise fever picks the special or fever name by event time, and
    /// non-fever uses the special name during event time or keeps the normal one.
    /// </summary>
    public void CreateMonsterDieFrontParticle(float time, Transform monsterTrans, Vector3 offset, bool rongjie = false)
    {
        GameParticalInfo gameParticalInfoFromGobjName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetGameParticalInfoFromGobjName("monsterDieFront");
        string particaName = gameParticalInfoFromGobjName.NormalParticaName;
        if (rongjie)
        {
            particaName = gameParticalInfoFromGobjName.FeverParticaName;
        }
        else if (Player.sharedPlayer().isFever)
        {
            if (GameGate.sharedInstance.isSpecialEventTime())
            {
                particaName = gameParticalInfoFromGobjName.SpecialFeverName;
            }
            else
            {
                particaName = gameParticalInfoFromGobjName.FeverParticaName;
            }
        }
        else
        {
            if (GameGate.sharedInstance.isSpecialEventTime())
            {
                particaName = gameParticalInfoFromGobjName.SpecialParticaName;
            }
            // Only the non-fever, non-rongjie path plays SFX_F_NormalDead.
            mAudioService.PlayYinXiao("SFX_F_NormalDead");
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/" + particaName, delegate(GameObject gameobject)
        {
            monsterDieFront = gameobject;
            // offset is local to the monster. The effect is then detached and returned after a
            // fixed 0.8 s.
            monsterDieFront.transform.parent = monsterTrans;
            monsterDieFront.transform.localScale = Vector3.one;
            monsterDieFront.transform.localPosition = offset;
            monsterDieFront.transform.localRotation = Quaternion.identity;
            monsterDieFront.transform.parent = null;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(monsterDieFront, 0.8f);
        });
    }

    /// <summary>
    /// index 0, 1 or 2 selects among three muxiang_suikuai prefabs.
    /// </summary>
    public void CreateSpecialMonsterDieFrontParticle(float time, Transform monsterTrans, Vector3 offset, int index)
    {
        string partical = "";
        if (index == 0)
        {
            partical = "particles/muxiang_suikuai";
        }
        else if (index == 1)
        {
            partical = "particles/muxiang_suikuai_jinbi";
        }
        else if (index == 2)
        {
            partical = "particles/muxiang_suikuai_zuanshi";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameObject)
        {
            monsterDieFront = gameObject;
            monsterDieFront.transform.parent = monsterTrans;
            monsterDieFront.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            monsterDieFront.transform.localPosition = offset;
            monsterDieFront.transform.localRotation = Quaternion.identity;
            monsterDieFront.transform.parent = null;
            // eulerAngles is world rotation and is set after detaching, so the effect faces 90
            // degrees around world z whatever the monster's rotation. It uses half scale and
            // returns after 1 s.
            monsterDieFront.transform.eulerAngles = new Vector3(0f, 0f, 90f);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(monsterDieFront, 1f);
        });
    }

    /// <summary>
    /// No timed return: the fever_heidian instance stays under transParent until
    /// ReturnFeverSpeedLineParticle.
    /// </summary>
    public void CreateFeverSpeedLineParticle(float time, Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/fever_heidian", delegate(GameObject gameobject)
        {
            feverBlankPoint = gameobject;
            feverBlankPoint.transform.parent = transParent;
            feverBlankPoint.transform.localScale = Vector3.one;
            feverBlankPoint.transform.localPosition = new Vector3(0f, 0f, 0f);
            feverBlankPoint.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        });
    }

    /// <summary>
    /// Only hides; the object stays held.
    /// </summary>
    public void HideFverSpeedLine()
    {
        if (speedLine != nullObj)
        {
            speedLine.gameObject.SetActive(value: false);
        }
    }

    public void ReturnFeverSpeedLineParticle()
    {
        if (speedLine != nullObj)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(speedLine);
        }
        // Returns feverBlankPoint without a sentinel check.
        ObjectPool.DefaultObjectPool.returnObjectToPool(feverBlankPoint);
    }

    /// <summary>
    /// The instance follows transParent for one second, then SetMonsterBackParent detaches it.
    /// </summary>
    public void CreateFeverInParticle(float time, Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/fever_ruchang", delegate(GameObject gameobject)
        {
            monsterBack = gameobject;
            monsterBack.transform.parent = transParent;
            monsterBack.transform.localScale = Vector3.one;
            monsterBack.transform.localPosition = new Vector3(0f, 0f, 0f);
            monsterBack.transform.localRotation = Quaternion.identity;
            StartCoroutine("SetMonsterBackParent");
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
        });
    }

    /// <summary>
    /// Reads monsterBack after the wait, so a second fever entry within that second detaches the
    /// newer instance.
    /// </summary>
    private System.Collections.IEnumerator SetMonsterBackParent()
    {
        yield return new WaitForSeconds(1f);
        monsterBack.transform.parent = null;
    }

    public void RecycleFeverInParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(monsterBack);
    }

    public void CreateFeverLoseBlood(float time, Transform transParent)
    {
    }

    /// <summary>
    /// Posts Notify_Hit_Monster when the instance arrives; the half version does not.
    /// </summary>
    public void CreateFeverOutFinalParticle(float time, Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/fever_EXout_end", delegate(GameObject gameObject)
        {
            feverEixtfinal = gameObject;
            feverEixtfinal.transform.parent = transParent;
            feverEixtfinal.transform.localScale = Vector3.one;
            feverEixtfinal.transform.localPosition = new Vector3(0f, 0f, 0f);
            feverEixtfinal.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(feverEixtfinal, time);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
        });
    }

    public void CreateFeverOutHalfParticle(float time, Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/fever_EXout", delegate(GameObject gameObject)
        {
            feverEixtHalf = gameObject;
            feverEixtHalf.transform.parent = transParent;
            feverEixtHalf.transform.localScale = Vector3.one;
            feverEixtHalf.transform.localPosition = new Vector3(0f, 0f, 0f);
            feverEixtHalf.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(feverEixtHalf, time);
        });
    }

    /// <summary>
    /// Also drives audio: it calls SetVolumeByName on BGM_Jinx, then stops and replays
    /// SFX_ICON_Unlock and SFX_F_AOE at volume 1, so a retrigger restarts both. It then requests an
    /// AOE shake.
    /// </summary>
    public void CreateRebirthAoeParticle(float time, Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/fuhuozhendang", delegate(GameObject gameObject)
        {
            rebirthAoe = gameObject;
            rebirthAoe.transform.parent = transParent;
            rebirthAoe.transform.localScale = Vector3.one;
            rebirthAoe.transform.localPosition = new Vector3(0f, 0f, 0f);
            rebirthAoe.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(rebirthAoe, time);
            mAudioService.SetVolumeByName("BGM_Jinx");
            mAudioService.StopAudio("SFX_ICON_Unlock");
            mAudioService.PlaytAudio("SFX_ICON_Unlock", 1f);
            mAudioService.StopAudio("SFX_F_AOE");
            mAudioService.PlaytAudio("SFX_F_AOE", 1f);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.AOE);
        });
    }

    /// <summary>
    /// isFromResult moves the effect 600 units toward negative local z.
    /// </summary>
    public void CreateUnlockFunctionParticle(float time, Transform transformParent, bool isFromResult = false)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jiesuogongneng", delegate(GameObject gameObject)
        {
            unlockFunctionParticle = gameObject;
            unlockFunctionParticle.transform.parent = transformParent;
            unlockFunctionParticle.transform.localScale = Vector3.one;
            if (isFromResult)
            {
                unlockFunctionParticle.transform.localPosition = new Vector3(0f, 0f, -600f);
            }
            else
            {
                unlockFunctionParticle.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            unlockFunctionParticle.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(unlockFunctionParticle, time);
        });
    }

    /// <summary>
    /// Held with no timed return; ReturnRebirthParticle schedules the return later.
    /// </summary>
    public void CreateRebirthParticle(Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/fuhuo", delegate(GameObject gameobject)
        {
            rebirth = gameobject;
            rebirth.transform.parent = transParent;
            rebirth.transform.localScale = Vector3.one;
            rebirth.transform.localPosition = new Vector3(0f, 0f, 0f);
            rebirth.transform.localRotation = Quaternion.identity;
        });
    }

    /// <summary>
    /// Each Play method overwrites only its field. A second Play before the matching ReCycle
    /// replaces the reference, and ReCycle then returns only the newer instance.
    /// </summary>
    public void PlayPreGameToolGetShieldParticle(Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/DarkHudun", delegate(GameObject gameobject)
        {
            PreGameToolShield = gameobject;
            PreGameToolShield.transform.parent = transParent;
            PreGameToolShield.transform.localScale = Vector3.one;
            PreGameToolShield.transform.localPosition = new Vector3(0f, 0f, 0f);
            PreGameToolShield.transform.localRotation = Quaternion.identity;
        });
    }

    public void ReCyclePreGameToolShieldParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(PreGameToolShield);
    }

    public void PlayPreGameToolGetShieldBeHurtParticle(Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/DarkHudun-2", delegate(GameObject gameobject)
        {
            PreGameToolShield2 = gameobject;
            PreGameToolShield2.transform.parent = transParent;
            PreGameToolShield2.transform.localScale = Vector3.one;
            PreGameToolShield2.transform.localPosition = new Vector3(0f, 0f, 0f);
            PreGameToolShield2.transform.localRotation = Quaternion.identity;
        });
    }

    public void ReCyclePreGameToolShieldBeHurtParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(PreGameToolShield2);
    }

    /// <summary>
    /// Shield sits 0.5 above transParent's origin.
    /// </summary>
    public void PlayShieldParticle(Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun", delegate(GameObject gameObject)
        {
            shield = gameObject;
            shield.transform.parent = transParent;
            shield.transform.localScale = Vector3.one;
            shield.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            shield.transform.localRotation = Quaternion.identity;
        });
    }

    public void ReCycleShieldParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(shield);
    }

    public void PlayXiaoHuDunParticle(Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/xiaohudun", delegate(GameObject gameObject)
        {
            xiaoHudun = gameObject;
            xiaoHudun.transform.parent = transParent;
            xiaoHudun.transform.localScale = Vector3.one;
            xiaoHudun.transform.localPosition = new Vector3(0f, 0f, 0f);
            xiaoHudun.transform.localRotation = Quaternion.identity;
        });
    }

    /// <summary>
    /// Resets to nullObj after returning, so a repeated call does nothing.
    /// </summary>
    public void ReCycleXiaoHuDunParticle()
    {
        if (xiaoHudun != nullObj)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(xiaoHudun);
            xiaoHudun = nullObj;
        }
    }

    public void ReCycleElectricleParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(electricle);
    }

    public void ReturnRebirthParticle(float time)
    {
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(rebirth, time);
    }

    /// <summary>
    /// Skipped while feverModeManager.isInFever. The left wall puts the effect 0.85 left and 0.75
    /// down and switches the camera to LeftClimb; the right wall mirrors x and uses RightClimb.
    /// </summary>
    public void CreateClimbParticle(bool isLeft)
    {
        if (!Player.sharedPlayer().feverModeManager.isInFever)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/feiyanzoubi", delegate(GameObject gameObject)
            {
                climb = gameObject;
                climb.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                climb.transform.localScale = Vector3.one;
                climb.transform.localRotation = Quaternion.identity;
                if (isLeft)
                {
                    climb.transform.localPosition = new Vector3(-0.85f, -0.75f, 0f);
                    Player.sharedPlayer().ingamedatamanager.ClimbCamera(ClimbCameraType.LeftClimb);
                }
                else
                {
                    climb.transform.localPosition = new Vector3(0.85f, -0.75f, 0f);
                    Player.sharedPlayer().ingamedatamanager.ClimbCamera(ClimbCameraType.RightClimb);
                }
            });
        }
    }

    /// <summary>
    /// Resets to nullObj after returning, so a repeated call does nothing.
    /// </summary>
    public void RecycleClimbParticle()
    {
        if (!(climb == nullObj))
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(climb);
            climb = nullObj;
        }
    }

    /// <summary>
    /// Skipped in fever; the lane-change effect lives 0.25 s.
    /// </summary>
    public void CreateClimbChangeRoad()
    {
        if (!Player.sharedPlayer().feverModeManager.isInFever)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/FYZB_huandao", delegate(GameObject gameObject)
            {
                climbChangeRoad = gameObject;
                climbChangeRoad.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                climbChangeRoad.transform.localScale = Vector3.one;
                climbChangeRoad.transform.localRotation = Quaternion.identity;
                climbChangeRoad.transform.localPosition = new Vector3(0f, 0f, 0f);
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(climbChangeRoad, 0.25f);
            });
        }
    }

    /// <summary>
    /// Parented to the given transform and returned after 1.5 s.
    /// </summary>
    public void PickUpTool(Transform transParent)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/shiqudaoju", delegate(GameObject gameObject)
        {
            pickUpTool = gameObject;
            pickUpTool.transform.parent = transParent;
            pickUpTool.transform.localScale = Vector3.one;
            pickUpTool.transform.localPosition = new Vector3(0f, 0f, 0f);
            pickUpTool.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(pickUpTool, 1.5f);
        });
    }

    public void CreateEatDiamondParticle()
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/zuanshishiqu", delegate(GameObject gameObject)
        {
            getDiamodeParticle = gameObject;
            getDiamodeParticle.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
            getDiamodeParticle.transform.localScale = Vector3.one;
            getDiamodeParticle.transform.localPosition = new Vector3(0f, 0f, 0f);
            getDiamodeParticle.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getDiamodeParticle, 1f);
        });
    }

    public void ReSetFallDownDust()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(fallDownDust);
    }

    /// <summary>
    /// Returns the previous dust first, then spawns 1 below and 1.5 ahead of the anchor. It
    /// detaches the dust so it stays in place and returns it after 0.3 s.
    /// </summary>
    public void CreateFallDownDust()
    {
        ReSetFallDownDust();
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/xialuoyanchen_Fever";
        }
        else
        {
            partical = "particles/xialuoyanchen";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            fallDownDust = gameobject;
            fallDownDust.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            fallDownDust.transform.localScale = Vector3.one;
            fallDownDust.transform.localPosition = new Vector3(0f, -1f, 1.5f);
            fallDownDust.transform.localRotation = Quaternion.identity;
            fallDownDust.transform.parent = null;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(fallDownDust, 0.3f);
        });
    }

    /// <summary>
    /// left selects -1.5 or 1.5 on x.
    /// </summary>
    public void CreateKnockDust(bool left = true)
    {
        string partical;
        if (!Player.sharedPlayer().isFever)
        {
            partical = "particles/jueseDengQiang";
        }
        else
        {
            partical = "particles/jueseDengQiangFever";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            juesedengqiang = gameobject;
            juesedengqiang.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
            juesedengqiang.transform.localScale = Vector3.one;
            juesedengqiang.transform.localRotation = Quaternion.identity;
            if (left)
            {
                juesedengqiang.transform.localPosition = new Vector3(-1.5f, 0f, 0f);
            }
            else
            {
                juesedengqiang.transform.localPosition = new Vector3(1.5f, 0f, 0f);
            }
            // The off-on toggle replays components that start in OnEnable, even if the pooled
            // instance arrived already active.
            juesedengqiang.SetActive(value: false);
            juesedengqiang.SetActive(value: true);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(juesedengqiang, 0.5f);
        });
    }

    public void CreateCrossCheckPoint(Transform trs)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/CrossTheCheckpoint", delegate(GameObject gameObject)
        {
            cross_checkPoint = gameObject;
            cross_checkPoint.transform.parent = trs;
            cross_checkPoint.transform.localScale = Vector3.one;
            cross_checkPoint.transform.localRotation = Quaternion.identity;
            cross_checkPoint.transform.localPosition = new Vector3(0f, 0f, 0f);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(cross_checkPoint, 1f);
        });
    }

    /// <summary>
    /// Prefab with the _Chongci suffix, chosen by the spark's fever and event rules; it sits at the
    /// anchor for time seconds.
    /// </summary>
    public void CreateForwardAttack(Transform trs, float time = 2f)
    {
        string partical;
        if (Player.sharedPlayer().isFever)
        {
            partical = "particles/DaoGuangPaPa/fever/Daoguang_Fever_Chongci";
        }
        else if (!GameGate.sharedInstance.isSpecialEventTime())
        {
            string daoGuangPrefab = DaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab + "/Daoguang_" + daoGuangPrefab + "_Chongci";
        }
        else
        {
            string daoGuangPrefab2 = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().HuoDongDaoGuangConfig.DaoGuangPrefab;
            partical = "particles/DaoGuangPaPa/" + daoGuangPrefab2 + "/Daoguang_" + daoGuangPrefab2 + "_Chongci";
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partical, delegate(GameObject gameobject)
        {
            forwardAttack = gameobject;
            forwardAttack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            forwardAttack.transform.localScale = Vector3.one;
            forwardAttack.transform.localRotation = Quaternion.identity;
            forwardAttack.transform.localPosition = new Vector3(0f, 0f, 0f);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(forwardAttack, time);
        });
    }

    /// <summary>
    /// Not stored in a field; the callback's own reference is enough for the delayed return.
    /// </summary>
    public void CreateIngamePitchDiamondParticle()
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chizuanshi", delegate(GameObject gameobject)
        {
            gameobject.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            gameobject.transform.localScale = Vector3.one;
            gameobject.transform.localRotation = Quaternion.identity;
            gameobject.transform.localPosition = new Vector3(0f, 1.5f, -1f);
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(gameobject, 1.5f);
        });
    }

    /// <summary>
    /// Restarts by name: calls within 0.3 s cancel the pending spawn, so a burst of calls yields
    /// one effect 0.3 s after the last one.
    /// </summary>
    public void QUASAVIKDust()
    {
        StopCoroutine("QUASAVIKDustDelay");
        StartCoroutine("QUASAVIKDustDelay");
    }

    private System.Collections.IEnumerator QUASAVIKDustDelay()
    {
        yield return new WaitForSeconds(0.3f);
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/quasavik", delegate(GameObject gameobject)
        {
            quasavikParticle = gameobject;
            quasavikParticle.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            quasavikParticle.transform.localScale = Vector3.one;
            quasavikParticle.transform.localRotation = Quaternion.identity;
            quasavikParticle.transform.localPosition = Vector3.zero;
            quasavikParticle.gameObject.SetActive(value: true);
            // The instance is activated explicitly before its 1.8 s return is scheduled.
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(gameobject, 1.8f);
        });
    }

    /// <summary>
    /// Resets to nullObj after returning, so a repeated call does nothing.
    /// </summary>
    public void Recyclefeverjinru()
    {
        if (!(feverjinru == nullObj))
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(feverjinru);
            feverjinru = nullObj;
        }
    }

    /// <summary>
    /// Reactivates the held instance when one exists; otherwise it requests one.
    /// HideHuGanDaoPartical keeps the instance held, while KillHuGanDaoPartical returns it and
    /// restores the sentinel.
    /// </summary>
    public void ShowHuGanDaoParticle()
    {
        if (_gobjHuGanPartical != nullObj)
        {
            _gobjHuGanPartical.SetActive(value: true);
        }
        else
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/LiChang", delegate(GameObject gameObject)
            {
                _gobjHuGanPartical = gameObject;
                _gobjHuGanPartical.transform.parent = Player.sharedPlayer().transform.GetChild(4);
                _gobjHuGanPartical.transform.localScale = Vector3.one;
                _gobjHuGanPartical.transform.localPosition = Vector3.zero;
                _gobjHuGanPartical.transform.localRotation = Quaternion.identity;
            });
        }
    }

    public void KillHuGanDaoPartical()
    {
        if (_gobjHuGanPartical != nullObj)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(_gobjHuGanPartical);
            _gobjHuGanPartical = nullObj;
        }
    }

    public void HideHuGanDaoPartical()
    {
        if (_gobjHuGanPartical != nullObj)
        {
            _gobjHuGanPartical.SetActive(value: false);
        }
    }

    /// <summary>
    /// Any earlier instance is returned first; the new one lives 2 s.
    /// </summary>
    public void CreateGetBluXinPianTeXia()
    {
        RecyclGetBluXinPianTeXiao();
        ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/GetBlueSuiPianTeXiao", delegate(GameObject gameobject)
        {
            GetBluXinPianTeXiao = gameobject;
            GetBluXinPianTeXiao.transform.parent = Player.sharedPlayer().transform.GetChild(4);
            GetBluXinPianTeXiao.transform.localScale = Vector3.one;
            GetBluXinPianTeXiao.transform.localPosition = Vector3.zero;
            GetBluXinPianTeXiao.transform.localEulerAngles = Vector3.zero;
            GetBluXinPianTeXiao.transform.localRotation = Quaternion.identity;
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(GetBluXinPianTeXiao, 2f);
        });
    }

    private void RecyclGetBluXinPianTeXiao()
    {
        if (GetBluXinPianTeXiao != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(GetBluXinPianTeXiao);
        }
        GetBluXinPianTeXiao = nullObj;
    }

    /// <summary>
    /// Requests the number model once and keeps it under the player root, applying layer 22 with
    /// NGUITools.SetChildLayer. In fever the model is hidden and the number is ignored.
    /// </summary>
    public void CreatRandomNumbPartical(int number)
    {
        if (ShowRandomPartical == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/NumberModle", delegate(GameObject gameobject)
            {
                ShowRandomPartical = gameobject;
                ShowRandomPartical.transform.parent = Player.sharedPlayer().transform;
                ShowRandomPartical.transform.localScale = Vector3.one;
                ShowRandomPartical.transform.localPosition = Vector3.zero;
                ShowRandomPartical.transform.localEulerAngles = Vector3.zero;
                NGUITools.SetChildLayer(ShowRandomPartical.transform, 22);
            });
        }
        if (Player.sharedPlayer().isFever)
        {
            ShowRandomPartical.transform.gameObject.SetActive(value: false);
            return;
        }
        ShowRandomPartical.transform.gameObject.SetActive(value: true);
        // Child i of the first child is active only when i == number - 1. number 3 turns on index
        // 2; 0, or a number above the child count, turns every child off.
        for (int i = 0; i < ShowRandomPartical.transform.GetChild(0).childCount; i++)
        {
            ShowRandomPartical.transform.GetChild(0).GetChild(i).gameObject.SetActive(i == number - 1);
        }
    }

    /// <summary>
    /// Does nothing until the number model exists.
    /// </summary>
    public void ShowOrHideRandomNumbPartical(bool isShow)
    {
        if (ShowRandomPartical != null)
        {
            ShowRandomPartical.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Fetches only while the field is null, so repeated Show calls after arrival keep a single
    /// instance. HideJinShenPartical returns it and clears the field to null.
    /// </summary>
    public void ShowJinShenPartical()
    {
        if (JinShen1 == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/JinShenPartical1", delegate(GameObject gameObject)
            {
                JinShen1 = gameObject;
                JinShen1.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
                JinShen1.transform.localScale = Vector3.one;
                JinShen1.transform.localPosition = Vector3.zero;
                JinShen1.transform.localRotation = Quaternion.identity;
            });
        }
    }

    public void HideJinShenPartical()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(JinShen1);
        JinShen1 = null;
    }

    /// <summary>
    /// Same fetch-once pattern as ShowJinShenPartical, using JinShen2.
    /// </summary>
    public void ShowJinShen2Partical()
    {
        if (JinShen2 == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/JinShenPartical2", delegate(GameObject gameObject)
            {
                JinShen2 = gameObject;
                JinShen2.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
                JinShen2.transform.localScale = Vector3.one;
                JinShen2.transform.localPosition = Vector3.zero;
                JinShen2.transform.localRotation = Quaternion.identity;
            });
        }
    }

    public void HideJinShen2Partical()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(JinShen2);
        JinShen2 = null;
    }

    /// <summary>
    /// Same fetch-once pattern, using JinShen3.
    /// </summary>
    public void ShowJinShen3Partical()
    {
        if (JinShen3 == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/JinShenPartical3", delegate(GameObject gameObject)
            {
                JinShen3 = gameObject;
                JinShen3.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
                JinShen3.transform.localScale = Vector3.one;
                JinShen3.transform.localPosition = Vector3.zero;
                JinShen3.transform.localRotation = Quaternion.identity;
            });
        }
    }

    public void HideJinShen3Partical()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(JinShen3);
        JinShen3 = null;
    }

    /// <summary>
    /// Same fetch-once pattern; HideZiDongDaGuaiPartical returns the instance and clears the field.
    /// </summary>
    public void ShowZiDongDaGuaiPartical()
    {
        if (ZiDongDaGuai == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/ZiDongDaGuaiPartical", delegate(GameObject gameObject)
            {
                ZiDongDaGuai = gameObject;
                ZiDongDaGuai.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
                ZiDongDaGuai.transform.localScale = Vector3.one;
                ZiDongDaGuai.transform.localPosition = Vector3.zero;
                ZiDongDaGuai.transform.localRotation = Quaternion.identity;
            });
        }
    }

    public void HideZiDongDaGuaiPartical()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(ZiDongDaGuai);
        ZiDongDaGuai = null;
    }

    /// <summary>
    /// Same fetch-once pattern; HideBianDaPartical returns the instance and clears the field.
    /// </summary>
    public void ShowBianDaPartical()
    {
        if (BianDaPartical == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/BianDaPartical", delegate(GameObject gameObject)
            {
                BianDaPartical = gameObject;
                BianDaPartical.transform.parent = Player.sharedPlayer().transform.GetChild(4).transform;
                BianDaPartical.transform.localScale = Vector3.one;
                BianDaPartical.transform.localPosition = Vector3.zero;
                BianDaPartical.transform.localRotation = Quaternion.identity;
            });
        }
    }

    public void HideBianDaPartical()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(BianDaPartical);
        BianDaPartical = null;
    }
}
