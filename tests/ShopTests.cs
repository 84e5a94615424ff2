using System;
using System.Linq;
using PreviewLabs;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

// The shops, each opened as the player opens it: from the program's start (TestGame.Home) through the home
// page's handler, the window through its placeholder, then its buttons. Buying with the game's own currencies (coins,
// diamonds, points) takes the price and gives the item; anything bought with money goes through the store, which answers
// unpaid unless the test approves the purchase; what is bought comes out of the reward page into the player's data.

// The market's function items, bought with coins, diamonds or money.
public class MarketTests
{
    [Fact]
    public void TheMarketFromHomeShowsTheTipOfWhatThePlayerCannotPayForAndTakesNothing()
    {
        using var home = TestGame.Home();
        var huoBi = Shop.Factory.GetHuoBiDataService();
        int coins = huoBi.GetCoinCount(), diamonds = huoBi.GetDiamondCount();
        Assert.True(coins < 2000 && diamonds < 100);

        Shop.HomePage.HomeToMarket();
        Shop.Opened<JinxMarketSale>();
        Shop.Item("Event_GoldenTicks_GOODS_2").Onclick();   // 2000 coins
        Assert.Equal(Shop.Language("JinxCommonPopup_NeedMoreeGold_Tips"), Shop.Tip);
        Shop.Item("CHANGE_GENDER_GOODS").Onclick();   // 100 diamonds
        Assert.Equal(Shop.Language("JinxCommonPopup_SimplePopup_NeedMoreGems"), Shop.Tip);
        Shop.Item("Infinite_Power").Onclick();   // money: no points, so the store, which answers unpaid
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));

        Assert.Equal((coins, diamonds), (huoBi.GetCoinCount(), huoBi.GetDiamondCount()));
        Assert.False(Shop.Factory.GetJinxRoleService().GetDefaultCharacter().isInfinitePower);
        Shop.NoException(home);
    }

    // The golden ticket's row (2000 coins, one ticket) and the gender card's (100 diamonds), whose window then changes the gender.
    [Fact]
    public void TheGoldenTicketIsBoughtWithCoinsAndTheGenderCardWithDiamondsOpensTheGenderWindow()
    {
        using var home = TestGame.Home();
        var huoBi = Shop.Factory.GetHuoBiDataService();
        var user = Shop.Factory.GetJinxUserInfoService();
        var rewards = Shop.Factory.GetJinxRewardService();
        rewards.CollectRewardPure(new JinxReward { rewardType = "q000", rewardCount = 2000 }, true, "Test", "Start");
        rewards.CollectRewardPure(new JinxReward { rewardType = "q001", rewardCount = 100 }, true, "Test", "Start");
        int coins = huoBi.GetCoinCount(), diamonds = huoBi.GetDiamondCount(), tickets = user.GetEventGoldTicksCount();

        Shop.HomePage.HomeToMarket();
        Shop.Opened<JinxMarketSale>();
        Shop.Item("Event_GoldenTicks_GOODS_2").Onclick();
        Shop.TakeRewards();
        Assert.Equal((coins - 2000, tickets + 1), (huoBi.GetCoinCount(), user.GetEventGoldTicksCount()));

        Shop.Item("CHANGE_GENDER_GOODS").Onclick();
        Shop.TakeRewards();
        Assert.Equal(diamonds - 100, huoBi.GetDiamondCount());
        var gender = Shop.Opened<SettingJinxGenderPage>();
        PageWiring.Tap(gender, "ChooseFemale");
        PageWiring.Tap(gender, "Confirm");
        Assert.Equal(JinxGender.FEMALE, Shop.Factory.GetGameStatisticsService().GetPlayerGender());
        Assert.False(gender.gameObject.activeSelf);
        Shop.NoException(home);
    }
}

// The home page pushes the gift packs one after another, each on sale for a limited time; its banner sells it.
public class GiftPackTests
{
    [Fact]
    public void APushedPackWhoseSaleIsOverGivesWayToTheNextWhoseBannerSellsItsOutfit()
    {
        using var home = TestGame.Home();
        Shop.Factory.GetNewbieGuideService().BanGuideOccurrence(NewbieGuideService.UNLOCK_WEAPON_UPGRADE);   // the home guide is over: packs are pushed
        JinxLiBaoSaveDataService packs = Shop.Factory.GetJinxLiBaoSaveDataService();
        JinxHomeShowLiBaoData first = packs.GetCurPushLiBaoID();
        Assert.Equal(1, first.LiBaoID);
        PageWiring.Tap(Shop.HomePage, "JinxHomeShow");   // back on the home page: its buttons refresh and show the pack
        Assert.True(EngineLoop.RunUntil(() => packs.GetSaleEndTime(first.MarketSaleID) > 0));
        DateTime end = new DateTime(packs.GetSaleEndTime(first.MarketSaleID));
        EventTest.ServerTime(end.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));   // its sale over a minute ago
        long now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

        Assert.True(EngineLoop.RunUntil(() => packs.GetCurPushLiBaoID()?.LiBaoID == 2));   // the pack button's count-down ends: the next
        Assert.Equal(0, packs.GetSaleEndTime(first.MarketSaleID));
        Assert.InRange(packs.GetSaleEndTime("XinShouMaoZhua") - now, 64800 * TimeSpan.TicksPerSecond, 64801 * TimeSpan.TicksPerSecond);

        PageWiring.Tap(Shop.HomePage, "OnClickLimitLiBaoBtn");
        var banner = Shop.Opened<LiBaoBannerUIViewModel_Equipment>();
        StandInStore.Approve("SALE_XINSHOUMAOZHUA_LimitSale");
        PageWiring.Tap(banner, "ClickBuyButton");
        Shop.TakeRewards();

        Assert.True(Shop.Owns("e67_0"));
        Assert.True(Shop.Factory.GetJinxRoleService().GetMarketSaleisOwn("XinShouMaoZhua"));
        Assert.Null(packs.GetCurPushLiBaoID());   // the last pack: none is pushed any more
        Shop.NoException(home);
    }
}

// The market's bag page: the second visit starts the limited bag offer, five minutes on sale, bought with money only.
public class BagSaleTests
{
    [Fact]
    public void TheSecondVisitToTheBagPageStartsTheFiveMinuteOfferWhosePaidBagsArePanda()
    {
        using var home = TestGame.Home();
        PandaSaleDataManager bags = Shop.Factory.GetPandaSaleDataManager();
        long now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        int points = Shop.Points();

        Shop.HomePage.HomeToMarket();
        YeQianUIView bagTab = Shop.Opened<MarketUiJump>().XiongMaoSaleButton;
        Assert.True(bagTab.gameObject.activeSelf);
        PageWiring.Tap(bagTab, "ClickDo");
        Assert.Null(Shop.Showing<BagLimitSaleManager>());
        PageWiring.Tap(bagTab, "ClickDo");   // the second visit
        Shop.Opened<BagLimitSaleManager>();
        Assert.InRange(bags.GetLimitSaleEndTime().Ticks - now, 5 * TimeSpan.TicksPerMinute, 5 * TimeSpan.TicksPerMinute + TimeSpan.TicksPerSecond);

        var offer = Shop.Opened<BagLimitSaleItemUIViewModel>();
        PageWiring.Tap(offer, "ClickBuyButton");
        EngineLoop.RunFor(1f);   // the store's answer: unpaid
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(bags.GetBagLimitSaleBuyTimes(1)));
        StandInStore.Approve("PANDASALE_LIMIT");
        PageWiring.Tap(offer, "ClickBuyButton");
        Shop.TakeRewards();

        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(bags.GetBagLimitSaleBuyTimes(1)));
        Assert.True(bags.AllLimitSaleIsBuy());
        Assert.Equal(points + 60, Shop.Points());   // and the ten bags, each a part of the panda set (set 16) or its fragments
        Assert.Equal("", SunnyPlayerPrefs.GetString(chestPlayingUIManager.GIVE_REWARD_LIST, ""));
        Shop.NoException(home);
    }

    // The offer counts down on its page and on the bag page's own timer, and closes at its end; the bag page does not open
    // it again before four days, then the next offer counts down and closes the same way.
    [Fact]
    public void TheBagOfferClosesAtTheEndOfItsFiveMinutes()
    {
        using var home = TestGame.Home();
        Shop.HomePage.HomeToMarket();
        YeQianUIView bagTab = Shop.Opened<MarketUiJump>().XiongMaoSaleButton;
        PageWiring.Tap(bagTab, "ClickDo");
        DateTime start = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        foreach (DateTime visit in new[] { start, start.Date.AddDays(4).AddHours(12) })
        {
            EventTest.ServerTime(visit.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            PageWiring.Tap(bagTab, "ClickDo");
            UILabel left = Shop.Opened<BagLimitSaleManager>().GetComponentInChildren<DaoJishiTool>().GetComponent<UILabel>();
            UILabel page = Shop.Opened<BagSaleLimitUIViewModel>().GetComponentInChildren<UILabel>(true);   // the bag page's timer
            EventTest.ServerTime(visit.AddMinutes(2).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            Assert.True(EngineLoop.RunUntil(() => new[] { left, page }.All(label => label.gameObject.activeInHierarchy
                && (label.text == "00:03:00" || label.text == "00:02:59")), 300), left.text + " " + page.text);   // they count down

            EventTest.ServerTime(visit.AddMinutes(6).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            Assert.True(EngineLoop.RunUntil(() => Shop.Showing<BagLimitSaleManager>() == null && !page.gameObject.activeSelf, 300));
            PageWiring.Tap(bagTab, "ClickDo");   // another visit the same day
            EngineLoop.Frames(10);
            Assert.Null(Shop.Showing<BagLimitSaleManager>());
        }
        Shop.NoException(home);
    }
}

// The home page's first-recharge window: its gift waits for a first payment; the payment also counts towards the
// cumulative recharge's levels.
public class FirstRechargeTests
{
    [Fact]
    public void TheFirstRechargeGiftSendsAnUnpaidPlayerToTheShopAndIsGivenAfterAPaymentWhichTheCumulativeRechargeCounts()
    {
        using var home = TestGame.Home();
        ChangQiLeiChongDataManager total = Shop.Factory.GetLeiChongDataManager();
        string user = Shop.Factory.GetJinxUserInfoService().GetJinxUserId();
        PageWiring.Tap(Shop.HomePage, "ShowTotalAmount");   // the cumulative recharge window: nothing paid yet
        Assert.Equal("0", total.GetCurLeiChongJinDu().JieFaLaoZi().Replace(user, ""));
        PageWiring.Tap(Shop.Opened<RechargeWindowController>(), "CloseWindow");

        PageWiring.Tap(Shop.HomePage, "ShowShouChongBanner");
        var window = Shop.Opened<ShouChongWindowManager>();
        PageWiring.Tap(window, "ClickGetReward");
        Shop.Opened<JinxMarketWeaponSalePage>();   // no payment yet: the window closes for the market
        EngineLoop.Frame();
        Assert.False(window);
        Assert.False(Shop.Factory.GetJinxRoleService().GetMarketSaleisOwn("Zombie"));

        Shop.Opened<MarketUiJump>().GoSalePage();   // the sale tab
        StandInStore.Approve("NoAdHeJi");   // a first payment: the no-ads gift
        PageWiring.Tap(Shop.Opened<JinxMarketNoAdGiftUIViewModel>(), "ClickBuyButton");
        Shop.TakeRewards();
        PageWiring.Tap(Shop.HomePage, "ShowShouChongBanner");
        PageWiring.Tap(Shop.Opened<ShouChongWindowManager>(), "ClickGetReward");
        Shop.TakeRewards();
        Assert.True(Shop.Factory.GetJinxRoleService().GetMarketSaleisOwn("Zombie"));
        Assert.True(Shop.Owns("e29_0"));

        PageWiring.Tap(Shop.HomePage, "ShowTotalAmount");   // the payment's 30 of the level's 100
        Shop.Opened<RechargeWindowController>();
        Assert.Equal("30", total.GetCurLeiChongJinDu().JieFaLaoZi().Replace(user, ""));
        Assert.False(total.HaveRewardCanGet);
        Shop.NoException(home);
    }

    // Four payments of 30 pass the level's 100: its claim pays the level's rewards (100 coins), once.
    [Fact]
    public void TheCumulativeRechargeClaimPaysTheLevelsRewardsOnce()
    {
        using var home = TestGame.Home();
        var huoBi = Shop.Factory.GetHuoBiDataService();
        for (int i = 0; i < 4; i++)
        {
            Shop.HomePage.ShowCoinSalePopupWindow(5000, null, Vector3.zero);
            StandInStore.Approve("COINS_MARKET_GOODS_0");
            Shop.Opened<PopupCoinSale>().GetComponentInChildren<JinxMarketItemBar>().Onclick();
            Shop.TakeRewards();
        }
        int coins = huoBi.GetCoinCount();

        PageWiring.Tap(Shop.HomePage, "ShowTotalAmount");
        Shop.Opened<RechargeWindowController>();
        var level = Shop.Opened<RechargeLevelTittle>();
        PageWiring.Tap(level, "ClickGetBtn");
        Shop.TakeRewards();
        Assert.Equal(coins + 100, huoBi.GetCoinCount());
        var finished = PageWiring.Get<RechargeLevelTittleFinishedBg>(level, "finishedBg");
        Assert.False(PageWiring.Get<GameObject>(finished, "gobjGetBtn").activeSelf);   // claimed: its button gives way
        Assert.True(PageWiring.Get<GameObject>(finished, "gobjIsGotBtn").activeSelf);
        Shop.NoException(home);
    }
}

// Premium points (DianQuan) pay for what their price table lists, before the store is asked.
public class PremiumPointsTests
{
    [Fact]
    public void PointsPayForAMarketItemAtItsPriceAndWhenShortTheStoreIsAsked()
    {
        using var home = TestGame.Home();
        Shop.Factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 100 }, true, "Test", "Start");
        Assert.Equal(100, Shop.Points());

        Shop.HomePage.HomeToMarket();
        Shop.Opened<JinxMarketSale>();
        Shop.Item("Infinite_Power").Onclick();   // 60 points
        Shop.TakeRewards();
        Assert.Equal(40, Shop.Points());
        Assert.True(Shop.Factory.GetJinxRoleService().GetDefaultCharacter().isInfinitePower);

        Shop.Opened<JinxMarketDailyDiamondItemBar>().Onclick();   // 60 points: short, so the store, which answers unpaid
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal(40, Shop.Points());
        Shop.NoException(home);
    }

    // The market's points page sells its pack (CfgQiaoYeCuXiao: 100 points) with money only.
    [Fact]
    public void TheMarketsPointsPageSellsPointsForMoneyOnlyPaid()
    {
        using var home = TestGame.Home();
        Shop.HomePage.HomeToMarket();
        Shop.Opened<MarketUiJump>().ShowDianQuanSalePage();
        var pack = Shop.Opened<DianQuanSaleItemUIViewModel>();
        PageWiring.Tap(pack, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal(0, Shop.Points());

        StandInStore.Approve("GEMS_MARKET_GOODS_1");
        PageWiring.Tap(pack, "ClickBuyButton");
        Shop.TakeRewards();
        Assert.Equal(100, Shop.Points());
        Shop.NoException(home);
    }

    // The top-up popup's points tab (the home page's currency bar): points bought past 6888 (its 3280 pack, paid) claim
    // h00_75 and outfit 46's parts, once; past 12888 the weapon w324. Each prize's reward page closes.
    [Fact]
    public void ThePointsPagesCumulativePrizesAreClaimedOnceEachPastTheirTargets()
    {
        using var home = TestGame.Home();
        PageWiring.Tap(PageWiring.Get<HomeCurrencyContorlModel>(Shop.HomePage, "CurrencyContorl"), "ClickBuyCurrencyBtn");
        Transform page = Shop.Opened<HuoBiSalePopupWindowManager>().transform.Find("DianQuan");
        var pack = page.Find("List/Items/Sale2").GetComponent<DianQuanSaleItemUIViewModel>();
        void Buy(int times)
        {
            for (int i = 0; i < times; i++)
            {
                StandInStore.Approve("GEMS_MARKET_GOODS_3");
                PageWiring.Tap(pack, "ClickBuyButton");
                Shop.TakeRewards();
            }
        }
        MyButton Claim(string item) => page.Find("JinLi/" + item + "/LingQu").GetComponent<MyButton>();

        Buy(3);
        Assert.Equal("9840 / 6888", page.Find("JinLi/JinLiItem/label").GetComponent<UILabel>().text);
        HomePlayer.Tap(Claim("JinLiItem"));
        Shop.TakeRewards();
        Assert.True(Shop.Factory.GetGameStatisticsService().GetRewardIsOwn("h00_75"));
        Assert.All(new[] { "e46_0", "e46_1", "e46_2", "e46_3" }, part => Assert.True(Shop.Owns(part), part));
        HomePlayer.Tap(Claim("JinLiItem"));   // claimed: a second tap pays nothing
        EngineLoop.Frames(10);
        Assert.Null(Object.FindObjectOfType<ChestPlayingUIController>());

        ZuoLuoData weapon = Shop.Factory.GetZuoLuoDataService().GetZuoLuoData(324);
        Buy(1);
        HomePlayer.Tap(Claim("QiLinLuoItem"));
        Shop.TakeRewards();
        Assert.Equal("w324_8888", weapon.IsOwn.JieFaLaoZi());
        Shop.NoException(home);
    }
}

// The coin top-up popup of the home page: a coin pack bought with money, refused until the store is paid.
public class CurrencyTopUpTests
{
    [Fact]
    public void TheCoinPopupsPackGivesItsCoinsOnlyOnceTheStoreIsPaid()
    {
        using var home = TestGame.Home();
        var huoBi = Shop.Factory.GetHuoBiDataService();
        int coins = huoBi.GetCoinCount();

        Shop.HomePage.ShowCoinSalePopupWindow(5000, null, Vector3.zero);
        JinxMarketItemBar pack = Shop.Opened<PopupCoinSale>().GetComponentInChildren<JinxMarketItemBar>();
        pack.Onclick();
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal(coins, huoBi.GetCoinCount());

        StandInStore.Approve("COINS_MARKET_GOODS_0");
        pack.Onclick();
        Shop.TakeRewards();
        Assert.Equal(coins + 1000, huoBi.GetCoinCount());
        Assert.Equal(1, Shop.Factory.GetJinxUserInfoService().GetUserPayTimes());
        Shop.NoException(home);
    }

    // Short of coins for a weapon, the weapon page opens the top-up popup (UI/HuoBiTanChuang) on its coin list; its pack,
    // paid, gives its coins, the popup closes and the weapon's purchase goes on.
    [Fact]
    public void TheWeaponPagesTopUpPopupSellsCoinsOnlyPaidThenTheWeaponIsBought()
    {
        using var home = TestGame.Home();
        var huoBi = Shop.Factory.GetHuoBiDataService();
        ZuoLuoData weapon = Shop.Factory.GetZuoLuoDataService().GetZuoLuoData(114);
        int coins = huoBi.GetCoinCount();
        Assert.True(coins < 500);
        var (_, detail) = WeaponPage.Open();
        PageWiring.Tap(WeaponPage.Item(weapon), "OnClickItem");
        PageWiring.Tap(detail, "OnClickGetIt");
        var pack = Shop.Opened<JinBiSaleItemUIViewModel>();
        Assert.Equal(2, Object.FindObjectsOfType<DianQuanSaleItemUIViewModel>().Length);   // and the points page's two rows
        PageWiring.Tap(pack, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal(coins, huoBi.GetCoinCount());

        StandInStore.Approve("COINS_MARKET_GOODS_0");
        PageWiring.Tap(pack, "ClickBuyButton");
        Shop.TakeRewards();
        Assert.Equal("w114_8888", weapon.IsOwn.JieFaLaoZi());
        Assert.Equal(coins + 1000 - 500, huoBi.GetCoinCount());
        Assert.False(Object.FindObjectOfType<HuoBiSalePopupWindowManager>());
        Shop.NoException(home);
    }
}

// The month card: unpaid by default; bought with money, its points at once, then claimed day by day.
public class MonthCardTests
{
    [Fact]
    public void TheCardWindowFromHomeSellsTheCardOnlyWhenPaidThenItsDailyPointsAreClaimed()
    {
        using var home = TestGame.Home();
        YueKaDataManager cards = Shop.Factory.GetYueKaDataManager();
        PageWiring.Tap(Shop.HomePage, "ShowYueKaWindow");
        var card = Shop.Opened<YueKaDetailUIView>();   // the season card the window shows first

        PageWiring.Tap(card, "ClickBuyYueKa");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal("", cards.GetOwnYueKaId());

        StandInStore.Approve("JIKA_FIRST_GOODS");
        PageWiring.Tap(card, "ClickBuyYueKa");
        Shop.TakeRewards();
        Assert.NotEqual("", cards.GetOwnYueKaId());
        Assert.Equal(900, Shop.Points());
        PageWiring.Tap(card, "ClickLingQuBtn");
        Shop.TakeRewards();
        Assert.Equal(1000, Shop.Points());
        PageWiring.Tap(card, "ClickLingQuBtn");   // the same day: nothing more
        EngineLoop.Frames(10);
        Assert.Equal(1000, Shop.Points());
        Shop.NoException(home);
    }
}

// The blind-box shop, its event over: the leftover blind-box coins are exchanged, two black-hole coins each.
public class BlindBoxShopTests
{
    [Fact]
    public void TheBlindBoxShopFromHomeExchangesTheLeftoverCoinsForTwiceTheBlackHoleCoins()
    {
        using var home = TestGame.Home();
        Shop.Factory.GetJinxRoleService().SetCharacterExpNew("c000", 100);   // level 2: the shop opens
        BlindBoxServiceImpl boxes = Shop.Factory.GetBlindBoxService();
        string user = Shop.Factory.GetJinxUserInfoService().GetJinxUserId();
        boxes.ZhengHeBiMaoTai(FaLaoHuHang.JiaFaLao("5" + user), "Test", "Start", true);
        Func<int> blackHole = () => IntTool.Parse(HeiDongDataService.GetHeiDongCoinCount().JieFaLaoZi().Replace(user, ""));
        int before = blackHole();

        PageWiring.Tap(Shop.HomePage, "ShowBlindBoxShop");
        PageWiring.Tap(Shop.Opened<JinxBlindBoxShopChangeCoinManager>(), "OnClickChangeHuoBi");
        Shop.TakeRewards();

        Assert.Equal("0" + user, boxes.HuoQuMangHYouCount().JieFaLaoZi());
        Assert.Equal(before + 10, blackHole());
        Shop.NoException(home);
    }
}

public class BlindBoxOpeningTests
{
    // The box page lists the two boxes; its big push takes 10 blind-box coins for ten boxes (the box list page shows them
    // and opens them all), and with 1 coin left the warning window says the coins are short. A box is opened once, then
    // the other box's ten at a time, each through the reward page; the shop's reward list shows each box's rewards.
    [Fact]
    public void BoxesAreBoughtRefusedWhenShortAndOpenedOneAndTenAtATime()
    {
        using var home = TestGame.Home();
        Shop.Factory.GetJinxRoleService().SetCharacterExpNew("c000", 100);   // level 2: the shop opens
        BlindBoxServiceImpl boxes = Shop.Factory.GetBlindBoxService();
        string user = Shop.Factory.GetJinxUserInfoService().GetJinxUserId();
        Func<BlindBoxLevel, int> owned = level => IntTool.Parse(boxes.NaJiBieHeMaoTai(level).JieFaLaoZi().Replace(user, ""));
        Shop.Factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "GameCoin", rewardCount = 11 }, true, "Test", "Start");
        var huoBi = Shop.Factory.GetHuoBiDataService();

        PageWiring.Tap(Shop.HomePage, "ShowBlindBoxShop");
        var shop = Shop.Opened<JinxBlindBoxShopManager>();
        shop.GoOpenBoxPage();
        var page = Shop.Opened<JinxBlindBoxShopBoxPage>();
        JinxBlindBosShopBoxItem[] listed = page.GetComponentsInChildren<JinxBlindBosShopBoxItem>();
        Assert.Equal(2, listed.Length);
        PageWiring.Tap(page, "ChooseBigPush");
        PageWiring.Tap(page, "Push");
        var list = Shop.Opened<JinxBlindBoxShopGetBoxListPage>();
        PageWiring.Tap(list, "ClikcShowAllBox");
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<GameObject>(list, "ClosePageBtn").activeSelf, 600));
        EngineLoop.RunFor(4f);
        PageWiring.Tap(list, "ClosePage");
        int a = owned(BlindBoxLevel.A), c = owned(BlindBoxLevel.C);
        Assert.Equal(10, a + c);
        Assert.True(a >= 1);   // one box A or better a push
        Assert.Equal("1" + user, boxes.HuoQuMangHYouCount().JieFaLaoZi());

        PageWiring.Tap(page, "ChooseBigPush");
        PageWiring.Tap(page, "Push");   // 1 coin of 10
        var warning = PageWiring.Get<GameCoinNotEnoughTipsWindow>(shop, "gobjWarningWindow");
        Assert.True(EngineLoop.RunUntil(() => warning.gameObject.activeSelf, 120));
        Assert.Equal(10, owned(BlindBoxLevel.A) + owned(BlindBoxLevel.C));
        PageWiring.Tap(warning, "CloseWarnningWindow");

        int coins = huoBi.GetCoinCount();
        PageWiring.Tap(listed[0], "ClickButton");   // box A (200 coins)
        var open = Shop.Opened<JinxBlindBoxOpenBoxPage>();
        PageWiring.Tap(open, "OpenOnce");
        OpenChests();
        Assert.Equal((a - 1, coins + 200), (owned(BlindBoxLevel.A), huoBi.GetCoinCount()));
        PageWiring.Tap(open, "ClosePage");
        PageWiring.Tap(listed[1], "ClickButton");   // box C (100 coins), all at once (up to ten)
        PageWiring.Tap(Shop.Opened<JinxBlindBoxOpenBoxPage>(), "OpenMore");
        OpenChests();
        Assert.Equal((0, coins + 200 + 100 * c), (owned(BlindBoxLevel.C), huoBi.GetCoinCount()));

        PageWiring.Tap(shop, "ShowBoxRewardPage");
        var rewards = Shop.Opened<JinxBlindBoxShopBoxRewardPage>();
        Assert.True(EngineLoop.RunUntil(() => rewards.GetComponentsInChildren<JinxBlindBoxShopRewardListNormalItem>().Length == 2));
        Shop.NoException(home);
    }

    // The chest page, box after box: a tap on the box opens it, a tap on its result goes on to the next.
    static void OpenChests()
    {
        Assert.True(TestGame.Wait(() => Object.FindObjectOfType<ChestPlayingUIController>() != null), "no chest page");
        while (Object.FindObjectOfType<ChestPlayingUIController>() is { } chest)
        {
            Assert.True(TestGame.Wait(() => !chest || !MyButton.isFreeze && (PageWiring.Get<GameObject>(chest, "openChestButton").activeSelf
                || PageWiring.Get<GameObject>(chest, "resultInfo").activeSelf)));
            if (chest) PageWiring.Tap(chest, PageWiring.Get<GameObject>(chest, "openChestButton").activeSelf ? "OpenTreasureChest" : "ContinueOpenTreasureChest");
            EngineLoop.Frames(2);
        }
        EventTest.LetSavesEnd();
    }
}

// The nurse shop opens at character level 11; its exchange page turns pills into its prizes.
public class NurseShopTests
{
    [Fact]
    public void TheNurseShopFromHomeExchangesPillsForItsWeaponAndRefusesWithoutThem()
    {
        using var home = TestGame.Home();
        NurseShopDataService nurse = Shop.Factory.GetNurseShopDataService();
        PageWiring.Tap(Shop.HomePage, "ShowHuShiShop");   // level 1: the tip says where it opens
        Assert.Contains("Lv.", Shop.Tip);
        Assert.Null(Object.FindObjectOfType<JinxNursePageManager>());
        Shop.Factory.GetJinxRoleService().SetCharacterExpNew("c000", 5500);   // level 11 (CharacterLevelUpConfiguredDataNeiGou)

        PageWiring.Tap(Shop.HomePage, "ShowHuShiShop");
        Assert.True(Shop.Opened<JinxNursePageManager>().quanquan_OpenChestPageButton.activeSelf);   // the shop's guide rings the chest tab
        Shop.Opened<JinxNursePageManager>().ShowDuiHuanPage();
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.EventMarketDuiHuan));   // the exchange page's guide, shown
        var prize = Shop.Opened<JinxNurseDuiHuanItem>();   // w114 for ten gold pills
        PageWiring.Tap(prize, "ClickGetIT");
        Assert.Equal(Shop.Language("Nurse_YaoNot_Enough_Tips"), Shop.Tip);
        nurse.AddNurseJinYaoCount(FaLaoHuHang.JiaFaLao(10));
        PageWiring.Tap(prize, "ClickGetIT");
        Shop.TakeRewards();

        Assert.Equal("w114_8888", Shop.Factory.GetZuoLuoDataService().GetZuoLuoData(114).IsOwn.JieFaLaoZi());
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(nurse.GetNurseJinYaoCount()));
        Shop.NoException(home);
    }

    // The sale page's row: five nurse chests for money, none unpaid.
    [Fact]
    public void TheNurseSalePageSellsItsChestsOnlyPaid()
    {
        using var home = TestGame.Home();
        NurseShopDataService nurse = Shop.Factory.GetNurseShopDataService();
        Shop.Factory.GetJinxRoleService().SetCharacterExpNew("c000", 5500);
        PageWiring.Tap(Shop.HomePage, "ShowHuShiShop");
        Shop.Opened<JinxNursePageManager>().ShowSalePage();
        var sale = Shop.Opened<JinxMarketHSSaleItemModel>();
        PageWiring.Tap(sale, "ClickButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(nurse.GetNurseSaleChestCount()));

        StandInStore.Approve("EVENT_ADDITION_EQUIP_3");
        PageWiring.Tap(sale, "ClickButton");
        Shop.TakeRewards();
        Assert.Equal(5, FaLaoHuHang.JieFaLaoZheng(nurse.GetNurseSaleChestCount()));
        Shop.NoException(home);
    }

    // The day's free nurse chest (NC001: a blue pill) opens on the chest page once; a second tap finds no chest. The sale
    // page shows.
    [Fact]
    public void TheDaysFreeNurseChestOpensOnceAndTheSalePageShows()
    {
        using var home = TestGame.Home();
        NurseShopDataService nurse = Shop.Factory.GetNurseShopDataService();
        Shop.Factory.GetJinxRoleService().SetCharacterExpNew("c000", 5500);   // level 11
        PageWiring.Tap(Shop.HomePage, "ShowHuShiShop");
        Shop.Opened<JinxNursePageManager>().ShowOpenChestPage();   // the chest tab
        var chests = Shop.Opened<JinxNurseOpenChestPage>();
        PageWiring.Tap(chests, "ClickOpenNurseChest");
        ChestPlayingUIController chest = null;
        Assert.True(TestGame.Wait(() => (chest = Object.FindObjectOfType<ChestPlayingUIController>()) != null
            && PageWiring.Get<GameObject>(chest, "openChestButton").activeSelf));
        PageWiring.Tap(chest, "OpenTreasureChest");   // the chest's model: a tap opens it
        Shop.TakeRewards();
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(nurse.GetNurseLanYaoCount()));
        PageWiring.Tap(chests, "ClickOpenNurseChest");
        Assert.Equal(Shop.Language("JinxCommonPopup_SimplePopup_NurseChestNotEnough_NeiGou"), Shop.Tip);
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(nurse.GetNurseLanYaoCount()));

        Shop.Opened<JinxNursePageManager>().ShowSalePage();
        Assert.True(Shop.Opened<JinxNurseSalePage>().gameObject.activeInHierarchy);
        Shop.NoException(home);
    }

    [Fact]
    public void NurseShopOpensOnceRunExperienceTakesTheCharacterToLevel11()
    {
        var factory = Shop.NewPlayer();
        NurseShopDataService nurse = factory.GetNurseShopDataService();
        RoleService roles = factory.GetJinxRoleService();
        roles.SetCharacterExpNew("c000", 4500);   // levels 2-10 of CharacterLevelUpConfiguredDataNeiGou
        Assert.Equal(10, roles.GetDefaultCharacter().level);
        Assert.False(nurse.GetIsUnlockHuShiEvent());   // the home button tips "Lv.11" instead
        roles.SetCharacterExpNew("c000", 1000);
        Assert.Equal(11, roles.GetDefaultCharacter().level);
        Assert.True(nurse.GetIsUnlockHuShiEvent());
        EventTest.LetSavesEnd();
    }
}

// The player on the home page (TestGame.Home) and what the shops show there.
static class Shop
{
    public static JinxServiceFactory Factory => JinxServiceFactory.SharedJinxServiceFactory();
    public static JinXHomeUiController HomePage => JinXHomeUiController.ShareInstance;

    // A window, page or item the game has opened, once it is there and active (a window's visible part shown).
    public static T Opened<T>() where T : Component
    {
        Assert.True(TestGame.Wait(() => Showing<T>() != null), typeof(T).Name + " is not open");
        return Showing<T>();
    }

    public static T Showing<T>() where T : Component =>
        Object.FindObjectOfType<T>() is T found && (!(found is WindowManagerBase) || ((GameObject)WindowPart.GetValue(found)).activeSelf) ? found : null;

    static readonly System.Reflection.FieldInfo WindowPart = typeof(WindowManagerBase).GetField("gobjWindow",
        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

    // The market's item that sells this purchase.
    public static JinxMarketItemBar Item(string purchase) =>
        Object.FindObjectsOfType<JinxMarketItemBar>().Single(item => item.GetRealMoneyType() == purchase);

    // What the scene's common popup says in its simple tip.
    public static string Tip => PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner")
        .GetComponentInChildren<UILabel>(true).text;

    // The reward page that a purchase or a claim opens: the player taps each result it shows until the page is gone.
    public static void TakeRewards()
    {
        TestGame.TakeRewards();
        EventTest.LetSavesEnd();
    }

    public static bool Owns(string part)
    {
        IPartData data = Factory.GetShanZhiDataService().GetPartDataByPartId(part);
        return data.IsOwn.JieFaLaoZi() == part + "_8888";
    }

    public static void NoException(TestGame.HomeSession home) =>
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));

    // A signed-in player on a fresh device, with the store's catalog listed (the rules' tests, without the home page).
    public static JinxServiceFactory NewPlayer()
    {
        TestGame.LoadTables();
        TestGame.LoadFontHolder();
        SunnyPlayerPrefs.DeleteAll();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        TestGame.SignIn();
        JinxBillingService billing = JinxBillingService.SharedJinxBillingService;   // the store answers once it has listed the catalog
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi") != null));
        return factory;
    }

    public static int Points(JinxServiceFactory factory = null)
    {
        QiaoYeBiManager points = (factory ?? Factory).GetCurQiaoGeBiManager();
        return IntTool.Parse(points.GetQiaoYeBiC().LianHuaQingWenstr().Replace(points.GetCurMiYAO(), ""));
    }

    public static string Language(string key) =>
        JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(key);
}
