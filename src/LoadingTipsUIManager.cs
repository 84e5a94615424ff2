/*
 * Routes popups the same way as DownLoadAssetUiManager, for a scene with no logo or progress
 * cover. A static instance set in Awake backs static entry points for the update, network-error,
 * maintenance, privacy, ZuoBi and permission windows. Instead of driving a cover, completion runs
 * a callback that callers register with SetCompleteCallBack before LoadCompelte. The simple-popup
 * methods here are instance methods and skip the instance check.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

public class LoadingTipsUIManager : MonoBehaviour
{
    public const string LuJing = "UI/loading/LoadingTipsUIManager";
    /// <summary>
    /// Set in Awake. The static wrappers do nothing while it is null or destroyed.
    /// </summary>
    private static LoadingTipsUIManager instance; //单例
    [SerializeField] LoadingNetwordError NetwordError;
    [SerializeField] LoadingGengXinWindow dowloadPage;
    [SerializeField] private GameObject googleLoading;

    /// <summary>
    /// Holds at most one callback, and each SetCompleteCallBack replaces the previous one. It stays
    /// set after LoadCompelte runs, so a second LoadCompelte invokes it again.
    /// </summary>
    private Action completeCallBack;


    [SerializeField] private GameObject GamecenterLoading;

    [SerializeField] JinxYinSiWindow yinSiWindow;
    [SerializeField] private LoadingSimpleWin SimpleWin; //简单的弹框
    public LoadingWeiHuWindow ObjWeiHu;
    [SerializeField] private Transform ZuoBiWindowParent;
    [SerializeField] private PermissionWindow permissionWindow;

    private ZuoBiWindows ZuoBiWindow;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }


    /// <summary>
    /// Hides the simple popup, maintenance, privacy and permission windows so the scene opens
    /// without overlays.
    /// </summary>
    private void Awake()
    {
        instance = this;
        BrireRel.UIViewEx.SetActiveEx(SimpleWin, false);
        BrireRel.UIViewEx.SetActiveEx(ObjWeiHu, false);
        yinSiWindow.HideYinSiWindow();
        permissionWindow.HidePermissionWindow();
    }


    //需要更新
    public static void ShowDownNewPackage()
    {
        if (instance)
        {
            instance.InnerShowDownNewPackage();
        }
    }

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
        // The error page's button then reloads the scene through ReStart.
        showtishiwindows(ReStart);
    }

    /// <summary>
    /// Installs the button's callback and makes the error page the only one of the two pages shown.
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


    private void closetishiwindows()
    {
        BrireRel.UIViewEx.SetActiveEx(dowloadPage, false);
        BrireRel.UIViewEx.SetActiveEx(NetwordError, false);
    }

    //尝试获取网络数据
    private void TryGetIP()
    {
        // Pages are hidden first. Without a reported network, the error page returns with TryGetIP
        // as its callback, so each click retries; otherwise JINX_GM_ENTRANCE is posted.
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
        // The second action given to the window pops the localized Loading_Scene_Cancel_Tips
        // message.
        yinSiWindow.ShowYinSiWindow(onAgreeYinSi, () =>
        {
            ShowSimplePop(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("Loading_Scene_Cancel_Tips"));
        });
    }

    public  void ShowSimplePopupByLocalKey(string msgLocalKey)
    {
        string info = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(msgLocalKey);
        ShowSimplePop(info);
    }

    /// <summary>
    /// Unlike the static ShowSimplePop in DownLoadAssetUiManager, this needs a reference to this
    /// component.
    /// </summary>
    public  void ShowSimplePop(string info)
    {
        mAudioService.PlayYinXiao("SFX_Window");
        SimpleWin.ShowSimplePop(info);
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
        // An already open maintenance window also triggers the TING_FU_GONGGAO_SEVER popup.
        if (ObjWeiHu.gameObject.activeSelf)
        {
            ShowSimplePop(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("TING_FU_GONGGAO_SEVER"));
        }

        mAudioService.PlayLoopAudio("BGM_Story");
        mAudioService.PlayLoopAudio("SFX_MosiMima");
        // Messages starting with 9999 open the forbid window with the package-download action;
        // others open the notice with TryGetLoading as the retry. Both branches turn the two
        // characters \n into line breaks.
        if (_DataTime.StartsWith("9999"))
        {
            ObjWeiHu.ShowForbidTipsWindow(_DataTime.Replace(@"\n", "\n"), dowloadPage.DownNewPackageForGuoNei);
            return;
        }

        ObjWeiHu.ShowWeiHuNotice(_DataTime.Replace(@"\n", "\n"), TryGetLoading);
    }

    /// <summary>
    /// Posts JINX_GM_ENTRANCE while keeping the maintenance window shown. CloseWeihu hides it and
    /// stops the two loops started in InnerShowWeiHu.
    /// </summary>
    private void TryGetLoading()
    {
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


    public static void SetCompleteCallBack(Action _completeCallBack)
    {
        if (instance)
        {
            instance.completeCallBack = _completeCallBack;
        }
    }

    public static void LoadCompelte()
    {
        if (instance)
        {
            // Does nothing when no callback was registered.
            instance.completeCallBack?.Invoke();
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
        // Created on first request and reused afterwards.
        if (ZuoBiWindow == null)
        {
            ZuoBiWindow = await ZuoBiWindowParent.AddChildEx<ZuoBiWindows>("UI/EN_CN/EN/ZuoBi_Win", isPersist: false);
        }

        ZuoBiWindow.ShowZuobiWindows(Reason);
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
}
