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

    public static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, Members).GetValue(owner);

    public static GameObject Child(Component owner, string field, bool active = true)
    {
        var go = new GameObject(field);
        go.transform.SetParent(owner.transform, false);
        go.SetActive(active);
        return Set(owner, field, go);
    }

    public static T Child<T>(Component owner, string field) where T : Component
    {
        var go = new GameObject(field);
        go.transform.SetParent(owner.transform, false);
        return Set(owner, field, go.AddComponent<T>());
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

    // The scene's common popup: its simple-tip box (whose label is returned), its spinner and the parent of its windows.
    public static UILabel CommonPopup()
    {
        var popup = new GameObject("JinxCommonPopup").AddComponent<JinxCommonPopup>();
        GameObject simple = Child(popup, "simplePopupContiner", false);
        var label = new GameObject("label").AddComponent<UILabel>();
        label.transform.SetParent(simple.transform, false);
        Child(popup, "juhuaPanel");
        var parent = new GameObject("UIPopParent");
        parent.transform.SetParent(popup.transform, false);
        Set(popup, "UIPopParent", parent.transform);
        return label;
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

// Job 12: texts by key in the player's language; the language list in the settings and the switch to another language.
public class LocalisationTests
{
    [Fact]
    public void TheLanguageListAsksInTheChosenLanguageAndTheGameRestartsInIt()
    {
        TestGame.LoadTables();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        factory.GetGameDataLocal().SetPlayerLanguage("English");
        try
        {
            var list = new GameObject("ChangeLanguagePage").AddComponent<LanguageListController>();
            GameObject parent = PageWiring.Child(list, "LanguageListParent", false);
            string warning = null;
            Action confirm = null;
            list.Inite((tip, name, ok, language) => { warning = tip; confirm = ok; });
            Assert.True(EngineLoop.RunUntil(() => parent.activeSelf && parent.transform.childCount == 12, 60));
            var items = parent.GetComponentsInChildren<LanguageItemController>();
            Assert.Equal("English", items[0].name);   // the player's language first, the others in the table's order
            Assert.Equal("Chinese", items[1].name);

            PageWiring.Tap(items.Single(i => i.name == "Japanese"), "ShowWarning");
            Assert.Equal("言語を変更しますか？", warning);   // asked in the language chosen
            confirm();
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Load", 60));
            Assert.Equal("言語を変更しますか？", factory.GetQuaviRiaDataService().GetLanguage("Setting_WRNING_ChangeLanguage_Tips"));
            Assert.Equal("Sprache ändern?", factory.GetQuaviRiaDataService().GetLanguage("Setting_WRNING_ChangeLanguage_Tips", "German"));
        }
        finally { factory.GetGameDataLocal().SetPlayerLanguage("English"); }
    }
}

// Job 13: BGM and voice lines through the mixer groups, the volumes of the audio settings, the voice-over language.
public class AudioTests
{
    [Fact]
    public void TheVoiceOverChosenInTheSettingsPlaysThatLanguagesLinesInTheVoiceGroup()
    {
        PageWiring.Launch();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        try
        {
            var list = new GameObject("ChangePeiYinPage").AddComponent<PeiYinListChoose>();
            GameObject parent = PageWiring.Child(list, "LanguageListParent", false);
            Action confirm = null;
            list.Inite((tip, name, ok) => confirm = ok);
            Assert.True(EngineLoop.RunUntil(() => parent.activeSelf && parent.transform.childCount == 2, 60));
            PageWiring.Tap(parent.GetComponentsInChildren<PeiYinItemController>().Single(i => i.name == "PeiYin_SimpleCN"), "ClickItem");
            confirm();
            EngineLoop.Frames(2);   // the game restarts in the loading scene

            factory.GetAudioService().PlayYuYin("c000_VO_GetFree");
            factory.GetAudioService().PlayBGM("BGM_UIJinx");
            EngineLoop.Frames(3);
            var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).ToDictionary(s => s.clip.name);
            Assert.Equal("PeiYin", playing["c000_VO_GetFree_CN"].outputAudioMixerGroup.name);
            Assert.Equal("Bgm", playing["BGM_UIJinx"].outputAudioMixerGroup.name);
            Assert.True(playing["BGM_UIJinx"].loop);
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
        PageWiring.Launch();
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        try
        {
            PageWiring.CommonPopup();
            JinxCommonPopup.jinxCommonPopupInstance.ShowYinPinSetting(null);
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<YinPinSettingUIViewModel>() != null, 60));
            var window = UnityEngine.Object.FindObjectOfType<YinPinSettingUIViewModel>();
            window.OnChangeBgmVolume(0.5f);   // the sliders
            window.OnChangeSoundVolume(0f);

            var mixer = ObjectHolder.Holder.MasterMixer;
            mixer.SetFloat("vBgm", 0f);
            mixer.SetFloat("vSound", 0f);
            AudioMixerManager.ShareSingleTon.InitAudioMixerManager();   // as the next start does
            Assert.True(mixer.GetFloat("vBgm", out float bgm));
            Assert.True(mixer.GetFloat("vSound", out float sound));
            Assert.Equal(-17.5f, bgm);   // half volume: half of the 35 dB range
            Assert.Equal(-80f, sound);   // off: silent
        }
        finally
        {
            userInfo.SetBgmRatioValue(1f);
            userInfo.SetAudioEffectRatioValue(1f);
        }
    }
}

// Job 15: the privacy agreement on the first start, before anything else runs; the permission windows.
public class PrivacyTests
{
    // The loading scene's contents as the scene holds them: its entry script and the loading page with its windows.
    static JinxYinSiWindow LoadingPage(out UILabel tip)
    {
        var entry = new GameObject("DownAssetManager");
        entry.SetActive(false);
        PageWiring.Set(entry.AddComponent<DownAssetManager>(), "preGameDownAsset", entry.AddComponent<PreGameDownAsset>());
        var page = new GameObject("LoadingTipsUIManager");
        page.SetActive(false);
        var tips = page.AddComponent<LoadingTipsUIManager>();
        var privacy = PageWiring.Child<JinxYinSiWindow>(tips, "yinSiWindow");
        PageWiring.Child<PermissionWindow>(tips, "permissionWindow");
        PageWiring.Child(tips, "googleLoading");
        tip = PageWiring.Child<UILabel>(PageWiring.Child<LoadingSimpleWin>(tips, "SimpleWin"), "LabSimplePopInfo");
        page.SetActive(true);
        entry.SetActive(true);
        return privacy;
    }

    static bool WaitFor(string scene) => EngineLoop.RunUntil(() => { Thread.Sleep(1); return SceneManager.GetActiveScene().name == scene; }, 3000);

    [Fact]
    public void TheFirstStartWaitsForThePrivacyAgreementThenGoesHomeAndDoesNotAskAgain()
    {
        string server = JinxServerStandIn.Start();
        Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", server + "/checkip/");
        try
        {
            PageWiring.Launch();
            var factory = JinxServiceFactory.SharedJinxServiceFactory();
            factory.GetGameDataLocal().SetAgreeGamePrivayPolicy(false);   // a first start
            factory.GetGameStatisticsService().SetAgreeGamePrivayPolicy(false);
            JinxYinSiWindow privacy = LoadingPage(out UILabel tip);
            EngineLoop.Frames(60);
            Assert.True(privacy.gameObject.activeSelf);

            PageWiring.Tap(privacy, "UnagreeYinSi");
            Assert.Equal(factory.GetQuaviRiaDataService().GetLanguage("Loading_Scene_Cancel_Tips"), tip.text);
            EngineLoop.Frames(300);
            Assert.Equal("SC_Load", SceneManager.GetActiveScene().name);   // nothing goes on without the agreement

            PageWiring.Tap(privacy, "AgreeYinSi");
            Assert.True(WaitFor("SC_Home"));
            Assert.True(factory.GetGameDataLocal().GetAgreeGamePrivayPolicy());

            MgrLoadScene.instance.GoLoadScene();   // the next start: nothing to agree, it goes home by itself
            Assert.True(WaitFor("SC_Load"));
            LoadingPage(out tip);
            Assert.True(WaitFor("SC_Home"));
        }
        finally
        {
            JinxServerStandIn.Stop();
            Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", null);
            SunnyPlayerPrefs.DeleteAll();   // the next test's device has no account
        }
    }
}

// Job 14: the settings window: its button page, each button's page under its title, the back button.
public class SettingsTests
{
    // The settings window as SettingUIManager shows it (its prefab: the pages under WindowParent, the title's label).
    internal static SettingUiController OpenSettings(params (string field, Type component)[] pages) => Settings(true, pages);

    // The settings window with its pages; shown (its user info, buttons and guide) or only in place.
    internal static SettingUiController Settings(bool show, params (string field, Type component)[] pages)
    {
        PageWiring.CommonPopup();
        var go = new GameObject("SettingContainer_new");
        go.SetActive(false);
        var settings = go.AddComponent<SettingUiController>();
        GameObject parent = PageWiring.Child(settings, "WindowParent");
        foreach (var (field, component) in pages.Append(("ChangeLanguagePage", typeof(LanguageListController))))
        {
            var page = new GameObject(field);
            page.SetActive(false);
            page.transform.SetParent(parent.transform, false);
            ContentPlaceholders.Fill((MonoBehaviour)page.AddComponent(component));
            PageWiring.Set(settings, field, page);
        }
        new GameObject("label").AddComponent<UILabel>().transform.SetParent(PageWiring.Child(settings, "WindowTittle").transform, false);
        ContentPlaceholders.Fill(settings);
        go.SetActive(true);
        if (show) settings.JinxSettingUIShow();
        return settings;
    }

    [Fact]
    public void TheLanguageButtonOpensTheLanguagePageUnderItsTitleAndBackReturnsToTheButtons()
    {
        PageWiring.Launch();
        SettingUiController settings = OpenSettings();
        bool closed = false;
        settings.SetCloseSettingCallBack(() => closed = true);
        var buttons = PageWiring.Get<SettingButtonManager>(settings, "settingButtonManager");
        Assert.True(buttons.gameObject.activeSelf);

        var list = PageWiring.Get<CommonBtnList>(buttons, "GobjSetbutton");
        PageWiring.Tap(PageWiring.Get<SettingButtonItemBase>(list, "LanguageBtn"), "OnClickBtn");
        Assert.True(settings.ChangeLanguagePage.activeSelf);
        Assert.False(buttons.gameObject.activeSelf);
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("LANGUAGE"),
            settings.WindowTittle.GetComponentInChildren<UILabel>().text);
        Assert.True(EngineLoop.RunUntil(() => settings.ChangeLanguagePage.GetComponentsInChildren<LanguageItemController>().Length == 12, 60));

        AlneNorADManager.onClickAndBackBth();   // the device's back button
        Assert.False(settings.ChangeLanguagePage.activeSelf);
        Assert.True(buttons.gameObject.activeSelf);
        Assert.False(closed);
        AlneNorADManager.onClickAndBackBth();
        Assert.True(closed);
        Assert.False(settings.gameObject.activeSelf);
    }
}

// Job 16: the step-by-step guide of a page, shown once; the guide flags kept in the save.
public class NewbieGuideTests
{
    [Fact]
    public void TheSettingsGuidePointsAGuestAtSigningUpOnlyTheFirstTime()
    {
        PageWiring.Launch();
        ElmeTiaNeiHan.SetXiaoBaiRestart(ElmeTiaXiaoBaiModule.SettingPage);   // a guest who never opened the settings
        SettingUiController settings = SettingsTests.OpenSettings();
        Assert.True(PageWiring.Get<GameObject>(settings, "GobjZhuCeBtnGuidePoint").activeSelf);
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SettingPage));

        UnityEngine.Object.Destroy(settings.gameObject);
        EngineLoop.Frame();
        settings = SettingsTests.OpenSettings();
        Assert.False(PageWiring.Get<GameObject>(settings, "GobjZhuCeBtnGuidePoint").activeSelf);
    }
}

// Job 7: the account windows of the settings: the sign-up form, the account control window.
public class AccountWindowTests
{
    [Fact]
    public void TheSignUpFormRefusesAShortNameThenSignsTheGuestUpOnTheServer()
    {
        JinxServerStandIn.Start();
        try
        {
            PageWiring.Launch();
            EncryptServiceImpl.mGameServer = GameLanguageIP.GameServer.Host;   // no game server known yet: the gate names it
            EncryptServiceImpl.mPort = GameLanguageIP.GameServer.Port.ToString();
            GameGate.sharedInstance.StartRequ();   // a guest's first start
            Assert.True(TestGame.Wait(() => GameGate.sharedInstance.isgettime));
            var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
            Assert.False(userInfo.GetUserIsLogIn());

            SettingUiController settings = SettingsTests.Settings(false, ("SignUpAndLogInPage", typeof(SignUpAndLogInWindowControl)));
            settings.ClickSignUp();
            var form = settings.SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>();
            PageWiring.Get<UIInput>(form, "usernameLabel").value = "abc";
            PageWiring.Get<UIInput>(form, "passwordLabel").value = "secret1";
            PageWiring.Tap(form, "SignUp");
            Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZhangHaoZhuCeTiShi3"),
                PageWiring.Get<UILabel>(form, "LabTips").text);

            PageWiring.Get<UIInput>(form, "usernameLabel").value = "player01";
            PageWiring.Tap(form, "SignUp");
            Assert.True(TestGame.Wait(() => userInfo.GetUserIsLogIn()));
            Assert.Contains("\"userName\":\"player01\"", userInfo.GetJinxUserInfo());
        }
        finally
        {
            JinxServerStandIn.Stop();
            SunnyPlayerPrefs.DeleteAll();
        }
    }

    [Fact]
    public void DeletingTheAccountTakesThreeConfirmations()
    {
        PageWiring.Launch();
        var window = ContentPlaceholders.Fill(new GameObject("AccountControlWindow").AddComponent<AccountControlWindow>());
        int deleted = 0;
        window.InitWindow(null, null, () => deleted++);
        PageWiring.Tap(window, "ClickDeleteAccount");
        Assert.True(PageWiring.Get<GameObject>(window, "confirmWindow").activeSelf);
        PageWiring.Tap(window, "ConfirmDelete");
        PageWiring.Tap(window, "ConfirmDelete");
        Assert.Equal(0, deleted);
        Assert.Equal("1", PageWiring.Get<UILabel>(window, "confirmTimes").text);   // one more to go
        PageWiring.Tap(window, "ConfirmDelete");
        Assert.Equal(1, deleted);
    }
}

// Job 17: the home's popup queue on arriving from the loading page (HomePopupControl_LoadToHome, as the home asks it).
public class HomePopupTests
{
    [Fact]
    public void ArrivingFromLoadingShowsAtMostTwoQueuedPopupsAndTheNextArrivalStartsAfterTheLastShown()
    {
        PageWiring.Launch();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        TestGame.SignIn();   // the id the gate gave before home
        PlayerPrefs.DeleteKey("K_LLTHPT");   // no queued popup shown before
        factory.GetNewbieGuideService().BanGuideOccurrence(NewbieGuideConst.GuideOccuryToEnd);
        factory.GetNewbieGuideService().BanGuideOccurrence(NewbieGuideConst.GuideOccuryToHaveFirstDay);
        while (factory.GetGameStatisticsService().GetStartBattleTimes() < 4) factory.GetGameStatisticsService().AddStartBattleTimes();
        // what the home found on arrival: today's sign-in not taken, free coins to collect, a rating prompt due
        HomePopupControl.isHaveSignInWindow = true;
        FreeCoinWindowViewModel.CanGetFreeCoin = true;
        HomePopupControl.S_CanOpenHaoPingWindow = true;
        JinxPushNotificationService.SharedJinxPushNotificationService.SetGradeIsPushed(false);
        JinxPushNotificationService.SharedJinxPushNotificationService.SetGradeCanPushInHome(true);
        try
        {
            var arrival = new HomePopupControl_LoadToHome();
            Assert.Equal(HomePopupWindowType.NinjaSign, arrival.CheckHomePopupType());   // in the table's order
            Assert.Equal(HomePopupWindowType.FreeCoin, arrival.CheckHomePopupType());
            Assert.Equal(HomePopupWindowType.None, arrival.CheckHomePopupType());   // two at most: the rating waits

            var next = new HomePopupControl_LoadToHome();
            Assert.Equal(HomePopupWindowType.HaoPing, next.CheckHomePopupType());   // after the last one shown
            Assert.Equal(HomePopupWindowType.FreeCoin, next.CheckHomePopupType());
        }
        finally
        {
            FreeCoinWindowViewModel.CanGetFreeCoin = false;
            HomePopupControl.S_CanOpenHaoPingWindow = false;
            SunnyPlayerPrefs.DeleteAll();
        }
    }
}

// Job 9: events reported to the studio's own stats endpoint (GameLanguageIP.urlStatisticsSelf).
public class StatisticsTests
{
    [Fact]
    public void AGuideStepIsReportedToTheStatsEndpointWithThePlayersId()
    {
        using var endpoint = new OutsideService((path, form) => "");
        PageWiring.Launch();
        string id = TestGame.SignIn();
        Environment.SetEnvironmentVariable("JINX_STATS_URL", endpoint.Url + "Jinx/statistics");
        ElmeTiaNeiHan.SetXiaoBaiRestart(ElmeTiaXiaoBaiModule.SettingPage);
        try
        {
            GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.SettingPage, 1);   // a step the guide table marks for statistics
            Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(1); return endpoint.Posts.Any(p => p.GetValueOrDefault("name") == "Guide_BlaBlaBla"); }, 3000));
            var upload = endpoint.Posts.Single(p => p.GetValueOrDefault("name") == "Guide_BlaBlaBla");
            Assert.Equal("log", upload["cmd"]);
            string[] values = upload["val"].Split(',');
            Assert.Equal(id, values[1]);   // the player's id after the server's time
            Assert.Equal("SettingPage_ZhuCe", values.Last());   // the module and the step's name
        }
        finally
        {
            Environment.SetEnvironmentVariable("JINX_STATS_URL", null);
            SunnyPlayerPrefs.DeleteAll();
        }
    }
}
