using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using JinxServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 29: the online ranked event (JinxEvent) against the stand-in of the game server: the event list page, the event's
// page that joins the player, and the run's result that ranks them.
public class JinxEventTests
{
    [Fact]
    public void OpenEventIsListedJoinedFromItsPageAndTheRunsResultRanksThePlayer()
    {
        SocialJobs.StartServer();
        TestGame.LoadFontHolder();
        string user = SocialJobs.SignIn();
        JinxServerStandIn.AddEvent(SocialJobs.Event(201, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(2)));
        JinxServerStandIn.AddEvent(SocialJobs.Event(202, DateTime.Now.AddDays(1), DateTime.Now.AddDays(3)));   // shown, opens tomorrow
        JinxEventService events = JinxEventServiceImpl.SharedJinxEventService;

        events.GetAllEventList();   // the event list page
        Assert.True(TestGame.Wait(() => events.GetDownLoadingEventListSuccessStatus()));
        Assert.Equal(JinxEventStatus.PRE_OPEN, events.GetEventStatus(events.GetJinxEventInfoById(202)));
        JinxEventInfo open = Assert.Single(events.GetCanJoinEventInfoList());
        Assert.Equal(201, open.id);

        bool ranked = false;
        string query = JsonConvert.SerializeObject(new EventResult { event_id = 201, user_id = user });
        events.GetUserEventRankList(query, () => ranked = true);   // the event's page, first time: the player joins with 0
        Assert.True(TestGame.Wait(() => ranked));
        Assert.Equal(0, events.GetPlayerEventUserRankInfoById(201).result);
        Assert.Equal(1, events.GeEventRank(201));

        EventResult result = events.GetPlayerEventUserRankInfoById(201);
        result.result = 120;   // the run's result
        bool? saved = null;
        events.UpLoadEventProcess(result, ok => saved = ok);
        Assert.True(TestGame.Wait(() => saved != null));
        Assert.True(saved);
        ranked = false;
        events.GetUserEventRankList(query, () => ranked = true);   // the event's rank page
        Assert.True(TestGame.Wait(() => ranked));
        EventResult first = Assert.Single(events.GetEventUserRankInfoById(201));
        Assert.Equal(user, first.user_id);
        Assert.Equal(120, first.result);
        Assert.Equal(1, events.GeEventRank(201));
        EventTest.LetSavesEnd();
        JinxServerStandIn.Stop();
    }
}

// Job 31: leaderboard cards: a card owned (as a reward grants it) is picked on the card page as the one shown on the leaderboard.
public class LeaderboardCardTests
{
    [Fact]
    public void AWonCardIsPickedAndDroppedAndACardNotOwnedOnlyTellsHowToGetIt()
    {
        TestGame.LoadTables();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        TestGame.SignIn();
        UILabel tip = PageWiring.CommonPopup();
        LeaderboardCardDataManager cards = factory.GetLeaderboardCardDataManager();
        LeaderboardCardData won = cards.GetLeaderboardCardData("LC_001");
        cards.SetLeaderboardCardIsOwn(won, FaLaoHuHang.JiaFaLao(won.UniqueId + "_8888"), false);   // as the reward service's "LC_" branch grants it
        cards.SetIsNewCard(won, true, true);

        var page = new GameObject("XuanZeZhuangShiWin").AddComponent<LeaderboardCardManager>();
        var content = new GameObject("WrapContent").transform;
        var items = new List<LeaderboardCardItemUIViewModel>();
        for (int i = 0; i < 2; i++)
        {
            var item = new GameObject("Card" + i, typeof(LeaderboardCardItemUIView)).AddComponent<LeaderboardCardItemUIViewModel>();
            item.transform.SetParent(content);
            items.Add(item);
        }
        PageWiring.Set(page, "WrapContent", content);
        page.InitLeaderboardCardManager();   // as JinxCommonPopup.ShowLeaderboardCardPage
        LeaderboardCardData shown = null;
        page.ShowLeaderboardCardPage(null, card => shown = card);
        Assert.True(cards.GetIsNewCard(won));

        PageWiring.Tap(items[1], "ClickItem");   // not owned: the way to get it, nothing picked
        Assert.True(tip.transform.parent.gameObject.activeSelf);
        Assert.Null(cards.GetDefaultLeaderboardCardData());

        PageWiring.Tap(items[0], "ClickItem");
        Assert.Same(won, shown);
        Assert.Same(won, cards.GetDefaultLeaderboardCardData());
        Assert.False(cards.GetIsNewCard(won));
        PageWiring.Tap(items[0], "ClickItem");   // picked again: dropped
        Assert.Null(shown);
        Assert.Null(cards.GetDefaultLeaderboardCardData());
    }
}

// Job 32: the platform game center. There is no Game Center / Play Games account here: the sign-in fails and the
// game goes on with the player a guest (reports wait for a signed-in player); a signed-in player's progress is reported.
public class GameCenterTests
{
    [Fact]
    public void PlatformSignInWithNoAccountLeavesThePlayerAGuestAndTheGameGoesOn()
    {
        TestGame.LoadTables();
        bool entered = false;
        SingtonBasics<SDKGameCenter>.sharedInstance.SignIn(() => entered = true);   // DownAssetManager's Play Games login
        Assert.True(EngineLoop.RunUntil(() => entered, 10));
        Assert.False(SDKGameCenter.sharedInstance.m_isThird);
        Assert.False(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserIsLogIn());
    }

    [Fact]
    public void ASignedInPlayersWeaponsAndRunScoreAreReportedToThePlatform()
    {
        var factory = JobHome.Start();
        Social.SignIn("g-player-1", "Player");   // the player signed in to Play Games
        try
        {
            JobHome.Grant("w332");   // the weapon page's new weapon: ZuoLuoManager reports OwnWeapon
            int owned = factory.GetZuoLuoDataService().GetOwnAllWeaponCount().JieFaLaoZheng();
            Assert.Equal(new KeyValuePair<string, double>("OwnWeapon", owned * 10), Assert.Single(Social.Progress));   // of SGAchievementConfig's 10
            BrireRel.GameCenter.SGGameCenter.ShareSingleTon.ReportProgress(BrireRel.GameCenter.AchievementType.OwnHair);   // none owned: nothing to report
            Assert.Single(Social.Progress);

            factory.GetGameStatisticsService().RefreshHistoryMaxScore(FaLaoHuHang.JiaFaLao(1234));   // the run's result page
            Assert.Equal(new KeyValuePair<string, long>("Score", 1234), Assert.Single(Social.Scores));
        }
        finally
        {
            Social.SignIn(null);
            EventTest.LetSavesEnd();
        }
    }
}

// Job 33: system mail from the game server, read and its attached rewards claimed in the mailbox.
public class MailboxTests
{
    [Fact]
    public void MailArrivesWithTheLoginAndItsRewardsAreClaimedOnce()
    {
        SocialJobs.StartServer();
        JinxServerStandIn.AddMessage(new JObject
        {
            ["id"] = 7, ["show_time"] = "2024-01-01 00:00:00", ["close_time"] = "2099-01-01 00:00:00", ["prompt_type"] = 0,
            ["title"] = "Gift", ["msg_text"] = "For you", ["msg_type"] = 7, ["user_id"] = "0", ["rewards"] = "paytimes,2",
        });
        JinxServerStandIn.AddMessage(new JObject
        {
            ["id"] = 8, ["show_time"] = "2024-01-01 00:00:00", ["close_time"] = "2099-01-01 00:00:00", ["prompt_type"] = 1,
            ["title"] = "Other", ["msg_text"] = "Not yours", ["msg_type"] = 8, ["user_id"] = "99", ["rewards"] = "",
        });
        SocialJobs.SignIn();   // the login answer carries the mail
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        MsgInfo mail = Assert.Single(factory.GetJinxMessageService().LoadAllMessage());
        Assert.Equal(7, mail.id);
        Assert.False(mail._IsGotReward);

        PageWiring.CommonPopup();
        var box = new GameObject("EmailBox").AddComponent<JinxMessageBoxUIManager>();
        PageWiring.Set(box, "Detailpanel", new GameObject("Detail").AddComponent<JinxMessageDetailPageManager>());
        PageWiring.Set(box, "MessageListScro", new GameObject("List").AddComponent<UIScrollView>());
        int payTimes = factory.GetJinxUserInfoService().GetUserPayTimes();
        ClaimAll(box, mail);   // the detail page's claim button
        ClaimAll(box, mail);
        Assert.True(mail._IsGotReward);
        Assert.Equal(payTimes + 2, factory.GetJinxUserInfoService().GetUserPayTimes());
        JinxServerStandIn.Stop();
    }

    static void ClaimAll(JinxMessageBoxUIManager box, MsgInfo mail) =>
        typeof(JinxMessageBoxUIManager).GetMethod("GetAllMessageRewardDo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { mail });
}

// Job 34: the chat room. No chat service is joined to it (LiaoTianManager's client is null): a text goes to the
// room's own list, and the send button waits out its 10-second countdown.
public class ChatRoomTests
{
    [Fact]
    public void SentTextJoinsTheRoomNewestFirstAndTheNextWaitsForTheCountdown()
    {
        TestGame.LoadTables();
        var room = new GameObject("LiaoTian").AddComponent<LiaoTianManager>();
        var inputGo = new GameObject("Input");
        inputGo.SetActive(false);
        var view = inputGo.AddComponent<LiaoTianMessageInputUIView>();
        var sendButton = new GameObject("Send");
        var text = new GameObject("Text").AddComponent<UIInput>();
        PageWiring.Set(view, "gobjSendBtn", sendButton);
        PageWiring.Set(view, "inputChat", text);
        PageWiring.Set(view, "daoJiShi", new GameObject("DaoJiShi").AddComponent<BrireRel.DaoJiShiBaseViewModel>());
        var input = inputGo.AddComponent<LiaoTianMessageInputUIViewModel>();
        inputGo.SetActive(true);
        PageWiring.Set(room, "windwo", new GameObject("Window").transform);
        PageWiring.Set(room, "inputChat", input);
        room.InitLiaoTianManager();   // as the home would
        LiaoTianDataManager chat = JinxServiceFactory.SharedJinxServiceFactory().GetChatRoomDataManager();
        int before = chat.GetMsgs().Count;

        text.value = "hello";
        PageWiring.Tap(input, "ClickSendMessage");
        text.value = "again";
        PageWiring.Tap(input, "ClickSendMessage");   // within the countdown: not sent

        Assert.Equal(before + 1, chat.GetMsgs().Count);
        var sent = Assert.IsType<LiaoTianTextMessage>(chat.GetMsgs()[0]);
        Assert.Equal("hello", sent.GetContext());
        Assert.True(sent.IsSelf);
        Assert.False(sendButton.activeSelf);
    }
}

// Job 35: the announcements (GongGao) of the home: the running ones count on the home button, new until read.
public class AnnouncementTests
{
    [Fact]
    public void RunningAnnouncementsShowOnTheHomeButtonAndStayReadAfterARestart()
    {
        TestGame.LoadTables();
        var button = new GameObject("GongGaoButton");
        button.SetActive(false);
        var newMark = new GameObject("New");
        newMark.SetActive(false);
        PageWiring.Set(button.AddComponent<GongGaoHomeButton>(), "newGo", newMark);
        button.SetActive(true);
        button.SetActive(false);
        GameObject arrows = NewWindow();
        EngineLoop.Frames(3);
        Assert.True(button.activeSelf);   // one announcement still running: no arrows to page through them
        Assert.True(newMark.activeSelf);
        Assert.False(arrows.activeSelf);

        PageWiring.Tap(button.GetComponent<GongGaoHomeButton>(), "OnClicked");
        EventTest.LetSavesEnd();   // the read ids are written to their file
        Assert.False(newMark.activeSelf);   // read

        Object.Destroy(GameObject.Find("GongGaoWindow"));   // the next start
        NewWindow();
        EventTest.LetSavesEnd();   // the window reads the read ids from their file first
        Assert.True(button.activeSelf);
        Assert.False(newMark.activeSelf);
    }

    // the home's announcement window with its banners: one until 2099, one that ended in 2020
    static GameObject NewWindow()
    {
        var go = new GameObject("GongGaoWindow");
        go.SetActive(false);
        var shown = new GameObject("Window");
        shown.transform.SetParent(go.transform);
        var banners = new List<GongGaoConfig>();
        foreach (int year in new[] { 2099, 2020 })
        {
            var banner = new GameObject("Banner" + year).AddComponent<GongGaoConfig>();
            banner.transform.SetParent(shown.transform);
            PageWiring.Set(banner, "m_Id", "gonggao" + year);
            PageWiring.Set(banner, "m_Year", year);
            banners.Add(banner);
        }
        var window = go.AddComponent<GongGaoWindow>();
        typeof(WindowManagerBase).GetField("gobjWindow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, shown);
        PageWiring.Set(window, "banners", banners);
        var arrows = new GameObject("ChangeCrow");
        PageWiring.Set(window, "ChangeCrow", arrows);
        go.SetActive(true);
        return arrows;
    }
}

// Job 71: a screenshot asks for the share window; with no Instagram app the share fails with Instagram's answer.
public class ShareTests
{
    [Fact]
    public void AnAllowedScreenshotOpensTheShareWindowAndSharingWithoutInstagramFails()
    {
        TestGame.LoadTables();
        new GameObject("BrireRelThreadController", typeof(BrireRelThreadController));   // as GameInitialize
        BaseSDKManager<InstagramSDKManager>.ShareInstance.InitInstagramSDKManager();   // as DownAssetManager
        EngineLoop.Frames(3);
        var tool = new GameObject("ScreenshotTool").AddComponent<ScreenshotTool>();
        Texture2D shot = null;
        Action<string, Texture2D, bool, Action> popup = (path, texture, showSave, onClose) => shot = texture;
        ScreenshotTool.AutoPopupShareWindow += popup;   // the common popup opens the share window
        try
        {
            ScreenshotTool.SetCanAutoPopupShareWindow(false);
            tool.StartCaptureScreenshot(true);
            EngineLoop.Frames(2);
            Assert.Null(shot);
            ScreenshotTool.SetCanAutoPopupShareWindow(true);
            tool.StartCaptureScreenshot(true);
            EngineLoop.Frames(2);
            Assert.Equal(Screen.width, shot.width);
        }
        finally { ScreenshotTool.AutoPopupShareWindow -= popup; }

        bool started = false;
        (bool ok, string message)? shared = null;
        ShareManager.ShareTexture(ShareWay.ins, "shot.png", shot.EncodeToPNG(), () => started = true, (ok, message) => shared = (ok, message));   // the share button
        Assert.True(TestGame.Wait(() => shared != null));
        Assert.True(started);
        Assert.False(shared.Value.ok);
        Assert.Equal("Instagram is not installed", shared.Value.message);
    }
}

// Job 76: the mini-game platforms. This build runs on no WeChat or Douyin: the welfare window offers only the
// desktop-shortcut page; a third-party (WeChat) id is bound through the gate, once per id.
public class MiniGamePlatformTests
{
    [Fact]
    public void WelfareWindowWithoutDouyinOffersOnlyTheDesktopShortcutPage()
    {
        TestGame.LoadTables();
        var go = new GameObject("DouYinFuLiWin");
        go.SetActive(false);
        var window = go.AddComponent<DouYinFuLiWindowManager>();
        foreach (var (field, type) in new[] { ("gobjZhuoMianWin", typeof(DouYinFuLi_ZhuoMian)), ("gobjLuPingWin", typeof(DouYinFuLi_LuPing)), ("gobjSanBuWin", typeof(DouYinFuLi_SanBu)) })
        {
            var page = new GameObject(field);
            page.transform.SetParent(go.transform);
            PageWiring.Set(window, field, page.AddComponent(type));
        }
        var tabs = new Dictionary<string, GameObject>();
        foreach (string field in new[] { "gobjZhuoMianBtn", "gobjLuPingBtn", "gobjSanBuBtn" })
        {
            var tab = new GameObject(field);
            PageWiring.Set(window, field, tab.AddComponent<DouYinFuLiYeQian>());
            tabs[field] = tab;
        }
        PageWiring.Set(window, "gobjYeQianPa", new GameObject("YeQian").AddComponent<UIGrid>());
        go.SetActive(true);

        window.ShowWindow(null);   // from the home's activity entries
        Assert.True(go.activeSelf);
        Assert.True(tabs["gobjZhuoMianBtn"].activeSelf);
        Assert.False(tabs["gobjLuPingBtn"].activeSelf);   // no screen recording
        Assert.False(tabs["gobjSanBuBtn"].activeSelf);   // no Douyin side bar
    }

    [Fact]
    public void ThirdPartyIdIsBoundToOnePlayerAndRefusedToAnother()
    {
        SocialJobs.StartServer();
        UILabel tip = PageWiring.CommonPopup();
        SocialJobs.SignIn();
        bool bound = false;
        HttpClient.ShareSingleTon.BindThirdID("wx-openid-1", "wx", () => bound = true);   // as the settings page
        Assert.True(TestGame.Wait(() => bound));
        Assert.Equal("wx-openid-1", JinxUser.GetJinxUserByJson(true).third_id);

        PreviewLabs.SunnyPlayerPrefs.DeleteAll();   // another device, another player
        bool guest = false;
        JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(false, () => guest = true, null);
        Assert.True(TestGame.Wait(() => guest));
        bound = false;
        HttpClient.ShareSingleTon.BindThirdID("wx-openid-1", "wx", () => bound = true);
        Assert.True(TestGame.Wait(() => tip.transform.parent.gameObject.activeSelf));
        Assert.False(bound);
        Assert.True(string.IsNullOrEmpty(JinxUser.GetJinxUserByJson(true).third_id));
        JinxServerStandIn.Stop();
    }
}

static class SocialJobs
{
    // the game's tables and the server stand-in, no game server known yet (as the start)
    public static void StartServer()
    {
        TestGame.LoadTables();
        JinxServerStandIn.Start();
        EncryptServiceImpl.mGameServer = GameLanguageIP.GameServer.Host;
        EncryptServiceImpl.mPort = GameLanguageIP.GameServer.Port.ToString();
    }

    // a new player on a fresh device signed in through the gate
    public static string SignIn()
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteAll();
        GameGate.sharedInstance.isgettime = false;
        GameGate.sharedInstance.StartRequ();
        Assert.True(TestGame.Wait(() => GameGate.sharedInstance.isgettime));
        return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
    }


    // an event row as the game server keeps it (gm_gameevent_info)
    public static JObject Event(int id, DateTime start, DateTime end)
    {
        const string format = "yyyy-MM-dd HH:mm:ss";
        return new JObject
        {
            ["id"] = id, ["event_type"] = 0, ["event_type_count"] = 0, ["event_name"] = "e" + id, ["target_id"] = "k000",
            ["dogs"] = "", ["land_rank_des"] = "", ["final_rank_des"] = "",
            ["show_time"] = start.AddDays(-2).ToString(format), ["start_time"] = start.ToString(format),
            ["end_time"] = end.ToString(format), ["delet_time"] = end.AddDays(3).ToString(format),
            ["eventFinalRankRewardList"] = new JArray(), ["eventLandRankRewardList"] = new JArray(), ["eventAdditonInfoList"] = new JArray(),
        };
    }
}
