/*
 * Account login and sign-up form that switches between the two modes through the isLogin bindable
 * property. InitWindow runs once and subscribes RefreshWindow and the position handler. ShowWindow
 * resets the inputs and stores the caller's callbacks. Clicks validate the inputs with CheckInput
 * and then hand a JinxUser to the login or sign-up callback; third-party buttons skip validation.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class SignUpAndLogInWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject Window;

	[SerializeField]
	private UIInput inputUserName;

	[SerializeField]
	private UIInput inputPassWord;

	[SerializeField]
	private GameObject GobjSignUp;

	[SerializeField]
	private GameObject GobjLogIn;

	[SerializeField]
	private GameObject GobjGoSignUp;

	[SerializeField]
	private GameObject GobjGoLogIn;

	[SerializeField]
	private GameObject GobjForgetPW;

	[SerializeField]
	private TweenColor LabTips;

	[SerializeField]
	private UILabel labTital;

	[SerializeField]
	private JinxSwichThirdAccount DiSanfang;

	private BindableProperty<bool> isLogin = new BindableProperty<bool>(true, false);

	private BindableProperty<bool> mIsOnInputMode = new BindableProperty<bool>(true, false);

	private bool isInit;

	private Action<JinxUser> OnClickSignUp;

	private Action<JinxUser> OnClickLogin;

	private Vector3 mOriginalWindowPos;

	/// <summary>
	/// Position used while input mode is on; leaving input mode restores the position captured at
	/// initialization.
	/// </summary>
	private Vector3 mOnInputModeWindowPos = new Vector3(0f, 0f, -4600f);

	private Regex checkUserName;

	private Regex checkUserPassword;

	private void Awake()
	{
		// The Window child is hidden until ShowWindow activates it.
		InitWindow();
		Window.SetActive(value: false);
	}

	public void ShowWindow(bool isLogin, bool isNewbie, Action<JinxUser> OnClickSignUp, Action<JinxUser> OnClickLogin)
	{
		// ShowWindow also initializes, because it can be called before Awake has run on an object
		// that has not yet been active. The isInit guard keeps the subscriptions from being added
		// twice.
		InitWindow();
		this.OnClickSignUp = OnClickSignUp;
		this.OnClickLogin = OnClickLogin;
		this.isLogin.Value = isLogin;
		// Setting this to false restores the original window position.
		mIsOnInputMode.Value = false;
		inputUserName.value = "";
		inputPassWord.value = "";
		LabTips.enabled = false;
		Window.SetActive(value: true);
		if (isNewbie)
		{
			FlurryStatisticsGame.NewbieStartGame("Show Sign Window");
		}
	}

	private void InitWindow()
	{
		if (!isInit)
		{
			isInit = true;
			mOriginalWindowPos = Window.transform.localPosition;
			isLogin.AddEvent(RefreshWindow);
			mIsOnInputMode.AddEvent(delegate(bool onInput)
			{
				Window.transform.localPosition = (onInput ? mOnInputModeWindowPos : mOriginalWindowPos);
			});
			// Both patterns accept only 6 to 20 ASCII letters or digits: "abc12" fails (too
			// short), "abc123" passes, and "abc_123" fails.
			checkUserName = new Regex("^[A-Za-z0-9]{6,20}$");
			checkUserPassword = new Regex("^[A-Za-z0-9]{6,20}$");
			DiSanfang.InitThirdButtons(OnClickedThird);
		}
	}

	private void OnClickedThird(string thirdId, string thirdAuthType)
	{
		// Third-party users carry empty name and password fields and go to whichever callback
		// matches the current mode.
		if (isLogin.Value)
		{
			OnClickLogin?.Invoke(new JinxUser
			{
				userName = "",
				passWord = "",
				third_id = thirdId,
				third_id_01 = "",
				third_auth_type = thirdAuthType
			});
		}
		else
		{
			OnClickSignUp?.Invoke(new JinxUser
			{
				userName = "",
				passWord = "",
				third_id = thirdId,
				third_id_01 = "",
				third_auth_type = thirdAuthType
			});
		}
	}

	private void GoLogin()
	{
		isLogin.Value = true;
	}

	private void GoSignUp()
	{
		isLogin.Value = false;
	}

	private void RefreshWindow(bool _isLogin)
	{
		// The forget-password entry appears only in login mode and only when the
		// OpenLoginContactUs config flag is on.
		GobjForgetPW.SetActive(GameGate.sharedInstance.getCfgValBool("OpenLoginContactUs") && _isLogin);
		GobjLogIn.SetActive(_isLogin);
		GobjSignUp.SetActive(!_isLogin);
		GobjGoSignUp.SetActive(_isLogin);
		GobjGoLogIn.SetActive(!_isLogin);
		// The password is masked in login mode and shown as plain text in sign-up mode;
		// UpdateLabel re-renders the field after its type changes.
		inputPassWord.inputType = (_isLogin ? UIInput.InputType.Password : UIInput.InputType.Standard);
		inputPassWord.UpdateLabel();
		labTital.text = (_isLogin ? "账号登录" : "注册账号");
	}

	private void ClickLogIn()
	{
		string errorMsg;
		// CheckInput returns true when the input is invalid, so this branch shows the error popup
		// and sends nothing.
		if (CheckInput(out errorMsg))
		{
			LabTips.enabled = true;
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(errorMsg);
			return;
		}
		// Login trims whitespace, while sign-up below removes apostrophes instead.
		string userName = inputUserName.value.Trim();
		string passWord = inputPassWord.value.Trim();
		OnClickLogin?.Invoke(new JinxUser
		{
			userName = userName,
			passWord = passWord
		});
	}

	private void SignUp()
	{
		string errorMsg;
		if (CheckInput(out errorMsg))
		{
			LabTips.enabled = true;
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(errorMsg);
			return;
		}
		string userName = inputUserName.value.Replace("'", "");
		string passWord = inputPassWord.value.Replace("'", "");
		OnClickSignUp?.Invoke(new JinxUser
		{
			userName = userName,
			passWord = passWord
		});
	}

	/// <summary>
	/// Checks run in order: empty name, empty password, name format, password format. Only the
	/// first failure's message is returned.
	/// </summary>
	private bool CheckInput(out string errorMsg)
	{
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
		if (!checkUserName.Match(inputUserName.value).Success)
		{
			errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi3");
			return true;
		}
		if (!checkUserPassword.Match(inputPassWord.value).Success)
		{
			errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi4");
			return true;
		}
		errorMsg = "";
		return false;
	}

	private void FialCallBack(string msg)
	{
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
		JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(msg);
	}

	private void ForgetPassWord()
	{
	}
}
