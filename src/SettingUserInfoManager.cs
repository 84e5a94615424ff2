/*
 * Fills the settings panel's user-info area from the stored user-info JSON: nickname, avatar icon
 * and its background, the new-icon and rename markers, the gender sprite, and a card status shown
 * on both views. InitUserInfo must run first, because it stores the callbacks that the button
 * handlers and the rename response later use. Renaming re-serializes the stored JSON with the new
 * encoded nickname and sends it over HTTP. On success, the nickname and icon come from the
 * server's reply, and notifications are posted so other screens refresh too.
 */
using System;
using System.Collections;
using Core.Kernel.Cipher;
using LitJson;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;
using ArabicSupport;

public class SettingUserInfoManager : MonoBehaviour
{
    [SerializeField] GameObject UserIconNew;

    [SerializeField] GameObject ChangeNickNameIcon;

    [SerializeField] NickNameItemUIViewModel NickNameVM;
    [SerializeField] UserIconUIViewModel userIconUi;

    [SerializeField] UISprite SprGenderIcon;

    [SerializeField] UISprite SprBgIcon;

    private Action<bool> mShowLoadingPage;
    private Action mReturnToButtonPage;
    private Action mOnClickIcon;
    private Action mOnClickChangeNickName;
    private Action mShowChangeGender;
    
    YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
    /// <summary>
    /// Keeps the five callbacks for later handlers. Nickname and icon are filled only when the
    /// stored JSON parses, but the gender sprite and card status are refreshed even when it does
    /// not. A null nickName entry keeps the literal default name.
    /// </summary>
    public void InitUserInfo(Action<bool> showLoadingPage,Action returnToButtonPage,Action onClickIcon,Action onClickChangeNickName,Action showChangeGender)
    {
        mShowLoadingPage = showLoadingPage;
        mReturnToButtonPage = returnToButtonPage;
        mOnClickIcon = onClickIcon;
        mOnClickChangeNickName = onClickChangeNickName;
        mShowChangeGender = showChangeGender;
        JsonData data = GetUserInfoData();
        if (data != null)
        {
            string nickName = "Doris";
            if (data["nickName"] != null)
            {
                // The stored name is decoded, which mirrors the Encode call in
                // RealChangeNewNickName, and newlines are stripped so the label stays on one line;
                // Arabic text is then reshaped for display.
                nickName = data["nickName"].ToString().Decode().Replace("\n", "");
                // 检查并修复阿拉伯语显示问题
                if (BrireRel.ArabicCharChecker.IsArabicText(nickName))
                {
                    nickName = ArabicFixer.Fix(nickName);
                }
            }
            NickNameVM.SetNickName(nickName);
            string userIconName = GetUserIconName(data);
            
            UserIcon icon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(userIconName);
            userIconUi.SetUserIcon(icon);
            SprBgIcon.spriteName_UIAtlas(icon.UniqueId);

            // The new marker shows when any icon is flagged new or GetEntryChangeUseIcon returns
            // false. The rename marker shows only while the one allowed rename is unused, the same
            // flag ChangeNickName checks.
            UserIconNew.SetActive(JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetAllUserIconHaveNew() ||
                                  !JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetEntryChangeUseIcon());
            ChangeNickNameIcon.SetActive(!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetNickNameIsChange());
        }

        SetGenderSprNameAndColor();
        RefreshYueKaStatus();
    }

    /// <summary>
    /// Returns null for an empty stored string or one that fails to parse (the exception is only
    /// logged), so InitUserInfo skips the nickname and icon block.
    /// </summary>
    private JsonData GetUserInfoData()
    {
        string userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
        if (!string.IsNullOrEmpty(userInfo))
        {
            JsonData data = null;
            try
            {
                data = JsonMapper.ToObject(userInfo);
                return data;
            }
            catch (System.Exception e)
            {
                Debug.Log("ex===" + e);
            }
        }
        return null;
    }

    /// <summary>
    /// A null or empty picString, or one not starting with "a", is replaced by the service's
    /// default icon name, except for the one literal name compared here. For example, "a5" is kept
    /// but "b12" becomes the default.
    /// </summary>
    private string GetUserIconName(JsonData data)
    {
        string userIconName = "";
        if (data["picString"] != null)
        {
            userIconName = data["picString"].ToString();
        }
		if ((string.IsNullOrEmpty(userIconName) || !userIconName.StartsWith("a")) && !("touxiang_moren".Equals(userIconName)))
        {
            userIconName = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
        }
        return userIconName;
    }

    /// <summary>
    /// The color is looked up by the icon name rather than by gender, so the name must be resolved
    /// first.
    /// </summary>
    public void SetGenderSprNameAndColor()
    {
        JinxGender playerGender = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerGender();
        string iconName = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconName(playerGender);
        Color32 color32 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(iconName);

        SprGenderIcon.SetSpriteNameEx(iconName);
        SprGenderIcon.SetColorEx(color32);
    }

    /// <summary>
    /// Re-parses the full stored user JSON so every other field is sent unchanged, with only
    /// nickName replaced by the encoded, newline-free value. The loading page is shown just before
    /// the request and hidden by either callback; a parse failure is only logged and sends nothing.
    /// </summary>
    public void RealChangeNewNickName(string nickName)
    {
        try
        {
            JsonData data = JsonMapper.ToObject(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo());
            nickName = nickName.Replace("\n", "");
            data["nickName"] = nickName.Encode();
            mShowLoadingPage?.Invoke(true);
            JinxHttpClien.SharedJinxHttpClien().UpdateUserInfo(data.ToJson(), ChangeNameSuccessCallBack, ChangeNickNameFailed);
        }
        catch (System.Exception e)
        {
            Debug.Log("ex==" + e);
        }
    }

    /// <summary>
    /// Hides the new-icon marker as soon as the icon page is requested.
    /// </summary>
    public void ChangeUserIcon()
    {
        UserIconNew.SetActive(false);
        mOnClickIcon?.Invoke();
    }

    /// <summary>
    /// Uses the name and picture returned by the server, not the locally typed text. It marks the
    /// rename as used, so a later ChangeNickName shows the refusal popup instead.
    /// </summary>
    private void ChangeNameSuccessCallBack(string playerName, string picString)
    {
        mShowLoadingPage?.Invoke(false);
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetNickNameIsChange(true);
        ChangeNickNameIcon.SetActive(false);
        mReturnToButtonPage?.Invoke();
        FlurryStatisticsGame.Setting_Btn_UpdateName();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_REFRESH_NICKNAME);

        UpdateNickname(playerName);
        UpdateUserIcon(picString);
    }

    private void ChangeNickNameFailed()
    {
        mShowLoadingPage?.Invoke(false);
    }

    /// <summary>
    /// Besides updating this panel, posts REFRESH_HEADICON with the raw sprite name under the
    /// "headicon" key so other listeners can update their avatars.
    /// </summary>
    public void UpdateUserIcon(string picstring)
    {
        UserIcon picString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(picstring);
        userIconUi.SetUserIcon(picString);
        SprBgIcon.spriteName_UIAtlas(picString.UniqueId);
        Hashtable ExObj = new Hashtable();
        ExObj.Add("headicon", picstring);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_HEADICON, ExObj);
    }

    public void UpdateNickname(string nickname)
    {
        NickNameVM.SetNickName(nickname.Decode().Replace("\n", ""));
    }

    /// <summary>
    /// Enforces the single rename: once the flag is set, only a localized popup is shown.
    /// </summary>
    private void ChangeNickName()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetNickNameIsChange())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Simptips_Not_ChangeName");
        }
        else
        {
            mOnClickChangeNickName?.Invoke();
        }
    }

    /// <summary>
    /// Same one-time rule for gender, using the gender-changed flag.
    /// </summary>
    public void ShowChangeGender()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsChangeGender())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Simptips_Not_ChangeGender");
        }
        else
        {
            mShowChangeGender?.Invoke();
        }
    }

    private void SaveUserData()
    {
        JinxHttpClien.SharedJinxHttpClien().SaveUserData();
    }

    /// <summary>
    /// Starts at None and keeps it unless a stored purchase id exists. The id is transformed, the
    /// stored key string is removed, and the result is split on '_'. Only when the last segment
    /// parses to 753 are the first two segments rejoined with "_" and the config key to look up a
    /// config State. Any exception falls back to None. For example, a single segment that parses to
    /// 753 makes strings[1] throw, which leaves None. Both views then get the same state.
    /// </summary>
    private void RefreshYueKaStatus()
    {
        YueKaState yueKaState = YueKaState.None;
        try
        {
            string str = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(str))
            {
                string miyao2 = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                string str2 = QiaoGeNiuBi.LianHuaQingWenstr(str).Replace(miyao2, "");
                string[] strings = str2.Split('_');
                if (IntTool.Parse(strings[strings.Length - 1]) == 753)
                {
                    string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    yueKaState = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig(QiaoGeNiuBi.BoJiBan(strings[0] + "_" + strings[1] + miyao)).State;
                }
            }
        }
        catch (Exception)
        {
            yueKaState = YueKaState.None;
        }



        NickNameVM.SetYueKaStatus(yueKaState);
        userIconUi.SetYueKaStatus(yueKaState, layerEnum: LayerEnum.NGUI);
    }
}
