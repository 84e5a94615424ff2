/*
 * Drives a blind-box shop screen: four tab pages (model, open-box, exchange, coin sale), overlay
 * pages, background music, back-button routing and a step-based tutorial. ShowBlindBoxShop
 * initialises the pages and then either resumes the tutorial or opens normally, ending on the sale
 * tab. CloseBlindBoxShop tears everything down and then runs the callback stored at show time. The
 * tab methods share IsInModelPage and CurPlayBgm so that leaving the model page restores shop
 * music. Each tutorial step is shown through GuideStepInvoker, and GuideOnFinishCallBack picks the
 * next step from CurGuideStep.
 */
using BrireRel;
using System;
using UnityEngine;
using UnityEngine.UI;

public class JinxBlindBoxShopManager : MonoBehaviour
{
    /// <summary>
    /// Values are not consecutive and are cast directly from the stored progress integer. Each
    /// member's name, via ToString, is the step key sent to GuideStepInvoker, so renaming a member
    /// changes its key. An undefined stored value such as 2 stays an unnamed enum whose ToString is
    /// "2".
    /// </summary>
    private enum GuideStepType
    {
        None = 0,
        Model = 1,
        GoBoxPage = 3,
        GetCoin = 4,
        GetCoinStart = 5,
        GetCoinFinish = 6,
        Push = 7,
        ShowAllBox = 9,
        ReturnBoxPage = 11,
        ClickOpenBox = 13,
        EndGuide = 17
    }

    [SerializeField]
    GameCoinNotEnoughTipsWindow gobjWarningWindow = null;
    [SerializeField]
    GameObject gobjShowRewardPageBtn = null;
    [SerializeField]
    GameObject gobjGaiLvWindows = null;
    [SerializeField]
    YeQianUIView modelPageMark = null;
    [SerializeField]
    YeQianUIView openBoxPageMark = null;
    [SerializeField]
    YeQianUIView duiHuanPageMark = null;
    [SerializeField]
    YeQianUIView salePageMark = null;
    [SerializeField]
    GameObject boxMarkGuidePoint = null;
    [SerializeField]
    GameObject GobjShowGaiLvButton = null;
    [SerializeField]
    JinxBlindBoxShopBoxPage OpenBoxPage = null;
    [SerializeField]
    JinxBlindBoxShopModelPage ModelPage = null;
    [SerializeField]
    JinxBlindBoxShopDuiHuanPage DuiHuanPage = null;
    [SerializeField]
    JinxBlindBoxShopBoxRewardPage BoxRewardPage = null;
    [SerializeField]
    JinxBlindBoxShopGetBoxListPage OpenBoxListPage = null;
    [SerializeField]
    BlindBoxHuoBiUIViewModel huoBiTital = null;
    [SerializeField]
    JinxBlindBoxShopChangeCoinManager changeCoinManager = null;
    [SerializeField]
    GameObject changeCoinTips = null;
    [SerializeField]
    GameObject QueRenTuiChuWindow;
    [SerializeField]
    UILabel labQueRenTuiChuTimes;

    [SerializeField] GameObject gobjYeQian;

    /// <summary>
    /// The service properties ask the shared factory on every access instead of caching the result.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    private BlindBoxServiceImpl mBlindBoxService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
        }
    }
    private AdvertisingCollectionServiceImpl mAdvertisingCollectionService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();
        }
    }
    /// <summary>
    /// Set by ShowBlindBoxShop and invoked as the last step of CloseBlindBoxShop.
    /// </summary>
    private Action mOnCloseShop;

    /// <summary>
    /// Name of the track now playing; SetBgm compares against it so the same track is not
    /// restarted.
    /// </summary>
    private string CurPlayBgm = "BGM_Shopping";
    [HideInInspector]
    public bool IsInGuide;
    /// <summary>
    /// True only while the model tab is shown; other tabs use it to switch back to shop music, and
    /// ShowBoxRewardPage uses it to hide the model.
    /// </summary>
    private bool IsInModelPage;
    private BindableProperty<int> QueRenTuiChuTimes = new BindableProperty<int>(true, 0);
    /// <summary>
    /// None means the step has not been loaded yet; the CurGuideStep getter fills it from stored
    /// progress.
    /// </summary>
    private GuideStepType _CurGuideStep = GuideStepType.None;

    #region Show
    public void ShowBlindBoxShop(Action onCloseShop)
    {
        mOnCloseShop = onCloseShop;
        // Pages are initialised before the tutorial or tab logic below calls their DoShow methods.
        ModelPage.DoInit(this);
        OpenBoxPage.DoInit(this);
        DuiHuanPage.InitPage(SetClickAndBackBthCloseShop);
        InitChangeCoinManager();
        RefreshMarkFreeTips();


        // Overlays and popups start hidden so a reopened shop shows no leftover windows.
        OpenBoxListPage.gameObject.SetActiveEx(false);
        BoxRewardPage.gameObject.SetActiveEx(false);
        boxMarkGuidePoint.SetActiveEx(false);
        gobjWarningWindow.gameObject.SetActiveEx(false);
        QueRenTuiChuWindow.SetActiveEx(false);
        gobjYeQian.SetActive(!mBlindBoxService.GetIsEnded());
        HideGailvWindow();
        GobjShowGaiLvButton.SetActiveEx(false);
        // The tutorial runs only when the old-guide flag is off and the SuperBox tutorial is not
        // marked complete.
        if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SuperBox))
        {
            ShowGuide();
        }
        else
        {
            // Without the tutorial the open-box page is prepared first, then GoSalePage further
            // down switches the visible tab to coin sale.
            RealGoOpenBoxPage(true);
            IsInGuide = false;
        }
        // The back button closes the shop by default; popups replace this handler and restore it
        // through this method.
        SetClickAndBackBthCloseShop();

        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Shopping", 1f, true, true, 1);

        // Recorded so later SetBgm calls compare against the track just started.
        CurPlayBgm = "BGM_Shopping";
        mAudioService.PlaytAudio("SuperVo", 1f, false);
        gameObject.SetActive(true);

        // NeedAutoShowChangTips is static, so the tips open automatically only on the first shop
        // opening in the process, even after this object is destroyed.
        changeCoinTips.SetActive(NeedAutoShowChangTips);
        NeedAutoShowChangTips = false;
        mBlindBoxService.StartEndDaoJiShi();
        if (!IsInGuide)
        {
            GoSalePage();
        }
    }
    private static bool NeedAutoShowChangTips = true;
    public void SetClickAndBackBthCloseShop()
    {
        QiXunADManager.SetonClickAndBackBth(CloseBlindBoxShop);
    }
    private void GoModelPage()
    {
        RealGoModelPage(false);
    }
    private void RealGoModelPage(bool IsInit = false)
    {
        ShowPage(ModelPage.gameObject, IsInit);
        ModelPage.DoShow();
        SetMarkSpriteColor(modelPageMark);
        gobjShowRewardPageBtn.SetActive(true);
        IsInModelPage = true;
        SetBgmToShop();
    }
    /// <summary>
    /// During the tutorial, tapping this tab hides the pointer on it and moves the step to GetCoin.
    /// </summary>
    public void GoOpenBoxPage()
    {
        RealGoOpenBoxPage(false);
        if (IsInGuide)
        {
            boxMarkGuidePoint.SetActiveEx(false);
            CurGuideStep = GuideStepType.GetCoin;
            ShowGuideWindow();
        }
    }
    private void RealGoOpenBoxPage(bool IsInit = false)
    {
        OpenBoxPage.DoShow();
        ShowPage(OpenBoxPage.gameObject, IsInit);
        SetMarkSpriteColor(openBoxPageMark);
        gobjShowRewardPageBtn.SetActive(true);
        // Shop music is restored only when leaving the model tab; other tab switches keep the
        // current track.
        if (IsInModelPage)
        {
            IsInModelPage = false;
            SetBgmToShop();
        }
    }
    private void GoSalePage()
    {
        ShowPage(changeCoinManager.gameObject);
        SetMarkSpriteColor(salePageMark);
        gobjShowRewardPageBtn.SetActive(false);
        if (IsInModelPage)
        {
            IsInModelPage = false;
            SetBgmToShop();
        }
        RefreshMarkFreeTips();
    }
    private void GoDuiHuanPage()
    {
        DuiHuanPage.ShowPage();
        ShowPage(DuiHuanPage.gameObject);
        SetMarkSpriteColor(duiHuanPageMark);
        gobjShowRewardPageBtn.SetActive(false);
        if (IsInModelPage)
        {
            IsInModelPage = false;
            SetBgmToShop();
        }
    }
    /// <summary>
    /// Each of the four pages is active only if it is the object passed in; any other object hides
    /// all four.
    /// </summary>
    private void ShowPage(GameObject NeedShow, bool IsInit = false)
    {
        ModelPage.gameObject.SetActiveEx(ModelPage.gameObject.Equals(NeedShow));
        OpenBoxPage.gameObject.SetActiveEx(OpenBoxPage.gameObject.Equals(NeedShow));
        DuiHuanPage.gameObject.SetActiveEx(DuiHuanPage.gameObject.Equals(NeedShow));
        changeCoinManager.gameObject.SetActiveEx(changeCoinManager.gameObject.Equals(NeedShow));
    }
    /// <summary>
    /// Highlights the passed tab marker and clears the other three, the same one-of-four rule as
    /// ShowPage.
    /// </summary>
    private void SetMarkSpriteColor(YeQianUIView ChooseSpr)
    {
        modelPageMark.SetYeQianOnChoose(modelPageMark.Equals(ChooseSpr));
        openBoxPageMark.SetYeQianOnChoose(openBoxPageMark.Equals(ChooseSpr));
        duiHuanPageMark.SetYeQianOnChoose(duiHuanPageMark.Equals(ChooseSpr));
        salePageMark.SetYeQianOnChoose(salePageMark.Equals(ChooseSpr));
    }
    #endregion

    #region LogicFunction
    public void OnBuyGameCoinSuccess()
    {
        OpenBoxPage.OnBuyGameCoinSuccess();
    }
    /// <summary>
    /// The page close events and the music swap back to UI music happen before Destroy, and the
    /// caller's callback runs after all of them.
    /// </summary>
    private void CloseBlindBoxShop()
    {
        gameObject.SetActive(false);
        DuiHuanPage.OnCloseEvent();
        changeCoinManager.OnCloseEvent();
        mAudioService.StopAudio(CurPlayBgm);
        mAudioService.PlayUIBGM();
        Destroy(gameObject);

        mOnCloseShop?.Invoke();
    }
    /// <summary>
    /// Does nothing when the requested track is already playing; otherwise it stops the old track
    /// by its stored name before starting the new one looped.
    /// </summary>
    public void SetBgm(string bgmName)
    {
        if (!CurPlayBgm.Equals(bgmName))
        {
            mAudioService.StopAudio(CurPlayBgm);
            mAudioService.PlayBGM(bgmName, 1, true, true, 1);
            CurPlayBgm = bgmName;
        }
    }
    public void SetBgmToShop()
    {
        SetBgm("BGM_Shopping");
    }
    /// <summary>
    /// Always clears the sale tab's red point; called at show time and on every visit to the sale
    /// tab.
    /// </summary>
    public void RefreshMarkFreeTips()
    {
        salePageMark.SetNeedShowRedPoint(false);
    }

    /// <summary>
    /// With a warning window assigned, its action leads to the sale tab and its close restores the
    /// shop's back-button handler; without one, a generic localized popup is shown.
    /// </summary>
    public void ShowGameCoinNotEnoughWindow()
    {
        if (gobjWarningWindow != null)
        {
            gobjWarningWindow.InitTipsWindow(GoSalePage, SetClickAndBackBthCloseShop);
            gobjWarningWindow.ShowGameCoinNotEnoughWindow();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("BlindBox_Tips_MangheCoin_NotEnough");
        }
    }

    public void ShowBoxListPageFromOpenPage(BlindBoxShopOpenBoxData data, int multipluer, Action ClosePageCallBack)
    {
        // IsInGuide and ShowReturnBoxPageGuide are passed so the list page can continue the
        // tutorial when it closes.
        OpenBoxListPage.InitPageFromOpenPage(data, multipluer, ClosePageCallBack, IsInGuide, ShowReturnBoxPageGuide);
        OpenBoxListPage.gameObject.SetActiveEx(true);
    }
    void ShowBoxRewardPage()
    {
        BoxRewardPage.InitPage();

        BoxRewardPage.gameObject.SetActiveEx(true);
        BoxRewardPage.SetUiPanel();
        // On the model tab, the model is hidden while the reward page is open and reactivated by
        // its close callback.
        if (IsInModelPage)
        {
            BoxRewardPage.SetClosePageCallBack(ActiveIconAndModel);
            ModelPage.ActiveIconAndModel(false);
        }
        OpenBoxPage.ShowPushTipShouZhi(false);
    }
    void ActiveIconAndModel()
    {
        ModelPage.ActiveIconAndModel(true);
    }

    public void ShowBoxListPageFromSalePage(string boxName, string boxCount, bool needOpenInShow, Action closePageCallBack)
    {
        OpenBoxListPage.InitPageFromSalePage(boxName, boxCount, needOpenInShow, closePageCallBack, IsInGuide);
        OpenBoxListPage.gameObject.SetActiveEx(true);
    }
    public void ShowGaiLvWindow()
    {
        gobjGaiLvWindows.SetActiveEx(true);
    }
    public void HideGailvWindow()
    {
        gobjGaiLvWindows.SetActiveEx(false);
    }
    /// <summary>
    /// While the tips are open, the back button closes only the tips; HideChangeCoinTips then gives
    /// the shop its close handler back.
    /// </summary>
    void ShowChangeCoinTips()
    {
        changeCoinTips.SetActiveEx(true);
        QiXunADManager.SetonClickAndBackBth(HideChangeCoinTips);
    }
    void HideChangeCoinTips()
    {
        changeCoinTips.SetActiveEx(false);
        SetClickAndBackBthCloseShop();
    }
    #endregion

    #region Guide
    /// <summary>
    /// Shows the page matching the stored step first, then that step's guide window.
    /// </summary>
    void ShowGuide()
    {
        GuideShowPage();
        ShowGuideWindow();
        IsInGuide = true;
    }
    /// <summary>
    /// Moves from Model to GoBoxPage once the model page's pointer is tapped.
    /// </summary>
    public void ClikcNextClothGuidePoint()
    {
        CurGuideStep = GuideStepType.GoBoxPage;
        ShowGuideWindow();
    }
    void ShowPushGuide()
    {
        CurGuideStep = GuideStepType.Push;
        ShowGuideWindow();
    }
    public void ShowAllBoxGuide()
    {
        CurGuideStep = GuideStepType.ShowAllBox;
        ShowGuideWindow();
    }
    /// <summary>
    /// These two steps pass the caller's onFinish instead of GuideOnFinishCallBack, so the caller
    /// decides what follows.
    /// </summary>
    public void ShowOpenBoxGuide(Action onFinish)
    {
        CurGuideStep = GuideStepType.ClickOpenBox;
        ShowGuideWindow(null, onFinish, null);
    }
    public void ShowReturnBoxPageGuide(Action onFinish)
    {
        CurGuideStep = GuideStepType.ReturnBoxPage;
        ShowGuideWindow(null, onFinish, null);
    }
    private void InitChangeCoinManager()
    {
        changeCoinManager.InitChangeCoinManager(ShowChangeCoinTips, null);
    }
    public void ShowGuideEnd()
    {
        CurGuideStep = GuideStepType.EndGuide;
        ShowGuideWindow();
    }
    void ShowGuideWindow(Action<int> finishPage, Action onFinish, Action<int> onClick)
    {
        // The module is always SuperBox and the step key is the enum name, for example
        // "GetCoinStart".
        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.SuperBox, CurGuideStep.ToString(), finishPage, onFinish, onClick);
    }
    void ShowGuideWindow()
    {
        ShowGuideWindow(null, GuideOnFinishCallBack, null);
    }
    /// <summary>
    /// Lazily loaded from stored progress, with values below 1 raised to 1: a stored 0 becomes
    /// Model, a stored 7 becomes Push.
    /// </summary>
    GuideStepType CurGuideStep
    {
        get
        {
            if (_CurGuideStep == GuideStepType.None)
            {
                int enumNum = ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.SuperBox);
                if (enumNum < 1)
                {
                    enumNum = 1;
                }
                _CurGuideStep = (GuideStepType)Enum.ToObject(typeof(GuideStepType), enumNum);
            }
            return _CurGuideStep;
        }
        set
        {
            _CurGuideStep = value;
        }
    }
    void GuideShowPage()
    {
        // Model and GoBoxPage resume on the model tab; every other step resumes on the open-box
        // tab.
        switch (CurGuideStep)
        {
            case GuideStepType.Model:
            case GuideStepType.GoBoxPage:
                RealGoModelPage(true);
                break;
            default:
                RealGoOpenBoxPage(true);
                break;
        }
    }
    void GuideOnFinishCallBack()
    {
        // Runs when a guide window shown through the parameterless ShowGuideWindow finishes, and
        // chooses the next action from the current step.
        switch (CurGuideStep)
        {
            case GuideStepType.Model:
                ModelPage.ShowGobjNextClothGuidePoint(true);
                break;
            case GuideStepType.GoBoxPage:
                boxMarkGuidePoint.SetActiveEx(true);
                break;
            case GuideStepType.GetCoin:
                // GetCoin stores the continuation to GetCoinFinish, then shows GetCoinStart; the
                // stored continuation runs after any reward display.
                OnFinishGuideChestUI = () =>
                {
                    CurGuideStep = GuideStepType.GetCoinFinish;
                    ShowGuideWindow();
                };
                CurGuideStep = GuideStepType.GetCoinStart;
                ShowGuideWindow();
                break;
            case GuideStepType.GetCoinStart:
                // When GetCoinStart is resumed from stored progress, the continuation field is
                // still null, so the reward check is skipped and the tutorial moves on to
                // GetCoinFinish.
                if (OnFinishGuideChestUI == null)
                {
                    CurGuideStep = GuideStepType.GetCoinFinish;
                    ShowGuideWindow();
                    break;
                }

                // The flag string goes through LianHuaQingWenstr, the GetCurMiYAO value is
                // removed, and the remainder is parsed; only a result of 0 shows the 300 GameCoin
                // reward before continuing.
                string MiYao = QiaoGeNiuBi.LianHuaQingWenstr(mBlindBoxService.IsGetGuideReward());
                string CurMiyao = mBlindBoxService.GetCurMiYAO();
                if (IntTool.Parse(MiYao.Replace(CurMiyao, "")) == 0)
                {
                    JinxReward data = new JinxReward
                    {
                        rewardType = "GameCoin",
                        rewardCount = 300
                    };
                    chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(data, () =>
                    {
                        OnFinishGuideChestUI?.Invoke();
                        OnFinishGuideChestUI = null;
                    }, GetRewardWay.SuperBox);
                }
                else
                {
                    OnFinishGuideChestUI?.Invoke();
                    OnFinishGuideChestUI = null;
                }
                // The reward is marked taken right after the check, while the reward display may
                // still be open.
                mBlindBoxService.SetIsGetGuideReward();
                break;
            case GuideStepType.GetCoinFinish:
                // Chains GetCoinFinish into Push without waiting for user input.
                ShowPushGuide();
                break;
            case GuideStepType.Push:
                OpenBoxPage.ShowGobjPushGuidePoint();
                break;
            case GuideStepType.ShowAllBox:
                OpenBoxListPage.ShowGobjOpenAllGuidePoint(true);
                break;
            // No follow-up here; when ShowReturnBoxPageGuide shows this step, the caller's own
            // callback runs instead.
            case GuideStepType.ReturnBoxPage:
                break;
            case GuideStepType.EndGuide:
                // Only this step clears IsInGuide; the pages read it when deciding whether to show
                // tutorial pointers.
                IsInGuide = false;
                break;
        }
    }
    /// <summary>
    /// Holds the GetCoin continuation between the GetCoin and GetCoinStart callbacks, and is
    /// cleared after it runs.
    /// </summary>
    private Action OnFinishGuideChestUI;
    #endregion
    #region 点券
    public void ClickDianQuan()
    {
        // The popup's close action gives the back button back to the shop's close handler.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, SetClickAndBackBthCloseShop, false);
    }

    #endregion
}
