using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JinxServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The online ranked event (JinxEvent) from the home page's event button: the event pages (UI/Event/Event) list
// the server's open event, its page joins the player and starts the run; the run's result goes up as the result page
// sends it, and the home, back from the run, shows the event's ranking with the player on it; the rank page, closed, opens
// the event's page, which pays the landmark the run reached on the events' reward page.
public class JinxEventTests
{
    [Fact]
    public void TheHomesEventButtonListsTheOpenEventItsPageJoinsAndTheRunsResultRanksThePlayer()
    {
        using var home = TestGame.Home(onServer: () => JinxServerStandIn.AddEvent(SocialJobs.Event(201, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(2))));
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinxEventService events = factory.GetJinxEventService();
        JinxUserInfoService user = factory.GetJinxUserInfoService();
        GameObject panel = OpenEvents();

        PageWiring.Tap(panel.GetComponent<JinxEventPanelController>(), "ClickToEventDetailPage");
        Assert.True(TestGame.Wait(() => !MyButton.isFreeze), string.Join("\n", home.Exceptions));
        int tickets = user.GetEventCanJoinCount();
        PageWiring.Tap(Object.FindObjectOfType<JinxEventDetailPageController>(), "StartEventMactch");   // the page's start button
        Assert.True(TestGame.Wait(() => SceneManager.GetActiveScene().name == "SC_Game"));
        Assert.Equal(tickets - 1, user.GetEventCanJoinCount());
        Assert.Equal(0, events.GetPlayerEventUserRankInfoById(201).result);   // joined with no result yet
        Assert.True(events.GetEventModeStatus());

        Player runner = null;   // the event's run: the runner, in the right lane, dies of the level's monsters
        Assert.True(EngineLoop.RunUntil(() => (runner = Player.sharedPlayer()) && runner.isControl && TheRun.OnGround(runner), 1200));
        TheRun.Swipe(300, 0);
        Assert.True(EngineLoop.RunUntil(() => !runner.alive, 900));
        RebirthPauseEventViewModel revive = null;   // the event's revive window, not taken: its count-down ends on the result page
        Assert.True(EngineLoop.RunUntil(() => (revive = Object.FindObjectOfType<RebirthPauseEventViewModel>()) != null
            && !PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"), 300));
        ResultNewPageModel result = TheRun.Result(900);
        int sent = factory.GetGameStatisticsService().GetCurrentRoundScore();
        Assert.True(sent > 0);
        Assert.True(TestGame.Wait(() => events.GetPlayerEventUserRankInfoById(201).result == sent));   // the result page sent the run's score
        TheRun.GoHome(result);   // the home's arrival from the run
        JinxEventRankPageController rank = null;
        Assert.True(TestGame.Wait(() => (rank = Object.FindObjectOfType<JinxEventRankPageController>()) != null
            && rank.transform.Find("container/List").gameObject.activeInHierarchy && events.GetEventUserRankInfoById(201)[0].result > 0
            && !events.GetEventModeStatus()));   // the ranking shown, the event's run over
        EventResult first = Assert.Single(events.GetEventUserRankInfoById(201));
        Assert.Equal((user.GetJinxUserId(), sent), (first.user_id, first.result));
        Assert.Equal(1, events.GeEventRank(201));

        var rewards = PageWiring.Get<JinxEventRewardPageController>(JinxCommonPopup.jinxCommonPopupInstance, "jinxEventRewardPageController");
        PageWiring.Tap(rank, "CloseEventRankPage");   // the rank page's back button: the event's page, the landmark reached
        Assert.True(TestGame.Wait(() => rewards.container.activeSelf && !MyButton.isFreeze), string.Join("\n", home.Exceptions));
        int coins = factory.GetHuoBiDataService().GetCoinCount();
        PageWiring.Tap(rewards, "CloseEventRewardPage");
        TestGame.TakeRewards();
        // the first landmark's 100 coins, paid twice by the first commit's code: the reward page's chest page collects
        // them, then its callback's CollectRewardByTask
        Assert.Equal(coins + 200, factory.GetHuoBiDataService().GetCoinCount());
        Assert.True(events.GetPlayerEventUserRankInfoById(201).IsRwdedProgress(1));

        JinxServerStandIn.ClockOffset = TimeSpan.FromDays(3);   // the player comes back after the event's end
        TestGame.Relaunch();
        Assert.True(EngineLoop.RunUntil(() => { HostPlayer.Tap(); return HostPlayer.HomeSettled(); }, 1800));
        rewards = PageWiring.Get<JinxEventRewardPageController>(JinxCommonPopup.jinxCommonPopupInstance, "jinxEventRewardPageController");
        coins = factory.GetHuoBiDataService().GetCoinCount();
        PageWiring.Tap(Object.FindObjectOfType<HomeUIJump>(), "HomeToEvent");   // the event list: it asks for the ended event's final ranking
        Assert.True(TestGame.Wait(() => events.GetDownLoadEventRankStatusAfterEventFinished(201) && !MyButton.isFreeze));
        PageWiring.Tap(JinxEventFooterPageController.jinxEventFooterPageControllerInstance, "CloseEventFooterPage");   // back home
        Assert.True(TestGame.Wait(() => !MyButton.isFreeze && Object.FindObjectOfType<JinxEventListPageController>() == null));
        PageWiring.Tap(Object.FindObjectOfType<HomeUIJump>(), "HomeToEvent");   // the list again, the ranking in: the final rank's prize
        Assert.True(TestGame.Wait(() => rewards.container.activeSelf && !MyButton.isFreeze), string.Join("\n", home.Exceptions));
        PageWiring.Tap(rewards, "CloseEventRewardPage");
        TestGame.TakeRewards();
        Assert.Equal(coins + 200, factory.GetHuoBiDataService().GetCoinCount());   // its 100 coins, paid twice as the landmark's
        Assert.True(factory.GetUserIconDataService().GetUserIconIsOwn("a400"));   // and rank 1's avatar of reward level 0
        Assert.False(rewards.container.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The landmark's prize with the game's servers out of reach: the event's page, opened from the ranking, finds the
    // landmark reached, its upload fails and the no-network window shows; nothing is paid and the landmark stays unpaid,
    // so the next check offers it again.
    [Fact]
    public void ALandmarkWhosePrizeUploadFailsIsNeitherPaidNorMarkedPaid()
    {
        using var home = TestGame.Home(onServer: () => JinxServerStandIn.AddEvent(SocialJobs.Event(201, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(2))));
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinxEventService events = factory.GetJinxEventService();
        PageWiring.Tap(OpenEvents().GetComponent<JinxEventPanelController>(), "ClickToEventDetailPage");
        Assert.True(TestGame.Wait(() => !MyButton.isFreeze));
        PageWiring.Tap(Object.FindObjectOfType<JinxEventDetailPageController>(), "StartEventMactch");
        Assert.True(TestGame.Wait(() => SceneManager.GetActiveScene().name == "SC_Game"));
        Player runner = null;   // the event's run, as above
        Assert.True(EngineLoop.RunUntil(() => (runner = Player.sharedPlayer()) && runner.isControl && TheRun.OnGround(runner), 1200));
        TheRun.Swipe(300, 0);
        Assert.True(EngineLoop.RunUntil(() => !runner.alive, 900));
        RebirthPauseEventViewModel revive = null;
        Assert.True(EngineLoop.RunUntil(() => (revive = Object.FindObjectOfType<RebirthPauseEventViewModel>()) != null
            && !PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"), 300));
        ResultNewPageModel result = TheRun.Result(900);
        int sent = factory.GetGameStatisticsService().GetCurrentRoundScore();
        Assert.True(TestGame.Wait(() => events.GetPlayerEventUserRankInfoById(201).result == sent));
        TheRun.GoHome(result);
        JinxEventRankPageController rank = null;
        Assert.True(TestGame.Wait(() => (rank = Object.FindObjectOfType<JinxEventRankPageController>()) != null
            && rank.transform.Find("container/List").gameObject.activeInHierarchy && events.GetEventUserRankInfoById(201)[0].result > 0
            && !events.GetEventModeStatus()));

        var rewards = PageWiring.Get<JinxEventRewardPageController>(JinxCommonPopup.jinxCommonPopupInstance, "jinxEventRewardPageController");
        int coins = factory.GetHuoBiDataService().GetCoinCount();
        JinxServerStandIn.Stop();   // the network drops
        PageWiring.Tap(rank, "CloseEventRankPage");   // the event's page: the landmark reached, its upload fails
        Assert.True(TestGame.Wait(() => !MyButton.isFreeze && Object.FindObjectsOfType<WindowManagerBase>().Any(window =>
            window.GetType() == typeof(WindowManagerBase) && PageWiring.Get<GameObject>(window, "gobjWindow").activeSelf)),
            string.Join("\n", home.Exceptions));   // UI/Home/Pop_NoWifi
        Assert.False(rewards.container.activeSelf);
        Assert.Equal(coins, factory.GetHuoBiDataService().GetCoinCount());
        Assert.False(events.GetPlayerEventUserRankInfoById(201).IsRwdedProgress(1));   // still to pay at the next check
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The home's event button: the event pages' list, whose guide talks the first time, and its panel of event 201.
    static GameObject OpenEvents()
    {
        PageWiring.Tap(Object.FindObjectOfType<HomeUIJump>(), "HomeToEvent");
        NewbieGuideTests.Talk("EventMode_StartGuide");
        NewbieGuideTests.Talk("EventMode_EventListGuide");
        GameObject panel = null;
        Assert.True(TestGame.Wait(() => (panel = GameObject.Find("201")) != null));   // the list page's panel of the event
        return panel;
    }

    [Fact]
    public void WithTheDaysTicketsUsedTheEventsStartOffersTheTicketWindowWhoseGoldTicketIsBoughtWithPoints()
    {
        using var home = TestGame.Home(onServer: () => JinxServerStandIn.AddEvent(SocialJobs.Event(201, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(2))));
        PageWiring.Tap(OpenEvents().GetComponent<JinxEventPanelController>(), "ClickToEventDetailPage");
        Assert.True(TestGame.Wait(() => !MyButton.isFreeze));
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetEventCanJoinCount(0);   // today's free runs played
        PageWiring.Tap(Object.FindObjectOfType<JinxEventDetailPageController>(), "StartEventMactch");
        JinxEventBuyTicksWindowsViewModel tickets = null;
        Assert.True(TestGame.Wait(() => (tickets = Object.FindObjectOfType<JinxEventBuyTicksWindowsViewModel>()) != null));   // UI/Home/Pop_EventTickNotEnough
        EngineLoop.Frames(30);
        Assert.Equal("SC_Home", SceneManager.GetActiveScene().name);
        Assert.False(JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus());

        PageWiring.Tap(tickets, "BuyGoldTicks");   // the gold ticket, 60 points (CfgDianJuan): none, so the points sale
        DianQuanSaleItemUIViewModel pack = null;
        Assert.True(TestGame.Wait(() => (pack = Object.FindObjectOfType<DianQuanSaleItemUIViewModel>()) != null));
        UnityEngine.Purchasing.StandInStore.Approve("GEMS_MARKET_GOODS_1");
        PageWiring.Tap(pack, "ClickBuyButton");   // 100 points, paid
        TestGame.TakeRewards();
        Assert.Equal(40, Shop.Points());   // the ticket bought with 60 of them
        Assert.True(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetEventGoldTicksCount() > 0);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// Leaderboard cards: the leaderboard's card button opens the card page; a card the player owns (as a reward grants
// it) is picked as the one shown on the leaderboard and dropped again; a card not owned only tells how to get it.
public class LeaderboardCardTests
{
    [Fact]
    public void AWonCardIsPickedAndDroppedOnTheCardPageAndACardNotOwnedOnlyTellsHowToGetIt()
    {
        using var home = TestGame.Home();
        LeaderboardCardDataManager cards = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager();
        LeaderboardCardData won = cards.GetLeaderboardCardData("LC_001");
        cards.SetLeaderboardCardIsOwn(won, FaLaoHuHang.JiaFaLao(won.UniqueId + "_8888"), false);   // as the reward service's "LC_" branch grants it
        cards.SetIsNewCard(won, true, true);
        LeaderboardTests.PlayPastTheRanksUnlock();   // a long run opens the ranking
        LeaderboardTests.ShowRanking();
        PageWiring.Tap(Object.FindObjectOfType<JinXRankingUIController>(), "ClickShowLeaderboardCardPage");
        LeaderboardCardManager page = null;
        Assert.True(TestGame.Wait(() => (page = Object.FindObjectOfType<LeaderboardCardManager>()) != null));
        Assert.True(cards.GetIsNewCard(won));
        var items = page.GetComponentsInChildren<LeaderboardCardItemUIViewModel>();
        GameObject tip = JinxCommonPopup.jinxCommonPopupInstance.transform.Find("simplePopupContiner").gameObject;

        PageWiring.Tap(items[1], "ClickItem");   // not owned: the way to get it, nothing picked
        Assert.True(tip.activeSelf);
        Assert.Null(cards.GetDefaultLeaderboardCardData());

        PageWiring.Tap(items[0], "ClickItem");
        Assert.Same(won, cards.GetDefaultLeaderboardCardData());
        Assert.False(cards.GetIsNewCard(won));
        PageWiring.Tap(items[0], "ClickItem");   // picked again: dropped
        Assert.Null(cards.GetDefaultLeaderboardCardData());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The platform game center. There is no Game Center / Play Games account here: the sign-in fails and the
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

    // The home page's start reports what the player already has (SGGameCenter.ReportOldUserChengJiu); a new weapon is
    // reported as it comes (a run's best score, as its result page keeps it: RunTests).
    [Fact]
    public void TheHomeReportsASignedInPlayersAchievementsAndANewWeaponFollows()
    {
        Social.SignIn("g-player-1", "Player");   // the player signed in to Play Games on this device
        try
        {
            using var home = TestGame.Home();
            var factory = JinxServiceFactory.SharedJinxServiceFactory();
            Assert.Contains(Social.Progress, p => p.Key == "ScoreMultiplier");   // the home's start reported what the player has
            Social.Progress.Clear();
            JobHome.Grant("w114");   // the weapon page's new weapon: ZuoLuoManager reports OwnWeapon
            int owned = factory.GetZuoLuoDataService().GetOwnAllWeaponCount().JieFaLaoZheng();
            Assert.Equal(new KeyValuePair<string, double>("OwnWeapon", owned * 10), Assert.Single(Social.Progress));   // of SGAchievementConfig's 10
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally
        {
            Social.SignIn(null);
            Social.Progress.Clear();
            Social.Scores.Clear();
        }
    }
}

// System mail comes with the sign-in; the home's mail button opens the mailbox (UI/EmailBox, a UI/EmailPanle row a
// mail), the row opens the mail and its claim button gives its rewards: coins through the reward page, pay times at once,
// a piggy bank to the current event.
public class MailboxTests
{
    [Fact]
    public void TheHomesMailButtonListsTheMailAndItsClaimGivesTheRewardsOnce()
    {
        using var home = TestGame.Home(onServer: () =>
        {
            JinxServerStandIn.AddMessage(Mail(7, "0", "q000,100;paytimes,2"));
            JinxServerStandIn.AddMessage(Mail(8, "99", ""));   // another player's
        });
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        int coins = factory.GetHuoBiDataService().GetCoinCount(), payTimes = factory.GetJinxUserInfoService().GetUserPayTimes();
        Object.FindObjectOfType<HomeShouNaControlModel>().ShowEmail();
        JinxMessageBoxUIManager box = null;
        Assert.True(TestGame.Wait(() => (box = Object.FindObjectOfType<JinxMessageBoxUIManager>()) != null));
        JinxMessagePanelViewModel row = Assert.Single(box.GetComponentsInChildren<JinxMessagePanelViewModel>());
        Assert.Equal("7", row.name);

        row.Onclick();
        var detail = Object.FindObjectOfType<JinxMessageDetailPageManager>();
        Assert.Equal((true, false), (detail.GetButton.activeSelf, detail.ReadButton.activeSelf));   // not claimed: the claim button
        PageWiring.Tap(detail, "GetAllMessageReward");   // the mail's claim button
        TestGame.TakeRewards();
        Assert.Equal((coins + 100, payTimes + 2), (factory.GetHuoBiDataService().GetCoinCount(), factory.GetJinxUserInfoService().GetUserPayTimes()));
        row.Onclick();
        Assert.Equal((false, true), (detail.GetButton.activeSelf, detail.ReadButton.activeSelf));
        PageWiring.Tap(detail, "GetAllMessageReward");   // claimed: only read
        Assert.Null(Object.FindObjectOfType<ChestPlayingUIController>());
        Assert.Equal(payTimes + 2, factory.GetJinxUserInfoService().GetUserPayTimes());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void AMailedPiggyBankCountsAsBoughtInTheCurrentEvent()
    {
        using var home = TestGame.Home(serverClock: new DateTime(2000, 1, 1, 12, 0, 0),   // inside GongChang's dates
            onServer: () => JinxServerStandIn.AddMessage(Mail(9, "0", "CunQianGuan,1")));
        ICunQianGuanConfig bank = JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitHuoBiBattleRuKou().GetCunQianGuanConfig();
        Object.FindObjectOfType<HomeShouNaControlModel>().ShowEmail();
        JinxMessageBoxUIManager box = null;
        Assert.True(TestGame.Wait(() => (box = Object.FindObjectOfType<JinxMessageBoxUIManager>()) != null));
        Assert.Single(box.GetComponentsInChildren<JinxMessagePanelViewModel>()).Onclick();
        PageWiring.Tap(Object.FindObjectOfType<JinxMessageDetailPageManager>(), "GetAllMessageReward");
        Assert.Equal(1534, FaLaoHuHang.JieFaLaoZheng(bank.IsBuyCunQianGuan));   // bought, as the bank's window reads it
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    static JObject Mail(int id, string to, string rewards) => new JObject
    {
        ["id"] = id, ["show_time"] = "2024-01-01 00:00:00", ["close_time"] = "2099-01-01 00:00:00", ["prompt_type"] = 1,
        ["title"] = "Mail " + id, ["msg_text"] = "For you", ["msg_type"] = id, ["user_id"] = to, ["rewards"] = rewards,
    };
}

// The chat room. The home page turns its chat button off (no chat service is joined to this build), so the room is
// not reached from the home; the room's own list takes a text sent, newest first.
public class ChatRoomTests
{
    [Fact]
    public void TheHomeHidesTheChatButtonAndASentTextJoinsTheRoomNewestFirst()
    {
        using var home = TestGame.Home();
        Assert.False(PageWiring.Get<GameObject>(JinXHomeUiController.ShareInstance, "mLiaoTianZhanKaiBtn").activeSelf);
        LiaoTianDataManager chat = JinxServiceFactory.SharedJinxServiceFactory().GetChatRoomDataManager();
        int before = chat.GetMsgs().Count;
        chat.SendTextMessage("hello");   // as the room's send button
        chat.SendTextMessage("again");
        Assert.Equal(before + 2, chat.GetMsgs().Count);
        var sent = Assert.IsType<LiaoTianTextMessage>(chat.GetMsgs()[0]);
        Assert.Equal("again", sent.GetContext());
        Assert.True(sent.IsSelf);
    }
}

// The announcements (GongGao): the home scene's announcement window holds two banners, each shown until its date,
// the first of them ended: the window, hidden, turns to the other, which stays new until the arrival pops the window up
// (the host closes it); the home's announcement button opens it again on the one banner still running, read (its id
// kept on the device), with nothing new; there is no other banner to page to, and the window's close returns home.
public class AnnouncementTests
{
    [Fact]
    public void TheHomesAnnouncementButtonOpensTheWindowWithNothingNewAndItCloses()
    {
        using var home = TestGame.Home(() =>
        {
            Assert.Equal(1, BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.Value);
            Assert.Empty(BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon.ReadIds);   // not shown yet: unread
        });
        var data = BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon;
        Assert.Equal(new[] { "GongGao1" }, data.ReadIds);   // shown on arrival: read
        Assert.Equal("GongGao1", System.IO.File.ReadAllText(GongGaoDataManager.GongGaoReadIdsFileName));
        var window = Object.FindObjectOfType<GongGaoWindow>();
        var button = PageWiring.Get<GongGaoHomeButton>(JinXHomeUiController.ShareInstance, "mGongGaoHomeButton");
        Assert.True(button.gameObject.activeSelf);   // one banner running
        PageWiring.Tap(button, "OnClicked");
        var shown = PageWiring.Get<GameObject>(window, "gobjWindow");
        Assert.True(shown.activeSelf);
        Assert.Equal(0, data.NewGongGaoCount.Value);
        Transform banners = shown.transform;
        Assert.True(banners.Find("GongGao1").gameObject.activeSelf);
        Assert.False(banners.Find("GongGao2").gameObject.activeSelf);   // ended: never shown
        PageWiring.Tap(window, "ClickNext");   // nothing else to page to
        PageWiring.Tap(window, "ClickPrevious");
        Assert.True(banners.Find("GongGao1").gameObject.activeSelf);
        Assert.False(banners.Find("GongGao2").gameObject.activeSelf);

        window.CloseWindow();   // the window's close button
        Assert.False(shown.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The role page's photo button opens the selfie page (UI/~~ZiPaiWin); with the camera allowed, the shutter takes
// the photo and the share window (UI/ShareWin) offers it; with no Instagram app the share fails with Instagram's answer.
public class ShareTests
{
    [Fact]
    public void TheSelfiePagesPhotoOpensTheShareWindowAndSharingWithoutInstagramFails()
    {
        using var home = TestGame.Home();
        UnityEngine.Android.Permission.Grant(UnityEngine.Android.Permission.Camera);   // the player allows the camera
        Object.FindObjectOfType<XinZBManager>().ShowZiPaiPage();
        PaiZhaoCameraUIViewModel camera = null;
        Assert.True(TestGame.Wait(() => (camera = Object.FindObjectOfType<PaiZhaoCameraUIViewModel>()) != null && camera.gameObject.activeInHierarchy));
        PageWiring.Tap(camera, "ClickPaiZhao");   // the shutter
        ShareWindowManager share = Object.FindObjectOfType<ShareWindowManager>();
        Assert.True(TestGame.Wait(() => PageWiring.Get<GameObject>(share, "gobjWindow").activeSelf));
        var instagram = PageWiring.Get<ShareBtnItem>(PageWiring.Get<ShareWindowUIViewModel>(share, "ziPaiShare").GetComponentInChildren<ShareBtnList>(), "ins_ShareBtn");

        PageWiring.Tap(instagram, "OnClickShareBtn");
        Assert.True(TestGame.Wait(() => PageWiring.Get<GameObject>(share, "simplePopupContiner").activeSelf));
        Assert.Equal("Instagram is not installed", PageWiring.Get<UILabel>(share, "simplePopupContent").text);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The mini-game platforms. This build runs on no WeChat or Douyin: the home's welfare entry opens the window
// (UI/DouYinFuLiWin) with only the desktop-shortcut page; a third-party (WeChat) id is bound through the gate, once per id.
public class MiniGamePlatformTests
{
    [Fact]
    public void TheHomesWelfareEntryOpensTheWindowWithOnlyTheDesktopShortcutPage()
    {
        using var home = TestGame.Home();
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowDouYinFuLiWindow");
        DouYinFuLiWindowManager window = null;
        Assert.True(TestGame.Wait(() => (window = Object.FindObjectOfType<DouYinFuLiWindowManager>()) != null));
        Assert.True(window.gameObject.activeSelf);
        Assert.True(PageWiring.Get<DouYinFuLiYeQian>(window, "gobjZhuoMianBtn").gameObject.activeSelf);
        Assert.False(PageWiring.Get<DouYinFuLiYeQian>(window, "gobjLuPingBtn").gameObject.activeSelf);   // no screen recording
        Assert.False(PageWiring.Get<DouYinFuLiYeQian>(window, "gobjSanBuBtn").gameObject.activeSelf);   // no Douyin side bar
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void ThirdPartyIdIsBoundToOnePlayerAndRefusedToAnother()
    {
        using var home = TestGame.Home();
        GameObject tip = JinxCommonPopup.jinxCommonPopupInstance.transform.Find("simplePopupContiner").gameObject;
        bool bound = false;
        HttpClient.ShareSingleTon.BindThirdID("wx-openid-1", "wx", () => bound = true);   // as the settings page
        Assert.True(TestGame.Wait(() => bound));
        Assert.Equal("wx-openid-1", JinxUser.GetJinxUserByJson(true).third_id);

        PreviewLabs.SunnyPlayerPrefs.DeleteAll();   // another device, another player
        bool guest = false;
        JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(false, () => guest = true, null);
        Assert.True(TestGame.Wait(() => guest));
        bound = false;
        tip.SetActive(false);
        HttpClient.ShareSingleTon.BindThirdID("wx-openid-1", "wx", () => bound = true);
        Assert.True(TestGame.Wait(() => tip.activeSelf));
        Assert.False(bound);
        Assert.True(string.IsNullOrEmpty(JinxUser.GetJinxUserByJson(true).third_id));
    }
}

static class SocialJobs
{
    // a new player on a fresh device signed in through the gate
    public static string SignIn()
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteAll();
        GameGate.sharedInstance.isgettime = false;
        GameGate.sharedInstance.StartRequ();
        Assert.True(TestGame.Wait(() => GameGate.sharedInstance.isgettime));
        return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
    }

    // an event row as the game server keeps it (gm_gameevent_info): named after its prize skin, picturing its prize weapon,
    // ranked and marked by the total score, reward level 0 (rank 1's avatar a400), one final-rank reward, four landmarks (the last a weapon, which the run
    // preloads), one bonus, and its level map
    public static JObject Event(int id, DateTime start, DateTime end)
    {
        const string format = "yyyy-MM-dd HH:mm:ss";
        return new JObject
        {
            ["id"] = id, ["event_type"] = 0, ["event_type_count"] = 0, ["event_name"] = "k000", ["pic_name"] = "w332",
            ["target_id"] = TaskService.TARGET_TYPE_TOTAL_SCORE, ["rank_type"] = TaskService.TARGET_TYPE_TOTAL_SCORE,
            ["event_reward_Level"] = 0, ["limit_atk"] = 1000, ["limit_addscroe"] = 100000, ["dogs"] = "", ["land_rank_des"] = "", ["final_rank_des"] = "",
            ["show_time"] = start.AddDays(-2).ToString(format), ["start_time"] = start.ToString(format),
            ["end_time"] = end.ToString(format), ["delet_time"] = end.AddDays(3).ToString(format),
            ["eventFinalRankRewardList"] = new JArray(new JObject { ["id"] = 1, ["event_id"] = id, ["start_num"] = 1, ["end_num"] = 10, ["rewards"] = "q000,100" }),
            ["eventLandRankRewardList"] = new JArray(Enumerable.Range(1, 4).Select(mark => new JObject { ["id"] = mark, ["event_id"] = id,
                ["trophy_id"] = mark < 4 ? "q000" : "w332", ["trophy_count"] = mark < 4 ? 100 : 1, ["mark_count"] = 100 * mark })),
            ["level_map"] = "level_map",   // the event runs on the game's own level map
            ["eventAdditonInfoList"] = new JArray(new JObject { ["id"] = 1, ["event_id"] = id, ["bonus_id"] = "w332", ["bonus_value"] = "10", ["bonus_modol"] = "0", ["bonus_getway"] = 0, ["bonus_getwayprice"] = 0 }),
        };
    }
}
