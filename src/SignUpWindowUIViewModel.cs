/*
 * Username and password sign-up window, created from a prefab by two static entry points that
 * differ only in whether the close button shows. Setup clears both inputs, stores the callbacks,
 * wires the third-party buttons and shows the view. SignUp validates the input, then writes the
 * credentials into the stored user-info JSON and sends it while a loading indicator is shown. On
 * success from either the HTTP sign-up or a third-party bind, the success callback runs, then the
 * close callback, and the object is destroyed. On failure the returned message is shown and the
 * window stays open.
 */
using System;
using System.Text.RegularExpressions;
using LitJson;
using BrireRel;
using UnityEngine;

/// <summary>
/// 用户名注册界面
/// </summary>
[RequireComponent(typeof(SignUpWindowUIView))]
public class SignUpWindowUIViewModel : ViewModeBase<SignUpWindowUIView>
{
    [SerializeField]
    private UIInput inputUserName;
    [SerializeField]
    private UIInput inputPassWord;
    [SerializeField]
    private GameObject objCloseBtn;
    [SerializeField]
    private JinxSwichThirdAccount DiSanfang;
    private bool isInit = false;
    private Action mSignUpSuccessCallBack;
    private Action mOnCloseWindow;

    //确认验证
    private Regex checkUserName;
    private Regex checkUserPassword;

    public static void ShowSignUpWindowNotCloseButton(Transform parent, Action SignUpSuccessCallBack, Action onCloseWindow)
    {
        // Instantiates the prefab at this path under parent and configures it in the callback.
        ViewBaseEx.AddChildEx<SignUpWindowUIViewModel>(parent, "UI/LoginAndSignUp/SignUpWinEn", model =>
        {
           model.ShowSignUpWindow(false, SignUpSuccessCallBack, onCloseWindow);
        }, false);
    }

    public static void ShowSignUpWindow(Transform parent, Action SignUpSuccessCallBack, Action onCloseWindow)
    {
        ViewBaseEx.AddChildEx<SignUpWindowUIViewModel>(parent, "UI/LoginAndSignUp/SignUpWinEn", model =>
        {
            model.ShowSignUpWindow(true, SignUpSuccessCallBack, onCloseWindow);
        }, false);
    }

    /// <summary>
    /// InitWindow must run first so the regexes exist before CheckInput uses them.
    /// </summary>
    private void ShowSignUpWindow(bool showCloseButton, Action SignUpSuccessCallBack, Action onCloseWindow)
    {
        InitWindow();
        mSignUpSuccessCallBack = SignUpSuccessCallBack;
        mOnCloseWindow = onCloseWindow;
        inputUserName.value = "";
        inputPassWord.value = "";
        mUIView.EnableLabTips(false);
        objCloseBtn.SetActive(showCloseButton);
        DiSanfang.InitThirdButtons( OnClickedThird);
        ShowView(true);
    }

    private void InitWindow()
    {
        if (!isInit)
        {
            isInit = true;
        }
        // Both allow only 6 to 20 ASCII letters or digits: "player01" passes, "abc12" fails as too
        // short, and "user_01" fails on the underscore.
        checkUserName = new Regex(@"^[A-Za-z0-9]{6,20}$");
        checkUserPassword = new Regex(@"^[A-Za-z0-9]{6,20}$");
    }

    private void CloseWindow()
    {
        if (mOnCloseWindow != null)
        {
            mOnCloseWindow();
        }
        // The close callback fires here on every close, including after a successful sign-up.
        Destroy( gameObject);
    }
    private void SignUp()
    {
        string tips;
        // CheckInput returns true when the input fails, and tips then holds the localized message.
        if (CheckInput(out tips))
        {
            mUIView.EnableLabTips(true);
            ShowSimplePopup(tips);
            return;
        }

        try
        {
            string userName = inputUserName.value.Replace("\'", "");
            string passWord = inputPassWord.value.Replace("\'", "");

            // The request starts from the stored user info, so its other fields are sent too;
            // isSign is set as the string "true", not a boolean.
            JsonData jsonData = JsonMapper.ToObject(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo());
            jsonData["userName"] = userName;
            jsonData["passWord"] = passWord;
            jsonData["isSign"] = "true";
            // This indicator is hidden again in both SignSuccessCallBack and FialCallBack.
            JinxCommonPopup.JuhuaShow();
            JinxVisitorHttpClien.SharedInstance().VisitorSignUp(jsonData.ToJson(), SignSuccessCallBack,FialCallBack);
        }
        catch (Exception ex)
        {
            // Exceptions from parsing or sending are only logged, and the window stays open.
            Debug.Log("ex==" + ex);
        }
    }

    private void OnClickedThird(string thirdId, string thirdAuthType)
    {
        // A third-party bind goes through the same success path, which closes the window.
        HttpClient.ShareSingleTon.BindThirdID(thirdId, thirdAuthType, SignSuccessCallBack);
    }

    private bool CheckInput(out string errorMsg)
    {
        // Checks run in this order: empty name, empty password, name format, password format, and
        // the first failure picks message key 1 to 4.
        if (string.IsNullOrEmpty(inputUserName.value))
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi1");
            return true;
        }
        if (string.IsNullOrEmpty(inputPassWord.value))
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi2");
            return true;
        }
        if (! checkUserName.Match(inputUserName.value).Success)
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi3");
            return true;
        }
        if (! checkUserPassword.Match(inputPassWord.value).Success)
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi4");
            return true;
        }
        errorMsg = "";
        return false;
    }

    private void SignSuccessCallBack()
    {
        // The success callback runs before the indicator hides and before the close callback.
        if (mSignUpSuccessCallBack != null)
        {
            mSignUpSuccessCallBack();
        }
        JinxCommonPopup.JuhuaHide();
        CloseWindow();
    }

    private void FialCallBack(string msg)
    {
        JinxCommonPopup.JuhuaHide();
        ShowSimplePopup(msg);
    }

    private void ShowSimplePopup(string msg)
    {
        // The message goes to the common popup when its instance exists, and to
        // DownLoadAssetUiManager in every case.
        if (JinxCommonPopup.jinxCommonPopupInstance)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(msg);
        }
        DownLoadAssetUiManager.ShowSimplePop(msg);
    }
}
