/*
 * Acts as the game's central service locator: one Unity component, kept alive across scene loads,
 * hands out game services and data managers through Get methods. SharedJinxServiceFactory builds
 * the hosting GameObject on first use and runs Init, which starts the audio services and creates
 * several config and data services ahead of time. Most getters build their object on first
 * request, often run a setup call on it, and cache it in a private field, so later calls get the
 * same instance until the factory is destroyed. Others forward a static instance held by the
 * service type. The activity getters near the end return the same cached activity managers behind
 * narrower interfaces.
 */
using BrireRel;
using System.Collections.Generic;
using JinxServiceImpl;
using UnityEngine;

/// <summary>
/// The shown code creates this component only through SharedJinxServiceFactory. An instance added
/// any other way would not run Init, because Init is a private method that Unity does not call by
/// itself, and it would not be the instance the static accessor returns.
/// </summary>
public class JinxServiceFactory : MonoBehaviour
{
    /// <summary>
    /// Picks which LevelMapDataService implementation GetLevelMapDataService builds. It only
    /// matters before that getter's first call, because the result is cached and the flag is not
    /// checked again once the field is filled.
    /// </summary>
    private bool isUsedByteData = true;
    private IJinxUserService jinxUserServiceInstance;

    private LevelManager levelManager;
    private LevelMapSelector levelMapSelector;
    private LevelMapConfiguration levelMapConfiguration;
    private ITimeService timeServiceInstance;
    private FeverLevelManager feverLevelManager;
    /// <summary>
    /// Read-only with a fixed value of true. Unlike the public fields around it, it cannot be set
    /// by assignment, and Unity does not serialize properties, so the Inspector cannot change it
    /// either.
    /// </summary>
    public bool isCheckVersion
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Public fields like this one are serialized by Unity, so a value set on a scene or prefab
    /// copy would override the initializer. The instance built at runtime by AddComponent starts
    /// with the initializers written here.
    /// </summary>
    public bool isDownLoadAsset;
    //这次的地图是否真实关卡
    private bool isCreateRealRoad;
    public bool testEventPartical;
    public bool isSkipYinsi;
    public bool isGuideIntroduction = true;//是否走新引导 简版 true新 false老
    public bool useNewLevelMapRule = true;//true--新规则  false---老规则
    #region 新手引导总模板
    public int GuideModel = 1; //1 新手引导 2表示按照狂暴为关卡分界线
    public int LevelGuideFeverLevel = 6;
    public bool isTestLaterFever;
    public bool isSkipLimitBattleTime;
    public bool isTestGoldCity;
    /// <summary>
    /// Fixed-value getter that returns false; it has no backing field and cannot be assigned.
    /// </summary>
    public bool isTestFirstGoldCity { get { return false; } }
#endregion

#region 抽卡福利 和 商店 配置
    public string testSuitSalePrice = "price_high";
    public string testWeaponSalePrice = "fire_30";
#endregion

#region 异常机制
    /// <summary>
    /// Stored as text rather than as a number, so any code that compares it numerically has to
    /// parse it first.
    /// </summary>
    public string testNeedHaveFeverGuideLevel = "0";
#endregion

#region 临时生成一次的数据处理逻辑
    /// <summary>
    /// These two flags are static, so they do not belong to one factory instance. They keep their
    /// values across DestoryServiceFactory and a later rebuild through SharedJinxServiceFactory.
    /// </summary>
    public static bool isOldGuide = false; //老版动态引导
    public static bool isNoFeverEasyMode = false;//true,关闭易模式
    #region 狂暴等级
    /// <summary>
    /// The name is chosen from isTestLaterFever on each read. With the flag false, as it is by
    /// default, the result is "lv_preLevel_fever_2"; setting the flag true switches it to
    /// "lv_preLevel_fever_3".
    /// </summary>
    public string feverlevelName
    {
        get
        {
            if (!isTestLaterFever)
            {
                return "lv_preLevel_fever_2";
            }
            else
            {
                return "lv_preLevel_fever_3";
            }
        }
    }
    #endregion
#endregion

#region 最高货币
    /// <summary>
    /// These are const, so the compiler copies their values into every caller at compile time.
    /// Changing one means rebuilding the code that reads it.
    /// </summary>
    public const int CurMaxGong = 17;
    public const int CurMaxTrav = 300;
    public const int CurMaxFen = 800000000;

    #endregion
    /// <summary>
    /// Serves as the presence test for the shared factory. Unity's overloaded truth test treats
    /// both null and a destroyed GameObject as false, so either state makes the next
    /// SharedJinxServiceFactory call build a new host.
    /// </summary>
    private static GameObject _gobj;
    /// <summary>
    /// Returned without a check of its own, so it only refers to a live factory while _gobj is
    /// alive.
    /// </summary>
    private static JinxServiceFactory _jinxServiceFactory;
    public static JinxServiceFactory SharedJinxServiceFactory()
    {
        // First call: _gobj is null, so a host object is created, the component is attached and
        // initialised, and then returned. Later calls skip the block and return the stored
        // component.
        if (!_gobj)
        {
            _gobj = new GameObject("Default JinxServiceFactory");
            _jinxServiceFactory = _gobj.AddComponent<JinxServiceFactory>();
            // Keeps the host alive across scene loads, so every cached service below survives a
            // scene change.
            DontDestroyOnLoad(_gobj);
            // Both static fields are set before Init runs. If code reached from Init calls
            // SharedJinxServiceFactory, it finds _gobj already set and gets this same instance
            // instead of building a second host.
            _jinxServiceFactory.Init();
        }
        return _jinxServiceFactory;
    }


    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame. Clearing _gobj right away makes the
    /// next SharedJinxServiceFactory call build a fresh factory whose caches are all empty. The
    /// static flags are left unchanged.
    /// </summary>
    public void DestoryServiceFactory()
    {
        Destroy(this.gameObject);
        _gobj = null;
    }

    /// <summary>
    /// Runs once per factory, from SharedJinxServiceFactory. It brings up audio first, then creates
    /// the local game data and the static config services, then calls several getters ahead of
    /// time.
    /// </summary>
    void Init()
    {
        // Order kept here: the audio config is initialised, then reset, and only after both steps
        // are the audio sources prepared.
        GetCurAudioConfig().InitService();
        GetCurAudioConfig().ResetService();
        GetAudioService().IniteAudioSources();
        // Called for its effect of creating the shared local game data. The return value is not
        // kept; GetGameDataLocal fetches it again when asked.
        GameDataLocalImpl.SharedGameDataLocal();
        SXSuiPianConfigService.Inite();
        ShengXingConfigService.Inite();
        JXDGConfigDataService.ShareSingleTon.InitService();
        // These getter calls are made only to build and initialise their services now. That fills
        // the cache fields, so the first request during play finds them ready and does not run
        // their setup again.
        GetThiefMonsterInfoService();
        GetMagicMonsterInfoService();
        GetShiChuanConfigService();
        GetCurGongChangHuodong();

    }
    public bool GetIsCreateRealRoad()
    {
        return isCreateRealRoad;
    }
    /// <summary>
    /// 获取音乐播放服务
    /// </summary>
    /// <returns></returns>
    public AudioService GetAudioService()
    {
        // Nothing is cached in this class; each call reads the static instance again.
        return AudioManager.ShareSingleTon;
    }
    public JinxAudioConfigService GetCurAudioConfig()
    {
        return JinxAudioConfigService.ShareSingleTon;
    }
    /// <summary>
    /// 获取关卡管理器
    /// </summary>
    /// <returns></returns>
    public LevelManager GetLevelManager()
    {
        // Lazy creation: the first call builds the implementation and stores it, and later calls
        // return that same object until the factory is destroyed. The other instance-field getters
        // below follow the same null-check-and-cache shape.
        if (levelManager == null)
        {
            levelManager = new LevelManagerImpl();
        }
        return levelManager;
    }
    /// <summary>
    /// 获取狂暴关卡管理器
    /// </summary>
    /// <returns></returns>
    public FeverLevelManager GetFeverLevelManager()
    {
        if (feverLevelManager == null)
        {
            feverLevelManager = new FeverLevelManagerImpl();
        }
        return feverLevelManager;
    }
    
    /// <summary>
    /// 获取关卡地图选择器
    /// </summary>
    /// <returns></returns>
    public LevelMapSelector GetLevelMapSelector()
    {
        if (levelMapSelector == null)
        {
            levelMapSelector = new LevelMapSelectorImpl();
        }
        return levelMapSelector;
    }
   
    /// <summary>
    /// 获取关卡地图配置器
    /// </summary>
    /// <returns></returns>
    public LevelMapConfiguration GetLevelMapConfiguration()
    {
        if (levelMapConfiguration == null)
        {
            levelMapConfiguration = new LevelMapConfigurationImpl();
        }
        return levelMapConfiguration;
    }

    LevelMapDataService levelDataService;
    /// <summary>
    /// 获取关卡地图配置器
    /// </summary>
    /// <returns></returns>
    public LevelMapDataService GetLevelMapDataService()
    {
        // The flag is read on every call, but the service is created only when the field is still
        // null. So whichever branch runs first decides the implementation for the rest of this
        // factory's life.
        if (!isUsedByteData)
        {
            if (levelDataService == null)
            {
                //由于存在EX特殊关卡地图 所以我们读取关卡地图的时候 重新创建关卡以确保从服务器加载数据
                //由于配置级别降了 所以能力们提前加载到静态 使用单例
                levelDataService = SceneLevelDataImpl.ShareSceneLevelDataImpl;
            }
        }
        else
        {
            if (levelDataService == null)
            {
                // With isUsedByteData at its initial value true, the first call lands here and
                // builds the bytes-backed implementation. Every later call returns that cached
                // object.
                levelDataService = new BytesLevelDataImpl();

            }

        }


        //发现获取关卡地图配置数据几乎再关卡里使用多次  重新创建对性能有影响所以改成每次创建都去不重复创建去使用缓存
        return levelDataService;
    }
    /// <summary>
    /// 获取用户服务数据
    /// </summary>
    public IJinxUserService GetJinxUserService()
    {
        if (jinxUserServiceInstance == null)
        {
            jinxUserServiceInstance = new JinxUserService();
        }
        return jinxUserServiceInstance;
    }

    INewbieGuideService newbieGuideServiceInstance;
    /// <summary>
    /// 获取新手引导管理服务
    /// </summary>
    /// <returns></returns>
    public INewbieGuideService GetNewbieGuideService()
    {
        if (newbieGuideServiceInstance == null)
        {
            newbieGuideServiceInstance = new NewbieGuideService();
            // A fresh InitializeGuideServiceData is made only to supply guideDatas for the
            // one-time setup call below; it is not kept afterwards.
            InitializeGuideServiceData tempData = new InitializeGuideServiceData();
            IList<string> newGuideRandomIds = new List<string>();
            // Setup runs inside the null check, so guide data is loaded once per factory. The
            // second argument is a new, empty list of ids.
            newbieGuideServiceInstance.InitializeGuide(tempData.guideDatas, newGuideRandomIds);
        }
        return newbieGuideServiceInstance;
    }
    GameStatisticsService gameStatisticsServiceInstance;
    /// <summary>
    /// 获取游戏数据统计服务
    /// </summary>
    /// <returns></returns>
    public GameStatisticsService GetGameStatisticsService()
    {
        if (gameStatisticsServiceInstance == null)
        {
            gameStatisticsServiceInstance = new GameStatisticsServiceImpl();
            // InitParameter runs once, right after construction and before the instance is first
            // handed out.
            gameStatisticsServiceInstance.InitParameter();
        }
        return gameStatisticsServiceInstance;
    }

    public GameDataLocal GetGameDataLocal()
    {
        // Returns the same shared local data object that Init already created; nothing is stored
        // in this class.
        return GameDataLocalImpl.SharedGameDataLocal();
    }

    /// <summary>
    /// 获取下载服务
    /// </summary>
    /// <returns></returns>
    public DownLoadServer GetDownLoadServer()
    {
        // Forwards the static GetInstance result each time without caching it.
        return DownLoadServer.GetInstance();
    }

    public IMyButtonStrategyService GetButtonStrategyService() {
        return MyButtonStrategyService.SharedButtonStrategyService;
    }
    MagicMonsterInfoService magicMonsterInfoService;
    /// <summary>
    /// 获取魔法师信息服务
    /// </summary>
    /// <returns></returns>
    public MagicMonsterInfoService GetMagicMonsterInfoService()
    {
        if (magicMonsterInfoService == null)
        {
            magicMonsterInfoService = new MagicMonsterInfoServiceImpl();
            // Normally already built during Init, so callers later in the game get the cached
            // instance and InitMagicMonsterInfo is not run again.
            magicMonsterInfoService.InitMagicMonsterInfo();
        }
        return magicMonsterInfoService;
    }

    ThiefMonsterInfoService thiefMonsterInfoService;
    /// <summary>
    /// 获取小偷信息服务
    /// </summary>
    /// <returns></returns>
    public ThiefMonsterInfoService GetThiefMonsterInfoService()
    {
        if (thiefMonsterInfoService == null)
        {
            thiefMonsterInfoService = new ThiefMonsterInfoServiceImpl();
            // Like the magic monster service, this one is built during Init. InitThiefMonsterInfo
            // runs exactly once per factory.
            thiefMonsterInfoService.InitThiefMonsterInfo();
        }
        return thiefMonsterInfoService;
    }

    /// <summary>
    /// 获取玩家信息
    /// </summary>
    /// <returns></returns>
    public JinxUserInfoService GetJinxUserInfoService()
    {
        return JinxUserInfoServiceImpl.SharedJinxUserInfoService;
    }

    /// <summary>
    /// 获取事件相关信息
    /// </summary>
    /// <returns></returns>
    public JinxEventService GetJinxEventService()
    {
        return JinxEventServiceImpl.SharedJinxEventService;
    }

    JinxToolService jinxToolService;
    /// <summary>
    /// 获取道具服务
    /// </summary>
    /// <returns></returns>
    public JinxToolService GetToolService()
    {
        if (jinxToolService == null)
        {
            jinxToolService = new JinxToolServiceImpl();
        }
        return jinxToolService;
    }

    /// <summary>
    /// 获取游戏数据信息
    /// </summary>
    public QuaviRiaDataService GetQuaviRiaDataService()
    {
        return QuaviRiaDataServiceImpl.SharedGameDataService;
    }
    /// <summary>
    /// 获取奖励信息
    /// </summary>
    public JinxRewardService GetJinxRewardService()
    {
        return JinxRewardServiceImpl.SharedJinxRewardService;
    }

    ISkillService skillServerInstance;
    /// <summary>
    /// 技能服务
    /// </summary>
    public ISkillService GetSkillService()
    {
        if (skillServerInstance == null)
        {
            skillServerInstance = new SkillService();
            // Both list loaders are invoked once, on creation, before the instance is returned.
            // Any values they return are not kept here.
            skillServerInstance.GetAllSkillList();
            skillServerInstance.GetAllBuffList();
        }
        return skillServerInstance;
    }

    JinxPlayerService jinxPlayerService;
    /// <summary>
    /// 获取玩家服务
    /// </summary>
    /// <returns></returns>
    public JinxPlayerService GetJinxPlayerService()
    {
        if (jinxPlayerService == null)
        {
            jinxPlayerService = new JinxPlayerServiceImpl();
        }
        return jinxPlayerService;
    }

    /// <summary>
    /// 时间相关服务
    /// </summary>
    /// <returns></returns>
    public ITimeService GetTimeService()
    {
        if (timeServiceInstance == null)
        {
            timeServiceInstance = new TimeService();
        }
        return timeServiceInstance;
    }

    JinxSignInService jinxSignInService;
    /// <summary>
    /// 获取签到服务
    /// </summary>
    /// <returns></returns>
    public JinxSignInService GetJinxSignInService()
    {
        if (jinxSignInService == null)
        {
            jinxSignInService = new JinxSignInServiceImpl();
           // Sign-in prizes are loaded only when the service is first created. A later change to
           // the prize data is not reloaded while this factory lives.
           jinxSignInService.LoadSignInPrize();
        }
        return jinxSignInService;
    }

    RoleService roleService;
    /// <summary>
    /// 获取角色服务
    /// </summary>
    /// <returns></returns>
    public RoleService GetJinxRoleService()
    {
        if (roleService == null)
        {
            roleService = new JinxRoleServiceImpl();
            // Setup runs inside the null check, so InitService is called once for each RoleService
            // this factory builds.
            roleService.InitService();
        }
        return roleService;
    }

    UnlockFunctionService functionOpenService;
    /// <summary>
    ///  获取功能开放服务
    /// </summary>
    /// <returns></returns>
    public UnlockFunctionService GetFunctionOpenService() {
        if (functionOpenService == null) {
            functionOpenService = new UnlockFunctionImpl();
            // IniteData is called once at creation, not on each request.
            functionOpenService.IniteData();
        }
        return functionOpenService;
    }
    JinxCharacterService jinxCharacterData;
    /// <summary>
    ///  获取角色服务
    /// </summary>
    /// <returns></returns>
    public JinxCharacterService GetJinxCharacterData() {
        if (jinxCharacterData == null) {
            jinxCharacterData = new JinxCharacterServiceImpl();
            jinxCharacterData.InitCharacterData();
        }
        return jinxCharacterData;
    }

    /// <summary>
    ///  获取消息服务
    /// </summary>
    /// <returns></returns>
    public JinxMessageService GetJinxMessageService() {
        return JinxMessageServiceImpl.SharedJinxMessageService;
    }

    /// <summary>
    /// This cache and its getter use the concrete implementation type, not an interface, so callers
    /// depend on that class directly.
    /// </summary>
    BlindBoxServiceImpl blindBoxService;
    /// <summary>
    ///  獲取盲盒服務
    /// </summary>
    /// <returns></returns>
    public BlindBoxServiceImpl GetBlindBoxService() {
        if (blindBoxService == null) {
            blindBoxService = new BlindBoxServiceImpl();
            blindBoxService.InitBlindBoxService();
        }
        return blindBoxService;
    }

    public JinxCommonPopup GetCommonPopup() {
        // Hands back whatever the popup type's static instance field holds at the moment of the
        // call. Nothing is created or cached here.
        return JinxCommonPopup.jinxCommonPopupInstance;
    }

    public chestPlayingUIManager GetChestPlayingUIManager() {
        // Same pattern as the popup getter: reads the UI manager's static instance field on each
        // call.
        return chestPlayingUIManager.chestPlayingUIManagerInstance;
    }

    HeiDongDataManager heiDongDataManager;
    /// <summary>
    /// 获取黑洞数据
    /// </summary>
    /// <returns></returns>
    public HeiDongDataManager GetHeiDongDataManager() {
        if (heiDongDataManager == null) {
            heiDongDataManager = new HeiDongDataManager();
            heiDongDataManager.InitHeiDongDataManager();
        }
        return heiDongDataManager;
    }

    AdvertisingCollectionServiceImpl advertisingCollectionService;
    /// <summary>
    /// 获取广告服务
    /// </summary>
    /// <returns></returns>
    public AdvertisingCollectionServiceImpl GetAdvertisingCollectionService()
    {
        if (advertisingCollectionService == null) {
            advertisingCollectionService = new AdvertisingCollectionServiceImpl();
        }
        return advertisingCollectionService;
    }


    /// <summary>
    /// 获取礼包服务数据
    /// </summary>
    /// <returns></returns>
    public JinxMarketSuitPageLiBaoConfigService GetJinxLiBaoService() {
        // Static instance forwarded without caching, so it is not cleared by
        // DestoryServiceFactory.
        return JinxMarketSuitPageLiBaoConfigService.ShareSingleTon;
    }
    JinxLiBaoSaveDataService LiBaoSaveDataService;
    /// <summary>
    /// 获取礼包存储服务
    /// </summary>
    /// <returns></returns>
    public JinxLiBaoSaveDataService GetJinxLiBaoSaveDataService() {
        if (LiBaoSaveDataService == null) {
            LiBaoSaveDataService = new JinxLiBaoSaveDataService();
        }
        return LiBaoSaveDataService;
    }

    QiaoYeBiManager curQiaoGeBiManager;
    /// <summary>
    /// 获取悄悄币数据
    /// </summary>
    /// <returns></returns>
    public QiaoYeBiManager GetCurQiaoGeBiManager() {
        if (curQiaoGeBiManager == null) {
            curQiaoGeBiManager = new QiaoYeBiManager();
        }
        return curQiaoGeBiManager;
    }
    /// <summary>
    /// 获取武器海报礼包服务数据
    /// </summary>
    /// <returns></returns>
    public JinxMarketWeaponPageLiBaoConfigService GetMarketWeaponPageLiBaoService() {
        return JinxMarketWeaponPageLiBaoConfigService.ShareSingleTon;
    }

    public ShiChuanConfigService GetShiChuanConfigService() {
        // Also called from Init; it returns the type's static instance, so calling it has no
        // caching effect in this class.
        return ShiChuanConfigService.ShareSingleTon;
    }
    
    ShiChuanDataService CurShiChuanDataService;
    public ShiChuanDataService GetShiChuanDataService() {
        if (CurShiChuanDataService == null) {
            CurShiChuanDataService = new ShiChuanDataService();
        }
        return CurShiChuanDataService;
    }

    SSQDManager mThirtyDaysSignManager;
    public SSQDManager GetThirtyDaysSignManager() {
        if (mThirtyDaysSignManager == null) {
            mThirtyDaysSignManager = new SSQDManager();
        }
        return mThirtyDaysSignManager;
    }

    EquipQDManager mEquipSignManager;
    public EquipQDManager GetEquipSignManager() {
        if (mEquipSignManager == null) {
            mEquipSignManager = new EquipQDManager();
        }
        return mEquipSignManager;
    }

    UserIconDataManager userIconDataService;
    public UserIconDataManager GetUserIconDataService() {
        if (userIconDataService == null) {
            userIconDataService = new UserIconDataManager();
            userIconDataService.InitService();
        }
        return userIconDataService;
    }

    ShengXingSJService _shengXingSJService;
    public ShengXingSJService GetShengXingService() {
        if (_shengXingSJService == null) {
            _shengXingSJService = new ShengXingSJService();
        }
        return _shengXingSJService;
    }

    FenJieSJService _fenJieSJService;
    public FenJieSJService GetFenJieSJService() {
        if (_fenJieSJService == null) {
            _fenJieSJService = new FenJieSJService();
            _fenJieSJService.OnInitService();
        }
        return _fenJieSJService;
    }

    SunnyHaoService _sunnyHaoService;
    public SunnyHaoService GetSunnyHaoService() {
        if (_sunnyHaoService == null) {
            _sunnyHaoService = new SunnyHaoService();
        }
        return _sunnyHaoService;
    }

    SXSuiPianSJService _sxSuiPianSJService;
    public SXSuiPianSJService GetSXSuiPianSJService() {
        if (_sxSuiPianSJService == null) {
            _sxSuiPianSJService = new SXSuiPianSJService();
            // Separate from the static SXSuiPianConfigService.Inite call in Init: this instance
            // gets its own Inite the first time it is requested.
            _sxSuiPianSJService.Inite();
        }
        return _sxSuiPianSJService;
    }

    ShanZhiManager shanZhiManager;
    public ShanZhiManager GetShanZhiDataService() {
        if (shanZhiManager == null) {
            shanZhiManager = new ShanZhiManager();
            shanZhiManager.InitService();
        }
        return shanZhiManager;
    }
    ZuoLuoManager zuoLuoDataService;
    public ZuoLuoManager GetZuoLuoDataService() {
        if (zuoLuoDataService == null) {
            zuoLuoDataService = new ZuoLuoManager();
            zuoLuoDataService.InitService();
        }
        return zuoLuoDataService;
    }

    HuoBiDataService huoBiDataService;
    public HuoBiDataService GetHuoBiDataService() {
        if (huoBiDataService == null) {
            huoBiDataService = new HuoBiDataService();
            // Setup runs once for each HuoBiDataService this factory builds; a rebuilt factory
            // creates and initialises a new one.
            huoBiDataService.InitHuoBiDataService();
        }
        return huoBiDataService;
    }

    HuoBiSaleConfigService huoBiSaleConfigService;
    public HuoBiSaleConfigService GetHuoBiSaleConfigService() {
        if (huoBiSaleConfigService == null)
        {
            huoBiSaleConfigService = new HuoBiSaleConfigService();
            huoBiSaleConfigService.OnInitService();
        }
        return huoBiSaleConfigService;
    }

    NurseShopDataService nurseShopDataService;
    public NurseShopDataService GetNurseShopDataService() {
        if (nurseShopDataService == null) {
            nurseShopDataService = new NurseShopDataService();
        }
        return nurseShopDataService;
    }
    LeiLiAllDataManager _leiLiDataManager;
    public LeiLiAllDataManager GetLeiLiDataManager() {
        if (_leiLiDataManager == null) {
            _leiLiDataManager = new LeiLiAllDataManager();
            // InitService runs once, at creation time, inside the null check.
            _leiLiDataManager.InitService();

        }
        return _leiLiDataManager;
    }

    RenWuJianTingManager curRenWuJianTingManager;
    public RenWuJianTingManager GetCurRenWuJianTingManager() {
        if (curRenWuJianTingManager == null) {
            curRenWuJianTingManager = new RenWuJianTingManager();
        }
        return curRenWuJianTingManager;
    }

    ChengJiuDataService CurChengJiuService;
    public ChengJiuDataService GetCurChengJiuService() {
        if (CurChengJiuService == null)
        {
            CurChengJiuService = new ChengJiuDataService();
        }
        return CurChengJiuService;
    }
    PandaSaleDataManager pandaSaleDataManager;
    public PandaSaleDataManager GetPandaSaleDataManager() {
        if (pandaSaleDataManager == null) {
            pandaSaleDataManager = new PandaSaleDataManager();
        }
        return pandaSaleDataManager;
    }
    FenChenDataManager fenChenDataManager;
    public FenChenDataManager GetFenChenDataManager() {
        if (fenChenDataManager == null) {
            fenChenDataManager = new FenChenDataManager();
            // The setup method called here is InitDuiHuanDataManager, run once when the manager is
            // first created.
            fenChenDataManager.InitDuiHuanDataManager();
        }
        return fenChenDataManager;
    }

    YueKaDataManager yueKaDataManager;

    public YueKaDataManager GetYueKaDataManager() {
        if (yueKaDataManager == null) {
            yueKaDataManager = new YueKaDataManager();
            yueKaDataManager.InitManager();
        }
        return yueKaDataManager;
    }

    JinxDailyTaskServiceImpl _jinxDailyTaskService;
    public JinxDailyTaskServiceImpl GetJinxDailyTaskService() {
        if (_jinxDailyTaskService == null) {
            _jinxDailyTaskService = new JinxDailyTaskServiceImpl();
            _jinxDailyTaskService.InitDailyTaskService();
        }
        return _jinxDailyTaskService;
    }

    LiaoTianDataManager mChatRoomDataManager;
    public LiaoTianDataManager GetChatRoomDataManager() {
        if (mChatRoomDataManager == null)
        {
            mChatRoomDataManager = new LiaoTianDataManager();
            mChatRoomDataManager.InitChatRoomManager();
        }
        return mChatRoomDataManager;
    }

    NewbieNieLianDataManager mNewbieNieLianDataManager;
    public NewbieNieLianDataManager GetNewbieNieLianDataManager() {
        if (mNewbieNieLianDataManager == null) {
            mNewbieNieLianDataManager = new NewbieNieLianDataManager();
        }
        return mNewbieNieLianDataManager;
    }

    LeaderboardCardDataManager mLeaderboardCardDataManager;
    public LeaderboardCardDataManager GetLeaderboardCardDataManager() {
        if (mLeaderboardCardDataManager == null)
        {
            mLeaderboardCardDataManager = new LeaderboardCardDataManager();
            mLeaderboardCardDataManager.InitDataManager();
        }
        return mLeaderboardCardDataManager;
    }

    YiTongDataManager mYiTongDataManager;
    public YiTongDataManager GetYiTongDataManager() {
        if (mYiTongDataManager == null)
        {
            mYiTongDataManager = new YiTongDataManager();
            mYiTongDataManager.InitDataManager();
        }
        return mYiTongDataManager;
    }
    HolidayBossServiceManager holidayBossService;
    public HolidayBossServiceManager GetHolidayBossService() {
        if (holidayBossService == null) {
            holidayBossService = new HolidayBossServiceManager();
        }
        return holidayBossService;
    }
    /// <summary>
    /// Cache for GetRechargeService further down. GetRechargeConfigService, by contrast, returns a
    /// static instance and uses no field.
    /// </summary>
    RechargeService mRechargeService;
    /// <summary>
    /// 获取礼包服务数据
    /// </summary>
    /// <returns></returns>
    public RechargeConfigService GetRechargeConfigService() {
        return RechargeConfigService.ShareSingleTon;
    }

    public RechargeService GetRechargeService() {
        if (mRechargeService == null) {
            mRechargeService = new RechargeService();
            // Init runs once per factory, right after the recharge service is created.
            mRechargeService.Init();
        }
        return mRechargeService;
    }
    /// <summary>
    /// Cache for GetLeiChongDataManager, which is declared further down and fills this field on its
    /// first call.
    /// </summary>
    ChangQiLeiChongDataManager mLeiChongDataManager;
    HolidaySignDataService mHolidaySignDataService;
    public HolidaySignDataService GetHolidaySignDataService() {
        if (mHolidaySignDataService == null) {
            mHolidaySignDataService = new HolidaySignDataService();
            mHolidaySignDataService.InitService();
        }
        return mHolidaySignDataService;
    }
    HolidaySaleDataManager mHolidaySaleDataService;
    public HolidaySaleDataManager GetHolidaySaleDataService() {
        if (mHolidaySaleDataService == null) {
            mHolidaySaleDataService = new HolidaySaleDataManager();
            mHolidaySaleDataService.InitHolidaySaleDataManager();
        }
        return mHolidaySaleDataService;
    }
    FreeQianDaoDataService mFreeQianDaoDataService;
    public FreeQianDaoDataService GetFreeQianDaoDataService() {
        if (mFreeQianDaoDataService == null) {
            mFreeQianDaoDataService = new FreeQianDaoDataService();
        }
        return mFreeQianDaoDataService;
    }

    HuoWen_Manager _curHuoWenManager;

    public HuoWen_Manager GetHuoWenManager()
    {
        if (_curHuoWenManager == null)
        {
            _curHuoWenManager = new HuoWen_Manager();
        }
        return _curHuoWenManager;
    }
    /// <summary>
    /// Cache for GetHuoDongService, which is declared further down. That getter builds it from the
    /// two activity managers.
    /// </summary>
    HuoDongService mHuoDongService;
  
    GongChangHDDataService CurGongChangHuodongSv;
  
    /// <summary>
    /// Also called from Init, so this service normally exists from startup. GetHuoDongService and
    /// several of the interface getters below return this same instance.
    /// </summary>
    public GongChangHDDataService GetCurGongChangHuodong() {
        if (CurGongChangHuodongSv == null)
        {
            CurGongChangHuodongSv = new GongChangHDDataService();
            CurGongChangHuodongSv.OnInitService();
        }
        return CurGongChangHuodongSv;
    }

    LuckyNumberHDDataManager mLuckyNumberHDDataManager;
    public LuckyNumberHDDataManager GetLuckyNumberHDDataManager() {
        if (mLuckyNumberHDDataManager == null) {
            mLuckyNumberHDDataManager = new LuckyNumberHDDataManager();
        }
        return mLuckyNumberHDDataManager;
    }
    XunBaoDataManager mXunBaoDataManager;

    public XunBaoDataManager GetXunBaoDataManager() {
        if (mXunBaoDataManager == null) {
            mXunBaoDataManager = new XunBaoDataManager();
            // InitDataManager runs when this manager is first needed. That can happen through
            // GetHuoDongService or any of the "Last" interface getters, not only through a direct
            // call.
            mXunBaoDataManager.InitDataManager();
        }
        return mXunBaoDataManager;
    }
    JXDGDataLoginManager curJXDGDataManager;
    /// <summary>
    /// 获取静心斗智数据
    /// </summary>
    /// <returns></returns>
    public JXDGDataLoginManager GetJXDGDataLoginManager() {
        if (curJXDGDataManager == null) {
            curJXDGDataManager = new JXDGDataLoginManager();
            // The one-time setup call here is IniteJXDGDataLoginManager. GetBuLangInGameConfig
            // returns this same cached manager.
            curJXDGDataManager.IniteJXDGDataLoginManager();
        }
        return curJXDGDataManager;
    }
    public ChangQiLeiChongDataManager GetLeiChongDataManager() {
        if (mLeiChongDataManager == null) {
            mLeiChongDataManager = new ChangQiLeiChongDataManager();
            // Fills the field declared earlier beside the holiday sign-in cache. Setup runs once
            // per factory.
            mLeiChongDataManager.InitChangQiLeiChongDataManager();
        }
        return mLeiChongDataManager;
    }
    WuSuoPuDataManager _mWuSuoPuDataManager;
    public WuSuoPuDataManager GetWuSuoPuDataManager() {
        if (_mWuSuoPuDataManager == null) {
            _mWuSuoPuDataManager = new WuSuoPuDataManager();
            _mWuSuoPuDataManager.InitDataManager();
        }
        return _mWuSuoPuDataManager;
    }
    ElephontDataManager mElephontDataManager;
    public ElephontDataManager GetElephontDataManager() {
        if (mElephontDataManager == null) {
            mElephontDataManager = new ElephontDataManager();
            mElephontDataManager.InitData();
        }
        return mElephontDataManager;
    }
    MakeUpSaleDataManager mMakeUpSaleDataManager;
    public MakeUpSaleDataManager GetMakeUpSaleDataManager() {
        if (mMakeUpSaleDataManager == null) {
            mMakeUpSaleDataManager = new MakeUpSaleDataManager();
            mMakeUpSaleDataManager.InitDataManager();
        }
        return mMakeUpSaleDataManager;
    }
    ChunJieQianDaoService mChunJieQianDaoService;

    public ChunJieQianDaoService GetChunJieQianDaoService() {
        if (mChunJieQianDaoService == null) {
            mChunJieQianDaoService = new ChunJieQianDaoService();
            mChunJieQianDaoService.InitService();
        }
        return mChunJieQianDaoService;
    }

    CodeTQianDaoService mCodeTQianDaoService;
    public CodeTQianDaoService GetCodeTQianDaoService() {
        if (mCodeTQianDaoService == null) {
            mCodeTQianDaoService = new CodeTQianDaoService();
            mCodeTQianDaoService.InitService();
        }
        return mCodeTQianDaoService;
    }

    public HuoDongService GetHuoDongService() {
        if (mHuoDongService == null) {
            // Builds the activity service from the two activity managers through their getters, so
            // they are created and initialised first if needed. It therefore shares those
            // instances with the interface getters below.
            mHuoDongService = new HuoDongService(GetCurGongChangHuodong(), GetXunBaoDataManager());
        }
        return mHuoDongService;
    }

    /// <summary>
    /// In the Cur and Last pairs for the home entry, the HuoBi battle entry and the ad-wing config,
    /// "Cur" resolves to the GongChang activity service and "Last" to the XunBao manager.
    /// </summary>
    public IHuoDongHomeRuKou GetCurHuoDongRuKouService() {
        return GetCurGongChangHuodong();
    }

    public IHuoDongHomeRuKou GetLastHuoDongRuKouService() {
        return GetXunBaoDataManager();
    }

    /// <summary>
    /// Unlike the other Cur and Last pairs, both limited-times battle entries return the same
    /// HuoWen manager instance.
    /// </summary>
    public ILimitTimesBattleRuKouService GetCurLimitTimesBattleRuKou() {
        return GetHuoWenManager();
    }

    public ILimitTimesBattleRuKouService GetLastLimitTimesBattleRuKou() {
        return GetHuoWenManager();
    }

    public ILimitHuoBiBattleRuKouService GetCurLimitHuoBiBattleRuKou()
    {
        return GetCurGongChangHuodong();
    }

    public ILimitHuoBiBattleRuKouService GetLastLimitHuoBiBattleRuKou() {
        return GetXunBaoDataManager();
    }

    public IHuoDongAdWingConfig GetCurHuoDongAdWingConfig()
    {
        return GetCurGongChangHuodong();
    }

    public IHuoDongAdWingConfig GetLastHuoDongAdWingConfig()
    {
        return GetXunBaoDataManager();
    }

    /// <summary>
    /// Each in-game config getter returns one fixed, cached manager through its interface. It is
    /// the same object the matching direct getter hands out, so state changed through either path
    /// is shared.
    /// </summary>
    public IDaBaInGameConfig GetDaBaInGameConfig(bool isLast) {

        return GetCurGongChangHuodong();
    }

    public IWenHaoXiangZiInGameConfig GetWenHaoXiangZiInGameConfig(bool isLast)
    {
        return GetXunBaoDataManager();
    }

    /// <summary>
    /// Resolves to the holiday boss manager, which is created without a setup call.
    /// </summary>
    public IGoodBadBuLangInGameConfig GetGoodBadBuLangInGameConfig(bool isLast)
    {
        return GetHolidayBossService();
    }

    public IBuLangInGameConfig GetBuLangInGameConfig(bool isLast)
    {
        return GetJXDGDataLoginManager();
    }

    /// <summary>
    /// Goes through GetWuSuoPuDataManager, so InitDataManager has run before the interface is
    /// returned.
    /// </summary>
    public IWuSuoPuInGameConfig GetWuSuoPuInGameConfig(bool isLast)
    {
        return GetWuSuoPuDataManager();
    }
}
