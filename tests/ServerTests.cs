using System;
using System.Reflection;
using System.Threading;
using JinxServer;
using PreviewLabs;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 2, 6, 57 and 75: the game's own HTTP clients against the stand-in of its servers (stubs/JinxServer).
public class ServerTests
{
    static void StartServer()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a device on which the game never ran
        PlayerPrefs.DeleteAll();
        JinxServerStandIn.Start();
        EncryptServiceImpl.mGameServer = GameLanguageIP.GameServer.Host;   // as the program starts: no game server known yet
        EncryptServiceImpl.mPort = GameLanguageIP.GameServer.Port.ToString();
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

    [Fact]
    public void SignedUpAccountsSaveIsUploadedAndDownloadedOnAnotherDevice()
    {
        StartServer();
        PageWiring.CommonPopup();   // the home scene's popup layer, which the clients report through
        JinxHttpClien client = JinxHttpClien.SharedJinxHttpClien();
        var userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        SunnyPlayerPrefs.SheZhiPaiDaXingZFChuan("SERVER_TEST_KEY", "saved progress", true);
        bool signedUp = false;
        client.CheckUser(new JinxUser { userName = "player", passWord = "secret", nickName = "Player" }, () => signedUp = true);
        Assert.True(TestGame.Wait(() => signedUp));   // the gate gave an id, the account took the name, its save was inserted
        string accountId = userInfo.GetJinxUserId();

        SunnyPlayerPrefs.DeleteAll();   // another device, which has its own guest account
        GuestAccount();
        Assert.NotEqual(accountId, userInfo.GetJinxUserId());
        Assert.False(SunnyPlayerPrefs.HasKey("SERVER_TEST_KEY"));

        bool loggedIn = false;
        client.LoginData(new JinxUser { userName = "player", passWord = "secret" }, () => loggedIn = true);
        Assert.True(TestGame.Wait(() => loggedIn));
        client.LoadGameSave(false);   // as the log-in window does
        Assert.Equal(accountId, userInfo.GetJinxUserId());
        Assert.Equal("saved progress", SunnyPlayerPrefs.GetString("SERVER_TEST_KEY"));
        JinxServerStandIn.Stop();
    }

    [Fact]
    public void TheSignedInPlatformAccountIsBoundToThePlayerAndWithNoneSignedInNothingIsBound()
    {
        StartServer();
        UILabel tip = PageWiring.CommonPopup();
        GuestAccount();
        bool bound = false;
        Action<string, string> settingsPage = (thirdId, authType) => HttpClient.ShareSingleTon.BindThirdID(thirdId, authType, () => bound = true);
        JinxBindThirdController.BindThird(settingsPage);   // nobody signed in to Play Games
        Assert.True(TestGame.Wait(() => tip.transform.parent.gameObject.activeSelf));
        Assert.Equal("平台账号未登录", tip.text);

        Social.SignIn("g-player-1", "Player");   // the player signs in to Play Games
        try
        {
            JinxBindThirdController.BindThird(settingsPage);
            Assert.True(TestGame.Wait(() => bound));
            JinxUser user = JinxUser.GetJinxUserByJson(true);
            Assert.Equal(("qx_and_gg" + "g-player-1", "ggplay"), (user.third_id, user.third_auth_type));
            Assert.True(user.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.gg)));   // the settings page's "bound"
        }
        finally
        {
            Social.SignIn(null);
            JinxServerStandIn.Stop();
        }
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

    // Job 75: the settings page's CDKEY button opens the code window (UI/CD-KEY): an unknown code is refused, a code the
    // server holds gives its rewards through the reward page and the window closes.
    [Fact]
    public void CdKeyWindowRefusesAnUnknownCodeAndAKnownCodesRewardComesThroughTheRewardPage()
    {
        using var home = TestGame.Home(onServer: () => JinxServerStandIn.RegisterCdKey("GIFT2024", "q000,100"));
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
        RewardPage.TapClosed();
        Assert.Equal(coins + 100, JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount());
        Assert.True(closed);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
