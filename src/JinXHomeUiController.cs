using System;
using System.Collections;
using System.Collections.Generic;
using Bridge;
using Newtonsoft.Json.Linq;
using DG.Tweening;
using BrireRel;
using JinXInferface;
using UnityEngine;
using PreviewLabs;
using Core.Kernel.Cipher;

/// <summary>
/// Scene MonoBehaviour that Start publishes as ShareInstance. The service properties below ask
/// JinxServiceFactory for their service on every read instead of caching it, so each read gets
/// whatever instance the factory holds at that moment.
/// </summary>
public class JinXHomeUiController : MonoBehaviour
{
    #region 参数
    /// <summary>
    /// Root of the home buttons. ChangeHomeUiContainerActive toggles it together with
    /// momentEntrance, so the two always show and hide as a pair.
    /// </summary>
    [SerializeField]
    private Transform container;

    /// <summary>
    /// Buy-weapon guide overlay. GuideBuyWeapon shows it, and every CheckWeaponGuide call hides it
    /// before deciding again.
    /// </summary>
    [SerializeField]
    private GameObject GobjGuide_BuyWeapon;
    /// <summary>
    /// Upgrade-weapon guide overlay, shown by GuideUpgradeWeapon. CheckWeaponGuide hides it first,
    /// in the same way as the buy overlay.
    /// </summary>
    [SerializeField]
    private GameObject GobjGuide_UpGradeWeapon;
    /// <summary>
    /// Changed only through ShowGobjGuideHomeHipanel. That method is also handed to ChooseGameBtn
    /// in Start, so the game chooser can raise or drop the same mask.
    /// </summary>
    [SerializeField]
    private GameObject GobjGuideHomeHipanel;//遮罩组件
    /// <summary>
    /// Role button root. It is shown only when the default character is level 2 or higher, and its
    /// local z moves to GuideTotalPosZ while a weapon guide is up. CheckHaveRedPoint treats its
    /// first grandchild as the red dot.
    /// </summary>
    [SerializeField]
    private GameObject GobjRole;

    /// <summary>
    /// Newbie version of the home. RealShowHomeUi shows it only while guide 0 has not occurred.
    /// </summary>
    [SerializeField]
    private GameObject GobjGuideHome;
    /// <summary>
    /// Free marker on the market button. CheckShopFreechest sets it from the free chest count and
    /// the ad-coin recharge total.
    /// </summary>
    [SerializeField]
    private GameObject GobjMakretFree;
    /// <summary>
    /// Tap-to-play hint. ShowGuideTapToPlay always hides the hint's first child before making the
    /// hint itself visible.
    /// </summary>
    [SerializeField]
    private GameObject GobjGuide_TapToPlay;
    /// <summary>
    /// Skip control on the newbie home. RealShowHomeUi shows it only once guide 1 has occurred.
    /// </summary>
    [SerializeField]
    private GameObject GobjGuideHomeSkipBtn;
    /// <summary>
    /// InitMarketBtn gives this button ClickShop as its handler at the end of the normal
    /// RealShowHomeUi pass.
    /// </summary>
    [SerializeField]
    private HomeMarketBtn MarketBtn;

    /// <summary>
    /// Filled by RefreTRAVAL from the cached maxTravel.
    /// </summary>
    [SerializeField]
    private UILabel LabTravel;

    /// <summary>
    /// Filled by RefreshScoreMutiple in the form "+N%".
    /// </summary>
    [SerializeField]
    private UILabel LabMutiple;

    /// <summary>
    /// Filled by RefreshHighScore using culture-specific digit grouping.
    /// </summary>
    [SerializeField]
    private UILabel LabHighScore;
    /// <summary>
    /// RefreshWeaponIcon writes the default ZuoLuo's UIMeiLi here. The label keeps its old text
    /// when there is no default ZuoLuo.
    /// </summary>
    [SerializeField]
    private UILabel AtkSprLab;
    /// <summary>
    /// Serialized reference that this class does not read.
    /// </summary>
    [SerializeField]
    private HomePageQianChong CurHomePageQianChongContral;

    /// <summary>
    /// Right-side button group. Many sale and sign-in windows call CheckRightBtnShow when they
    /// close, so the group reflects the latest purchases.
    /// </summary>
    [SerializeField]
    private JinxHomeUiRightBtn m_jinxHomeUiRightBtn;
    /// <summary>
    /// Receives ShowGobjGuideHomeHipanel in Start so it can toggle the guide mask.
    /// </summary>
    [SerializeField]
    private ChooseGame ChooseGameBtn;

    [SerializeField]
    private HomeRoleBtn roleBtn;

    /// <summary>
    /// Free coin button. CheckNeedShowSystem shows or hides it and sets its click to
    /// ShowFreeCoinWindow; the free coin window refreshes it through a callback.
    /// </summary>
    [SerializeField]
    private FreeCoinHomeButtonViewModel FreeCoinBth;

    /// <summary>
    /// Assigned in Start, so it is null until this component's first Start. A later instance's
    /// Start overwrites it.
    /// </summary>
    public static JinXHomeUiController ShareInstance;

    /// <summary>
    /// One-shot switch. The next RealJinxHomeShow or Check that finds it true clears it and skips
    /// every popup for that pass. SetDontPopAnyWindow sets it, and so does RealJinxHomeShow when
    /// CheckQiaoYeXianShiLeiChong opened a window.
    /// </summary>
    private bool DontPopAnyWindow;

    /// <summary>
    /// Parent for the story prefab that IniteStory loads.
    /// </summary>
    [SerializeField]
    private GameObject ARparent;

    private GameObject GobjXianShiSaleItem;

    /// <summary>
    /// This property and the service shortcuts after it fetch from JinxServiceFactory on every
    /// access; none of them stores the result.
    /// </summary>
    private JinxUserInfoService userInfoService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); }
    }

    private GameStatisticsService m_GameStatistics
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); }
    }

    private RoleService mRoleService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService(); }
    }

    private HuoBiDataService HuoBiDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); }
    }

    private YueKaDataManager yueKaManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); }
    }

    private ShanZhiManager shanZhiDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); }
    }

    private QuaviRiaDataService gameDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService(); }
    }

    /// <summary>
    /// -1 means the value has not been fetched yet. After the first fetch the value is kept for the
    /// life of this component, and nothing in the class resets it, so RefreTRAVAL shows the first
    /// value on every later home return. A fetched value of -1 would be fetched again on each read.
    /// </summary>
    private int _maxTravel = -1;

    private int maxTravel
    {
        get
        {
            if (_maxTravel == -1)
            {
                _maxTravel = m_GameStatistics.GetMaxTravel("");
            }
            return _maxTravel;
        }
    }

    private ITimeService gmTime
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); }
    }

    private INewbieGuideService m_GuideService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService(); }
    }

    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        // Unlike the shortcuts around it, this one comes from GameLevelModeStatisticsServiceImpl's
        // own shared instance and not from the factory.
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

    private AdvertisingCollectionServiceImpl advertisingCollectionService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService(); }
    }
    private ZuoLuoManager zuoLuoDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService(); }
    }


    #region 判断
    /// <summary>
    /// Whether guide 0 has occurred separates the normal home from the newbie home across Start,
    /// RealShowHomeUi, DelayCheckRedPoint, CheckRewardLeft and GameInitComplete.
    /// </summary>
    private bool guideOccured0
    {
        get { return m_GuideService.IsGuideOccured(0); }
    }

    private bool GuideLvGIFT
    {
        get { return m_GuideService.IsGuideOccured(10101); }
    }

    private bool GuideFreeCoin
    {
        get { return m_GuideService.IsGuideOccured(10200); }
    }

    private bool NeedShowFreeCoinGuide
    {
        get
        {
            return ElmeTiaDSer.NeedShowFreeCoinGuide();
        }
    }

    private bool NeedShowSystem
    {
        get
        {
            return ElmeTiaDSer.NeedShowSystem();
        }
    }

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    /// <summary>
    /// Needs both a best travel of at least 2 and function s001 open. For example, a best travel of
    /// 1 keeps this false whatever the state of s001.
    /// </summary>
    private bool NeedShowLvGift
    {
        get
        {
            return maxTravel >= 2 && JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s001");
        }
    }

    /// <summary>
    /// The level gift guide is needed only while guide 10101 has not occurred. CheckNeedShowSystem
    /// calls BanGuideOccurrence for 10101 on every normal home pass.
    /// </summary>
    private bool NeedShowLvGiftGuide
    {
        get { return !GuideLvGIFT && NeedShowLvGift; }
    }

    private bool CanEnterYuRenShop
    {
        get
        {
            return ElmeTiaDSer.isUnlockYRShopHuodong();
        }
    }

    /// <summary>
    /// Shows only when ElmeTiaDSer allows it and nothing else is waiting. That means no buy or
    /// upgrade weapon guide, no queued chest, reward or unlock window, and no HuiZhang or HeiDong
    /// guide. Any one of these keeps the hint hidden.
    /// </summary>
    private bool isNeedShowTapToPlay
    {
        get
        {
            return ElmeTiaDSer.isNeedShowTapToPlay() && !NeedShowUPGRADEGuide && !NeedShowWeaponBuyGuide && !isHaveChestLeft && !isHaveReward
            && !isHaveUnlockEquip && !NeedShowHuiZhangGuide && !NeedShowHeiDongGuide;
        }
    }


    /// <summary>
    /// True only when guides 10200, 10201 and 10202 have all occurred. If any one is missing it
    /// returns false.
    /// </summary>
    private bool isUnlockNoAdGift
    {
        get
        {
            if (m_GuideService.IsGuideOccured(10201)
                && m_GuideService.IsGuideOccured(10202)
                && m_GuideService.IsGuideOccured(10200)
                )
            {
                return true;
            }
            return false;
        }
    }

    private bool NeedShowUPGRADEGuide
    {
        get
        {
            return ElmeTiaDSer.NeedShowUPGRADEGuide();
        }
    }

    /// <summary>
    /// Four or more battle starts unlock it; three starts still return false.
    /// </summary>
    private bool isUnlockSignIn
    {
        get
        {
            return m_GameStatistics.GetStartBattleTimes() >= 4;
        }
    }

    private bool GuideWeaponUpgrade
    {
        get { return m_GuideService.IsGuideOccured(10202); }
    }
    private bool NeedShowWeaponBuyGuide
    {
        get
        {
            return ElmeTiaDSer.NeedShowWeaponBuyGuide();
        }
    }

    private bool IsUnlockHuShiEvent => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsUnlockHuShiEvent();

    #region Guide
    /// <summary>
    /// Local z given to GobjRole while a weapon guide shows. CheckWeaponGuide puts the z back to 0
    /// before every decision.
    /// </summary>
    private float GuideTotalPosZ = -1000f;

    #endregion
    /// <summary>
    /// Needs both the LeiLi data manager's NeedShowGuide and ElmeTiaDSer.CanShowHomeHuiZhangGuide
    /// to be true.
    /// </summary>
    private bool NeedShowHuiZhangGuide => JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().NeedShowGuide() && ElmeTiaDSer.CanShowHomeHuiZhangGuide();
    /// <summary>
    /// Three gates are checked in this order: LeiLi IsFinishGuide, then
    /// ElmeTiaDSer.CanShowHomeHeiDongGuide, then HeiDong CanShowHomeGuide. The first false returns
    /// at once, so the services after it are not asked.
    /// </summary>
    private bool NeedShowHeiDongGuide
    {
        get
        {
            var heidongData = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().IsFinishGuide();

            if (heidongData == false)
            {
                return false;
            }

            var elmeTiaGuide = ElmeTiaDSer.CanShowHomeHeiDongGuide();

            if (elmeTiaGuide == false)
            {
                return false;
            }

            var heiDongGuide = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().CanShowHomeGuide();

            if (heiDongGuide == false)
            {
                return false;
            }

            return true;
        }
    }

    #endregion

    #region 通知注册

    /// <summary>
    /// Called once from Start. It subscribes this controller to every listed NotificationCenter
    /// name and then registers the deep link handler.
    /// </summary>
    private void AddObserver()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_TO_MARKET);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_FREECHEST_HOMETIPS_TO_MARKET);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REFRESH_SYSTEM_UNLOCK_IN_HOME_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_CHECK_WEAPON_GUIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_PLAYER_BUTTON_CLICKE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_MARKET_BAGSALE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_HUIZHANG);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_MARKET_DIANQUAN);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_TO_EVENT);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_DETROY_EVENTPREFB);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.REFRESH_HEADICON);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.REFRESH_WEAPONICON);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_MARKET);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_MARKETWEAPONSALE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_HIDE_GUIDE_TAPTOPLAY);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_CHECK_GUIDE_TAPTOPLAY);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_REFRESH_NICKNAME);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_CHECK_DINGYUE_ICON);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_HUODONGSIGN);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_YUREN_SHOP);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_NURSE_SHOP);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_SUPERBOX);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_FREEQIANDAO);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SKIP_GUIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_NOT_POP_ANY_WINDOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_PARTY_GUIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PopupLiBaoBanner);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowHolidaySaleWindowNotif);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.NotifShowChunJieSalePage);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowHolidayLeiChongWindowNotif);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_SHOW_RECHARGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RealShowCurHuoDong);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RealShowLastHuoDong);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.OpenChunJieDuiHuanEvent);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.OpenElephontEvent);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HomeToSetting);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowHeiDongShop);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_TO_LEVELMODE);
        // DeepLinkManager passes links that arrive while the game runs to HomeJumpDeepLink. The
        // link the app was launched with is read separately, once, by CheckDeepLink.
        DeepLinkManager.RgisterOnDeepLinkActivated(HomeJumpDeepLink);
    }

    /// <summary>
    /// Undoes the deep link registration and removes every UIListenerData listener owned by this
    /// object, which includes the pause handler added in Awake.
    /// </summary>
    private void OnDestroy()
    {
        DeepLinkManager.UnrgisterOnDeepLinkActivated(HomeJumpDeepLink);

        UIListenerData.ShareSingleTon.RemoveAllListeningByObject(this);
    }
    #endregion

    // Use this for initialization

    void Awake()
    {
        // Forwards the game's pause event to PauseFun, the same path OnApplicationPause uses. A
        // reward waiting from the rating window can therefore appear on either signal.
        UIListenerData.ShareSingleTon.GameisPause.AddEvent(this, (isPause) =>
        {
            PauseFun(isPause);
        });
    }
    void Start()
    {
        // Published before the rest of setup runs.
        ShareInstance = this;
        //明确当角色停止试穿的时候的判断
        if ((JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetCurISTryingCloth() && (JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetCurShiChuanLeftTimes() <= 0)))
        {
            // Runs only when a try-on is active and its remaining count is zero or less.
            JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().StopTryingCloth();
        }

        AddObserver();

        JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().InitCurEquipedUserIconIdBindData();

        // Each launch uses only one of the two entrance animations: the normal one once guide 0 is
        // done, the guide one before that. The unused one has its child hidden here.
        if (guideOccured0)
        {
            jinChangAnimation.ShowChild(false);
        }
        else
        {
            guideJinChangAnimation.ShowChild(false);
        }

        // Has to run before any call to CheckHomePopup. Until the four controls are built they are
        // null, and CheckHomePopup then returns false without showing anything.
        InitHomePopupControl();
        // Registers the nine entry click handlers with the long-term entry list.
        ChangQiHuoDongRuKouList.InitBtnList(ShowBlindBoxShop, ShowYuRenMarket, ShowHuShiShop, ShowSignIn, ShowShouChongBanner, ShowYueKaWindow, ShowHeiTaoAPage, ShowDouYinFuLiWindow, ShowTotalAmount);
        // Staged home refresh. RealJinxHomeShow starts it again on each return to home, and each
        // start is a separate coroutine run.
        StartCoroutine("RealShowHomeUi");
        HomeLogControl.RefreshLogo();
        // Role button visibility is set right away; the red dots follow 1.1 seconds later.
        StartCoroutine("DelayCheckRedPoint");
        RefreshScoreMutiple();
        RefreshHighScore();
        // The labels are filled once here, and RealJinxHomeShow fills them again on later returns.
        RefreshWeaponIcon();
        RefreTRAVAL();
        RefreshNickName();
        RefreshHeadIcon();
        InitSettingBtn();
        InitShouNaButton();
        InitHuiZhangBtn();
        InitHomeUiShouShiController();
        ChooseGameBtn.InitChooseGameBtn(ShowGobjGuideHomeHipanel);
        mHeiDongHomeBtn.SetOnClickBtn(ShowHeiDongShop);

        //血心：显示角色的按键
        roleBtn.InitBtn(ShowRolePage);


        if (guideOccured0)
        {
            // Counts the first launch of the day only for players past guide 0.
            FlurryStatisticsGame.Home_LanchGame_FirstTimeEveryday();
        }
        // The frame rate comes from DownAssetManager.ZhenLv and is not a fixed number.
        Application.targetFrameRate = DownAssetManager.ZhenLv;

        // Data binders are set up after the home buttons above have their handlers.
        DataBinderFactory.SharedDataBinderFactory().InitDataBinder();

        mLiaoTianZhanKaiBtn.SetActive(false);

        MonoSingleton<BrireRel.GameCenter.SGGameCenter>.ShareSingleTon.ReportOldUserChengJiu();
    }


    /// <summary>
    /// Shows or hides the role button straight away by character level. It then waits 1.1 seconds
    /// of scaled game time and computes red dots only for players past guide 0.
    /// </summary>
    IEnumerator DelayCheckRedPoint()
    {

        var RoleId = mRoleService.GetdefaultCharacterId();
        var role = mRoleService.GetCharacter(RoleId);
        // A level 1 character hides the role button; level 2 and up shows it.
        GobjRole.gameObject.SetActive(role.level >= 2);
        yield return new WaitForSeconds(1.1f);
        if (guideOccured0)
        {
            CheckHaveRedPoint();
        }
    }

    private void JinxRefreshSystemUnlockInHomePage()
    {
        ChangeHomeUiContainerActive(true);
    }

    /// <summary>
    /// Staged refresh of the home page. Players before guide 0 get the guide home with the main
    /// container hidden. Everyone else gets the full refresh spread over several frames by yield
    /// return null, with MyButton.isFreeze set to true until the last step.
    /// </summary>
    IEnumerator RealShowHomeUi()
    {
        GobjGuideHome.SetActive(!guideOccured0);
        ChangeHomeUiContainerActive(guideOccured0);
        if (!guideOccured0)
        {
            // The newbie skip control appears only after guide 1 has occurred.
            GobjGuideHomeSkipBtn.SetActive(m_GuideService.IsGuideOccured(1));
            FlurryStatisticsGame.Guide_SeeHomeUI();
        }
        else
        {
            // Input stays frozen across the frames below and is released after InitMarketBtn.
            MyButton.isFreeze = true;
            JinxCommonPopup.jinxCommonPopupInstance.SimplePanelActualHide();
            // Chests are read first so that isHaveChestLeft is current before Check or
            // isNeedShowTapToPlay reads it.
            CheckChestLeft();
            yield return null;
            // CheckRewardLeft first lets SetOwnerSpecialZB add owned-set rewards to the saved
            // list, so the reward flag includes them.
            CheckRewardLeft();
            yield return null;
            // Lets the CodeT sign-in service decide on its own popup state.
            CodeTQianDaoService.ShareSingleTon.CheckNeedOpenCodeTQianDao();
            var huoDongService = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
            //限时礼包
            yield return null;
            // Gives the promotion list its three handlers: holiday sale, base sale and holiday
            // LeiChong.
            gobjNewCuXiao.InitCuXiaoList(OnClickHolidaySaleBtn, ShowBaseSalePage, OnClickHolidayLeiChongBtn);
            gobjNewCuXiao.RefreshCuXiaoBtn();
            yield return null;
            // The entry list returns its height, and that height shifts the promotion list on the
            // Y axis.
            float ruKouHeight = ChangQiHuoDongRuKouList.CheckChangQiEventRuKou();
            gobjNewCuXiao.AddYZhou(ruKouHeight);
            RefreshHuiZhangRedPoint();
            yield return null;
            // These guide checks run after the buttons above exist. CheckShowGuideTapToPlay hides
            // the tap hint whenever another guide is waiting.
            CheckNeedShowSystem();
            CheckWeaponGuide();
            CheckShowGuideTapToPlay();
            ShouNaControl.RestNotaskingBth();
            CheckNeedShowDingYueIcon();
            yield return null;
            // The HeiDong button follows the HeiDong unlock state.
            CheckHeiDongBtn();
            InitMarketBtn();//Hàm khởi tạo danh sách cửa hàng
            MyButton.isFreeze = false;
        }
        // Runs on every pass of this coroutine, for new and returning players alike.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxSignInService().AddLianXuLogInDays();
    }

    /// <summary>
    /// Decides whether the sign-up tips window appears before CanPlayDo continues. Players who have
    /// paid see it whenever auto popup is allowed. Others first record a login day and notify
    /// UserReturnEventManager, and see it only once their total login days reach 2. For example, a
    /// non-paying player on the first login day has 1 day, so CanPlayDo runs straight away. On
    /// every path CanPlayDo is the last thing invoked.
    /// </summary>
    private void CheckSignUp(System.Action CanPlayDo, bool isNewbie)
    {
        if (SignUpTipsWindow.CanAutoPopupSignUpTipsWindow)
        {
            var RealMoney = m_GameStatistics.GetPlayerIsPayRealMoney();

            if (RealMoney == false)
            {
                m_GameStatistics.AddLogInTotalDays(out var time, out var LoginTimes);
                //通知活动系统，玩家有新一次的登陆
                SingleTon<UserReturnEventManager>.ShareSingleTon.ActiveSignEvent(LoginTimes);
                // RealMoney is reused here to mean "may show the window" for non-paying players.
                RealMoney = m_GameStatistics.GetLogInTotalDays() >= 2;
            }

            if (RealMoney)
            {
                // Accepting the tips window leads to the sign-up window and then CanPlayDo; the
                // second callback skips straight to CanPlayDo.
                SignUpTipsWindow.ShowSignUpTipsWindow(HomeWinPaPa,
                    () =>
                    {
                        SignUpWindowUIViewModel.ShowSignUpWindow(HomeWinPaPa, null, () =>
                        {
                            CanPlayDo?.Invoke();
                        });
                    },
                    () =>
                    {
                        CanPlayDo?.Invoke();
                    });
                return;
            }
        }
        CanPlayDo?.Invoke();
    }

    /// <summary>
    /// Calls BanGuideOccurrence for guide 10101 on every call and sets the free coin button's
    /// handler. It then shows the button when ElmeTiaDSer reports the system open or when free coin
    /// guide 10200 has already occurred, and hides it otherwise.
    /// </summary>
    private void CheckNeedShowSystem()
    {
        m_GuideService.BanGuideOccurrence(10101, true);
        FreeCoinBth.SetOnClickBttonDo(ShowFreeCoinWindow);
        if (NeedShowSystem || GuideFreeCoin)
        {
            FreeCoinBth.ShowView();
        }
        else
        {
            FreeCoinBth.HideView();
        }
    }

    /// <summary>
    /// True while a buy or upgrade weapon guide is showing. RealJinxHomeShow skips its final
    /// Android back button reset while this is set.
    /// </summary>
    private bool IsInGuide = false;

    /// <summary>
    /// Chooses at most one weapon guide. It first hides both overlays and the mask and returns
    /// GobjRole to z 0. A waiting buy guide is shown if the best owned MeiLi is under 2; otherwise
    /// guide 10201 is marked and the whole check runs again. A waiting upgrade guide works the same
    /// way with a limit of 3 and guide 10202. With neither waiting, SetUnlockEventFunc may open
    /// function s011. Example: buy guide waiting with best MeiLi 2 skips the overlay and re-runs
    /// the check.
    /// </summary>
    private void CheckWeaponGuide()
    {
        IsInGuide = false;
        GobjGuide_BuyWeapon.SetActive(false);
        GobjGuide_UpGradeWeapon.SetActive(false);
        ShowGobjGuideHomeHipanel(false);


        //此处代码的作用是为了让 新手引导 显示上 武器模型在最前面


        var EquipWeaponMeiLi = zuoLuoDataService.GetOwnMaxLevelZuoLuoMeiLi();

        // The z goes back to 0 before deciding, so only a guide that is actually shown moves the
        // role forward.
        var pos = GobjRole.transform.localPosition;
        GobjRole.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        if (NeedShowWeaponBuyGuide)
        {
            if (EquipWeaponMeiLi < 2)
            {

                GuideBuyWeapon();
            }
            else
            {
                m_GuideService.BanGuideOccurrence(10201, true);
                m_GameStatistics.SetisNeedShowBuyWeapon(false);
                // The re-run depends on the marking above making NeedShowWeaponBuyGuide false. If
                // it stays true, this call repeats itself.
                CheckWeaponGuide();
            }
        }
        else if (NeedShowUPGRADEGuide)
        {
            if (EquipWeaponMeiLi < 3)
            {
                GuideUpgradeWeapon();
            }
            else
            {
                m_GuideService.BanGuideOccurrence(10202, true);
                m_GameStatistics.SetisNeedShowBuyWeapon(false);
                // Same re-run pattern for the upgrade guide, depending on guide 10202 now counting
                // as occurred.
                CheckWeaponGuide();
            }
        }
        else
        {

            SetUnlockEventFunc();
        }
    }

    /// <summary>
    /// Shows the buy overlay and the mask and hides the upgrade and tap-to-play hints. It sets
    /// QiXunADManager's open-chest and game flags, then moves GobjRole to GuideTotalPosZ, turning
    /// the object off before the move and on again after.
    /// </summary>
    private void GuideBuyWeapon()
    {
        IsInGuide = true;

        QiXunADManager.SetisOpenChest(true);
        QiXunADManager.SetisGame(true);

        GobjGuide_BuyWeapon.SetActive(true);
        GobjGuide_UpGradeWeapon.SetActive(false);
        GobjGuide_TapToPlay.SetActive(false);
        ShowGobjGuideHomeHipanel(true);

        GobjRole.SetActive(false);
        var pos = GobjRole.transform.localPosition;
        GobjRole.transform.localPosition = new Vector3(pos.x, pos.y, GuideTotalPosZ);
        GobjRole.SetActive(true);

        // Reports step 0 of the buy guide through FlurryStatisticsGame.
        FlurryStatisticsGame.Guide_CompleteBuyWeapon(0);
    }

    /// <summary>
    /// Mirror of GuideBuyWeapon for the upgrade overlay, with the same flags, mask and role move.
    /// </summary>
    private void GuideUpgradeWeapon()
    {
        IsInGuide = true;

        QiXunADManager.SetisOpenChest(true);
        QiXunADManager.SetisGame(true);


        GobjGuide_BuyWeapon.SetActive(false);
        GobjGuide_UpGradeWeapon.SetActive(true);
        GobjGuide_TapToPlay.SetActive(false);
        ShowGobjGuideHomeHipanel(true);


        GobjRole.SetActive(false);
        var pos = GobjRole.transform.localPosition;
        GobjRole.transform.localPosition = new Vector3(pos.x, pos.y, GuideTotalPosZ);
        GobjRole.SetActive(true);

        // Reports step 0 of the upgrade guide.
        FlurryStatisticsGame.Guide_CompleteUpgradeWeapon(0);
    }
    private void ShowGobjGuideHomeHipanel(bool show)
    {
        GobjGuideHomeHipanel.SetActive(show);
    }

    #region 来自通知调用的事件
    /// <summary>
    /// Full home show that also re-reads the head icon. Many window close callbacks call it.
    /// </summary>
    void JinxHomeShow()
    {
        RealJinxHomeShow(true);
    }

    /// <summary>
    /// Used as the popup close callback, so each closed popup runs the home show again and checks
    /// the next popup without re-reading the head icon.
    /// </summary>
    private void JinxHomeShowNotRefreshHearIcon()
    {
        RealJinxHomeShow(false);
    }

    /// <summary>
    /// Restores the home after a covering window or scene. It turns hide/show checks back on,
    /// refreshes the labels, restarts the staged refresh and rechecks red dots and subscriptions to
    /// the display. After that it chooses at most one of: a QiaoYe window, the HuiZhang guide, the
    /// HeiDong guide, or the next popup from CheckHomePopup. Exceptions are logged and swallowed,
    /// and the back button handler is reset at the end unless a weapon guide is up.
    /// </summary>
    private void RealJinxHomeShow(bool refreshIcon)
    {
        shouShiController.SetCanCheck(true);
        try
        {
            RefreshScoreMutiple();
            RefreshHighScore();
            RefreshWeaponIcon();
            if (refreshIcon)
            {
                RefreshHeadIcon();
            }
            RefreshNickName();
            RefreTRAVAL();

            // Starts another run of the staged refresh, which continues over later frames after
            // this method returns.
            StartCoroutine("RealShowHomeUi");
            CheckShopFreechest();
            CheckHaveRedPoint();
            //检查HomePage的节点
            JinxRefreshSystemUnlockInHomePage();
            CheckPlayerOrJokerShow();
            RefreshQUASAVIKYueKaStatus();
            //检查乔爷限时礼包
            if (CheckQiaoYeXianShiLeiChong(null))
            {
                // When the QiaoYe window opened, every other popup is skipped for this pass; the
                // flag is cleared again just below.
                DontPopAnyWindow = true;
            }
            // Consumes the one-shot flag whether it was set just now or earlier by
            // SetDontPopAnyWindow.
            if (DontPopAnyWindow)
            {
                DontPopAnyWindow = false;
            }
            else
            {
                // Guides come before popups. Returning from inside try also skips the back button
                // reset at the end.
                if (NeedShowHuiZhangGuide)
                {
                    huiZhangBtnVM.SetIsInGuide();
                    return;
                }
                else if (NeedShowHeiDongGuide)
                {
                    mHeiDongHomeBtn.SetIsInGuide();
                    return;
                }
                else if (CheckHomePopup(JinxHomeShowNotRefreshHearIcon))
                {
                    //当前主页弹窗不为空，停止接下来的检查
                    return;
                }
                else
                {
                    // No popup was waiting, so later passes use the HomeToHome popup rules.
                    curPopupType = HomePopupType.HomeToHome;
                }
            }

        }
        catch (Exception e)
        {
            // Any exception in the refresh is only logged, and execution continues to the back
            // button reset.
            Debug.Log($@"============>>+{e}");
        }
        if (!IsInGuide)
        {
            AndroidBackBthQuitGame();
        }
    }

    /// <summary>
    /// Makes the next RealJinxHomeShow or Check skip its popups once.
    /// </summary>
    private void SetDontPopAnyWindow()
    {
        DontPopAnyWindow = true;
    }

    /// <summary>
    /// Turns off the hide/show controller's checks, hides the home container and moment entrance,
    /// and counts one home button click. Many windows that cover the home call this, and their
    /// close callbacks usually call JinxHomeShow to undo it.
    /// </summary>
    void JinxHomeHide()
    {
        shouShiController.SetCanCheck(false);

        ChangeHomeUiContainerActive(false);
        FlurryStatisticsGame.Func_Home_Click_Btn_Times();
    }


    /// <summary>
    /// Recomputes the home red dots. The role button and its dot appear only from level 2, and the
    /// dot lights when any of four new-item flags is set: two role flags, a new ZuoLuo or a new
    /// ShanZhi. The storage control then refreshes its mail, daily task, ad sign-in, level gift and
    /// sign-in dots, and the market free marker is checked again.
    /// </summary>
    void CheckHaveRedPoint()
    {
        //角色节点
        var RoleId = mRoleService.GetdefaultCharacterId();
        var role = mRoleService.GetCharacter(RoleId);
        if (role.level >= 2)
        {
            // Assumes the red dot is the first child of GobjRole's first child; a different
            // hierarchy throws here.
            var btn = GobjRole.transform.GetChild(0).GetChild(0).gameObject;
            if (mRoleService.HaveNewLuFeiDetail || mRoleService.HaveNewLuFei || zuoLuoDataService.HaveNewZuoLuo || shanZhiDataService.HaveNewShanZhi)
            {
                btn.gameObject.SetActive(true);
            }
            else
            {
                btn.SetActive(false);
            }
            GobjRole.gameObject.SetActive(true);
        }
        else
        {
            GobjRole.gameObject.SetActive(false);
        }
        // These refreshes run for every level, including characters below level 2.
        ShouNaControl.RefreshMailBthNew();
        ShouNaControl.CheckDailyTaskNew();
        ShouNaControl.CheckAdQianDaoNew();
        ShouNaControl.CheckLvGiftBtn();
        ShouNaControl.RefreshNeedShowTapSignBtnRedPoint();
        CheckShopFreechest();
    }

    #region 点击事件

    /// <summary>
    /// Hides the home before posting, so the player page and the new-item notice come up over a
    /// hidden home.
    /// </summary>
    public void HomeToPlayer()
    {
        JinxHomeHide();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_PLAYER_UI_SHOW);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowNewZBToRole);
    }

    /// <summary>
    /// Unlike HomeToPlayer, this hides only the container. The hide/show checks and the click count
    /// in JinxHomeHide are not touched.
    /// </summary>
    public void HomeToPlayerButtonClicle()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowNewZBToRole);
        ChangeHomeUiContainerActive(false);
    }

    public void HomeToMarket()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_MARKET_UI_SHOW);

    }

    private void HomeToMarketGoFreeChest()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_MARKET_UI_SHOW_GOFREECHEST);
    }

    /// <summary>
    /// Forwards only BagShopType, in a new Hashtable, to the bag sale page.
    /// </summary>
    public void HomeToMarketBagSale(Notification data)
    {
        string bagtype = (string)data.data["BagShopType"];
        Hashtable t = new Hashtable();
        t["BagShopType"] = bagtype;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_MARKET_BAGSALE_PAGE_UI_SHOW, t);
    }

    public void HomeToMarketDianQuanSalePage()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_MARKET_DIANQUAN_PAGE_UI_SHOW);

    }

    public void HomeToMarketWeaponSalePage()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_MARKET_WEAPONSALE_PAGE_UI_SHOW);
    }

    [SerializeField]
    private HomeCurrencyContorlModel CurrencyContorl;
    [SerializeField]
    private HomeShouNaControlModel ShouNaControl;
    [SerializeField]
    private HomeSettingBtnControlModel SettingBtnControl;


    /// <summary>
    /// The setting button opens HomeToSetting. Nothing happens if SettingUIManager has no shared
    /// instance yet.
    /// </summary>
    private void InitSettingBtn()
    {
        SettingBtnControl.SetOnClickSettingBtn(HomeToSetting);

    }



    [SerializeField]
    private HomeLogControl HomeLogControl;
    [SerializeField]
    private NickNameItemUIViewModel NickNameVM;

    [SerializeField]
    private HomeHuiZhangUIViewModel huiZhangBtnVM;
    [SerializeField]
    private GameObject gobjHuiZhangLockTips;

    [SerializeField]
    private HomeChangQiHuoDongRuKouList ChangQiHuoDongRuKouList;

    [SerializeField]
    private HomeHolidayCuXiaoList gobjNewCuXiao;

    /// <summary>
    /// Parents for loaded windows. HomeWinPaPa holds feature and event pages; SaleWinPaPa holds
    /// sale banners and purchase popups, and the currency popups fall back to it.
    /// </summary>
    public Transform HomeWinPaPa, SaleWinPaPa;

    /// <summary>
    /// Normal entrance animation, used for players past guide 0. It is also where the hide/show
    /// controller animates the home.
    /// </summary>
    [SerializeField]
    private HomeUiJinChangAnimation jinChangAnimation;

    /// <summary>
    /// Entrance animation for new players, played by ShowCanPlay.
    /// </summary>
    [SerializeField]
    private HomeUiJinChangAnimation guideJinChangAnimation;

    /// <summary>
    /// Hide/show controller for the home UI. JinxHomeHide turns its checks off, and the show paths
    /// turn them back on.
    /// </summary>
    [SerializeField]
    private HomeUiShouShiController shouShiController;

    [SerializeField]
    GameObject mLiaoTianZhanKaiBtn;

    [SerializeField]
    HomeMomentEntrance momentEntrance;

    [SerializeField]
    private HeiDongHomeBtn mHeiDongHomeBtn;

    [SerializeField]
    private ToggleUIView mHideOrShowHomeUiBtn;

    /// <summary>
    /// One popup rule set per arrival path. InitHomePopupControl builds them, and CheckHomePopup
    /// picks one by curPopupType.
    /// </summary>
    HomePopupControl LoadToHome, GameToHome, HomeToHome, HuiZhangGuideToHome;
    [SerializeField]
    GongGaoHomeButton mGongGaoHomeButton;

    private void HomeToSetting()
    {
        // Opening the settings calls OnShowSettingWindow, and closing them calls
        // OnHideSettingWindow.
        if (SettingUIManager.ShareSettingUIManager != null)
        {
            SettingUIManager.ShareSettingUIManager.JinxSettingUIShow(OnShowSettingWindow, OnHideSettingWindow);
        }
    }
    /// <summary>
    /// Turns the guide sound back on, resets the back button, refreshes the player and shows the
    /// home again without re-reading the head icon. That show also runs the popup chain.
    /// </summary>
    private void OnHideSettingWindow()
    {
        GuidePanleSFX.StopALLNoise = false;
        AndroidBackBthQuitGame();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        JinxHomeShowNotRefreshHearIcon();
    }
    /// <summary>
    /// Plays the entry sound, hides the player model and the home, and records the click and the
    /// GoSetting guide step.
    /// </summary>
    private void OnShowSettingWindow()
    {
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        JinxHomeHide();
        FlurryStatisticsGame.SumTime(GMKeys.K_F_C_SETBTH);
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoSetting");
    }

    #endregion

    /// <summary>
    /// Writes the default ZuoLuo's UIMeiLi to the attack label. The label is left as it was when
    /// there is no default ZuoLuo.
    /// </summary>
    private void RefreshWeaponIcon()
    {
        ZuoLuoData EquipEquipID = zuoLuoDataService.GetDefaultZuoLuo();

        if (EquipEquipID != null)
        {

            AtkSprLab.SetTextEx(EquipEquipID.UIMeiLi.ToString());

        }
    }

    /// <summary>
    /// Zero shows as 1; every other value, including values over 12 or below 0, shows as its own
    /// number. Examples: 0 gives "1", 7 gives "7", 30 gives "30".
    /// </summary>
    private void RefreTRAVAL()
    {
        string TRAVALString;
        if (maxTravel == 0)
        {
            TRAVALString = "1";
        }
        else if (maxTravel <= 12 && maxTravel > 0)
        {
            TRAVALString = maxTravel.ToString();
        }
        else
        {
            TRAVALString = maxTravel.ToString();
        }
        LabTravel.text = TRAVALString;
    }

    /// <summary>
    /// Reads the stored user info JSON. A nickName is Base64-decoded with newlines removed, and a
    /// fixed default is used when the info is empty or has no nickName. JObject.Parse throws on
    /// malformed JSON, and nothing here catches it.
    /// </summary>
    private void RefreshNickName()
    {
        var userInfoService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        string userInfo = userInfoService.GetJinxUserInfo();
        string name = "Doris";
        if (!string.IsNullOrEmpty(userInfo))
        {
            JObject jOb = JObject.Parse(userInfo);
            if (jOb["nickName"] != null)
            {
                name = Base64Ex.Decode(jOb["nickName"].ToObject<string>()).Replace("\n", "");
            }
        }
        NickNameVM.SetNickName(name);
    }

    /// <summary>
    /// Turns the multiplier into a whole percent, saves it as the history best and shows it with a
    /// plus sign. Example: 1.25 becomes 125 and the label reads "+125%". Convert.ToInt32 rounds to
    /// the nearest integer, with exact halves going to the even number.
    /// </summary>
    private void RefreshScoreMutiple()
    {
        int ChengJiu = System.Convert.ToInt32(m_GameStatistics.GetScoreMultiplierWithGameStart() * 100);
        m_GameStatistics.SetHistoryBestMultiplier(ChengJiu);

        LabMutiple.text = "+" + ChengJiu.ToString() + "%";
    }

    /// <summary>
    /// "N0" adds digit grouping and no decimals, following JinxServerTimeServiceImpl.cultureInfo.
    /// Under an English culture, 1234567 becomes "1,234,567".
    /// </summary>
    private void RefreshHighScore()
    {
        int HighScore = m_GameStatistics.GetHistoryMaxScore();



        LabHighScore.text = HighScore.ToString("N0", JinxServerTimeServiceImpl.cultureInfo);
    }

    /// <summary>
    /// Last head icon id found by RefreshHeadIcon. CheckPlayerOrJokerShow reads it.
    /// </summary>
    private string UserIcon = "";

    /// <summary>
    /// A notification carrying "headicon" sets the icon directly. Otherwise the icon is read from
    /// picString in the stored user info, and GetMoRenICON is the fallback when that is missing.
    /// Only the user-info path saves the result to SunnyPlayerPrefs. Both paths recheck the
    /// settings icon red dot and remember the icon in UserIcon.
    /// </summary>
    void RefreshHeadIcon(Notification notif = null)
    {
        string headIconString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
        if (notif != null && notif.data != null && notif.data.ContainsKey("headicon"))
        {
            headIconString = (string)notif.data["headicon"];
        }
        else
        {
            var userInfoService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
            string userInfo = userInfoService.GetJinxUserInfo();
            JObject jOb = null;
            if (!string.IsNullOrEmpty(userInfo))
            {
                // JObject.Parse sits outside the try below, so malformed user info throws out of
                // this method.
                jOb = JObject.Parse(userInfo);
            }
            try
            {
                if (jOb != null && jOb["picString"] != null)
                {
                    headIconString = jOb["picString"].ToObject<string>();
                }
            }
            catch (Exception ex)
            {

                Debug.Log("ex" + ex);
            }
            // A missing picString still saves the fallback icon, so the pref always holds the icon
            // shown.
            PreviewLabs.SunnyPlayerPrefs.SetString(FlurryStatisticsGame.Flurry_Icon, headIconString, true);
        }
        SettingBtnControl.CheckIconNewRedPoint();
        this.UserIcon = headIconString;
    }



    /// <summary>
    /// Shows or hides the home container and the moment entrance together; with no argument both
    /// are shown.
    /// </summary>
    private void ChangeHomeUiContainerActive(bool isShow = true)
    {
        container.SetActiveEx(isShow);
        momentEntrance.ShowMomentEntrance(isShow);
    }

    #region Event
    /// <summary>
    /// Hides the home, then loads the event prefab; the event list page opens one frame later.
    /// </summary>
    public void HomeToEvent()
    {
        JinxHomeHide();
        IniteEventSystem();
    }

    /// <summary>
    /// Opens function s011 once the default character's level is strictly above its unlock level.
    /// Example: unlock level 5 with a level 5 character leaves it closed, and level 6 opens it. A
    /// function that is already open is not set again.
    /// </summary>
    private void SetUnlockEventFunc()
    {
        if (mRoleService.GetDefaultCharacter().level > gameDataService.GetUnlockSystemFunctionLevel 
            ("s011")
            && !JinxServiceFactory.SharedJinxServiceFactory()
            .GetFunctionOpenService().GetFunctionIsOpen("s011"))
        {
            {
                JinxServiceFactory.SharedJinxServiceFactory()
                    .GetFunctionOpenService().SetFunctionOpenStatus("s011");
            }
        }
    }
    #endregion

    #region 商店免费宝箱
    /// <summary>
    /// With free chest count left the marker is always shown. With none left it shows if the
    /// ad-coin recharge total reaches the decoded cost: 30 against a cost of 20 shows it, 10
    /// against 20 hides it.
    /// </summary>
    private void CheckShopFreechest()
    {
        if (advertisingCollectionService.GetCanGetFreeChestTimes <= 0)
        {
            int mrhuinidianquan = userInfoService.GetRechargeAmount4AdCoin();
            int curujinbi = FaLaoHuHang.JieFaLaoZheng(AdCoinUIViewModel.mGetAdCoinCost);
            GobjMakretFree.SetActive(mrhuinidianquan >= curujinbi);
        }
        else
        {
            GobjMakretFree.SetActive(true);
        }
    }

    #endregion

    /// <summary>
    /// Skips the newbie flow. It sets the guide index to -1, calls BanGuideOccurrence for guides 0,
    /// 1, 7, 8, 14, 15 and 20000, destroys the task service object, resets both audio ratios to 1
    /// and reloads the home scene.
    /// </summary>
    public void SKip()
    {
        m_GuideService.SetGuideIndex(-1);
        m_GuideService.BanGuideOccurrence(0, true);
        m_GuideService.BanGuideOccurrence(1, true);
        m_GuideService.BanGuideOccurrence(7, true);
        m_GuideService.BanGuideOccurrence(8, true);
        m_GuideService.BanGuideOccurrence(14, true);
        m_GuideService.BanGuideOccurrence(20000, true);
        m_GuideService.BanGuideOccurrence(15, true);
        // Guide 30000 is marked only when the factory's isSkipYinsi is set.
        if (JinxServiceFactory.SharedJinxServiceFactory().isSkipYinsi)
        {
            m_GuideService.BanGuideOccurrence(30000, true);
        }


        // The task service's object is destroyed before the scene reload.
        Destroy(TaskService.SharedTaskService.GetObj());

        userInfoService.SetAudioEffectRatioValue(1f, true);
        userInfoService.SetBgmRatioValue(1f, true);
        MgrLoadScene.instance.GoHomeScene();
    }

    private bool guideOccured30000
    {
        get { return true; }
    }

    /// <summary>
    /// Runs once the scene has finished loading. It first checks currency totals; a failed check
    /// shows the cheat screen and stops startup. It then unfreezes input, sets up messages, sign-in
    /// and ad-coin popup flags, music and the loading cover. Finally it starts the newbie chain or
    /// the returning-player chain, and initialises push notifications and the subscription check.
    /// </summary>
    public void GameInitComplete()
    {
        string UserID = userInfoService.GetJinxUserId();
        int curUserlevel = mRoleService.GetDefaultCharacter().level;
        const int Clerange = 3;
        int UserChongZhi = userInfoService.GetUserChongzhi();
        // A missing or "-1" user id is fatal. An error popup appears and ZuoBiException is thrown
        // outside the try, so it leaves this method instead of reaching the catch below.
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
            throw new ZuoBiException("代码错误UDERID为空无法加密");
        }
        try
        {
            // Newbie limits, for players before guide 0: each check fails only for characters
            // under level 3 who have never recharged. Example: 9000 coins at level 2 with no
            // recharge throws at the first check.
            if (!guideOccured0)
            {
                if (HuoBiDataService.GetCoinCount() > 8888 && curUserlevel < Clerange
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuMorenCoinWeiGuide");
                }
                if (HuoBiDataService.GetCoinCount() < 0 && curUserlevel < Clerange
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuCoinFuWeiGuide");
                }
                if (HuoBiDataService.GetDiamondCount() > 666 && curUserlevel < Clerange
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuMorenDiamondWeiGuide");
                }
                if (HuoBiDataService.GetDiamondCount() < 0 && curUserlevel < Clerange
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuDiamondFuWeiGuide");
                }
            }
            else
            {
                // Returning-player limits. Each check pairs a currency bound with a level, guide
                // or no-recharge condition, and the first that matches throws. Example: 7,000,000
                // coins at level 6 with guides 10200 and 10202 done and no recharge passes the
                // earlier coin checks but throws on the level-8 check.
                if (HuoBiDataService.GetCoinCount() > 66666 && curUserlevel < Clerange
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException($"XiuMorenCoin=={HuoBiDataService.GetCoinCount()}");
                }
                if (HuoBiDataService.GetCoinCount() > 88888
                    && !m_GuideService.IsGuideOccured(10200)
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException($"XiuMorenCoinWeiFreeCoin=={HuoBiDataService.GetCoinCount()}");
                }
                if (HuoBiDataService.GetCoinCount() > 666666
                    && !m_GuideService.IsGuideOccured(10202)
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException($"XiuMorenCoinWeiUpWeapon=={HuoBiDataService.GetCoinCount()}");
                }
                if (HuoBiDataService.GetCoinCount() > 999999 && curUserlevel < 5
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException($"XiuMorenCoin5level=={HuoBiDataService.GetCoinCount()}");
                }
                if (HuoBiDataService.GetCoinCount() < 0
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuCoinFu");
                }
                if (HuoBiDataService.GetCoinCount() > 66666666 && curUserlevel < 20
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException(
                        $"XiuMorenCoin20level=={HuoBiDataService.GetCoinCount()}==level=={curUserlevel}");
                }
                if (HuoBiDataService.GetCoinCount() > 6666666 && curUserlevel < 8
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException(
                        $"XiuMorenCoin8level=={HuoBiDataService.GetCoinCount()}==level=={curUserlevel}");
                }
                if (HuoBiDataService.GetDiamondCount() > 11111 && curUserlevel < 5
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException($"XiuMorenDiamond5level=={HuoBiDataService.GetDiamondCount()}");
                }
                if (HuoBiDataService.GetDiamondCount() > 6666 && curUserlevel < Clerange
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuMorenDiamond");
                }
                if (HuoBiDataService.GetDiamondCount() < 0
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException("XiuDiamondFu");
                }
                if (HuoBiDataService.GetDiamondCount() > 18888
                    && !m_GuideService.IsGuideOccured(10202)
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException($"XiuMorenCoinWeiUpWeapon=={HuoBiDataService.GetCoinCount()}");
                }
                if (HuoBiDataService.GetDiamondCount() > 66666 && curUserlevel < 10
                    && UserChongZhi <= 0
                    )
                {
                    throw new ZuoBiException(
                        $"XiuMorenDiamond10level=={HuoBiDataService.GetDiamondCount()}==level=={curUserlevel}");
                }
            }
        }
        catch (Exception ex)
        {
            // A ZuoBiException records login step 13, shows the cheat screen with its message and
            // returns, which skips the rest of startup. Any other exception goes to the branch
            // below, which does not return, so startup carries on after it.
            if (ex is ZuoBiException)
            {
                FlurryStatisticsGame.FlurryNewbieLogin(13);
                GameGate.sharedInstance.ShowYouCHEATme(ex.Message);
                return;
            }
            Debug.Log("作弊了:修改supercoin");
            // {0} inside the interpolated string formats the literal 0, so the input is "0"
            // followed by the user id.
            string SuperCoin = FaLaoHuHang.JiaFaLao(
                $"{0}{UserID}");
            JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(SuperCoin,
                nameof(JinXHomeUiController), "GameInitCompleteZuoBi");
            // User data is saved before the cheat screen appears.
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);
            GameGate.sharedInstance.ShowYouCHEATme("XiuSuperCoinCount");
        }

        // Input is released here after the checks pass.
        MyButton.isFreeze = false;
        mAudioService.StopBGM("BGM_ResultPage");
        GameGate.sharedInstance.LogStatistics(1);

        FlurryStatisticsGame.FlurryNewbieLogin(14);
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().InitMessageData();
        FlurryStatisticsGame.BaoQianMing();
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxDailyTaskService().CheskIsUnlockDailyTaskWeapon();
        CheckPlayerOrJokerShow();
        // Fills three static HomePopupControl flags before any popup rule runs: waiting messages,
        // today's sign-in state, and whether today's ad-coin sign-in is still open.
        HomePopupControl.isHavePostMessage =
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().GetJinxMessageIsPostPrompt();
        HomePopupControl.isHaveSignInWindow = JinxServiceFactory.SharedJinxServiceFactory()
                                                  .GetThirtyDaysSignManager().GetTodayIsSigned() == FaLaoHuHang.JiaFaLao(475);
        HomePopupControl.isFreeAdCoin = !AdCoinQianDaoService.ShareSingleTon.TodayIsDone();

        // Reads the start-of-game multiplier again and starts the UI timer before the music is
        // chosen.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
        m_GameStatistics.GetScoreMultiplierWithGameStart();
        m_GameStatistics.SetStartUITiming();
        if (!guideOccured30000 && !guideOccured0)
        {
            mAudioService.PlayBGM("BGM_UIJinx", 0f, true, true, 1);
        }
        else
        {
            mAudioService.PlayUIBGM();
        }
        // The loading cover hides and the player refreshes before either arrival chain begins.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);

        // New players get the starter weapon and set first, then the newbie chain.
        if (!guideOccured0)
        {
            SetChuShiTaoZhuangWuQI();
            if (!guideOccured30000)
            {
                FlurryStatisticsGame.GuideStory(0);
                IniteStory(() =>
                {
                    FlurryStatisticsGame.GuideStory(1);
                    mAudioService.PlayUIBGM();
                    ShowNewbieGuide();
                });
            }
            else
            {
                ShowNewbieGuide();
            }

        }
        else
        {
            // Grouping is (event mode and back from result) or dark-mode result or score upload
            // waiting. Any of these plays no entrance animation and goes straight to the sign-up
            // check.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus()
              && JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetReturnFromResult() || (m_GameLevelModeStatisticsService.GetisFromDarkModeResult() || GameStatisticsServiceImpl.isNeedUpScoreData))
            {
                AudioPlayTool.SetCanPlayAudio(true);

                jinChangAnimation.ShowChild(true);
                CheckSignUp(RealHomeUIShow, false);
            }
            else
            {
                // Returning players have the newbie NieLian step marked complete here.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().GetIsCompleteNewbieNieLian())
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().SetIsCompleteNewbieNieLian(true);
                }
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_PLAY_JIN_CHANG);


                // Order: player entrance animation, then the home UI entrance animation, then the
                // sign-up check, then RealHomeUIShow.
                PlayerJinChangAnimation.CheckAnimation(() =>
                {
                    jinChangAnimation.PlayHomeUiJinChangAnimation(() =>
                   {
                       CheckSignUp(RealHomeUIShow, false);
                   });
                });


            }
        }
        // Push setup and the subscription check run for both new and returning players.
        JinxPushNotificationService.SharedJinxPushNotificationService.Init();
        CheckSubscription();


        if (!guideOccured0 || guideOccured30000)
        {
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);
        }

    }



    /// <summary>
    /// First step of the new-player chain: ShowNewbieGuide, CheckDarkLightWindow, CheckNieLian,
    /// ShowCanPlay. Each step continues only after the window before it closes.
    /// </summary>
    void ShowNewbieGuide()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_PLAY_JIN_CHANG);
        CheckDarkLightWindow();


    }

    /// <summary>
    /// Shows the dark/light choice when none is stored yet, hiding the player model while it is
    /// open. After the choice it refreshes the player and moves on to CheckNieLian; with a stored
    /// choice it goes there directly.
    /// </summary>
    private void CheckDarkLightWindow()
    {
        if (!m_GameStatistics.TryGetDarkOrLightMode(out var result))
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            // The window offers DarkLightTool.mColorType's current value as the default and sits
            // at z -6000.
            result = DarkLightTool.mColorType.Value;
            JinxCommonPopup.jinxCommonPopupInstance.ShowChooseDarkLightWindow(() =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                CheckNieLian();
            }, result, new Vector3(0, 0, -6000));
        }
        else
        {
            CheckNieLian();
        }
    }

    /// <summary>
    /// Shows the NieLian window once. On close it marks the step complete, refreshes the player and
    /// moves on to ShowCanPlay; when the step is already complete it goes there directly.
    /// </summary>
    private void CheckNieLian()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().GetIsCompleteNewbieNieLian())
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            JinxCommonPopup.jinxCommonPopupInstance.ShowNiebieNieLianWindow(() =>
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().SetIsCompleteNewbieNieLian(true);
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                ShowCanPlay();
            });
        }
        else
        {
            ShowCanPlay();
        }
    }

    /// <summary>
    /// Input stays frozen until the guide entrance animation finishes.
    /// </summary>
    private void ShowCanPlay()
    {
        MyButton.isFreeze = true;
        guideJinChangAnimation.PlayHomeUiJinChangAnimation(() =>
        {
            MyButton.isFreeze = false;
        });
    }

    /// <summary>
    /// Routes a returning player after the sign-up check. Back from an event result, it reloads the
    /// event rank page. Back from a dark-mode result, it reopens the dark page. Either way the
    /// waiting home windows are dropped. Otherwise it records the login and either opens the
    /// ranking page or starts the popup chain.
    /// </summary>
    void RealHomeUIShow()
    {
        shouShiController.SetCanCheck(true);
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus() && JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetReturnFromResult())
        {//返回到event
            JinxHomeHide();
            ReturnToShowEvent();
            // Waiting home windows are dropped for this visit.
            isHaveChestLeft = false;
            HomePopupControl.isHavePostMessage = false;
            HomePopupControl.isHaveSignInWindow = false;
            isHaveUnlockEquip = false;
            HomePopupControl.isFreeAdCoin = false;
        }
        else if (m_GameLevelModeStatisticsService.GetisFromDarkModeResult())
        {//返回到暗关--
            // The dark-mode flag is cleared before the dark page opens, so the next arrival takes
            // the normal route.
            m_GameLevelModeStatisticsService.SetisFromDarkModeResult(false);
            JinxHomeHide();
            StartGuanQiaMode();
            isHaveChestLeft = false;
            HomePopupControl.isHavePostMessage = false;
            HomePopupControl.isHaveSignInWindow = false;
            isHaveUnlockEquip = false;
            HomePopupControl.isFreeAdCoin = false;
        }
        else
        {
            // A normal return resets both event flags before the login is counted.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetEventModeStatus(false);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetReturnFromResult(false);

            // Each normal arrival records a login day and a login for the day, then notifies
            // UserReturnEventManager with the login count.
            m_GameStatistics.AddLogInTotalDays(out var time, out var LoginTimes);
            m_GameStatistics.AddLoginTimesPreDay();
            //通知活动系统，玩家有新一次的登陆
            SingleTon<UserReturnEventManager>.ShareSingleTon.ActiveSignEvent(LoginTimes);

            // A waiting score upload opens the ranking page in place of the popup chain.
            if (GameStatisticsServiceImpl.isNeedUpScoreData)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_RANKING_UI_SHOW);
            }
            else
            {

                if (isNeedShowTapToPlay)
                {
                    ShowGuideTapToPlay();
                }
                Check();
            }
            // Returns so that the tap-to-play guide step below runs only after the event or
            // dark-mode branches.
            return;
        }

        if (isNeedShowTapToPlay)
        {
            // Starts the LightPage guide at step 1, and the tap hint appears when that guide
            // finishes.
            GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LightPage, 1, null, () =>
            {
                ShowGuideTapToPlay();
            }, null, false);
        }

    }

    /// <summary>
    /// Popup chain for returning players. Each call opens at most one window, in this order:
    /// dark/light choice, unlocked equipment, chests, rewards, QiaoYe, event battle reward,
    /// cold-start deep link, LightPage guide, then HuiZhang or HeiDong guides, other guides, and
    /// finally the HomePopupControl rules. Every window is given Check or its own callback as the
    /// close action, so the next item shows only after the current one closes. The pending flags
    /// are cleared in those callbacks so nothing shows twice.
    /// </summary>
    private void Check()
    {

        // Push permission and rating checks run on every pass, before the one-shot skip is tested.
        JinxPushNotificationService.SharedJinxPushNotificationService.CheckPushNotificationAndGrade();
        CheckPlayerOrJokerShow();
        if (DontPopAnyWindow)
        {
            DontPopAnyWindow = false;
        }
        else
        {//检查各种窗口弹出
            if (!m_GameStatistics.TryGetDarkOrLightMode(out UIColorType colorType))
            {
                // Passes itself as the close callback, so the whole chain starts again after the
                // choice. colorType is whatever TryGetDarkOrLightMode left in its out parameter.
                JinxCommonPopup.jinxCommonPopupInstance.ShowChooseDarkLightWindow(Check, colorType, Vector3.zero);
            }
            else if (isHaveUnlockEquip)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                // Shows the list built by CheckAllUnClockEquip; the flag is cleared only when that
                // page closes.
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetUnlockRewardlistlist(ALLUnClockEquipRewardList);
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowUnlockPage();
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
                {
                    isHaveUnlockEquip = false;
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    Check();
                });
            }
            else if (isHaveChestLeft)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                // More than 10 chests passes true as the third argument.
                chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(chestIdList, null, chestIdList.Count > 10);
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
                {
                    isHaveChestLeft = false;
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    Check();
                });
            }
            else if (isHaveReward)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                // Shows the rewards parsed by CheckRewardLeft without changing how they are
                // obtained.
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(MarketSaleReward);
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPageNoChangeGetWay(null);
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
                {
                    isHaveReward = false;
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    Check();
                });
            }
            else if (CheckQiaoYeXianShiLeiChong(Check))
            {

            }
            else if (CheckHuoDongBattleGetReward(Check))
            {

            }
            else if (CheckDeepLink(Check))
            {
            }
            else if (!GuideStepInvoker.ElmeTiaisWan(ElmeTiaXiaoBaiModule.LightPage))
            {
                // Starts the LightPage guide at step 1 with Check as its finish callback, so the
                // popups carry on afterwards.
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LightPage, 1, null, Check, null, false);
            }
            else
            {
                //新引导
                if (NeedShowHuiZhangGuide)
                {
                    // A guide ends the chain here and switches later passes to the HomeToHome
                    // rules.
                    huiZhangBtnVM.SetIsInGuide();
                    curPopupType = HomePopupType.HomeToHome;
                }
                else if (NeedShowHeiDongGuide)
                {
                    mHeiDongHomeBtn.SetIsInGuide();
                    curPopupType = HomePopupType.HomeToHome;
                }
                else if ((NeedShowLvGiftGuide || NeedShowFreeCoinGuide || NeedShowUPGRADEGuide || NeedShowWeaponBuyGuide
                   || NeedShowDarkModeGuide || ElmeTiaDSer.isNeedShowHuodongShopGuide()))
                {
                    // While any of these guides is waiting, no popup opens on this pass.
                    curPopupType = HomePopupType.HomeToHome;
                }
                else if(CheckHomePopup(Check))
                {
                }
                else
                {
                    // The chain is finished. The HomeToHome rules apply from now on, the hide/show
                    // controller is turned back on, and the system-unlock notification is posted.
                    curPopupType = HomePopupType.HomeToHome;

                    shouShiController.SetCanCheck(true);
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_SYSTEM_UNLOCK);
                }
            }

        }


    }

    /// <summary>
    /// Shows the messages that have to pop up and then calls onCloseWindow. It first clears the
    /// message download flag.
    /// </summary>
    private void PostMessage(Action onCloseWindow)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().SetJinxMessageIsDownload(false);
        List<MsgInfo> NeedToShowList = (JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().LoadAllMessage());
        Queue<MsgInfo> PopupMessageQueue = new Queue<MsgInfo>();
        for (int i = 0; i < NeedToShowList.Count; i++)
        {
            // Only messages with prompt_type 0 that are still unread by msg_type are queued, in
            // list order.
            if (NeedToShowList[i].prompt_type == 0 &&
                !JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().GetJinxMessageIsRead(NeedToShowList[i].msg_type))
            {
                PopupMessageQueue.Enqueue(NeedToShowList[i]);
            }
        }
        if (PopupMessageQueue.Count > 0)
        {
            // After the last message closes, it asks for a red-dot check, resets the back button
            // and continues the chain.
            JinxCommonPopup.jinxCommonPopupInstance.AfterLoadingPostMessage(PopupMessageQueue, () =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT);
                AndroidBackBthQuitGame();
                onCloseWindow?.Invoke();
            });
        }
        else
        {
            // With nothing to show, the post-prompt flag is cleared and the chain continues at
            // once.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().SetJinxMessageIsPostPrompt(false);
            onCloseWindow?.Invoke();
        }
    }

    /// <summary>
    /// Set by CheckChestLeft; cleared when the chest page closes or when RealHomeUIShow drops
    /// waiting windows.
    /// </summary>
    private bool isHaveChestLeft = false;

    List<string> chestIdList;

    /// <summary>
    /// Gathers last round's chests into chestIdList, then adds the ids saved under OPEN_CHEST_LIST,
    /// split on '/' or space with blanks removed. For example, "c1/c2 c3" adds three ids.
    /// isHaveChestLeft changes only when that pref key exists; otherwise it keeps its earlier
    /// value.
    /// </summary>
    private void CheckChestLeft()
    {
        mRoleService.ClloctedleftDataLastTurn();
        chestIdList = mRoleService.GetChestLeft();
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(chestPlayingUIManager.OPEN_CHEST_LIST))
        {
            string[] leftlist = PreviewLabs.SunnyPlayerPrefs.GetString(chestPlayingUIManager.OPEN_CHEST_LIST).Split(new char[] { '/', ' ' });
            leftlist = DeleteStringBlank.DeleteBlank(leftlist);

            for (int rewardstring = 0; rewardstring < leftlist.Length; rewardstring++)
            {
                chestIdList.Add(leftlist[rewardstring]);
            }
            isHaveChestLeft = chestIdList != null && chestIdList.Count > 0;
        }
    }

    private bool isHaveReward = false;

    private bool isHaveUnlockEquip;

    List<JinxReward> MarketSaleReward = null;

    /// <summary>
    /// Builds MarketSaleReward from the saved GIVE_REWARD_LIST. Players past guide 0 first have
    /// owned-set rewards added to that list by SetOwnerSpecialZB, which is why it runs before the
    /// read.
    /// </summary>
    private void CheckRewardLeft()
    {
        if (guideOccured0)
        {
            SetOwnerSpecialZB();
        }

        if (PreviewLabs.SunnyPlayerPrefs.HasKey(chestPlayingUIManager.GIVE_REWARD_LIST))
        {
            string needOpenedChest = PreviewLabs.SunnyPlayerPrefs.GetString(chestPlayingUIManager.GIVE_REWARD_LIST);
            if (needOpenedChest != "")
            {
                // Entries are separated by '/' or space, each written as "type,count". For
                // example, "x1,5/zui04_8,1" gives two rewards, the second stored as FD_zui04_8. A
                // count that is not an integer makes int.Parse throw, and an entry without a comma
                // throws on the index; nothing here catches either.
                string[] rewardStringList = needOpenedChest.Split(new char[] { '/', ' ' });
                rewardStringList = DeleteStringBlank.DeleteBlank(rewardStringList);
                if (rewardStringList != null)
                {
                    MarketSaleReward = new List<JinxReward>();

                    for (int i = 0; i < rewardStringList.Length; i++)
                    {
                        JinxReward tmpReward = new JinxReward();
                        string[] oneRewardTmpList = rewardStringList[i].Split(',');
                        oneRewardTmpList = DeleteStringBlank.DeleteBlank(oneRewardTmpList);
                        tmpReward.rewardType = oneRewardTmpList[0];
                        if (tmpReward.rewardType == "zui04_8")
                        {
                            tmpReward.rewardType = "FD_zui04_8";
                        }
                        tmpReward.rewardCount = int.Parse(oneRewardTmpList[1]);

                        MarketSaleReward.Add(tmpReward);
                    }
                    // The flag is only set, never cleared, in this method; an empty list leaves
                    // its earlier value.
                    isHaveReward = MarketSaleReward != null && MarketSaleReward.Count > 0;
                }
            }
        }
    }

    private void ShowBannerViewAd()
    {
        SDKADTotalManager.sharedInstance.ShowBanner();
    }


    /// <summary>
    /// Requests an interstitial ad. Success shows the ad-coin tip and failure shows the network
    /// popup. NeedShowInterAdAtPoint is cleared right after the request, before either callback
    /// runs.
    /// </summary>
    private void ShowInstlADForCishu(string adtype = "")
    {
        SDKADTotalManager.sharedInstance.ShowInstl(
            ShowInstlADSuccess,
            ShowInstlADFail);

        SDKADTotalManager.NeedShowInterAdAtPoint = false;
    }

    private void ShowInstlADSuccess()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowADCoinsTips();
    }

    private void ShowInstlADFail(string fail = "")
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
    }

    /// <summary>
    /// Static so that windows and static helpers can restore the back button behaviour. Most window
    /// close callbacks in this class call it.
    /// </summary>
    public static void AndroidBackBthQuitGame()
    {
        QiXunADManager.SetAndBackBthQuitGame();
    }

    /// <summary>
    /// Loads the coin sale under this object's parent at z -2000, calls Call4Init and
    /// SetBannerPatical(false), and records that it was shown on the home.
    /// </summary>
    private void ShowCoinSale()
    {
        ViewBaseEx.AddChildEx<JinxMarketCoinSale>(transform.parent, "UI/EN_CN/EN/MarketSlaceCoin", coinObj =>
        {
            coinObj.name = "CoinSale";
            coinObj.transform.localPosition = new Vector3(0f, 0f, -2000f);
            coinObj.Call4Init();
            coinObj.SetBannerPatical(false);
            userInfoService.SetSaleCoinIsShowInHome(true);
        }, false);
    }

    List<JinxReward> ALLUnClockEquipRewardList;

    /// <summary>
    /// Gathers the parts unlocked by total score, combo, travel and perfect counts into
    /// ALLUnClockEquipRewardList. It raises isHaveUnlockEquip when any are found and never lowers
    /// it.
    /// </summary>
    private void CheckAllUnClockEquip()
    {
        ALLUnClockEquipRewardList = new List<JinxReward>();
        int HighestScore = m_GameStatistics.GetTotalScore();
        List<JinxReward> tmp = CheckUnClockEquipReward(ItemUnlockType.Score, HighestScore);
        ALLUnClockEquipRewardList.AddRange(tmp);

        int HighestCombo = m_GameStatistics.ReturnTotalComboCount();
        tmp = CheckUnClockEquipReward(ItemUnlockType.Combo, HighestCombo);
        ALLUnClockEquipRewardList.AddRange(tmp);

        int HighestTravel = m_GameStatistics.GetUnlockEquipPartTravel();
        tmp = CheckUnClockEquipReward(ItemUnlockType.NorMalTraveled, HighestTravel);
        ALLUnClockEquipRewardList.AddRange(tmp);

        int HighestPerfectCount = m_GameStatistics.ReturnTotalPerfectCount();
        tmp = CheckUnClockEquipReward(ItemUnlockType.Perfect, HighestPerfectCount);
        ALLUnClockEquipRewardList.AddRange(tmp);

        if (ALLUnClockEquipRewardList.Count > 0)
        {
            isHaveUnlockEquip = true;
        }
    }

    /// <summary>
    /// Wraps each matching part as a reward of count 1 keyed by its UniqueId. It returns an empty
    /// list when nothing matches.
    /// </summary>
    private List<JinxReward> CheckUnClockEquipReward(ItemUnlockType Unclockway, int value)
    {
        List<JinxReward> model = new List<JinxReward>();
        List<IPartData> noHaveGetwayEquipments = shanZhiDataService.GetNoHaveSpecailGetwayEquipmentpart(0, Unclockway, value);
        if (noHaveGetwayEquipments.Count > 0)
        {
            for (int i = 0; i < noHaveGetwayEquipments.Count; i++)
            {
                JinxReward rewardData = new JinxReward();
                rewardData.rewardType = noHaveGetwayEquipments[i].UniqueId;
                rewardData.rewardCount = 1;
                model.Add(rewardData);
            }
        }
        return model;
    }

    /// <summary>
    /// Does nothing for a missing or "-1" user id. When subscription_type0 needs refreshing and has
    /// a fee entry, it calls QingTianYAN and runs itself again in the callback, repeating until
    /// NeedFlushSubscription returns false.
    /// </summary>
    private void CheckSubscription()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            return;
        }

        string id = "";

        if (NeedFlushSubscription(JinxBillingService.SharedJinxBillingService.subscription_type0))
        {
            id = JinxBillingService.SharedJinxBillingService.subscription_type0;
        }



        if (id != "" && LocDBFeeChargingOpt.instance.getFee(id) != null)
        {
            JinxBillingService.SharedJinxBillingService.QingTianYAN(id, () =>
            {
                CheckSubscription();
            });
        }
    }

    /// <summary>
    /// True only when the product's delete time is positive and its paid flag is false. Example:
    /// for subscription_type0, a time of 5000 with IsSubscription_Type0 false gives true, and a
    /// time of 0 gives false whatever the flag. Ids not listed give false.
    /// </summary>
    private bool NeedFlushSubscription(string purchasableId)
    {
        RoleDetailData half = mRoleService.GetDefaultCharacter();

        long time = 0;
        bool isPay = false;
        switch (purchasableId)
        {
            case "Infinite_Power":

                time = half.IsFreePowerDeletTime;
                isPay = half.IsFreePower;
                break;
            case "Infinite_NoADsFreecoin":
                time = half.IsINNoADsInFreecoinDeletTime;
                isPay = half.IsINNoADsInFreecoin;
                break;
            case "Infinite_NoADsRebirth":
                time = half.IsINNoADsRebirthDeletTime;
                isPay = half.IsINNoADsRebirth;
                break;
            case "Infinite_TripleFreecoin":
                time = half.IsTripleInFreecoinDeletTime;
                isPay = half.IsINTripleInFreecoin;
                break;
            case "subscription_type0":
                time = half.subscription_type0DeletTime;
                isPay = half.IsSubscription_Type0;
                break;

        }
        if (time > 0 && !isPay)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the story UI under ARparent and hands it callBack to run when the story ends.
    /// </summary>
    private void IniteStory(System.Action callBack)
    {
        ViewBaseEx.AddChildEx<StoryPlayingUIcontiner>(ARparent.transform, "UI/StoryplayingUI", (story) =>
        {
            story.IniteStorePlayingUI(callBack);
        }, false);
    }

    /// <summary>
    /// Passes true only for head icons a514 or a515. Nothing happens when there is no UiPlayer.
    /// </summary>
    private void CheckPlayerOrJokerShow()
    {
        if (UiPlayer.sharedPlayer() != null)
        {
            UiPlayer.sharedPlayer().ShowPlayerOrJoker(UserIcon == "a514" || UserIcon == "a515");
        }
    }
    /// <summary>
    /// When the YuRen shop is unlocked, loads its page, hides the home and player model, and swaps
    /// the music to BGM_YR. Closing the page puts the UI music back and shows the home again. When
    /// it is locked, a tip appears instead.
    /// </summary>
    public void ShowYuRenMarket()
    {
        if (CanEnterYuRenShop)
        {
            JinxCommonPopup.JuhuaShow();
            ViewBaseEx.AddChildEx<JinxMarketYuRen>(HomeWinPaPa, "UI/EN_CN/EN/YR_MARKET_NeiGou", coinObj =>
            {
                JinxCommonPopup.JuhuaHide();
                JinxHomeHide();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                mAudioService.PlayAudioDelayResuceBGM("BGM_YR", 1f, "BGM_UIJinx");
                FlurryStatisticsGame.YuRenShop_FirstEnter();
                FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoYRShop");
                coinObj.ShowRenYuMarket(() =>
                {
                    mAudioService.StopAudio("BGM_YR");
                    mAudioService.PlayUIBGM();
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    JinxHomeShow();
                });
            }, false);
        }
        else
        {
            // A local maxTravel, read fresh from statistics, hides the cached property here.
            var guideOccured12 = m_GuideService.IsGuideOccured(12);
            var maxTravel = m_GameStatistics.GetMaxTravel("");
            //新手引导开始后才有此提示
            var unlockXiaoChou = maxTravel >= GameGate.sharedInstance.UnlockXiaoChouHuodongTravel;
            if (guideOccured12 && !unlockXiaoChou)
            {
                var maxTravelStr = gameDataService.GetLanguage("MAXTRAVELED");
                var unlockStr = gameDataService.GetLanguage("UNLOCK");
                // The label markup uses [RRGGBBAA] colour tags. For Arabic the same parts are put
                // together in reverse order.
                var tip = $"[00F4FFFF]{maxTravelStr}" +
                          $"[FFE163FF]" +
                          $"{GameGate.sharedInstance.UnlockXiaoChouHuodongTravel}" +
                          $"[808080FF]  |  [FFFFFFFF]" +
                          $"{unlockStr}";
                if (GameLanguageIP.isAR)
                {
                    tip = $"{unlockStr}[808080FF]  |  [FFFFFFFF]" +
                         $"[00F4FFFF]" +
                        $"{maxTravelStr}" +
                            $"[FFE163FF]" +
                            $"{GameGate.sharedInstance.UnlockXiaoChouHuodongTravel}";
                }

                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tip);
                return;
            }

            // The generic locked tip is used when the travel tip does not apply.
            var yuRenShopTips = gameDataService.GetLanguage("YuRenShop_Unlock_Tips");
            var unlockTips = gameDataService.GetLanguage("UNLOCK");
            if (GameLanguageIP.isAR)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup($"{unlockTips} - {yuRenShopTips}");
                return;
            }
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup($"{yuRenShopTips} - {unlockTips}");
        }
    }

    private void ShowChangeData()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowNewGiveName(JinxServiceFactory.SharedJinxServiceFactory().GetJinxSignInService().CanSigUp());
    }


    private int WeaponID = -1;

    /// <summary>
    /// async void, so exceptions do not reach any caller. The page is loaded and parked at x 10000
    /// while Init finishes, then moved to x 0. The home is hidden only after that, so it stays
    /// visible during loading.
    /// </summary>
    async void ShowHuShiShop()
    {
        if (IsUnlockHuShiEvent)
        {
            JinxCommonPopup.JuhuaShow();
            var MarketObj = await ViewBaseEx.AddChildEx<JinxNursePageManager>(HomeWinPaPa, "UI/EN_CN/EN/Hushi_MARKET_NeiGou");
            BrireRel.UIViewEx.SetLocalVector3_X(MarketObj.transform, 10000f);
            await MarketObj.Init();
            FlurryStatisticsGame.HuShiEvent_FirstEntryHushiPage();
            FlurryStatisticsGame.HuShiEvent_EntryHushiPage();
            BrireRel.UIViewEx.SetLocalVector3_X(MarketObj.transform, 0f);
            JinxCommonPopup.JuhuaHide();
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            mAudioService.PlayAudioDelayResuceBGM("BGM_NURSE", 1f, "BGM_UIJinx");
        }
        else
        {
            // The locked tip shows the level in NurseShopDataService.LimitHushiLevel; for Arabic
            // the parts are reversed.
            var UnlockTips = $"[00F4FFFF] Lv.[FFE163FF]{NurseShopDataService.LimitHushiLevel}[808080FF]  |  [FFFFFFFF]" + gameDataService.GetLanguage("UNLOCK");
            if (GameLanguageIP.isAR)
            {
                UnlockTips = $"{gameDataService.GetLanguage("UNLOCK")}[808080FF]  |  [FFFFFFFF]" + $"[00F4FFFF] Lv.[FFE163FF]{NurseShopDataService.LimitHushiLevel}";
            }
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(UnlockTips);
        }
    }

    /// <summary>
    /// Looks up the sale by id and opens it. An unknown id is only logged.
    /// </summary>
    public void ShowSalePageWindowsBySaleID(string SaleID, bool isAutoPopup, Action paySuccessCallBack = null, Action CloseWindowCallBack = null)
    {
        JinxMarketLiBaoData curMarketSale = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(SaleID);
        if (curMarketSale != null)
        {
            ShowSalePageWindows(curMarketSale, isAutoPopup, paySuccessCallBack, CloseWindowCallBack);
        }
        else
        {
            Debug.Log("促销为空了");
        }
    }

    /// <summary>
    /// The one cached sale window. It is reused when the next sale uses the same prefab name and
    /// destroyed when the name differs.
    /// </summary>
    GameObject GobjSaleItem;
    /// <summary>
    /// One-shot pay callback for the sale window now showing; it is cleared after its first call.
    /// </summary>
    Action ShowSalePageWindowsPaySuccessCallBack;
    /// <summary>
    /// One-shot close callback for the same window.
    /// </summary>
    Action OnCloseSalePageCallBack;

    /// <summary>
    /// Reuses GobjSaleItem when its name matches the sale's prefab and otherwise loads a new one
    /// under SaleWinPaPa with the spinner showing. In both cases ShowSaleItem then sets up and
    /// opens it. The two callbacks are stored in fields, so opening another sale replaces them.
    /// </summary>
    private void ShowSalePageWindows(JinxMarketLiBaoData _curMarketSale, bool isAutoPopup, Action paySuccessCallBack = null, Action CloseWindowCallBack = null)
    {
        if (GobjSaleItem != null && GobjSaleItem.name != _curMarketSale.HomePerfeabName)
        {
            Destroy(GobjSaleItem);
            GobjSaleItem = null;
        }
        if (GobjSaleItem == null)
        {
            JinxCommonPopup.JuhuaShow();
            ViewBaseEx.AddChildEx(SaleWinPaPa, "UI/EN_CN/EN/" + _curMarketSale.HomePerfeabName, (obj) =>
            {
                JinxCommonPopup.JuhuaHide();
                GobjSaleItem = obj;
                ShowSaleItem();
            });
            return;
        }
        ShowSaleItem();

        // Names the window after its prefab so the name check above works next time, then wires
        // the buy and close actions by the sale's GoPage.
        void ShowSaleItem()
        {
            GobjSaleItem.gameObject.SetActive(true);
            GobjSaleItem.name = _curMarketSale.HomePerfeabName;
            ShowSalePageWindowsPaySuccessCallBack = paySuccessCallBack;
            OnCloseSalePageCallBack = CloseWindowCallBack;
            if (GobjSaleItem.GetComponent<JinxMarketSaleItem>())
            {
                // The weapon and equipment pages both end in GetSaleRefreshItem, which also drops
                // the cached window. Other pages run only the stored pay callback.
                SaleBuyInHomeNeedGoPage gomarked = _curMarketSale.GoPage;
                switch (gomarked)
                {
                    case SaleBuyInHomeNeedGoPage.weapon:
                        GobjSaleItem.GetComponent<JinxMarketSaleItem>().IniteSaleItem(_curMarketSale, true, GetSaleRefreshItemGoWeaponPage, null, true);
                        break;
                    case SaleBuyInHomeNeedGoPage.equipment:
                        GobjSaleItem.GetComponent<JinxMarketSaleItem>().IniteSaleItem(_curMarketSale, true, GetSaleRefreshItemGoequimpPage, null, true);
                        break;
                    default:
                        GobjSaleItem.GetComponent<JinxMarketSaleItem>().IniteSaleItem(_curMarketSale, true, DoShowSalePageWindowsPaySuccessCallBack, null, true);
                        break;
                }
                GobjSaleItem.GetComponent<JinxMarketSaleItem>().SetCloseWindowCallBack(() =>
                {
                    AndroidBackBthQuitGame();
                    // The close callback runs only while the sale is still unowned, and only once.
                    if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(_curMarketSale.SaleID))
                    {
                        if (OnCloseSalePageCallBack != null)
                        {
                            OnCloseSalePageCallBack();
                            OnCloseSalePageCallBack = null;
                        }
                    }
                });
                GobjSaleItem.GetComponent<JinxMarketSaleItem>().ShowWindows();
                // A BannerWeaponInfo starting with 'w' carries a ZuoLuo id after it, so "w12"
                // gives 12. That weapon's UI audio plays unless it is set to "0". An empty
                // BannerWeaponInfo throws in Substring.
                if (_curMarketSale.BannerWeaponInfo.Substring(0, 1).Equals("w"))
                {
                    var zuoLuo = int.Parse(_curMarketSale.BannerWeaponInfo.Substring(1));
                    var zuoLuoData = zuoLuoDataService.GetZuoLuoData(zuoLuo);
                    if (!zuoLuoData.UIAudio.Equals("0"))
                    {
                        mAudioService.StopAllWeaponAudio();
                        mAudioService.PlayAudioDelayResuceBGM(zuoLuoData.UIAudio, zuoLuoData.UIAudioVolume, mAudioService.GetCurPlayingBgmName());
                    }
                }
                // Only HuGanGift hooks the extra component, which hides the player model when its
                // reward is handed out.
                if (_curMarketSale.SaleID.Equals("HuGanGift"))
                {
                    GobjSaleItem.GetComponent<JinxMarketSaleItemHuGanGift>().SetOnFaJiangCallBack(() =>
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Calls and clears the stored pay callback, so it fires at most once per window.
    /// </summary>
    private void DoShowSalePageWindowsPaySuccessCallBack()
    {
        if (ShowSalePageWindowsPaySuccessCallBack != null)
        {
            ShowSalePageWindowsPaySuccessCallBack();
            ShowSalePageWindowsPaySuccessCallBack = null;
        }
    }

    /// <summary>
    /// Resets the sale refresh timing, asks for a red-dot check, runs the pay callback and drops
    /// the cached window reference, so the next sale loads a new copy.
    /// </summary>
    private void GetSaleRefreshItem()
    {
        userInfoService.RestSaleRfreshtime();
        userInfoService.DeleteRefreshKEY();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT);
        DoShowSalePageWindowsPaySuccessCallBack();
        GobjSaleItem = null;
    }

    private void GetSaleRefreshItemGoequimpPage()
    {
        GetSaleRefreshItem();
    }

    private void GetSaleRefreshItemGoWeaponPage()
    {
        GetSaleRefreshItem();
    }

    /// <summary>
    /// Keeps the weapon id for SuccessBuyWeaponSaleCB, then loads the sale window under this
    /// object's parent and opens it. Closing it resets only the back button.
    /// </summary>
    public void ShowWeaponSaleBannerFromID(int _WeaponID)
    {
        JinxWeaponLiBaoData NeedShow = JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService().FindMarketWeaponsaleByWeaponID(_WeaponID);
        WeaponID = _WeaponID;
        JinxCommonPopup.JuhuaShow();
        ViewBaseEx.AddChildEx<JinxMarketWeaponSaleItem>(transform.parent, "UI/EN_CN/EN/" + NeedShow.HomePerfeabName, (SaleObj) =>
        {
            JinxCommonPopup.JuhuaHide();
            GobjWeaponSaleItem = SaleObj;
            if (GobjWeaponSaleItem != null)
            {
                GobjWeaponSaleItem.IniteWeaponItem(NeedShow, true, SuccessBuyWeaponSaleCB, null, true);
                GobjWeaponSaleItem.SetCloseWindows(() =>
                {
                    AndroidBackBthQuitGame();
                });
                GobjWeaponSaleItem.ShowWindows();
            }
        }, false);
    }

    JinxMarketWeaponSaleItem GobjWeaponSaleItem;

    /// <summary>
    /// After a weapon sale purchase, may equip the weapon, checks ZuoLuo 3's ownership and resets
    /// WeaponID. WeaponID -1 means no weapon sale is waiting.
    /// </summary>
    private void SuccessBuyWeaponSaleCB()
    {
        if (WeaponID != -1)
        {
            int curequi = FaLaoHuHang.JieFaLaoZheng(zuoLuoDataService.GetDefaultZuoLuo().MeiLi);
            int buyId = FaLaoHuHang.JieFaLaoZheng(zuoLuoDataService.GetZuoLuoData(WeaponID).MeiLi);
            // Equips the bought weapon when its decoded MeiLi is at least the current default's.
            // Current 3 and bought 5 switches weapons; current 6 and bought 5 keeps the old one.
            if (curequi <= buyId)
            {
                zuoLuoDataService.SetDefaultWeaponAndIsNotNew(WeaponID);
            }
            // Separately reads ZuoLuo 3 and posts ShowNewZBToWeapon when its ownership value
            // matches the owned form.
            ZuoLuoData EquipWeaponData = zuoLuoDataService.GetZuoLuoData(3);
            if (FaLaoHuHang.JieFaLaoZi(EquipWeaponData.IsOwn).Equals(EquipWeaponData.UniqueId + "_8888"))
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowNewZBToWeapon);
            WeaponID = -1;
        }
        GobjWeaponSaleItem = null;
    }

    void InitMarketBtn()
    {
        MarketBtn.InitBtn(ClickShop);
    }

    /// <summary>
    /// Opens the market, plays the entry sound and records the click, the first-click count and the
    /// GoShop guide step.
    /// </summary>
    private void ClickShop()
    {
        HomeToMarket();
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        FlurryStatisticsGame.SumTime(GMKeys.K_F_C_SHOPBTH);
        FlurryStatisticsGame.FirstClickShopBtTimes();
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoShop");
    }

    /// <summary>
    /// Hides the hint first, then shows it only when no free coin, weapon, event shop, HuiZhang or
    /// HeiDong guide is waiting and isNeedShowTapToPlay holds.
    /// </summary>
    private void CheckShowGuideTapToPlay()
    {
        GobjGuide_TapToPlay.SetActive(false);

        if (NeedShowFreeCoinGuide || NeedShowUPGRADEGuide || NeedShowWeaponBuyGuide
            || ElmeTiaDSer.isNeedShowHuodongShopGuide() || NeedShowHuiZhangGuide || NeedShowHeiDongGuide
            )
        {
            return;
        }
        if (isNeedShowTapToPlay)
        {

            ShowGuideTapToPlay();
        }
    }

    void ShowGuideTapToPlay()
    {
        GobjGuide_TapToPlay.transform.GetChild(0).gameObject.SetActive(false);
        GobjGuide_TapToPlay.SetActive(true);
    }

    void HideGobjGuideTapToPlay()
    {
        GobjGuide_TapToPlay.SetActive(false);
    }



    /// <summary>
    /// Runs its body only while the K_CP_GBS key is missing, and writes that key first. If ShanZhi
    /// set 16 is fully owned at that moment, IsGameOver3timeRewardNoAD is granted and the
    /// characters are saved.
    /// </summary>
    private void CheckPandaReward()
    {
        if (!SunnyPlayerPrefs.HasKey(GMKeys.K_CP_GBS))
        {
            SunnyPlayerPrefs.SetString(GMKeys.K_CP_GBS, FaLaoHuHang.JiaFaLao(7777), true);
            if (shanZhiDataService.GetShanZhiData(16).IsGetALL)
            {
                mRoleService.GetDefaultCharacter().IsGameOver3timeRewardNoAD = true;
                mRoleService.SaveCharactersData(true);
            }
        }
    }

    /// <summary>
    /// When the super box is unlocked, loads the blind box shop and hides the home and player
    /// model; closing it refreshes the player and shows the home again. Otherwise the unlock tip
    /// appears.
    /// </summary>
    private void ShowBlindBoxShop()
    {
        if(ElmeTiaDSer.isUnlockSuperBox)
        {
            JinxCommonPopup.JuhuaShow();
            ViewBaseEx.AddChildEx<JinxBlindBoxShopManager>(HomeWinPaPa, "PrimitiveObjects/BigEvent/ManghePre/MangHe", BlindBoxShop =>
            {
                JinxCommonPopup.JuhuaHide();
                JinxHomeHide();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                BlindBoxShop.ShowBlindBoxShop(() =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    JinxHomeShow();
                });
            }, false);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("SuperBox_Unlock_Tips");
        }
    }

    /// <summary>
    /// Works out the YueKa state for the name plate. It strips GetCurYiGouMaiYueKaIdMiYao from the
    /// cleaned id and splits it on '_', and any exception along the way leaves the state at None.
    /// </summary>
    private void CheckNeedShowDingYueIcon()
    {
        var state = YueKaState.None;
        try
        {
            var yueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                .GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(yueKaId))
            {
                var yueKaMiYao = JinxServiceFactory.SharedJinxServiceFactory()
                    .GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                var yueKaIdTmp = yueKaId.LianHuaQingWenstr().Replace(yueKaMiYao, "")
                    .Split("_");
                // Carries on only when the last '_' segment parses to 753. The config key is then
                // the first two segments joined by '_', followed by GetConfigMiYao and passed
                // through BoJiBan.
                if (yueKaIdTmp[yueKaIdTmp.Length - 1].Parse() == 753)
                {
                    var configMiYao = JinxServiceFactory.SharedJinxServiceFactory()
                        .GetYueKaDataManager().GetConfigMiYao();
                    state = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig(
                        $"{yueKaIdTmp[0]}_{yueKaIdTmp[1]}{configMiYao}".BoJiBan()).State;
                }
            }
        }
        catch (Exception)
        {
            state = YueKaState.None;
        }
        NickNameVM.SetYueKaStatus(state);
    }

    #region 暗格关卡系统
    /// <summary>
    /// Opens the dark page at the current dark-mode level, hiding the home and player model once it
    /// has loaded.
    /// </summary>
    private void StartGuanQiaMode()
    {
        JinxCommonPopup.JuhuaShow();
        ViewBaseEx.AddChildEx<JinxDarkPageContral>(transform, "UI/EN_CN/EN/DarkPage_NeiGou", DarkPage =>
        {
            JinxCommonPopup.JuhuaHide();
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
            DarkPage.name = "DarkPage";
            DarkPage.ResetDarkList(m_GameLevelModeStatisticsService.GetcurDarkModeLevel());
        }, false);
    }

    /// <summary>
    /// Same pattern as StartGuanQiaMode for the gold city page, loaded under this object's parent
    /// at the current gold city level.
    /// </summary>
    private void ToGoldCityPage()
    {
        JinxCommonPopup.JuhuaShow();
        ViewBaseEx.AddChildEx<JinxGoldCityPageContral>(transform.parent, "UI/EN_CN/EN/Golden_city", GoldCityPage =>
        {
            JinxCommonPopup.JuhuaHide();
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
            GoldCityPage.name = "GoldCityPage";
            GoldCityPage.ResetGoldCityList(m_GameLevelModeStatisticsService.GetcurGoldCityModeLevel());
        }, false);
    }
    #endregion

    /// <summary>
    /// The spinner shows while the window opens. After the await it hides and the player model is
    /// hidden. Closing the window resets the back button, refreshes the player and updates the
    /// total recharge red dot.
    /// </summary>
    async void ShowTotalAmount() {
        JinxCommonPopup.JuhuaShow();
		await RechargeWindowController.ShowTotalAmount(SaleWinPaPa, ()=>{
                AndroidBackBthQuitGame();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                ChangQiHuoDongRuKouList.RefreshTotalRechargeBtnRedPoint();
            });
        JinxCommonPopup.JuhuaHide();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
    }
    /// <summary>
    /// Shows the opening time if the holiday sign-in has not started, or the unlock tip if it is
    /// locked. Otherwise it opens the window, and closing it shows the home again.
    /// </summary>
    void ShowHolidaySign()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetIsAllStart())
        {
            string tomorrowStr = gameDataService.GetLanguage("HolidayEventOpenTime");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tomorrowStr + HolidaySignConfigService.GetAllStartTime().ToStringEX());
            return;
        }
        else if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().IsUnlock())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetUnlockTips());
            return;
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowHolidaySignWindow(() =>
               {
                   AndroidBackBthQuitGame();
                   NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                   JinxHomeShow();
               });
        }

    }

    #region 礼包弹窗

    /// <summary>
    /// Loads the banner prefab named by PreName under SaleWinPaPa and passes its
    /// ILiBaoBannerUIViewModel to onComplete with the data.
    /// </summary>
    public void GetLiBaoBanner(JinxHomeShowLiBaoData LiBaoData, Action<ILiBaoBannerUIViewModel, JinxHomeShowLiBaoData> onComplete)
    {
        JinxCommonPopup.JuhuaShow();
        ViewBaseEx.AddChildEx(SaleWinPaPa, "UI/HomeLimitSale/" + LiBaoData.PreName, (GameObject obj) =>
        {
            JinxCommonPopup.JuhuaHide();
            onComplete?.Invoke(obj.GetComponent<ILiBaoBannerUIViewModel>(), LiBaoData);
        });
    }

    /// <summary>
    /// Opens a gift banner from a notification carrying LiBaoID, OnCloseChestUI and OnCloseWindow.
    /// A buy goes to OnClickLiBaoBuy.
    /// </summary>
    public void PopupLiBaoBanner(Notification data)
    {
        int LiBaoID = (int)data.data["LiBaoID"];
        // Kept in a field, so a second banner opened before the first is bought replaces it.
        mOnGetLiBaoReward = (System.Action)data.data["OnCloseChestUI"];
        System.Action OnCloseWindow = (System.Action)data.data["OnCloseWindow"];
        JinxHomeShowLiBaoData LiBaoData = SingleTon<HomeLiBaoConfigService>.ShareSingleTon.GetLibaoHomeShowDataByID(LiBaoID);
        GetLiBaoBanner(LiBaoData, (obj, _data) =>
        {
            mBanner = obj;
            // The sale end time is stored as ticks.
            DateTime endTime = new DateTime(JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleEndTime(_data.MarketSaleID));
            mBanner.ShowLiBao(_data, endTime, OnClickLiBaoBuy, null, OnCloseWindow);
        });


    }

    /// <summary>
    /// Banner currently showing; ShopSuccessRecord hides and closes it.
    /// </summary>
    private ILiBaoBannerUIViewModel mBanner;
    private System.Action mOnGetLiBaoReward;

    /// <summary>
    /// Chooses the price id, pays, and on a verified purchase marks the gift as owned and shows its
    /// rewards. The purchase path checks that the returned id matches what was asked for; a
    /// mismatch shows the cheat screen and grants nothing.
    /// </summary>
    private void OnClickLiBaoBuy(JinxHomeShowLiBaoData LiBaoData)
    {
        var dataBase = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleData(LiBaoData);
        var PayID = dataBase.SaleMoneytype;
        var isPushing = LiBaoData == JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurPushLiBaoID();
        var endTime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleEndTime(LiBaoData.MarketSaleID);
        var  curSvTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        // The push price applies only while this banner is the current push and its end time has
        // not passed. A pushed banner whose end ticks are behind server time uses NormalMoneyType.
        if (!isPushing || curSvTime >= endTime)
        {
            PayID = dataBase.NormalMoneyType;
        }
        //节日限时礼包购买ID
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() && SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(dataBase.SaleID, out string chunjiePayID))
        {
            // During the ChunJie limit sale, a configured purchase id replaces both prices.
            PayID = chunjiePayID;
        }
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(PayID, (msg) =>
        {
            // The returned id has to equal the requested one.
            if (msg != PayID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + PayID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(PayID, nameof(JinXHomeUiController), nameof(PopupLiBaoBanner));
            ShopSuccessRecord(msg);
        }, (dianQuanMsg) =>
        {
            // Second callback path: a purchase whose returned code has to equal the configured
            // goodsCode.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(PayID, (msg) =>
        {
            LocDBFeeCharging FeeModel = LocDBFeeChargingOpt.instance.getFee(PayID);
            if (FeeModel == null || !FeeModel.goodsCode.Equals(msg))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + PayID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg, nameof(JinXHomeUiController), nameof(PopupLiBaoBanner));
            ShopSuccessRecord(msg);
        }, null);
            FlurryStatisticsGame.PurchaseInfo(PayID, nameof(JinXHomeUiController), nameof(PopupLiBaoBanner));
        });

        // Hides the banner, marks a market gift as owned, moves the push on to the next gift if
        // this one was pushed, and shows the rewards. After the reward page closes it runs
        // mOnGetLiBaoReward and closes the banner.
        void ShopSuccessRecord(string itemid = "")
        {
            mBanner.HideView();
            if (LiBaoData.MarketSaleType == MarketSaleType.MarketLiBao)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn(LiBaoData.MarketSaleID, true);
            }
            if (isPushing)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetToNextCanPushLiBao();
            }
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(dataBase.SaleRewardlist, () =>
            {
                mOnGetLiBaoReward?.Invoke();
                mBanner.CloseWindow();
            });
        }
    }

    void  ShowHolidaySaleWindow()
    {
        ShowAlphaXianShiSale(null);
    }
    #endregion
    /// <summary>
    /// Opens the Alpha sale popup. Its close callback resets the back button, refreshes the player,
    /// continues CloseWindowCallBack, and rechecks the right buttons when the sale was bought.
    /// </summary>
    void ShowAlphaXianShiSale(Action CloseWindowCallBack)
    {
        AlphaSaleUIViewModel.ShowAlphaSalePopup(SaleWinPaPa, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, (isOwn) =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            CloseWindowCallBack?.Invoke();
            if (isOwn)
            {
                m_jinxHomeUiRightBtn.CheckRightBtnShow();
            }
        });
    }

    /// <summary>
    /// Opens a holiday sale with the Equip open type, using whatever callbacks the notification
    /// holds.
    /// </summary>
    void ShowHolidaySaleWindowNotif(Notification data)
    {
        var daiKaData = data.data;
        daiKaData.TryGetValueEx("SaleId", out string saleId);
        daiKaData.TryGetValueEx("OnCloseChestUI", out Action OnCloseChestUI);
        daiKaData.TryGetValueEx("OnShowSaleWindow", out Action OnShowSaleWindow);
        daiKaData.TryGetValueEx("OnCloseWindow", out Action<bool> OnCloseWindow);
        JinxMarketHolidaySaleData SaleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetSaleDataBySaleID(saleId);
        ShowHolidaySaleWindow(SaleData, HolidaySaleOpenType.Equip, OnShowSaleWindow, OnCloseChestUI, OnCloseWindow);
    }
    /// <summary>
    /// Click entry from the home. A purchase refreshes the promotion buttons; no chest callback is
    /// passed.
    /// </summary>
    void OnClickHolidaySaleBtn(JinxMarketHolidaySaleData SaleData)
    {
        OnClickHolidaySaleBtn(SaleData, (() =>
          {
              NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
          }), null, (isOwn) =>
          {
              AndroidBackBthQuitGame();
              NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
              if (isOwn)
              {
                  gobjNewCuXiao.RefreshCuXiaoBtn();
              }
          });
    }

    /// <summary>
    /// 从Home进入，需要刷新
    /// </summary>
    void OnClickHolidaySaleBtn(JinxMarketHolidaySaleData SaleData, Action OnShowSaleWindow, Action OnCloseChestUI, Action<bool> OnCloseWindow)
    {
        // Starts the sale before reading its end time. A missing end time, or one at or before
        // server time, shows the closed tip instead.
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().StartHolidaySale(SaleData);
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTime(SaleData, out var endTime) || endTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySale_CloseTips");
            return;
        }
        ShowHolidaySaleWindow(SaleData, HolidaySaleOpenType.Home, OnShowSaleWindow, OnCloseChestUI, OnCloseWindow);
    }
    /// <summary>
    /// Loads the sale prefab under SaleWinPaPa, sets the open type and shows the banner with the
    /// given callbacks.
    /// </summary>
    void ShowHolidaySaleWindow(JinxMarketHolidaySaleData SaleData, HolidaySaleOpenType openType, Action OnShowSaleWindow, Action OnCloseChestUI, Action<bool> OnCloseWindow)
    {
        JinxCommonPopup.JuhuaShow();
        ViewBaseEx.AddChildEx(SaleWinPaPa, SaleData.HomePerfeabName, (obj) =>
        {
            JinxCommonPopup.JuhuaHide();
            HolidaySaleBannerUIViewModel HolidaySaleBanner = obj.GetComponent<HolidaySaleBannerUIViewModel>();
            HolidaySaleBanner.SetHolidaySaleOpenType(openType);
            HolidaySaleBanner.ShowSaleBanner(SaleData, OnShowSaleWindow, OnCloseChestUI, OnCloseWindow);
        });
    }

    /// <summary>
    /// Notification entry. SaleId, OnCloseChestUI and OnCloseWindow are cast directly, so a missing
    /// key or a wrong type throws.
    /// </summary>
    void ShowHolidayLeiChongWindowNotif(Notification data)
    {
        string SaleId = data.data["SaleId"].ToString();
        System.Action OnCloseChestUI = (System.Action)data.data["OnCloseChestUI"];
        System.Action OnCloseWindow = (System.Action)data.data["OnCloseWindow"];
        HolidayLeiChongData SaleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetLeiChongDataByID(SaleId);
        ShowHolidayLeiChongWindow(SaleData, OnCloseChestUI, OnCloseWindow);
    }

    /// <summary>
    /// Click entry. The player model is hidden before loading, and on close the LeiChong button
    /// refreshes.
    /// </summary>
    void OnClickHolidayLeiChongBtn(HolidayLeiChongData leiChongData)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        ShowHolidayLeiChongWindow(leiChongData, null, () =>
        {
            gobjNewCuXiao.RefreshLeiChongBtn();

            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
        });
    }

    /// <summary>
    /// Before the start time only the opening tip shows. After the end time the window still opens
    /// if the target was reached and the reward is not yet claimed; it is blocked when the reward
    /// is claimed or progress is short. Example: target 100, progress 120, not claimed, after the
    /// end time: the window opens.
    /// </summary>
    void ShowHolidayLeiChongWindow(HolidayLeiChongData leiChongData, Action OnCloseChestUI, Action OnCloseWindow)
    {
        var curSvTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

        if (leiChongData.StartActiveTime.Ticks > curSvTime)
        {
            string timeStr = gameDataService.GetLanguage("HolidaySale_OpenTips");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(StringTool.Format(timeStr, leiChongData.StartActiveTime));
            return;
        }
        else if (leiChongData.EndActiveTime.Ticks <= curSvTime)
        {
            // The claim check compares the decoded stored value with "UniqueId_target".
            int needLeiChong = FaLaoHuHang.JieFaLaoZheng(leiChongData.LeiChongTarget);
            var holidayLeiIcongIsGot = FaLaoHuHang.JieFaLaoZi(HolidaySaleDataService.GetHolidayLeiChongIsGot(leiChongData.UniqueId));
            var needGot = $"{leiChongData.UniqueId}_{needLeiChong}";
            if (holidayLeiIcongIsGot == needGot)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySale_CloseTips");
                return;
            }
            else if (FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetHolidayLeiChongJinDu(leiChongData.UniqueId)) < needLeiChong)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySale_CloseTips");
                return;
            }
        }
        ViewBaseEx.AddChildEx(SaleWinPaPa, leiChongData.HomePerfeabName, (obj) =>
        {
            HolidayLeiChongBannerUIViewModel leiChongBanner = obj.GetComponent<HolidayLeiChongBannerUIViewModel>();
            leiChongBanner.SetDatas(leiChongData, OnCloseChestUI, OnCloseWindow);
            leiChongBanner.ShowView();
        });
    }

    /// <summary>
    /// Shows the opening time until the event can be activated. Otherwise it loads the event page,
    /// hides the home and player model, and records activation after the view is shown.
    /// </summary>
    public void ShowFreeQianDao()
    {
        if (!SingleTon<FreeQianDaoEventConfigService>.ShareSingleTon.GetIsStartCanActivationEvent())
        {
            string tomorrowStr = gameDataService.GetLanguage("HolidayEventOpenTime");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tomorrowStr + SingleTon<FreeQianDaoEventConfigService>.ShareSingleTon.GetStartActivationTime().ToStringEX());
            return;
        }
        ViewBaseEx.AddChildEx<FreeQianDaoUIViewModel>(transform, SingleTon<FreeQianDaoEventConfigService>.ShareSingleTon.GetEventPrefabName(), _event =>
        {
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            _event.SetCloseWindowCallBack(() =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                JinxHomeShow();
            });
            _event.ShowView();
            JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().SetEventIsActivation();
        }, false);
    }

    /// <summary>
    /// Loads the try-on page at z -1000 and hides the home and player model; closing it goes
    /// through ShowHomeUiAndPlayer.
    /// </summary>
    public void ShowShiChuanWindows()
    {
        ViewBaseEx.AddChildEx<ShiChuanViewModel>(transform, "UI/ShiChuanAA", MarketObj =>
        {
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            MarketObj.transform.localPosition = new Vector3(0f, 0f, -1000f);
            MarketObj.SetCloseWindowDo(ShowHomeUiAndPlayer);
            MarketObj.ShowView();
            FlurryStatisticsGame.Show_ShiChuan();
        }, false);
    }

    /// <summary>
    /// Shared close action: refreshes the player model, then shows the home.
    /// </summary>
    void ShowHomeUiAndPlayer()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        JinxHomeShow();
    }
    /// <summary>
    /// Gives new players the starter kit. The default ZuoLuo has to have id 332, or the cheat
    /// screen appears. When it is unowned it gets the owned value (JiaFaLao of its id plus "_8888")
    /// and is marked not new. Each unowned part of ShanZhi set 0 is stored the same way and marked
    /// not new.
    /// </summary>
    void SetChuShiTaoZhuangWuQI()
    {
        ZuoLuoData Default = zuoLuoDataService.GetMoRenZuoLuo();
        string purchasable;
        if (Default.UniqueIdInt == 332)
        {
            if (!FaLaoHuHang.JieFaLaoZi(Default.IsOwn).Equals(Default.UniqueId + "_8888"))
            {
                //有明确购买模式，结构是id下划线数量
                purchasable = FaLaoHuHang.JiaFaLao(Default.UniqueId + "_8888");
                zuoLuoDataService.SetWpYou(Default.UniqueIdInt, purchasable);
                zuoLuoDataService.SetZuoLuoIsNew(Default.UniqueIdInt, false);
            }
        }
        else
        {
            GameGate.sharedInstance.ShowYouCHEATme("XiuMoRenWuQiID");
        }

        ShanZhiData shanZhiData = shanZhiDataService.GetShanZhiData(0);
        for (int i = 0; i < shanZhiData.PartDataList.Count; i++)
        {
            if (!FaLaoHuHang.JieFaLaoZi(shanZhiData.PartDataList[i].IsOwn).Equals(shanZhiData.PartDataList[i].UniqueId + "_8888"))
            {
                shanZhiDataService.SetTZPartToBao(FaLaoHuHang.JiaFaLao(shanZhiData.PartDataList[i].UniqueId + "_8888"), shanZhiData.PartDataList[i].UniqueId, 0);
                shanZhiDataService.SetZBPartIsNew(shanZhiData.PartDataList[i], false);
            }
        }
    }

    /// <summary>
    /// Adds owned-set rewards to the saved GIVE_REWARD_LIST before CheckRewardLeft reads it. It
    /// parses the current list into TEMP and then appends any of the following that are missing:
    /// the default weapon and first four set-0 parts, hair h00_0, set icons a570, a608, a609 and
    /// a615, and poses. Each appended entry is "id,1", with '/' between entries.
    /// </summary>
    private void SetOwnerSpecialZB()
    {
        string needOpenedChest = "";
        // Rewards already queued, summed per type, so nothing is appended twice. For example,
        // "a,1/a,2" becomes one entry a with count 3.
        Dictionary<string, JinxReward> TEMP = new Dictionary<string, JinxReward>();
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(chestPlayingUIManager.GIVE_REWARD_LIST))
        {
            needOpenedChest = PreviewLabs.SunnyPlayerPrefs.GetString(chestPlayingUIManager.GIVE_REWARD_LIST);
            if (!String.IsNullOrEmpty(needOpenedChest))
            {
                string[] rewardStringList = needOpenedChest.Split(new char[] { '/', ' ' });
                rewardStringList = DeleteStringBlank.DeleteBlank(rewardStringList);
                if (rewardStringList != null)
                {
                    TEMP = new Dictionary<string, JinxReward>();
                    for (int i = 0; i < rewardStringList.Length; i++)
                    {
                        JinxReward tmpReward = new JinxReward();
                        string[] oneRewardTmpList = rewardStringList[i].Split(',');
                        oneRewardTmpList = DeleteStringBlank.DeleteBlank(oneRewardTmpList);
                        tmpReward.rewardType = oneRewardTmpList[0];
                        tmpReward.rewardCount = int.Parse(oneRewardTmpList[1]);
                        if (TEMP.ContainsKey(tmpReward.rewardType))
                        {
                            TEMP[tmpReward.rewardType].rewardCount += tmpReward.rewardCount;
                        }
                        else
                        {
                            TEMP.Add(tmpReward.rewardType, tmpReward);
                        }
                    }
                }
            }
        }
        SetOwnWeaponZB();
        // Sets 21, 78 and 75 need every part owned; set 76 needs just one.
        SetOwnerSetZB(21, "a570");
        SetOwnerSetZB(78, "a608");
        SetOwnerSetZB(75, "a609");
        SetOwnerAnyPartSetZB(76, "a615");
        SetOwnerItemSetZB();
        SetOwnerPose(15);
        // The string is written back even when nothing was added.
        PreviewLabs.SunnyPlayerPrefs.SetString(chestPlayingUIManager.GIVE_REWARD_LIST, needOpenedChest, true);

        // Queues the default weapon and any of the first four set-0 parts that are not owned,
        // skipping ids already in TEMP.
        void SetOwnWeaponZB()
        {
            ZuoLuoData weaponData = zuoLuoDataService.GetMoRenZuoLuo();
            bool isOwn = FaLaoHuHang.JieFaLaoZi(weaponData.IsOwn).Equals(weaponData.UniqueId + "_8888");
            if (!isOwn)
            {
                if (!TEMP.ContainsKey(weaponData.UniqueId))
                {
                    needOpenedChest += (string.IsNullOrEmpty(needOpenedChest) ? "" : "/") + weaponData.UniqueId + ",1";
                }

            }
            ShanZhiData shanZhiData = shanZhiDataService.GetShanZhiData(0);
            IPartData partData;
            bool haveFaXing = false;
            // Only the first four parts of set 0 are checked, so the set must have at least four.
            for (int i = 0; i < 4; i++)
            {
                partData = shanZhiData.PartDataList[i];
                if (partData.PartType == ZBPartType.FaXing)
                {
                    haveFaXing = true;
                }
                isOwn = FaLaoHuHang.JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
                if (!isOwn)
                {
                    if (!TEMP.ContainsKey(partData.UniqueId))
                    {
                        needOpenedChest += (string.IsNullOrEmpty(needOpenedChest) ? "" : "/") + partData.UniqueId + ",1";
                    }
                }
            }
            //如果发型为空,给那个终生发型
            IPartData defaultFaXing = shanZhiDataService.GetPartDataByPartId("h00_0");
            // h00_0 is queued only when none of those four parts is a FaXing part and h00_0 itself
            // is unowned.
            isOwn = FaLaoHuHang.JieFaLaoZi(defaultFaXing.IsOwn).Equals(defaultFaXing.UniqueId + "_8888");
            if (!haveFaXing && !isOwn)
            {
                if (!TEMP.ContainsKey(defaultFaXing.UniqueId))
                {
                    needOpenedChest += (string.IsNullOrEmpty(needOpenedChest) ? "" : "/") + defaultFaXing.UniqueId + ",1";
                }
            }
        }

        // Queues the icon only when the player does not own it yet and every part of the set is
        // owned.
        void SetOwnerSetZB(int setId, string iconName)
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(iconName))
            {
                return;
            }

            bool allPartIsAquired = true;
            foreach (IPartData partData in shanZhiDataService.GetShanZhiData(setId).PartDataList)
            {
                bool isOwn = FaLaoHuHang.JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
                if (!isOwn)
                {
                    allPartIsAquired = false;
                    break;
                }
            }
            if (!allPartIsAquired)
            {
                return;
            }
            if (!TEMP.ContainsKey(iconName))
            {
                needOpenedChest += (string.IsNullOrEmpty(needOpenedChest) ? "" : "/") + iconName + ",1";
            }
        }

        // Queues the icon only when the player does not own it yet and at least one part of the
        // set is owned.
        void SetOwnerAnyPartSetZB(int setId, string iconName)
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(iconName))
            {
                return;
            }

            bool anyPartIsAquired = false;
            foreach (IPartData partData in shanZhiDataService.GetShanZhiData(setId).PartDataList)
            {
                bool isOwn = FaLaoHuHang.JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
                if (isOwn)
                {
                    anyPartIsAquired = true;
                    break;
                }
            }
            if (!anyPartIsAquired)
            {
                return;
            }
            if (!TEMP.ContainsKey(iconName))
            {
                needOpenedChest += (string.IsNullOrEmpty(needOpenedChest) ? "" : "/") + iconName + ",1";
            }
        }

        // When the decoded marker equals the fixed literal, replaces the stored marker and then
        // checks pose sets 16, 29 and 48.
        void SetOwnerItemSetZB()
        {
            if (FaLaoHuHang.JieFaLaoZi(shanZhiDataService.CanCheckOldUserZiTai()) == "NiMaBiDe")
            {
                shanZhiDataService.SetOldUserIsCheckZiTai(FaLaoHuHang.JiaFaLao(789456));
                SetOwnerPose(16);
                SetOwnerPose(29);
                SetOwnerPose(48);
            }
        }

        // Queues the pose only when every part of the set is owned, the user id is valid, and the
        // pose is not already recorded or queued.
        void SetOwnerPose(int shanZhiId)
        {
            foreach (IPartData partData in shanZhiDataService.GetShanZhiData(shanZhiId).PartDataList)
            {
                bool isOwn = FaLaoHuHang.JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
                if (!isOwn)
                {
                    return;
                }
            }
            string userId = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            {
                return;
            }

            // D2 pads to two digits: 15 gives "Pose_e15" and 5 gives "Pose_e05".
            string poseString = string.Format("Pose_e{0:D2}", shanZhiId);
            var pose24 = FaLaoHuHang.JiaFaLao(poseString + userId);
            string gotPose = FaLaoHuHang.JieFaLaoZi(shanZhiDataService.IsGotShanZhiPose(pose24));
            // The stored value, decoded and with the user id removed, has to equal the pose name
            // to count as already received.
            if (!gotPose.Replace(userId, "").Equals(poseString) && !TEMP.ContainsKey(poseString))
            {
                needOpenedChest += (string.IsNullOrEmpty(needOpenedChest) ? "" : "/") + poseString + ",1";
            }
        }
    }

    #region 弹出3d的弹出框

    #region ToC

    /// <summary>
    /// 添加一个购买钻石的弹窗
    /// </summary>
    /// <param name="parent">可以为空，为空时为SaleWinPaPa的子节点</param>
    public void ShowDiamondSalePopupWindow(int NeedBuyCount, Transform parent, Vector3 localPosition, Action BuySuccessCallBack = null, Action ClosePageCallBack = null)
    {
        // Runs after loading; the position and purchase count apply only to the new popup.
        ViewBaseEx.AddChildEx<PopupDiamondsSale>(parent == null ? SaleWinPaPa : parent, "UI/DiamondSale", Obj =>
        {
            Obj.transform.localPosition = localPosition;
            Obj.PopupCurrencySaleWindow(NeedBuyCount, BuySuccessCallBack, ClosePageCallBack);
        }, false);
    }
    #endregion

    #region ToC

    /// <summary>
    /// 添加一个购买金币的弹窗
    /// </summary>
    /// <param name="parent">可以为空，为空时为SaleWinPaPa的子节点</param>
    public void ShowCoinSalePopupWindow(int NeedBuyCount, Transform parent, Vector3 localPosition, Action BuySuccessCallBack = null, Action ClosePageCallBack = null)
    {
        // Same as the diamond popup, using the coin sale prefab.
        ViewBaseEx.AddChildEx<PopupCoinSale>(parent == null ? SaleWinPaPa : parent, "UI/CoinSalePop", Obj =>
        {
            Obj.transform.localPosition = localPosition;
            Obj.PopupCurrencySaleWindow(NeedBuyCount, BuySuccessCallBack, ClosePageCallBack);
        }, false);
    }
    #endregion


    #endregion

    //弹出指派界面
    public void ShowZiPaiPage(Action OnCloseWindow)
    {
        // Placed at z -1000. The close callback goes straight to the page, so no home refresh
        // happens here.
        ViewBaseEx.AddChildEx<ZiPaiManager>(HomeWinPaPa, "UI/~~ZiPaiWin", MarketObj =>
        {
            MarketObj.transform.localPosition = new Vector3(0f, 0f, -1000f);
            MarketObj.ShowZiPaiPage(OnCloseWindow);
        }, false);
    }


    private void ShowCurHuoDong()
    {
        RealShowCurHuoDong();
    }

    private void RealShowCurHuoDong()
    {
        // Uses the entry service of the current event.
        ShowHuoDong(JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService());
    }

    private void ShowLastHuoDong()
    {
        RealShowLastHuoDong();
    }

    private void RealShowLastHuoDong()
    {
        // Uses the entry service of the previous event.
        ShowHuoDong(JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongRuKouService());
    }

    /// <summary>
    /// An inactive event shows the stopped tip or the not-started tip; any other inactive state
    /// falls through. Next comes the lock tip or the real-end tip, and only then does the page
    /// load. It waits at x 10000 until its show callback moves it to x 0 and hides the home.
    /// </summary>
    public void ShowHuoDong(IHuoDongHomeRuKou manager)
    {
        if (manager.IsActiveEvent() == false)
        {
            if (manager.IsStopActiveEvent())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(manager.StopActiveTips());
                return;
            }
            else if (manager.IsNotStartActiveEvent())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(manager.NotStartActiveTips());
                return;
            }
        }
        if (!manager.IsUnlock())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(manager.UnlockTips());
        }
        else if (manager.IsRealEnd())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(manager.RealEndTips());
        }
        else
        {
            JinxCommonPopup.JuhuaShow();
            ViewBaseEx.AddChildEx(HomeWinPaPa, manager.PrefabPath(), (MarketObj) =>
            {
                BrireRel.UIViewEx.SetLocalVector3_X(MarketObj.transform, 10000f);
                MarketObj.GetComponent<IHuoDongManager>().ShowHuoDong(() =>
                {
                    BrireRel.UIViewEx.SetLocalVector3_X(MarketObj.transform, 0f);
                    JinxHomeHide();
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                    JinxCommonPopup.JuhuaHide();

                }, () =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    JinxHomeShow();
                });
            });
        }
    }
    #region 免费金币系统
    public void ShowFreeCoinWindow(bool isGuideFreeView)
    {
        ShowFreeCoinWindow(isGuideFreeView, null);
    }

    /// <summary>
    /// Loads the free coin window at z -1000 and hides the player model. On close it resets the
    /// back button, refreshes the player and continues onCloseWindow.
    /// </summary>
    public void ShowFreeCoinWindow(bool isGuideFreeView, Action onCloseWindow)
    {
        ViewBaseEx.AddChildEx<FreeCoinWindowViewModel>(HomeWinPaPa, "UI/~~FreeCoinWin", window =>
        {
            //进入时隐藏其他页面
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            window.transform.localPosition = new Vector3(0f, 0f, -1000f);
            window.BeforeShowSetValue(isGuideFreeView);
            // The window can refresh the home free coin button directly.
            window.SetRefreshFreeCoinHomeBtnCallback(FreeCoinBth.RefreshFreeCoinButton);

            window.SetOnCloseWindowCallback(() =>
            {
                //回来时启动其他页面
                AndroidBackBthQuitGame();
                NotificationCenter.DefaultCenter.PostNotification(this,
                    JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                onCloseWindow?.Invoke();
            });
            window.ShowView();
        }, false);
    }
    #endregion
    #region 看广告获得钻石多功能广告赚钱
    public void ShowNewbieAdCoinWindow()
    {
        ShowNewbieAdCoinWindow(null);
    }
    /// <summary>
    /// Loads the ad sign-in window at z -5000. Its close action resets the back button, refreshes
    /// the player and continues onCloseWindow.
    /// </summary>
    void ShowNewbieAdCoinWindow(Action onCloseWindow)
    {
        ViewBaseEx.AddChildEx<AdCoinQianDaoManager>(HomeWinPaPa, "UI/ADQianDao", (window) =>
        {
            window.transform.localPosition = new Vector3(0, 0, -5000);
            window.ShowWindow(() =>
            {
                AndroidBackBthQuitGame();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                onCloseWindow?.Invoke();
            });
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, false);
    }

    #endregion

    /// <summary>
    /// With LeiLi open, sets up and shows the HuiZhang button and hides the lock tip; otherwise it
    /// hides the button and shows the tip.
    /// </summary>
    public void InitHuiZhangBtn()
    {
        if (LeiLiAllDataManager.IsOpenLeiLi)
        {
            huiZhangBtnVM.SetClickCallback(ShowLeiLiPage);
            huiZhangBtnVM.RefreshHuiZhangUi(JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetCurLeiLiData());
            huiZhangBtnVM.RefreshHuiZhangRedPoint();
            huiZhangBtnVM.ShowView();
            gobjHuiZhangLockTips.SetActiveEx(false);
        }
        else
        {
            huiZhangBtnVM.HideView();
            gobjHuiZhangLockTips.SetActiveEx(true);
        }
    }

    /// <summary>
    /// Opens the LeiLi page only when LeiLi is open and HuiZhang is unlocked. Otherwise it shows
    /// the HuiZhang lock tip, or the coming-soon tip when LeiLi is closed.
    /// </summary>
    private void ShowLeiLiPage()
    {
        if (LeiLiAllDataManager.IsOpenLeiLi)
        {
            if (LeiLiAllDataManager.IsUnlockHuiZhang)
            {
                var uiPath = "UI/LeiLi/App/~~LeiLi";

                JinxCommonPopup.JuhuaShow();
                ViewBaseEx.AddChildEx<LeiLiManager>(HomeWinPaPa, uiPath, MarketObj =>
                {
                    JinxCommonPopup.JuhuaHide();
                    JinxHomeHide();
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                    MarketObj.transform.localPosition = new Vector3(0, 0, 0);
                    Action refreshOnClosePage = RefreshHuiZhangRedPoint;
                    // A YueKa change inside the page updates the name plate now and marks the next
                    // home show to refresh the YueKa status.
                    Action<YueKaState> yuekaStateChangeCallback = state =>
                    {
                        NickNameVM.SetYueKaStatus(state);
                        NeedRefreshYueKaStatusOnShowHomeUi = true;
                    };
                    MarketObj.ShowWindow(() =>
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                        JinxHomeShow();
                        huiZhangBtnVM.RefreshHuiZhangUi(JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetCurLeiLiData());
                    }, refreshOnClosePage, yuekaStateChangeCallback);
                }, false);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HuiZhangLockTips");
            }

        }
        else
        {
            ClickLeiLiLock();
        }
    }
    
    #region 通行证开启时弹出
    /// <summary>
    /// Shows the coming-soon tip.
    /// </summary>
    void ClickLeiLiLock()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_Comingsoon");
    }
    #endregion

    void RefreshHuiZhangRedPoint()
    {
        huiZhangBtnVM.RefreshHuiZhangRedPoint();
    }

    /// <summary>
    /// Clears the BlackA red dot once the page has loaded, then hides the home and player model;
    /// closing the page shows the home again.
    /// </summary>
    private void ShowHeiTaoAPage()
    {
        var uiPath = "UI/__DuiHuan";

        JinxCommonPopup.JuhuaShow();
        ViewBaseEx.AddChildEx<FenChenDuiHuanManager>(HomeWinPaPa, uiPath, MarketObj =>
        {
            JinxCommonPopup.JuhuaHide();
            JinxHomeHide();
            JinxServiceFactory.SharedJinxServiceFactory().GetFenChenDataManager().SetBlackAHaveRedPoint(false);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            MarketObj.ShowFenChenDuiHuan(() =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                JinxHomeShow();
            });
        }, false);
    }

    #region 新引导系统
    //引导系统的按钮
    private void InitShouNaButton()
    {
        ShouNaControl.SetShowAdCoinWindowCallBack(ShowNewbieAdCoinWindow);
    }

    #endregion

    #region 活动
    void OpenChunJieDuiHuanEvent()
    {

    }
    #endregion

    #region event

    /// <summary>
    /// Same gates as ShowHuoDong, using the Elephont data manager. Here the page's show callback
    /// hides the spinner.
    /// </summary>
    void OpenElephontEvent()
    {
        var _manager = JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
        if (!_manager.IsActiveEvent())
        {
            if (_manager.IsStopActiveEvent())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(_manager.StopActiveTips());
                return;
            }
            else if (_manager.IsNotStartActiveEvent())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(_manager.NotStartActiveTips());
                return;
            }
        }
        if (!_manager.IsUnlock())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(_manager.UnlockTips());
        }
        else if (_manager.IsRealEnd())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(_manager.RealEndTips());
        }
        else
        {
            JinxCommonPopup.JuhuaShow();
            ViewBaseEx.AddChildEx<ElephontEventManager>(HomeWinPaPa, _manager.PrefabPath(), (MarketObj) =>
            {
                JinxHomeHide();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                MarketObj.ShowHuoDong(JinxCommonPopup.JuhuaHide, () =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    JinxHomeShow();
                });
            }, false);
        }
    }

    #endregion
    #endregion
    /// <summary>
    /// Records the click and the SignIn guide step, then opens the sign-in window with JinxHomeShow
    /// as its close action.
    /// </summary>
    void ShowSignIn()
    {
        FlurryStatisticsGame.SumTime(GMKeys.KN_CBTNSIGN);
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("SignIn");
        RealShowNewSignWindow(JinxHomeShow);
    }

    #region 活动入口

    /// <summary>
    /// Safe to call when the lists are not assigned; it repeats the height update RealShowHomeUi
    /// does.
    /// </summary>
    public void RefreshChangQiActivityEntry()
    {
        if (ChangQiHuoDongRuKouList == null) return;
        float ruKouHeight = ChangQiHuoDongRuKouList.CheckChangQiEventRuKou();
        if (gobjNewCuXiao != null) { gobjNewCuXiao.AddYZhou(ruKouHeight); }
    }

    /// <summary>
    /// Does nothing when ShouYeTanChuang has no instance. On close it refreshes the player, the
    /// entry list and the right buttons.
    /// </summary>
    private void ShowEquipSign()
    {
        if (ShouYeTanChuang.GetInstance() == null)
        {
            return;
        }
        JinxCommonPopup.JuhuaShow();
        ShouYeTanChuang.GetInstance().ShowEquipQianDao(
            () => { JinxCommonPopup.JuhuaHide(); },
            () =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this,
                    JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                RefreshChangQiActivityEntry();
                m_jinxHomeUiRightBtn?.CheckRightBtnShow();
            });
    }

    /// <summary>
    /// The show callback hides the spinner and the player model; the close callback refreshes the
    /// player and continues onCloseWindow.
    /// </summary>
    void RealShowNewSignWindow(Action onCloseWindow)
    {
        JinxCommonPopup.JuhuaShow();
        ShouYeTanChuang.GetInstance().ShowNewQianDao(() =>
        {
            JinxCommonPopup.JuhuaHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {

            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            onCloseWindow?.Invoke();
        });
    }
    #endregion 活动入口

    #region 好评弹窗
    /// <summary>
    /// Allows the rating popup and asks for it with the "HomePopup" source. Its close callback
    /// refreshes the player, resets the back button and continues onCloseWindow.
    /// </summary>
    void ShowHaoPingWindow(Action onCloseWindow)
    {
        JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
        JinxPushNotificationService.SharedJinxPushNotificationService.CheckCanSendGradePopups("HomePopup", true, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            onCloseWindow?.Invoke();
        });
    }
    #endregion 好评弹窗

    #region 点赞高签弹窗
    /// <summary>
    /// Its close callback continues at once when no reward is waiting. When one is waiting, the
    /// continuation is stored and run after PauseFun shows the reward.
    /// </summary>
    void ShowTapGaoQianWindow(Action onCloseWindow)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        JinxCommonPopup.jinxCommonPopupInstance.ShowTapGaoQianWindows(() =>
        {
            if (haoPinReward == null)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                onCloseWindow?.Invoke();
            }
            else
            {
                onCloseHaoPinRewardChestUI = onCloseWindow;
            }
        }, () =>
        {
            // The second callback queues a fixed reward of 500 CJHeiDongBi, which PauseFun shows
            // when the app resumes.
            haoPinReward = new JinxReward() { rewardType = "CJHeiDongBi", rewardCount = 500 };
        });
    }
    void OnApplicationPause(bool pause)
    {
        PauseFun(pause);
    }

    /// <summary>
    /// On resume, shows a waiting rating reward and then runs the stored continuation once.
    /// </summary>
    void PauseFun(bool pause)
    {
        if (!pause)
        {
            if (haoPinReward != null)
            {
                // A copy is shown and the field is cleared first, so a second resume does not show
                // the reward again.
                var rewardData = new JinxReward(haoPinReward);
                haoPinReward = null;
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rewardData,
                    () =>
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                        if (onCloseHaoPinRewardChestUI != null)
                        {
                            onCloseHaoPinRewardChestUI();
                            onCloseHaoPinRewardChestUI = null;
                        }
                    });
            }
        }
    }
    /// <summary>
    /// Continuation kept by ShowTapGaoQianWindow while a reward is waiting.
    /// </summary>
    System.Action onCloseHaoPinRewardChestUI;
    /// <summary>
    /// Reward waiting for the next resume; null when none is waiting.
    /// </summary>
    JinxReward haoPinReward;
    #endregion 点赞高签弹窗

    /// <summary>
    /// Set when a YueKa state changes inside a window and cleared by RefreshQUASAVIKYueKaStatus on
    /// the next home show.
    /// </summary>
    public static bool NeedRefreshYueKaStatusOnShowHomeUi = false;

    #region 首充

    /// <summary>
    /// The first callback opens the weapon sale page, and the second updates the entry list height
    /// and shifts the promotion list.
    /// </summary>
    void ShowShouChongBanner()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowShouChongWindow(() =>
        {
            HomeToMarketWeaponSalePage();
        }, () =>
        {
            float ruKouHeight = ChangQiHuoDongRuKouList.CheckChangQiEventRuKou();
            gobjNewCuXiao.AddYZhou(ruKouHeight);
        }, () => { NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL); },
        () =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        }
, true);
    }

    #endregion //首充

    /// <summary>
    /// Selects the popup rules in CheckHomePopup. It starts at LoadToHome and becomes HomeToHome
    /// once a chain ends or a guide takes over.
    /// </summary>
    public static HomePopupType curPopupType = HomePopupType.LoadToHome;

    /// <summary>
    /// Static flag read by Check. While it is set, the popup rules are skipped on that pass.
    /// </summary>
    public static bool NeedShowDarkModeGuide = false;
    /// <summary>
    /// Travel value passed to the FreeCoinByDesigner window.
    /// </summary>
    public static int WeaponFreeCoinWindowsTravel = 4;
    public static bool IsFirstTimeEnterGame = true;

    #region 收纳控制
    /// <summary>
    /// Gives the controller its show/hide action and sets the toggle to true at the start.
    /// </summary>
    void InitHomeUiShouShiController()
    {
        shouShiController.InitHomeUiShouShiController(ShouShiHideOrShowHomeUi);
        mHideOrShowHomeUiBtn.Toggle(true);
    }

    /// <summary>
    /// Animates the home UI and shows or hides the moment entrance together.
    /// </summary>
    void ShouShiHideOrShowHomeUi(bool show, Action callback)
    {
        jinChangAnimation.ShouShiHomeUiShow(show, callback);
        momentEntrance.ShowEntrance(show);
    }
    /// <summary>
    /// The controller reports the new hidden state, and the toggle follows it.
    /// </summary>
    void ClickHideOrShowHomeUi()
    {
        bool isHideHomeUi = shouShiController.OnClickHideOrShowHomeUi();
        mHideOrShowHomeUiBtn.Toggle(isHideHomeUi);
    }
    #endregion
    #region 月卡
    void ShowYueKaWindow()
    {
        RealShowYueKaWindow(null);
    }

    public void OnClick3DYueKa(Action onCloseWindow)
    {
        RealShowYueKaWindow(onCloseWindow);
    }

    /// <summary>
    /// Converts the bought YueKa id into its config key before opening the window. It strips
    /// GetCurYiGouMaiYueKaIdMiYao, drops the last four characters, appends GetConfigMiYao and
    /// passes the result through BoJiBan. An empty id is passed on unchanged.
    /// </summary>
    void RealShowYueKaWindow(Action onCloseWindow)
    {
        var yueKaId = yueKaManager.GetCurYiGouMaiYueKaId();
        if (!string.IsNullOrEmpty(yueKaId))
        {
            var yueKaMiYao = yueKaManager.GetCurYiGouMaiYueKaIdMiYao();
            var yueKaConfigMiYao = yueKaManager.GetConfigMiYao();
            yueKaId = yueKaId.LianHuaQingWenstr().Replace(yueKaMiYao, "");
            // An id shorter than four characters after stripping throws here.
            yueKaId = yueKaId.Substring(0, yueKaId.Length-4);
            yueKaId = $"{yueKaId}{yueKaConfigMiYao}".BoJiBan();
        }
        // A state change updates the name plate and sets the refresh flag; closing the window also
        // applies the refresh.
        JinxCommonPopup.jinxCommonPopupInstance.ShowYueKaWindow(yueKaId, (state) =>
        {
            NeedRefreshYueKaStatusOnShowHomeUi = true;
            NickNameVM.SetYueKaStatus(state);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            onCloseWindow?.Invoke();
            RefreshQUASAVIKYueKaStatus();
        }, () =>
        {
            ChangQiHuoDongRuKouList.CheckYueKaRedPoint();
        });
    }

    /// <summary>
    /// Refreshes YueKaQUASAVIK only when the flag is set, and clears the flag first.
    /// </summary>
    void RefreshQUASAVIKYueKaStatus()
    {
        if (NeedRefreshYueKaStatusOnShowHomeUi)
        {
            NeedRefreshYueKaStatusOnShowHomeUi = false;
            YueKaQUASAVIK.RefreshYueKaStatus();
        }
    }
    #endregion 月卡

    /// <summary>
    /// Loads the page at z -1000 and hides the home and player model; closing it shows the home
    /// again.
    /// </summary>
    private void ShowLuckyNumberWindow()
    {
        ViewBaseEx.AddChildEx<LuckyNumberManager>(HomeWinPaPa, "PrimitiveObjects/BigEvent/2023YuRen", MarketObj =>
        {
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            MarketObj.transform.localPosition = new Vector3(0f, 0f, -1000f);
            MarketObj.ShowLuckyNumberHuoDong(() =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                JinxHomeShow();
            });
        }, false);
    }

    /// <summary>
    /// async void. The page is loaded once and reused, and the home hides only after ShowEvent
    /// completes. The button's guide mark is cleared on both the locked and unlocked paths.
    /// </summary>
    private async void ShowHeiDongShop()
    {
        var isUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetIsUnlock();
        if (isUnlock)
        {
            JinxCommonPopup.JuhuaShow();
            if (heiDongPage == null)
            {
                var path = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetPrefabPath();
                heiDongPage = await ViewBaseEx.AddChildEx<HeiDongEventManager>(HomeWinPaPa, path);
            }
            await heiDongPage.ShowEvent(OnHideHeiDongPage);

            JinxCommonPopup.JuhuaHide();
            JinxHomeHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("SuperBox_Unlock_Tips");
        }

        mHeiDongHomeBtn.SetIsInGuide(false);
    }

    private HeiDongEventManager heiDongPage;


    private void OnHideHeiDongPage()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        JinxHomeShow();
    }

    /// <summary>
    /// The button is shown only while HeiDong is unlocked.
    /// </summary>
    private void CheckHeiDongBtn()
    {
        var isUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetIsUnlock();
        mHeiDongHomeBtn.SetActiveEx(isUnlock);
    }

    /// <summary>
    /// False when the manager has no instance, otherwise whatever it reports.
    /// </summary>
    bool CheckQiaoYeXianShiLeiChong(Action onCloseWindow)
    {
        if (DianQuanXianShiLeiChongLingQuManager.InstanceManager != null && DianQuanXianShiLeiChongLingQuManager.InstanceManager.CheckQiaoYeXianShiLeiChong(onCloseWindow))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Decodes the last battle's special reward and looks up a user icon by that sprite name. If
    /// none is found it returns false and the chain moves on. Otherwise it marks the reward as
    /// received before showing it, and the chain continues when the reward page closes.
    /// </summary>
    private bool CheckHuoDongBattleGetReward(Action onCloseWindow)
    {
        string specialReward = JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().CheckLastBattleSpecialReward();
        specialReward = FaLaoHuHang.JieFaLaoZi(specialReward);
        var userIcon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(specialReward, false);
        if (userIcon == null)
        {
            return false;
        }
        JinxReward reward = new JinxReward() { rewardType = userIcon.UniqueId, rewardCount = 1 };
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().SetIsGetLastBattleSpecialReward();
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            onCloseWindow?.Invoke();
        }, null, GetRewardWay.Normal);
        return true;
    }

    /// <summary>
    /// Static, so the launch link is checked once per process, even when this controller is created
    /// again.
    /// </summary>
    private static bool isCheckedColdStartDeeplink;

    /// <summary>
    /// Reads the launch URL's query with '?' removed and tries a jump. It returns true only when
    /// the jump took over; parsing errors are logged and return false.
    /// </summary>
    bool CheckDeepLink(Action onCloseWindow)
    {
        if (isCheckedColdStartDeeplink)
        {
            return false;
        }
        isCheckedColdStartDeeplink = true;

        try
        {
            var abUrl = Application.absoluteURL;
            if (!string.IsNullOrEmpty(abUrl))
            {
                var uri = new Uri(abUrl);
                var Query = uri.Query;
                Query = Query.Replace("?", "");
                Debug.Log($"Query==={Query}");
                if (HomeJumpDeepLink(Query))
                {
                    return true;
                }

            }
            return false;
        }
        catch (Exception e)
        {
            Debug.LogError("CheckDeepLink error===" + e.Message);
            return false;
        }
    }
    /// <summary>
    /// Takes the query from a Uri with '?' removed, then tries the jump; the result is discarded.
    /// </summary>
    void HomeJumpDeepLink(Uri uri)
    {
        var Query = uri.Query;
        Query = Query.Replace("?", "");
        HomeJumpDeepLink(Query);
    }
    /// <summary>
    /// For a query containing "jumpway=", the text between the first and second '=' is read as a
    /// JumpWay, with None used when it does not match. For example, "jumpway=X" gives "X". The
    /// result is what TryJump returns.
    /// </summary>
    bool HomeJumpDeepLink(string Query)
    {
        if (Query.IndexOfEx("jumpway=") >= 0)
        {
            var jump = Query.Split("=")[1];
            var jumpway = jump.GetEnum(JumpWay.None);
            return StructExtension.TryJump(jumpway, this, (callback) =>
            {
                callback?.Invoke();
            }, null);
        }

        return false;
    }


    void ShowHuGanXianShiSale()
    {
        ShowHuGanXianShiSale(null);
    }

    /// <summary>
    /// Same pattern as ShowAlphaXianShiSale for the HuGan sale popup.
    /// </summary>
    void ShowHuGanXianShiSale(Action CloseWindowCallBack)
    {
        HuGanSaleUIViewModel_Home.ShowHuGanSalePopup(SaleWinPaPa, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, (isOwn) =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            CloseWindowCallBack?.Invoke();
            if (isOwn)
            {
                m_jinxHomeUiRightBtn.CheckRightBtnShow();
            }
        });
    }

    /// <summary>
    /// Base sales open the base sale page. Other sales go through OnClickHolidaySaleBtn with a
    /// close callback that refreshes the promotion buttons when bought and then continues
    /// CloseWindowCallBack.
    /// </summary>
    void AutoPopupHolidayLimitLiBaoWindow(Action CloseWindowCallBack)
    {
        gobjNewCuXiao.AutoPopupHolidayLimitLiBaoWindow((saleData) =>
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsBaseSale(saleData))
            {
                ShowBaseSalePage(saleData);

            }
            else
            {
                OnClickHolidaySaleBtn(saleData, (() =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                }), null, (isOwn) =>
                {
                    AndroidBackBthQuitGame();
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    if (isOwn)
                    {
                        gobjNewCuXiao.RefreshCuXiaoBtn();
                    }
                    CloseWindowCallBack?.Invoke();
                });
            }
        });
    }

    /// <summary>
    /// Same window as OnClickLimitLiBaoBtn, but called with true and with the chain's close
    /// callback.
    /// </summary>
    void AutoPopupLimitLiBaoWindow(Action CloseWindowCallBack)
    {
        m_jinxHomeUiRightBtn.PopupLimitLiBaoWindow(true, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            CloseWindowCallBack?.Invoke();
        });
    }

    void OnClickLimitLiBaoBtn()
    {
        m_jinxHomeUiRightBtn.PopupLimitLiBaoWindow(false, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        });
    }

    /// <summary>
    /// Builds the four popup rule sets that CheckHomePopup chooses from.
    /// </summary>
    void InitHomePopupControl()
    {
        GameToHome = new HomePopupControl_GameToHome();
        LoadToHome = new HomePopupControl_LoadToHome();
        HomeToHome = new HomePopupControl_HomeToHome();
        HuiZhangGuideToHome = new HomePopupControl_HuiZhangGuideToHome();
    }

    /// <summary>
    /// Picks the rule set for curPopupType, asks it for a window type and opens it. It returns true
    /// only when a window type other than None was chosen; an unknown type or an unbuilt set
    /// returns false.
    /// </summary>
    public bool CheckHomePopup(Action CloseWindowCallBack)
    {
        HomePopupControl tmpControl = curPopupType switch
        {
            HomePopupType.LoadToHome => LoadToHome,
            HomePopupType.GameToHome => GameToHome,
            HomePopupType.HomeToHome => HomeToHome,
            HomePopupType.HuiZhangGuideToHome => HuiZhangGuideToHome,
            _ => null,
        };

        if (tmpControl == null)
        {
            return false;
        }

        HomePopupWindowType result = tmpControl.CheckHomePopupType();
        PopupWindow(result, CloseWindowCallBack);
        return result != HomePopupWindowType.None;
    }

    /// <summary>
    /// Maps each window type to its opener and passes CloseWindowCallBack along. Types without a
    /// case, including None, open nothing.
    /// </summary>
    private void PopupWindow(HomePopupWindowType windowType, Action CloseWindowCallBack)
    {
        switch (windowType)
        {
            case HomePopupWindowType.CodeTQianDao: ShowCodeTQianDaoPage(CloseWindowCallBack); break;
            case HomePopupWindowType.GongGao:
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                GongGaoWindow.ShowGongGao(() =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    AndroidBackBthQuitGame();
                    CloseWindowCallBack?.Invoke();
                }); break;
            case HomePopupWindowType.PlayerBackSign: RealShowPlayerBackSignWindow(CloseWindowCallBack); break;
            // The 2025 New Year slot opens the weapon page once the main sale has been bought, and
            // the main sale before that.
            case HomePopupWindowType.NewYearSale2025:
                if(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetChunJieSaleIsBuy())
                {
                    RealShowChunJieWeaponSalePage(CloseWindowCallBack);
                }
                else
                {
                    RealShowChunJieSalePage(CloseWindowCallBack);
                }
                break;
            case HomePopupWindowType.HuGanSale: ShowHuGanXianShiSale(CloseWindowCallBack); break;
            case HomePopupWindowType.AlphaSale: ShowAlphaXianShiSale(CloseWindowCallBack); break;
            case HomePopupWindowType.LimitSale: AutoPopupLimitLiBaoWindow(CloseWindowCallBack); break;
            case HomePopupWindowType.HolidayLimitSale: AutoPopupHolidayLimitLiBaoWindow(CloseWindowCallBack); break;
            case HomePopupWindowType.NinjaSign: RealShowNewSignWindow(CloseWindowCallBack); break;
            case HomePopupWindowType.AdCoinSign: ShowNewbieAdCoinWindow(CloseWindowCallBack); break;
            case HomePopupWindowType.FreeCoinByDesigner:
                JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponFreeCoinWindows(WeaponFreeCoinWindowsTravel, CloseWindowCallBack);
                break;
            case HomePopupWindowType.TTGaoQian: ShowTapGaoQianWindow(CloseWindowCallBack); break;
            case HomePopupWindowType.FreeCoin: ShowFreeCoinWindow(false, CloseWindowCallBack); break;
            case HomePopupWindowType.HaoPing: ShowHaoPingWindow(CloseWindowCallBack); break;
            case HomePopupWindowType.YouJian: PostMessage(CloseWindowCallBack); break;
        }
    }

    /// <summary>
    /// Resource path shared by IniteEventSystem and ReturnToShowEvent.
    /// </summary>
    const string EventSystemLuJin = "UI/Event/Event";
    GameObject EventSystem;
    /// <summary>
    /// Loads the event prefab under curEventPaPa, resets its position and scale, and keeps it in
    /// EventSystem before asking for the list page.
    /// </summary>
    public void IniteEventSystem()
    {
        ResourceManager.LoadPrefab(EventSystemLuJin, (gameobj) =>
        {
            gameobj.transform.localPosition = Vector3.zero;
            gameobj.transform.localScale = Vector3.one;
            EventSystem = gameobj;
            IniteEventList();
        },
        curEventPaPa.transform);
    }
    [SerializeField]
    GameObject curEventPaPa;


    /// <summary>
    /// Stops any run still waiting, so repeated loads post only once.
    /// </summary>
    void IniteEventList()
    {
        StopCoroutine("DelayIniteEvnetList");
        StartCoroutine("DelayIniteEvnetList");
    }

    /// <summary>
    /// Posts at the end of the current frame, not straight away.
    /// </summary>
    IEnumerator DelayIniteEvnetList()
    {
        yield return new WaitForEndOfFrame();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HOME_TO_EVENT_LIST_PAGE);
    }

    /// <summary>
    /// Same load as IniteEventSystem, but it then asks for the event rank page.
    /// </summary>
    void ReturnToShowEvent()
    {
        ResourceManager.LoadPrefab(EventSystemLuJin, (gameobj) =>
        {
            gameobj.transform.localPosition = Vector3.zero;
            gameobj.transform.localScale = Vector3.one;
            EventSystem = gameobj;
            IniteEventRankList();
        },
        curEventPaPa.transform);
    }

    void IniteEventRankList()
    {
        StopCoroutine("DelayIniteEventRankList");
        StartCoroutine("DelayIniteEventRankList");
    }

    IEnumerator DelayIniteEventRankList()
    {
        yield return new WaitForEndOfFrame();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.RETURN_TO_SHOW_EVENT_RANK_PAGE);
    }

    /// <summary>
    /// Has to follow IniteEventSystem or ReturnToShowEvent, which set EventSystem. It deactivates
    /// and detaches the object before destroying it.
    /// </summary>
    public void DestroyEventSystem()
    {
        var Obj = EventSystem;
        Obj.gameObject.SetActive(false);
        Obj.transform.parent = null;
        UnityEngine.Object.Destroy(Obj);
        EventSystem = null;
    }

    /// <summary>
    /// The show callback hides the player model; the close callback resets the back button and
    /// refreshes the player.
    /// </summary>
    void ShowDouYinFuLiWindow()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowDouYinFuLiWindow(() =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            AndroidBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        });
    }

    /// <summary>
    /// Records the GoRole guide step and posts ShowNewZBToWeapon.
    /// </summary>
    private void ShowRolePage()
    {
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoRole");
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowNewZBToWeapon);


    }

    #region 美妆礼包
    /// <summary>
    /// Spinner, player model hiding, refresh and back button reset follow the same pattern as the
    /// other sale pages.
    /// </summary>
    async void ShowMakeUpSalePage()
    {
        JinxCommonPopup.JuhuaShow();
        var makeupPopWin=await ViewBaseEx.AddChildEx<MakeUpSaleManager>(SaleWinPaPa, "UI/MakeUpSale/##MakeUpSalePage");
        makeupPopWin.ShowWindow(() =>
        {
            JinxCommonPopup.JuhuaHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
        });
    }

    #endregion

    /// <summary>
    /// On close it also rechecks the right buttons.
    /// </summary>
    async void ShowSpeicalOldSalePage()
    {
        JinxCommonPopup.JuhuaShow();
        var specialUI = await ViewBaseEx.AddChildEx<OldLimitSalePage>(SaleWinPaPa, "UI/HomeLimitSale/HomeOldLimitSalePage");
        specialUI.ShowWindow(() =>
        {
            JinxCommonPopup.JuhuaHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
        });
    }

    /// <summary>
    /// Opens the base sale page with the same show and close handling as ShowSpeicalOldSalePage.
    /// </summary>
    async void ShowBaseSalePage(JinxMarketHolidaySaleData SaleData)
    {
        JinxCommonPopup.JuhuaShow();
        var baseUI = await ViewBaseEx.AddChildEx<BaseLimitSalePage>(SaleWinPaPa, "UI/HomeLimitSale/HomeBaseLimitSalePage");
        baseUI.ShowWindow(() =>
        {
            JinxCommonPopup.JuhuaHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
        });
    }

    #region 新春活动礼包

    void ShowChunJieSalePage()
    {
        RealShowChunJieSalePage(null);
    }

    /// <summary>
    /// Its close action refreshes the player, resets the back button, rechecks the right buttons
    /// and promotion list, then continues closeWindowCallback.
    /// </summary>
    void RealShowChunJieSalePage(System.Action closeWindowCallback)
    {
        StartShowChunJieSalePage(() =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, null, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
            gobjNewCuXiao.RefreshCuXiaoBtn();
            closeWindowCallback?.Invoke();
        });
    }

    /// <summary>
    /// A SaleId ending in "Weapon" opens the weapon page; any other id, or none, opens the main New
    /// Year sale.
    /// </summary>
    public void NotifShowChunJieSalePage(Notification data)
    {
        var daiKaData = data.data;
        daiKaData.TryGetValueEx("SaleId", out string saleId);
        daiKaData.TryGetValueEx("OnShowSaleWindow", out Action OnShowSaleWindow);
        daiKaData.TryGetValueEx("OnCloseChestUI", out Action OnCloseChestUI);
        daiKaData.TryGetValueEx("OnCloseWindow", out Action OnCloseWindow);
        if(saleId != null && saleId.EndsWith("Weapon"))
        {
            StartShowChunJieWeaponSalePage(OnShowSaleWindow, OnCloseChestUI, OnCloseWindow);
        }
        else
        {
            StartShowChunJieSalePage(OnShowSaleWindow, OnCloseChestUI, OnCloseWindow);
        }
    }

    /// <summary>
    /// After loading, hides the spinner, runs OnShowSaleWindow, clears the sale red dot and opens
    /// the window with both callbacks.
    /// </summary>
    async void StartShowChunJieSalePage(Action OnShowSaleWindow, Action onCloseChestUI, Action OnCloseWindow)
    {
        JinxCommonPopup.JuhuaShow();
        var chunJieSale = await ViewBaseEx.AddChildEx<ChunJieSaleManager>(SaleWinPaPa, "UI/HomeLimitSale/HomeLimitSale_2025NewYeargroup");
        JinxCommonPopup.JuhuaHide();
        OnShowSaleWindow?.Invoke();
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowChunJieSaleRedPoint(false);
        chunJieSale.ShowWindow(OnCloseWindow, onCloseChestUI);
    }
    #endregion

    #region 春节武器皮肤赠送礼包

    void ShowChunJieWeaponSalePage()
    {
        RealShowChunJieWeaponSalePage(null);
    }

    void RealShowChunJieWeaponSalePage(System.Action closeWindowCallback)
    {
        StartShowChunJieWeaponSalePage(() =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, null, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
            closeWindowCallback?.Invoke();
        });
    }

    /// <summary>
    /// Same as StartShowChunJieSalePage for the weapon page, and it clears the weapon sale red dot.
    /// </summary>
    async void StartShowChunJieWeaponSalePage(Action OnShowSaleWindow, Action onCloseChestUI, Action OnCloseWindow)
    {
        JinxCommonPopup.JuhuaShow();
        var chunJieSale = await ViewBaseEx.AddChildEx<ChunJieWeaponSaleManager>(SaleWinPaPa, "UI/HomeLimitSale/HomeLimitSale_MaiChong");
        JinxCommonPopup.JuhuaHide();
        OnShowSaleWindow?.Invoke();
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowChunJieWeaponSaleRedPoint(false);
        chunJieSale.ShowWindow(OnCloseWindow, onCloseChestUI);
    }
    #endregion


    #region 超级限时自选宝箱
    /// <summary>
    /// The show callback hides the spinner and the player model; closing rechecks the right
    /// buttons.
    /// </summary>
    void ShowWeaponOptionalSaleWindow()
    {
        WeaponOptionalSaleWindow.ShowWindow(HomeWinPaPa, () =>
        {
            JinxCommonPopup.JuhuaHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
        });
    }
    #endregion //超级限时自选宝箱

    void ShowPlayerBackSignWindow()
    {
        RealShowPlayerBackSignWindow(null);
    }

    /// <summary>
    /// The close action also continues closeWindowCallback, so the popup chain can move on.
    /// </summary>
    void RealShowPlayerBackSignWindow(Action closeWindowCallback)
    {
        UserReturnSignWindow.ShowWindow(HomeWinPaPa, () =>
        {
            JinxCommonPopup.JuhuaHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            AndroidBackBthQuitGame();
            m_jinxHomeUiRightBtn.CheckRightBtnShow();
            closeWindowCallback?.Invoke();
        });
    }
    void ShowChunJieQianDaoPage()
    {
        ShowChunJieQianDaoPage(null);
    }
    /// <summary>
    /// Loaded at z -5000. Its close action resets the back button, refreshes the player, continues
    /// onCloseWindow and rechecks the right buttons.
    /// </summary>
    void ShowChunJieQianDaoPage(Action onCloseWindow)
    {
        ViewBaseEx.AddChildEx<ChunJieQianDaoManager>(HomeWinPaPa, "UI/新春套装签到", (window) =>
        {
            window.transform.localPosition = new Vector3(0, 0, -5000);
            window.ShowWindow(() =>
            {
                AndroidBackBthQuitGame();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                onCloseWindow?.Invoke();
                m_jinxHomeUiRightBtn.CheckRightBtnShow();
            });
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, false);
    }
    void ShowCodeTQianDaoPage()
    {
        ShowCodeTQianDaoPage(null);
    }
    /// <summary>
    /// Same layout and close handling as the ChunJie sign-in page, for the CodeT sign-in page.
    /// </summary>
    void ShowCodeTQianDaoPage(Action onCloseWindow)
    {
        ViewBaseEx.AddChildEx<CodeTQianDaoManager>(HomeWinPaPa, "UI/CodeT签到", (window) =>
        {
            window.transform.localPosition = new Vector3(0, 0, -5000);
            window.ShowWindow(() =>
            {
                AndroidBackBthQuitGame();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                onCloseWindow?.Invoke();
                m_jinxHomeUiRightBtn.CheckRightBtnShow();
            });
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        }, false);
    }

    #endregion
}
