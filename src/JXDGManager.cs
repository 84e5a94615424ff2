/*
 * Opens an event window made of four pages: it hides every page container, loads four page prefabs
 * at once by asset path, places each under its container and keeps the page component, then wires
 * callbacks and shows the containers. A bindable page-type value decides which page is visible.
 * Tab clicks set that value, and ChangePage, subscribed last, toggles every page against it. Child
 * pages share callbacks that refresh currency counts and restore the back-button handler after
 * their own popups. Closing runs the caller's close callback, switches the music back, flushes
 * prefs and destroys the object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class JXDGManager : MonoBehaviour, IHuoDongManager
{
    #region CacheRes

    [SerializeField] private JXDGHuoBiUiViewModel HuoBiVM;

    #endregion

    #region CachePage

    [SerializeField] private Transform BossPageManagerPaPa;
    [SerializeField] private Transform ModelPaPa;
    [SerializeField] private Transform DuiHuanPageManagerPaPa;
    [SerializeField] private Transform JokerBossSalePaPa;

    #endregion


    /// <summary>
    /// Starts on the Boss page. ChangePage is attached to this property only at the end of
    /// IniteJXDG.
    /// </summary>
    private BindableProperty<PageType> mPageType = new BindableProperty<PageType>(true, PageType.Boss);

    private JXDGBattleManager BossPageManager;
    private JXDGYuLanUIViewModel YuLanVM;
    private JXDGDuiHuanPageManager DuiHuanPageManager;
    private JXDGSalePageManager SalePageManager;

    [SerializeField] private JXDGLimitSalePageManager LimitSaleVM;
    [SerializeField] private GameObject LimitSaleBtn;
    [SerializeField] private DaoJishiTool LimitSaleButtonDaoJiShi;

    [SerializeField] private JXDGYeQianManager curYeQianManager;
    private System.Action mOnCloseWindow;

    [SerializeField] private GameObject DownUi;
    [SerializeField] private GameObject _gobjGamePlayIntro;
    [SerializeField] private GameObject _gobjcoinTarget;

    [SerializeField] private JXDGGuideManager guideManager;
    /// <summary>
    /// Both services are looked up from the factory on every access rather than cached.
    /// </summary>
    private JXDGDataLoginManager dataService => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
    private AudioService curAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public const string CurMarketBGM = "BGM_Eliza";
    /// <summary>
    /// Static, so these flags outlive a single window instance and carry over to later ShowHuoDong
    /// calls.
    /// </summary>
    private static bool isFirstShow = true;
    /// <summary>
    /// Once set, CheckLimitSale no longer opens the limit-sale window by itself for any later
    /// instance, though the button can still appear.
    /// </summary>
    private static bool isShownLimitSaleWindow = false;

    /// <summary>
    /// async void, so the caller cannot await this. onShowWindow fires only after every load, setup
    /// and guide check below has finished.
    /// </summary>
    public async void ShowHuoDong(System.Action onShowWindow, System.Action onCloseWindow)
    {
        gameObject.SetActiveEx(false);
        mOnCloseWindow = onCloseWindow;


        gameObject.SetActiveEx(true);
        // Containers stay hidden until IniteJXDG has set up their pages, so half-built pages are
        // never shown.
        BossPageManagerPaPa.SetActiveEx(false);
        ModelPaPa.SetActiveEx(false);
        DuiHuanPageManagerPaPa.SetActiveEx(false);
        JokerBossSalePaPa.SetActiveEx(false);
        LimitSaleVM.SetActiveEx(false);
        LimitSaleBtn.SetActiveEx(false);

        _gobjGamePlayIntro.SetActive(false);

        // The four prefab loads run at the same time. Each fills a different field, so they do not
        // depend on each other.
        List<Task> initeTask = new List<Task>();
        initeTask.Add(IniteBossPageScript());
        initeTask.Add(IniteModelPageScript());
        initeTask.Add(IniteDuiHuanPageScript());
        initeTask.Add(IniteSalePageScript());
        await Task.WhenAll(initeTask);

        // Must come after WhenAll, because IniteJXDG calls into all four page components that the
        // loads assign.
        await IniteJXDG();
        curYeQianManager.InitEnterBossPage();

        SetAndroidBackBtn();


        // The guide delegates are copied from BossPageManager, which is guaranteed to exist here
        // because loading has finished.
        guideManager.CheckGuide(() =>
        {
            guideManager.showGuaJiBaoXiangBtnGuide = BossPageManager.ShowGuaJiBaoXiangBtnGuide;
            guideManager.showLingQuGuaJiShouYiBtnGuide = BossPageManager.ShowLingQuGuaJiShouYiBtnGuide;
            guideManager.showShuXingGuideQuanQuan = BossPageManager.ShowShuXingGuideQuanQuan;
            guideManager.showBossShuXingBtnGuideQuanQuan = BossPageManager.ShowBossShuXingBtnGuideQuanQuan;
            guideManager.showCloseBossShuXingWindowGuideQuanQuan = BossPageManager.ShowCloseBossShuXingWindowGuideQuanQuan;
            guideManager.showResetShuXingBtnGuideQuanQuan = BossPageManager.ShowResetShuXingBtnGuideQuanQuan;
            guideManager.showResetShuXingWindowReturnGuideQuanQuan =
                BossPageManager.ShowResetShuXingWindowReturnGuideQuanQuan;
            guideManager.showTiaoZhanBossBtnGuideQuanQuan = BossPageManager.ShowTiaoZhanBossBtnGuideQuanQuan;
            guideManager.showKillBossReturnBtnGuideQuanQuan = BossPageManager.ShowKillBossReturnBtnGuideQuanQuan;

            BossPageManager.SetGuideCallBack(guideManager.OnClickGuideBtn, guideManager.OnZBDaoJiShiDone,
                guideManager.OnKillBoss);
        }, null);

        isFirstShow = false;
        onShowWindow?.Invoke();
    }


    /// <summary>
    /// Makes CloseWindow the back-button handler. Child pages receive this method so they can put
    /// it back after their own popups take over the button.
    /// </summary>
    private void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    /// The caller is notified first, then the event BGM is stopped and the UI BGM resumed. Prefs
    /// are flushed before the window is destroyed.
    /// </summary>
    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        curAudioService.StopAllBGM();
        curAudioService.PlayUIBGM();

        PreviewLabs.SunnyPlayerPrefs.Flush();
        Destroy(gameObject);
    }

    /// <summary>
    /// Every page is wired before the containers are shown and before ChangePage is subscribed.
    /// Page switches therefore never reach an uninitialised page.
    /// </summary>
    private async Task IniteJXDG()
    {
        curYeQianManager.gameObject.SetActive(true);

        IniteYeQianClickCB();
        IniteBattlePage();
        IniteDuiHuanPage();
        InitSalePage();
        InitLimitSalePage();
        CheckLimitSale();
        await InitYuLanPage();

        BossPageManagerPaPa.SetActiveEx(true);
        ModelPaPa.SetActiveEx(true);
        DuiHuanPageManagerPaPa.SetActiveEx(true);
        JokerBossSalePaPa.SetActiveEx(true);

        HuoBiVM.gameObject.SetActive(true);

        mPageType.AddEvent(ChangePage);
    }

    /// <summary>
    /// Loads the prefab by path and instantiates it under its container. Position, rotation and
    /// scale are reset so it sits at the parent's origin. If the prefab lacks the component,
    /// BossPageManager stays null. The other three loaders follow the same pattern.
    /// </summary>
    private async Task IniteBossPageScript()
    {
        GameObject endingPage = await ObjectPoolAssetManager.ShareSingleTon.IniteZiYuanLuJin(
            "BigEvent/MiniCodeVPre/BossBomb", false);
        GameObject ending = GameObject.Instantiate(endingPage, BossPageManagerPaPa);
        ending.transform.localPosition = Vector3.zero;
        ending.transform.localScale = Vector3.one;
        ending.transform.localEulerAngles = Vector3.zero;
        BossPageManager = ending.GetComponent<JXDGBattleManager>();
    }

    private async Task IniteModelPageScript()
    {
        GameObject modelPage = await ObjectPoolAssetManager.ShareSingleTon.IniteZiYuanLuJin(
            "BigEvent/MiniCodeVPre/Model", false);
        GameObject ending = GameObject.Instantiate(modelPage, ModelPaPa);
        ending.transform.localPosition = Vector3.zero;
        ending.transform.localScale = Vector3.one;
        ending.transform.localEulerAngles = Vector3.zero;
        YuLanVM = ending.GetComponent<JXDGYuLanUIViewModel>();
    }

    private async Task IniteDuiHuanPageScript()
    {
        GameObject duihuanPage = await ObjectPoolAssetManager.ShareSingleTon.IniteZiYuanLuJin(
            "BigEvent/MiniCodeVPre/RewardList", false);
        GameObject ending = GameObject.Instantiate(duihuanPage, DuiHuanPageManagerPaPa);
        ending.transform.localPosition = Vector3.zero;
        ending.transform.localScale = Vector3.one;
        ending.transform.localEulerAngles = Vector3.zero;
        DuiHuanPageManager = ending.GetComponent<JXDGDuiHuanPageManager>();
    }

    private async Task IniteSalePageScript()
    {
        GameObject salePage = await ObjectPoolAssetManager.ShareSingleTon.IniteZiYuanLuJin(
            "BigEvent/MiniCodeVPre/JokerBossSale", false);
        GameObject ending = GameObject.Instantiate(salePage, JokerBossSalePaPa);
        ending.transform.localPosition = Vector3.zero;
        ending.transform.localScale = Vector3.one;
        ending.transform.localEulerAngles = Vector3.zero;
        SalePageManager = ending.GetComponent<JXDGSalePageManager>();
    }


    /// <summary>
    /// Each page gets the result of comparing its own type with target, so only the matching page
    /// is shown. For example, with DuiHuan, YuLan, Sale and Boss get false and DuiHuan gets true.
    /// Only the Sale page also calls SetSalePageRedPoint.
    /// </summary>
    private void ChangePage(PageType target)
    {
        ChangeCurYeQian(target);
        YuLanVM.SetShowView(target == PageType.YuLan, true);
        DuiHuanPageManager.ShowDuiHuanPage(target == PageType.DuiHuan);
        SalePageManager.SetActiveEx(target == PageType.Sale);
        ShowBattlePage(target == PageType.Boss);
        if (target == PageType.Sale)
        {
            dataService.SetSalePageRedPoint();
        }
    }


    #region YeQian

    /// <summary>
    /// Tab handlers only set the property value. The page switch itself happens in ChangePage
    /// through the property's event.
    /// </summary>
    private void ClickYuLanYeQian()
    {
        mPageType.Value = PageType.YuLan;
    }

    private void ClickBossYeQian()
    {
        mPageType.Value = PageType.Boss;
    }

    private void ClickSaleYeQian()
    {
        mPageType.Value = PageType.Sale;
    }

    private void ClickDuiHuanYeQian()
    {
        mPageType.Value = PageType.DuiHuan;
    }

    private void IniteYeQianClickCB()
    {
        curYeQianManager.IniteYeQianManager(ClickYuLanYeQian, ClickBossYeQian, ClickSaleYeQian, ClickDuiHuanYeQian);
    }

    private void ChangeCurYeQian(PageType target)
    {
        curYeQianManager.ChangeYeQian(target);
    }


    #endregion


    #region YuLan

    private async Task InitYuLanPage()
    {
        await YuLanVM.InitRolePage(SetAndroidBackBtn);
    }

    #endregion


    #region Battle

    private void IniteBattlePage()
    {
        // Hands the battle page its callbacks: an insufficient-currency tip, the currency refresh,
        // bottom-UI toggling, the intro panel and back-button restore.
        BossPageManager.IniteJXDGBattleManager(ShowShengJiHuoBiBuZhuTips, RefreshAllHuobiCount, ContralDiBuUIShow,
            ClickWanFaTipsButton, SetAndroidBackBtn, _gobjcoinTarget);
    }

    private void ShowBattlePage(bool isShow)
    {
        BossPageManager.ShowBattlePage(isShow);
    }

    #endregion


    #region DuiHuan

    private void IniteDuiHuanPage()
    {
        DuiHuanPageManager.IniteDuiHuanPage(RefreshAllHuobiCount, SetAndroidBackBtn);
    }

    #endregion


    #region HuoBi

    /// <summary>
    /// Used as the shared refresh callback. Both counts are refreshed with tween set to true.
    /// </summary>
    private void RefreshAllHuobiCount()
    {
        RefreshHuoBiCount(true);
        RefreshDuiHuanBiCount(true);
    }

    private void RefreshHuoBiCount(bool tween)
    {
        HuoBiVM.RefreshHuoBiCount(tween);
    }

    private void RefreshDuiHuanBiCount(bool tween)
    {
        HuoBiVM.RefreshDuiHuanBiCount(tween);
        // The exchange tab's red point is set from the value returned by
        // DuiHuanPageManager.RefreshRedPoint, so it is recomputed on each currency refresh.
        curYeQianManager.SetDuiHuanQianRedPoint(DuiHuanPageManager.RefreshRedPoint());
    }

    #endregion


    #region Sale

    private void InitSalePage()
    {
        SalePageManager.InitSaleManager(RefreshAllHuobiCount, curYeQianManager.SetSaleQianRedPoint, SetAndroidBackBtn);
    }
    
    /// <summary>
    /// The callback runs after a limit-sale purchase. Once everything is bought, the window is
    /// closed and the entry button hidden, and in every case the boss page's upgrade button is
    /// refreshed.
    /// </summary>
    private void InitLimitSalePage()
    {
        LimitSaleVM.InitSaleItem(() =>
        {
            RefreshAllHuobiCount();
            if (dataService.AllLimitSaleIsBuy())
            {
                LimitSaleVM.CloseWindow();
                LimitSaleBtn.SetActiveEx(false);
            }

            BossPageManager.RefreshGuaJiPageShuXingShengJiBtn();
        }, SetAndroidBackBtn);
    }

    /// <summary>
    /// The button stays hidden in three cases: everything is already bought, no end time exists, or
    /// the end time is at or before the current server time. For example, if endTime equals
    /// curTime, the method returns at the tick comparison.
    /// </summary>
    private void CheckLimitSale()
    {
        if (dataService.AllLimitSaleIsBuy())
            return;
        if (dataService.TryGetTimeLimitSaleEndTime(out var endTime))
        {
            // The server time passes through FaLaoHuHang.JieFaLaoChang and is used as a tick
            // count, so it is compared with endTime in the same unit.
            var curTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (endTime.Ticks <= curTime.Ticks)
                return;
            LimitSaleBtn.SetActiveEx(true);
            // The countdown component is optional. When it is absent, the button still shows, but
            // nothing hides it when the time runs out.
            if (LimitSaleButtonDaoJiShi)
            {
                LimitSaleButtonDaoJiShi.enabled = true;
                // When the countdown ends, both the limit-sale window and its button are hidden.
                LimitSaleButtonDaoJiShi.StartRefreshDaoJiShi(endTime, () =>
                {
                    LimitSaleVM.SetActiveEx(false);
                    LimitSaleBtn.SetActiveEx(false);
                });
                LimitSaleButtonDaoJiShi.gameObject.SetActive(true);
            }

            // The window opens automatically only if the guide is complete, it has not yet been
            // shown this run, and GetShouYiBaiFenBi returns less than 0.8f.
            if (dataService.isCompleteGuide() && !isShownLimitSaleWindow && dataService.GetShouYiBaiFenBi() < 0.8f)
            {
                isShownLimitSaleWindow = true;
                LimitSaleVM.ShowLimitSale(endTime);
            }
        }
    }

    /// <summary>
    /// Unlike CheckLimitSale, this does not check the end time against the server time before
    /// opening the window.
    /// </summary>
    private void ClickShowLimitSale()
    {
        if (dataService.TryGetTimeLimitSaleEndTime(out var endTime))
        {
            LimitSaleVM.ShowLimitSale(endTime);
        }
    }

    #endregion


    private void ShowShengJiHuoBiBuZhuTips()
    {
        // Shows a simple popup whose text comes from a localization key.
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JXDGSJBiBuZhuTips");
    }

    #region DiBu

    private void ContralDiBuUIShow(bool isShow)
    {
        DownUi.SetActive(isShow);
    }

    /// <summary>
    /// While the intro panel is open, the back button closes the intro instead of the whole window.
    /// </summary>
    private void ClickWanFaTipsButton()
    {
        _gobjGamePlayIntro.SetActive(true);
        AlneNorADManager.SetonClickAndBackBth(CloseWanFaTipsButton);
    }

    /// <summary>
    /// Hides the intro and hands the back button back to CloseWindow.
    /// </summary>
    private void CloseWanFaTipsButton()
    {
        _gobjGamePlayIntro.SetActive(false);
        SetAndroidBackBtn();
    }

    #endregion
}
