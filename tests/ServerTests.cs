using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using JinxServer;
using PreviewLabs;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game's own HTTP clients against the stand-in of its servers (stubs/JinxServer); the account's log-in from
// the program's start through the settings window.
public class ServerTests
{
    static void StartServer()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a device on which the game never ran
        PlayerPrefs.DeleteAll();
        JinxServerStandIn.Start();   // the settings point the game at it, as the host's start does
    }


    // the gate gives this device a guest account, as at the game's first start
    static void GuestAccount()
    {
        bool done = false;
        JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(false, () => done = true, null);
        Assert.True(TestGame.Wait(() => done));
    }

    [Fact]
    public void GateHandshakeFindsNoMaintenanceThenSignsTheNewUserInWithTheServerConfig()
    {
        StartServer();
        bool entered = false, failed = false;
        string notice = null;
        GameGate.sharedInstance.Entrance(() => entered = true, () => failed = true, text => notice = text);   // as DownAssetManager
        Assert.True(TestGame.Wait(() => entered || failed || notice != null));
        Assert.True(entered);

        GameGate.sharedInstance.StartRequ();   // a first start: no user id yet
        Assert.True(TestGame.Wait(() => GameGate.sharedInstance.isgettime));
        Assert.Equal("3.3.3", GameGate.sharedInstance.getCfgValStr("OpenCDKeyVersion"));
        Assert.False(GameGate.IsReviewVersion);
        Assert.Matches("^[1-9][0-9]{7}$", JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId());   // the game's shape
        Assert.StartsWith("http://localhost:", EncryptServiceImpl.sharedInstance.UrlGameServer);
        JinxServerStandIn.Stop();
    }

    // The common popup's one-line message box (its first child holds the label).
    static UILabel Tip() => PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").GetComponentInChildren<UILabel>(true);

    // A guest signs up in the settings, logs out there (the save goes up first), and logs in again on the fresh
    // start that follows: the account's save comes down and the game restarts with it.
    [Fact]
    public void ASignedUpAccountsSaveIsUploadedOnLogOutAndDownloadedOnLogIn()
    {
        using var home = TestGame.Home();
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        AccountWindowTests.SignUp("player01", "secret1");
        TestGame.TakeRewards();
        string accountId = userInfo.GetJinxUserId();
        SunnyPlayerPrefs.SetString("SERVER_TEST_KEY", "saved progress", true);

        SettingUiController settings = UnityEngine.Object.FindObjectOfType<SettingUiController>();
        PageWiring.Tap(settings, "AccountControl");
        PageWiring.Tap(settings.GetComponentInChildren<AccountControlWindow>(), "ClickLogout");
        PageWiring.Tap(PageWiring.Get<SettingWarningWindow>(settings, "WarningWindow"), "ConfirmWarningWindow");
        Assert.True(TestGame.Wait(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Load"));
        Assert.True(TestGame.Wait(() => JinXHomeUiController.ShareInstance != null && HostPlayer.SkipHomeGuide()));   // a new guest's home
        Assert.True(TestGame.Wait(() => JinXHomeUiController.ShareInstance != null && !MyButton.isFreeze));
        Assert.NotEqual(accountId, userInfo.GetJinxUserId());
        Assert.False(SunnyPlayerPrefs.HasKey("SERVER_TEST_KEY"));

        AccountWindowTests.SignUp("player01", "secret1", logIn: true);
        Assert.True(TestGame.Wait(() => PageWiring.Get<SettingWarningWindow>(UnityEngine.Object.FindObjectOfType<SettingUiController>(), "WarningWindow").gameObject.activeSelf));
        PageWiring.Tap(PageWiring.Get<SettingWarningWindow>(UnityEngine.Object.FindObjectOfType<SettingUiController>(), "WarningWindow"), "ConfirmWarningWindow");
        Assert.True(TestGame.Wait(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Load"));
        Assert.Equal(accountId, userInfo.GetJinxUserId());
        Assert.Equal("saved progress", SunnyPlayerPrefs.GetString("SERVER_TEST_KEY"));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The account window's save button uploads the save; once the server has answered, its tip says so and the
    // loading spinner shown for the request is gone.
    [Fact]
    public void TheAccountWindowsSaveButtonUploadsTheSaveAndTheSpinnerGoesOnTheServersAnswer()
    {
        using var home = TestGame.Home();
        AccountWindowTests.SignUp("player01", "secret1");
        TestGame.TakeRewards();
        SettingUiController settings = UnityEngine.Object.FindObjectOfType<SettingUiController>();
        PageWiring.Tap(settings, "AccountControl");
        PageWiring.Tap(settings.GetComponentInChildren<AccountControlWindow>(), "ClickSaveData");
        string saved = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_SavedataSuccess_Tips");
        Assert.True(TestGame.Wait(() => Tip().text == saved && Tip().transform.parent.gameObject.activeSelf));
        Assert.False(PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "juhuaPanel").activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The settings' bind button binds the platform account signed in (Play Games); with none, the tip says so.
    [Fact]
    public void TheSignedInPlatformAccountIsBoundToThePlayerAndWithNoneSignedInNothingIsBound()
    {
        using var home = TestGame.Home();
        SettingUiController settings = SettingsTests.OpenSettings();
        PageWiring.Tap(settings, "BindThird");   // nobody signed in to Play Games
        Assert.True(TestGame.Wait(() => Tip().transform.parent.gameObject.activeSelf));
        Assert.Equal("平台账号未登录", Tip().text);

        Social.SignIn("g-player-1", "Player");   // the player signs in to Play Games
        try
        {
            PageWiring.Tap(settings, "BindThird");
            Assert.True(TestGame.Wait(() => Tip().text == "绑定成功"));
            JinxUser user = JinxUser.GetJinxUserByJson(true);
            Assert.Equal(("qx_and_gg" + "g-player-1", "ggplay"), (user.third_id, user.third_auth_type));
            Assert.True(user.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.gg)));   // the settings page's "bound"
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally { Social.SignIn(null); }
    }

    // With the game's servers out of reach, the sign-up form shows the no-network window (UI/Home/Pop_NoWifi).
    [Fact]
    public void SigningUpWithTheServersOutOfReachShowsTheNoNetworkWindow()
    {
        using var home = TestGame.Home();
        JinxServerStandIn.Stop();
        AccountWindowTests.SignUp("player01", "secret1");
        Assert.True(TestGame.Wait(() => UnityEngine.Object.FindObjectsOfType<WindowManagerBase>().Any(window =>
            window.GetType() == typeof(WindowManagerBase) && PageWiring.Get<GameObject>(window, "gobjWindow").activeSelf)));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void ServerTimeServiceTakesTheServersClock()
    {
        StartServer();
        JinxServerStandIn.ClockOffset = TimeSpan.FromDays(1);   // the server's clock a day ahead of this device's
        JinxServerTimeService time = JinxServerTimeServiceImpl.SharedJinxServerTimeService;
        bool? answered = null;
        time.GetServerNowTime(ok => answered = ok);
        Assert.True(TestGame.Wait(() => answered != null));
        Assert.True(answered);
        long expected = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds();
        Assert.InRange(time.GetCurSvTimebyms(), expected - 10000, expected + 1000);
        JinxServerStandIn.Stop();
    }

    // The settings page's CDKEY button opens the code window (UI/CD-KEY): an unknown code is refused, a code the
    // server holds gives its rewards (coins, q002, whose model the page shows, WuSuoPu's battle coins and the weapon w336, the
    // rating window's prize, whose model the page places) through the reward page, which closes, and the window closes.
    [Fact]
    public void CdKeyWindowRefusesAnUnknownCodeAndAKnownCodesRewardComesThroughTheRewardPage()
    {
        using var home = TestGame.Home(onServer: () => JinxServerStandIn.RegisterCdKey("GIFT2024", "q000,100;q002,1;ZhanChangBi_WSP,10;w336,1"));
        GameObject message = JinxCommonPopup.jinxCommonPopupInstance.transform.Find("simplePopupContiner").gameObject;
        UILabel tip = message.GetComponentInChildren<UILabel>(true);
        int coins = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount();
        bool closed = false;
        JinxCommonPopup.jinxCommonPopupInstance.ShowCDKEYWindows(() => closed = true);   // as the settings page's CDKEY button
        JinxCheckCDKEY window = null;
        Assert.True(TestGame.Wait(() => (window = Object.FindObjectOfType<JinxCheckCDKEY>()) != null));
        UIInput code = PageWiring.Get<UIInput>(window, "CDKEYNum");
        code.value = "NOSUCHCODE";
        PageWiring.Tap(window, "CheckCDKey");   // the window's confirm button
        Assert.True(TestGame.Wait(() => message.activeSelf));
        Assert.Equal("QxDuiHuanMaTips2", tip.text);   // the refusal (no language row: its key)
        Assert.False(closed);

        code.value = "GIFT2024";
        PageWiring.Tap(window, "CheckCDKey");
        Assert.True(TestGame.Wait(() => Object.FindObjectOfType<ChestPlayingUIController>() != null));
        TestGame.TakeRewards();
        Assert.Equal(coins + 100, JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount());
        Assert.Equal(10, PageWiring.Get<BindableProperty<int>>(JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(), "ZhanChangBiCount").Value);
        Assert.Equal("w336_8888", JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(336).IsOwn.JieFaLaoZi());
        Assert.True(closed);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
