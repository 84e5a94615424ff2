/*
 * Home-screen nickname display split into a view and a view model. The view only toggles the
 * change-name button and sets the label text. On initialisation the view model binds its
 * visibility property to the view's button toggle, so setting the property in
 * CheckShowChangeNameIcon updates the button. RefreshNickName reads the stored user-info JSON and
 * pushes the decoded nickname to the label.
 */
using System;
using UnityEngine;
using BrireRel;

public class HomeNickNameUIView : ViewBase
{
    [SerializeField]
    GameObject GobjChangeNickNameBtn;

    [SerializeField]
    UILabel LabNickName;

    public void  ShowGobjChangeNickNameBtn(bool show)
    {
        GobjChangeNickNameBtn.SetActiveEx(show);
    } 

    public void SetLabNickName(string text)
    {
        LabNickName.SetTextEx(text);
    }
}

/// <summary>
/// The view model needs a HomeNickNameUIView on the same object, and it drives that view through
/// mUIView.
/// </summary>
[RequireComponent(typeof(HomeNickNameUIView))] 
public class HomeNickNameUIViewModel:ViewModeBase<HomeNickNameUIView>
{
    BindableProperty<bool>  ShowChangeNickNameBtn = new BindableProperty<bool>(true);
    GameStatisticsService m_GameStatistics => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
	JinxUserInfoService userInfoService =>JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    /// <summary>
    /// The change-name button is shown only while no gender change, gender-and-name change or
    /// nickname change has been recorded.
    /// </summary>
    bool NeedShowChangeData => !m_GameStatistics.GetIsChangeGender() && !m_GameStatistics.GetIsChangeGenderandName() && !userInfoService.GetNickNameIsChange();

    protected override void OnInite()
    {
        ShowChangeNickNameBtn.AddEvent(mUIView.ShowGobjChangeNickNameBtn);
    }
    public void CheckShowChangeNameIcon()
	{
		ShowChangeNickNameBtn.Value = NeedShowChangeData;
	}
    public void RefreshNickName() //刷新昵称
	{
		// This fallback name is shown when the user info is empty or has no nickName entry.
		string tempstr = "Doris";
		string UserInfoStr = userInfoService.GetJinxUserInfo();
		if (!string.IsNullOrEmpty(UserInfoStr))
		{
			LitJson.JsonData tempdataRank = LitJson.JsonMapper.ToObject(UserInfoStr);
			if (tempdataRank ["nickName"] != null)
			{
				// The stored nickname is Base64-encoded, so it is decoded and newlines are
				// stripped before it is displayed.
				tempstr = Core.Kernel.Cipher.Base64Ex.Decode (tempdataRank ["nickName"].ToString()).Replace("\n","");
			}
		}
        mUIView.SetLabNickName(tempstr);
	}
}
