using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Object = UnityEngine.Object;
using Xunit;

// The HeiDong gacha, the sign-ins, free coins, the activity framework and its timed events.

// The player on the home page: taps on a window's buttons (a button's onClick names the view model's method, as NGUI's
// buttons do) and on the reward page the window opens, and the windows the home page opened.
static class HomePlayer
{
    public static void Click(MonoBehaviour target, string method) =>
        EventDelegate.Execute(new List<EventDelegate> { new EventDelegate(target, method) });

    public static T Shown<T>() where T : Object
    {
        T found = null;
        Assert.True(TestGame.Wait(() => (found = Object.FindObjectOfType<T>()) != null), typeof(T).Name + " is not shown");
        return found;
    }


    // A tap on one of the game's own buttons (MyButton), which the player reaches only while it shows.
    public static void Tap(MyButton button)
    {
        Assert.True(button.gameObject.activeInHierarchy && !MyButton.isFreeze, button.name + " is not shown");
        button.SendMessage();
    }

    public static JinXHomeUiController Home => JinXHomeUiController.ShareInstance;
    // A run's result: the player has travelled far enough for the events to open (travel 4).
    public static void HasTravelled() => Services.GetGameStatisticsService().SetMaxTravel(FaLaoHuHang.JiaFaLao(4), "NORMALTRAVEL");
    public static JinxServiceFactory Services => JinxServiceFactory.SharedJinxServiceFactory();
    public static int Coins => Services.GetHuoBiDataService().GetCoinCount();

    public static void NoException(TestGame.HomeSession home)
    {
        EngineLoop.RunUntil(() => !MyButton.isFreeze, 600);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The HeiDong gacha from the home's HeiDong button, open once the character has reached level 2: the first visit's
// guide gives the 1800 coins of a guided ten-draw (180 a draw), whose first avatar is owned and whose duplicates turn into
// exchange coins (10 each). Then the rules of a draw: a ten-draw holds an S or better, no fifty draws go without an SS.
public class HeiDongGachaTests
{
    [Fact]
    public void TheHomeButtonOpensHeiDongWhoseGuideGivesTheCoinsOfAGuidedTenDraw()
    {
        using var home = TestGame.Home();
        HomePlayer.Services.GetJinxRoleService().SetCharacterExpNew("c000", 100);   // a run's experience: level 2
        PageWiring.Tap(HomePlayer.Home, "ShowHeiDongShop");
        HomePlayer.Shown<HeiDongEventManager>();
        TestGame.TakeRewards();   // the guide's coins
        Assert.Equal("1800" + UserId, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount()));

        HomePlayer.Click(HomePlayer.Shown<HeiDongChouJiangManager>(), "OnClickGuide");   // the guided ten-draw
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<HeiDongShowTenJiangLiManager>() != null, 600));
        Assert.Equal("0" + UserId, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount()));
        Assert.True(HomePlayer.Services.GetUserIconDataService().GetUserIconIsOwn("a528"));
        Assert.Equal("90" + UserId, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongExchangeCoinCount()));
        HomePlayer.Click(PageWiring.Get<HeiDongKaiJiangManager>(HomePlayer.Shown<HeiDongEventManager>(), "KaiJiangManager"), "ClickCloseBtn");   // the show's back button
        HomePlayer.Click(HomePlayer.Shown<HeiDongChouJiangManager>(), "OnClickTen");   // no coins left: the paid packs
        var popup = HomePlayer.Shown<HeiDongPopupCuXiaoManager>();
        Assert.True(TestGame.Wait(() => popup.gameObject.activeInHierarchy));
        var packs = popup.GetComponentsInChildren<HeiDongCuXiaoItemUIViewModel>();
        Assert.Equal(2, packs.Length);
        HomePlayer.Click(packs[0], "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        StandInStore.Approve("EVENT_ADDITION_EQUIP_3");
        HomePlayer.Click(packs[0], "ClickBuyButton");
        TestGame.TakeRewards();
        Assert.Equal("200" + UserId, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount()));   // the first buy's double
        HomePlayer.Click(HomePlayer.Shown<HeiDongEventManager>(), "CloseEvent");
        EngineLoop.Frames(5);
        TheRun.Start();   // home unloads for a run
        HomePlayer.NoException(home);
    }

    // A ten-draw tapped on the page (the guided draw's button or the ten-draw button): the ten rewards its show holds.
    static List<HeiDongKaiJiangRewardData> Draw(string button)
    {
        var kaiJiang = PageWiring.Get<HeiDongKaiJiangManager>(HomePlayer.Shown<HeiDongEventManager>(), "KaiJiangManager");
        var show = PageWiring.Get<HeiDongShowTenJiangLiManager>(PageWiring.Get<HeiDongNormalKaiJiangManager>(kaiJiang, "NormalKaiJiangManager"), "TenJiangLiManager");
        List<HeiDongKaiJiangRewardData> Shown() =>
            PageWiring.Get<List<HeiDongKaiJiangItemManager>>(show, "TenJiangLiList")?.ConvertAll(item => PageWiring.Get<HeiDongKaiJiangRewardData>(item, "CurData"));
        var before = Shown();
        HomePlayer.Click(HomePlayer.Shown<HeiDongChouJiangManager>(), button);
        List<HeiDongKaiJiangRewardData> drawn = null;
        Assert.True(EngineLoop.RunUntil(() => (drawn = Shown()) != null && drawn.Count == 10 && drawn.TrueForAll(r => r != null && before?.Contains(r) != true), 600));
        Assert.True(EngineLoop.RunUntil(() => show.gameObject.activeInHierarchy, 600));   // the black hole's clip over, the show
        HomePlayer.Click(kaiJiang, "ClickCloseBtn");   // the show's back button: the draw page again
        return drawn;
    }

    static string UserId => HomePlayer.Services.GetJinxUserInfoService().GetJinxUserId();   // the start's

    [Fact]
    public void TenDrawsCostTheirCoinsHoldAnSOrBetterAndFiftyDrawsHoldAnSS()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");
        HeiDongDataManager heiDong = HomePlayer.Services.GetHeiDongDataManager();
        HomePlayer.Services.GetJinxRoleService().SetCharacterExpNew("c000", 100);   // a run's experience: level 2
        heiDong.AddHeiDongHuoBi(FaLaoHuHang.JiaFaLao("CJHeiDongBi"), FaLaoHuHang.JiaFaLao("9000" + UserId), "test", "test");
        PageWiring.Tap(HomePlayer.Home, "ShowHeiDongShop");
        HomePlayer.Shown<HeiDongEventManager>();
        TestGame.TakeRewards();   // the guide's coins: 10800 in all, six ten-draws
        int gold = HomePlayer.Coins;

        bool gotSS = false;
        int drawnGold = 0, exchangeCoins = 0;
        for (int i = 0; i < 6; i++)
        {
            var rewards = Draw(i == 0 ? "OnClickGuide" : "OnClickTen");
            HeiDongRewardLevel best = rewards.Min(r => r.Level);
            Assert.True(best <= HeiDongRewardLevel.S);
            gotSS |= best == HeiDongRewardLevel.SS;
            foreach (var reward in rewards)
            {
                if (reward.ChangeReward != null) exchangeCoins += reward.ChangeReward.rewardCount;   // an owned item
                else if (reward.rewardType == "q000") drawnGold += reward.rewardCount;
            }
        }
        Assert.True(gotSS);
        Assert.Equal("0" + UserId, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount()));
        HomePlayer.Click(HomePlayer.Shown<HeiDongChouJiangManager>(), "OnClickTen");   // no coins left: the paid packs
        Assert.True(TestGame.Wait(() => HomePlayer.Shown<HeiDongPopupCuXiaoManager>().gameObject.activeInHierarchy));
        Assert.Equal(gold + drawnGold, HomePlayer.Coins);
        Assert.Equal(exchangeCoins, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongExchangeCoinCount()).Replace(UserId, "").Parse());
        EventTest.LetSavesEnd();
        HomePlayer.NoException(home);
    }

    // Coins spent, the market's black-hole promotion (FuPin) sells 100 more with money: none unpaid.
    [Fact]
    public void TheMarketsBlackHolePromotionSellsCoinsOnlyPaid()
    {
        using var home = TestGame.Home();
        Func<string> coins = () => FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount()).Replace(UserId, "");
        Assert.Equal("0", coins());
        HomePlayer.Home.HomeToMarket();
        var promotion = HomePlayer.Shown<HeiDongFuPinCuXiaoItemUIViewModel>();
        PageWiring.Tap(promotion, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal("0", coins());

        StandInStore.Approve("EVENT_ADDITION_EQUIP_3");
        PageWiring.Tap(promotion, "ClickBuyButton");
        TestGame.TakeRewards();
        Assert.Equal("100", coins());
        HomePlayer.NoException(home);
    }
}

// The daily sign-in, the home's sign-in button's calendar (##FengMoQianDao): today's prize once a server day,
// the next day's after the server's day has moved on, none past the calendar's last day. Then the seven-day mode's rules: the first run registers one claim
// a day, today's claim counts once; the prizes are the current group's week.
public class DailySignInTests
{
    [Fact]
    public void TheHomeSignInButtonsCalendarGivesTodaysPrizeOnceAServerDay()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");
        int coins = HomePlayer.Coins;
        PageWiring.Tap(HomePlayer.Home, "ShowSignIn");
        var calendar = HomePlayer.Shown<SSQDWindowUIViewMode>();
        HomePlayer.Click(calendar, "ClickSign");
        TestGame.TakeRewards();
        Assert.Equal(coins + 100, HomePlayer.Coins);
        HomePlayer.Click(calendar, "ClickSign");   // signed today
        EngineLoop.Frames(30);
        Assert.Null(Object.FindObjectOfType<ChestPlayingUIController>());
        HomePlayer.Click(calendar, "CloseWindow");
        EngineLoop.Frames(2);

        EventTest.ServerTime("2000-01-02 08:00:00");   // the server's next day
        PageWiring.Tap(HomePlayer.Home, "ShowSignIn");
        calendar = HomePlayer.Shown<SSQDWindowUIViewMode>();
        HomePlayer.Click(calendar, "ClickSign");
        TestGame.TakeRewards();
        Assert.Equal(coins + 200, HomePlayer.Coins);
        HomePlayer.Click(calendar, "CloseWindow");
        EngineLoop.Frames(2);

        EventTest.ServerTime("2000-01-03 12:00:00");   // past the calendar's last day (its table holds two)
        PageWiring.Tap(HomePlayer.Home, "ShowSignIn");
        EngineLoop.Frames(30);
        if (Object.FindObjectOfType<SSQDWindowUIViewMode>() is { } last) HomePlayer.Click(last, "ClickSign");
        EngineLoop.Frames(30);
        Assert.Null(Object.FindObjectOfType<ChestPlayingUIController>());
        Assert.Equal(coins + 200, HomePlayer.Coins);
        HomePlayer.NoException(home);
    }

    [Fact]
    public void TodaysClaimCountsOnceAndASecondClaimTheSameDayIsRefused()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        EngineLoop.RunFor(0.5f);   // the user service's first-run check registers the daily claim
        JinxSignInService signIn = factory.GetJinxSignInService();
        Assert.True(signIn.GetSevenDaysModeTodayIsCanSignIn());
        Assert.Equal(1, signIn.GetSevenDaysModeSignInTotalDays());
        signIn.SetSevenDaysModeSignIn();
        Assert.Equal(2, signIn.GetSevenDaysModeSignInTotalDays());
        Assert.False(signIn.GetSevenDaysModeTodayIsCanSignIn());
        signIn.SetSevenDaysModeSignIn();
        Assert.Equal(2, signIn.GetSevenDaysModeSignInTotalDays());
    }

    // The seven-day prize list is the current group's week of SignInList; the next group is the next week, four in turn.
    [Fact]
    public void TheSevenDayPrizesAreTheCurrentGroupsWeekOfTheTable()
    {
        var signIn = (JinxSignInServiceImpl)EventTest.Start("2000-01-01 12:00:00").GetJinxSignInService();
        EngineLoop.RunFor(0.5f);   // the first-run check registers the daily claim
        int[] Week() => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(signIn.GetCurrentSevenDaysModeSignPrize(), prize => prize.count));
        Assert.Equal(new[] { 100, 200, 300, 400, 500, 600, 700 }, Week());
        signIn.ChangeSevenDaysModePrizeGroup();
        Assert.Equal(new[] { 800, 900, 1000, 1100, 1200, 1300, 1400 }, Week());
        for (int i = 0; i < 3; i++) signIn.ChangeSevenDaysModePrizeGroup();
        Assert.Equal(100, Week()[0]);   // after the fourth week, the first again
    }
}

// The special calendars: the equipment sign-in and the holiday sign-in (the home's entries) and the ad-ticket
// sign-in give today's prize; the free sign-in pays today's prize once.
public class SpecialSignInTests
{
    [Fact]
    public void TheEquipmentHolidayAndAdTicketCalendarsGiveTodaysPrize()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");   // inside the equipment and the holiday sign-ins' days
        int coins = HomePlayer.Coins;
        PageWiring.Tap(HomePlayer.Home, "ShowEquipSign");
        HomePlayer.Click(HomePlayer.Shown<EquipQDWindowUIViewMode>(), "ClickSign");
        TestGame.TakeRewards();
        Assert.Equal(coins + 100, HomePlayer.Coins);

        PageWiring.Tap(HomePlayer.Home, "ShowHolidaySign");
        HomePlayer.Click(HomePlayer.Shown<HolidaySignWindowUIViewModel>(), "ClickNormalSign");
        TestGame.TakeRewards();
        Assert.Equal(coins + 200, HomePlayer.Coins);

        HomePlayer.Click(PageWiring.Get<HomeShouNaControlModel>(HomePlayer.Home, "ShouNaControl"), "ShowNewbieAdCoinWindow");   // the home's ad-coin button
        HomePlayer.Click(HomePlayer.Shown<AdCoinQianDaoManager>(), "ClickGetButton");
        TestGame.TakeRewards();
        Assert.Equal(3, HomePlayer.Services.GetGameStatisticsService().GetOwnGuangGaoBiCount());
        HomePlayer.NoException(home);
    }

    // The free sign-in (the home's ShowFreeQianDao, PrimitiveObjects/BigEvent/2022YR/AweiQianDao): today's button pays
    // today's prize once; signed, the day shows as done and its buttons are gone.
    [Fact]
    public void TheFreeSignInPaysTodaysPrizeOnce()
    {
        using var home = TestGame.Home();
        int coins = HomePlayer.Coins;
        PageWiring.Tap(HomePlayer.Home, "ShowFreeQianDao");
        var day = HomePlayer.Shown<FreeQianDaoItemUIViewModel>();
        MyButton today = day.transform.Find("Gobj_WeiQianDao/Gobj_TodayQianDao").GetComponent<MyButton>();
        Assert.False(day.transform.Find("Gobj_WeiQianDao/Gobj_BuQiadao").gameObject.activeSelf);
        HomePlayer.Tap(today);
        TestGame.TakeRewards();
        Assert.Equal(coins + 100, HomePlayer.Coins);
        Assert.True(TestGame.Wait(() => day.gameObject.activeInHierarchy));
        Assert.True(day.transform.Find("Gobj_YiQianDao").gameObject.activeInHierarchy);
        Assert.False(today.gameObject.activeInHierarchy);   // nothing left to tap today
        HomePlayer.NoException(home);
    }

    // The 30-day sign-in's preview (the e51 outfit and hair h00_84) and a guide's dialog (its speaker's hair h100_4, the
    // hair h00_100) find their hairs in the hair table: no missing hair is logged.
    [Fact]
    public void TheSignInPreviewAndAGuidesDialogLogNoMissingHair()
    {
        List<string> missing = JobHome.Logged((message, type) => message.StartsWith("没有配置发型"), () =>
        {
            using var home = TestGame.Home();
            PageWiring.Tap(HomePlayer.Home, "ShowSignIn");
            HomePlayer.Shown<SSQDYuLanWindow>();
            EngineLoop.Frames(30);
            HomePlayer.Click(HomePlayer.Shown<SSQDWindowUIViewMode>(), "CloseWindow");
            PageWiring.Tap(Object.FindObjectOfType<HomeUIJump>(), "HomeToEvent");
            NewbieGuideTests.Talk("EventMode_StartGuide");
            HomePlayer.NoException(home);
        });
        Assert.Empty(missing);
    }
}

// Free coins: the home's free-coin window gives its coins (the base price) and starts the wait for the next; six
// a day, the first at once, then one five minutes and four ten minutes after the previous claim; a new server day starts
// the count again.
public class FreeCoinTests
{
    [Fact]
    public void TheFreeCoinWindowGivesItsCoinsAndTheNextComesFiveMinutesLater()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");
        int coins = HomePlayer.Coins;
        HomePlayer.Home.ShowFreeCoinWindow(false);
        HomePlayer.Click(HomePlayer.Shown<FreeCoinWindowViewModel>(), "ClickNomalGetIT");
        TestGame.TakeRewards();
        Assert.Equal(coins + 170, HomePlayer.Coins);   // the base price, 100, and 10 for each of the starter weapon, outfit and hair owned
        AdvertisingCollectionServiceImpl ads = HomePlayer.Services.GetAdvertisingCollectionService();
        Assert.Equal(5, ads.GetWatchADGetItemTimesByDailyADType(DailyADType.FreeCoin));
        DateTime now = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2();
        Assert.InRange((new DateTime(ads.GetNextFreeCoinDateTime) - now).TotalSeconds, 295, 301);
        HomePlayer.NoException(home);
    }

    // The window as the home's free-coin guide opens it: its guide rings the guide's get button; the guide's coins taken,
    // the free-coin guide (10200) and the window's guide are over.
    [Fact]
    public void TheFreeCoinGuidesWindowRingsItsGetButtonAndItsCoinsEndTheGuide()
    {
        using var home = TestGame.Home();
        HomePlayer.Home.ShowFreeCoinWindow(true);
        var window = HomePlayer.Shown<FreeCoinWindowViewModel>();
        var view = window.GetComponent<JinXInferface.FreeCoinWindowView>();
        Assert.True(PageWiring.Get<GameObject>(view, "gobjGuideGetbotton").activeSelf);
        Assert.True(PageWiring.Get<GameObject>(view, "gobjGuideGetbottonQuanQuan").activeSelf);
        HomePlayer.Click(window, "ClickGuideWacth");
        TestGame.TakeRewards();
        Assert.True(HomePlayer.Services.GetNewbieGuideService().IsGuideOccured(NewbieGuideService.UNLOCK_FREECOIN_GET));
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.Freecoin));
        HomePlayer.NoException(home);
    }

    [Fact]
    public void SixFreeCoinsADayEachAfterItsWaitAndANewDayStartsAgain()
    {
        AdvertisingCollectionServiceImpl ads = EventTest.Start("2000-01-01 12:00:00").GetAdvertisingCollectionService();
        Assert.True(ads.GetFreeCoinIsAfterLastDay());   // the home button's first look today
        Assert.False(ads.GetFreeCoinIsAfterLastDay());
        Assert.Equal(6, ads.GetWatchADGetItemTimesByDailyADType(DailyADType.FreeCoin));

        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        ads.AddNumFreeCoin();   // a claim, as the window's GetFreeCoin
        Assert.InRange((new DateTime(ads.GetNextFreeCoinDateTime) - now).TotalSeconds, 299, 301);
        for (int i = 0; i < 5; i++) ads.AddNumFreeCoin();
        Assert.Equal(0, ads.GetWatchADGetItemTimesByDailyADType(DailyADType.FreeCoin));
        Assert.Equal(-1L, ads.GetNextFreeCoinDateTime);   // no more today

        EventTest.ServerTime("2000-01-02 08:00:00");
        Assert.True(ads.GetFreeCoinIsAfterLastDay());
        Assert.Equal(6, ads.GetWatchADGetItemTimesByDailyADType(DailyADType.FreeCoin));
    }
}

// The server's time runs the countdowns: the home's entry of the current event counts down to its close.
public class ServerTimeCountdownTests
{
    [Fact]
    public void TheHomesEventEntryCountsDownToTheEventsCloseByTheServersTime()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:10:00");   // GongChang closes 2000-01-02 00:00
        HomePlayer.HasTravelled();
        PageWiring.Tap(HomePlayer.Home, "ShowSignIn");
        HomePlayer.Click(HomePlayer.Shown<SSQDWindowUIViewMode>(), "CloseWindow");   // back home, the entries refresh
        EngineLoop.RunFor(1.5f);
        var entries = PageWiring.Get<JinxHomeUIHolidayBtnUI>(PageWiring.Get<JinxHomeUiRightBtn>(HomePlayer.Home, "m_jinxHomeUiRightBtn"), "GobjHoliday");
        var countdown = PageWiring.Get<DaoJishiTool>(PageWiring.Get<HolidayRuKouBtn>(entries, "CurEventButton"), "daoJiShi");
        Assert.InRange(TimeSpan.Parse(PageWiring.Get<UILabel>(countdown, "LabLeftTime").text), TimeSpan.Parse("11:49:50"), TimeSpan.Parse("11:50:00"));
        HomePlayer.NoException(home);
    }
}

// The activity framework: the home's entries open the current (GongChang) and the previous (XunBao) event inside
// their dates and say an event is closed after; the current event starts for the player inside its dates, ends after
// its days and its exchange some days later.
public class HuoDongFrameworkTests
{
    [Fact]
    public void TheHomesEntriesOpenTheEventsInsideTheirDatesAndSayTheyAreClosedAfter()
    {
        using var home = TestGame.Home();   // today: the events of January 2000 are over
        PageWiring.Tap(HomePlayer.Home, "ShowCurHuoDong");
        EngineLoop.Frames(30);
        Assert.Null(Object.FindObjectOfType<GongChangManager>());
        GameObject tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner");
        Assert.Equal("WeaponUnlock_WeaponButton_HolidayEventClosed", tip.transform.GetChild(0).GetComponent<UILabel>().text);

        EventTest.ServerTime("2000-01-01 12:00:00");
        HomePlayer.HasTravelled();
        PageWiring.Tap(HomePlayer.Home, "ShowCurHuoDong");
        HomePlayer.Click(HomePlayer.Shown<GongChangManager>(), "ShowSaleWindow");   // and its sale tab
        EngineLoop.Frames(5);
        HomePlayer.Click(HomePlayer.Shown<GongChangManager>(), "CloseWindow");
        PageWiring.Tap(HomePlayer.Home, "ShowLastHuoDong");
        HomePlayer.Click(HomePlayer.Shown<XunBaoEventManager>(), "CloseWindow");
        HomePlayer.NoException(home);
    }

    [Fact]
    public void TheCurrentEventStartsForThePlayerInsideItsDatesAndEndsAfterItsDays()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        TestGame.LoadFontHolder();
        HuoDongService huoDong = factory.GetHuoDongService();
        IHuoDongHomeRuKou entry = factory.GetCurHuoDongRuKouService();
        Assert.True(huoDong.CanActiveEvent(false));
        Assert.True(huoDong.IsActiveEvent(false));
        Assert.Equal(new DateTime(2000, 1, 2), entry.GetRuKouEndTime());   // the player's start + one day
        Assert.False(huoDong.IsRealEnd(false));

        EventTest.ServerTime("2000-01-02 12:00:00");
        Assert.False(huoDong.CanActiveEvent(false));
        Assert.True(factory.GetCurGongChangHuodong().IsEndBattle());
        Assert.False(huoDong.IsRealEnd(false));   // the exchange stays open four days more
        EventTest.ServerTime("2000-01-06 00:00:00");
        Assert.True(huoDong.IsRealEnd(false));
        Assert.True(huoDong.IsRealEnd(true));   // the previous event, never joined, is over
    }
}

// The JXDG event's idle battle pays its income into the coins that upgrade the attacks. (No home entry opens JXDG
// in this build: the service factory names GongChang and XunBao the current and previous events.)
public class JXDGEventTests
{
    [Fact]
    public void IdleBattleKillsABossAMinuteAndItsIncomeBuysAnAttackLevel()
    {
        JXDGDataLoginManager jxdg = EventTest.Start("2000-01-01 12:00:00").GetJXDGDataLoginManager();
        Assert.True(jxdg.IsActiveEvent());
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(jxdg.GetCurGuaJiCount()));
        jxdg.RefreshLiXianShouYi();

        EventTest.ServerTime("2000-01-01 12:10:30");
        Assert.Equal(10, jxdg.RefreshLiXianShouYi());   // a hit a second, a boss of 600 HP a minute, 10 coins each
        Assert.Equal(100, FaLaoHuHang.JieFaLaoZheng(jxdg.GetCurGuaJiCount()));
        jxdg.ClearGuaJiShouYiJiaSJbi();
        Assert.Equal(100, FaLaoHuHang.JieFaLaoZheng(jxdg.GetSJBiCount()));

        string atk = FaLaoHuHang.JiaFaLao(ShuXingType.ATK.ToString());
        Assert.True(jxdg.ShuXingLevelUp(atk, "test", "test"));
        Assert.Equal(20, FaLaoHuHang.JieFaLaoZheng(jxdg.GetCurShuXingLevelDataByType(atk).NowLevelValue));
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(jxdg.GetSJBiCount()));
        string poJia = FaLaoHuHang.JiaFaLao(ShuXingType.PoJia.ToString());
        Assert.False(jxdg.ShuXingLevelUp(poJia, "test", "test"));   // no coins left
        Assert.Equal(10, FaLaoHuHang.JieFaLaoZheng(jxdg.GetCurShuXingLevelDataByType(poJia).NowLevelValue));
    }
}

// The XunBao event from the home's previous-event entry, its manager made by the program's start (the event's
// dates long past; the server's clock then goes inside them): the hunt page's cat fishes on its clip's events, a catch costing
// stamina lands in the warehouse after its interval, the warehouse's fish sell for black-cat coins once the sale's effect
// ends, a thousand of which make a white-cat coin that pays for the exchange.
public class XunBaoEventTests
{
    [Fact]
    public void TheHuntPagesCatchSellsForCoinsThatPayForTheExchange()
    {
        using var home = TestGame.Home();
        XunBaoDataManager xunBao = HomePlayer.Services.GetXunBaoDataManager();
        Assert.False(xunBao.IsActiveEvent());
        EventTest.ServerTime("2000-01-01 12:00:00");
        HomePlayer.HasTravelled();
        PageWiring.Tap(HomePlayer.Home, "ShowLastHuoDong");
        var page = HomePlayer.Shown<XunBaoEventManager>();
        string fish = xunBao.GetYuConfigs()[0].YuId;
        EngineLoop.RunFor(4.5f);   // the cat's clip: the catch at 4 s
        Assert.Equal("0", XunBaoDataService.GetCurTiLi().JieFaLaoZi());   // the stamina is spent
        EventTest.ServerTime("2000-01-01 12:00:10");   // past the catch's interval
        EngineLoop.RunFor(4f);   // and it lands at 7.9 s
        Assert.Equal(1, xunBao.GetCangKuYuCount(fish).JieFaLaoZheng());

        HomePlayer.Click(HomePlayer.Shown<XunBaoCangKuItemUIViewModel>(), "OnClickItem");   // sell
        EngineLoop.RunFor(1.5f);
        Assert.Equal((0, 1000L), (xunBao.GetCangKuYuCount(fish).JieFaLaoZheng(), xunBao.GetHeiMaoBiCount()));
        HomePlayer.Click(page, "ShowHeiXiBaiWindow");
        HomePlayer.Click(HomePlayer.Shown<XunBaoHeiXiBaiWindow>(), "ClickChangeBaiMaoBi");
        TestGame.TakeRewards();
        Assert.Equal(0, xunBao.GetHeiMaoBiCount());

        int coins = HomePlayer.Coins;
        HomePlayer.Click(page, "ClickDuiHuanYeQian");
        var exchange = HomePlayer.Shown<XunBaoDuiHuanItemUIViewModel>();
        HomePlayer.Click(exchange, "ClickDuiHuanGetReward");
        TestGame.TakeRewards();
        Assert.Equal(coins + 100, HomePlayer.Coins);
        Assert.Null(xunBao.DuiHuanItem(xunBao.GetCurDuiHuanConfigs().First.Value));   // the white-cat coin is spent
        HomePlayer.Click(page, "CloseWindow");
        HomePlayer.NoException(home);
    }
}

// The WuSuoPu event (no home entry opens it in this build, as for JXDG): each tap gives a chip per unlocked role, each chip pays the output skill's coins into a
// warehouse of fixed size; coins and energy, a hundred each, trade for an exchange coin.
public class WuSuoPuEventTests
{
    [Fact]
    public void ChipsFillTheWarehouseUpToItsSizeAndCoinsWithEnergyTradeForAnExchangeCoin()
    {
        WuSuoPuDataManager wuSuoPu = EventTest.Start("2000-01-01 12:00:00").GetWuSuoPuDataManager();
        Assert.True(wuSuoPu.IsActiveEvent());
        wuSuoPu.JinRuHuoDong();
        int got = -1;
        Action<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>, int, bool> onCoin = (_, coins, _) => got = coins;

        EventTest.ServerTime("2000-01-01 12:00:02");
        wuSuoPu.ShiQuXinPian(wuSuoPu.StartOnceGuaJi(), onCoin);
        Assert.Equal(0, got);   // a new player's warehouse starts full (200)

        wuSuoPu.RefreshGuaJiBiCount();
        int traded = -1;
        wuSuoPu.ChangeDuiHuanBi((_, _, count) => traded = count);
        Assert.Equal(1, traded);   // 200 coins, but energy for one trade only

        EventTest.ServerTime("2000-01-01 12:00:04");
        wuSuoPu.ShiQuXinPian(wuSuoPu.StartOnceGuaJi(), onCoin);
        Assert.Equal(100, got);   // two roles, one chip each, 50 coins a chip
        EventTest.ServerTime("2000-01-01 12:00:06");
        wuSuoPu.ShiQuXinPian(wuSuoPu.StartOnceGuaJi(), onCoin);
        Assert.Equal(0, got);
        wuSuoPu.ChangeDuiHuanBi((_, _, count) => traded = count);
        Assert.Equal(0, traded);   // no energy left
    }
}

// The GongChang (factory) event from the home's current-event entry: the page's first step collects the full
// pool into an exchange coin and the guide gives its building coins; the exchange tab's prize takes the coin once. The
// guide's last steps level up the battle building for its cost once its ten minutes have passed; then the guide has
// ended and the next collect gives no more building coins. The factory fills its pool up to the container's size while
// the player's days of the event run, and makes nothing once they are over.
public class GongChangEventTests
{
    static int Count(string encrypted) => FaLaoHuHang.JieFaLaoZheng(encrypted);

    [Fact]
    public void TheGuidesCoinsComeOnceItsBattleBuildingLevelEndsItAndTheExchangeCoinBuysItsPrizeOnce()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");
        HomePlayer.HasTravelled();
        PageWiring.Tap(HomePlayer.Home, "ShowCurHuoDong");
        var page = HomePlayer.Shown<GongChangManager>();
        GongChangHDDataService gongChang = HomePlayer.Services.GetCurGongChangHuodong();
        Assert.Equal(100, Count(gongChang.GetWaitGetDuiHuanCoin()));   // the pool starts full
        var production = HomePlayer.Shown<GongChangShengChanManager>();
        HomePlayer.Click(production, "ClickGetWaitCoinBth");
        Assert.Equal(1, Count(gongChang.GetDuiHuanCoin()));   // 100 of the pool and 100 power
        Assert.Equal((3000, 1000), (Count(gongChang.GetGongChangBattleBi()), Count(gongChang.GetGongChangShiJianCoi())));   // the guide's

        HomePlayer.Click(page, "ShowDuiHuanPage");
        var prize = HomePlayer.Shown<GongChangeDuiHuanItemUIViewModel>();
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.GongChangDuiHuan));   // the exchange page's guide, shown
        int coins = HomePlayer.Coins;
        HomePlayer.Click(prize, "ClickDuiHuan");
        TestGame.TakeRewards();
        Assert.Equal((0, coins + 100), (Count(gongChang.GetDuiHuanCoin()), HomePlayer.Coins));
        HomePlayer.Click(prize, "ClickDuiHuan");   // no coin left
        Assert.Equal(coins + 100, HomePlayer.Coins);

        HomePlayer.Click(page, "ShowGongChangHomePage");
        var battle = HomePlayer.Shown<GongChangBattleJianZhuLVUpItemViewModel>();   // the guide's step: the daily cap's building
        HomePlayer.Click(battle, "ClickLevelUp");
        Assert.Equal(2900, Count(gongChang.GetGongChangBattleBi()));
        EventTest.ServerTime("2000-01-01 12:10:30");   // its ten minutes are over
        EngineLoop.Frames(10);
        HomePlayer.Click(battle, "ClickCompleteLvUp");
        Assert.Equal(2, Count(gongChang.GetJianZhuLevel(JianZhuType.Battle)));
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(gongChang.GetXiaoBaiModule()));   // the guide has ended

        HomePlayer.Click(production, "ClickGetWaitCoinBth");   // the pool, full again
        Assert.Equal(1, Count(gongChang.GetDuiHuanCoin()));
        Assert.Equal((2900, 1000), (Count(gongChang.GetGongChangBattleBi()), Count(gongChang.GetGongChangShiJianCoi())));
        HomePlayer.Click(page, "ShowSaleWindow");
        EngineLoop.Frames(5);
        HomePlayer.Click(page, "CloseWindow");
        HomePlayer.NoException(home);
    }

    // The sale page's daily sale (its row: 100 of each of the event's two coins) is bought with money: unpaid, nothing.
    [Fact]
    public void TheDailySaleGivesItsTwoCoinsOnlyPaid()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");
        HomePlayer.HasTravelled();
        PageWiring.Tap(HomePlayer.Home, "ShowCurHuoDong");
        GongChangHDDataService gongChang = HomePlayer.Services.GetCurGongChangHuodong();
        HomePlayer.Click(HomePlayer.Shown<GongChangManager>(), "ShowSaleWindow");
        var daily = HomePlayer.Shown<GCDailySaleUIViewModel>();
        int battle = Count(gongChang.GetGongChangBattleBi()), time = Count(gongChang.GetGongChangShiJianCoi());
        HomePlayer.Click(daily, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));

        StandInStore.Approve("EVENT_ADDITION_EQUIP_3");
        HomePlayer.Click(daily, "ClickBuyButton");
        TestGame.TakeRewards();
        Assert.Equal((battle + 100, time + 100), (Count(gongChang.GetGongChangBattleBi()), Count(gongChang.GetGongChangShiJianCoi())));
        HomePlayer.NoException(home);
    }

    // The sale page's fund takes its 80000 exchange coins and pays its return (80000 and 40000 more) on the reward page, once.
    [Fact]
    public void TheFundTakesItsCostAndPaysItsReturnOnTheRewardPageOnce()
    {
        using var home = TestGame.Home();
        EventTest.ServerTime("2000-01-01 12:00:00");
        HomePlayer.HasTravelled();
        PageWiring.Tap(HomePlayer.Home, "ShowCurHuoDong");
        GongChangHDDataService gongChang = HomePlayer.Services.GetCurGongChangHuodong();
        HomePlayer.Services.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "GongChangDuiHuanBi", rewardCount = 80000 }, true, "Test", "Start");
        int coins = Count(gongChang.GetDuiHuanCoin());
        HomePlayer.Click(HomePlayer.Shown<GongChangManager>(), "ShowSaleWindow");
        var fund = HomePlayer.Shown<TouZiUIViewModel>();
        HomePlayer.Click(fund, "OnClickTouZiButton");
        TestGame.TakeRewards();
        Assert.Equal(coins + 40000, Count(gongChang.GetDuiHuanCoin()));
        HomePlayer.Click(fund, "OnClickTouZiButton");   // bought: not again
        EngineLoop.Frames(10);
        Assert.Equal(coins + 40000, Count(gongChang.GetDuiHuanCoin()));
        HomePlayer.NoException(home);
    }

    [Fact]
    public void TheFactoryFillsItsPoolUpToTheContainerSizeWhileTheEventRunsAndMakesNothingAfter()
    {
        GongChangHDDataService gongChang = EventTest.Start("2000-01-01 12:00:00").GetCurGongChangHuodong();
        Assert.True(gongChang.IsActiveEvent());
        Assert.Equal(100, Count(gongChang.GetWaitGetDuiHuanCoin()));   // the pool starts full
        gongChang.ClearGongChangWaitGetDuiHuanCoin();
        gongChang.RefreshStartShengChanTimes(true);

        EventTest.ServerTime("2000-01-01 12:03:30");   // a product of 5 every 60 ms, for minutes
        gongChang.RefreshStartShengChanTimesAndJiBI();
        Assert.Equal(100, Count(gongChang.GetWaitGetDuiHuanCoin()));

        gongChang.ClearGongChangWaitGetDuiHuanCoin();
        EventTest.ServerTime("2000-01-02 00:30:00");   // the player's one day is over
        gongChang.RefreshStartShengChanTimesAndJiBI();
        Assert.Equal(0, Count(gongChang.GetWaitGetDuiHuanCoin()));
    }
}
