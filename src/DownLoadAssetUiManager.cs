/*
 * Drives the loading scene's overlay UI. A single scene instance is stored in a static field
 * during Awake, and static entry points forward to it to show the update page, network-error page,
 * maintenance notice, privacy, permission, ZuoBi, sign-up and simple popup windows. Most static
 * methods check that this instance exists and forward to a private Inner method, so calls made
 * before Awake or after the object is destroyed do nothing. Awake hides every popup and starts the
 * loading cover; Start then picks the logo, begins tip rotation and fills the version label. Both
 * retry paths go through showtishiwindows, which swaps the update page for the network-error page
 * and installs the callback its button will run.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

public class DownLoadAssetUiManager : MonoBehaviour
{
    /// <summary>
    /// Which logo is shown. RefreshLogo never picks CN_new, so it appears only as logoState's
    /// starting value.
    /// </summary>
    private enum LogoState
    {
        CN_new,
        JP,
        CN,
        EN,
    }

    /// <summary>
    /// Starts at CN_new. OnChangeLogoState is added as its event in Awake, before Start assigns a
    /// value in RefreshLogo.
    /// </summary>
    private BindableProperty<LogoState> logoState = new BindableProperty<LogoState>(true, LogoState.CN_new);


    #region PrivateProperty

    /// <summary>
    /// Looked up through the service factory on every access instead of being kept in a field.
    /// </summary>
    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    #endregion

    #region 字段属性

    [SerializeField] private LoadingCover LoadingCover;

    /// <summary>
    /// Set in Awake. The static wrappers act only while this is a live object, because Unity's bool
    /// conversion is false for null or destroyed components.
    /// </summary>
    private static DownLoadAssetUiManager instance; //单例
    [SerializeField] LoadingNetwordError NetwordError;
    [SerializeField] LoadingGengXinWindow dowloadPage;
    [SerializeField] private GameObject Logo_EN;
    [SerializeField] private GameObject Logo_CN;
    [SerializeField] private GameObject Logo_JP;
    [SerializeField] private GameObject Logo_CN_new;
    [SerializeField] private GameObject googleLoading;
    [SerializeField] private GameObject GamecenterLoading;
    [SerializeField] JinxYinSiWindow yinSiWindow;
    [SerializeField] private LoadingSimpleWin SimpleWin; //简单的弹框
    public LoadingWeiHuWindow ObjWeiHu;

    [SerializeField] private GameObject GobjMinganDiquTips; //敏感地区提示窗口

    [SerializeField] private LoadingBanBenControl banBen;

    [SerializeField] private Transform ZuoBiWindowParent;
    private ZuoBiWindows ZuoBiWindow;
    [SerializeField] private PermissionWindow permissionWindow;
    SignUpAndLogInWindow signUpAndLogInWindow;
    [SerializeField] private Transform popupParent;
    [SerializeField] private GameObject juhuaPanel;
    private Tweener simplePopupTweenLabel;
    private Tweener simplePopupTweenSprite;

    #endregion

    #region 公共方法


    /// <summary>
    /// Hides the simple popup, maintenance window, region tips, privacy and permission windows so
    /// only the cover shows. The logo handler must be attached here, before Start sets logoState.
    /// </summary>
    private void Awake()
    {
        instance = this;
        BrireRel.UIViewEx.SetActiveEx(SimpleWin, false);
        BrireRel.UIViewEx.SetActiveEx(ObjWeiHu, false);
        GobjMinganDiquTips.SetActive(false);
        yinSiWindow.HideYinSiWindow();
        permissionWindow.HidePermissionWindow();

        LoadingCover.InitLoadingCover();
        logoState.AddEvent(OnChangeLogoState);
    }


    /// <summary>
    /// Runs after this object's Awake, so the logo handler is already attached when RefreshLogo
    /// assigns the state.
    /// </summary>
    private void Start()
    {
        RefreshLogo();
        LoadingCover.ShowTips();
        banBen.HideShiling();
        banBen.CheckAPPChannel();
    }

    //需要更新
    public static void ShowDownNewPackage()
    {
        if (instance)
        {
            instance.InnerShowDownNewPackage();
        }
    }

    /// <summary>
    /// Shows the update page and hides the network-error page; showtishiwindows does the reverse.
    /// </summary>
    private void InnerShowDownNewPackage()
    {
        BrireRel.UIViewEx.SetActiveEx(dowloadPage, true);
        BrireRel.UIViewEx.SetActiveEx(NetwordError, false);
    }

    public static void ShowNetworkPage()
    {
        if (instance)
        {
            instance.InnerShowNetworkPage();
        }
    }

    private void InnerShowNetworkPage()
    {
        UnityEngine.Debug.Log("ShowNetworkPage===检查从哪进入？");
        // Clicking the error page's button then runs ReStart, which hides the page and reloads
        // through MgrLoadScene.
        showtishiwindows(ReStart);
    }

    /// <summary>
    /// Shared by both retry paths. The callback passed in replaces whatever the error button ran
    /// before, and the update page is hidden so only one of the two pages is visible.
    /// </summary>
    private void showtishiwindows(System.Action _onclick)
    {
        NetwordError.SetOnClickCallback(_onclick);
        BrireRel.UIViewEx.SetActiveEx(dowloadPage, false);
        BrireRel.UIViewEx.SetActiveEx(NetwordError, true);
    }

    private void ReStart()
    {
        UnityEngine.Debug.Log("ReStart===");
        BrireRel.UIViewEx.SetActiveEx(NetwordError, false);
        MgrLoadScene.instance.GoLoadScene();
    }

    /// <summary>
    /// Exactly one of the four logo objects is active: the one matching state.
    /// </summary>
    private void OnChangeLogoState(LogoState state)
    {
        BrireRel.UIViewEx.SetActiveEx(Logo_CN_new, state == LogoState.CN_new);
        BrireRel.UIViewEx.SetActiveEx(Logo_JP, state == LogoState.JP);
        BrireRel.UIViewEx.SetActiveEx(Logo_CN, state == LogoState.CN);
        BrireRel.UIViewEx.SetActiveEx(Logo_EN, state == LogoState.EN);
    }

    private void RefreshLogo()
    {
        // Japanese gives JP, and Chinese or ChineseSimplified give CN. Every other language,
        // ChineseTraditional included, gives EN.
        switch (GameLanguageIP.systemLanguage)
        {
            case SystemLanguage.Japanese:
                logoState.Value = LogoState.JP;
                break;
            case SystemLanguage.Chinese:
                logoState.Value = LogoState.CN;
                break;
            case SystemLanguage.ChineseSimplified:
                logoState.Value = LogoState.CN;
                break;
            default:
                logoState.Value = LogoState.EN;
                break;
        }
    }

    private void closetishiwindows()
    {
        BrireRel.UIViewEx.SetActiveEx(dowloadPage, false);
        BrireRel.UIViewEx.SetActiveEx(NetwordError, false);
    }

    //尝试获取网络数据
    private void TryGetIP()
    {
        // Both pages are hidden first. While the device reports NotReachable, showTryGetIPWindws
        // brings the error page back with TryGetIP as its callback, so each click retries. Once a
        // network is reported, JINX_GM_ENTRANCE is posted.
        closetishiwindows();
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_GM_ENTRANCE);
        }
        else
        {
            showTryGetIPWindws();
        }
    }

    public static void showTryGetIPWindws()
    {
        if (instance)
        {
            instance.InnershowTryGetIPWindws();
        }
    }

    private void InnershowTryGetIPWindws()
    {
        UnityEngine.Debug.Log("ShowNetworkPage===检查从哪进入？");
        showtishiwindows(TryGetIP);
    }

    public static void showGoogleLoading(bool _isshow)
    {
        if (instance)
        {
            instance.InnershowGoogleLoading(_isshow);
        }
    }

    private void InnershowGoogleLoading(bool _isshow)
    {
        googleLoading.SetActive(_isshow);
    }

    public static void ShowYinSiWindow(System.Action onAgreeYinSi)
    {
        if (instance)
        {
            instance.InnerShowYinSiWindow(onAgreeYinSi);
        }
    }

    private void InnerShowYinSiWindow(System.Action onAgreeYinSi)
    {
        // onAgreeYinSi is handed through unchanged. The second action given to the window shows
        // the localized Loading_Scene_Cancel_Tips popup.
        yinSiWindow.ShowYinSiWindow(onAgreeYinSi, () =>
        {
            ShowSimplePop(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("Loading_Scene_Cancel_Tips"));
        });
    }


    //弹出简单弹窗
    public static void ShowSimplePopupByLocalKey(string msgLocalKey)
    {
        // The key is resolved even when no instance exists; ShowSimplePop then drops the message.
        string info = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(msgLocalKey);
        ShowSimplePop(info);
    }


    //弹出简单弹窗
    public static void ShowSimplePop(string info)
    {
        if (instance)
        {
            // The SFX_Window sound plays before the popup, and only when an instance exists.
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao("SFX_Window");
            instance.SimpleWin.ShowSimplePop(info);
        }
    }

    public static void DownNewPackageByChannel(SunnyChannel channel)
    {
        // TapTap, TapTap_Global, Mooncake_Android_Global and any unlisted channel open
        // AppConstant.NewPackageUrl. Google and the three iOS channels go through their store
        // updaters instead. No instance is needed here, so this works without the UI.
        switch (channel)
        {
            case SunnyChannel.TapTap:
            case SunnyChannel.TapTap_Global:
            case SunnyChannel.Mooncake_Android_Global:
                Application.OpenURL(AppConstant.NewPackageUrl);
                break;
            case SunnyChannel.Google:
                GooglePlayStoreUpdater.UpdateGameAndFailToWebInGooglePlayStore();
                break;
            case SunnyChannel.iOS:
            case SunnyChannel.iOS_Global:
            case SunnyChannel.Mooncake_iOS_Global:
                AppleStoreUpdater.UpdateGameAndFailToWebInAppStore();
                break;
            default:
                Application.OpenURL(AppConstant.NewPackageUrl);
                break;
        }
    }

    public static void DownNewPackageForAll()
    {
        // Routes using the channel stored in AppConstant.
        DownNewPackageByChannel(AppConstant.SunnyChannel);
    }


    public static void ShowWeiHu(string _DataTime)
    {
        if (instance)
        {
            instance.InnerShowWeiHu(_DataTime);
        }
    }

    private void InnerShowWeiHu(string _DataTime)
    {
        // If the maintenance window is already open, a localized TING_FU_GONGGAO_SEVER popup is
        // shown as well, before the window is refilled.
        if (ObjWeiHu.gameObject.activeSelf)
        {
            ShowSimplePop(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("TING_FU_GONGGAO_SEVER"));
        }

        // Both looping sounds started here are stopped in InnerCloseWeihu.
        mAudioService.PlayLoopAudio("BGM_Story");
        mAudioService.PlayLoopAudio("SFX_MosiMima");
        // A message starting with 9999 gets the forbid window, whose action leads to the package
        // download instead of a retry. In both branches the two-character text \n in the message
        // becomes a real line break.
        if (_DataTime.StartsWith("9999"))
        {
            ObjWeiHu.ShowForbidTipsWindow(_DataTime.Replace(@"\n", "\n"), dowloadPage.DownNewPackageForGuoNei);
            return;
        }

        // Any other message gets the notice window, whose action is TryGetLoading.
        ObjWeiHu.ShowWeiHuNotice(_DataTime.Replace(@"\n", "\n"), TryGetLoading);
    }

    private void TryGetLoading()
    {
        // Keeps the maintenance window active while the retry is posted as JINX_GM_ENTRANCE.
        // CloseWeihu hides it and stops the sounds.
        BrireRel.UIViewEx.SetActiveEx(ObjWeiHu, true);
        ObjWeiHu.OnClickTryGetLoading();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_GM_ENTRANCE);
    }

    public static void CloseWeihu()
    {
        if (instance)
        {
            instance.InnerCloseWeihu();
        }
    }

    private void InnerCloseWeihu()
    {
        if (ObjWeiHu != null)
        {
            BrireRel.UIViewEx.SetActiveEx(ObjWeiHu, false);
        }

        mAudioService.StopAudio("BGM_Story");
        mAudioService.StopAudio("SFX_MosiMima");
    }


    private void QuiteGame()
    {
        Application.Quit();
    }

    public void ShowAreaLimit()
    {
        if (GobjMinganDiquTips != null)
        {
            GobjMinganDiquTips.SetActive(true);
        }
    }

    public static void ShowZuoBiWindows(string Reason)
    {
        if (instance)
        {
            instance.InnerShowZuoBiWindows(Reason);
        }
    }


    private async void InnerShowZuoBiWindows(string Reason)
    {
        // Created once under ZuoBiWindowParent from the UI/EN_CN/EN/ZuoBi_Win path and then
        // reused. Because this is async void, the static caller can return before the window
        // exists on the first call.
        if (ZuoBiWindow == null)
        {
            ZuoBiWindow = await ZuoBiWindowParent.AddChildEx<ZuoBiWindows>("UI/EN_CN/EN/ZuoBi_Win", isPersist: false);
        }

        ZuoBiWindow.ShowZuobiWindows(Reason);
    }


    public static void LoadCompelte()
    {
        if (instance)
        {
            // Hands completion to the cover, which stops its dot and progress animation.
            instance.LoadingCover.LoadCompelte();
        }
    }

    public static void ShowPermissionWindow(System.Action onComfirm)
    {
        if (instance)
        {
            instance.InnerShowPermissionWindow(onComfirm);
        }
    }

    private void InnerShowPermissionWindow(System.Action onComfirm)
    {
        permissionWindow.ShowPermissionWindow(onComfirm);
    }


    public static async void ShowSignUpAndLogInWindow(bool isLogin, bool isNewbie, Action<JinxUser> SignUpSuccessCallBack,
        Action<JinxUser> LoginSuccessCallBack)
    {
        if (instance)
        {
            // Created once under popupParent on first use. Later calls only re-show it with the
            // new flags and callbacks.
            if (!instance.signUpAndLogInWindow)
            {
                instance.signUpAndLogInWindow = await instance.popupParent.AddChildEx<SignUpAndLogInWindow>(
                    "UI/Home/Pop_LoginOrSignUp", new Vector3(0, 0, -1000));
            }

            instance.signUpAndLogInWindow.ShowWindow(isLogin, isNewbie, SignUpSuccessCallBack, LoginSuccessCallBack);
        }
    }

    public static void HideSignUpAndLogInWindow()
    {
        if (instance)
        {
            // There is nothing to hide if the window has never been created.
            if (instance.signUpAndLogInWindow)
            {
                instance.signUpAndLogInWindow.gameObject.SetActive(false);
            }
        }
    }


    public static void JuhuaShow()
    {
        // Needs both an instance and an assigned panel; otherwise nothing happens.
        if (instance && instance.juhuaPanel)
        {
            instance.juhuaPanel.SetActive(true);
        }
    }

    public static void JuhuaHide()
    {
        if (instance && instance.juhuaPanel)
        {
            instance.juhuaPanel.SetActive(false);
        }
    }

    #endregion
}
