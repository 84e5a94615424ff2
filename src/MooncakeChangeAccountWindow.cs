/*
 * Shows an account-migration popup under a parent transform. The two static entry points load
 * different prefabs but set them up the same way. Setup stores the sign-up and popup callbacks and
 * shows the two-option layout. The buttons branch on whether the stored user's JSON name starts
 * with "ytac_": sign-up needs such an account, and download needs an account without it. Sign-up
 * and login hide this window and pass the caller a delegate that shows it again.
 */
using System;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;

public class MooncakeChangeAccountWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject gobjDouble;

	[SerializeField]
	private GameObject gobjSingle;

	private Action<Action> mOnClickSignUp;

	private Action<string> mShowSimplePopup;

	public static void ShowMooncakeChangeAccountWindow(Transform parent, Action<Action> onClickJumpToSignUp, Action<string> showSimplePopup)
	{
		ViewBaseEx.AddChildEx<MooncakeChangeAccountWindow>(parent, "UI/LoginAndSignUp/MooncakeChangeAccount", delegate(MooncakeChangeAccountWindow obj)
		{
			obj.ShowMooncakeChangeAccountWindow(onClickJumpToSignUp, showSimplePopup);
		});
	}

	public static void ShowMooncakeLoginAccountWindow(Transform parent, Action<Action> onClickJumpToSignUp, Action<string> showSimplePopup)
	{
		// Same setup as the change-account entry, only the prefab path differs.
		ViewBaseEx.AddChildEx<MooncakeChangeAccountWindow>(parent, "UI/LoginAndSignUp/MooncakeLoginAccount", delegate(MooncakeChangeAccountWindow obj)
		{
			obj.ShowMooncakeChangeAccountWindow(onClickJumpToSignUp, showSimplePopup);
		});
	}

	private void ShowMooncakeChangeAccountWindow(Action<Action> onClickSignUp, Action<string> showSimplePopup)
	{
		mOnClickSignUp = onClickSignUp;
		mShowSimplePopup = showSimplePopup;
		// Every entry point ends up on the double layout, and the single one is hidden.
		gobjDouble.SetActiveEx(active: true);
		gobjSingle.SetActiveEx(active: false);
	}

	private void ClickSignUp()
	{
		if (!IsMooncakeAccount())
		{
			mShowSimplePopup?.Invoke("YTYongHuZhuanYiTips03");
			return;
		}
		base.gameObject.SetActive(value: false);
		// The callback gets a delegate that shows this window again, so the caller decides when it
		// comes back.
		mOnClickSignUp?.Invoke(delegate
		{
			base.gameObject.SetActive(value: true);
		});
	}

	private void ClickLogin()
	{
		base.gameObject.SetActive(value: false);
		// Unlike ClickSignUp, this runs with no account check.
		mOnClickSignUp?.Invoke(delegate
		{
			base.gameObject.SetActive(value: true);
		});
	}

	private void ClickDownload()
	{
		if (IsMooncakeAccount())
		{
			mShowSimplePopup?.Invoke("YTYongHuZhuanYiTips04");
			return;
		}
		// Reached only for accounts whose name lacks the "ytac_" prefix.
		DownLoadAssetUiManager.DownNewPackageByChannel(SunnyChannel.Google);
	}

	private bool IsMooncakeAccount()
	{
		string text = "";
		try
		{
			// Any exception thrown here, for example StartsWith on a null userName, is caught and
			// counts as not matching.
			JinxUser obj = JsonConvert.DeserializeObject<JinxUser>(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo());
			text = obj.userName;
			_ = obj.passWord;
			return text.StartsWith("ytac_");
		}
		catch (Exception)
		{
			return false;
		}
	}
}
