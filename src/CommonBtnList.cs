/*
 * Sets up a settings-screen button list. InitBtnList loads localized labels, subscribes three
 * handlers that rewrite the handedness and color-mode button labels, picks which buttons are
 * visible and lays the grid out again. SetBtnFun wires each button's click either to a
 * caller-supplied action or to a handler in this class. OnDestroy removes the same three
 * subscriptions. Services are fetched from the shared factory on every property read and never
 * cached.
 */
using System;
using Google.Play.Common;
using BrireRel;
using BrireRel.GameCenter;
using UnityEngine;

public class CommonBtnList : MonoBehaviour
{
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private SettingButtonItemBase FollowUsBtn;
    [SerializeField]
    private SettingButtonItemBase YinSiBtn;
    [SerializeField]
    private SettingButtonItemBase PeiYingBtn;
    [SerializeField]
    private SettingButtonItemBase LanguageBtn;
    [SerializeField]
    private SettingButtonItemBase CDKEYBtn;
    [SerializeField]
    private SettingButtonItemBase BattleGuideBtn;
    [SerializeField]
    private SettingButtonItemBase ShouGanBtn;
    [SerializeField]
    private SettingButtonItemBase ShiPeiBtn;
    [SerializeField]
    private SettingButtonItemBase YinPinBtn;
    [SerializeField]
    private SettingButtonItemBase GameCenterBtn;
    [SerializeField]
    private SettingButtonItemBase ZuoYouShouBtn;
    [SerializeField]
    private SettingButtonItemBase JoinQQBtn;
    [SerializeField]
    private SettingButtonItemBase WeChatBtn;
    [SerializeField]
    private SettingButtonItemBase AppIconBtn;

    [SerializeField]
    private SettingButtonItemBase DarkLightBtn;
    

    private string ZuoYouShouBtnName_Left;
    private string ZuoYouShouBtnName_Right;

    private string DarkModeName;
    private string LightModeName;
    private string ColorModeName;

    private string JoystickOpen;
    private string JoystickClose;

    Color32 openColor = new Color32(255, 255, 255, 255);
    Color32 closeColor = new Color32(123, 123, 123, 255);

    /// <summary>
    /// Each of these service properties asks the factory again on every access rather than holding
    /// a reference.
    /// </summary>
    private JinxUserInfoService userInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }
    private GameDataLocal GameDataLocal
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal();
        }
    }

    private GameStatisticsService CurGameStaticService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    /// <summary>
    /// Returns a constant false, so InitBtnList always hides the QQ button.
    /// </summary>
    private bool NeedShowQQBtn
    {
        get
        {
            return false;
        }
    }

    private bool NeedShowCustomerBtn
    {
        get
        {
            return false;
        }
    }

    private bool NeedShowYinSiBtn
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Visibility of the app icon button depends on whether ChangeLaunchTool allows changing the
    /// launch icon on this device.
    /// </summary>
    private bool NeedShowChangeAppIconBtn
    {
        get
        {
            return ChangeLaunchTool.CanChangeLaunch();
        }
    }

    /// <summary>
    /// Unsubscribes exactly the handlers InitBtnList subscribed, so the static binders stop calling
    /// into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        SettingDataBinder.UnregisterLeftXiGuanControlEvent(GameControlXiGuanDataBindEvent);
        SettingDataBinder.UnregisterJoystickOpenStateEvent(OnChangeJoystickOpenState);

        DarkLightTool.UnregisterDarkOrLightEvent(OnDarkLightModeChange);
    }

    /// <summary>
    /// Must run before the handlers below fire, because they read the label strings loaded here.
    /// </summary>
    public void InitBtnList()
    {
        ZuoYouShouBtnName_Left = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZuoYouShouBtnName_Left");
        ZuoYouShouBtnName_Right = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZuoYouShouBtnName_Right");

        DarkModeName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DarkModeName");
        LightModeName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("LightModeName");
        ColorModeName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ColorModeName");
        JoystickOpen = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ShouBingOn");
        JoystickClose = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ShouBingOff");

        // Registration comes after the strings are loaded so that whenever a handler runs it has
        // text to show.
        SettingDataBinder.RegisterLeftXiGuanControlEvent(GameControlXiGuanDataBindEvent, -1, true);
        SettingDataBinder.RegisterJoystickOpenStateEvent(OnChangeJoystickOpenState, -1, true);
        DarkLightTool.RegisterDarkOrLightEvent(OnDarkLightModeChange, -1, true);

        JoinQQBtn.ShowBtn(NeedShowQQBtn);
        WeChatBtn.ShowBtn(NeedShowCustomerBtn);
        YinSiBtn.ShowBtn(NeedShowYinSiBtn);
        // The CD key button is hidden whenever GameGate reports a review build.
        CDKEYBtn.ShowBtn(!GameGate.IsReviewVersion);
        AppIconBtn.ShowBtn(NeedShowChangeAppIconBtn);

        // Buttons not named here keep whatever visibility they have in the scene.
        GameCenterBtn.ShowBtn(false);
        PeiYingBtn.ShowBtn(true);
        LanguageBtn.ShowBtn(true);
        FollowUsBtn.ShowBtn(true);
        // Re-layout is requested after all visibility changes, so the grid arranges only the
        // buttons now shown.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Ten buttons take the caller's actions; the Game Center, handedness, QQ, WeChat and
    /// dark/light buttons get this class's own handlers instead.
    /// </summary>
    public void SetBtnFun(Action ContactUs
        , Action ShowYingSiWindows
        , Action ShowPeiYinList
        , Action ShowLanguageList
        , Action ShowCDKEYWindows
        , Action ShowGuideTipsWindows
        , Action ShowShouGanWindow
        , Action ShowShiPeiSettingWindow
        , Action ShowYinPinSettingWindow
        , Action ShowAppIconSettingWindow
        )
    {
        FollowUsBtn.SetBtnCallback(ContactUs);
        YinSiBtn.SetBtnCallback(ShowYingSiWindows);
        PeiYingBtn.SetBtnCallback(ShowPeiYinList);
        LanguageBtn.SetBtnCallback(ShowLanguageList);
        CDKEYBtn.SetBtnCallback(ShowCDKEYWindows);
        BattleGuideBtn.SetBtnCallback(ShowGuideTipsWindows);
        ShouGanBtn.SetBtnCallback(ShowShouGanWindow);
        ShiPeiBtn.SetBtnCallback(ShowShiPeiSettingWindow);
        YinPinBtn.SetBtnCallback(ShowYinPinSettingWindow);

        GameCenterBtn.SetBtnCallback(ShowGameCenter);
        ZuoYouShouBtn.SetBtnCallback(SetCurControlMode);
        JoinQQBtn.SetBtnCallback(JoinQQ);
        WeChatBtn.SetBtnCallback(OpenWeChatCustomerServiceChat);
        AppIconBtn.SetBtnCallback(ShowAppIconSettingWindow);
        DarkLightBtn.SetBtnCallback(ChangeDarkOrLight);
    }

    private void JoinQQ()
    {
    }
    private void OpenWeChatCustomerServiceChat()
    {
    }
    /// <summary>
    /// Flips the stored handedness flag. The button label is not set here; it changes only when
    /// GameControlXiGuanDataBindEvent is called with the new value.
    /// </summary>
    private void SetCurControlMode()
    {
        CurGameStaticService.SetGameControlXiGuan(!CurGameStaticService.GetGameControlXiGuan());
    }

    private void ShowGameCenter()
    {
        MonoSingleton<SGGameCenter>.ShareSingleTon.ShowAchievementsUI();
    }

    private void ChangeDarkOrLight()
    {
        DarkLightTool.ChangeDarkOrLight();
    }

    private void ChangeJoystickState()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SwitchIsOpenGameController();
    }

    /// <summary>
    /// True shows the left-hand label, false the right-hand one.
    /// </summary>
    private void GameControlXiGuanDataBindEvent(bool isLeft)
    {
        ZuoYouShouBtn.SetLabelBtnName(isLeft ? ZuoYouShouBtnName_Left : ZuoYouShouBtnName_Right);
    }

    /// <summary>
    /// A switch expression with no matching arm throws, so a new UIColorType member needs an arm
    /// here.
    /// </summary>
    private void OnDarkLightModeChange(UIColorType colorType)
    {
        DarkLightBtn.SetLabelBtnName(
            colorType switch
            {
                UIColorType.Dark => DarkModeName,
                UIColorType.Light => LightModeName,
                UIColorType.Color => ColorModeName,
            });
    }

    private void OnChangeJoystickOpenState(bool open)
    {
    }
}
