/*
 * Sign-up reminder popup for players who are not logged in. The static helpers load a prefab under
 * the given parent and configure it with the player's nickname, total login days and pay status.
 * The setting variant swaps the cancel button for the change button. Both buttons run their
 * callback and then destroy the popup.
 */
using System;
using BrireRel;
using UnityEngine;

public class SignUpTipsWindow : MonoBehaviour
{
	private static bool isChecked = false;

	[SerializeField]
	private UILabel labNickName;

	[SerializeField]
	private UILabel labLoginDays;

	[SerializeField]
	private GameObject gobjPayTips;

	[SerializeField]
	private GameObject gobjCancelBtn;

	[SerializeField]
	private GameObject gobjChangeBtn;

	private Action mOnClickJumpToSignUp;

	private Action mOnClickCancel;

	public static bool CanAutoPopupSignUpTipsWindow
	{
		get
		{
			// Reading this property has a side effect: the first time it returns true, isChecked
			// is set. Every later read in the same process then returns false, so the automatic
			// popup can fire at most once.
			if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202) && !JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserIsLogIn() && !isChecked)
			{
				isChecked = true;
				return true;
			}
			return false;
		}
	}

	public static void ShowSignUpTipsWindow(Transform parent, Action onClickJumpToSignUp, Action onClickCancel)
	{
		ShowSignUpTipsWindow(isSetting: false, parent, onClickJumpToSignUp, onClickCancel);
	}

	public static void ShowSettingSignUpTipsWindow(Transform parent, Action onClickJumpToSignUp, Action onClickCancel)
	{
		ShowSignUpTipsWindow(isSetting: true, parent, onClickJumpToSignUp, onClickCancel);
	}

	private static void ShowSignUpTipsWindow(bool isSetting, Transform parent, Action onClickJumpToSignUp, Action onClickCancel)
	{
		// The window is configured in the load callback, so it exists only after AddChildEx
		// supplies the instance.
		ViewBaseEx.AddChildEx<SignUpTipsWindow>(parent, "UI/LoginAndSignUp/TiShiZhuCeWin", delegate(SignUpTipsWindow obj)
		{
			obj.InnerShowSignUpTipsWindow(isSetting, onClickJumpToSignUp, onClickCancel);
		});
	}

	private void InnerShowSignUpTipsWindow(bool isSetting, Action onClickJumpToSignUp, Action onClickCancel)
	{
		// The setting variant shows the change button in place of the cancel button.
		gobjCancelBtn.SetActive(!isSetting);
		gobjChangeBtn.SetActive(isSetting);
		mOnClickJumpToSignUp = onClickJumpToSignUp;
		mOnClickCancel = onClickCancel;
		SetLabNickName(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetSelfNickName());
		SetLabLoginDays(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays());
		ShowPayTips(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney());
	}

	private void JumpToSignUp()
	{
		mOnClickJumpToSignUp?.Invoke();
		CloseWindow();
	}

	private void ClickCancel()
	{
		mOnClickCancel?.Invoke();
		CloseWindow();
	}

	private void CloseWindow()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void SetLabNickName(string nickname)
	{
		string language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhuCeTips_Dear");
		// When GameLanguageIP.isAR is set, the nickname comes before the phrase. Otherwise the
		// phrase comes first, followed by the nickname wrapped in a color tag and brackets.
		labNickName.SetTextEx(GameLanguageIP.isAR ? (nickname + language) : (language + " [FCFF00][" + nickname + "]"));
	}

	private void SetLabLoginDays(int days)
	{
		string text = StringTool.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhuCeTips_Days"), days);
		labLoginDays.SetTextEx(text);
	}

	private void ShowPayTips(bool show)
	{
		gobjPayTips.SetActive(show);
	}
}
