using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using JinxServer;
using PreviewLabs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// PageWiring a prefab would hold, set on the game's components as the prefab's references would be; a player's tap on a
// button is the method the button's event names.
static class PageWiring
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

    public static T Set<T>(object target, string field, T value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo info = t.GetField(field, Members | BindingFlags.DeclaredOnly);
            if (info != null) { info.SetValue(target, value); return value; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static T Get<T>(object owner, string field)
    {
        for (Type t = owner.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, Members | BindingFlags.DeclaredOnly) is FieldInfo info) return (T)info.GetValue(owner);
        throw new MissingFieldException(owner.GetType().Name, field);
    }

    public static object Tap(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, Members).Invoke(target, args);

    // The program's first start on a fresh install, as far as the loading scene (the launcher in the first scene).
    public static void Launch()
    {
        EngineLoop.Reset();
        SunnyPlayerPrefs.DeleteAll();
        new GameObject("StartLoadAssetResource", typeof(StartLoadAssetResource));
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Load", 600));
    }
}

// An outside HTTP service on this machine: it answers each request by its path and form, and keeps the forms posted.
sealed class OutsideService : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly ConcurrentQueue<Dictionary<string, string>> Posts = new ConcurrentQueue<Dictionary<string, string>>();
    public readonly string Url;

    public OutsideService(Func<string, Dictionary<string, string>, string> answer)
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext call = listener.GetContext();
                    string body = new StreamReader(call.Request.InputStream).ReadToEnd();
                    var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(pair => pair.Split('='))
                        .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "");
                    if (call.Request.HttpMethod == "POST") Posts.Enqueue(form);
                    byte[] text = System.Text.Encoding.UTF8.GetBytes(answer(call.Request.Url.AbsolutePath, form) ?? "");
                    call.Response.StatusCode = text.Length > 0 || call.Request.HttpMethod == "POST" ? 200 : 404;
                    call.Response.OutputStream.Write(text, 0, text.Length);
                    call.Response.Close();
                }
            }
            catch (Exception) { }   // stopped
        });
    }

    public void Dispose() => listener.Close();
}

// Texts by key in the player's language; the language list in the settings and the switch to another language.
public class LocalisationTests
{
    [Fact]
    public void TheLanguageListAsksInTheChosenLanguageAndTheGameRestartsInIt()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        try
        {
            SettingUiController settings = SettingsTests.OpenSettings();
            PageWiring.Tap(SettingsTests.Button(settings, "LanguageBtn"), "OnClickBtn");
            Assert.True(EngineLoop.RunUntil(() => settings.ChangeLanguagePage.GetComponentsInChildren<LanguageItemController>().Length == 12, 60));
            var items = settings.ChangeLanguagePage.GetComponentsInChildren<LanguageItemController>();
            Assert.Equal("English", items[0].name);   // the player's language first, the others in the table's order
            Assert.Equal("Chinese", items[1].name);

            PageWiring.Tap(items.Single(i => i.name == "Japanese"), "ShowWarning");
            var warning = PageWiring.Get<SettingWarningWindow>(settings, "WarningWindow");
            Assert.Equal("言語を変更しますか？", PageWiring.Get<UILabel>(warning, "LabWarningTips1").text);   // asked in the language chosen
            PageWiring.Tap(warning, "ConfirmWarningWindow");
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Load", 60));
            Assert.Equal("言語を変更しますか？", factory.GetQuaviRiaDataService().GetLanguage("Setting_WRNING_ChangeLanguage_Tips"));
            Assert.Equal("Sprache ändern?", factory.GetQuaviRiaDataService().GetLanguage("Setting_WRNING_ChangeLanguage_Tips", "German"));
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally { factory.GetGameDataLocal().SetPlayerLanguage("English"); }
    }
}

// BGM and voice lines through the mixer groups, the volumes of the audio settings, the voice-over language.
public class AudioTests
{
    [Fact]
    public void TheVoiceOverChosenInTheSettingsPlaysThatLanguagesLinesInTheVoiceGroup()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        try
        {
            SettingUiController settings = SettingsTests.OpenSettings();
            PageWiring.Tap(SettingsTests.Button(settings, "PeiYingBtn"), "OnClickBtn");
            Assert.True(EngineLoop.RunUntil(() => settings.ChangePeiYinPage.GetComponentsInChildren<PeiYinItemController>().Length == 2, 60));
            PageWiring.Tap(settings.ChangePeiYinPage.GetComponentsInChildren<PeiYinItemController>().Single(i => i.name == "PeiYin_SimpleCN"), "ClickItem");
            PageWiring.Tap(PageWiring.Get<SettingWarningWindow>(settings, "WarningWindow"), "ConfirmWarningWindow");
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Load", 60));   // the game restarts

            factory.GetAudioService().PlayYuYin("c000_VO_GetFree");
            factory.GetAudioService().PlayBGM("BGM_UIJinx");
            EngineLoop.Frames(3);
            var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).ToList();
            Assert.Contains(playing, s => s.clip.name == "c000_VO_GetFree_CN" && s.outputAudioMixerGroup.name == "PeiYin");
            Assert.Contains(playing, s => s.clip.name == "BGM_UIJinx" && s.outputAudioMixerGroup.name == "Bgm" && s.loop);
            Assert.Single(playing, s => s.clip.name == "BGM_UIJinx");   // the reload stopped the home page's
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally
        {
            factory.GetGameDataLocal().SetPeiYinType(PeiYinType.EN);
            factory.GetCurAudioConfig().RestCurPeiYinTypeDic();
        }
    }

    [Fact]
    public void TheAudioSettingsSetTheMixerVolumesAndTheNextStartAppliesThem()
    {
        using var home = TestGame.Home();
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        try
        {
            SettingUiController settings = SettingsTests.OpenSettings();
            PageWiring.Tap(SettingsTests.Button(settings, "YinPinBtn"), "OnClickBtn");
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<YinPinSettingUIViewModel>() != null, 60));
            var window = UnityEngine.Object.FindObjectOfType<YinPinSettingUIView>();
            PageWiring.Get<UISlider>(window, "sliBgmVolumeLevel").value = 0.5f;   // the player drags the sliders
            PageWiring.Get<UISlider>(window, "sliSoundVolumeLevel").value = 0f;
            Assert.Equal(0.5f, userInfo.GetBgmRatioValue());   // saved as they move

            var mixer = ObjectHolder.Holder.MasterMixer;
            mixer.SetFloat("vBgm", 0f);
            mixer.SetFloat("vSound", 0f);
            AudioMixerManager.ShareSingleTon.InitAudioMixerManager();   // as the next start does
            Assert.True(mixer.GetFloat("vBgm", out float bgm));
            Assert.True(mixer.GetFloat("vSound", out float sound));
            Assert.Equal(-17.5f, bgm);   // half volume: half of the 35 dB range
            Assert.Equal(-80f, sound);   // off: silent
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally
        {
            userInfo.SetBgmRatioValue(1f);
            userInfo.SetAudioEffectRatioValue(1f);
        }
    }
}

// The privacy agreement on the first start, before anything else runs; the permission windows.
public class PrivacyTests
{
    static bool WaitFor(string scene, bool taps = false) =>
        EngineLoop.RunUntil(() => { if (taps) HostPlayer.Tap(); Thread.Sleep(1); return SceneManager.GetActiveScene().name == scene; }, 3000);

    [Fact]
    public void TheFirstStartWaitsForThePrivacyAgreementThenGoesHomeAndDoesNotAskAgain()
    {
        JinxServerStandIn.Start();
        Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", JinxServerStandIn.BaseUrl + "/checkip/");
        using var scenes = GameScenes.Install();
        try
        {
            PlayerPrefs.DeleteAll();   // a new install: the engine's prefs, which keep the agreement, are empty too
            PageWiring.Launch();   // the loading scene's content from the host's set-up
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<JinxYinSiWindow>() != null, 600));
            EngineLoop.Frames(60);
            var privacy = UnityEngine.Object.FindObjectOfType<JinxYinSiWindow>();
            var factory = JinxServiceFactory.SharedJinxServiceFactory();

            PageWiring.Tap(privacy, "UnagreeYinSi");
            var tip = PageWiring.Get<UILabel>(PageWiring.Get<LoadingSimpleWin>(UnityEngine.Object.FindObjectOfType<LoadingTipsUIManager>(), "SimpleWin"), "LabSimplePopInfo");
            Assert.Equal(factory.GetQuaviRiaDataService().GetLanguage("Loading_Scene_Cancel_Tips"), tip.text);
            EngineLoop.Frames(300);
            Assert.Equal("SC_Load", SceneManager.GetActiveScene().name);   // nothing goes on without the agreement

            PageWiring.Tap(privacy, "AgreeYinSi");
            Assert.True(WaitFor("SC_Home", taps: true));   // the player confirms the permission window
            Assert.True(factory.GetGameDataLocal().GetAgreeGamePrivayPolicy());

            MgrLoadScene.instance.GoLoadScene();   // the next start: nothing to agree, it goes home by itself
            Assert.True(WaitFor("SC_Load"));
            Assert.True(WaitFor("SC_Home"));
        }
        finally
        {
            JinxServerStandIn.Stop();
            Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", null);
            SunnyPlayerPrefs.DeleteAll();   // the next test's device has no account
        }
    }

    // A screenshot on the home page without the storage permission: the device's screenshot listener reports the denial;
    // the permission window shows once, and asking for the permission closes it.
    [Fact]
    public void AScreenshotWithoutStoragePermissionShowsThePermissionWindowOnce()
    {
        using var home = TestGame.Home();
        ScreenshotTool.instance.OnPermissionDenied();
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<ScreenshotPermissionWindow>() != null, 60));
        var window = UnityEngine.Object.FindObjectOfType<ScreenshotPermissionWindow>();
        GameObject shown = PageWiring.Get<GameObject>(window, "gobjWindow");
        Assert.True(shown.activeSelf);

        PageWiring.Tap(window, "ClickAskPermission");   // the device answers on a later frame
        Assert.True(EngineLoop.RunUntil(() => !shown.activeSelf, 60));
        ScreenshotTool.instance.OnPermissionDenied();   // the next screenshot asks no more
        EngineLoop.Frames(5);
        Assert.False(shown.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The settings window: its button page, each button's page under its title, the back button.
public class SettingsTests
{
    // The home's settings button: the settings window opens (UI/Setting/SettingContainer_new under the scene's
    // SettingUIManager).
    internal static SettingUiController OpenSettings()
    {
        PageWiring.Tap(PageWiring.Get<HomeSettingBtnControlModel>(JinXHomeUiController.ShareInstance, "SettingBtnControl"), "HomeToSetting");
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<SettingUiController>() != null, 60));
        return UnityEngine.Object.FindObjectOfType<SettingUiController>();
    }

    // A button of the settings' button list.
    internal static SettingButtonItemBase Button(SettingUiController settings, string name) =>
        PageWiring.Get<SettingButtonItemBase>(PageWiring.Get<CommonBtnList>(PageWiring.Get<SettingButtonManager>(settings, "settingButtonManager"), "GobjSetbutton"), name);

    [Fact]
    public void TheLanguageButtonOpensTheLanguagePageUnderItsTitleAndBackReturnsToTheButtonsThenHome()
    {
        using var home = TestGame.Home();
        SettingUiController settings = OpenSettings();
        var buttons = PageWiring.Get<SettingButtonManager>(settings, "settingButtonManager");
        Assert.True(buttons.gameObject.activeSelf);
        GameObject homePage = PageWiring.Get<Transform>(JinXHomeUiController.ShareInstance, "container").gameObject;
        Assert.False(homePage.activeSelf);   // the home page hides under the settings

        PageWiring.Tap(Button(settings, "LanguageBtn"), "OnClickBtn");
        Assert.True(settings.ChangeLanguagePage.activeSelf);
        Assert.False(buttons.gameObject.activeSelf);
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("LANGUAGE"),
            settings.WindowTittle.GetComponentInChildren<UILabel>().text);
        Assert.True(EngineLoop.RunUntil(() => settings.ChangeLanguagePage.GetComponentsInChildren<LanguageItemController>().Length == 12, 60));

        AlneNorADManager.onClickAndBackBth();   // the device's back button
        Assert.False(settings.ChangeLanguagePage.activeSelf);
        Assert.True(buttons.gameObject.activeSelf);
        AlneNorADManager.onClickAndBackBth();
        EngineLoop.Frame();
        Assert.True(settings == null);   // closed
        Assert.True(homePage.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The battle-guide button opens the guide tips window (UI/Home/Pop_JiaoChengWin), the hand-feel button the swipe
    // sensitivity window (UI/ShouGan), which holds the run's touch input for its test ball; back closes each.
    [Fact]
    public void TheBattleGuideAndHandFeelButtonsOpenTheirWindows()
    {
        using var home = TestGame.Home();
        SettingUiController settings = OpenSettings();
        PageWiring.Tap(Button(settings, "BattleGuideBtn"), "OnClickBtn");
        JinxGuideTipsPopup tips = null;
        Assert.True(EngineLoop.RunUntil(() => (tips = UnityEngine.Object.FindObjectOfType<JinxGuideTipsPopup>()) != null, 60));
        Transform tipsPage = PageWiring.Get<Transform>(tips, "container");
        Assert.True(tipsPage.gameObject.activeSelf);
        AlneNorADManager.onClickAndBackBth();
        Assert.False(tipsPage.gameObject.activeSelf);

        PageWiring.Tap(Button(settings, "ShouGanBtn"), "OnClickBtn");
        VwDialogs4ShouGanControl handFeel = null;
        Assert.True(EngineLoop.RunUntil(() => (handFeel = UnityEngine.Object.FindObjectOfType<VwDialogs4ShouGanControl>()) != null, 60));
        Assert.True(InputManager.IsInTestShouGan);
        AlneNorADManager.onClickAndBackBth();
        Assert.False(handFeel.gameObject.activeSelf);
        Assert.False(InputManager.IsInTestShouGan);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The step-by-step guide of a page, shown once; the guide flags kept in the save.
public class NewbieGuideTests
{
    // A new player's home page shows the guide's home; its play button starts the guide run on the tutorial level, whose
    // triggers start the guide, stop the runner for the guide's step (a swipe right, GuideBaseData) and complete it; the
    // run goes on to the revive and result pages and home, a returning player's. There the medal page's guide talks
    // (the dialog window UI/JinxBlaBlaBla, a tap to finish a line and one to close it) around the player's week reward
    // and medal list, to its end.
    [Fact]
    public void ANewPlayersGuideRunsItsFirstRunFromHomeThenTheMedalPagesGuideTalksToItsEnd()
    {
        using var home = TestGame.Home(skipGuide: false);
        INewbieGuideService guide = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        Assert.True(PageWiring.Get<GameObject>(JinXHomeUiController.ShareInstance, "GobjGuideHome").activeSelf);
        PageWiring.Tap(UnityEngine.Object.FindObjectOfType<HomeUIJump>(), "StartGame");
        Player runner = null;
        Assert.True(EngineLoop.RunUntil(() => (runner = Player.sharedPlayer()) && guide.GetGuideIndex() == 0
            && guide.GetGuideStepData().inputName == "RightSlice" && runner.isCanDoUserInput(1), 1500));
        Assert.Equal("lv_Tutorial_01", runner.RealCurrectLevelName);
        Assert.False(runner.isControl);   // the guide holds the runner, slowed, until the player swipes as its arrow shows
        Assert.True(UnityEngine.Object.FindObjectOfType<NewbieGuideUIManager>().transform.GetChild(0).GetChild((int)ICON_TYPE.RIGHT).gameObject.activeSelf);
        TheRun.Swipe(300, 0);
        Assert.Equal(-1, guide.GetGuideIndex());
        Assert.True(EngineLoop.RunUntil(() => guide.IsGuideOccured(0), 600));   // the guide's complete trigger
        Assert.Equal(3f, runner.transform.localPosition.x);
        ResultNewPageModel result = null;
        Assert.True(EngineLoop.RunUntil(() => (result = UnityEngine.Object.FindObjectOfType<ResultNewPageModel>()) != null, 3000));
        PageWiring.Tap(result, "ClickHome");
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Home", 300));
        EngineLoop.Frames(60);   // a guide level's score is not ranked: the home page shows
        Assert.True(PageWiring.Get<Transform>(JinXHomeUiController.ShareInstance, "container").gameObject.activeSelf);
        Assert.False(PageWiring.Get<GameObject>(JinXHomeUiController.ShareInstance, "GobjGuideHome").activeSelf);

        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowLeiLiPage");   // the medal button
        Talk("HuiZhang_StartGuide");
        PageWiring.Tap(UnityEngine.Object.FindObjectOfType<HuiZhangWeekRewardUIViewModel>(), "ClickGetWeekReward");
        TestGame.TakeRewards();
        Talk("HuiZhang_WeekRewardGuide");
        PageWiring.Tap(UnityEngine.Object.FindObjectOfType<LeiLiHuiZhangUIViewModel>(), "ClickOpenLieBiaoPage");   // the medal: its list
        Talk("HuiZhang_LieBiaoGuide");
        Assert.False(Talk("HuiZhang_EndGuide").gameObject.activeSelf);
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.HuiZhang));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The guide's dialog window shows a line (its key: the tree holds no texts); a tap shows it whole, the next ends it.
    internal static JinxBlaBlaBla Talk(string line)
    {
        JinxBlaBlaBla dialog = null;
        Assert.True(EngineLoop.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<JinxBlaBlaBla>()) != null, 120));
        PageWiring.Tap(dialog, "Click");
        Assert.Equal(line, PageWiring.Get<UILabel>(dialog, "Label_ShowContent").text);
        PageWiring.Tap(dialog, "Click");
        return dialog;
    }

    [Fact]
    public void TheSettingsGuidePointsAGuestAtSigningUpOnlyTheFirstTime()
    {
        using var home = TestGame.Home();
        Assert.False(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SettingPage));   // a guest who never opened the settings
        SettingUiController settings = SettingsTests.OpenSettings();
        Assert.True(PageWiring.Get<GameObject>(settings, "GobjZhuCeBtnGuidePoint").activeSelf);
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SettingPage));

        AlneNorADManager.onClickAndBackBth();   // closed
        EngineLoop.Frame();
        settings = SettingsTests.OpenSettings();
        Assert.False(PageWiring.Get<GameObject>(settings, "GobjZhuCeBtnGuidePoint").activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The account windows of the settings: the sign-up form, the account control window, the rename window.
public class AccountWindowTests
{
    // The user info's name button opens the rename window; the new name goes to the server, shows on the page and on the
    // home page, and a second rename is refused.
    [Fact]
    public void ARenameGoesToTheServerAndShowsInSettingsAndAtHomeThenASecondIsRefused()
    {
        using var home = TestGame.Home();
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        SettingUiController settings = SettingsTests.OpenSettings();
        var info = PageWiring.Get<SettingUserInfoManager>(settings, "userInfoManager");
        PageWiring.Tap(info, "ChangeNickName");
        var window = PageWiring.Get<ChangeNickNameWindow>(settings, "ChangeNickNameWindow");
        Assert.True(window.gameObject.activeSelf);
        PageWiring.Get<UIInput>(window, "newUsernameLabel").value = "Speedy Max";
        PageWiring.Tap(window, "ConfirmNewNickName");
        Assert.True(TestGame.Wait(() => userInfo.GetNickNameIsChange()));
        Assert.Contains("\"nickName\":\"" + Core.Kernel.Cipher.Base64Ex.Encode("Speedy Max") + "\"", userInfo.GetJinxUserInfo());
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal("Speedy Max", PageWiring.Get<NickNameItemUIViewModel>(info, "NickNameVM").GetComponentInChildren<UILabel>().text);
        EngineLoop.Frame();
        Assert.Equal("Speedy Max", PageWiring.Get<NickNameItemUIViewModel>(JinXHomeUiController.ShareInstance, "NickNameVM").GetComponentInChildren<UILabel>().text);
        PageWiring.Tap(info, "ChangeNickName");
        Assert.False(window.gameObject.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // A Latin name typed and erased with backspace, then an Arabic one: the field shapes the Arabic name for display
    // (the fixer's right-to-left forms) as it does for a name typed at once, and that name goes to the server.
    [Fact]
    public void AnArabicNameTypedAfterErasingALatinOneIsShapedAndSent()
    {
        using var home = TestGame.Home();
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        SettingUiController settings = SettingsTests.OpenSettings();
        PageWiring.Tap(PageWiring.Get<SettingUserInfoManager>(settings, "userInfoManager"), "ChangeNickName");
        var window = PageWiring.Get<ChangeNickNameWindow>(settings, "ChangeNickNameWindow");
        var input = PageWiring.Get<UIInput>(window, "newUsernameLabel");
        EngineLoop.Frame();
        input.value = "M";
        Input.SetKey(KeyCode.Backspace, true);
        EngineLoop.Frame();
        input.value = "";
        Input.SetKey(KeyCode.Backspace, false);
        EngineLoop.Frame();
        input.value += "\u0645";   // meem
        EngineLoop.Frame();
        input.value += "\u064A";   // yeh: "May"
        EngineLoop.Frame();
        string shown = ArabicSupport.ArabicFixer.Fix("\u0645\u064A");
        Assert.Equal(shown, input.value);
        PageWiring.Tap(window, "ConfirmNewNickName");
        Assert.True(TestGame.Wait(() => userInfo.GetNickNameIsChange()));
        Assert.Contains("\"nickName\":\"" + Core.Kernel.Cipher.Base64Ex.Encode(shown) + "\"", userInfo.GetJinxUserInfo());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The settings' sign-up (or log-in) button, its form filled and sent.
    internal static SignUpAndLogInWindowControl SignUp(string name, string password, bool logIn = false)
    {
        SettingUiController settings = SettingsTests.OpenSettings();
        if (logIn) settings.ClickLogIn(); else settings.ClickSignUp();
        var form = settings.SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>();
        PageWiring.Get<UIInput>(form, "usernameLabel").value = name;
        PageWiring.Get<UIInput>(form, "passwordLabel").value = password;
        PageWiring.Tap(form, logIn ? "ClickLogIn" : "SignUp");
        return form;
    }

    // The sign-up's reward (200 diamonds) shows on the reward page.
    [Fact]
    public void TheSignUpFormRefusesAShortNameThenSignsTheGuestUpOnTheServerWithItsReward()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        var userInfo = factory.GetJinxUserInfoService();
        Assert.False(userInfo.GetUserIsLogIn());
        int diamonds = factory.GetHuoBiDataService().GetDiamondCount();

        var form = SignUp("abc", "secret1");
        Assert.Equal(factory.GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi3"), PageWiring.Get<UILabel>(form, "LabTips").text);

        PageWiring.Get<UIInput>(form, "usernameLabel").value = "player01";
        PageWiring.Tap(form, "SignUp");
        TestGame.TakeRewards();
        Assert.True(userInfo.GetUserIsLogIn());
        Assert.Contains("\"userName\":\"player01\"", userInfo.GetJinxUserInfo());
        Assert.Equal(diamonds + 200, factory.GetHuoBiDataService().GetDiamondCount());
        EngineLoop.RunFor(0.6f);   // the settings go back to their buttons, now a signed-in player's
        var buttons = PageWiring.Get<SettingButtonManager>(form.GetComponentInParent<SettingUiController>(), "settingButtonManager");
        Assert.True(buttons.gameObject.activeSelf && PageWiring.Get<GameObject>(buttons, "AfterLogIn").activeSelf);
        Assert.False(form.gameObject.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void DeletingTheAccountTakesThreeConfirmations()
    {
        using var home = TestGame.Home();
        SettingUiController settings = SettingsTests.OpenSettings();
        PageWiring.Tap(settings, "AccountControl");
        var window = settings.GetComponentInChildren<AccountControlWindow>();
        PageWiring.Tap(window, "ClickDeleteAccount");
        Assert.True(PageWiring.Get<GameObject>(window, "confirmWindow").activeSelf);
        PageWiring.Tap(window, "ConfirmDelete");
        PageWiring.Tap(window, "ConfirmDelete");
        Assert.Equal("1", PageWiring.Get<UILabel>(window, "confirmTimes").text);   // one more to go
        Assert.Equal("SC_Home", SceneManager.GetActiveScene().name);
        PageWiring.Tap(window, "ConfirmDelete");
        Assert.True(TestGame.Wait(() => SceneManager.GetActiveScene().name == "SC_Load"));   // the account is gone: logged out
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The home's popup queue on arriving from the loading page (HomePopupControl_LoadToHome, which the arrival's check
// asks once GameInitComplete has run): for a returning player past the first day with four runs played and a rating prompt
// due, the next launch pops up today's sign-in, whose reward the player takes, then, in the table's order, the rating, which
// on the build's channel, Google Play, asks for the review flow. (The free coins, between them in the table, can't
// come on a launch: FreeCoinWindowViewModel.CanGetFreeCoin starts false in a new process, and the last day's coins are
// off, GameGate.CloseLastDayFreeCoin.)
public class HomePopupTests
{
    [Fact]
    public void ArrivingFromLoadingShowsTheQueuedPopupsInTheTablesOrder()
    {
        using var home = TestGame.Home();
        for (int run = 0; run < 4; run++)   // four runs from the home page, each quit from the pause page, back by the result page
        {
            TheRun.Start();
            TheRun.GoHome(TheRun.Quit<RebirthPauseTravelViewModel>());
        }
        var grade = JinxPushNotificationService.SharedJinxPushNotificationService;
        // a rating prompt shown over 30 days ago: only CheckCanSendGradePopups sets this, on an SS weapon, an easy-travel gift,
        // an event's reward or the HeiDong guide's end, and its own "pushed" then lasts 30 days; not played here
        grade.SetGradeCanPushInHome(true);

        TestGame.Relaunch();
        SSQDWindowUIViewMode signIn = null;
        Assert.True(TestGame.Wait(() => (signIn = UnityEngine.Object.FindObjectOfType<SSQDWindowUIViewMode>()) != null));   // today's sign-in
        Assert.False(grade.GetGradeIsPushed());
        PageWiring.Tap(signIn, "ClickSign");
        TestGame.TakeRewards();
        PageWiring.Tap(signIn, "CloseWindow");
        var tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner");
        Assert.True(TestGame.Wait(() => tip.activeSelf));   // then the rating: the review flow fails without the Play Store
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"), tip.GetComponentInChildren<UILabel>().text);
        Assert.True(grade.GetGradeIsPushed());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // A new player plays the guide run instead of skipping it (the first-day guide is set in the next run); the weekly
    // ranking that covers the home after the first of four runs closes by its home button; the next day's launch pops the sign-in.
    [Fact]
    public void APlayerWhoPlayedTheGuideRunGetsTheSignInOnTheNextLaunch()
    {
        using var home = TestGame.Home(skipGuide: false);
        var guide = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        PageWiring.Tap(UnityEngine.Object.FindObjectOfType<HomeUIJump>(), "StartGame");
        Assert.True(EngineLoop.RunUntil(() => Player.sharedPlayer() && guide.GetGuideIndex() == 0
            && guide.GetGuideStepData().inputName == "RightSlice" && Player.sharedPlayer().isCanDoUserInput(1), 1500));
        TheRun.Swipe(300, 0);
        TheRun.GoHome(TheRun.Result(3000));
        for (int run = 0; run < 4; run++)   // each quit from the pause page
        {
            TheRun.Start();
            EngineLoop.Frames(5);
            TheRun.GoHome(TheRun.Quit<RebirthPauseTravelViewModel>());
            if (run > 0) continue;
            JinXRankingUIController ranking = null;   // the run's score to upload: the weekly ranking covers the home
            Assert.True(EngineLoop.RunUntil(() => (ranking = UnityEngine.Object.FindObjectOfType<JinXRankingUIController>()) != null, 600));
            EngineLoop.Frames(60);
            Transform container = PageWiring.Get<Transform>(JinXHomeUiController.ShareInstance, "container");
            Assert.False(container.gameObject.activeSelf);
            HomePlayer.Tap(ranking.transform.Find("BtnHome").GetComponent<MyButton>());
            EngineLoop.Frames(10);
            Assert.True(container.gameObject.activeSelf);
        }
        JinxServerStandIn.ClockOffset = TimeSpan.FromDays(1);   // the next day's launch: the servers' clock a day on
        TestGame.Relaunch();
        Assert.True(EngineLoop.RunUntil(() => { HostPlayer.Tap(); Thread.Sleep(1); return UnityEngine.Object.FindObjectOfType<SSQDWindowUIViewMode>() != null; }, 5000));   // after the announcements, today's sign-in
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// Events reported to the studio's own stats endpoint (GameLanguageIP.urlStatisticsSelf).
public class StatisticsTests
{
    // A guest's first opening of the settings starts the page's guide, whose step the guide table marks for statistics.
    [Fact]
    public void AGuideStepIsReportedToTheStatsEndpointWithThePlayersId()
    {
        using var home = TestGame.Home();
        using var endpoint = new OutsideService((path, form) => "");
        Environment.SetEnvironmentVariable("JINX_STATS_URL", endpoint.Url + "Jinx/statistics");
        try
        {
            SettingsTests.OpenSettings();
            Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(1); return endpoint.Posts.Any(p => p.GetValueOrDefault("name") == "Guide_BlaBlaBla"); }, 3000));
            var upload = endpoint.Posts.Single(p => p.GetValueOrDefault("name") == "Guide_BlaBlaBla");
            Assert.Equal("log", upload["cmd"]);
            string[] values = upload["val"].Split(',');
            Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(), values[1]);   // the player's id after the server's time
            Assert.Equal("SettingPage_ZhuCe", values.Last());   // the module and the step's name
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally { Environment.SetEnvironmentVariable("JINX_STATS_URL", null); }
    }
}
