using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// The timed events (Elephont, HuoWen, Holiday Boss, lucky number), the holiday sales, the YuRen market,
// the FenChen exchange, each from the program's start through the home page's handler and the
// window its placeholder stands for. The events' dates in the tables lie in January 2000: the servers' clock is set
// inside them before the start.
static class EventTest
{
    // The start on the servers' clock, up to the home page of a player who has run far enough to unlock the events and is
    // past the run guide (guide 12).
    public static TestGame.HomeSession Home(string serverTime)
    {
        var home = TestGame.Home(serverClock: Time(serverTime));
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        factory.GetGameStatisticsService().SetMaxTravel(FaLaoHuHang.JiaFaLao(4), "NORMALTRAVEL");
        factory.GetNewbieGuideService().BanGuideOccurrence(NewbieGuideService.GUIDE_EVENT_END);
        return home;
    }

    // The start without the host's scenes (for the rule tests of other jobs): the tables, a signed-in player who has run
    // far enough to unlock the events, and the server's time.
    public static JinxServiceFactory Start(string serverTime)
    {
        TestGame.LoadTables();
        PreviewLabs.SunnyPlayerPrefs.DeleteAll();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        TestGame.SignIn();
        factory.GetGameStatisticsService().SetMaxTravel(FaLaoHuHang.JiaFaLao(4), "NORMALTRAVEL");
        ServerTime(serverTime);
        return factory;
    }

    static DateTime Time(string ymdHms) => DateTime.ParseExact(ymdHms, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

    // A later time: the servers' clock, and the game's, as the gate's answer sets it (JinxServerTimeService.SetSvTime).
    public static void ServerTime(string ymdHms)
    {
        JinxServer.JinxServerStandIn.ClockOffset = Time(ymdHms) - DateTime.Now;
        JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(ymdHms, 8);
    }

    // The game saves the player's data to its server after some changes; with no server here the request fails.
    // A save (and any other request or file write) ends over frames and real time: the frames run until it has ended.
    public static void LetSavesEnd()
    {
        for (int i = 0; i < 100; i++)
        {
            Thread.Sleep(2);
            EngineLoop.Frame();
        }
    }

    // The window a handler opened, once its prefab has loaded.
    public static T Window<T>() where T : Component
    {
        T window = null;
        Assert.True(EngineLoop.RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<T>()) != null, 120));
        return window;
    }

    // The reward page of the home scene, if it shows: the player taps each result until the page is gone.
    public static void TakeRewards()
    {
        EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<ChestPlayingUIController>() != null, 120);
        while (UnityEngine.Object.FindObjectOfType<ChestPlayingUIController>() is { } page)
        {
            Assert.True(TestGame.Wait(() => PageWiring.Get<GameObject>(page, "resultInfo").activeSelf && !MyButton.isFreeze));
            PageWiring.Tap(page, "ContinueOpenTreasureChest");
            EngineLoop.Frames(5);
        }
    }

    // The one-line message of the scene's common popup.
    public static string Tip() =>
        PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").transform.GetChild(0).GetComponent<UILabel>().text;

    public static void NoExceptions(TestGame.HomeSession home) => Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
}

// The Elephont event (home's OpenElephontEvent, BigEvent/Elephont): the day's free hammers open the card's
// numbers, each reward given through the reward page; no hammer, no number; the next day brings new hammers.
public class ElephontEventTests
{
    [Fact]
    public void DailyFreeHammersOpenTheCardsRewardsUntilTheyRunOut()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ElephontDataManager elephont = factory.GetElephontDataManager();
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "OpenElephontEvent");
        var window = EventTest.Window<ElephontEventManager>();
        Assert.Equal(new DateTime(2000, 1, 9), elephont.GetEndTime());   // the player's own 7 days from today
        int hammers = -1;
        elephont.RegisterChuiZiCountEvent(count => hammers = count, -1, true);
        Assert.Equal(0, hammers);

        PageWiring.Tap(window, "OnClickGetFree");
        var free = UnityEngine.Object.FindObjectOfType<ElephontGetChuiZiWindow>();
        PageWiring.Tap(free, "ClickComfirm");
        Assert.Equal(2, hammers);
        PageWiring.Tap(free, "ClickComfirm");
        Assert.Equal(("JinRiYiLingQu", 2), (EventTest.Tip(), hammers));   // once a day

        ElephontJiangItemUIViewModel Cell(string reward) => window.transform
            .Find("L/C/" + FaLaoHuHang.JieFaLaoZheng(elephont.GetKaiJiangRewardIndex(reward)) + "/i").GetComponent<ElephontJiangItemUIViewModel>();
        PageWiring.Tap(Cell("a592"), "OnClickItem");
        Assert.Equal(1, hammers);
        EventTest.TakeRewards();   // the cell's flip ends on the reward page
        Assert.True(factory.GetGameStatisticsService().GetRewardIsOwn("a592"));
        PageWiring.Tap(Cell("h00_120"), "OnClickItem");
        EventTest.TakeRewards();
        Assert.True(factory.GetGameStatisticsService().GetRewardIsOwn("h00_120"));   // the card's hair, owned
        PageWiring.Tap(Cell("e81_0"), "OnClickItem");
        Assert.Equal(("ChuiZiShuLiangBuZu", 0), (EventTest.Tip(), hammers));   // no hammer left

        EventTest.ServerTime("2000-01-03 08:00:00");
        PageWiring.Tap(free, "ClickComfirm");
        Assert.Equal(2, hammers);
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // The donation (JuanZeng) offer pops up on the first visit, again three days later, then never.
    [Fact]
    public void DonationOfferPopsFirstThenAfterThreeDaysThenNever()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        bool Visit()   // the player opens the event page, closes the offer if it pops up, and closes the page
        {
            PageWiring.Tap(JinXHomeUiController.ShareInstance, "OpenElephontEvent");
            var page = EventTest.Window<ElephontEventManager>();
            EngineLoop.Frames(5);
            var offer = page.GetComponentInChildren<ElephontJuanZengWindow>(true);
            bool popped = offer.gameObject.activeInHierarchy;
            if (popped)
            {
                PageWiring.Tap(offer, "CloseWindow");
                PageWiring.Tap(offer, "ComfirmCloseWindow");
            }
            PageWiring.Tap(page, "CloseWindow");
            EngineLoop.Frames(5);
            return popped;
        }
        Assert.True(Visit());
        EventTest.ServerTime("2000-01-03 23:00:00");
        Assert.False(Visit());
        EventTest.ServerTime("2000-01-04 00:30:00");
        Assert.True(Visit());
        EventTest.ServerTime("2000-01-07 10:00:00");
        Assert.False(Visit());
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // A donation is bought with money: unpaid it gives nothing; paid, its avatar (a591), and a third free hammer a day.
    [Fact]
    public void ADonationPaidGivesItsAvatarAndAThirdDailyHammer()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "OpenElephontEvent");
        var donation = EventTest.Window<ElephontJuanZengWindow>().GetComponentInChildren<ElephontJuanZengBtn>(true);
        PageWiring.Tap(donation, "OnClickBuy");
        Assert.True(EngineLoop.RunUntil(() => EventTest.Tip() == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.False(factory.GetUserIconDataService().GetUserIconIsOwn("a591"));

        StandInStore.Approve("SALE_DUIHUAN_BOX_0");
        PageWiring.Tap(donation, "OnClickBuy");
        EventTest.TakeRewards();
        Assert.True(factory.GetUserIconDataService().GetUserIconIsOwn("a591"));
        int hammers = -1;
        factory.GetElephontDataManager().RegisterChuiZiCountEvent(count => hammers = count, -1, true);
        PageWiring.Tap(EventTest.Window<ElephontEventManager>(), "OnClickGetFree");
        PageWiring.Tap(UnityEngine.Object.FindObjectOfType<ElephontGetChuiZiWindow>(), "ClickComfirm");
        Assert.Equal(3, hammers);
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The HuoWen event's battle entry on home (HomePageHuoDongButton): a few runs a day, more by watching ads (its
// window UI/HuoWenJoinTimesADWindow), more again in the sprint days, until the player's battle days end. Its run is the
// event's timed battle (the question-box battle: most monsters turn into boxes, the clock of HuoDongBattleConfig, 60 s
// counted in real time), which a monster or the clock ends; its revive window offers more time.
public class HuoWenEventTests
{
    static Player StartRun() => TheRun.Start(() => PageWiring.Tap(EventTest.Window<HomePageHuoDongButton>(), "DoClick"));

    [Fact]
    public void TheEntrysRunsEndOnTheirResultPageUntilTheDaysRunsAreUsedThenItOffersAnAdRunAndTheRunsRefillEachDay()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        ILimitTimesBattleRuKouService huoWen = JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitTimesBattleRuKou();
        Assert.True(huoWen.IsActiveEvent());
        Assert.False(huoWen.IsEndBattle());
        Assert.Equal(3, huoWen.GetMaxCJCS());
        Player runner = StartRun();   // the first run, played in the monsters' lane to its end
        Assert.Equal(1, huoWen.GetCJCS());
        TheRun.Swipe(300, 0);
        Assert.True(EngineLoop.RunUntil(() => !runner.alive, 200000));
        RebirthPauseTimeViewModel revive = null;   // the revive window (more time), not taken: its count-down ends on the result page
        Assert.True(EngineLoop.RunUntil(() => (revive = UnityEngine.Object.FindObjectOfType<RebirthPauseTimeViewModel>()) != null
            && !PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"), 300));
        TheRun.GoHome(TheRun.Result(900));
        for (int i = 0; i < 2; i++)   // the day's other two, left from the run's pause page (a played one lasts up to a minute)
        {
            StartRun();
            TheRun.GoHome(TheRun.Quit<RebirthPauseTimeViewModel>());
        }
        PageWiring.Tap(EventTest.Window<HomePageHuoDongButton>(), "DoClick");
        PageWiring.Tap(EventTest.Window<HuoWenTiliWatchADPopupWindow>(), "ClickADBtn");   // no ad fills: no run
        EngineLoop.RunFor(3);
        Assert.Equal(("SC_Home", 3), (SceneManager.GetActiveScene().name, huoWen.GetCJCS()));
        Assert.True(huoWen.CanWatchADAddJoinTimes());
        huoWen.AddWatchADAddCJJoinTimes();   // a run after an ad
        Assert.False(huoWen.CanWatchADAddJoinTimes());

        EventTest.ServerTime("2000-01-02 00:10:00");
        Assert.Equal(0, huoWen.GetCJCS());
        Assert.True(huoWen.CanWatchADAddJoinTimes());

        EventTest.ServerTime("2000-01-06 10:00:00");   // the sprint from the player's fifth day
        Assert.True(huoWen.IsInChongCiQi());
        Assert.Equal(6, huoWen.GetMaxCJCS());
        Assert.Equal(2, huoWen.WatchADAddCJJoinTimesMax());

        EventTest.ServerTime("2000-01-08 00:00:00");   // seven days after the player's start
        Assert.True(huoWen.IsEndBattle());
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// HuoWen's sale window (its market's sale button) lists the normal and the daily sale, paid in points: short, the points
// window opens and nothing is given; with 60 points each gives its 100 event coins, the daily one once a day.
public class HuoWenSaleTests
{
    [Fact]
    public void TheSaleWindowsSalesGiveTheirCoinsForPointsAndSendAShortPlayerToThePointsWindow()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        HuoWen_Manager huoWen = factory.GetHuoWenManager();
        int coins = FaLaoHuHang.JieFaLaoZheng(huoWen.NaChouJiangBi());
        JinXHomeUiController.ShareInstance.ShowHuoDong(huoWen);
        PageWiring.Tap(EventTest.Window<HuoWen_MarketHomeUIModel>(), "BtnClick_OpenSaleWindow");
        var normal = EventTest.Window<HuoWen_SaleItemUIModel>();
        var daily = EventTest.Window<HuoWen_DailySaleItemUIModel>();
        HomePlayer.Click(normal, "ClickBuyButton");
        EventTest.Window<HuoBiSalePopupWindowManager>();
        Assert.Equal(coins, FaLaoHuHang.JieFaLaoZheng(huoWen.NaChouJiangBi()));

        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 120 }, true, "Test", "Start");
        HomePlayer.Click(normal, "ClickBuyButton");
        EventTest.TakeRewards();
        HomePlayer.Click(daily, "ClickBuyButton");
        EventTest.TakeRewards();
        Assert.Equal((coins + 200, 0), (FaLaoHuHang.JieFaLaoZheng(huoWen.NaChouJiangBi()), Shop.Points(factory)));
        Assert.True(huoWen.GetTodayIsBuyDailySale(2));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The events' piggy bank (CunQianGuan), here HuoWen's (its market UI/EN_CN/EN/HuoWen_Market, the bank's window
// UI/EN_CN/EN/FutureBox): a run's event coins put the table's share in the bank; the window sells it for points, else
// through the store (unpaid), and only once bought gives the coins out.
public class PiggyBankTests
{
    [Fact]
    public void ARunsCoinsFillThePiggyBankWhichGivesThemOutOnlyOnceBought()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi") != null));
        HuoWen_Manager huoWen = factory.GetHuoWenManager();
        ICunQianGuanConfig bank = huoWen.GetCunQianGuanConfig();
        int kept = FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount);   // a new player's bank starts with some
        huoWen.AddHuoDongCoin(FaLaoHuHang.JiaFaLao(100), "test", "test");   // the run's coins, as its result hands them
        Assert.Equal(kept + 20, FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount));   // 20% kept
        int coins = FaLaoHuHang.JieFaLaoZheng(huoWen.NaChouJiangBi());

        JinXHomeUiController.ShareInstance.ShowHuoDong(huoWen);
        PageWiring.Tap(PageWiring.Get<WeiLaiHeZiUIViewModel>(EventTest.Window<HuoWen_MarketHomeUIModel>(), "heZiUi"), "OnClickHeZi");
        var box = EventTest.Window<HuoWenCunQianGuanUIViewMode>();
        PageWiring.Tap(box, "ClickQuQian");
        Assert.Equal(kept + 20, FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount));   // not bought
        PageWiring.Tap(box, "ClickBuyCunQianGuan");   // no points: the store, which answers unpaid
        Assert.True(EngineLoop.RunUntil(() => EventTest.Tip() == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.NotEqual(1534, FaLaoHuHang.JieFaLaoZheng(bank.IsBuyCunQianGuan));

        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 60 }, true, "Test", "Start");
        PageWiring.Tap(box, "ClickBuyCunQianGuan");   // 60 points
        Assert.Equal(1534, FaLaoHuHang.JieFaLaoZheng(bank.IsBuyCunQianGuan));
        Assert.Equal(0, Shop.Points(factory));
        PageWiring.Tap(box, "ClickQuQian");
        EventTest.TakeRewards();
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount));
        Assert.Equal(coins + kept + 20, FaLaoHuHang.JieFaLaoZheng(huoWen.NaChouJiangBi()));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The Holiday Boss event (its page BigEvent/HolidayBoss through home's ShowHuoDong; HolidayBossServiceManager).
public class HolidayBossEventTests
{
    // The guide's first boss down (the guide's bombs and the day's free chest) and its chest's A bomb of Xuan taken, the
    // page closes at the guide's step on that bomb and opens again: the bomb's ring shows; thrown, the guide waits for the
    // second boss, which the next two days' free chests bring down, and ends (its last step, 13).
    [Fact]
    public void ThePageReopenedAtTheGuidesABombStepRingsItAndTheGuideGoesOnToItsEnd()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        HolidayBossServiceManager boss = JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();
        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        var page = EventTest.Window<HolidayBossEventPageManager>();
        EngineLoop.RunFor(2);
        var tools = new[] { "C1", "C2", "C3", "C4" };
        HolidayBossToolItemMode Tool(string id) => page.transform.Find("Boss/Tools/" + id).GetComponent<HolidayBossToolItemMode>();
        void Throw(string tool)
        {
            PageWiring.Tap(Tool(tool), "ClickItem");
            EngineLoop.RunFor(1);
        }
        void ThrowTheDaysChestAt(int index)
        {
            PageWiring.Tap(page, "ClickSalePage");
            PageWiring.Tap(PageWiring.Get<HolidayBossSaleUIViewMode>(page, "saleUiMode"), "OpenOnce");
            EngineLoop.RunFor(2);
            PageWiring.Tap(PageWiring.Get<HolidayBossChestRewardWindowUIViewMode>(page, "ChestRewardWindow"), "ComfirmReward");
            PageWiring.Tap(page, "ClickBossPage");
            for (int i = 0; i < 30 && boss.GetCurrentBossConfig().Index == index && tools.Any(id => FaLaoHuHang.JieFaLaoZheng(boss.NaT(id)) > 0); i++)
                Throw(tools.First(id => FaLaoHuHang.JieFaLaoZheng(boss.NaT(id)) > 0));
        }
        foreach (string tool in new[] { "C1", "C3", "C2", "C4" }) Throw(tool);   // as the guide rings them
        ThrowTheDaysChestAt(1);
        Assert.Equal(2, boss.GetCurrentBossConfig().Index);
        EngineLoop.RunFor(2);
        EventTest.TakeRewards();
        PageWiring.Tap(PageWiring.Get<HolidayBossChestRewardWindowUIViewMode>(page, "ChestRewardWindow"), "ComfirmReward");   // the guide's A4
        Assert.Equal(11, ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.HolidayBoss));
        PageWiring.Tap(page, "DoHide");
        EngineLoop.Frames(5);

        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        page = EventTest.Window<HolidayBossEventPageManager>();
        EngineLoop.RunFor(2);
        Assert.True(PageWiring.Get<GameObject>(Tool("A4").GetComponent<HolidayBossToolItem>(), "GuideQuanQuan").activeSelf);
        Throw("A4");
        Assert.Equal(12, ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.HolidayBoss));
        EventTest.ServerTime("2000-01-03 10:00:00");
        ThrowTheDaysChestAt(2);
        EventTest.ServerTime("2000-01-04 10:00:00");
        ThrowTheDaysChestAt(2);
        EngineLoop.RunFor(2);
        EventTest.TakeRewards();
        Assert.Equal(13, ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.HolidayBoss));
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.HolidayBoss));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // The first visit's guide hands one bomb of each property; a bomb hits the boss for its damage.
    [Fact]
    public void TheGuidesBombsHitTheBoss()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        HolidayBossServiceManager boss = JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();
        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        var page = EventTest.Window<HolidayBossEventPageManager>();
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(boss.NaT("C1")));
        EngineLoop.RunFor(2);   // the boss comes on stage
        var water = page.transform.Find("Boss/Tools/C1").GetComponent<HolidayBossToolItemMode>();
        Assert.Contains(water.BombToolData.Damage, new[] { 50, 100, 200 });   // as the boss's property stands to water
        PageWiring.Tap(water, "ClickItem");
        EngineLoop.RunFor(2);
        Assert.Equal((0, water.BombToolData.Damage), (FaLaoHuHang.JieFaLaoZheng(boss.NaT("C1")), FaLaoHuHang.JieFaLaoZheng(boss.NaHai())));
        Assert.Equal(1, boss.GetCurrentBossConfig().Index);
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // The sale page's daily sale (its row: 100 coins, 300 boss coins, a lucky chest, two A bombs), bought with money: nothing
    // unpaid; paid, the reward page shows each as itself (no hair or weapon of the id) and each is kept in the counts, once a day.
    [Fact]
    public void TheDailySaleGivesItsCoinsLuckyChestAndBombsOnlyPaid()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        HolidayBossServiceManager boss = JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();
        HuoBiDataService money = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        int coins = money.GetCoinCount();
        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        var page = EventTest.Window<HolidayBossEventPageManager>();
        int bossCoins = FaLaoHuHang.JieFaLaoZheng(boss.NaCC());
        PageWiring.Tap(page, "ClickSalePage");
        var daily = PageWiring.Get<HolidayBossDailySaleItem>(PageWiring.Get<HolidayBossSaleUIViewMode>(page, "saleUiMode"), "DailySale");
        string[] shown = null;
        BuyRefusedUnpaidThenPaid(daily, "ClickBuyButton", "EVENT_ADDITION_EQUIP_3", () => Assert.True(boss.GetTodayDailySaleCanBuy(1)), () =>
            EngineLoop.RunUntil(() => (shown = PageWiring.Get<System.Collections.Generic.List<JinxReward>>(chestPlayingUIManager.chestPlayingUIManagerInstance,
                "duplicateResultRewardList").Select(r => r.rewardType).ToArray()).Length > 0));
        Assert.Equal(new[] { "q000", "JokerBossBi", "JokerBossLuckyChest" }, shown);   // behind the bombs, shown first (the list's end)
        Assert.Equal(coins + 100, money.GetCoinCount());
        Assert.Equal((bossCoins + 300, 1, 2), (FaLaoHuHang.JieFaLaoZheng(boss.NaCC()), FaLaoHuHang.JieFaLaoZheng(boss.GetLuckyChestCount()),
            FaLaoHuHang.JieFaLaoZheng(boss.NaT("A1"))));
        Assert.False(boss.GetTodayDailySaleCanBuy(1));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // The sale tab's free chest of the day pays its bombs (four draws of the JokerBossChest group) once; a second open
    // wants chests the player has not. Thrown at the boss, the bombs bring it down: its damage is cleared and the next boss
    // comes on, and the guide's chest gives the A bomb of Xuan; the page closes and opens again, its guide on that bomb, and
    // its Reward tab opens. The next day brings a new free chest.
    [Fact]
    public void TheDaysFreeChestPaysItsBombsOnceAndTheyBringTheBossDownForTheNext()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        HolidayBossServiceManager boss = JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();
        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        var page = EventTest.Window<HolidayBossEventPageManager>();
        EngineLoop.RunFor(2);   // the boss comes on stage
        var tools = new[] { "C1", "C2", "C3", "C4" };
        int Bombs() => tools.Sum(id => FaLaoHuHang.JieFaLaoZheng(boss.NaT(id)));
        int bombs = Bombs();   // the guide's
        PageWiring.Tap(page, "ClickSalePage");
        var sale = PageWiring.Get<HolidayBossSaleUIViewMode>(page, "saleUiMode");
        PageWiring.Tap(sale, "OpenOnce");
        Assert.Equal(bombs + 20, Bombs());   // four draws of five bombs
        var chestWindow = PageWiring.Get<HolidayBossChestRewardWindowUIViewMode>(page, "ChestRewardWindow");
        EngineLoop.RunFor(2);
        PageWiring.Tap(chestWindow, "ComfirmReward");
        PageWiring.Tap(sale, "OpenOnce");   // no free chest left, and no chests to open
        Assert.Equal(bombs + 20, Bombs());

        PageWiring.Tap(page, "ClickBossPage");
        void Throw(string tool)
        {
            PageWiring.Tap(page.transform.Find("Boss/Tools/" + tool).GetComponent<HolidayBossToolItemMode>(), "ClickItem");
            EngineLoop.RunFor(1);
        }
        foreach (string tool in new[] { "C1", "C3", "C2", "C4" }) Throw(tool);   // one of each, as the guide rings them
        for (int i = 0; i < 30 && boss.GetCurrentBossConfig().Index == 1; i++)   // then any, whatever the boss's property
            Throw(tools.First(id => FaLaoHuHang.JieFaLaoZheng(boss.NaT(id)) > 0));
        Assert.Equal(2, boss.GetCurrentBossConfig().Index);
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(boss.NaHai()));
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(boss.NaSha()));
        Assert.Equal(2000, FaLaoHuHang.JieFaLaoZheng(boss.GetCurrentBossConfig().BossMaxHp));
        EngineLoop.RunFor(2);   // the kill's reward change plays to its end
        EventTest.TakeRewards();
        PageWiring.Tap(chestWindow, "ComfirmReward");   // the guide's chest: the A bomb of Xuan
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(boss.NaT("A4")));
        PageWiring.Tap(page, "DoHide");   // the page closes, and opens again on the next boss
        EngineLoop.Frames(5);
        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        page = EventTest.Window<HolidayBossEventPageManager>();   // its guide rings the A bomb of Xuan
        EngineLoop.RunFor(2);
        Throw("A4");
        PageWiring.Tap(page, "ClickRewardPage");   // the Reward tab, with its first visit's guide
        EngineLoop.RunFor(1);

        EventTest.ServerTime("2000-01-03 00:05:00");
        Assert.True(boss.GetHaveFreeChest());
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // A sale of the page bought with money: the unpaid purchase is refused (refused() checks what it left), then, approved,
    // it is paid (paid() looks at the reward page) and its rewards taken.
    static void BuyRefusedUnpaidThenPaid(Component item, string buy, string product, Action refused, Action paid = null)
    {
        PageWiring.Tap(item, buy);
        Assert.True(EngineLoop.RunUntil(() => EventTest.Tip() == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        refused();

        StandInStore.Approve(product);
        PageWiring.Tap(item, buy);
        paid?.Invoke();
        EventTest.TakeRewards();
    }

    // The Brown card's lucky gift (its row: ten lucky chests) is sold for money: refused unpaid, its chests once approved.
    // Brown's window opens ten, then one with none left (nothing paid); a second gift's chests open one, then all. Each
    // chest opened pays bombs (15 of the lucky draw, unless it draws a boss skip, two in 20000).
    [Fact]
    public void TheBrownLuckyGiftGivesLuckyChestsOnlyPaidThatBrownsWindowOpens()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        HolidayBossServiceManager boss = JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();
        JinXHomeUiController.ShareInstance.ShowHuoDong(boss);
        var page = EventTest.Window<HolidayBossEventPageManager>();
        PageWiring.Tap(page, "OnClickBrownMingPian");
        var brown = PageWiring.Get<BrownWindowUIViewModel>(page, "brownWindow");
        var gift = PageWiring.Get<System.Collections.Generic.List<BrownLuckyItem>>(brown, "LuckyItems")[0];
        Assert.True(gift.gameObject.activeInHierarchy);
        int Chests() => FaLaoHuHang.JieFaLaoZheng(boss.GetLuckyChestCount());
        int Bombs() => boss.BossBombToolConfigs.Sum(t => FaLaoHuHang.JieFaLaoZheng(boss.NaT(t.ID)));
        BuyRefusedUnpaidThenPaid(gift, "OnClickBuyButton", "EVENT_ADDITION_EQUIP_4", () => Assert.Equal(0, Chests()));
        Assert.Equal(10, Chests());
        void Open(string button, int chestsLeft, bool paysBombs)
        {
            int bombs = Bombs();
            PageWiring.Tap(brown, button);
            Assert.Equal(chestsLeft, Chests());
            if (paysBombs)
            {
                Assert.True(Bombs() > bombs);
                EventTest.TakeRewards();   // a boss skip's reward, if drawn
                var chestWindow = PageWiring.Get<HolidayBossChestRewardWindowUIViewMode>(page, "ChestRewardWindow");
                EngineLoop.RunFor(2);
                PageWiring.Tap(chestWindow, "ComfirmReward");   // back to Brown's window
            }
            else Assert.Equal(bombs, Bombs());
        }
        Open("ClickTen", 0, true);
        Open("ClickOnce", 0, false);
        StandInStore.Approve("EVENT_ADDITION_EQUIP_4");   // a second gift
        PageWiring.Tap(gift, "OnClickBuyButton");
        EventTest.TakeRewards();
        Assert.Equal(10, Chests());
        Open("ClickOnce", 9, true);
        Open("ClickAll", 0, true);
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The lucky-number event (home's ShowLuckyNumberWindow, PrimitiveObjects/BigEvent/2023YuRen): three draws a day.
public class LuckyNumberEventTests
{
    [Fact]
    public void ThreeDrawsADayThenNoneUntilTomorrow()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        var lucky = JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager();
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowLuckyNumberWindow");
        EventTest.Window<LuckyNumberManager>();
        var roll = UnityEngine.Object.FindObjectOfType<LuckyNumberButtonContorlModel>();
        for (int i = 0; i < 3; i++)
        {
            PageWiring.Tap(roll, "ClickRoll");
            EngineLoop.RunFor(3);   // the number rolls; the lucky one's prize comes on the reward page
            EventTest.TakeRewards();
            Assert.Equal(2 - i, FaLaoHuHang.JieFaLaoZheng(lucky.GetJinRiChouQuShengYuTimes()));
        }
        PageWiring.Tap(roll, "ClickRoll");
        Assert.Equal("LuckyNumberTips_TodayFinish", EventTest.Tip());

        EventTest.ServerTime("2000-01-02 00:01:00");
        Assert.Equal(3, FaLaoHuHang.JieFaLaoZheng(lucky.GetJinRiChouQuShengYuTimes()));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    // The one-key window buys every prize not yet owned for the sum of their points, through the reward page; a second buy
    // finds nothing left and takes nothing.
    [Fact]
    public void TheOneKeyWindowBuysThePrizesNotOwnedOnce()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 60 }, true, "Test", "Start");
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowLuckyNumberWindow");
        var lucky = EventTest.Window<LuckyNumberManager>();
        var window = PageWiring.Get<LuckyNumberYiJianWindow>(lucky, "yiJianWindow");
        PageWiring.Tap(lucky, "OnClickYiJian");
        Assert.True(window.gameObject.activeSelf);
        PageWiring.Tap(window, "OnClickBuy");
        EventTest.TakeRewards();
        Assert.Equal(40, Shop.Points(factory));   // two prizes, 10 points each
        Assert.True(factory.GetGameStatisticsService().GetRewardIsOwn("w322") && factory.GetGameStatisticsService().GetRewardIsOwn("w114"));
        PageWiring.Tap(lucky, "OnClickYiJian");
        PageWiring.Tap(window, "OnClickBuy");
        Assert.Equal(40, Shop.Points(factory));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The Spring-Festival sales and the holiday cumulative recharge, from home's sale buttons.
public class HolidaySaleTests
{
    [Fact]
    public void SpringFestivalSalesUnpaidGiveNothing()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("CHUNJIE2025SALE") != null));
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowChunJieSalePage");
        var sale = EventTest.Window<ChunJieSaleManager>();
        PageWiring.Tap(sale, "ClickBuyButton");
        EngineLoop.Frames(10);   // the store answers: not paid
        Assert.False(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetChunJieSaleIsBuy());
        Assert.True(sale.gameObject.activeSelf);
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowChunJieWeaponSalePage");
        // the window counts down to the event's end (the next midnight)
        var view = EventTest.Window<ChunJieWeaponSaleManager>().GetComponent<LiBaoBannerUIView_Weapon>();
        string left = PageWiring.Get<UILabel>(PageWiring.Get<DaoJishiTool>(view, "DaoJiShi"), "LabLeftTime").text;
        Assert.InRange(TimeSpan.Parse(left), TimeSpan.Parse("13:50:00"), TimeSpan.Parse("14:00:01"));
        EventTest.NoExceptions(home);
    }

    // Paid, the Spring-Festival sale gives its four outfits and the weapon sale its weapon (367); each payment counts
    // towards the holiday recharge.
    [Fact]
    public void SpringFestivalSalesPaidGiveTheirOutfitsAndWeapon()
    {
        using var home = EventTest.Home("2000-01-01 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        HolidaySaleDataManager holiday = factory.GetHolidaySaleDataService();
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("CHUNJIE2025SALE") != null));
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowChunJieSalePage");
        StandInStore.Approve("CHUNJIE2025SALE");
        PageWiring.Tap(EventTest.Window<ChunJieSaleManager>(), "ClickBuyButton");
        Shop.TakeRewards();
        Assert.True(holiday.GetChunJieSaleIsBuy());
        Assert.True(Shop.Owns("e45_0") && Shop.Owns("e101_0"));

        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowChunJieWeaponSalePage");
        StandInStore.Approve("HOLIDAYSALE_YINGHUO_CUXIAO");
        PageWiring.Tap(EventTest.Window<ChunJieWeaponSaleManager>(), "ClickBuyButton");
        Shop.TakeRewards();
        Assert.Equal("w367_8888", factory.GetZuoLuoDataService().GetZuoLuoData(367).IsOwn.JieFaLaoZi());
        Assert.Equal(60, FaLaoHuHang.JieFaLaoZheng(holiday.GetHolidayLeiChongJinDu("HolidayLeiChong")));
        EventTest.NoExceptions(home);
    }

    // KaMen's holiday sale (its outfit 75 and avatar a075), from the settings' avatar page: the avatar's tap opens the sale's
    // window, which sells them for money only; paid, both are owned and the sale bought.
    [Fact]
    public void TheAvatarPageOpensKaMensHolidaySaleWhichSellsItsOutfitOnlyPaid()
    {
        using var home = EventTest.Home("2000-02-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        SettingUiController settings = SettingsTests.OpenSettings();
        PageWiring.Tap(PageWiring.Get<SettingUserInfoManager>(settings, "userInfoManager"), "ChangeUserIcon");
        var avatars = PageWiring.Get<SettingPageUserIconListManager>(settings, "UserIconPage");
        PageWiring.Tap(avatars.GetComponentsInChildren<SettingPageUserIconListItemUIViewModel>().Single(item => item.name == "a075"), "SelectNewUserIcon");
        var sale = EventTest.Window<HolidaySaleBannerUIViewModel_Equipment>();
        HomePlayer.Click(sale, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => EventTest.Tip() == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.False(Shop.Owns("e75_0"));

        StandInStore.Approve("HOLIDAYSALE_YINGHUO_CUXIAO");
        HomePlayer.Click(sale, "ClickBuyButton");
        EventTest.TakeRewards();
        Assert.True(Shop.Owns("e75_0") && factory.GetUserIconDataService().GetUserIconIsOwn("a075"));
        Assert.True(factory.GetHolidaySaleDataService().GetHolidaySaleIsBuy("KaMen"));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }

    [Fact]
    public void HolidayRechargeCountsOnlyInItsDaysAndItsRewardIsClaimedOnce()
    {
        using var home = EventTest.Home("1999-12-31 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        HolidaySaleDataManager holiday = factory.GetHolidaySaleDataService();
        HolidayLeiChongData leiChong = holiday.GetLeiChongDataByID("HolidayLeiChong");
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("GEMS_MARKET_GOODS_1") != null));
        void BuyPoints()   // the market's points pack (30), paid
        {
            StandInStore.Approve("GEMS_MARKET_GOODS_1");
            Shop.HomePage.HomeToMarket();
            Shop.Opened<MarketUiJump>().ShowDianQuanSalePage();
            PageWiring.Tap(Shop.Opened<DianQuanSaleItemUIViewModel>(), "ClickBuyButton");
            Shop.TakeRewards();
        }
        BuyPoints();   // a purchase before the holiday
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "OnClickHolidayLeiChongBtn", leiChong);
        Assert.StartsWith("HolidaySale_OpenTips", EventTest.Tip());

        EventTest.ServerTime("2000-01-02 10:00:00");
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "OnClickHolidayLeiChongBtn", leiChong);
        var banner = EventTest.Window<HolidayLeiChongBannerUIViewModel_Ice>();
        banner.OnClickLingQu();
        Assert.Equal(CanGetState.NotCanGet, holiday.LingQuLeiChong(leiChong));
        BuyPoints();
        Assert.Equal(30, FaLaoHuHang.JieFaLaoZheng(holiday.GetHolidayLeiChongJinDu("HolidayLeiChong")));
        banner.OnClickLingQu();
        EventTest.TakeRewards();
        Assert.Equal(210, Shop.Points(factory));   // two packs and the reward
        Assert.False(banner);   // the page closes with the reward page
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "OnClickHolidayLeiChongBtn", leiChong);
        EventTest.Window<HolidayLeiChongBannerUIViewModel_Ice>().OnClickLingQu();
        Assert.Equal("LeiJiDianQuanBuyNum_YiLingQu", EventTest.Tip());
        Assert.Equal(210, Shop.Points(factory));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The YuRen market's exchange (home's ShowYuRenMarket, UI/EN_CN/EN/YR_MARKET_NeiGou) is paid with YuRen coins.
public class YuRenMarketTests
{
    [Fact]
    public void ExchangeWithTooFewYuRenCoinsIsRefusedAndSpendsNothing()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var shop = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon;
        shop.AddYuRenCoinCount(FaLaoHuHang.JiaFaLao(5), "test", "test", false, false, false);   // coins won in runs
        YuRenDuiHuanData normal = shop.GetNeedMarketDuiHuanDataByRewardType(DuiHuanRewardType.NormalReward)[1];
        Assert.Equal(10, FaLaoHuHang.JieFaLaoZheng(normal.price));

        JinXHomeUiController.ShareInstance.ShowYuRenMarket();
        PageWiring.Tap(EventTest.Window<JinxMarketYuRen>(), "ShowYuRenDuiHuan");   // its exchange tab
        PageWiring.Tap(PageWiring.Get<YuRenDuiHuanButton>(EventTest.Window<JinxMarketYuRenDuiHuan>(), "NormalReward1Btn"), "ClickGetButton");

        Assert.Equal(Shop.Language("JinxCommonPopup_NeedMoreeYuRen_Tips"), EventTest.Tip());
        Assert.Equal(5, FaLaoHuHang.JieFaLaoZheng(shop.GetYuRenCoinCount()));
        Assert.False(shop.GetOwnMarketDuiHuanInfoInPrefs(normal.DuiHuanID));
        EventTest.NoExceptions(home);
    }

    // The market's first visit's guide rings the chest; the day's free chest opened and taken, it rings the exchange tab
    // (its second step, 3). The market closed there and opened again rings the exchange tab again, and the tab's tap takes
    // the guide to its last step (5).
    [Fact]
    public void TheGuideClosedAfterItsSecondStepGoesOnToItsLastOnTheNextVisit()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        JinXHomeUiController.ShareInstance.ShowYuRenMarket();
        var market = EventTest.Window<JinxMarketYuRen>();
        Assert.True(PageWiring.Get<GameObject>(market, "GobjOpenGuidePoint").activeSelf);
        PageWiring.Tap(PageWiring.Get<YuRenChestUIViewModel>(market, "chestVM"), "OpenYuRenChest");   // the day's free chest
        var chest = EventTest.Window<ChestPlayingUIController>();
        Assert.True(TestGame.Wait(() => !MyButton.isFreeze && PageWiring.Get<GameObject>(chest, "openChestButton").activeSelf));
        PageWiring.Tap(chest, "OpenTreasureChest");
        EventTest.TakeRewards();
        Assert.Equal(3, ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.YuRenMarket));
        Assert.True(PageWiring.Get<GameObject>(market, "GobjDuiHuanMarkGuidePoint").activeSelf);
        PageWiring.Tap(market, "CloseYuRenSale");
        EngineLoop.Frames(5);

        JinXHomeUiController.ShareInstance.ShowYuRenMarket();
        market = EventTest.Window<JinxMarketYuRen>();
        Assert.True(PageWiring.Get<GameObject>(market, "GobjDuiHuanMarkGuidePoint").activeSelf);
        PageWiring.Tap(market, "ShowYuRenDuiHuan");
        Assert.Equal(5, ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.YuRenMarket));
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.YuRenMarket));
        EventTest.NoExceptions(home);
    }
}

// The FenChen (dust) exchange (home's ShowHeiTaoAPage, UI/__DuiHuan) and the makeup sale
// (ShowMakeUpSalePage, UI/MakeUpSale/##MakeUpSalePage).
public class FenChenExchangeTests
{
    // The exchange list changes with its dates; a new list forgets what was exchanged.
    [Fact]
    public void ExchangeListIsTheOneOfTodayAndANewListForgetsTheLastExchanges()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        FenChenDataManager fenChen = factory.GetFenChenDataManager();
        Assert.Equal(0, fenChen.GetLoadErrorCode());
        Assert.Equal(new DateTime(2000, 1, 8), new DateTime(FaLaoHuHang.JieFaLaoChang(fenChen.GetEndTime())));
        FenChenDuiHuanData item = Assert.Single(fenChen.GetFenChenDuiHuanDatas());
        string key = fenChen.GetCurDuiHuanConfigMiYao();
        Assert.Equal("10", QiaoGeNiuBi.LianHuaQingWenstr(item.DuiHuanCost).Replace(key, ""));
        var rewards = factory.GetJinxRewardService();
        rewards.CollectRewardPure(rewards.GetRealReward(new JinxReward { rewardType = "ShanZhiFenChen", rewardCount = 10 }), true, "test", "test");
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowHeiTaoAPage");
        PageWiring.Tap(EventTest.Window<FenChenDuiHuanItemUIViewModel>(), "ClickDuiHuanItem");   // the exchange
        EventTest.TakeRewards();
        Assert.Equal(item.DuiHuanId + ",", FaLaoHuHang.JieFaLaoZi(fenChen.GetYiDuiHuanList()));

        EventTest.ServerTime("2000-01-09 10:00:00");
        bool reloaded = false;
        fenChen.ReloadDuiHuanDatas(() => reloaded = true);   // the window's countdown to the list's end
        Assert.True(reloaded);
        Assert.Equal(new DateTime(2000, 1, 15), new DateTime(FaLaoHuHang.JieFaLaoChang(fenChen.GetEndTime())));
        Assert.True(string.IsNullOrEmpty(fenChen.GetYiDuiHuanList()));

        EventTest.ServerTime("2000-01-20 10:00:00");   // no list after the last one
        fenChen.ReloadDuiHuanDatas(null);
        Assert.Equal(1, fenChen.GetLoadErrorCode());
        Assert.Empty(fenChen.GetFenChenDuiHuanDatas());
        EventTest.LetSavesEnd();
    }

    // An exchange takes its dust and is kept in the exchanged list, also in the saves the device reloads, so a second
    // tap on the item takes nothing.
    [Fact]
    public void AnExchangeTakesItsDustAndIsKeptSoTheItemIsNotExchangedAgain()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        FenChenDataManager fenChen = factory.GetFenChenDataManager();
        int Dust() => IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(fenChen.GetShanZhiFenChenCount()).Replace(fenChen.GetShanZhiFenChenCountMiYao(), ""));
        var rewards = factory.GetJinxRewardService();
        rewards.CollectRewardPure(rewards.GetRealReward(new JinxReward { rewardType = "ShanZhiFenChen", rewardCount = 25 }), true, "test", "test");
        Assert.Equal(25, Dust());

        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowHeiTaoAPage");
        var item = EventTest.Window<FenChenDuiHuanItemUIViewModel>();
        PageWiring.Tap(item, "ClickDuiHuanItem");
        EventTest.TakeRewards();
        Assert.Equal(15, Dust());   // the item's cost, 10
        Assert.Equal(item.CurData.DuiHuanId + ",", FaLaoHuHang.JieFaLaoZi(fenChen.GetYiDuiHuanList()));
        PageWiring.Tap(item, "ClickDuiHuanItem");
        Assert.Equal(15, Dust());
        EventTest.LetSavesEnd();
        PreviewLabs.SunnyPlayerPrefs.DuPaDaXing(true);   // the saves as the device keeps them
        Assert.Equal((15, item.CurData.DuiHuanId + ","), (Dust(), FaLaoHuHang.JieFaLaoZi(fenChen.GetYiDuiHuanList())));
        EventTest.NoExceptions(home);
    }

    // The makeup sale, bought for points: a makeup the player already owns comes as black-hole coins (CJHeiDongBi).
    [Fact]
    public void TheMakeUpSaleBoughtForPointsGivesAnOwnedMakeUpAsBlackHoleCoins()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        Assert.True(factory.GetJinxRoleService().GetLuFeiDetailIsOwn("FD_eyesball1_1"));
        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 60 }, true, "Test", "Start");
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowMakeUpSalePage");
        PageWiring.Tap(EventTest.Window<MakeUpSaleItemUIViewModel>(), "ClickBuyButton");
        EventTest.TakeRewards();
        Assert.Equal(0, Shop.Points(factory));
        Assert.True(factory.GetMakeUpSaleDataManager().GetSaleIsGot(1));
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The market's bag page sells the panda bag for points only (PANDASALE_NORMAL, 60 in CfgDianJuan): short, the
// points window opens; with the points, a part of the panda set (16) or its fragments.
public class PandaBagSaleTests
{
    [Fact]
    public void ThePandaBagIsBoughtWithPointsAndAShortPlayerIsSentToThePointsWindow()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinXHomeUiController.ShareInstance.HomeToMarket();
        YeQianUIView bagTab = Shop.Opened<MarketUiJump>().XiongMaoSaleButton;
        Assert.True(bagTab.gameObject.activeSelf);
        PageWiring.Tap(bagTab, "ClickDo");
        var bag = Shop.Opened<XiongMaoBagSaleItemUIViewModel>();
        HomePlayer.Click(bag, "ClickBuyButton");
        Shop.Opened<HuoBiSalePopupWindowManager>();
        Assert.Equal(0, factory.GetPandaSaleDataManager().GetBuyXiongMao100BagSaleTimes());

        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 60 }, true, "Test", "Start");
        HomePlayer.Click(bag, "ClickBuyButton");
        EventTest.TakeRewards();
        Assert.Equal(0, Shop.Points(factory));
        Assert.Equal(1, factory.GetPandaSaleDataManager().GetBuyXiongMao100BagSaleTimes());
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}

// The bag page's bunny tab sells the bunny bag for points (60): one bunny piece (hair h00_3, part e03_0-3, pose
// Pose_e03) or enough of its fragments, shown on the reward page with no model error recorded; the page's six piece bars
// start empty (each piece costs 10 fragments) and the paid piece's fills.
public class BunnyBagSaleTests
{
    [Fact]
    public void TheBunnyBagIsBoughtWithPointsAndPaysABunnyPiece()
    {
        using var home = EventTest.Home("2000-01-02 10:00:00");
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinXHomeUiController.ShareInstance.HomeToMarket();
        PageWiring.Tap(Shop.Opened<MarketUiJump>().XiongMaoSaleButton, "ClickDo");
        PageWiring.Tap(PageWiring.Get<YeQianUIView>(Shop.Opened<BagSalePageManager>(), "bunnyYeQian"), "ClickDo");
        var bunny = Shop.Opened<BunnySaleManager>();
        string[] bars = { "isFinishTouJinDu", "isFinishYiJinDu", "isFinishShouJinDu", "isFinishKuJinDu", "isFinishXieJinDu", "isFinishZiTaiJinDu" };
        int Full() => bars.Count(bar => PageWiring.Get<bool>(bunny, bar));
        Assert.Equal(0, Full());
        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 60 }, true, "Test", "Start");
        HomePlayer.Click(PageWiring.Get<BunnyBagSaleItemUIViewModel>(bunny, "NormalBag"), "ClickBuyButton");
        EventTest.TakeRewards();
        Assert.Equal((0, 1), (Shop.Points(factory), Full()));
        Assert.Equal("error", ((JinxRewardServiceImpl)factory.GetJinxRewardService()).GetRecordErrorModelName());   // no model failed
        EventTest.LetSavesEnd();
        EventTest.NoExceptions(home);
    }
}
