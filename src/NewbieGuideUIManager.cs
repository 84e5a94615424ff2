/*
 * Drives the on-screen newbie guide of a NGUI-based UI: conversation panels, swipe-direction
 * arrows, hint fingers, labels and mode-end panels, all found as children of this object by fixed
 * child index or name. Awake hands this instance to NewbieGuideService, Start caches the children
 * (most of them only in the "SC_Game" scene) and registers for guide notifications, and the guide
 * service drives TryShowGuide and SkipGuide. Showing a step slows or pauses play through
 * Time.timeScale, the player's clockScale and movement, and CloseAllUIVissionEffect undoes all of
 * that before the next step. A DOTween sequence eases Time.timeScale down for arrow steps, while
 * the arrow animation speed is raised to match. The Shipei methods pick per-ResolutionType
 * positions from the Vector3 fields below.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Child layout this class relies on under its own transform: 0 holds the arrow icons, 1 the
/// conversation panels, 6 the small guide, 7 a further panel, 8 the click button and 9 the monster
/// blood hint; changing the prefab order breaks every cached lookup in Start.
/// </summary>
public class NewbieGuideUIManager : MonoBehaviour, INewbieGuideUIManager
{
    /// <summary>
    /// Vertical offsets added to the base y of the role HP (500) and ATK (480) positions below,
    /// e.g. 500 + 80 gives a y of 580.
    /// </summary>
    static float POSYIpxShiPei = 80f;
    static float POSYHuaWeishipei = 50f;
    static float POSYSBSamsunshipei = 170f;
    static float POSYSonyshipei = 150f;

    /// <summary>
    /// Horizontal offsets subtracted from the base x of -200, e.g. -200 - 36 gives an x of -236;
    /// static so the instance field initializers below can read them.
    /// </summary>
    static float POSXGpadshipei = 36f;
    static float POSXOther1shipei = 22f;
    static float POSXOther2shipei = 18f;
    static float POSXIPdshipei = 106f;


    /// <summary>
    /// Local positions for the monster blood hint; every non-default variant here is (0, 193, 0),
    /// 37 units above the default (0, 156, 0).
    /// </summary>
    Vector3 GuideJokerHPXuetiao = new Vector3(0f, 156f, 0f);
    Vector3 IpxGuideJokerHPXuetiao = new Vector3(0f, 193f, 0f);
    Vector3 SonYGuideJokerHPXuetiao = new Vector3(0f, 193f, 0f);
    Vector3 HuaweiJokerHPXuetiao = new Vector3(0f, 193f, 0f);
    Vector3 SBsamsonJokerHPXuetiao = new Vector3(0f, 193f, 0f);
    /// <summary>
    /// Each role HP variant is derived from the shared base (-200, 500, -2200) by adding one of the
    /// y offsets or subtracting one of the x offsets above.
    /// </summary>
    Vector3 GuideRoleHP = new Vector3(-200, 500, -2200f);
    Vector3 IpxGuideRoleHP = new Vector3(-200, 500 + POSYIpxShiPei, -2200);
    Vector3 HuaWeiRoleHP = new Vector3(-200, 500 + POSYHuaWeishipei, -2200);
    Vector3 SBsamsunRoleHP = new Vector3(-200, 500 + POSYSBSamsunshipei, -2200);
    Vector3 SonyRoleHP = new Vector3(-200, 500 + POSYSonyshipei, -2200);

    Vector3 GpadGuideRoleHP = new Vector3(-200 - POSXGpadshipei, 500, -2200f);
    Vector3 Other1GuideRoleHP = new Vector3(-200 - POSXOther1shipei, 500, -2200);
    Vector3 Other2GuideRoleHP = new Vector3(-200 - POSXOther2shipei, 500, -2200f);
    Vector3 ipadGuideRoleHP = new Vector3(-200 - POSXIPdshipei, 500, -2200f);




    /// <summary>
    /// Same derivation as the HP group but from a base y of 480, so each ATK position sits 20 units
    /// below its HP counterpart.
    /// </summary>
    Vector3 GuideRoleATK = new Vector3(-200, 480, -2200);
    Vector3 ipxGuideRoleATK = new Vector3(-200, 480 + POSYIpxShiPei, -2200);
    Vector3 HuaWeiRoleATK = new Vector3(-200, 480 + POSYHuaWeishipei, -2200);
    Vector3 SBsamsunRoleATK = new Vector3(-200, 480 + POSYSBSamsunshipei, -2200);
    Vector3 SonyRoleATK = new Vector3(-200, 480 + POSYSonyshipei, -2200);



    Vector3 GpadGuideRoleATK = new Vector3(-200 - POSXGpadshipei, 480, -2200);
    Vector3 Other1GuideRoleATK = new Vector3(-200 - POSXOther1shipei, 480, -2200);
    Vector3 Other2GuideRoleATK = new Vector3(-200 - POSXOther2shipei, 480, -2200);
    Vector3 ipadGuideRoleATK = new Vector3(-200 - POSXIPdshipei, 480, -2200);


    /// <summary>
    /// Local positions for the task finger; only the four variants after the blank line differ from
    /// the default x of -96.
    /// </summary>
    Vector3 GuideTask = new Vector3(-96, -520, -2200);
    Vector3 ipxGuideTask = new Vector3(-96, -520, -2200);
    Vector3 SBsamsunGuideTask = new Vector3(-96, -520, -2200);
    Vector3 HuaWeiGuideTask = new Vector3(-96, -520, -2200);
    Vector3 SonYGuideTask = new Vector3(-96, -520, -2200);


    Vector3 GpadGuideTask = new Vector3(-60, -520, -2200);
    Vector3 Other1GuideTask = new Vector3(-74, -520, -2200);
    Vector3 Other2GuideTask = new Vector3(-78, -520, -2200);
    Vector3 ipadGuideTask = new Vector3(10, -520, -2200);


    /// <summary>
    /// Local positions for the conversation child, applied by TaskShouzhiShipei and both fever
    /// methods.
    /// </summary>
    Vector3 GuideTaskLable = new Vector3(0, -200, 0);
    Vector3 ipxGuideTaskLable = new Vector3(0, -120, 0);
    Vector3 SBsamsunGuideTaskLable = new Vector3(0, -30, 0);
    Vector3 HuaWeiGuideTaskLable = new Vector3(0, -150, 0);
    Vector3 SonYGuideTaskLable = new Vector3(0, -50, 0);

    /// <summary>
    /// Local positions for the small guide's label parent, chosen once by GuideShipei.
    /// </summary>
    Vector3 GuideLabelPos = new Vector3(0f, -240f, 0f);
    Vector3 ipxGuideLabelPos = new Vector3(0f, -240f, 0f);
    Vector3 SBsamsunGuideLabelPos = new Vector3(0f, 130, 0f);
    Vector3 HuaWeiGuideLabelPos = new Vector3(0f, 10, 0f);
    Vector3 SonYGuideLabelPos = new Vector3(0f, 110, 0f);
    /// <summary>
    /// Places the small guide's label parent for the current resolution type, checking one type per
    /// branch and returning on the first match, with GuideLabelPos as the fallback;
    /// LittleGuideLableParent must already be cached, so this only runs from the "SC_Game" branch
    /// of Start.
    /// </summary>
    void GuideShipei()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            LittleGuideLableParent.transform.localPosition = SonYGuideLabelPos;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            LittleGuideLableParent.transform.localPosition = HuaWeiGuideLabelPos;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX || GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            LittleGuideLableParent.transform.localPosition = ipxGuideLabelPos;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            LittleGuideLableParent.transform.localPosition = SBsamsunGuideLabelPos;
            return;
        }
        LittleGuideLableParent.transform.localPosition = GuideLabelPos;
    }
    /// <summary>
    /// Positions the monster blood hint for the current resolution type before
    /// showintroANDguangquan activates it; any type without its own branch gets
    /// GuideJokerHPXuetiao.
    /// </summary>
    void MonsterBloodShipei()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX || GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            GobjMonsterBlood.transform.localPosition = IpxGuideJokerHPXuetiao;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            GobjMonsterBlood.transform.localPosition = HuaweiJokerHPXuetiao;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            GobjMonsterBlood.transform.localPosition = SBsamsonJokerHPXuetiao;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            GobjMonsterBlood.transform.localPosition = SonYGuideJokerHPXuetiao;

            return;
        }
        GobjMonsterBlood.transform.localPosition = GuideJokerHPXuetiao;
    }
    /// <summary>
    /// Places both the task finger and the conversation child for the current resolution type; the
    /// branches after the first four each pair a finger position with its own label position, while
    /// the first four share GuideTaskLable.
    /// </summary>
    void TaskShouzhiShipei()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPad || GameGate.sharedInstance.GetResolutionType == ResolutionType.iPadPro)
        {
            LittleGuideShouzhi.transform.localPosition = ipadGuideTask;

            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Gpad)
        {
            LittleGuideShouzhi.transform.localPosition = GpadGuideTask;
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Other1)
        {
            LittleGuideShouzhi.transform.localPosition = Other1GuideTask;
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Other2)
        {
            LittleGuideShouzhi.transform.localPosition = Other2GuideTask;
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }

        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            LittleGuideShouzhi.transform.localPosition = SonYGuideTask;
            BigGuideChild.transform.localPosition = SonYGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX || GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            LittleGuideShouzhi.transform.localPosition = ipxGuideTask;
            BigGuideChild.transform.localPosition = ipxGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            LittleGuideShouzhi.transform.localPosition = HuaWeiGuideTask;
            BigGuideChild.transform.localPosition = HuaWeiGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            LittleGuideShouzhi.transform.localPosition = SBsamsunGuideTask;
            BigGuideChild.transform.localPosition = SBsamsunGuideTaskLable;
            return;
        }
        LittleGuideShouzhi.transform.localPosition = GuideTask;
        BigGuideChild.transform.localPosition = GuideTaskLable;
    }
    /// <summary>
    /// Moves the dialog box down by a per-type amount (100 by default, 250, 180, 150 or 270)
    /// relative to where it is now, undoing the upward move made by StartFeverGuideEndShipei.
    /// Because the move is relative, the two must be called in pairs for the same resolution type:
    /// starting at y = 0 with an offset of 180, the start call gives 180 and this call returns it
    /// to 0, while calling either twice drifts the box.
    /// </summary>
    void FeverGuideEndShipei()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPad || GameGate.sharedInstance.GetResolutionType == ResolutionType.iPadPro)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;

            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Gpad)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Other1)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }

        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Other2)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 250f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = SonYGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX || GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 180f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = ipxGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 150f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = HuaWeiGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 270f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = SBsamsunGuideTaskLable;
            return;
        }
        GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y - 100f, GobjDuiHuaKuang.transform.localPosition.z);
        BigGuideChild.transform.localPosition = GuideTaskLable;
    }
    /// <summary>
    /// Moves the dialog box up by the same per-type amounts FeverGuideEndShipei later subtracts,
    /// and resets the conversation child's position.
    /// </summary>
    void StartFeverGuideEndShipei()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPad || GameGate.sharedInstance.GetResolutionType == ResolutionType.iPadPro)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;

            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Gpad)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Other1)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }

        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Other2)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 100f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = GuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 250f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = SonYGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX || GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 180f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = ipxGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 150f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = HuaWeiGuideTaskLable;
            return;
        }
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 270f, GobjDuiHuaKuang.transform.localPosition.z);
            BigGuideChild.transform.localPosition = SBsamsunGuideTaskLable;
            return;
        }
        GobjDuiHuaKuang.transform.localPosition = new Vector3(GobjDuiHuaKuang.transform.localPosition.x, GobjDuiHuaKuang.transform.localPosition.y + 100f, GobjDuiHuaKuang.transform.localPosition.z);
        BigGuideChild.transform.localPosition = GuideTaskLable;
    }
    #region MonoBehaviour Lifecycle

    /// <summary>
    /// Registers this instance with the guide service in Awake, so the service can reach it before
    /// any Start code runs.
    /// </summary>
    void Awake()
    {
        NewbieGuideService.newbieGuideUIManager = this;
    }

    /// <summary>
    /// Caches guide children by fixed index; the conversation objects are looked up in every scene,
    /// the rest only in "SC_Game", so methods that use those fields depend on that scene.
    /// </summary>
    void Start()
    {
        GobjBigGuide = transform.GetChild(1).gameObject;
        BigGuideChild = GobjBigGuide.transform.GetChild(0).gameObject;
        BigGuideClickButton = BigGuideChild.transform.GetChild(2).gameObject;
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Game")
        {
            ClickButton = transform.GetChild(8).gameObject;
            GobjJiantou = transform.GetChild(0).gameObject;
            GobjLittleGuide = transform.GetChild(6).gameObject;
            LittleGuideChild = GobjLittleGuide.transform.GetChild(0).gameObject;
            LittleGuideShouzhi = LittleGuideChild.transform.GetChild(1).gameObject;
            LittleGuideLableParent = LittleGuideChild.transform.GetChild(0).gameObject;
            LittleGuideLable = LittleGuideChild.transform.GetChild(0).transform.GetChild(0).gameObject;
            GobjMonsterBlood = transform.GetChild(9).gameObject;
            // Same lookup as just above, repeated inside the scene branch.
            BigGuideClickButton = BigGuideChild.transform.GetChild(2).gameObject;
            BigGuideLock = BigGuideChild.transform.GetChild(3).gameObject;
            BigGuideDontLock = BigGuideChild.transform.GetChild(4).gameObject;
            // Hides the monster blood hint and the skip lock until a guide step asks for them,
            // then applies the label-parent position for the current resolution.
            GobjMonsterBlood.SetActive(false);
            BigGuideLock.SetActive(false);
            GuideShipei();
        }

        //Register Listen
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.GUIDE_SHOW_ARROW_IMMEDIATE);

        // Guidebattle
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_GUIDE_BATTLE_END_UI);
        // Each show/hide pair of notifications here corresponds to one of the mode-end panels
        // toggled by the reset…EndUIState methods below.
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_GUIDE_BATTLE_END_UI);

        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_DARKMODE_END_UI);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_DARKMODE_END_UI);

        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_GOLDCITYMODE_END_UI);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_GOLDCITYMODE_END_UI);


        //任务指引
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.GUIDE_SHOW_TASK_GUANGQUAN);
        // Task guide notifications: the fever guide start and end, the task finger, and closing
        // the finger.
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_FEVER_GUIDE_END);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CLOSE_SHOUZHI);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_GUIDE_FEVER);



        //监听新手引导上的新手引导箭头提示
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_INTRO_AND_GUANG);
        // Arrow hint notifications; CLoseIntro also posts SHOW_INTRO_AND_GUANG itself to chain a
        // second intro.
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_CONVERSATION_SKIPBTH);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_ARROW_FOR_GUIDETIPS);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
    }

    /// <summary>
    /// Starts the fever guide: shifts the dialog box up, takes control from the player and freezes
    /// movement and the player clock (clockScale 0.000001), shows the localized label with the
    /// finger hidden. SetTimeScale then copies whatever timeScaleTweener last held into
    /// Time.timeScale, which is 1 unless an arrow tween has run.
    /// </summary>
    void Showguidefever()
    {
        StartFeverGuideEndShipei();
        curPlay.isControl = false;
        curPlay.basicMovement.PauseMove();
        curPlay.clockScale = 0.000001f;
        LittleGuideLableParent.gameObject.SetActive(true);
        // The label text is only set if the cached label object carries a UILabel.
        if (LittleGuideLable.GetComponent<UILabel>() != null)
        {

            LittleGuideLable.GetComponent<UILabel>().text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_Fever");
        }
        LittleGuideChild.gameObject.SetActive(true);
        GobjLittleGuide.gameObject.SetActive(true);

        LittleGuideShouzhi.gameObject.SetActive(false);

        SetTimeScale();
    }


    /// <summary>
    /// Ends the fever guide: shows the blood finger, shifts the dialog box back down by the amount
    /// the start added, and shows the small guide without its label.
    /// </summary>
    void ShowFeverGuideEnd()
    {
        GameBattleManager.instance.SetBloodGuideShouZhiShow(true);
        FeverGuideEndShipei();
        LittleGuideLableParent.gameObject.SetActive(false);
        LittleGuideChild.SetActive(true);
        GobjLittleGuide.SetActive(true);
    }

    void Closeshouzhi()
    {
        GobjLittleGuide.SetActive(false);
    }

    /// <summary>
    /// Shows the current guide step. It first clears any previous step's effects (except for guide
    /// 11), then either fills and shows a conversation panel while time is nearly stopped, or shows
    /// a direction arrow with its description and starts the slow-motion tween. Index -1 means
    /// there is no active guide, so only the intro type is reset.
    /// </summary>
    public void TryShowGuide()
    {
        int guideIndex = guideData.GetGuideIndex();
        if (guideIndex != 11)
        {
            CloseAllUIVissionEffect();

        }

        if (guideIndex == -1)
        {
            if (curPlay != null)
            {
                curPlay.SetIntroType(-1);
            }
            return;
        }

        NewbieGuideStepData stepData = guideData.GetGuideStepData();
        int convrIndex = guideData.GetConversationIndex();
        // The conversation path runs only while the conversation index still points inside the
        // step's conversation array; past its end the step falls through to the arrow path.
        if (stepData.HasConversation && convrIndex <= (stepData.conversation.Length - 1))
        {
            // Time.timeScale of 0.00001 nearly freezes scaled time; the in-game pause notification
            // is only sent once the player has started.
            Time.timeScale = 0.00001f;
            if (curPlay && curPlay.isStarted)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_GAME);
            }

            // coachConversationIndex picks which child panel under GobjBigGuide shows this line;
            // inside it, child 0/0 takes the localized line and child 0/1 the step description.
            string conChat = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(stepData.conversation[convrIndex]);
            (GobjBigGuide.transform.GetChild(stepData.coachConversationIndex[convrIndex]).GetChild(0).GetChild(0).GetComponent<UILabel>()).text = conChat;
            (GobjBigGuide.transform.GetChild(stepData.coachConversationIndex[convrIndex]).GetChild(0).GetChild(1).GetComponent<UILabel>()).text = stepData.guideDesc;


            // A step whose icon is NO_ICON_STATUS falls back to a fixed sprite name so child 0/5
            // always shows a sprite.
            string konyuName = stepData.conversationIconName[convrIndex];
            if (konyuName == NO_ICON_STATUS)
            {
                konyuName = "Player_Icon_Gantanhao";
            }
            GobjBigGuide.transform.GetChild(stepData.coachConversationIndex[convrIndex]).GetChild(0).GetChild(5).GetComponent<UISprite>().spriteName = konyuName;
            GobjBigGuide.transform.GetChild(stepData.coachConversationIndex[convrIndex]).GetChild(0).GetChild(5).gameObject.SetActive(true);


            // The panel is activated inside the coroutine rather than here, so click permission
            // and the child 2 state are set one wait later.
            StartCoroutine(DelayToPermitClickContinueButton(GobjBigGuide.transform.GetChild(stepData.coachConversationIndex[convrIndex]).gameObject));
        }
        else
        {
            // Intro type 99 marks an arrow step; CheckPauseGameStatus later replaces it with the
            // type matching the step's input.
            curPlay.SetIntroType(99);
            curGuideIconIndex = stepData.guideIconIndex;
            GameObject hintObj = GobjJiantou.transform.GetChild(curGuideIconIndex).gameObject;
            hintObj.transform.localPosition = stepData.guideIconPositon;
            // Any icon other than SINGLE_PLAIN_TYPE starts with its description hidden, and it is
            // shown again below only when the step has a description.
            if (curGuideIconIndex != (int)ICON_TYPE.SINGLE_PLAIN_TYPE)
            {
                hintObj.transform.GetChild((int)ICON_COMP_TYPE.DESC).gameObject.SetActive(false);
            }


            setArrowEffect(curGuideIconIndex, stepData.isAir, hintObj);

            if (stepData.guideDesc != "")
            {
                hintObj.transform.GetChild((int)ICON_COMP_TYPE.DESC).gameObject.SetActive(true);
                hintObj.transform.GetChild((int)ICON_COMP_TYPE.DESC).GetChild(0).gameObject.SetActive(true);
                // Icons up to DOWN use a single description label (DLABLE); any later icon type
                // writes the same text into both NLABLE and LABLE.
                if (curGuideIconIndex <= (int)ICON_TYPE.DOWN)
                {
                    hintObj.transform.GetChild((int)ICON_COMP_TYPE.DESC).GetChild((int)ICON_DESC_TYPE.DLABLE).GetComponent<UILabel>().text = stepData.guideDesc;
                }
                else
                {
                    hintObj.transform.GetChild((int)ICON_COMP_TYPE.DESC).GetChild((int)ICON_DESC_TYPE.NLABLE).GetComponent<UILabel>().text = stepData.guideDesc;
                    hintObj.transform.GetChild((int)ICON_COMP_TYPE.DESC).GetChild((int)ICON_DESC_TYPE.LABLE).GetComponent<UILabel>().text = stepData.guideDesc;
                }
            }
        }
    }

    /// <summary>
    /// Builds a three-stage DOTween sequence that eases Time.timeScale down for the four direction
    /// arrows, then shows the arrow through callBack4Slowly. Other icon types get no slowdown.
    /// </summary>
    void setArrowEffect(int guideIconIndex, bool isAir, GameObject hintObj)
    {
        if (guideIconIndex == (int)ICON_TYPE.LEFT ||
                guideIconIndex == (int)ICON_TYPE.RIGHT ||
                guideIconIndex == (int)ICON_TYPE.UP ||
                guideIconIndex == (int)ICON_TYPE.DOWN)
        {
            // Both branches of endThreshold give 0.1; only the first stage's duration depends on
            // isAir.
            float startThreshold = isAir ? 0.001f : 0.351f;
            float endThreshold = isAir ? 0.1f : 0.1f;
            timeScaleTweener = 1f;
            Sequence1 = DOTween.Sequence();
            Sequence1.SetLoops(1);
            float threshold = startThreshold;
            float endT = endThreshold;
            // Each stage tweens timeScaleTweener to a tenth of the previous end value in a tenth
            // of the previous duration. On the ground: 1 to 0.1 in 0.351, 0.1 to 0.01 in 0.0351,
            // then 0.01 to 0.001 in 0.00351; in the air the durations start at 0.001 instead.
            // OnUpdate copies each step into Time.timeScale.
            for (int i = 0; i < 3; i++)
            {
                Sequence1.Append(
                    DOTween.To(() => timeScaleTweener, x => timeScaleTweener = x, endT, threshold)
                        .OnUpdate(SetTimeScale)
                        .SetEase(Ease.Linear));
                threshold *= 0.1f;
                endT *= 0.1f;
            }
            Sequence1.Play();
            // The callback is appended after Play, so it runs once the three stages finish, unless
            // the sequence is killed first, as guideShowArrowImmediate and CloseAllUIVissionEffect
            // do.
            Sequence1.AppendCallback(() => callBack4Slowly(guideIconIndex));
        }

    }
    /// <summary>
    /// Shows a conversation panel at full scale, then after a short wait either takes control from
    /// the player (guide 11) or unfreezes buttons, and sets child 2 of the panel. The wait is in
    /// scaled time, so with TryShowGuide's timeScale of 0.00001 a 0.00001-second wait takes about
    /// one real second.
    /// </summary>
    IEnumerator DelayToPermitClickContinueButton(GameObject Obj)
    {
        Obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Obj.SetActive(true);
        yield return new WaitForSeconds(0.00001f);
        int guideIndex = guideData.GetGuideIndex();
        if (guideIndex == 11)
        {
            curPlay.isControl = false;
        }
        else
        {
            MyButton.isFreeze = false;
        }

        // Child 2 is hidden only for guide 22 or 25, and only when the statistics service allows
        // the matching skip button; every other case shows it.
        if ((JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowHugeGuideSkipBth() && guideIndex == 22) || (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanShowFMFYZBGuideSkipBth() && guideIndex == 25))
        {
            Obj.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            Obj.transform.GetChild(2).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Rescales the arrow's hint animation against the current time scale so it keeps a steady
    /// visible pace: speed = 0.8 / timeScale, e.g. 0.8 at 1, 8 at 0.1 and 800 at 0.001. Every
    /// direction case selects the same clip name, and non-direction indices are left unchanged.
    /// </summary>
    void setArrowAnimationSpeed(int index, float timeScale)
    {
        if (index == (int)ICON_TYPE.LEFT ||
               index == (int)ICON_TYPE.RIGHT ||
               index == (int)ICON_TYPE.UP ||
               index == (int)ICON_TYPE.DOWN)
        {
            string animationName = "zuohua";
            switch (index)
            {
                case (int)ICON_TYPE.LEFT:
                    animationName = "zuohua";
                    break;
                case (int)ICON_TYPE.RIGHT:
                    animationName = "zuohua";
                    break;
                case (int)ICON_TYPE.UP:
                    animationName = "zuohua";
                    break;
                case (int)ICON_TYPE.DOWN:
                    animationName = "zuohua";
                    break;
                default:
                    break;
            }
            GobjJiantou.transform.GetChild(index).GetChild((int)ICON_ANIM_TYPE.ANIM).GetChild((int)ICON_COMP_TYPE.HINT).GetComponent<Animation>()[animationName].speed = 0.8f / timeScale;
        }
    }
    /// <summary>
    /// Used as the tween's OnUpdate callback, so Time.timeScale follows timeScaleTweener every
    /// tween frame.
    /// </summary>
    void SetTimeScale()
    {
        Time.timeScale = timeScaleTweener;
    }

    /// <summary>
    /// Hides every active conversation panel together with its child 2, and once the player has
    /// started, also hides root children 6 and 7.
    /// </summary>
    void CloseAllConversation()
    {
        for (int i = 0; i < GobjBigGuide.transform.childCount; i++)
        {
            if (GobjBigGuide.transform.GetChild(i).gameObject.activeSelf)
            {
                GobjBigGuide.transform.GetChild(i).gameObject.SetActive(false);
                GobjBigGuide.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }

        if (curPlay && curPlay.isStarted)
        {
            transform.GetChild(6).gameObject.SetActive(false);
            transform.GetChild(7).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Deactivates every active arrow child; the direction range and the other icons take the same
    /// action.
    /// </summary>
    void CloseAllHint()
    {
        for (int i = 0; i < GobjJiantou.transform.childCount; i++)
        {
            if (GobjJiantou.transform.GetChild(i).gameObject.activeSelf)
            {
                if (i >= (int)ICON_TYPE.LEFT && i <= (int)ICON_TYPE.DOWN)
                {
                    GobjJiantou.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    GobjJiantou.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Resets all guide effects before a new step: clears the current icon, re-arms showArrowNow,
    /// kills the slow-motion sequence so it stops writing Time.timeScale, restores time and the
    /// player clock, resumes movement and hides conversations. The order matters: the sequence is
    /// killed before timeScale is restored, otherwise a running tween would lower it again.
    /// </summary>
    void CloseAllUIVissionEffect()
    {
        curGuideIconIndex = -1;
        isExcuteSlowly = false;
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Game")
        {

            // The lock objects are only cached in "SC_Game", hence the scene check.
            BigGuideLock.SetActive(false);
            BigGuideDontLock.SetActive(false);
            GameBattleManager.instance.SetBloodGuideShouZhiShow(false);
        }

        if (Sequence1 != null)
        {
            Sequence1.Kill();
        }

        // Only a slowed time scale is restored; a value above 1 is left as is.
        if (Time.timeScale < 1.0f)
        {
            Time.timeScale = 1f;

        }

        if (curPlay != null)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
            curPlay.clockScale = 1f;
            if (curPlay.isStarted)
                curPlay.basicMovement.ReStartMove();
        }

        CloseAllConversation();

        // Arrow hints are left as they are in "SC_Home".
        if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("SC_Home"))
        {
            CloseAllHint();
        }
    }

    /// <summary>
    /// Cuts the slowdown short and shows the current arrow now; killing the sequence also drops its
    /// appended callback, so the arrow is shown only once.
    /// </summary>
    void guideShowArrowImmediate()
    {
        if (Sequence1 != null)
        {
            Sequence1.Kill();
        }
        showArrowNow(curGuideIconIndex);
    }

    /// <summary>
    /// Tween-end callback; routes through showArrowNow so the guard there prevents a double show.
    /// </summary>
    void callBack4Slowly(int _index)
    {
        showArrowNow(_index);
    }
    /// <summary>
    /// isExcuteSlowly lets only the first call per step start the show coroutine;
    /// CloseAllUIVissionEffect clears it for the next step.
    /// </summary>
    void showArrowNow(int index)
    {
        if (isExcuteSlowly == true)
        {
            return;
        }
        isExcuteSlowly = true;

        StartCoroutine(DelayTweenArrowShow(index));
    }

    /// <summary>
    /// Shows a tip arrow straight away with the time scale passed in the notification, not
    /// Time.timeScale, and without touching the intro type.
    /// </summary>
    void RealShowArrowForGuideTips(int index, float timescale = 1f)
    {
        Transform trsfArrow = GobjJiantou.transform.GetChild(index);
        setArrowAnimationSpeed(index, timescale);
        trsfArrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the animation speed from the time scale at this moment, activates the arrow one frame
    /// later, then syncs the player's intro type with the step's expected input.
    /// </summary>
    IEnumerator DelayTweenArrowShow(int index)
    {
        Transform trsfArrow = GobjJiantou.transform.GetChild(index);
        setArrowAnimationSpeed(index, Time.timeScale);
        yield return null; // 等待一帧
        trsfArrow.gameObject.SetActive(true);

        CheckPauseGameStatus();
    }

    /// <summary>
    /// Maps the step's inputName to the player's intro type: "LeftSlice", "RightSlice", "UpSlice"
    /// and "DownSlice" give 0 to 3, "PlainDesc" gives 99, anything else gives -1 and also posts the
    /// resume-game notification. With no step data it does nothing.
    /// </summary>
    void CheckPauseGameStatus(NewbieGuideStepData guideStepData = null)
    {
        if (guideStepData == null)
        {
            guideStepData = guideData.GetGuideStepData();
        }
        if (guideStepData == null)
        {
            return;
        }
        int iconType = -1;
        if (guideStepData.inputName == "LeftSlice")
        {
            iconType = 0;
        }
        else if (guideStepData.inputName == "RightSlice")
        {
            iconType = 1;
        }
        else if (guideStepData.inputName == "UpSlice")
        {
            iconType = 2;
        }
        else if (guideStepData.inputName == "DownSlice")
        {
            iconType = 3;
        }
        else if (guideStepData.inputName == "PlainDesc")
        {
            iconType = 99;
        }

        curPlay.SetIntroType(iconType);
        if (iconType == -1)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
        }
    }

    /// <summary>
    /// Each reset…EndUIState method looks up its panel by child name and toggles it, doing nothing
    /// when the panel is not present under this object.
    /// </summary>
    void resetBattleEndUIState(bool isShow)
    {
        Transform trsfGuideBattleEndUI = this.transform.Find("Guide_EndBattle");
        if (trsfGuideBattleEndUI != null)
        {
            trsfGuideBattleEndUI.gameObject.SetActive(isShow);
        }
    }

    void resetDarkModeEndUIState(bool isShow)
    {
        Transform trsfGuideBattleEndUI = this.transform.Find("Guide_DarkEndBattle");
        if (trsfGuideBattleEndUI != null)
        {
            trsfGuideBattleEndUI.gameObject.SetActive(isShow);
        }
    }
    void showDarkModeEndUI()
    {
        resetDarkModeEndUIState(true);
    }

    void hideDarkModeEndUI()
    {
        resetDarkModeEndUIState(false);
    }


    void resetGoldCityModeEndUIState(bool isShow)
    {
        Transform trsfGuideBattleEndUI = this.transform.Find("Guide_GoldenEndBattle");
        if (trsfGuideBattleEndUI != null)
        {
            trsfGuideBattleEndUI.gameObject.SetActive(isShow);
        }
    }

    void showGoldCityModeEndUI()
    {
        resetGoldCityModeEndUIState(true);
    }

    void hideGoldCityModeEndUI()
    {
        resetGoldCityModeEndUIState(false);
    }

    void showGuideBattleEndUI()
    {
        resetBattleEndUIState(true);
    }

    void hideGuideBattleEndUI()
    {
        resetBattleEndUIState(false);
    }

    /// <summary>
    /// Shows the task finger rotated -90 degrees about z, at the position for the current
    /// resolution, with the label hidden.
    /// </summary>
    void ShowGuideTaskGuangQuan()
    {
        TaskShouzhiShipei();

        isTaskGuide = true;
        LittleGuideShouzhi.transform.eulerAngles = new Vector3(0, 0, -90);
        LittleGuideLableParent.SetActive(false);
        LittleGuideShouzhi.SetActive(true);


        GobjLittleGuide.SetActive(true);
    }

    /// <summary>
    /// Shows an intro text from the notification's "intro" entry while freezing player movement and
    /// the player clock. Once guide 14 has occurred, the first call shows the ATK finger and marks
    /// guide 20000 as occurred, so this happens once; later calls show the monster blood panel when
    /// the text equals the localized "Guide_Game_MonsterHPandATK" string, and the blood finger
    /// otherwise.
    /// </summary>
    void showintroANDguangquan(Notification notifyData)
    {
        string content = notifyData.data["intro"] as string;
        curPlay.basicMovement.PauseMove();
        curPlay.clockScale = 0.000001f;
        ClickButton.SetActive(true);
        LittleGuideLable.GetComponent<UILabel>().text = content;
        LittleGuideLable.SetActive(true);
        LittleGuideShouzhi.SetActive(false);
        GobjLittleGuide.SetActive(true);
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(14) &&
            !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(20000))
        {
            GameBattleManager.instance.SetATKGuideShouZhiShow(true);

            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(20000, true);
        }
        else
        {
            // The check compares localized text, so it depends on the intro having been built from
            // the same language key.
            if (content == JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_MonsterHPandATK"))
            {
                MonsterBloodShipei();
                GobjMonsterBlood.SetActive(true);
                GameBattleManager.instance.SetATKGuideShouZhiShow(false);
            }
            else
            {
                GameBattleManager.instance.SetBloodGuideShouZhiShow(true);
            }
        }
    }

    /// <summary>
    /// Closes the intro and restores player movement and clock. If guide 14 has occurred but 15 has
    /// not, it posts a second intro with the monster HP/ATK text, turns the small guide's finger
    /// 180 degrees and marks 15 as occurred, so this chain runs once.
    /// </summary>
    public void CLoseIntro()
    {
        curPlay.basicMovement.ReStartMove();
        curPlay.clockScale = 1f;
        BigGuideChild.gameObject.SetActive(false);
        ClickButton.SetActive(false);
        GobjLittleGuide.SetActive(false);
        // GobjMonsterBlood is root child 9, so it is only touched when the root has at least that
        // many children.
        if (transform.childCount >= 9)
        {
            GobjMonsterBlood.gameObject.SetActive(false);
        }
        GameBattleManager.instance.SetATKGuideShouZhiShow(false);
        GameBattleManager.instance.SetBloodGuideShouZhiShow(false);

        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(15)
            && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(14))
        {
            string content = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_MonsterHPandATK");

            Hashtable data = new Hashtable();
            data["intro"] = content;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_INTRO_AND_GUANG, data);

            transform.GetChild(6).GetChild(0).GetChild(1).localEulerAngles = new Vector3(0, 0, 180);

            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(15, true);
        }
    }

    /// <summary>
    /// In "SC_Game" only, shows both lock objects and hides the conversation click button.
    /// </summary>
    public void ShowSkipBth()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Game")
        {

            BigGuideLock.SetActive(true);
            BigGuideDontLock.SetActive(true);
            BigGuideClickButton.SetActive(false);
        }
    }

    /// <summary>
    /// Skips the current guide: if the current level matches one of three unlock-function levels,
    /// it sets that level's matching guide flag on the service, then feeds the service a
    /// "CONVERSATION_CLICK" input as if the conversation was clicked, and gives control, button
    /// input and the pause button back to the player.
    /// </summary>
    public void SkipGuide()
    {

        // The branches are checked in order and the first level match wins; a level matching none
        // of them sets no flag.
        if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetNoQiangzhiHugeGuide(true);
        }
        else if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetNoQiangzhiFMFYZBGuide(true);
        }
        else if (Player.sharedPlayer().RealCurrectLevelName == JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetNoQiangzhiAoeGuide(true);
        }

        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("CONVERSATION_CLICK", InputType.CLICK);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Game")
        {

            BigGuideLock.SetActive(false);
            BigGuideDontLock.SetActive(false);
        }

        // Reverses ShowSkipBth: the lock objects go away (in "SC_Game") and the click button
        // returns.
        BigGuideClickButton.SetActive(true);
        Player.sharedPlayer().SetisPuaseCombTime(false);
        Player.sharedPlayer().isControl = true;
        MyButton.isFreeze = false;
        GameBattleManager.instance.ShowPauseBth();

    }

    /// <summary>
    /// Reads "direction" and "timescale" from the notification. The time scale is parsed with en-US
    /// culture so a value such as "0.5" parses the same on devices whose locale uses a decimal
    /// comma. An unknown direction leaves dirType 0, selecting arrow child 0.
    /// </summary>
    void ShowArrowForGuideTips(Notification notifyData)
    {
        string strDir = notifyData.data["direction"].ToString();
        float timescale = float.Parse(notifyData.data["timescale"].ToString(), new System.Globalization.CultureInfo("en-US"));
        int dirType = 0;
        switch (strDir)
        {
            case "Left":
                dirType = (int)ICON_TYPE.LEFT;
                break;
            case "Right":
                dirType = (int)ICON_TYPE.RIGHT;
                break;
            case "Up":
                dirType = (int)ICON_TYPE.UP;
                break;
            case "Down":
                dirType = (int)ICON_TYPE.DOWN;
                break;
        }
        RealShowArrowForGuideTips(dirType, timescale);
    }

    /// <summary>
    /// Shows or hides the newer guide object. When shown, every sprite under GobjSprParent is
    /// tinted either black at alpha 30 (dark) or white at alpha 60 out of 255; hiding leaves the
    /// colors unchanged.
    /// </summary>
    public void SetZhishiGojState(bool isShow, bool isNeedDarkColor = false)
    {
        ShowGobjZhiYin(isShow);
        if (isShow)
        {
            if (isNeedDarkColor)
            {
                for (int i = 0; i < GobjSprParent.transform.childCount; i++)
                {
                    GobjSprParent.transform.GetChild(i).GetComponent<UISprite>().color = new Color32(0, 0, 0, 30);
                }
            }
            else
            {
                for (int i = 0; i < GobjSprParent.transform.childCount; i++)
                {
                    GobjSprParent.transform.GetChild(i).GetComponent<UISprite>().color = new Color32(255, 255, 255, 60);
                }

            }
        }
    }

    #endregion

    #region Private Vars
    /// <summary>
    /// Icon name value that makes TryShowGuide use its fallback sprite.
    /// </summary>
    string NO_ICON_STATUS = "NO_ICON_STATUS";

    //小怪和BOSS的血条上提示
    string SINGLE_GUIDE_PLAIN_DESC = "SINGLE_GUIDE_PLAIN_DESC";

    /// <summary>
    /// 指引对话框
    /// </summary>
    GameObject GobjBigGuide;

    /// <summary>
    /// 指引对话框的子级
    /// </summary>
    GameObject BigGuideChild;

    /// <summary>
    /// 指引对话框上的跳过按钮
    /// </summary>
    GameObject BigGuideLock;

    /// <summary>
    /// 指引对话框上的跳过按钮后面的板子
    /// </summary>
    GameObject BigGuideDontLock;

    /// <summary>
    /// 指引对话框的背景
    /// </summary>
    GameObject BigGuideClickButton;

    /// <summary>
    /// 指引的按钮
    /// </summary>
    GameObject GobjLittleGuide;

    /// <summary>
    /// 指引按钮的子对象
    /// </summary>
    GameObject LittleGuideChild;

    /// <summary>
    /// ipx指引按钮的手指
    /// </summary>
    GameObject LittleGuideShouzhi;

    /// <summary>
    /// 指引按钮上的文本框
    /// </summary>
    GameObject LittleGuideLableParent;

    /// <summary>
    /// 指引按钮上的文本
    /// </summary>
    GameObject LittleGuideLable;

    /// <summary>
    /// 怪物血条指引
    /// </summary>
    GameObject GobjMonsterBlood;

    /// <summary>
    /// 点击按钮(陪玩家玩)
    /// </summary>
    GameObject ClickButton;

    /// <summary>
    /// 指引(箭头指示的老版本)
    /// </summary>
    GameObject GobjJiantou;

    /// <summary>
    /// 指引(箭头指示的新版本)
    /// </summary>
    [SerializeField]
    GameObject GobjZhiYin;

    /// <summary>
    /// 指引(箭头指示的新版本)中的几个指针的父对象
    /// </summary>
    [SerializeField]
    GameObject GobjSprParent;

    /// <summary>
    /// 指引(对话框上下移动上去)
    /// </summary>
    [SerializeField]
    GameObject GobjDuiHuaKuang;

    /// <summary>
    /// 用于当前的速度动画
    /// </summary>
    [HideInInspector]
    public float timeScaleTweener = 1;
    /// <summary>
    /// Current slow-motion sequence, kept so it can be killed when the step ends or the arrow is
    /// forced early.
    /// </summary>
    Sequence Sequence1;
    /// <summary>
    /// True once the arrow for the current step has started showing; reset by
    /// CloseAllUIVissionEffect.
    /// </summary>
    bool isExcuteSlowly = false;
    bool isTaskGuide = false;
    /// <summary>
    /// Arrow child index of the current step, or -1 when no arrow step is active.
    /// </summary>
    int curGuideIconIndex = -1;
    #endregion

    #region Private Properties

    /// <summary>
    /// Looked up on each access rather than cached.
    /// </summary>
    private Player curPlay
    {
        get { return Player.sharedPlayer(); }
    }

    /// <summary>
    /// Guide service looked up on each access; supplies the guide index, step data and conversation
    /// index.
    /// </summary>
    private INewbieGuideService guideData
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService(); }
    }
    #endregion

    #region Assets

    /// <summary>
    /// 指引(箭头指示的新版本)出没出来
    /// </summary>
    public bool GobjZhiYinIsShowing
    {
        // Uses activeSelf, so this reports true even while a parent of the object is inactive.
        get
        {
            return GobjZhiYin.activeSelf;
        }
    }

    /// <summary>
    /// 指引(箭头指示的新版本)的显示与否
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowGobjZhiYin(bool isShow)
    {
        GobjZhiYin.SetActive(isShow);
    }



    #endregion
}
