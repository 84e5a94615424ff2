/*
 * Drives the in-battle HUD as a single MonoBehaviour. Most methods forward show, hide, refresh or
 * fever-state calls to serialized view models and managers, and many of them return early under
 * the global JinxHideUI flag. Inite must run before the other UI calls, because BindBianLiang
 * picks the pause and fever buttons for the current hand mode and later calls use them. Pause
 * requests come from the pause buttons, the back button, application pause, screenshots and the
 * GameisPause event, and all of them end in funcPauseBattleGame, which stops tweens and sets
 * Time.timeScale to 0. HideWaitTimeUi undoes that pause. Death is handled by a delayed coroutine
 * that leads either to the result page or to the rebirth window.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameBattleManager : MonoBehaviour
{
    /// <summary>
    /// Holds the host object for the static instance. It is shared by all instances, looked up by
    /// name or created, and kept across scene loads.
    /// </summary>
    private static GameObject m_gobjBattleController = null;

    private static GameObject gobjBattleController
    {
        get
        {
            // Unity objects compare equal to null once they are destroyed, so a destroyed
            // controller is looked up or created again on the next access.
            if (m_gobjBattleController == null)
            {
                m_gobjBattleController = GameObject.Find("BattleController");
                if (m_gobjBattleController == null)
                {
                    m_gobjBattleController = new GameObject("BattleController");
                }
                // Runs for both a found and a newly created object, so the controller always
                // survives scene changes.
                DontDestroyOnLoad(m_gobjBattleController);
            }
            return m_gobjBattleController;
        }
    }

    private static GameBattleManager _instance;

    /// <summary>
    /// Finds the instance in this order: the cached value, any GameBattleManager in the scene, one
    /// already on BattleController, and finally a newly added one. A newly added component starts
    /// with every serialized field at its default.
    /// </summary>
    public static GameBattleManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameBattleManager>();
            }
            if (_instance == null)
            {
                _instance = gobjBattleController.GetComponent<GameBattleManager>();
                if (_instance == null)
                {
                    _instance = gobjBattleController.AddComponent<GameBattleManager>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 游戏倒计时
    /// </summary>
    [SerializeField] private GameDaoJiShiUIManager DaoJiShiManager;
    /// <summary>
    /// 玩家血量
    /// </summary>
    [SerializeField] private GameRoleBattleInfoUITotalManager RoleBattleInfoManager;
    
    /// <summary>
    /// 疯狂UI
    /// 左手
    /// </summary>
    [SerializeField] private GameFeverJinRuViewModel _CurFeverBtnVMLeft;
    
    /// <summary>
    /// 疯狂UI
    /// 右手
    /// </summary>
    [SerializeField] private GameFeverJinRuViewModel _CurFeverBtnVMRight;

    /// <summary>
    /// Each of the service properties below asks JinxServiceFactory again on every read and stores
    /// nothing on this object.
    /// </summary>
    private AudioService mAudioService {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    [SerializeField] private GameSaiQianBuffViewModel SaiQianBuffVM;

    /// <summary>
    /// 增益道具列表UI
    /// </summary>
    [SerializeField] private GameBattleBuffUIManager BattleBuffUIManager;

    /// <summary>
    /// 分数乘数
    /// </summary>
    [SerializeField] private GameFenShuJiaChengViewModel FenShuJiaChengVM;

    /// <summary>
    /// 战力
    /// </summary>
    [SerializeField] private ZhanLiPinUIManager zhanLiPinManager;

    /// <summary>
    /// Reads Player.sharedPlayer() on each access, so it always follows whatever player that call
    /// currently returns.
    /// </summary>
    public Player curPlay {
        get {
            return Player.sharedPlayer();
        }
    }

    [SerializeField] private GameComboUIManager _gameComboUIManager;

    [SerializeField] private GameJiaSuTipsUIViewModel _gameJiaSuTipsUIVM;

    /// <summary>
    /// Set in Inite. When true, a full energy bar shows the fever button in RefreshEnergySlider;
    /// when false, the energy is turned into score instead.
    /// </summary>
    private bool isUnlockFever;

    /// <summary>
    /// Set while a climb section is running; Update polls the climb countdown and climb score only
    /// while this is true.
    /// </summary>
    private bool isUpdateClimbScore;

    [SerializeField]
    private GameLevelJinDuUIManager _gamelevelJinDuUIManager;

    [SerializeField] private DiffcultUpTipsViewModel _DiffcultUpTipsVM;

    [SerializeField] private GameFenShuUIInfoManager _gameFenShuUIInfoManager;

    [SerializeField] private GameVelveRenZouBiDaoJiShiViewModel _gameVelveRenZouBiDaoJiShiVM;

    /// <summary>
    /// 比赛UI
    /// </summary>
    [SerializeField]
    private GameEventUIManager _gameEventUIManager;

    /// <summary>
    /// 签到远点给予玩家道具
    /// </summary>
    [SerializeField] private GameGetRewardTipsViewModel _gameGetRewardTipsVM;

    /// <summary>
    /// 左手持模式的暂停按钮
    /// </summary>
    [SerializeField] private GamePauseBthViewModel _gamePauseBthVMLeft;

    /// <summary>
    /// 右手模式的暂停按钮
    /// </summary>
    [SerializeField] private GamePauseBthViewModel _gamePauseBthVMRight;

    [SerializeField] private GameBattleShaerBtnControl _ShareBtnContral;

    [SerializeField] private GameObject _gobjBlackPoint;

    [SerializeField] private GameBlooodLowTipsViewModel _GameCanXueTipsVM;

    [SerializeField] private RebirthPauseWindowManager _RebirthPauseWinManager;

    [SerializeField] private GameGetRewardTipsViewModel _CurAddAtkTips;

    [SerializeField] private BattleZhunXinUIViewModel _ZhunXinVM;

    [SerializeField] private GameBattleRenWuTipsManager _curRenWuCompelteTips;

    [SerializeField] private LevelTaskPageControllerNew _curLevelTaskPageControllerNew;
    
    [SerializeField] private GameBuffModeBuffUIManager _curNewBuffUIManager;

    /// <summary>
    /// The pause button on the side opposite the fever button. It is set by BindBianLiang and
    /// swapped by LeftXiGuanControlBindEvent, and every pause-button call goes through it.
    /// </summary>
    private GamePauseBthViewModel _curgamePauseBthVM;

    /// <summary>
    /// 进入疯狂UI
    /// 左手或右手
    /// </summary>
    private GameFeverJinRuViewModel _CurFeverBtnVM;

    /// <summary>
    /// Makes the fever-ready sound effect and voice play once; RefreshEnergySlider clears it right
    /// after playing them.
    /// </summary>
    private bool CanPlayEnterFeverVo;

    /// <summary>
    /// True once newbie guide 0 has occurred. It gates the pause button, the pre-game tool page,
    /// the difficulty tip and the rebirth flow.
    /// </summary>
    private bool isFinishedBattleGuid { get { return CurNewbieGuideService.IsGuideOccured(0); } }

    /// <summary>
    /// ShowDiffcultUpTips shows its tip only when this level is above 1, so the first level never
    /// shows it.
    /// </summary>
    private int CurLevelNuber {
        get {
            return ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel();
        }
    }

    public InGameDataManager ingamedatamanager {
        get
        {
            return curPlay.ingamedatamanager;
        }
    }

    private GameStatisticsService CurGameStaticService {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    private bool IsHideUI {
        get {
            return JinxHideUI.ISHideUi;
        }
    }

    private GameBattleMode CurBattleModel {
        get {
            return CurGameStaticService.GetBattleModel();
        }
    }

    private UnlockFunctionService CurUnlockFunService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService();
        }
    }

    private INewbieGuideService CurNewbieGuideService {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
    }

    /// <summary>
    /// 雷狸All数据管理器
    /// </summary>
    private LeiLiAllDataManager LeiLiDataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager();
        }
    }

    /// <summary>
    /// Maps the start mode to a sprite name; any mode not listed gets the default name.
    /// </summary>
    public string XiongSprName {
        get
        {
            switch (CurGamePlayMode)
            {
                case GAMEPLAYMODE.JINXEVENT:
                    return "Event_icon_min";
                case GAMEPLAYMODE.DARK:
                    return "Dark";
                case GAMEPLAYMODE.NORMAL:
                    return "GoldCity";
                default:
                    return "ingame_guoguan_tishi";
            }
        }
    }

    /// <summary>
    /// 当前游戏玩法模式
    /// </summary>
    /// <value>The current game play mode.</value>
    private GAMEPLAYMODE CurGamePlayMode {
        get
        {
            return CurGameStaticService.GetStartGameMode();
        }
    }

    [SerializeField] private VwDialogs4ToolActivePage dialogActivePage;

    private VwDialogs4BattleTipSecond vwTip;

    /// <summary>
    /// Order matters here. BindBianLiang must run before IniteBattelUI, because AcitveAllVMManager
    /// activates _CurFeverBtnVM and _curgamePauseBthVM, which would otherwise still be null.
    /// GameBattleSetUIState(false) and BattleUiHide then leave everything hidden in the non-fever
    /// state until BattleUiShow is called.
    /// </summary>
    public void Inite()
    {
        // The handler is removed again in OnDestroy.
        SettingDataBinder.RegisterLeftXiGuanControlEvent(LeftXiGuanControlBindEvent,-1,false);
        BindBianLiang();
        IniteBattelUI();
        InitZhanLiPinManager();
        IniteLeiLiRenWuCompleteJianTing();
        GameBattleSetUIState(false);
        BattleUiHide();
        isUnlockFever = CurUnlockFunService.GetFunctionIsOpen("s000");
        // Forces fever to stay locked, even when function "s000" is open, if the default
        // character's level is below LevelGuideFeverLevel and the isTestLaterFever flag is set.
        if(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level<JinxServiceFactory.SharedJinxServiceFactory().LevelGuideFeverLevel && 
            JinxServiceFactory.SharedJinxServiceFactory().isTestLaterFever)
        {
            isUnlockFever = false;
        }
        _RebirthPauseWinManager.IniteRebirthPausePefeb();
    }

    /// <summary>
    /// Moves only the task page's local x and keeps y and z; for example, a call with -308 sets x
    /// to -308.
    /// </summary>
    private void SetTaskPos(int offcet) {
        Transform trans = _curLevelTaskPageControllerNew.transform;
        Vector3 ppos = trans.localPosition;
        trans.localPosition = new Vector3(offcet,ppos.y,ppos.z);
    }
    /// <summary>
    /// Hides both copies of each button first, so only the chosen ones can be shown later.
    /// Left-handed play puts pause on the right, fever on the left and the task page at x -308;
    /// otherwise pause goes left, fever right and the task page to -224.
    /// </summary>
    private void BindBianLiang()
    {
        _gamePauseBthVMLeft.gameObject.SetActive(false);
        _gamePauseBthVMRight.gameObject.SetActive(false);
        _CurFeverBtnVMLeft.gameObject.SetActive(false);
        _CurFeverBtnVMRight.gameObject.SetActive(false);
        hideGetBuffListICONUINewUI();
        if (isLeftHand)
        {
            _curgamePauseBthVM = _gamePauseBthVMRight;
            _CurFeverBtnVM = _CurFeverBtnVMLeft;
            SetTaskPos(-308);
        }
        else
        {
            _curgamePauseBthVM = _gamePauseBthVMLeft;
            _CurFeverBtnVM = _CurFeverBtnVMRight;
            SetTaskPos(-224);
        }
    }

    private bool isLeftHand {
        get
        {
            return CurGameStaticService.GetGameControlXiGuan();
        }
    }

    /// <summary>
    /// Runs when the hand setting changes mid-battle. It remembers whether the fever button was
    /// showing, hides the old pair, swaps sides and carries that visibility over. For example, a
    /// fever button showing on the right moves to the left when the player switches to left-handed.
    /// </summary>
    private void LeftXiGuanControlBindEvent(bool isLeft)
    {
        _curgamePauseBthVM.gameObject.SetActive(false);
        bool beforeisActive = _CurFeverBtnVM.gameObject.activeSelf;
        if(beforeisActive) {
            _CurFeverBtnVM.gameObject.SetActive(false);
        }
        if (isLeft)
        {
            _curgamePauseBthVM = _gamePauseBthVMRight;
            _CurFeverBtnVM = _CurFeverBtnVMLeft;
            SetTaskPos(-308);
        }
        else
        {
            _curgamePauseBthVM = _gamePauseBthVMLeft;
            _CurFeverBtnVM = _CurFeverBtnVMRight;
            SetTaskPos(-224);
        }
        // The new pause button is always shown, whatever its earlier state; only the fever button
        // keeps its previous visibility.
        _curgamePauseBthVM.gameObject.SetActive(true);
        _CurFeverBtnVM.gameObject.SetActive(beforeisActive);
    }

    /// <summary>
    /// 初始化戰鬥界面
    /// </summary>
    private void IniteBattelUI()
    {

        // Activates every view object before any mode-specific setup touches them.
        AcitveAllVMManager();
        GAMEPLAYMODE curPlayMode = CurGamePlayMode;
        switch (curPlayMode)
        {
            // Only the CHUNJIE and CHUNJIE_LAST modes build a countdown here. The config value is
            // multiplied by 1000 (60 becomes 60000), passed as the start time, then paused and
            // hidden until ShowChunJieUI resumes it.
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                switch (CurBattleModel)
                {
                    case GameBattleMode.WenHaoXiangZi:
                        long ShowWenHaoXiangZiInitetimer = ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoWenZhanBSJForMil();
                        ShowWenHaoXiangZiInitetimer *= 1000;
                        InitedaoJishiUI(ShowWenHaoXiangZiInitetimer);
                        SetDaoJiShiIsPause(true);
                        HideAllDaoJiShiUIInfo();
                        break;
                    case GameBattleMode.BuLang:
                        long BuLangInitetimer = ingamedatamanager.mBuLangInGameConfig.GetHuoWenZhanBSJForMil();
                        BuLangInitetimer *= 1000;
                        InitedaoJishiUI(BuLangInitetimer);
                        SetDaoJiShiIsPause(true);
                        HideAllDaoJiShiUIInfo();
                        break;
                    case GameBattleMode.GoodBadBuLang:
                        long GoodBadBuLangInitetimer = ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoWenZhanBSJForMil();
                        GoodBadBuLangInitetimer *= 1000;
                        InitedaoJishiUI(GoodBadBuLangInitetimer);
                        SetDaoJiShiIsPause(true);
                        HideAllDaoJiShiUIInfo();
                        break;
                };
                break;
            default:
                break;
        };
        // Both score callbacks and the pause-button callback are registered once here and kept for
        // the life of the battle.
        IniteShowFeverEndFenShuEffectCallBack();
        IniteAddScroeCallBack();
        InitePauseBthFunc();
    }

    /// <summary>
    /// Only sets each object active; the visible state of each view is then decided by
    /// BattleUiHide, which Inite calls right after.
    /// </summary>
    private void AcitveAllVMManager()
    {
        DaoJiShiManager.gameObject.SetActive(true);
        RoleBattleInfoManager.gameObject.SetActive(true);
        SaiQianBuffVM.gameObject.SetActive(true);
        FenShuJiaChengVM.gameObject.SetActive(true);
        zhanLiPinManager.gameObject.SetActive(true);
        _gameComboUIManager.gameObject.SetActive(true);
        _gamelevelJinDuUIManager.gameObject.SetActive(true);
        _DiffcultUpTipsVM.gameObject.SetActive(true);
        _gameFenShuUIInfoManager.gameObject.SetActive(true);
        _gameEventUIManager.gameObject.SetActive(true);
        _gameJiaSuTipsUIVM.gameObject.SetActive(true);
        _gameVelveRenZouBiDaoJiShiVM.gameObject.SetActive(true);
        _gameGetRewardTipsVM.gameObject.SetActive(true);
        _CurAddAtkTips.gameObject.SetActive(true);
        _curRenWuCompelteTips.gameObject.SetActive(true);
        _GameCanXueTipsVM.gameObject.SetActive(true);
        _CurFeverBtnVM.gameObject.SetActive(true);
        _ZhunXinVM.gameObject.SetActive(true);
        _curgamePauseBthVM.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示关卡内UI
    /// </summary>
    public void BattleUiShow(){
        // The public entry uses false, so the countdown may start and the crosshair is refreshed.
        BattleUiShow(false);
    }

    /// <summary>
    /// 显示关卡内UI
    /// </summary>
    private void BattleUiShow(bool onSettingZhunXin) {
        // Nothing is shown while the global hide flag is set or once the player has reached the
        // result screen.
        if (IsHideUI) {
            return;
        }
        if (curPlay.isInResult) {
            return;
        }

        switch (CurGamePlayMode) {
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                switch (CurBattleModel) {
                    case GameBattleMode.BuLang:
                    case GameBattleMode.WenHaoXiangZi:
                    case GameBattleMode.GoodBadBuLang:
                        // Returning from the crosshair setting (onSettingZhunXin true) shows the
                        // countdown but leaves it paused.
                        ShowChunJieUI(!onSettingZhunXin);
                        break;
                }
                break;
            case GAMEPLAYMODE.JINXEVENT:
                ShowEventUIStartBattle();
                break;
            case GAMEPLAYMODE.LIGHT:
            case GAMEPLAYMODE.DARK:
                // In LIGHT and DARK modes the dark shield bar appears only when the shield value
                // is above 0.
                if (ingamedatamanager.GetDarkShield() > 0)
                {
                    ShowDarkHuDun(true);
                }
                break;
        }
        ShowRoleBattleInfoUI();
        ShowSaiQianDaoJuGameBiaoShiUI();
        ShowGetBuffListICONUI();
        ShowGetBuffListICONUINewUI();
        ShowFenShuJiaChengUI();
        ShowZhanLiPinUI();
        ShowGuanQiaJindu();
        ShowTotalFenShu();
        HideXueTeXiao();
        // After the crosshair setting the crosshair keeps the state it had, because
        // BattleUiHide(true) did not zero it.
        if (!onSettingZhunXin)
        {
            RefreshZhunXinKeDu();
        }
        // The pause button, the share button and the automatic share popup are enabled only after
        // guide 0 has occurred.
        if (isFinishedBattleGuid) {
            ShowPauseBth();
            ScreenshotTool.SetCanAutoPopupShareWindow(true);
        }
        // Routes the back button to the guarded pause path each time the HUD is shown.
        AlneNorADManager.SetonClickAndBackBth(GamePuaseForAndBackBth);
    }

    public void BattleUiHide()
    {
        BattleUiHide(false);
    }

    /// <summary>
    /// 隐藏关卡内UI
    /// </summary>
    private void BattleUiHide(bool onSettingZhunXin) {
        HideAllDaoJiShiUIInfo();
        HideRoleBattleInfoUI();
        HideSaiQianDaoJuGameBiaoShiUI();
        hideGetBuffListICONUI();
        hideGetBuffListICONUINewUI();
        HideFenShuJiaChengUI();
        HideZhanLiPinUI();
        GameComboInfoUIHide();
        HideJiaSuTips();
        HideGuanQiaJindu();
        HideDiffcultUpTips();
        HideFenshuAllUI();
        HideSaiShiUI();
        HideGetRewardTips();
        HideAtkAddTips();
        HideRenWuCompleteTips();
        HidePauseBth();
        ShowDarkHuDun(false);
        HideFeverJinRuBth();
        ShowFeverGuideShouZhi(false);
        HideXueTeXiao();
        KillSaiQianDaoJuTween();
        if (!onSettingZhunXin)
        {
            HideZhunXin();
        }
        // Posted on every hide, including the one Inite makes.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_EndSettlementEffect);
    }

    /// <summary>
    /// 显示疯狂UI
    /// </summary>
    public void FeverUIShow()
    {
        if (IsHideUI)
        {
            return;
        }
        if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
        {
            HideSaiShiUI();
        }
        hideGetBuffListICONUINewUI();
        hideGetBuffListICONUI();
        HideSaiQianDaoJuGameBiaoShiUI();
        RefreshZhunXinKeDu();
        
        SetShareBtnModel(true);
    }

    /// <summary>
    /// 隐藏疯狂UI
    /// </summary>
    public void FeverUIHide()
    {
        if (IsHideUI)
        {
            return;
        }
        // The buff lists and event panel come back only if the in-game data has not hidden the UI.
        // The crosshair, the non-fever state and the pre-game tool marker are restored in every
        // case.
        if (!ingamedatamanager.IsUIHide) {
            if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT) {
                ShowSaiShiUI();
            }
            ShowGetBuffListICONUI();
            ShowGetBuffListICONUINewUI();
        }
        RefreshZhunXinKeDu();
        GameBattleSetUIState(false);
        ShowSaiQianDaoJuGameBiaoShiUI();

        // When FaLaoHuHang.JieFaLaoZheng on the character's FeverAddATKBuff returns 886, this adds
        // an ATK buff with ID 99999, value 1, duration field -1 and chance 1, which is kept on
        // death and at checkpoints, and then shows the "+1" tip.
        if (FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().FeverAddATKBuff) == 886) {
            BuffData malespecialTo = new BuffData();
            malespecialTo.ID = 99999;
            malespecialTo.BuffAddValue = 1;
            malespecialTo.BuffContinuTimes = -1;
            malespecialTo.BuffGaiLvValue = 1f;
            malespecialTo.buffType = BuffType.ATKUP;
            malespecialTo.isDieNeedKill = false;
            malespecialTo.isPassCheckPointNeedKill = false;
            BrireRel.SingleTon<BuffManager>.ShareSingleTon.GetBuff(malespecialTo, "PuLuoMiXiuSi");
            ShowAtkUpTips(1);
        }

        SetShareBtnModel(false);
    }
    /// <summary>
    /// 游戏内设置UI状态机状态
    /// </summary>
    /// <param name="isInfever"></param>
    public void GameBattleSetUIState(bool isInfever)
    {
        ZhanLiPinChangeState(isInfever);
        SetFenShuJiacUIState(isInfever);
        SetComboinfoUIState(isInfever);
        SetJinDuAllUIState(isInfever);
        SetFenShuAllUIState(isInfever);
        SetPauseBthState(isInfever);
        SetRoleBattleInfoUIState(isInfever);
        SetJiaSuTipsUIState(isInfever);
        if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
        {
            SetSaiShiUIState(isInfever);
        }
    }
    /// <summary>
    /// 显示常规use
    /// </summary>
    private void ShowChunJieUI(bool needStartDaoJiShi)
    {
        ShowDaoJiShiUIInfo();
        // The countdown resumes only while the player is alive and the caller asked for a start.
        if (curPlay.isRealLive() && needStartDaoJiShi)
        {
            SetDaoJiShiIsPause(false);
        }
    }

    /// <summary>
    /// 开始时显示时事UI
    /// </summary>
    private void ShowEventUIStartBattle()
    {
        // The end time is parsed with the server culture. The current time is built as ticks from
        // the decoded server time.
        System.DateTime endTime = System.DateTime.Parse(JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo().end_time, JinxServerTimeServiceImpl.cultureInfo);
        System.DateTime curTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Remaining seconds minus 180 must be under 600 for a countdown to appear. With 700 s
        // left, 520 < 600, so a 700000 ms countdown is set; with 900 s left, 720 is not below 600
        // and no countdown is shown.
        int leftTimes = (int)(endTime - curTime).TotalSeconds - 180;
        if (leftTimes < 600)
        {
            // The countdown gets the full remaining milliseconds, not the value reduced by 180 s.
            // In JINXEVENT mode SetDaoJiShiIsPause ignores unpause requests.
            InitedaoJishiUI((long)(endTime - curTime).TotalMilliseconds);
            ShowDaoJiShiUIInfo();
        }

        ShowSaiShiUI();
    }

    private void Update()
    {
        // Polled every frame while a climb is running, so the climb timer and climb score follow
        // the player continuously.
        if (isUpdateClimbScore) {
            refreshVelveRenZouBiDaoJiShiUI();
            SetVelveRenZouBiFenShu();
        }
    }

    #region 游戏内一般设置
    #region 飞燕走壁
    /// <summary>
    /// 开始飞燕走壁，开启动画UI设置
    /// </summary>
    public void GameStartVelveRenZouBiShowAllUI()
    {
        // The flag is set first so that Update starts polling on the next frame even if the show
        // calls below return early under the hide flag.
        isUpdateClimbScore = true;
        GameStartVelveRenZouBiDaoJiShiShowUI();
        StartShowVelveRenZoubiAddScore();
    }
    /// <summary>
    /// 飞燕走壁结束，停止动画UI设置
    /// </summary>
    public void GameEndVelveRenZhouBiHideAllUI()
    {
        // The flag is cleared even under the global hide flag, so polling always stops; only the
        // hide calls are skipped then.
        isUpdateClimbScore = false;
        if (!IsHideUI)
        {
            GameEndVelveRenZhouBiDaoJishiUI();
            EndShowVelveRenZoubiAddScore();
        }
    }
    #endregion

    #region 道具倒计时

    /// <summary>
    /// 增加道具倒计时时间
    /// </summary>
    /// <param name="AddTimes">增加秒数</param>
    public void AddGameBattleDaoJiShiTimes(long AddTimes, bool isNeedPause = false)
    {
         // Adds the time and always shows the countdown. An optional pause follows, and pausing is
         // allowed in every mode.
         DaoJiShiManager.AddTimes(AddTimes);
        DaoJiShiManager.ShowDaoJiShiUI();
         if (isNeedPause) {
            SetDaoJiShiIsPause(true);
        }
    }
    /// <summary>
    /// 获得当前倒计时时间字符串
    /// </summary>
    /// <returns></returns>
    public string GetDaoJiShiLeftTimesLabText()
    {
        return DaoJiShiManager.GetDaoJiShiLabText();
    }

    public bool isTimeOut()
    {
        // Any non-positive remainder, including a negative one, counts as timed out.
        return DaoJiShiManager.GetLeftTimesHaoMiao() <= 0;
    }
    #endregion

    #region 设置倒计时是否暂停

    /// <summary>
    /// 设置当前倒计时暂停开启
    /// </summary>
    /// <param name="isPause"></param>
    public void SetDaoJiShiIsPause(bool isPause)
    {
        // In JINXEVENT mode only pause requests get through; requests to unpause are dropped.
        if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT && !isPause) {
            return;
        }
        DaoJiShiManager.SetDaoJishiPuase(isPause);
    }
    #endregion


    #region 倒计时
    /// <summary>
    /// 初始化倒计时
    /// </summary>
    /// <param name="StartTimes"></param>
    private void InitedaoJishiUI(long StartTimes)
    {
        if (DaoJiShiManager != null)
        {
            // On time-up the callback stops the "SFX_F_FlyDead" sound, hides the timer and kills
            // the player with DIEWAY.TimeUp.
            DaoJiShiManager.IniteDaojishi(StartTimes, delegate
            {
                mAudioService.StopAudio("SFX_F_FlyDead");
                DaoJiShiManager.HideAllTimeInfo();
                curPlay.ingamedatamanager.SubBloodToDeath(true, DIEWAY.TimeUp);
            });
        }
        else
        {
            Debug.Log("倒计时未挂载");
        }
    }

    /// <summary>
    /// 显示当前倒计时UI
    /// </summary>
    private void ShowDaoJiShiUIInfo()
    {
        DaoJiShiManager.ShowDaoJiShiUI();
    }
    /// <summary>
    /// 隐藏当前倒计时UI
    /// </summary>
    private void HideAllDaoJiShiUIInfo()
    {
        DaoJiShiManager.HideAllTimeInfo();
    }
    #endregion

    #region 玩家血量攻击管理

    /// <summary>
    /// 刷新当前玩家攻击UI
    /// </summary>
    public void RefreshATKUIInfo()
    {
        RoleBattleInfoManager.RefreshATKInfo();
    }

    /// <summary>
    /// 设置攻击指示是否显示
    /// </summary>
    public void SetATKGuideShouZhiShow(bool isGuide)
    {
        RoleBattleInfoManager.SetATKGuideShouZhiShow(isGuide);
    }

    /// <summary>
    /// 刷新血量UI
    /// </summary>
    public void RefreshBloodUI()
    {
        if (IsHideUI)
        {
            return;
        }
        // Every blood refresh is followed by a check of the low-blood effect.
        RoleBattleInfoManager.RefreshBlood();
        CheckCanXueTeXiao();
    }

    /// <summary>
    /// 设置血量为是否六格
    /// </summary>
    /// <param name="isSix"></param>
    public void SetBloodFenGeYangShi(bool isSix)
    {
        RoleBattleInfoManager.SetBloodFenGeYangShi(isSix);
    }

    /// <summary>
    /// 检查是否触发冰味特效
    /// </summary>
    private void CheckCanXueTeXiao()
    {
        _GameCanXueTipsVM.CheckBingWeiTeXiao();
    }

    private void HideXueTeXiao()
    {
        _GameCanXueTipsVM.HideView();
    }

    /// <summary>
    /// 设置血量指示
    /// </summary>
    /// <param name="isGuide"></param>
    public void SetBloodGuideShouZhiShow(bool isGuide)
    {
        RoleBattleInfoManager.SetBloodGuideShouZhiShow(isGuide);
    }

    /// <summary>
    /// 显示关卡内玩家血量UI信息
    /// </summary>
    private void ShowRoleBattleInfoUI()
    {
        RoleBattleInfoManager.ShowRoleBattleInfo();
    }

    private void HideRoleBattleInfoUI()
    {
        RoleBattleInfoManager.HideRoleBattleInfo();
    }

    public void ShowRoleUserInfoYueKaUI(YueKaState state)
    {
        RoleBattleInfoManager.ShowGameUserInfoYueKaState(state);
    }

    private void SetRoleBattleInfoUIState(bool isInfever)
    {
        RoleBattleInfoManager.SetRoleBattleInfoUIState(isInfever);
    }

    #endregion

    #region 黑色道具

    public void RefreshDarkHunDun()
    {
        RoleBattleInfoManager.RefreshDarkShiled();
    }

    public void ShowDarkHuDun(bool isShow)
    {
        RoleBattleInfoManager.ShowDarkShield(isShow);
    }

    #endregion

    #region 能量和疯狂UI控制
    /// <summary>
    /// Returns under the hide flag or once the result page is pending, and does anything only while
    /// the player is alive, out of fever and not rebirthing. Guide index 3 is reset to -1 here.
    /// </summary>
    public void RefreshEnergySlider()
    {
        if (IsHideUI)
        {
            return;
        }
        if (ingamedatamanager.temporarySavePointDataManager.isGoToResultPage)
        {
            return;
        }

        if (!curPlay.isFever && !curPlay.rebirthManager.isRebirthing && curPlay.isRealLive())
        {
            if (CurNewbieGuideService.GetGuideIndex() == 3)
            {
                CurNewbieGuideService.SetGuideIndex(-1);
            }
            float curEnegy = ingamedatamanager.getEnergy();
            float MaxEnegry = ingamedatamanager.GetCurMaxEnergy();
            // A full bar either offers fever or, if fever is locked, clears the energy into score.
            // A bar below full hides a fever button that is still showing.
            if (curEnegy >= MaxEnegry)
            {
                if (isUnlockFever)
                {
                    ShowFeverGuideShouZhi(false);
                    ShowFeverJinRuBth();
                    if (CanPlayEnterFeverVo) {
                        mAudioService.PlayYinXiao("SFX_IngameTool_Get", 1f);
                        mAudioService.PlayYuYin("c000_VO_TimeToShow", 1f);
                        CanPlayEnterFeverVo = false;
                    }
                    if (!CurNewbieGuideService.IsGuideOccured(8))
                    {
                        int curNewbieGuideIndex = CurNewbieGuideService.GetGuideIndex();
                        // Blocks the first-fever guide when blood is below 1, the guide index is
                        // 16 through 21, or the player is in result, at a checkpoint, dead by fall
                        // or crash, or below local y 0. It also blocks the guide while another
                        // fever is not allowed yet. This return also skips the slider refresh at
                        // the end.
                        if (curPlay.ingamedatamanager.getBlood() < 1 || curNewbieGuideIndex == 16 ||
                        curNewbieGuideIndex == 17 || curNewbieGuideIndex == 18 ||
                        curNewbieGuideIndex == 19 || curNewbieGuideIndex == 20 || curNewbieGuideIndex == 21 ||
                        curPlay.isInResult || curPlay.isInCheckPoint || !FeverModeManager.isCanNextFever ||
                        curPlay.fallDie || curPlay.crashDie || curPlay.transform.localPosition.y < 0
                        )
                        {
                            return;
                        }
                        // Guide index 8 also blocks the back-button and app-pause paths, which
                        // exclude indexes 7 and 8. The pause button is hidden while the fever
                        // finger points at the fever button.
                        CurNewbieGuideService.SetGuideIndex(8);
                        FlurryStatisticsGame.Guide_EnterFeverGuide();
                        ShowFeverGuideShouZhi(true);
                        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GUIDE_FEVER);
                        HidePauseBth();
                        InputManager.isInContralTips = false;
                        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
                    }
                }
                else
                {
                    // The energy is set to 0 before the score conversion call runs.
                    ingamedatamanager.SetEnergy(0);
                    ingamedatamanager.AddNowEnergyTransformToScoreCount();
                }

            }
            else
            {
                if (_CurFeverBtnVM.gameObject.activeSelf)
                {
                    HideFeverJinRuBth();
                    // Recycles the fever-entry particle together with the button it belongs to.
                    curPlay.particleActiveManager.Recyclefeverjinru();
                }
            }
            // Runs on every pass that reaches this point, after the fever button handling.
            RoleBattleInfoManager.RefreshEnergySlider();

        }
    }



    /// <summary>
    /// 显示进入疯狂按钮
    /// </summary>
    private void ShowFeverJinRuBth()
    {
        _CurFeverBtnVM.ShowView(true);
    }

    /// <summary>
    /// 隐藏进入疯狂按钮
    /// </summary>
    public void HideFeverJinRuBth()
    {
        _CurFeverBtnVM.HideView();
    }

    /// <summary>
    /// 设置当前能量是否加倍
    /// </summary>
    /// <param name="isDouble"></param>
    public void SetisDoubleEnergy(bool isDouble)
    {
        RoleBattleInfoManager.SetisDoubleEnergy(isDouble);
    }
    /// <summary>
    /// 设置疯狂指示
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    public void ShowFeverGuideShouZhi(bool isShow)
    {
        _CurFeverBtnVM.SetGuideShouZhiShow(isShow);
    }

    #endregion

    #region 赛前道具购买以及工具室流程设置UI

    /// <summary>
    /// 设置赛前购买道具状态
    /// </summary>
    /// <param name="CurSaiQianBuffType"></param>
    /// <param name="isUseing"></param>
    public void SetSaiQianBuff(JINX_TOOL_TYPE CurSaiQianBuffType, bool isActive)
    {
        if (IsHideUI)
        {
            return;
        }
        // The buff state is stored first and then hidden if the in-game data hides the UI, so the
        // state is kept while it is not shown.
        SaiQianBuffVM.SetPreToolBuffState(CurSaiQianBuffType, isActive);
        if (ingamedatamanager.IsUIHide)
        {
            SaiQianBuffVM.HideView();
        }
    }

    /// <summary>
    /// 显示关卡内赛前道具信息
    /// </summary>
    private void ShowSaiQianDaoJuGameBiaoShiUI()
    {
        SaiQianBuffVM.ShowView(true);
    }

    private void HideSaiQianDaoJuGameBiaoShiUI()
    {
        SaiQianBuffVM.HideView();
    }

    #endregion 
    #region 获得道具后图标增加和消失
    public void AddBattleGetBuffICON(BuffType buffType, float PTotleTime, System.Action TimeEndDO)
    {
        if (IsHideUI)
        {
            return;
        }
        // The icon and its end callback are added even when the list is hidden right after.
        BattleBuffUIManager.AddBufficon(buffType, PTotleTime, TimeEndDO);
        if (ingamedatamanager.IsUIHide)
        {
            BattleBuffUIManager.HideBuffList();
        }
    }
    public void RemoveBattleGetBuffICON(BuffType buffType)
    {
        BattleBuffUIManager.RemoveBuffICON(buffType);
    }
    #endregion

    #region 关卡内增益道具UI显示
    private void ShowGetBuffListICONUI()
    {
        BattleBuffUIManager.ShowBuffList();
    }
    private void hideGetBuffListICONUI()
    {
        BattleBuffUIManager.HideBuffList();
    }
    #endregion

    /// <summary>
    /// 关卡内增益道具UINew
    /// </summary>
    #region 获得道具后图标增加和消失
    public void AddBattleGetBuffICONNewUI(BuffType buffType, float PTotleTime, System.Action TimeEndDO) {
        if (IsHideUI) {
            return;
        }
        // The buff data is always stored; the panel's active state then follows the IsUIHide flag
        // of the in-game data.
        _curNewBuffUIManager.SetBuffData(buffType,PTotleTime,TimeEndDO);
        if(ingamedatamanager.IsUIHide) {
            _curNewBuffUIManager.gameObject.SetActive(false);
        } else {
            _curNewBuffUIManager.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The buff type is not used; the whole new-style buff panel is hidden.
    /// </summary>
    public void RemoveBattleGetBuffICONNewUI(BuffType buffType)
    {
        hideGetBuffListICONUINewUI();
    }
    #endregion

    #region 关卡内增益道具UI显示
    private void ShowGetBuffListICONUINewUI()
    {
        _curNewBuffUIManager.ShowBuffUI();
    }
    private void hideGetBuffListICONUINewUI()
    {
        _curNewBuffUIManager.gameObject.SetActive(false);
    }
    #endregion

    #region 分数乘数UI设置

    public void SetFenShuJiaChengValue(float FenShuJiaChengValue)
    {
        FenShuJiaChengVM.SetFenShuJiaChengValue(FenShuJiaChengValue);
    }

    private void SetFenShuJiacUIState(bool isInFever)
    {
        FenShuJiaChengVM.SetFenShuJiaChengState(isInFever);
    }

    #region 关卡内分数乘数UI显示

    private void ShowFenShuJiaChengUI()
    {
        FenShuJiaChengVM.ShowView(true);
    }

    private void HideFenShuJiaChengUI()
    {
        FenShuJiaChengVM.HideView();
    }

    #endregion

    #endregion
    #region 战力评UI操作

    private void InitZhanLiPinManager()
    {
        zhanLiPinManager.InitZhanLiPinManager();
    }

    /// <summary>
    /// 战力评获得Combo和评价按键程序
    /// </summary>
    /// <param name="Count"></param>
    /// <param name="isMax"></param>
    /// <param name="AddZhanLiPinType"></param>
    public void AddUIZhanLiPinCount(int Count, bool isMax, ZhanLiPinType AddZhanLiPinType)
    {
        zhanLiPinManager.SetZhanLiPinRewardCount(Count, isMax,AddZhanLiPinType);
    }

    private void ZhanLiPinChangeState(bool isInfever)
    {
        zhanLiPinManager.ChangeZhanLiPinUIState(isInfever);
    }

    private void ShowZhanLiPinUI()
    {
        zhanLiPinManager.ShowZhanLiPinView();
    }

    private void HideZhanLiPinUI()
    {
        zhanLiPinManager.HideZhanliPingView();
    }

    #endregion
    #region 连击数UI

    public void GameComboInfoUIShow(int comboAmount)
    {
        if (IsHideUI)
        {
            return;
        }
        // A count below 1 never reaches the combo display.
        if(comboAmount < 1) {
            return;
        }
        _gameComboUIManager.GameComboInfoUIShow(comboAmount);
    }

    public void GameComboInfoUIHide()
    {
        _gameComboUIManager.GameComboInfoUIHide();
    }

    private void SetComboinfoUIState(bool isInfever)
    {
        _gameComboUIManager.SetComboinfoUIState(isInfever);
    }

    #endregion

    #region 加速帮助提示UI

    public void ShowGameSpeedUP()
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        _gameJiaSuTipsUIVM.ShowView(true);
    }

    private void HideJiaSuTips()
    {
        _gameJiaSuTipsUIVM.HideView();
    }

    private void SetJiaSuTipsUIState(bool isInfever)
    {
        _gameJiaSuTipsUIVM.SetJiaSuTipsUIState(isInfever);
    }

    #endregion

    #region 关卡进度UI
    private void ShowGuanQiaJindu()
    {
        _gamelevelJinDuUIManager.ShowJinDuTiao();
    }

    private void HideGuanQiaJindu()
    {
        _gamelevelJinDuUIManager.HideJinDuTiao();
    }

    /// <summary>
    /// 新关卡时刷新进度以及进度难度UI
    /// </summary>
    public void NewLevelRefreshJinDuAllUI()
    {
        // A new level refreshes the progress bar first and then tries to show the difficulty tip.
        _gamelevelJinDuUIManager.NewLevelRefreshJinDuAllUI();
        ShowDiffcultUpTips();
    }

    private void SetJinDuAllUIState(bool isInfever)
    {
        _gamelevelJinDuUIManager.SetCurJinDuUIState(isInfever);
    }

    /// <summary>
    /// 显示难度提升
    /// </summary>
    private void ShowDiffcultUpTips()
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        if (ingamedatamanager.temporarySavePointDataManager.isGoToResultPage)
        {
            return;
        }
        // In CHUNJIE modes the tip is replaced by a share-popup enable and a pause button shown
        // after a delay. Stopping first keeps only one DelayShowPause pending.
        if (CurGamePlayMode == GAMEPLAYMODE.CHUNJIE || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE_LAST) {
            ScreenshotTool.SetCanAutoPopupShareWindow(true);
            StopCoroutine("DelayShowPause");
            StartCoroutine("DelayShowPause");
            return;
        }
        // Elsewhere the tip needs guide 0 done and a difficulty level above 1.
        if (isFinishedBattleGuid && CurLevelNuber > 1) {
            _DiffcultUpTipsVM.ShowView(true);
        }
    }

    private void HideDiffcultUpTips()
    {
        _DiffcultUpTipsVM.HideView();
    }

    #endregion

    #region 游戏内分数显示

    public void HideFenshuAllUI()
    {
        _gameFenShuUIInfoManager.HideFenshuAllUI();
    }

    public void ShowTotalFenShu()
    {
        if (IsHideUI)
        {
            return;
        }
        _gameFenShuUIInfoManager.ShowTotalFenshu();
    }

    private void SetFenShuAllUIState(bool isInfever)
    {
        _gameFenShuUIInfoManager.SetFenShuAllUIState(isInfever);
    }
    #region 分数设置
    /// <summary>
    /// 设置游戏内总分数
    /// </summary>
    /// <param name="totalScore"></param>
    public void SetTotalScroe(int totalScore, bool NeedShowTween = true)
    {
        _gameFenShuUIInfoManager.SetGameTotalFenshu(totalScore, NeedShowTween);
    }

    public void GameAddScroe(GameAddScroeData gameAddScroeData)
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        // Only starts the add-score animation; the score itself is added by the callback
        // registered in IniteAddScroeCallBack.
        _gameFenShuUIInfoManager.AddGameScroe(gameAddScroeData);
    }

    public void EndFeverShowFeverTotalFenShu()
    {
        if (IsHideUI)
        {
            return;
        }
        _gameFenShuUIInfoManager.ShowFeverEndAddFenShuView();
    }

    private void IniteAddScroeCallBack()
    {
        // The score is committed when the add-score animation ends, not when GameAddScroe is
        // called. The total is then redrawn from GetCurNeedShowScore, and in event mode the
        // ranking is refreshed too.
        _gameFenShuUIInfoManager.SetAddScroeUIEndCallBack((AddScore, isPefect) =>
        {
            ingamedatamanager.RealAddScore(AddScore, isPefect);
            SetTotalScroe(ingamedatamanager.GetCurNeedShowScore());
            if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
            {
                RefreshSaiShiPaiMingUI();
            }
        });
    }

    private void IniteShowFeverEndFenShuEffectCallBack()
    {
        // At the end of the fever score effect, the fever score is committed and the total
        // redrawn. The task page is requested when an endless task exists or the mode is
        // JINXEVENT, unless the result page is pending.
        _gameFenShuUIInfoManager.SetShowFeverEndFenShuEffectCallBack(() =>
        {
            int addscore = ingamedatamanager.GetCurrentFeverScore();
            ingamedatamanager.RealAddScore(addscore);
            SetTotalScroe(ingamedatamanager.GetCurNeedShowScore());
            bool isNeedShowTask = false;
            if (LevelTaskPageControllerNew.WuJinHasTask)
            {
                isNeedShowTask = true;
            }
            else
            {
                if (CurGameStaticService.GetStartGameMode() == GAMEPLAYMODE.JINXEVENT)
                {
                    isNeedShowTask = true;
                }
            }
            if (!ingamedatamanager.temporarySavePointDataManager.isGoToResultPage && curPlay != null&&isNeedShowTask)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_TASK_PAGE_SHOW);
            }
        });
    }
    #endregion
    #region 飞燕走壁分数
    /// <summary>
    /// 开始显示飞燕走壁总分数
    /// </summary>
    private void StartShowVelveRenZoubiAddScore()
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        _gameFenShuUIInfoManager.StartShowVelveRenZouBiFenShu(0);
    }

    private void SetVelveRenZouBiFenShu()
    {
        // Called from Update on each frame of a climb, passing on the value returned by
        // AddScoreByClimb.
        _gameFenShuUIInfoManager.SetVelveRenZouBiFenshu(ingamedatamanager.AddScoreByClimb());
    }
    /// <summary>
    /// 结束飞燕走壁移除分数ui
    /// </summary>
    private void EndShowVelveRenZoubiAddScore()
    {
        _gameFenShuUIInfoManager.EndVelveRenZouBiRemoveAddFenShuUi();
    }

    public void SetFeverGetScore(int Value)
    {
        _gameFenShuUIInfoManager.SetFeverGetScore(Value);
    }

    #endregion
    #endregion

    #region 关卡开启飞燕走壁倒计时UI
    private void GameStartVelveRenZouBiDaoJiShiShowUI()
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        // Seeds the climb countdown with the current climb time and the player's climbTime;
        // refreshVelveRenZouBiDaoJiShiUI repeats this every frame.
        _gameVelveRenZouBiDaoJiShiVM.SetVelveRenZouBiUIVal(curPlay.basicMovement.GetCurrentClimbTime(), curPlay.climbTime);
        _gameVelveRenZouBiDaoJiShiVM.ShowView(true);
    }
    private void refreshVelveRenZouBiDaoJiShiUI()
    {
        _gameVelveRenZouBiDaoJiShiVM.SetVelveRenZouBiUIVal(curPlay.basicMovement.GetCurrentClimbTime(), curPlay.climbTime);
    }
    private void GameEndVelveRenZhouBiDaoJishiUI()
    {
        _gameVelveRenZouBiDaoJiShiVM.HideView();
    }
    #endregion
    #region 时事游戏内UI
    private void ShowSaiShiUI()
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        _gameEventUIManager.ShowEvnetInfo();
    }

    private void HideSaiShiUI()
    {
        _gameEventUIManager.HideEvnetInfo();
    }
    /// <summary>
    /// 刷新比赛排名ui
    /// </summary>
    public void RefreshSaiShiPaiMingUI()
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        _gameEventUIManager.RefreshEvnetMingCiUI();
    }

    private void SetSaiShiUIState(bool isInfever)
    {
        _gameEventUIManager.SetSaiShiUIState(isInfever);
    }
    /// <summary>
    /// 获得比赛排名
    /// </summary>
    /// <returns></returns>
    public EventPaiMingJinDuShowInfo GetCurPaiMingShowInfoData()
    {
        return _gameEventUIManager.GetCurPaiMingShowInfoData();
    }

    #endregion

    #region 游戏内获得奖励文字购买道具Ui
    /// <summary>
    /// 活动签到获得奖励文字提示
    /// </summary>
    private void HideGetRewardTips()
    {
        _gameGetRewardTipsVM.HideView();
    }

    /// <summary>
    /// 显示检查点获得奖励
    /// </summary>
    /// <param name="RewardCount"></param>
    /// <param name="SpritName"></param>
    /// <param name="temp"></param>
    public void ShowGetRewardTips(int RewardCount, string SpritName, AtlasTypes temp)
    {
        if (JinxHideUI.ISHideUi)
        {
            return;
        }
        _gameGetRewardTipsVM.ShowCheckPointQiandaiGetReward(RewardCount, SpritName, temp);
    }

    /// <summary>
    /// 刷新立场的缓冲耐久血量
    /// </summary>
    public void RefreshLiChangHunDun()
    {
        RoleBattleInfoManager.RefreshLiChangShield();
    }
    /// <summary>
    /// 是否展示立场耐久血量
    /// </summary>
    public void ShowLiChangHuDun(bool isShow)
    {
        RoleBattleInfoManager.ShowLiChangShield(isShow);
    }


    private void HideAtkAddTips()
    {
        _CurAddAtkTips.HideView();
    }

    /// <summary>
    /// 普罗秘密修司ublk加成时获得天赋展示ATK+1
    /// </summary>
    /// <param name="RewardCount"></param>
    public void ShowAtkUpTips(int RewardCount)
    {
        // Formats the count with a plus sign, so 1 shows as "+1", with a fixed icon and atlas.
        _CurAddAtkTips.ShowCheckPointQiandaiGetReward(string.Format("+{0}",RewardCount), "Player_Icon_ARMS_Big", AtlasTypes.Jinx_UI_Player0824);
    }
    #endregion
    #region 暂停按钮
    private void SetPauseBthState(bool isInfever)
    {
        _curgamePauseBthVM.SetPauseBthState(isInfever);
    }

    private void InitePauseBthFunc()
    {
        // Both buttons get the callback, so a hand switch needs no rebinding.
        _gamePauseBthVMLeft.SetPauseBthCallBack(funcPauseBattleGame);
        _gamePauseBthVMRight.SetPauseBthCallBack(funcPauseBattleGame);
    }

    public void ShowPauseBth()
    {
        if (IsHideUI)
        {
            return;
        }
        // Showing the pause button also shows the share button, and hiding it hides both.
        _curgamePauseBthVM.ShowView(true);
        ShowShareBtn(true);
    }

    public void HidePauseBth()
    {
        _curgamePauseBthVM.HideView();
        ShowShareBtn(false);
    }

    public void SetPauseBthHaveAlpah(bool isHave)
    {
        _curgamePauseBthVM.SetPauseBthHaveAlpah(isHave);
    }

    IEnumerator DelayShowPause()
    {
        // WaitForSeconds uses scaled time, so the 2 s delay does not advance while Time.timeScale
        // is 0.
        yield return new WaitForSeconds(2f);
        ShowPauseBth();
    }

    private void PuasePageShow() {
        // The first branch covers every mode other than CHUNJIE. CHUNJIE alone posts
        // JINX_LEVEL_TASK_PAUSE_MOVE before both branches open the same pause page.
        if (CurGamePlayMode != GAMEPLAYMODE.CHUNJIE || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE_LAST) {
            _RebirthPauseWinManager.ShowRebirthPausePage(true, true);
        } else {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE);
            _RebirthPauseWinManager.ShowRebirthPausePage(true, true);
        }
        // Unfreezes buttons and clears the control tips, so the pause page can be used even if a
        // guide had frozen input.
        MyButton.isFreeze = false;
        InputManager.isInContralTips = false;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Enable_CAber_HIDE);

        bool isNeedShowTask = false;
        // Uses the same task-page rule as the fever-end callback: an endless task exists or the
        // mode is JINXEVENT.
        if (LevelTaskPageControllerNew.WuJinHasTask)
        {
            isNeedShowTask = true;
        }
        else
        {
            if (CurGameStaticService.GetStartGameMode() == GAMEPLAYMODE.JINXEVENT)
            {
                isNeedShowTask = true;
            }
        }

        if (isNeedShowTask)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_TASK_PAGE_SHOW);
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Uses the same guarded path as the GameisPause event; only pause = true acts.
        OnPuaseFun(pause);
    }
    private void funcPauseBattleGame() {
        // No pause during a fall or crash death, or before both guide 0 and guide 1 have occurred.
        if (curPlay.fallDie || curPlay.crashDie) {
            return;
        }
        if (!isFinishedBattleGuid && !CurNewbieGuideService.IsGuideOccured(1)) {
            return;
        }
        // Order matters: tweens stop, the wait tip closes, the page opens and control is removed
        // before the time freeze. The preferences are flushed while paused. HideWaitTimeUi is the
        // matching resume.
        DG.Tweening.DOTween.PauseAll();
        ShowWaitTimeUi(false);
        PuasePageShow();
        curPlay.isControl = false;
        curPlay.PauseGame();
        Time.timeScale = 0;
        PreviewLabs.SunnyPlayerPrefs.Flush();
    }

    public void GamePuaseForAndBackBth()
    {
        // Acts only when the game is not already paused. If any of the fourteen conditions fails,
        // for example a camera animation or a rebirth in progress, the Android back popup is shown
        // instead of pausing.
        if (!curPlay.isPause)
        {
            int curNewbieGuideIndex = CurNewbieGuideService.GetGuideIndex();
            if (curPlay != null
                && curNewbieGuideIndex != 7
                && curNewbieGuideIndex != 8
                && curPlay.isStarted
                && curPlay.isControl
                && !curPlay.rebirthManager.isRebirthing
                && !curPlay.fallDie
                && !curPlay.crashDie
                && !curPlay.feverModeManager.isInoutCmeraAnimation
                && !curPlay.feverModeManager.isPlayInCameraAnimation
                && !curPlay.isInPreGameToolPage
                && !curPlay.isInResult
                && !MyButton.isFreeze
                && Time.timeScale >= 0.1f)
            {
                funcPauseBattleGame();
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowAndroidFanHuiBthContUse();
            }
        }
    }

    private void OnPuaseFun(bool pause)
    {
        // Has the same checks as the back-button path, but only for pause = true, and a failed
        // check does nothing. Resuming is not handled here.
        if (pause)
        {
            int curNewbieGuideIndex = CurNewbieGuideService.GetGuideIndex();
            if (curPlay != null
                && curNewbieGuideIndex != 7
                && curNewbieGuideIndex != 8
                && curPlay.isStarted
                && curPlay.isControl
                && !curPlay.rebirthManager.isRebirthing
                && !curPlay.fallDie
                && !curPlay.crashDie
                && !curPlay.feverModeManager.isInoutCmeraAnimation
                && !curPlay.feverModeManager.isPlayInCameraAnimation
                && !curPlay.isInPreGameToolPage
                && !curPlay.isInResult
                && !MyButton.isFreeze
                && Time.timeScale >= 0.1f)
            {
                funcPauseBattleGame();
            }
        }
    }
    #endregion

    #region 准备时间过滤界面
    public void ShowWaitTimeUi(bool isShow)
    {
        // The prefab loads on first use. The nested function runs inside the load callback, so it
        // sees the isShow value of the call that started the load.
        if (vwTip == null)
        {
            ResourceManager.LoadPrefab("UI/WaitForTimePage", (gobj) =>
            {
                vwTip = gobj.GetComponent<VwDialogs4BattleTipSecond>();
                if (vwTip == null)
                {
                    vwTip = gobj.AddComponent<VwDialogs4BattleTipSecond>();
                }
                // When the tip is destroyed, HideWaitTimeUi resumes the game.
                vwTip.exceCallDestroy = HideWaitTimeUi;
                ShowOrHideVwTip();
            });
        }
        else
        {
            ShowOrHideVwTip();
        }
        void ShowOrHideVwTip()
        {
            // Showing first resets the tip and freezes buttons, so no input gets through until
            // HideWaitTimeUi unfreezes them.
            if(isShow) {
                vwTip.HideVwDialogs4BattleTipSecond();
                MyButton.isFreeze = true;
                vwTip.DoShow();
            }else {
                vwTip.HideVwDialogs4BattleTipSecond();
            }
        }
    }

    private void HideWaitTimeUi()
    {
        // Undoes funcPauseBattleGame: time scale back to 1, buttons unfrozen, countdown resumed
        // (dropped in event mode), then the game is resumed. Control comes back only if no rebirth
        // is running.
        Time.timeScale = 1;
        MyButton.isFreeze = false;
        SetDaoJiShiIsPause(false);
        curPlay.ReturnGame();
        if (!curPlay.rebirthManager.isRebirthing)
        {
            curPlay.isControl = true;
        }
    }
    #endregion

    #region 准心设置
    /// <summary>
    /// 隐藏准心
    /// </summary>
    public void HideZhunXin()
    {
        // Zeroes the crosshair instead of deactivating it, so RefreshZhunXinKeDu can bring it
        // back.
        _ZhunXinVM.ForceSetKeDu(0);
    }
    /// <summary>
    /// 刷新准心UI
    /// </summary>
    public void RefreshZhunXinKeDu()
    {
        _ZhunXinVM.RefreshKeDu();
    }
    /// <summary>
    /// 展示自定义设置
    /// </summary>
    /// <param name="onCloseSettingWindow"></param>
    public void ShowShiZiZhunXinSetting(System.Action onCloseSettingWindow)
    {
        // On close the caller's callback runs first, then BattleUiShow(true), which keeps the
        // countdown paused and skips the crosshair refresh.
        _ZhunXinVM.ShowShiZiZhunXinSetting(
            ()=> {
                onCloseSettingWindow?.Invoke();
                BattleUiShow(true);
            }
        );
        // The HUD is hidden with the crosshair kept, so the setting can preview it.
        BattleUiHide(true);
    }

    #endregion
    #region 游戏界面遮罩
    public void GameUIShowBlackPoint()
    {
        _gobjBlackPoint.SetActive(true);
    }

    public void GameUiHideBlackPoint()
    {
        _gobjBlackPoint.SetActive(false);
    }
    #endregion

    public void ShowHurtCover()
    {
        // A dark shield above 0 plays the shield-hit particle instead of the normal hurt cover.
        if (curPlay.ingamedatamanager.GetDarkShield() > 0)
        {
            curPlay.particleActiveManager.CreateGetShieldHurtParticle(transform);
        }
        else
        {
            curPlay.particleActiveManager.CreateHurtCoverParticle(transform);
        }
    }

    public void PreGameToolActivePanelShow()
    {
        if (IsHideUI)
        {
            return;
        }
        // After guide 0 the pre-game tool page opens with screenshots off. Before it, the page is
        // skipped and the HUD is shown at once.
        if (isFinishedBattleGuid) {
            ScreenshotTool.SetCanAutoPopupShareWindow(false);///赛前不截图
            curPlay.isInPreGameToolPage = true;
            dialogActivePage.DoShow();
        } else {
            BattleUiShow();
            curPlay.isInPreGameToolPage = false;
        }

    }
    public void SetPreToolWindowisPause(bool isPause){
        dialogActivePage.SetPreToolWindowisPause(isPause);
    }
    private void KillSaiQianDaoJuTween()
    {
        dialogActivePage.KillTweener();
    }

    /// <summary>
    /// Maps the decoded rebirth count: 1111→1, 2222→2, 3333→3, 9999→0, and any other value→3.
    /// Outside CHUNJIE modes a rebirth is allowed while this count is below MaxRebirthTimes; for
    /// example 2222 with a maximum of 3 gives 2 &lt; 3, so true, while an unknown code gives 3 and
    /// false. CHUNJIE modes use CjBattleCanAddTime instead.
    /// </summary>
    private bool CanRebirtd {
        get
        {
            int rebirthTimesCode = FaLaoHuHang.JieFaLaoZheng(CurGameStaticService.GetRebirthTimeInThisRound());
            int num;
            switch (rebirthTimesCode)
            {
                case 1111:
                    num = 1;
                    break;
                case 2222:
                    num = 2;
                    break;
                case 3333:
                    num = 3;
                    break;
                case 9999:
                    num = 0;
                    break;
                default:
                    num = 3;
                    break;
            }
            if (CurGamePlayMode == GAMEPLAYMODE.EASYTTRAVEL)
            {
                if (num < ingamedatamanager.MaxRebirthTimes)
                {
                    return true;
                }
            }
            else if (CurGamePlayMode == GAMEPLAYMODE.CHUNJIE || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
            {
                return ingamedatamanager.CjBattleCanAddTime;
            }
            else
            {
                if (num < ingamedatamanager.MaxRebirthTimes)
                {
                    return true;
                }
            }
            return false;
        }
    }

    private void _jinxRealRebirth() {
        FlurryStatisticsGame.Game_PlayerDie_ForFever();
        FlurryStatisticsGame.Game_PlayerDie_ForSecondTimePlay();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
        // Compares the current level with the map names of three unlock functions; dying on any of
        // those levels goes straight to the result page.
        bool isHugeChangguan = curPlay.RealCurrectLevelName == CurUnlockFunService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE);
        bool isFlyChangGuan = curPlay.RealCurrectLevelName == CurUnlockFunService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE);
        bool isAoeChangGuan = curPlay.RealCurrectLevelName == CurUnlockFunService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE);
        // A death before guide 0, or on one of those levels, restores time and input and then goes
        // to the result page with no rebirth offered.
        if ((!isFinishedBattleGuid) || isHugeChangguan || isFlyChangGuan || isAoeChangGuan)
        {
            Time.timeScale = 1;
            MyButton.isFreeze = false;
            if (!isFinishedBattleGuid)
            {
                // A first-battle death bans guides 0 and 1, resets the guide index and flags the
                // endless home button, so the guide does not start again.
                CurNewbieGuideService.BanGuideOccurrence(0, true);
                ResultNewPageManager.isNeedShowWujinGoHome = true;
                CurNewbieGuideService.BanGuideOccurrence(1, true);
                CurNewbieGuideService.SetGuideIndex(-1);
                FlurryStatisticsGame.Guide_FirstLevelCompleteOrNot(2);
                FlurryStatisticsGame.GuideBattle(2);
            }
            else
            {
                if (isHugeChangguan)
                {
                    FlurryStatisticsGame.Guide_CompleteHugeMonster(3);
                }
                else if (isFlyChangGuan)
                {
                    FlurryStatisticsGame.Guide_CompleteFYZBANDFlyMonster(3);
                }
            }
            curPlay.GoToReultPage();
            return;
        }

        // Without rebirths the result page opens only after guide 0; otherwise only buttons are
        // unfrozen.
        if(!CanRebirtd)
        {
            if (isFinishedBattleGuid)
            {
                Time.timeScale = 1;
                MyButton.isFreeze = false;
                curPlay.GoToReultPage();
            }
            MyButton.isFreeze = false;
        }
        else
        {
            ShowRebirthWindow();
        }
    }

    private void ShowRebirthWindow()
    {
        _RebirthPauseWinManager.ShowRebirthPausePage(false, true);
        // Uses the same mapping as CanRebirtd, except that unknown codes count as 0 here. The
        // count is logged with ClickDo 0.
        int rebirthTimes = FaLaoHuHang.JieFaLaoZheng(CurGameStaticService.GetRebirthTimeInThisRound());
        int ts;
        switch (rebirthTimes)
        {
            case 1111:
                ts = 1;
                break;
            case 2222:
                ts = 2;
                break;
            case 3333:
                ts = 3;
                break;
            case 9999:
                ts = 0;
                break;
            default:
                ts = 0;
                break;
        }
        UpdateFirstBattleRebirthinfoFlurry(ts, 0);
    }

    public void JinxRebirthPageShow()
    {
        // Auto-play rebirths at once and skips the window.
        if (Player.isZiDongGuaJi)
        {
            curPlay.rebirthManager.Reberth(true);
            return;
        }
        StopCoroutine("DelayShowRebirth");
        // Restarting drops any earlier pending call, so _jinxRealRebirth runs once, 0.6 s of
        // scaled time later.
        StartCoroutine("DelayShowRebirth");
    }

    IEnumerator DelayShowRebirth()
    {
        yield return new WaitForSeconds(0.6f);
        _jinxRealRebirth();
    }

    #region 雷狸任务完成回调
    private void IniteLeiLiRenWuCompleteJianTing()
    {
        // C# delegates compare equal by target and method, so the new delegate built in
        // RemoveLeiLiRenWuCompleteJianTing matches this one.
        LeiLiDataManager.AddRenWuCompleteCallBack(new RenWuJinDuCompleteCallBack(ShowRenWuCompleteTips));
    }

    public void RemoveLeiLiRenWuCompleteJianTing()
    {
        LeiLiDataManager.ReduceRenWuCompleteCallBack(new RenWuJinDuCompleteCallBack(ShowRenWuCompleteTips));
    }

    /// <summary>
    /// 雷狸任务完成回调方法
    /// </summary>
    /// <param name="renWuType"></param>
    /// <param name="curRenWuConfig"></param>
    public void ShowRenWuCompleteTips(LeiLiRenWuType renWuType, LeiLiRenWuConfigData curRenWuConfig)
    {
        _curRenWuCompelteTips.AddRenWuCompleteTips(renWuType, curRenWuConfig);
    }

    private void HideRenWuCompleteTips()
    {
        _curRenWuCompelteTips.HideRenWuCompleteTips();
    }
    #endregion
    #region 关卡结束界面设置分享相关
    public void ShowShareBtn(bool isShow)
    {
        _ShareBtnContral.ShowShareBtn(isShow);
    }

    public void SetShareBtnModel(bool isInfever)
    {
        _ShareBtnContral.SetSprShareBtnModel(isInfever);
    }
    #endregion
    #endregion

    private void UpdateFirstBattleRebirthinfoFlurry(int Times, int ClickDo)
    {
        // The three checks are independent, so one rebirth can log to more than one statistics
        // event.
        if (CurGameStaticService.GetisFirstTimeStartGame() && !CurGameStaticService.GetisSecondTimeStartGame())
        {
            FlurryStatisticsGame.Guide_FirstFreeBattleRebirthInfo(Times, ClickDo, CurGameStaticService.GetStartGameMode());
        }
        if(FlurryStatisticsGame.isSecondTimePlayGame) {
            FlurryStatisticsGame.Guide_SecondFreeBattleRebirthInfo(Times,ClickDo,CurGameStaticService.GetStartGameMode());
        }
        if (CurGameStaticService.GetisSecondTimeStartGame() && CurGameStaticService.GettISFirstTimeClickEasyTravelGame())
        {
            FlurryStatisticsGame.Guide_FreeBattleRebirthInfo(Times, ClickDo, CurGameStaticService.GetStartGameMode());
        }
    }

    private void OnDestroy()
    {
        // Stops a pending delayed pause button and removes the hand, screenshot and GameisPause
        // listeners added in Inite and Awake.
        StopCoroutine("DelayShowPause");
        SettingDataBinder.UnregisterLeftXiGuanControlEvent(LeftXiGuanControlBindEvent);
        ScreenshotTool.OnTackScreentshotCallback-= OnTackScreentshotCallback;
        BrireRel.SingleTon<UIListenerData>.ShareSingleTon.GameisPause.RemoveEvent(this);
    }

    private void Awake()
    {
        ScreenshotTool.OnTackScreentshotCallback += OnTackScreentshotCallback;
        // Registers in Awake, before Inite, so pause events and screenshots route to the pause
        // logic from the start.
        BrireRel.SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, (isPause) => { OnPuaseFun(isPause); }, true);
    }

    private void OnTackScreentshotCallback() {
        // A screenshot pauses the battle unless it is already paused or on the result screen;
        // funcPauseBattleGame then applies its own death and guide checks.
        if ( !curPlay.isPause && !curPlay.isInResult)
        {
            funcPauseBattleGame();
        }
    }
}
