/*
 * Runs a step-by-step character creation screen. A step counter kept by JinxGuideComService
 * decides which choice page is shown (skin, face detail, equipment, weapon or slash), and the
 * Next, Back and skip handlers move that counter. Inite must run first: it wires every choice
 * window's click callback, builds the character model from the object pool and then opens the
 * stored step. SwichStep is the only caller of the Show*Choose methods, which reframe the model,
 * play an animation and voice line, and pick the visible page. Clicking an item records the choice
 * with JinxGuideComService, and RefreshMode then applies it to the live model.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class JinxGuideChoose : MonoBehaviour
{
    #region Mono

    /// <summary>
    /// Only used through ToString, so each member name is the exact string sent to
    /// GuideStepInvoker.StartGuide; renaming a member changes that string. Page dispatch uses the
    /// separate GuideChooseType instead.
    /// </summary>
    private enum GuideChoosType
    {
        skin,
        facedetail,
        equip,
        weapon,
        slash,
    }

    [SerializeField] GameObject GobjFaceDetail;

    /// <summary>
    /// Parent of the character model; every Show*Choose method tweens its local position and scale
    /// and sets its tilt to frame the model for that page.
    /// </summary>
    [SerializeField] GameObject GobjModelPoint;
    /// <summary>
    /// Back button: SwichStep hides it on step 1 and NextStep shows it again after moving forward.
    /// </summary>
    [SerializeField] GameObject GobjLastBth;

    /// <summary>
    /// Mouth, eye-shadow and eyeball sub-pages of the face page; ChangeFaceDetailPage keeps exactly
    /// one of them active.
    /// </summary>
    [SerializeField] GameObject GobjMouth;
    [SerializeField] GameObject GobjYanying;
    [SerializeField] GameObject GobjEyesball;
    /// <summary>
    /// Shown only on the equipment and weapon pages, the same pages where
    /// PlayRoation.SetCanMove(true) lets the model be turned.
    /// </summary>
    [SerializeField] GameObject GobjXuanZhuan;

    /// <summary>
    /// Slash effects; ShowDaoGuang hides all four and then shows at most the one matching the
    /// clicked name.
    /// </summary>
    [SerializeField] GameObject GobjSlashHong;
    [SerializeField] GameObject GobjSlashLan;
    [SerializeField] GameObject GobjSlashHuang;
    [SerializeField] GameObject GobjSlashLv;

    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseSkin;
    /// <summary>
    /// Each face part has a White and a Black window sharing one click callback; ChangeMouthWindows
    /// and its siblings activate one of the pair from the current skin id.
    /// </summary>
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseWhiteMouth;
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseBlackMouth;

    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseWhiteYanying;
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseBlackYanying;
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseBlackEyesball;
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseWhiteEyesball;

    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseWeapon;
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseEquip;
    [SerializeField] private JinxGuideChooseWindowContral _jinxGuideChooseSlash;

    /// <summary>
    /// Tab buttons of the face page; ChooseYeQian marks one as chosen.
    /// </summary>
    [SerializeField] private JinxGuideFaceYeQian mouthYeQian;
    [SerializeField] private JinxGuideFaceYeQian eyesballYeQian;
    [SerializeField] private JinxGuideFaceYeQian yanyingYeQian;

    [SerializeField] private UISprite BG;
    [SerializeField] private UISprite JianBian;
    [SerializeField] private UISprite Diban;
    [SerializeField] private UISprite Line;
    [SerializeField] private UISprite ButtonBG;
    [SerializeField] private UILabel ButtonLable;
    [SerializeField] private GameObject GobjSkipBtn;
    [SerializeField] private Transform mBraButtonParent;

    //创建的模型
    private GameObject GobjCharacterModel;
    /// <summary>
    /// First child of the model's TSMGWorldJoint; ShowWeapon toggles it and null-checks it because
    /// it is only set once the pool callback has run.
    /// </summary>
    private GameObject GobjModelWeapon;
    /// <summary>
    /// Third child (index 2) of the weapon object, switched off as soon as the model is built.
    /// </summary>
    private GameObject GobjTuoWEI;
    /// <summary>
    /// Found on the model's first child; PlayAnimator drives its objAnimator, so it must be set
    /// before any animation call.
    /// </summary>
    private SwitchAnimationPlayerInUI switchMotion;
    private GameobjectRotationControl PlayRoation;
    /// <summary>
    /// Cached in Inite and passed to every JinxModeCompounder part change.
    /// </summary>
    private int chanaracterId;

    /// <summary>
    /// One tween per kind; starting a new tween of a kind kills the previous one so two tweens
    /// never write the same property at once.
    /// </summary>
    private Tweener ModelTweenPos, ModelTweenScal, ModelTweenEuler, WindowsTweenPos;

    /// <summary>
    /// Created once by BraControllerButton.InstantiateButton and reused; only the equipment page
    /// shows it, every other page hides it.
    /// </summary>
    private BraControllerButton mBarController;

    /// <summary>
    /// Looked up from the factory on every access rather than cached.
    /// </summary>
    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    //NewbieGuideService
    INewbieGuideService _GuideService;
    /// <summary>
    /// Fetches and caches the guide service on first read, then reports whether the joyful_dance
    /// guide has occurred; ShowSkinChoose uses it to show or hide the skip button.
    /// </summary>
    bool NeedShowSkipBtn => _GuideService == null
      ? (_GuideService = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService()).IsGuideOccured(NewbieGuideTypeId.joyful_dance)
      : _GuideService.IsGuideOccured(NewbieGuideTypeId.joyful_dance);
    #endregion

    #region Notification

    /// <summary>
    /// Sets up the screen. SwichStep and the Show*Choose methods read GobjCharacterModel,
    /// switchMotion, PlayRoation and mBarController, which are only set in IniteCharacterModel's
    /// pool callback, so the model is built before the first step switch.
    /// </summary>
    public void Inite()
    {
        // A statistics event is sent only when the screen opens on step 1.
        if (JinxGuideComService.GetGuideStep() == 1)
        {
            FlurryStatisticsGame.GuideLieLian(0);
        }

        JinxGuideComService.IniteGuideChooseStepInfo();
        chanaracterId =
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Each window gets the handler that records its kind of choice and updates the model.
        _jinxGuideChooseSkin.IniteWindows(ClickSkinItem);
        _jinxGuideChooseWhiteMouth.IniteWindows(ClickMouthItem);
        _jinxGuideChooseBlackMouth.IniteWindows(ClickMouthItem);
        _jinxGuideChooseWhiteYanying.IniteWindows(ClickEyeShadowItem);
        _jinxGuideChooseBlackYanying.IniteWindows(ClickEyeShadowItem);
        _jinxGuideChooseBlackEyesball.IniteWindows(ClickEyesballItem);
        _jinxGuideChooseWhiteEyesball.IniteWindows(ClickEyesballItem);
        _jinxGuideChooseWeapon.IniteWindows(ClickWeaponItem);
        _jinxGuideChooseEquip.IniteWindows(ClickEquipItem);
        _jinxGuideChooseSlash.IniteWindows(ClickSlashItem);
        IniteCharacterModel();
        // Opens whatever step is stored, passing 0 as the current step and false so the window
        // slides in from the right.
        SwichStep(JinxGuideComService.GetGuideStep(), 0, false);
        // Stopping before playing restarts the UI music from the beginning.
        mAudioService.StopUIBGM();
        mAudioService.PlayUIBGM();
    }
    #endregion

    #region 窗口页签切换

    /// <summary>
    /// Framing here and on the face page is position (4, -1790), scale 4.5 and tilt -20. Position
    /// and scale ease over 0.2 s, but the tilt is set at once.
    /// </summary>
    private void ShowSkinChoose()
    {
        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.ChooseFace,
          GuideChoosType.skin.ToString(), null);
        TweenLocPos(GobjModelPoint.transform, new Vector3(4f, -1790, 0f), 0.2f);
        TweenLocScal(GobjModelPoint.transform, Vector3.one * 4.5f, 0.2f);
        GobjModelPoint.transform.localEulerAngles = new Vector3(-20, 0, 0);
        PlayAnimator("Skin", 0, 0);
        mAudioService.PlayYuYin("c000_VO_Appearance3");
        ShowWeapon(false);
        ShowPage(_jinxGuideChooseSkin.gameObject);
        GobjXuanZhuan.SetActive(false);
        PlayRoation.ResetRotation();
        PlayRoation.SetCanMove(false);
        // Only the skin page updates the skip button, from NeedShowSkipBtn.
        GobjSkipBtn.SetActive(NeedShowSkipBtn);
        mBarController.DoHide();
    }

    /// <summary>
    /// Uses the same framing as the skin page, but calls no guide step and leaves the skip button
    /// unchanged.
    /// </summary>
    private void ShowFaceDetailChoose()
    {
        TweenLocPos(GobjModelPoint.transform, new Vector3(4f, -1790, 0f), 0.2f);
        TweenLocScal(GobjModelPoint.transform, Vector3.one * 4.5f, 0.2f);
        GobjModelPoint.transform.localEulerAngles = new Vector3(-20, 0, 0);
        mAudioService.PlayYuYin("c000_VO_Appearance1");
        ShowWeapon(false);
        ShowPage(GobjFaceDetail);
        // The face page always opens on the mouth tab.
        ChangeMouthWindows();
        GobjXuanZhuan.SetActive(false);
        PlayRoation.ResetRotation();
        PlayRoation.SetCanMove(false);
        mBarController.DoHide();
    }

    /// <summary>
    /// Pulls the model back to scale 2 at (0, -480); this is the only page that calls DoShow on the
    /// bar controller.
    /// </summary>
    private void ShowEquipChoose()
    {
        TweenLocPos(GobjModelPoint.transform, new Vector3(0, -480, 0f), 0.2f);
        TweenLocScal(GobjModelPoint.transform, Vector3.one * 2f, 0.2f);
        GobjModelPoint.transform.localEulerAngles = new Vector3(-15, 0, 0);
        PlayAnimator("ChoseClothesIN", 0, 0);
        mAudioService.PlayYuYin("c000_VO_SuitSave4");
        ShowWeapon(false);
        ShowPage(_jinxGuideChooseEquip.gameObject);
        GobjXuanZhuan.SetActive(true);
        PlayRoation.ResetRotation();
        PlayRoation.SetCanMove(true);
        mBarController.DoShow();
    }

    /// <summary>
    /// Same framing as the equipment page but eased over 0.15 s, and the weapon object is shown.
    /// </summary>
    private void ShowWeaponChoose()
    {
        TweenLocPos(GobjModelPoint.transform, new Vector3(0, -480, 0f), 0.15f);
        TweenLocScal(GobjModelPoint.transform, Vector3.one * 2f, 0.15f);
        GobjModelPoint.transform.localEulerAngles = new Vector3(-15, 0, 0);
        PlayAnimator("WeaponIN", 0, 0);
        mAudioService.PlayYuYin("c000_VO_Appearance4");
        ShowWeapon(true);
        ShowPage(_jinxGuideChooseWeapon.gameObject);
        GobjXuanZhuan.SetActive(true);
        PlayRoation.ResetRotation();
        PlayRoation.SetCanMove(true);
        mBarController.DoHide();
    }

    /// <summary>
    /// Uses scale 2 at (0, -338) with the weapon visible, and the model cannot be turned.
    /// </summary>
    private void ShowSlashChoose()
    {
        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.ChooseFace,
          GuideChoosType.slash.ToString(), null);
        TweenLocPos(GobjModelPoint.transform, new Vector3(0, -338f, 0f), 0.2f);
        TweenLocScal(GobjModelPoint.transform, Vector3.one * 2f, 0.2f);
        GobjModelPoint.transform.localEulerAngles = new Vector3(-20, 0, 0);
        mAudioService.PlayYuYin("c000_VO_Checkpoint16");
        PlayAnimator("L_run", 0, 0);
        ShowWeapon(true);
        ShowPage(_jinxGuideChooseSlash.gameObject);
        // Clears the rotated child's local angles directly before ResetRotation.
        PlayRoation.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        GobjXuanZhuan.SetActive(false);
        PlayRoation.ResetRotation();
        PlayRoation.SetCanMove(false);
        mBarController.DoHide();
    }
    #endregion

    #region 换装

    /// <summary>
    /// Shows the mouth sub-page and tab and clears the tab's red point. The Black mouth window is
    /// active only when the default character's current skin id equals "k001"; otherwise the White
    /// one is. The two sibling methods below follow the same pattern.
    /// </summary>
    private void ChangeMouthWindows()
    {
        ChangeFaceDetailPage(GobjMouth);
        ChooseYeQian(mouthYeQian);
        PlayAnimator("Mouth", 0, 0);
        mouthYeQian.RefreshredPoint(false);

        bool isBlackSkin =
          JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().curSkinId ==
          "k001";
        _jinxGuideChooseWhiteMouth.gameObject.SetActive(!isBlackSkin);
        _jinxGuideChooseBlackMouth.gameObject.SetActive(isBlackSkin);
    }

    private void ChangeEyesballWindows()
    {
        ChangeFaceDetailPage(GobjEyesball);
        ChooseYeQian(eyesballYeQian);
        PlayAnimator("EyesBall", 0, 0);
        eyesballYeQian.RefreshredPoint(false);

        bool isBlackSkin =
          JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().curSkinId ==
          "k001";
        _jinxGuideChooseWhiteEyesball.gameObject.SetActive(!isBlackSkin);
        _jinxGuideChooseBlackEyesball.gameObject.SetActive(isBlackSkin);
    }

    private void ChangeEyeShadowWindows()
    {
        ChangeFaceDetailPage(GobjYanying);
        ChooseYeQian(yanyingYeQian);
        PlayAnimator("YanYing", 0, 0);
        yanyingYeQian.RefreshredPoint(false);

        bool isBlackSkin =
          JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().curSkinId ==
          "k001";
        _jinxGuideChooseWhiteYanying.gameObject.SetActive(!isBlackSkin);
        _jinxGuideChooseBlackYanying.gameObject.SetActive(isBlackSkin);
    }
    #endregion

    #region 按钮

    /// <summary>
    /// 上一步按钮
    /// </summary>
    private void LastStep()
    {
        // Moves back one step; isLast true makes the new window slide in from the left.
        int curstep = JinxGuideComService.GetGuideStep();
        int targstep = curstep - 1;
        SwichStep(targstep, curstep, true);
    }

    /// <summary>
    /// 下一步按钮
    /// </summary>
    private void NextStep()
    {
        // Moves forward one step, or finishes the guide once the step would pass GetMaxStep().
        int curstep = JinxGuideComService.GetGuideStep();
        int targstep = curstep + 1;

        if (targstep > JinxGuideComService.GetMaxStep())
        {
            // The stored step is set past the maximum before the choices are completed and
            // START_GAME is posted, so the counter itself records that the guide is done.
            JinxGuideComService.SetGuideStep(targstep);
            JinxGuideComService.CompleteAllChooseGetPart();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.START_GAME);
            mAudioService.PlayYuYin("c000_VO_Checkpoint6");
        }
        else
        {
            SwichStep(targstep, curstep, false);
        }

        // For example, from step 1 the target is 2, so the back button is shown again after
        // SwichStep hid it on step 1.
        if (targstep != 0)
        {
            GobjLastBth.SetActive(true);
        }
    }

    /// <summary>
    /// Ends the guide from any step. It stores MaxStep + 1 like finishing does, completes the
    /// choices, marks the ChooseFace guide over, stops the UI music and posts the skip notification
    /// instead of START_GAME.
    /// </summary>
    private void skipguide()
    {
        JinxGuideComService.SetGuideStep(JinxGuideComService.MaxStep + 1);
        JinxGuideComService.CompleteAllChooseGetPart();
        GuideStepInvoker.SetElmeTiaOver(ElmeTiaXiaoBaiModule.ChooseFace);
        mAudioService.StopUIBGM();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_SKIP_GUIDE);
    }

    #endregion

    #region 最终执行切换窗口逻辑

    /// <summary>
    /// Reads both step infos, then stores the target step. Side effects of leaving a step come
    /// first, then the target page is shown and its window slid in.
    /// </summary>
    private void SwichStep(int TargetStep, int currentstep, bool isLast)
    {
        // Undoes any rotation from a page where the model could be turned.
        GobjCharacterModel.transform.localEulerAngles = new Vector3(0, 0, 0);

        if (TargetStep == 1)
        {
            GobjLastBth.SetActive(false);
        }

        GuideChooseStepInfo TargInfo = JinxGuideComService.GetStepInfoByStep(TargetStep);
        GuideChooseStepInfo CurInfo = JinxGuideComService.GetStepInfoByStep(currentstep);
        JinxGuideComService.SetGuideStep(TargetStep);
        // Leaving the slash step puts the button label back to NEXT, which the slash step replaced
        // with FIGHT.
        if (CurInfo.StepType == GuideChooseType.daoguang)
        {
            ButtonLable.text =
              JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("NEXT");
        }

        // Leaving any face sub-step commits the face detail choices.
        if (CurInfo.StepType == GuideChooseType.mouth || CurInfo.StepType == GuideChooseType.eyesball ||
            CurInfo.StepType == GuideChooseType.yanying)
        {
            JinxGuideComService.SetFaceDeatial();
        }

        // A step type not listed here changes no page; only the stored step moves.
        switch (TargInfo.StepType)
        {
            case GuideChooseType.skin:
                ShowSkinChoose();
                TweenWindowsPos(_jinxGuideChooseSkin.transform, 0.2f, isLast);
                break;
            case GuideChooseType.weapon:
                ShowWeaponChoose();
                TweenWindowsPos(_jinxGuideChooseWeapon.transform, 0.2f, isLast);
                break;
            case GuideChooseType.mouth:
            case GuideChooseType.yanying:
            case GuideChooseType.eyesball:
                ShowFaceDetailChoose();
                TweenWindowsPos(GobjFaceDetail.transform, 0.2f, isLast);
                break;
            case GuideChooseType.equipment:
                ShowEquipChoose();
                TweenWindowsPos(_jinxGuideChooseEquip.transform, 0.2f, isLast);
                break;
            case GuideChooseType.daoguang:
                //这一步的lable改变
                ButtonLable.text =
                  JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FIGHT");
                ShowSlashChoose();
                TweenWindowsPos(_jinxGuideChooseSlash.transform, 0.2f, isLast);
                break;
        }
    }


    #endregion

    #region 窗口选项相关

    /// <summary>
    /// Each click handler records the choice with JinxGuideComService before RefreshMode changes
    /// the model, so the stored choice and the visible model stay in step.
    /// </summary>
    private void ClickSkinItem(string skinID)
    {
        JinxGuideComService.SetChooseDefalutSkin(skinID);
        RefreshMode(GuideChooseType.skin, skinID);
    }

    private void ClickMouthItem(string MouthID)
    {
        JinxGuideComService.SetChooseDefalutFaceDetail(LuFeiDetailType.Mouth, MouthID);
        RefreshMode(GuideChooseType.mouth, MouthID);
    }

    private void ClickEyesballItem(string EyesballID)
    {
        JinxGuideComService.SetChooseDefalutFaceDetail(LuFeiDetailType.EyeBall, EyesballID);
        RefreshMode(GuideChooseType.eyesball, EyesballID);
    }

    private void ClickEyeShadowItem(string EyeShadowID)
    {
        JinxGuideComService.SetChooseDefalutFaceDetail(LuFeiDetailType.EyeShadow, EyeShadowID);
        RefreshMode(GuideChooseType.yanying, EyeShadowID);
    }

    private void ClickEquipItem(string EquipID)
    {
        JinxGuideComService.SetChooseDefalutEquip(EquipID);
        RefreshMode(GuideChooseType.equipment, EquipID);
    }

    private void ClickWeaponItem(string WeaponID)
    {
        JinxGuideComService.SetChooseDefalutWeapon(WeaponID);
        RefreshMode(GuideChooseType.weapon, WeaponID);
    }

    private void ClickSlashItem(string SlashName)
    {
        JinxGuideComService.SetDefalutSlash(SlashName);
        RefreshMode(GuideChooseType.daoguang, SlashName);
    }
    #endregion

    #region 窗口页签状态

    /// <summary>
    /// 切换脸部页签
    /// </summary>
    /// <param name="NeedShowFacePart"></param>
    private void ChangeFaceDetailPage(GameObject NeedShowFacePart)
    {
        GobjMouth.SetActive(NeedShowFacePart.Equals(GobjMouth));
        GobjYanying.SetActive(NeedShowFacePart.Equals(GobjYanying));
        GobjEyesball.SetActive(NeedShowFacePart.Equals(GobjEyesball));
    }

    /// <summary>
    /// Activates only the page equal to the argument; the other four pages are hidden, so exactly
    /// one page is visible for any known page object.
    /// </summary>
    private void ShowPage(GameObject NeedShowPage)
    {
        _jinxGuideChooseSkin.gameObject.SetActive(NeedShowPage.Equals(_jinxGuideChooseSkin.gameObject));
        _jinxGuideChooseEquip.gameObject.SetActive(NeedShowPage.Equals(_jinxGuideChooseEquip.gameObject));
        _jinxGuideChooseWeapon.gameObject.SetActive(NeedShowPage.Equals(_jinxGuideChooseWeapon.gameObject));
        _jinxGuideChooseSlash.gameObject.SetActive(NeedShowPage.Equals(_jinxGuideChooseSlash.gameObject));

        GobjFaceDetail.SetActive(NeedShowPage.Equals(GobjFaceDetail));
    }

    private void ChooseYeQian(JinxGuideFaceYeQian NeedShowYeQian)
    {
        mouthYeQian.SetChooseItemZhuangtai(NeedShowYeQian.Equals(mouthYeQian));
        eyesballYeQian.SetChooseItemZhuangtai(NeedShowYeQian.Equals(eyesballYeQian));
        yanyingYeQian.SetChooseItemZhuangtai(NeedShowYeQian.Equals(yanyingYeQian));
    }

    /// <summary>
    /// Builds the model asynchronously through the object pool; every field the screen depends on
    /// is assigned inside the callback.
    /// </summary>
    private void IniteCharacterModel()
    {
        var defaultEquipment = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
          .GetDefaultEquipmentParts();

        string charid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        string Prefab = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(charid)
          .characterPrefabName;
        ObjectPool.DefaultObjectPool.GetObjectFromPool(Prefab, delegate(GameObject gobj)
        {
            GobjCharacterModel = gobj;
            GobjCharacterModel.transform.parent = GobjModelPoint.transform;
            GobjCharacterModel.transform.localPosition = Vector3.zero;
            GobjCharacterModel.transform.localEulerAngles = new Vector3(0, 0, 0);
            // Scale 300 is the base size; GobjModelPoint's tweened scale of 2 or 4.5 multiplies
            // it.
            GobjCharacterModel.transform.localScale = new Vector3(300, 300, 300);
            GobjCharacterModel.gameObject.SetActive(true);
            GobjModelWeapon = GobjCharacterModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).gameObject;
            GobjTuoWEI = GobjModelWeapon.transform.GetChild(2).gameObject;
            GobjTuoWEI.SetActive(false);

            // Animation and rotation components both live on the model's first child.
            switchMotion = GobjCharacterModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            PlayRoation = GobjCharacterModel.transform.GetChild(0).GetComponent<GameobjectRotationControl>();
            switchMotion.SetAnimationControllerToRolePage();
            // Applies each default equipment part, then part slot 6 (the slot RefreshMode uses for
            // weapons) from the default ZuoLuo id, then the default LuFei skin.
            foreach (var item in defaultEquipment)
            {
                JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(GobjCharacterModel, chanaracterId,
                  item.Value, false, false);
            }

            string character_pifu = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory()
              .GetZuoLuoDataService().GetDefaultZuoLuoId());
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(GobjCharacterModel, chanaracterId,
              6, character_pifu, false, false);
            ModelNodeAttrs.changeCharacterSkin(GobjCharacterModel,
              JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(),
              null, null, null, null);
            // Replays the Tpose state only when layer 0 already reports it.
            if (switchMotion.objAnimator.GetCurrentAnimatorStateInfo(0).IsName("Tpose"))
            {
                switchMotion.objAnimator.Play("Tpose");
            }
            // The bar controller is instantiated only once; later builds just re-point it at the
            // new model.
            if (mBarController == null)
            {
                BraControllerButton.InstantiateButton(mBraButtonParent, (script) =>
                {
                    mBarController = script;
                    mBarController.DoHide();
                    mBarController.SetOnControllRoleModels(GobjCharacterModel);
                });
            }
            else
            {
                mBarController.SetOnControllRoleModels(GobjCharacterModel);
            }
        });

    }

    private void ShowWeapon(bool isShow)
    {
        if (GobjModelWeapon != null)
        {
            GobjModelWeapon.SetActive(isShow);
        }
    }

    /// <summary>
    /// Applies a clicked item to the live model, then plays one of five random voice lines and a
    /// pose matching the change. The slash case plays attack sounds instead.
    /// </summary>
    private void RefreshMode(GuideChooseType curChooseType, string ItemID)
    {
        switch (curChooseType)
        {
            case GuideChooseType.skin:
                ChangeCharacterSkin(ItemID);
                EquiptVO();
                PlayAnimator("Skin", 0, 0f);
                break;
            case GuideChooseType.mouth:
                ModelNodeAttrs.changeCharacterMouth(GobjCharacterModel, ItemID);
                EquiptVO();
                PlayAnimator("Mouth", 0, 0f);
                break;
            case GuideChooseType.yanying:
                ModelNodeAttrs.changeCharacteraEyeShadow(GobjCharacterModel, ItemID);
                EquiptVO();
                PlayAnimator("YanYing", 0, 0f);
                break;
            case GuideChooseType.eyesball:
                // The same id is applied to both eyes.
                ModelNodeAttrs.changeCharacterLeftEyesBall(GobjCharacterModel, ItemID);
                ModelNodeAttrs.changeCharacterRightEyesBall(GobjCharacterModel, ItemID);
                EquiptVO();
                PlayAnimator("EyesBall", 0, 0f);
                break;
            case GuideChooseType.weapon:
                // Drops the first character of the id and parses the rest as an integer. For
                // example "a05" becomes "05", then 5, then "5". int.Parse throws FormatException
                // when the remainder is not an integer.
                JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(GobjCharacterModel, chanaracterId, 6,
                  int.Parse(ItemID.Substring(1, ItemID.Length - 1)).ToString(),
                  false, false);
                GobjCharacterModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                EquiptVO();
                PlayAnimator("Weapon", 0, 0f);
                break;
            case GuideChooseType.equipment:
                // Equipment is four parts, 0 to 3, each named id + "_" + index; for example "E1"
                // gives "E1_0" to "E1_3".
                for (int i = 0; i < 4; i++)
                {
                    JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(GobjCharacterModel, chanaracterId,
                      i, ItemID + "_" + i, false, false);
                }

                LuFeiData CurData =
                  JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei();
                // The default character's LuFei data is applied again after the part swaps.
                ModelNodeAttrs.changeCharacterSkin(GobjCharacterModel, CurData, null, null, null, null);
                GobjCharacterModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                EquiptVO();
                PlayAnimator("ChoseClothes", 0, 0f);
                break;
            case GuideChooseType.daoguang:
                // Stopping before playing restarts both sounds when the same slash is clicked
                // again quickly.
                mAudioService.StopAudio("SFX_Attack1");
                mAudioService.StopAudio("GongjiVo");
                mAudioService.PlaytAudio("SFX_Attack1");
                mAudioService.PlaytAudio("GongjiVo");
                PlayAnimator("PoseAttack", 0, 0f);
                ShowDaoGuang(ItemID);
                break;
        }
    }

    /// <summary>
    /// Stops all five MakeUpVo lines so only one plays at a time.
    /// </summary>
    private void EquiptVO()
    {
        mAudioService.StopYuYin("MakeUpVo-1");
        mAudioService.StopYuYin("MakeUpVo-2");
        mAudioService.StopYuYin("MakeUpVo-3");
        mAudioService.StopYuYin("MakeUpVo-4");
        mAudioService.StopYuYin("MakeUpVo-5");
        // Random.Range with integers excludes the upper bound, so random is 1 to 5 and matches the
        // five names stopped above.
        int random = UnityEngine.Random.Range(1, 6);
        mAudioService.PlayYuYin("MakeUpVo-" + random);
    }

    /// <summary>
    /// 切换为新皮肤
    /// </summary>
    /// <param name="SkinGoodListID"></param>
    private void ChangeCharacterSkin(string SkinGoodListID)
    {
        LuFeiData Data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
          .GetLuFeiData(SkinGoodListID);
        LuFeiDetailPreference preference = Data.DetailPreference;

        JinxGuideComService.SetChooseDefalutFaceDetail(LuFeiDetailType.EyeShadow, preference.EyeShadow0.GoodListID);
        JinxGuideComService.SetChooseDefalutFaceDetail(LuFeiDetailType.EyeBall, preference.EyeBalls1.GoodListID);
        JinxGuideComService.SetChooseDefalutFaceDetail(LuFeiDetailType.Mouth, preference.Mouth2.GoodListID);
        ModelNodeAttrs.changeCharacterSkin(GobjCharacterModel, Data, null, null, null, null);
    }

    /// <summary>
    /// With NeedPlayEnd true, a state already playing is not restarted. That check always reads
    /// layer 0, whatever layer is passed.
    /// </summary>
    private void PlayAnimator(string stateName, int layer, float starttime, bool NeedPlayEnd = false)
    {
        if (switchMotion.objAnimator != null)
        {
            if (NeedPlayEnd)
            {
                if (!switchMotion.objAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
                {
                    switchMotion.objAnimator.Play(stateName, layer, starttime);
                }
            }
            else
            {
                switchMotion.objAnimator.Play(stateName, layer, starttime);
            }
        }
    }

    /// <summary>
    /// 播放不同颜色的刀光
    /// </summary>
    /// <param name="DaoGuangName"></param>
    private void ShowDaoGuang(string DaoGuangName)
    {
        GobjSlashHong.SetActive(false);
        GobjSlashLan.SetActive(false);
        GobjSlashHuang.SetActive(false);
        GobjSlashLv.SetActive(false);

        switch (DaoGuangName)
        {
            case "hong":
                GobjSlashHong.SetActive(true);
                break;
            case "lan":
                GobjSlashLan.SetActive(true);
                break;
            case "huang":
                GobjSlashHuang.SetActive(true);
                break;
            case "lv":
                GobjSlashLv.SetActive(true);
                break;
        }
    }
    #endregion

    #region 动画相关

    /// <summary>
    /// Eases the transform's local position over the given seconds; the single ModelTweenPos field
    /// is shared whatever transform is passed.
    /// </summary>
    private void TweenLocPos(Transform Trans, Vector3 Pos, float times)
    {
        if (ModelTweenPos != null)
        {
            ModelTweenPos.Kill();
        }

        ModelTweenPos = DOTween.To(() => Trans.localPosition,
          x => Trans.localPosition = x, Pos, times);
    }

    private void TweenLocScal(Transform Trans, Vector3 Scal, float times)
    {
        if (ModelTweenScal != null)
        {
            ModelTweenScal.Kill();
        }

        ModelTweenScal = DOTween.To(() => Trans.localScale,
          x => Trans.localScale = x, Scal, times);
    }

    private void TweenLocEuler(Transform Trans, Vector3 Euler, float times)
    {
        if (ModelTweenEuler != null)
        {
            ModelTweenEuler.Kill();
        }

        ModelTweenEuler = DOTween.To(() => Trans.localEulerAngles,
          x => Trans.localEulerAngles = x, Euler, times);
    }

    /// <summary>
    /// Slides a window in from the side. Kill(true) first completes any running slide, so the
    /// window's real resting position is read as Oldpos rather than a mid-slide value.
    /// </summary>
    private void TweenWindowsPos(Transform Trans, float times, bool isLast)
    {
        if (WindowsTweenPos != null)
        {
            WindowsTweenPos.Kill(true);
        }

        Vector3 Oldpos = new Vector3();
        Oldpos = Trans.localPosition;
        // Back moves start 700 units to the left and forward moves 700 to the right; for example a
        // window resting at x 0 jumps to 700 and eases back to 0.
        if (isLast == true)
        {
            Trans.localPosition = new Vector3(-700, Trans.localPosition.y, Trans.localPosition.z);
        }
        else
        {
            Trans.localPosition = new Vector3(700, Trans.localPosition.y, Trans.localPosition.z);
        }

        TweenWindowsPos(Trans, Oldpos, times);
    }

    private void TweenWindowsPos(Transform Trans, Vector3 Pos, float times)
    {
        if (WindowsTweenPos != null)
        {
            WindowsTweenPos.Kill();
        }

        WindowsTweenPos = DOTween.To(() => Trans.localPosition,
          x => Trans.localPosition = x, Pos, times);
    }

    /// <summary>
    /// DOTween.To tweens a Color, so the Color32 is converted both ways, and the sprite colour is
    /// written from Temp on each update.
    /// </summary>
    private void TweenSpriColor(UISprite targUispr, Color32 Color, float times)
    {
        Color32 Temp = targUispr.color;
        DOTween.To(() => (UnityEngine.Color)Temp, x => Temp = x, (UnityEngine.Color)Color, times)
          .OnUpdate(() => targUispr.color = Temp);
    }
    #endregion
}
