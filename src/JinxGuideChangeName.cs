/*
 * Runs a nickname-change panel. It trims the typed name and rejects an empty one with a localized
 * tip. Otherwise it parses the stored user-info JSON, writes the Base64-encoded name into it and
 * sends it to the server. When IsChangeData is set through SetIsChangeData, a gender choice on the
 * same object must be confirmed first. On success the panel hides the loading indicator, logs a
 * stat, closes itself and posts a home nickname-refresh notification; on failure it only hides the
 * indicator, leaving the panel open.
 */
using UnityEngine;
using System;
using BrireRel;
using Core.Kernel;
using Core.Kernel.Cipher;
using Newtonsoft.Json.Linq;

public class JinxGuideChangeName : MonoBehaviour
{
    [HideInInspector]
    public bool isNeedShoWSignin = true;

    [SerializeField]
    private UIInput newUsernameLabel;

    private bool IsChangeData;

    private QuaviRiaDataService _quaviRiaDataService;
    /// <summary>
    /// Resolved from the service factory on first use and cached, so later reads reuse the same
    /// instance.
    /// </summary>
    private QuaviRiaDataService quaviRiaDataService
    {
        get
        {
            if (_quaviRiaDataService == null)
            {
                _quaviRiaDataService = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
            }

            return _quaviRiaDataService;
        }
    }

    /// <summary>
    /// Sets both AlneNorADManager flags, which RealCloseGuideChangeName clears again when the panel
    /// closes.
    /// </summary>
    public void SetIsChangeData(bool _isChangeData)
    {
        AlneNorADManager.SetisOpenChest(true);
        AlneNorADManager.SetisGame(true);
        IsChangeData = _isChangeData;
    }

    private void CloseGuideChangeName()
    {
        // Logs 2 for a manual close, while the success path logs 1.
        FlurryStatisticsGame.ChangeName_Click_Btn(2);

        RealCloseGuideChangeName();
    }

    private void RealCloseGuideChangeName()
    {
        AlneNorADManager.SetisOpenChest(false);
        AlneNorADManager.SetisGame(false);

        transform.gameObject.SetActive(false);

        isNeedShoWSignin = false;
        Destroy(this.gameObject);
    }

    private void ConfirmNewNickName()
    {
        // Trimming makes whitespace-only input count as empty, so "   " shows the empty-name tip
        // and sends nothing.
        string nickName = newUsernameLabel.value.Trim();

        if (nickName.Length > 0)
        {
            RealChangeNickName(nickName);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(quaviRiaDataService.GetLanguage("GiveUserName_UserNameEmpty_Tips"));
        }
    }

    private void RealChangeNickName(string nickName)
    {
        try
        {
            string userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();

            if (IsChangeData)
            {
                bool isChoosed = transform.GetComponent<SettingJinxGenderPage>().ConfirmReturnIsChoosed();

                // Without a confirmed gender the method returns early with no request, and the
                // panel stays open.
                if (!isChoosed)
                {
                    return;
                }

                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetIsChangeGenderandName(true);
            }

            JObject userInfoObj;

            userInfoObj = JObject.Parse(userInfo);

            // Trim only clears the ends, so inner line breaks are stripped here before encoding.
            nickName = nickName.Replace("\n", "");

            userInfoObj["nickName"] = Base64Ex.Encode(nickName);

            // The loading indicator shown here is hidden by both the success and the failure
            // callback.
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
            
            JinxHttpClien.SharedJinxHttpClien().UpdateUserInfo(userInfoObj.ToString(), ChageNameSuccessCallBack, ChageNameFailCallBack);
        }
        catch (Exception ex)
        {
            // Any exception here, including a JSON parse error, ends in the sensitive-word popup.
            Debug.Log("ex====" + ex);

            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(quaviRiaDataService.GetLanguage("JinxCommonPopup_Simptips_HavaSenstiveWord"));
        }
    }

    private void ChageNameSuccessCallBack(string playerName, string picString)
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

        // The success stat is logged only while guide step 7 has not yet occurred.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(7))
        {
            FlurryStatisticsGame.ChangeName_Click_Btn(1);
        }

        // The name is marked as changed only in plain rename mode, not when gender and name are
        // edited together.
        if (!IsChangeData)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetNickNameIsChange(true);
        }

        RealCloseGuideChangeName();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_REFRESH_NICKNAME);
    }

    private void ChageNameFailCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
    }
}
