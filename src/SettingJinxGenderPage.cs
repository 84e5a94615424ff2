/*
 * Runs a gender picker. Inite records which context the page serves, clears the four selection
 * marks, colours the four icons through the statistics service and raises two QiXunADManager
 * flags. Each pick goes through ShowXuanZhong, which leaves exactly one mark visible and remembers
 * the gender. Confirming saves that gender to the statistics service. In the setting or popup
 * context it also records a gender change, runs the stored callback once and hides the page, which
 * lowers the two flags again. Confirming before any pick shows a localized tip instead.
 */
using UnityEngine;
using System;

public class SettingJinxGenderPage : MonoBehaviour 
{
	[SerializeField]
	private GameObject XuanZhongMale = null;
	[SerializeField]
	private GameObject XuanZhongFemale = null;
	[SerializeField]
	private GameObject XuanZhongUnknow = null;
	[SerializeField]
	private GameObject XuanZhongSecret = null;

	[SerializeField]
	private UISprite SprMale = null;
	[SerializeField]
	private UISprite SprFemale = null;
	[SerializeField]
	private UISprite SprUnknow = null;
	[SerializeField]
	private UISprite SprSecret = null;

	/// <summary>
	/// Gender picked on the page but not saved until confirmation.
	/// </summary>
	private JinxGender TempJinxGender;
	/// <summary>
	/// Set on the first pick and never cleared, not even by Inite, so a page that is reused after
	/// hiding still counts as chosen with its last gender.
	/// </summary>
	private bool IsChoosed;
	/// <summary>
	/// Defaults to true, so a page that never had Inite called is treated as the setting context
	/// and is deactivated rather than destroyed on hide.
	/// </summary>
	private bool ChangeGenderPrefabInSetting = true;
	private bool ChangeGenderPrefabInPopup;
	private Action IsChangeGenderPrefabCallBack;

	public void Inite(bool _InSetting , bool _InPopup , Action _isChangeGenderPrefabCallBack = null)
	{
		ChangeGenderPrefabInSetting = _InSetting;
		ChangeGenderPrefabInPopup = _InPopup;
		// A null argument keeps any earlier callback instead of clearing it.
		if (_isChangeGenderPrefabCallBack != null)
		{
			IsChangeGenderPrefabCallBack = _isChangeGenderPrefabCallBack;
		}
		CloseAllXuanZhong();
		SetGenderSprColor();
		QiXunADManager.SetisOpenChest(true);
		QiXunADManager.SetisGame(true);
	}

	private void CloseAllXuanZhong()
	{
		XuanZhongMale.SetActive(false);
		XuanZhongFemale.SetActive(false);
		XuanZhongUnknow.SetActive(false);
		XuanZhongSecret.SetActive(false);
	}

	private void ChooseMale()
	{
		ShowXuanZhong(JinxGender.MALE);
	}

	private void ChooseFemale()
	{
		ShowXuanZhong(JinxGender.FEMALE);
	}

	private void ChooseUnknow()
	{
		ShowXuanZhong(JinxGender.UNKNOW);
	}

	private void ChooseSecret()
	{
		ShowXuanZhong(JinxGender.SECRET);
	}

	private void ShowXuanZhong(JinxGender Gender)
	{
		CloseAllXuanZhong();
		TempJinxGender = Gender;
		if (!IsChoosed)
		{
			IsChoosed = true;
		}
		switch(Gender)
		{
		case JinxGender.MALE:
			XuanZhongMale.SetActive(true);
			break;
		case JinxGender.FEMALE:
			XuanZhongFemale.SetActive(true);
			break;
		case JinxGender.UNKNOW:
			XuanZhongUnknow.SetActive(true);
			break;
		// Default covers SECRET and any other enum value, so some mark is always shown after a
		// pick.
		default:
			XuanZhongSecret.SetActive(true);
			break;
		}
	}

	public bool ConfirmReturnIsChoosed()
	{
		bool _isChoosed = IsChoosed;
		if (IsChoosed)
		{
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetPlayerGender(TempJinxGender);
            // With both context flags false, the gender is still saved and true is returned, but
            // no change is recorded and the page stays open.
            if (ChangeGenderPrefabInSetting || ChangeGenderPrefabInPopup)
            {
		        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetIsChangeGender(true);
                
                if (IsChangeGenderPrefabCallBack != null)
                {
                    IsChangeGenderPrefabCallBack();
                    // Cleared after one call, so a second confirmation does not run the callback
                    // again.
                    IsChangeGenderPrefabCallBack = null;
                }
                
                HideThisGobj();
                return _isChoosed;
            }
		}
		else
		{
			// Nothing is saved here, and false tells the caller no gender was picked.
			string text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_ChangeGender_Confirm_Tip");
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(text);
		}
		return _isChoosed;
	}

	private void Confirm()
	{
		ConfirmReturnIsChoosed();
	}

	private void HideThisGobj()
	{
        QiXunADManager.SetisOpenChest(false);
        QiXunADManager.SetisGame(false);
		// Outside the setting context the page is destroyed, while the setting page is only
		// deactivated so it can be shown again.
		if (!ChangeGenderPrefabInSetting)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
		}
		if (GuidePanleSFX.StopALLNoise)
		{
			GuidePanleSFX.StopALLNoise = false;
		}
	}

	private void SetGenderSprColor()
	{
		SprMale.color = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(SprMale.spriteName);
		SprFemale.color = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(SprFemale.spriteName);
		SprUnknow.color = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(SprUnknow.spriteName);
		SprSecret.color = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(SprSecret.spriteName);
	}
}
