/*
 * Drives one account window in four modes: sign up, log in, change account and reset account.
 * IniteWindow must be called before any other member, because it sets the owning controller and
 * the input validators. Sign-up validates the inputs, asks for confirmation outside SignIn mode,
 * then sends the stored user record with the new credentials merged in. Login sends the
 * credentials and passes CheckLogIn as the callback, which asks for confirmation before LogIn
 * loads the saved game. Third-party buttons log in or bind, depending on CurChooseType.
 */
using System;
using LitJson;
using BrireRel;
using UnityEngine;

public class SignUpAndLogInWindowControl : MonoBehaviour {
    [SerializeField] private UIInput usernameLabel;

    [SerializeField] private UIInput passwordLabel;

    [SerializeField] private GameObject GobjSignUp;

    [SerializeField] private GameObject GobjLogIn;
    [SerializeField] private GameObject GobjResetAccount;
    [SerializeField] private JinxSwichThirdAccount DiSanfang;

    [SerializeField] private GameObject SignUpBtnInLogInPage;

    [SerializeField] private GameObject GobjTips;

    [SerializeField] private GameObject GobjWrong;

    [SerializeField] private UILabel LabTips;

    [SerializeField] private GameObject GobjChangeNewPswd;

    [SerializeField] private GameObject GobjSignUpAndLogIn;

    [SerializeField] private GameObject ShiLing;

    [SerializeField] private GameObject ShiLingWin;

    [SerializeField] private GameObject ViewPasswardBtn;

    [SerializeField] private GameObject HidePasswardBtn;

    [SerializeField] private UILabel WindowTittle;

    [SerializeField] private GameObject GobjForgetPW;

    [HideInInspector] public UserChooseAccountType CurChooseType;

    [HideInInspector] public bool IsDeleteAccount = false;

    private System.Text.RegularExpressions.Regex checkUserName;

    private System.Text.RegularExpressions.Regex checkUserPassword;

    private SettingUiController settingUiController;

    /// <summary>
    /// Subscribes this component to the show and hide password-tip notifications.
    /// </summary>
    private void Start() {
        NotificationCenter.DefaultCenter.AddObserver(this,
            JinXNotificationConstant.JINX_SETTING_UI_SHOW_PASSWORD_TIP);
        NotificationCenter.DefaultCenter.AddObserver(this,
            JinXNotificationConstant.JINX_SETTING_UI_HIDE_PASSWORD_TIP);
    }

    /// <summary>
    /// Sets the visible groups by mode. SignIn and ResetAccount show their own group, the tip and a
    /// plain-text password. LogIn shows the login group and the sign-up shortcut, while
    /// ChangeAccount shows the login group without it. Forget-password also needs the config flag
    /// to be on.
    /// </summary>
    public void IniteWindow(SettingUiController settingUiController, UserChooseAccountType ChooseType) {
        this.settingUiController = settingUiController;
        CurChooseType = ChooseType;
        passwordLabel.value = "";
        usernameLabel.value = "";
        // Both fields accept 6 to 20 ASCII letters or digits only: "abc12" fails and "abc123"
        // passes.
        checkUserName = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]{6,20}$");
        checkUserPassword = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]{6,20}$");
        SetGameObjShow(GobjSignUp, ChooseType == UserChooseAccountType.SignIn);
        SetGameObjShow(GobjLogIn, ChooseType == UserChooseAccountType.LogIn ||
                                  ChooseType == UserChooseAccountType.ChangeAccount);
        SetGameObjShow(GobjForgetPW, GameGate.sharedInstance.getCfgValBool("OpenLoginContactUs") && (ChooseType == UserChooseAccountType.LogIn ||
                                                                                                     ChooseType == UserChooseAccountType.ChangeAccount));
        SetGameObjShow(SignUpBtnInLogInPage, ChooseType == UserChooseAccountType.LogIn);
        SetGameObjShow(GobjResetAccount, ChooseType == UserChooseAccountType.ResetAccount);
        if (ChooseType == UserChooseAccountType.SignIn || ChooseType == UserChooseAccountType.ResetAccount)
        {
            ShowTheTip(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Signup_Characters_Title"));
        }
        // ShowTheTip only ever shows the tip, so this line is what hides it in the login modes.
        SetGameObjShow(GobjTips, (ChooseType == UserChooseAccountType.SignIn) ||
                                 ChooseType == UserChooseAccountType.ResetAccount);
        SetGameObjShow(GobjChangeNewPswd, false);
        SetGameObjShow(GobjSignUpAndLogIn, true);
        DiSanfang.InitThirdButtons(OnClickedThird);
        HideShiling();
        RefreshPasswardInputType(ChooseType == UserChooseAccountType.SignIn || ChooseType== UserChooseAccountType.ResetAccount);
        CloseShilingWin();
    }
    
    private void SetGameObjShow(GameObject target, bool needShow) {
        target.SetActiveEx(needShow);
    }

    /// <summary>
    /// Runs as the login request's callback: it shows a confirmation, and LogIn runs only if the
    /// user confirms.
    /// </summary>
    public void CheckLogIn() {
        string ConfirStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_WRNING_NormalConfirm_Tips");
        settingUiController.ShowWarningWindowByWindowPage(ConfirStr, "", LogIn, GameLanguageIP.sysLanguage);
    }

    /// <summary>
    /// Both fields are trimmed, and an empty one stops the request with a tip and a popup. The
    /// third-party ids are cleared so the request is a plain password login.
    /// </summary>
    private void ClickLogIn() {
        JinxUser data = new JinxUser();
        string username = "";
        string password = "";
        username = usernameLabel.value.Trim();
        password = passwordLabel.value.Trim();
        if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
        {
            string emptyText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_PasswordEmpty_Tips");
            ShowTheTip(emptyText);
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(emptyText);
            return;
        }

        data.userName = username;
        data.passWord = password;
        data.third_id = "";
        data.third_id_01 = "";
        JinxHttpClien.SharedJinxHttpClien().LoginData(data, CheckLogIn);
    }

    /// <summary>
    /// The flag is set before the save load starts.
    /// </summary>
    public void LogIn()
    {
        GameGate.sharedInstance._ISLogInoldAccount = true;
        JinxHttpClien.SharedJinxHttpClien().LoadGameSave(true);
    }

    private void ShowTheTip(string value)
    {
        LabTips.text = value;
        SetGameObjShow(GobjTips, true);
    }

    /// <summary>
    /// Takes the stored user, appends a fixed suffix to the username, marks it signed, and sends it
    /// through CheckUser. IsDeleteAccount stays true until the success callback clears it.
    /// </summary>
    public void DeleteAccount(Action onSuccess)
    {
        try
        {
            JinxUser data = JsonMapper.ToObject<JinxUser>(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo());

            data.userName = data.userName + "Lumora";
            data.isSign = "true";
            FlurryStatisticsGame.Setting_Btn_Signup_info();
            IsDeleteAccount = true;
            JinxHttpClien.SharedJinxHttpClien().CheckUser(data,  () =>
            {
                IsDeleteAccount = false;
                onSuccess?.Invoke();
            });
        }
        catch (System.Exception e)
        {
            Debug.Log("ex==" + e);
        }
    }

    /// <summary>
    /// CheckInput returns true on error. SignIn submits straight away; other modes first show a
    /// confirmation with the account and password formatted into its second line.
    /// </summary>
    private void SignUp()
    {
        if (CheckInput(out string errorMsg))
        {
            ShowTheTip(errorMsg);
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(errorMsg);
            return;
        }

        if (CurChooseType == UserChooseAccountType.SignIn)
        {
            RealSignUp();
        }
        else
        {
            string acount = usernameLabel.value.Replace("'", "");
            string password = passwordLabel.value.Replace("'", "");
            string ConfirStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("SettingUI_WarnningTips_ConfirmChangeAC1");
            string Tips2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("SettingUI_WarnningTips_ConfirmChangeAC2");
            settingUiController.ShowWarningWindowByWindowPage(ConfirStr, string.Format(Tips2, acount, password), RealSignUp, GameLanguageIP.sysLanguage);
        }
    }

    /// <summary>
    /// Checks run in order and the first failure wins. The regexes test the untrimmed value, so
    /// "abc 123" fails. Because apostrophes already fail the regex, removing them later never
    /// changes a value that passed.
    /// </summary>
    private bool CheckInput(out string errorMsg)
    {
        if (string.IsNullOrEmpty(usernameLabel.value))
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi1");
            return true;
        }

        if (string.IsNullOrEmpty(passwordLabel.value))
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi2");
            return true;
        }

        if (!checkUserName.Match(usernameLabel.value).Success)
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi3");
            return true;
        }

        if (!checkUserPassword.Match(passwordLabel.value).Success)
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi4");
            return true;
        }

        errorMsg = "";
        return false;
    }

    /// <summary>
    /// The stored user record is the base, so fields other than name, password and the signed flag
    /// are kept. On success the controller is told the mode in use.
    /// </summary>
    private void RealSignUp() {
        try
        {
            string username = usernameLabel.value.Replace("'", "");
            string password = passwordLabel.value.Replace("'", "");

            JinxUser data = JsonMapper.ToObject<JinxUser>(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo());
            data.userName = username.Replace("'", "");
            data.passWord = password.Replace("'", "");
            data.isSign = "true";
            FlurryStatisticsGame.Setting_Btn_Signup_info();
            JinxHttpClien.SharedJinxHttpClien().CheckUser(data, () =>
            {
                settingUiController.SignUpSuccess(CurChooseType);
            });
        }
        catch (System.Exception e)
        {
            Debug.Log("ex==" + e);
        }
    }

    /// <summary>
    /// Switches modes without clearing the inputs, tip or password visibility; only the buttons,
    /// mode and title change.
    /// </summary>
    private void TurnToLogIn()
    {
        SetButtonGobjShow(UserChooseAccountType.LogIn);
        CurChooseType = UserChooseAccountType.LogIn;
        WindowTittle.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("NewSettingWindowTittle_LogIn");
    }

    private void TurnToSignUp()
    {
        FlurryStatisticsGame.Setting_Btn_Signup_info();
        SetButtonGobjShow(UserChooseAccountType.SignIn);
        CurChooseType = UserChooseAccountType.SignIn;
        WindowTittle.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("NewSettingWindowTittle_SignUp");
    }

    /// <summary>
    /// Applies the same button rules as IniteWindow but leaves the tips and the password input type
    /// alone.
    /// </summary>
    private void SetButtonGobjShow(UserChooseAccountType ChooseType)
    {
        SetGameObjShow(GobjSignUp, ChooseType == UserChooseAccountType.SignIn);
        SetGameObjShow(GobjLogIn, ChooseType == UserChooseAccountType.LogIn || ChooseType == UserChooseAccountType.ChangeAccount);
        SetGameObjShow(SignUpBtnInLogInPage, ChooseType == UserChooseAccountType.LogIn);
        SetGameObjShow(GobjResetAccount, ChooseType == UserChooseAccountType.ResetAccount);
        SetGameObjShow(GobjForgetPW, GameGate.sharedInstance.getCfgValBool("OpenLoginContactUs") && (ChooseType == UserChooseAccountType.LogIn || ChooseType == UserChooseAccountType.ChangeAccount));
    }

    private void JinxSettingUIShowPasswordTip() {
        SetGameObjShow(GobjWrong, true);
    }

    private void JinxSettingUIHidePasswordTip() {
        SetGameObjShow(GobjWrong, false);
    }

    private void ViewPassward() {
        RefreshPasswardInputType(true);
    }

    private void HidePassward() {
        RefreshPasswardInputType(false);
    }

    /// <summary>
    /// View mode shows the password as plain text and shows the hide button; UpdateLabel redraws
    /// the current value in the new type.
    /// </summary>
    private void RefreshPasswardInputType(bool IsView)
    {
        passwordLabel.inputType = IsView ? UIInput.InputType.Standard : UIInput.InputType.Password;
        passwordLabel.UpdateLabel();
        ViewPasswardBtn.SetActive(!IsView);
        HidePasswardBtn.SetActive(IsView);
    }

    private void ShowShilingWin()
    {
        ShiLingWin.SetActive(true);
    }

    private void CloseShilingWin()
    {
        ShiLingWin.SetActive(false);
    }

    private void HideShiling()
    {
        ShiLing.SetActive(false);
    }

    /// <summary>
    /// In login modes the third-party id is used for a login that ends in CheckLogIn. In sign-up or
    /// reset modes it is bound to the current account, and success is reported with the current
    /// mode.
    /// </summary>
    private void OnClickedThird(string thirdId, string thirdAuthType)
    {
        if (CurChooseType == UserChooseAccountType.LogIn || CurChooseType == UserChooseAccountType.ChangeAccount)
        {
            JinxHttpClien.SharedJinxHttpClien().LoginData(new JinxUser
                {
                    third_id = thirdId,
                    third_auth_type = thirdAuthType
                },
                CheckLogIn);
        }
        else
        {
            HttpClient.ShareSingleTon.BindThirdID(thirdId, thirdAuthType, () =>
            {
                settingUiController.SignUpSuccess(CurChooseType);
            });

        }
    }
}
