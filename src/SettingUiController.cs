/*
 * Runs the settings screen: a button page built by settingButtonManager, whose actions call back
 * into this class, and sub-pages under WindowParent that are shown one at a time through ShowPage.
 * Each sub-page sets the back action to ReturnToButtonPage. The button page sets it to
 * JinxSettingUIHide, which deactivates this object and calls the close callback given by its
 * owner. SettingUIManager sets that callback before it calls JinxSettingUIShow. Account actions
 * such as logout, deletion, sign-up and binding go through confirmation windows, user-data saves
 * and server calls.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class SettingUiController : MonoBehaviour
{
    [SerializeField]
    private GameObject container;

    [SerializeField]
    private GameObject LoadingPage;
    
    public GameObject WindowParent;
    public GameObject WindowTittle;
    public GameObject ChangeGenderWindow;
    public GameObject ChangeLanguagePage;
    public GameObject FeedbackPage;
    public GameObject SignUpAndLogInPage;
    public GameObject ChangePeiYinPage;
    public GameObject ChangeGuanZhuPage;
    
    [SerializeField]
    private GameObject GobjZhuCeBtnGuidePoint;
    [SerializeField]
    private AccountControlWindow accountControlWindowa;
    [SerializeField]

    private GameObject accountControlBtn;

    [SerializeField]
    private GameObject ShouShiSettingWindow;

    [SerializeField]
    private SettingWarningWindow WarningWindow;
    /// <summary>
    /// Read from the user info service on every access, so it reflects logins made while the screen
    /// is open.
    /// </summary>
    private bool IsLogIn
    {
        get
        {
            return userInfoService.GetUserIsLogIn();
        }
    }
    [SerializeField]
    private SettingButtonManager settingButtonManager;
    [SerializeField]
    private SettingUserInfoManager userInfoManager;
    [SerializeField]
    private SettingPageUserIconListManager UserIconPage;
    [SerializeField]
    private ChangeNickNameWindow ChangeNickNameWindow;

    /// <summary>
    /// Created by ChangeAppIcon on first use and reused after that; stays null until then.
    /// </summary>
    private SettingPageChangeAppIcon AppIconPage;

    private MooncakeChooseLoginWindow mooncakeChooseLoginWindow;

    [SerializeField]
    private GameObject gobjHidePanel;

    private JinxUserInfoService userInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }
    private QuaviRiaDataService gameDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
        }
    }
    private string UserInfo
    {
        get
        {
            return userInfoService.GetJinxUserInfo();
        }
    }
    private bool IsChangeNickName
    {
        get
        {
            return userInfoService.GetNickNameIsChange();
        }
    }

    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }


    /// <summary>
    /// Set by StartGuide when the settings guide starts. Cleared on each show and when ClickSignUp
    /// hides the guide point.
    /// </summary>
    private bool isInGuide = false;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SETTING_UI_ChangeNickName);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SETTING_RETURN_BTN_PAGE);
    }

    /// <summary>
    /// Resets the screen each time it opens. It hands page callbacks to the user info and icon
    /// managers, rebuilds the buttons for the current login state, and hides every sub-page and the
    /// warning window. The guide starts only when the old-guide flag is off and the settings-page
    /// guide is not finished.
    /// </summary>
    public void JinxSettingUIShow()
    {
        userInfoManager.InitUserInfo(ShowLoading, ReturnToButtonPage, ChangeUserIcon, ChangeNickName, ShowChangeGender);
        UserIconPage.InitUserIconListManager(SelectUserIcon, MoveOutSettingPage, MoveInSettingPage);
        IniteSettingButtons(IsLogIn);
        settingButtonManager.gameObject.SetActive(true);
        IniteWindowParent();
        WarningWindow.SetActiveEx(false);
        FlurryStatisticsGame.Setting_Btn_Signup_info(1, 0, 0, 0, 0);
        this.gameObject.SetActive(true);
        isInGuide = false;
        GobjZhuCeBtnGuidePoint.SetActiveEx(false);
        if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SettingPage))
        {
            StartGuide();
        }
        GuidePanleSFX.StopALLNoise = true;
        accountControlBtn.SetActiveEx(true);
        // On the button page, back closes the whole settings screen.
        SetAndBackToHideSetting();
        accountControlWindowa.InitWindow(SaveUserData, OnlyClickLogOut,OnClickDeleteAccount);
        HideHidePanel();
    }

    private void SaveUserData()
    {
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, true, null);
    }
    /// <summary>
    /// Hides every child first, so no sub-page from an earlier visit is still showing when the
    /// parent is activated.
    /// </summary>
    private void IniteWindowParent()
    {
        CloseWindowParentAllChildren();
        WindowParent.SetActiveEx(true);
    }
    /// <summary>
    /// Deactivates every direct child of WindowParent, including AppIconPage once it is added
    /// there. This is what lets ShowPage leave only one page visible.
    /// </summary>
    private void CloseWindowParentAllChildren()
    {
        for(int i = 0; i < WindowParent.transform.childCount; i++)
        {
            WindowParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    private void AccountControl()
    {
        ShowPage(accountControlWindowa.gameObject, gameDataService.GetLanguage("NewSettingWindowTittle_LogIn"));
    }
    public void ShowHidePanel(bool show)
    {
        gobjHidePanel.SetActive(show);
    }

    public void ShowHidePanel()
    {
        ShowHidePanel(true);
    }
    
    public void HideHidePanel()
    {
        ShowHidePanel(false);
    }
    /// <summary>
    /// Uses the sign-up/log-in page's control for deletion and gives it SaveDataAndLogOut as its
    /// callback.
    /// </summary>
    private void OnClickDeleteAccount()
    {
        SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().DeleteAccount(SaveDataAndLogOut);
    }
    #region ChangeUserInfo

    public void ChangeAccount()
    {
        SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(this, UserChooseAccountType.ChangeAccount);

        ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("NewSettingWindowTittle_LogIn"));
    }
    /// <summary>
    /// Gender can be changed only while logged in. Otherwise the sign-up page opens, along with its
    /// guide handling.
    /// </summary>
    private void ShowChangeGender()
    {
        if (IsLogIn)
        {
            ChangeGenderWindow.GetComponent<SettingJinxGenderPage>().Inite(true, false, ChangeGenderCallBack);
            ShowPage(ChangeGenderWindow, gameDataService.GetLanguage("NewSettingWindowTittle_ChangeGender"));
        }
        else
        {
            ClickSignUp();
        }
    }
    /// <summary>
    /// Refreshes the gender display on the user info panel before leaving the gender page.
    /// </summary>
    private void ChangeGenderCallBack()
    {
        userInfoManager.SetGenderSprNameAndColor();
        ReturnToButtonPage();
    }
    /// <summary>
    /// The nickname window gets userInfoManager.RealChangeNewNickName as its handler, so the new
    /// name is applied through the user info manager.
    /// </summary>
    private void ChangeNickName()
    {
        ChangeNickNameWindow.InitNickNameWindow(userInfoManager.RealChangeNewNickName);
        ShowPage(ChangeNickNameWindow.gameObject, gameDataService.GetLanguage("NewSettingWindowTittle_ChangeNickName"));
    }
    

    /// <summary>
    /// This overload is the toggle handed to InitUserInfo; the public overloads let other code show
    /// or hide the loading page.
    /// </summary>
    private void ShowLoading(bool show)
    {
        LoadingPage.SetActive(show);
        
    }

    public void ShowLoading()
    {
        ShowLoading(true);
    }

    public void HideLoading()
    {
        ShowLoading(false);
    }

    /// <summary>
    /// The back action for every sub-page. It makes back close the settings again, hides all
    /// sub-pages and shows the button page.
    /// </summary>
    private void ReturnToButtonPage()
    {
        SetAndBackToHideSetting();
        CloseWindowParentAllChildren();
        settingButtonManager.SetActiveEx(true);
    }
 
    #endregion

    #region ButtonFunction
    /// <summary>
    /// ShowUserIconWindow runs first, to set the entry flag and post the head-icon refresh, before
    /// the page and its list are shown.
    /// </summary>
    private void ChangeUserIcon()
    {
        ShowUserIconWindow();
        ShowPage(UserIconPage.gameObject, gameDataService.GetLanguage("ChangeUserIconPage_title"));
        UserIconPage.ShowUserIconList();
    }

    /// <summary>
    /// The first call loads the prefab under WindowParent between JuhuaShow and JuhuaHide and
    /// passes it the warning handler. Later calls skip straight to ShowPage with the cached page.
    /// </summary>
    private async void ChangeAppIcon()
    {

        if (AppIconPage == null)
        {
            JinxCommonPopup.JuhuaShow();
            AppIconPage = await WindowParent.transform.AddChildEx<SettingPageChangeAppIcon>("UI/Setting/ChangeAppIcon");
            AppIconPage.InitAppIconManager(ShowWarningWindowByWindowPage);
            JinxCommonPopup.JuhuaHide();
        }

        ShowPage(AppIconPage.gameObject, gameDataService.GetLanguage("ChangeAppIcon_title"));
    }

    public void ShowLanguageList()
    {
        // Warnings from the language list go through ShowWarningWindowByWindowPage, so closing
        // them sets back to return to the button page.
        ChangeLanguagePage.GetComponent<LanguageListController>().Inite(ShowWarningWindowByWindowPage);
        ShowPage(ChangeLanguagePage, gameDataService.GetLanguage("LANGUAGE"));
    }

    public void ShowFeedbackList()
    {
        FeedbackPage.GetComponent<FeedbackListController>().Inite();
        ShowPage(FeedbackPage, gameDataService.GetLanguage("Message_Windows_MessageList_FeedBackButton_Name"));
    }
    public void ClickLogIn()
    {
        SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(this, UserChooseAccountType.LogIn);
        ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("NewSettingWindowTittle_LogIn"));
    }
    public void ClickSignUp()
    {
        // Same page as ClickLogIn, opened with the SignIn type and the sign-up title.
        SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(this, UserChooseAccountType.SignIn);
        ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("NewSettingWindowTittle_SignUp"));
        // Only during the guide: hides the guide point and ends guide mode, so opening sign-up
        // later does nothing extra.
        if (isInGuide)
        {
            GobjZhuCeBtnGuidePoint.SetActiveEx(false);
            isInGuide = false;
        }
    }

    /// <summary>
    /// The common entry for every sub-page. It hides all WindowParent children and the button page.
    /// If a title object is set, it writes the title into the UILabel on that object's first child.
    /// Back then returns to the button page instead of closing the settings. The requested page is
    /// activated last, so it is the only visible child.
    /// </summary>
    private void ShowPage(GameObject NeedShowPage, string TittleString)
    {
        CloseWindowParentAllChildren();
        settingButtonManager.SetActiveEx(false);

        if (WindowTittle != null)
        {
            WindowTittle.transform.GetChild(0).GetComponent<UILabel>().text = TittleString;
            WindowTittle.SetActive(true);
        }
        
        AlneNorADManager.SetonClickAndBackBth(ReturnToButtonPage);

        NeedShowPage.SetActive(true);
    }
    /// <summary>
    /// Callers choose closeWarningWindow. Button-page actions pass SetAndBackToHideSetting;
    /// sub-pages pass the ReturnToButtonPage lambda through ShowWarningWindowByWindowPage. A sound
    /// plays with every warning.
    /// </summary>
    private void ShowWarningWindow(string WarningTips1, string WarningTips2, System.Action CallBack, System.Action closeWarningWindow, string Languege = "")
    {
        WarningWindow.ShowWarningWindow(WarningTips1, WarningTips2, CallBack, closeWarningWindow, Languege);
        mAudioService.PlayYinXiao("KejiTaskIn",0.6f);
    }

    public void ShowWarningWindowByWindowPage(string WarningTips1, string WarningTips2, System.Action CallBack, string Languege = "")
    {
        ShowWarningWindow(WarningTips1, WarningTips2, CallBack, () =>
        {
            AlneNorADManager.SetonClickAndBackBth(ReturnToButtonPage);
        }, Languege);
    }
    /// <summary>
    /// Rebuilds the buttons as logged in whatever IsLogIn returns, then goes back to the button
    /// page. Both sign-up success paths reach this after a 0.5 s wait.
    /// </summary>
    public void ShowUserInfo()
    {
        IniteSettingButtons(true);
        ReturnToButtonPage();
    }

    /// <summary>
    /// When stored user info is a non-empty string, it is parsed as JSON and its picString field is
    /// replaced with the chosen icon name. The local icon and equipped id are updated, and the
    /// whole modified JSON is sent with UpdateUserInfo. Example: stored picString "a" and chosen
    /// "b" sends the same object with picString "b". With empty info, only the return to the button
    /// page happens.
    /// </summary>
    public void SelectUserIcon(UserIcon _SelectedUserIcon)
    {
        string strUserInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
        if (!string.IsNullOrEmpty(strUserInfo))
        {
            JObject jObject = JObject.Parse(strUserInfo);
            jObject["picString"] = _SelectedUserIcon.IconName;
            userInfoManager.UpdateUserIcon(_SelectedUserIcon.IconName);
            JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetCurEquipedUserIconId(_SelectedUserIcon.IconName);
            JinxHttpClien.SharedJinxHttpClien().UpdateUserInfo(jObject.ToString(), null, null);
        }
        ReturnToButtonPage();
    }


    private VwDialogs4ShouGanControl ShowGanWindow = null;
    /// <summary>
    /// The first call loads the prefab under this transform through a callback. That callback
    /// caches it, zeroes its position and calls Init once. Both paths slide the settings container
    /// out before showing and pass OnCloseShouGanWindow, which slides it back.
    /// </summary>
    public void ShowShouGanWindow()
    {

        if (ShowGanWindow == null)
        {
            this.transform.AddChildEx<VwDialogs4ShouGanControl>("UI/ShouGan", obj =>
            {
                ShowGanWindow = obj;
                ShowGanWindow.transform.localPosition = new Vector3(0, 0, 0);
                ShowGanWindow.Init();
                MoveOutSettingPage();
                ShowGanWindow.ShowShowGanControl(OnCloseShouGanWindow);
                mAudioService.PlayYinXiao("KejiTaskIn",0.6f);
            });
        }
        else
        {
            MoveOutSettingPage();
            ShowGanWindow.ShowShowGanControl(OnCloseShouGanWindow);
            mAudioService.PlayYinXiao("KejiTaskIn",0.6f);
        }

    }

    private void OnCloseShouGanWindow()
    {
        MoveInSettingPage();
        SetAndBackToHideSetting();
    }

    /// <summary>
    /// The back action used while the button page is visible. Several popups restore it when they
    /// close.
    /// </summary>
    private void SetAndBackToHideSetting()
    {
        AlneNorADManager.SetonClickAndBackBth(JinxSettingUIHide);
    }

    private System.Action CloseSettingCallBack;
    public void SetCloseSettingCallBack(System.Action callBack)
    {
        CloseSettingCallBack = callBack;
    }
    /// <summary>
    /// Only deactivates this object. Destroying it is left to the close callback, which in
    /// SettingUIManager destroys this GameObject.
    /// </summary>
    private void JinxSettingUIHide()
    {
        this.gameObject.SetActive(false);

        if (CloseSettingCallBack != null)
        {
            CloseSettingCallBack();
        }
    }

    private void ClickDownloadData()
    {
        string Tips0 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_DownLoadData_Tips0");
        string Tips1 = "[FF7878]" + JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_DownLoadData_Tips1");
        // Confirming runs DownLoadDataCallBack. Closing makes back close the settings again.
        ShowWarningWindow(Tips0, Tips1, DownLoadDataCallBack, SetAndBackToHideSetting, "");
    }

    private void DownLoadDataCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        // DownLoadDataFail is the failure handler passed to the download; it hides the popup shown
        // just above and shows the network-check popup.
        GameGate.sharedInstance.DownLoadUserInfo(DownLoadDataFail, false);
    }

    public void DownLoadDataFail()
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
    }

    private void ShowFilterWarning()
    {
        string FilterOnTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_OpenLvJing_Tips");
        string FilterOffTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_CloseLvJing_Tips");

        // The tip describes the switch about to happen. If the filter is on now, the turn-off tip
        // is shown; if it is off, the turn-on tip is shown.
        string showTips = GameGate.sharedInstance._OpenLvjing() ? FilterOffTips : FilterOnTips;
        ShowWarningWindow(showTips, "", ClickFilterCallBack, SetAndBackToHideSetting);
    }

    private void ClickFilterCallBack()
    {
        // Stores the inverse of the current filter state and then reloads the scene, passing null.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowLvJing(!GameGate.sharedInstance._OpenLvjing());
        MgrLoadScene.instance.GoLoadScene(null);
    }

    private void ShowGuideTipsWindows()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuideTipsPopup(() => SetAndBackToHideSetting());
    }

    private void ShowCDKEYWindows()
    {
        // The CDKEY window is placed under this transform at local z -2000. Its close action makes
        // back close the settings again.
        JinxCommonPopup.jinxCommonPopupInstance.ShowCDKEYWindows(() => SetAndBackToHideSetting(), "", transform, new Vector3(0, 0, -2000));
    }
    private void ContactUs()
    {
        ShowGuanZhuList();
    }

    private void JumpToSina()
    {
        Application.OpenURL("https://weibo.example/studio-page");
    }

    private void JumpToWeChat()
    {
        Application.OpenURL("https://wechat.example/studio-page");
    }
    private void VisitFaceBookPage()
    {
        Application.OpenURL("https://facebook.example/studio-page");
    }

    public void OnlyClickLogOut()
    {
        string Tips0 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_Loginout_Tips0");
        string Tips1 = "[FF7878]" + JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_Loginout_Tips1");

        // Confirming runs SaveDataAndLogOut, which reaches LogOut through the save call's
        // callback.
        ShowWarningWindow(Tips0, Tips1, SaveDataAndLogOut, SetAndBackToHideSetting);
    }
    
    public void ClickLogOut()
    {
        string Tips0 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_Loginout_Tips0");
        string Tips1 = "[FF7878]" + JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_Loginout_Tips1");

        ShowWarningWindow(Tips0, Tips1, SaveDataAndLogOut, SetAndBackToHideSetting);
    }


    public void ClickGameCenterLogin()
    {
    }

    private void GameCenterLogin()
    {
        GameGate.sharedInstance.isGameCenter = true;
        LogOut();
    }

    private void ClearThidIDLogOut()
    {
        LogOut();
    }
    /// <summary>
    /// Clears the third id first. A third-party session needs network to sign out of SDKGameCenter,
    /// which then continues into _LogOut. Offline, only the network-check popup appears and no
    /// logout happens. Other sessions go straight to _LogOut, which checks the network again before
    /// clearing the save and calling CFLogOut.
    /// </summary>
    public void LogOut()
    {
        FlurryStatisticsGame.Setting_Btn_Signup_info(1, 0, 1, 0, 0);
        GameGate.sharedInstance.ClearThidID();
        if (SDKGameCenter.sharedInstance.m_isThird)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                
                SDKGameCenter.sharedInstance.SignOut(_LogOut);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        }
        else
        {
            _LogOut();
        }
    }

    private void _LogOut()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            JinxHttpClien.SharedJinxHttpClien().CleanGAMESAVE();
            GameGate.sharedInstance.CFLogOut(true);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
    }

    private void VivoLogOut()
    {
        _LogOut();
    }

    private void OppoLogOut()
    {
    }
    /// <summary>
    /// After binding or unbinding, refreshes the third-party button and rebuilds the buttons as
    /// logged in.
    /// </summary>
    private void SetBindThirdSuceesCallBack()
    {
        settingButtonManager.RefreshThirdBth();
        IniteSettingButtons(true);
    }

    private void ShowYinPinSettingWindow()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowYinPinSetting(() => SetAndBackToHideSetting());
    }

    /// <summary>
    /// The delegates are passed in parameter order. This method runs on every show, after a bind or
    /// unbind, and from ShowUserInfo.
    /// </summary>
    private void IniteSettingButtons(bool _isLogIn)
    {
        settingButtonManager.InitBtn(
            _isLogIn,
            this.gameObject,
            ContactUs,
            ShowYingSiWindows,
            ShowPeiYinList,
            ShowLanguageList,
            ShowCDKEYWindows,
            ShowGuideTipsWindows,
            ShowShouGanWindow,
            ShowShiPeiSettingWindow,
            ShowYinPinSettingWindow,
            ChangeAppIcon
            );
    }


    public void ShowUserIconWindow()
    {
        // The entry flag is only ever set to true here, never reset.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetEntryChangeUseIcon())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetEntryChangeUseIcon(true);
        }

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_HEADICON);
        FlurryStatisticsGame.Setting_Btn_Signup_info(0, 1, 0, 0, 0);
        this.gameObject.SetActive(true);
    }

    private void MoveOutSettingPage()
    {
        // Moves the container off-screen by setting its local x to 10000 instead of deactivating
        // it, so this object stays active under an overlay. MoveInSettingPage sets x back to 0.
        container.transform.SetLocalVector3_X(10000f);    
    }
    private void MoveInSettingPage()
    {
        container.transform.SetLocalVector3_X(0f);
    }
    #endregion

    

    private void FAQ() { }

    private void ChangePassWord()
    {
        // Success for this ResetAccount type is handled in SignUpSuccess, which shows the reset
        // popup instead of the sign-up reward.
        SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(this, UserChooseAccountType.ResetAccount);

        ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("SettingUi_WindowTittle_ResetAccount"));
    }

    private IEnumerable DelayGetFollowUsReward()
    {
        yield return new WaitForSeconds(0.5f);
        JinxReward jinxReward = new JinxReward();
        jinxReward.rewardType = "q001";
        jinxReward.rewardCount = 100;
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetISFollowUS())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetISFollowUS(true);
        }
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jinxReward, null, GetRewardWay.Normal);
    }


    private void ShowYingSiWindows()
    {
        Application.OpenURL(AppConstant.YinSiUrl);
    }
    private void ShowYinSiPopWindowInGame()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGobjYinSiWindow();
    }

    /// <summary>
    /// For a logged-in user, the settings guide is marked over and never shown. Otherwise guide
    /// mode starts, and the guide step's callback shows the sign-up guide point that ClickSignUp
    /// later hides.
    /// </summary>
    private void StartGuide()
    {
        if (IsLogIn)
        {
            GuideStepInvoker.SetElmeTiaOver(ElmeTiaXiaoBaiModule.SettingPage);
            return;
        }
        isInGuide = true;
        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.SettingPage, 1, null, (() => { GobjZhuCeBtnGuidePoint.SetActive(true); }), null, false);
    }

    private void SaveDataAndLogOut()
    {
        // LogOut is the save call's callback, so logout starts from the HTTP client's save and is
        // not called directly here.
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(true, true, LogOut);
    }

    #region PeiYin
    /// <summary>
    /// Fits PeiYinListChoose's three-argument handler by leaving the language argument at its
    /// default.
    /// </summary>
    private void ShowWarningWindowForPeiYin(string WarningTips1, string WarningTips2, System.Action CallBack)
    {
        ShowWarningWindowByWindowPage(WarningTips1, WarningTips2, CallBack);
    }

    public void ShowPeiYinList()
    {
        ChangePeiYinPage.GetComponent<PeiYinListChoose>().Inite(ShowWarningWindowForPeiYin);
        ShowPage(ChangePeiYinPage, gameDataService.GetLanguage("VoiceLanguSet"));
    }
    #endregion
    
    #region ChangeGuanZhu
    private void ShowGuanZhuList()
    {
        // The page is activated before ShowGuanZhuWindows is called on it.
        ShowPage(ChangeGuanZhuPage, gameDataService.GetLanguage("SettingWindow_Button_FollowUs"));
        ChangeGuanZhuPage.GetComponent<GuanZhuPageListController>().ShowGuanZhuWindows(CanGetReward);
    }

    private void CanGetReward()
    {
        
    }
    #endregion


    #region 忘记密码
    private void ForgetPassWord()
    { 
        VisitFaceBookPage();
    }

    /// <summary>
    /// A reset shows the reset popup and refreshes the user info after 0.5 s. Any other type goes
    /// through the reward flow, which ends in SignUpSuccCallBack with its own popup and the same
    /// delayed refresh.
    /// </summary>
    public void SignUpSuccess(UserChooseAccountType CurChooseType)
    {
        if (CurChooseType == UserChooseAccountType.ResetAccount)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommoPopup_SimplePopup_Tips_ResetAccountSucc"));
            StartCoroutine(WaitToShowUserInfo());
        }
        else
        {
            SignUpSuccGetRw();
        }
    }


    public void SignUpSuccGetRw()
    {
        SignUpSuccGetRw(SignUpSuccCallBack);
    }

    /// <summary>
    /// Parses entries written as "type,count" into JinxReward objects. "q001,200" gives one reward
    /// of type q001 with count 200. Each entry needs a comma and an integer count, or the split or
    /// int.Parse step throws.
    /// </summary>
    public void SignUpSuccGetRw(System.Action callBack)
    {

        string SignUpReward = "q001,200";

        List<JinxReward> jinxRewards = new List<JinxReward>();
        // Only the type "q001" is logged, through Diamond_Get_Way_SettingSignUp with its count.
        // Every other type is skipped.
        void GetRwSetByteFlurry(string RwType,int RwCount)
        {
            if (RwType.StartsWith("q"))
            {
                if (RwType.Equals("q001"))
                {
                    FlurryStatisticsGame.Diamond_Get_Way_SettingSignUp(RwCount);
                }
            }
        }

        string[] strRewards = new string[] { SignUpReward };
        for (int i = 0; i < strRewards.Length; i++)
        {
            JinxReward rwd = new JinxReward();
            string[] rewardinfos = strRewards[i].Split(',');
     
            rwd.rewardType = rewardinfos[0];
            rwd.rewardCount = int.Parse(rewardinfos[1]);
            jinxRewards.Add(rwd);

            GetRwSetByteFlurry(rewardinfos[0], int.Parse(rewardinfos[1]));
        }

        // The settings object stays hidden while the reward page shows. The close callback
        // reactivates it before running callBack, so the coroutine in SignUpSuccCallBack starts on
        // an active object, as StartCoroutine requires.
        gameObject.SetActiveEx(false);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(jinxRewards);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
        {
            gameObject.SetActiveEx(true);
            if (callBack != null)
            {
                callBack();
            }
        });
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null, GetRewardWay.Normal);
    }

    public void SignUpSuccCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Singup_singinSuccess_Tips"));
        StartCoroutine(WaitToShowUserInfo());
    }

    /// <summary>
    /// Waits 0.5 s of scaled time before rebuilding the logged-in buttons.
    /// </summary>
    IEnumerator WaitToShowUserInfo()
    {
        yield return new WaitForSeconds(0.5f);
        ShowUserInfo();
    }


    /// <summary>
    /// The settings container slides out while the popup is open. Its close action slides it back
    /// and makes back close the settings again.
    /// </summary>
    private void ShowShiPeiSettingWindow()
    {
        MoveOutSettingPage();
        JinxCommonPopup.jinxCommonPopupInstance.ShowShiPeiSettingWindow(() =>
        {
            MoveInSettingPage();
            SetAndBackToHideSetting();
        });
    }
    private void ShowShouShiSettingWindow()
    {
        ShowPage(ShouShiSettingWindow,gameDataService.GetLanguage("Setting_ButtonName_ShouShi"));
    }
    /// <summary>
    /// Works as a toggle. If the stored user has a third_auth_type, it unbinds that type. Otherwise
    /// it gets an id and type from JinxBindThirdController and binds them. Both success paths show
    /// a popup by local key and refresh the buttons.
    /// </summary>
    private void BindThird()
    {
        JinxUser jinxUser = JinxUser.GetJinxUserByJson(true);

        if (!string.IsNullOrEmpty(jinxUser.third_auth_type))
        {
            HttpClient.ShareSingleTon.UnbindThirdID(jinxUser.third_auth_type, () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("解绑成功");
                SetBindThirdSuceesCallBack();
            });
        }
        else
        {
            JinxBindThirdController.BindThird((thirdId,thirdAuthType)=>
            {
                HttpClient.ShareSingleTon.BindThirdID(thirdId, thirdAuthType, () =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("绑定成功");
                    SetBindThirdSuceesCallBack();
                });
            });
        }
    }


    #endregion
}
