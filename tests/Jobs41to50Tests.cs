using System;
using System.Collections.Generic;
using PreviewLabs;
using UnityEngine;
using Xunit;

// Jobs 41-50: the shops. Buying with the game's own currencies (coins, diamonds, points) takes the price and gives the
// item; short of it, the game's top-up path; anything bought with money goes through the store, which answers unpaid.

// Job 41: the market's function items, bought with coins, diamonds or money.
public class MarketTests
{
    [Fact]
    public void MarketItemThePlayerCannotPayForShowsItsTipAndTakesNothing()
    {
        var factory = Shop.NewPlayer();
        UILabel tip = PageWiring.CommonPopup();
        var huoBi = factory.GetHuoBiDataService();
        huoBi.JiaJinB(FaLaoHuHang.JiaFaLao(500), "Test", "Start");
        huoBi.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(50), "Test", "Start");
        var market = new GameObject("MarketSale").AddComponent<JinxMarketSale>();

        market.Onclick("1", "Event_GoldenTicks_GOODS_1");   // 2000 coins
        Assert.Equal(Shop.Language("JinxCommonPopup_NeedMoreeGold_Tips"), tip.text);
        market.Onclick("1", "CHANGE_GENDER_GOODS");   // 100 diamonds
        Assert.Equal(Shop.Language("JinxCommonPopup_SimplePopup_NeedMoreGems"), tip.text);
        market.Onclick("1", "Infinite_Power");   // money: no points, so the store, which answers unpaid
        Assert.True(EngineLoop.RunUntil(() => tip.text == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));

        Assert.Equal(500, huoBi.GetCoinCount());
        Assert.Equal(50, huoBi.GetDiamondCount());
        Assert.False(factory.GetJinxRoleService().GetDefaultCharacter().isInfinitePower);
        EventTest.LetSavesEnd();
    }
}

// Job 45: premium points (DianQuan) pay for what their price table lists.
public class PremiumPointsTests
{
    [Fact]
    public void PointsPayForAnItemAtItsPriceAndAreRefusedWhenShort()
    {
        var factory = Shop.NewPlayer();
        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 100 }, true, "Test", "Start");
        Assert.Equal(100, Shop.Points(factory));

        string paid = null, refused = null;
        JinxBillingService.SharedJinxBillingService.YouDianDonxi("COINS_MARKET_GOODS_0", id => paid = id, msg => refused = msg);
        Assert.Equal("COINS_MARKET_GOODS_0", paid);
        Assert.Null(refused);
        Assert.Equal(40, Shop.Points(factory));

        paid = null;
        JinxBillingService.SharedJinxBillingService.YouDianDonxi("COINS_MARKET_GOODS_0", id => paid = id, msg => refused = msg);
        Assert.Null(paid);
        Assert.Equal(Shop.Language("DianQuanBuZu"), refused);
        Assert.Equal(40, Shop.Points(factory));
        EventTest.LetSavesEnd();
    }
}

// Job 46: the coin and diamond lists of the top-up popup: a pack costs points, or money when the points are short.
public class CurrencyTopUpTests
{
    [Fact]
    public void CoinPackWithoutEnoughPointsGoesToTheStoreAndUnpaidGivesNoCoins()
    {
        var factory = Shop.NewPlayer();
        UILabel tip = PageWiring.CommonPopup();
        var item = Shop.View<JinBiSaleItemUIViewModel>();
        HuoBiSaleData coins = factory.GetHuoBiSaleConfigService().GetJinBiSaleDatas()[0];
        bool failed = false;
        item.SetHuoBiSaleItem(coins, null, () => failed = true, null);

        PageWiring.Tap(item, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => failed));
        Assert.Equal(Shop.Language("JinxCommonPopup_SimplePopup_PayFailed"), tip.text);
        Assert.Equal(0, factory.GetHuoBiDataService().GetCoinCount());
        Assert.Equal(0, Shop.Points(factory));
        EventTest.LetSavesEnd();
    }
}

// Job 48: the blind-box shop's daily sale: three boxes for diamonds, once a day.
public class BlindBoxShopTests
{
    [Fact]
    public void DailySaleTakesItsDiamondsOnceADayAndHandsTheBoxesToTheBoxList()
    {
        var factory = Shop.NewPlayer();
        var huoBi = factory.GetHuoBiDataService();
        huoBi.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(600), "Test", "Start");
        var go = new GameObject("DailySale");
        ContentPlaceholders.Fill(go.AddComponent<JinxBlindBoxShopDailySaleItemUIView>());
        var sale = go.AddComponent<JinxBlindBoxShopDailySaleItemUIViewModel>();
        sale.SetSaleData(factory.GetBlindBoxService().GetDailySale(), null, null);
        var shown = new List<string>();
        sale.SetShowBoxListPageFunc((box, count, _, _) => shown.Add(box + "x" + FaLaoHuHang.JieFaLaoZheng(count)));

        PageWiring.Tap(sale, "BuySale");
        PageWiring.Tap(sale, "BuySale");   // the same day: sold out

        Assert.Equal(new[] { "BlindBox6x3" }, shown);
        Assert.Equal(340, huoBi.GetDiamondCount());
        Assert.Equal(1, factory.GetBlindBoxService().GetCurBuyZuanShiBoxTimesUi());
        EventTest.LetSavesEnd();
    }
}

// Job 42: the home screen pushes the gift packs one after another, each on sale for a limited time.
public class GiftPackTests
{
    [Fact]
    public void HomePackWhoseSaleTimeIsOverGivesWayToTheNextPackWithAFreshCountdown()
    {
        var factory = Shop.NewPlayer();
        factory.GetNewbieGuideService().BanGuideOccurrence(10202);   // the home guide is over: packs are pushed
        JinxLiBaoSaveDataService packs = factory.GetJinxLiBaoSaveDataService();
        JinxHomeShowLiBaoData first = packs.GetCurPushLiBaoID();
        Assert.Equal(1, first.LiBaoID);
        long now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        packs.SetSaleXianshiIsShow(first.MarketSaleID, true);   // shown in an earlier session, its sale over a minute ago
        packs.SetSaleEndTime(first.MarketSaleID, now - TimeSpan.TicksPerMinute);

        var button = new GameObject("LiBaoHomeBtn").AddComponent<LiBaoHomeBthViewModel>();
        var views = new List<LiBaoHomeBthView>();
        for (int i = 0; i < 2; i++)
        {
            var view = new GameObject("Btn" + i).AddComponent<LiBaoHomeBthView>();
            view.transform.SetParent(button.transform);
            var countdown = new GameObject("DaoJiShi", typeof(UILabel));   // the countdown sits on its own label
            countdown.transform.SetParent(view.transform);
            PageWiring.Set(view, "DaoJiShi", countdown.AddComponent<DaoJishiTool>());
            ContentPlaceholders.Fill(view);
            views.Add(view);
        }
        PageWiring.Set(button, "BtnViews", views);
        button.SetLiBaoData(first);
        EngineLoop.Frames(3);

        JinxHomeShowLiBaoData next = packs.GetCurPushLiBaoID();
        Assert.Equal(2, next.LiBaoID);
        Assert.Equal(0, packs.GetSaleEndTime(first.MarketSaleID));
        Assert.True(packs.GetSaleisSaling(next.MarketSaleID));
        Assert.InRange(packs.GetSaleEndTime(next.MarketSaleID) - now, 64800 * TimeSpan.TicksPerSecond, 64801 * TimeSpan.TicksPerSecond);
        Assert.False(views[0].gameObject.activeSelf);
        Assert.True(views[1].gameObject.activeSelf);
        EventTest.LetSavesEnd();
    }
}

// Job 43: the limited bag offer: five minutes on sale, again four days after it started, bought with money only.
public class BagSaleTests
{
    [Fact]
    public void LimitedBagOfferRunsFiveMinutesOnceInFourDaysAndUnpaidGivesNoBags()
    {
        var factory = Shop.NewPlayer();
        PageWiring.CommonPopup();
        PandaSaleDataManager bags = factory.GetPandaSaleDataManager();
        long now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        Assert.True(bags.StartBagLimitSale());
        Assert.InRange(bags.GetLimitSaleEndTime().Ticks - now, 5 * TimeSpan.TicksPerMinute, 5 * TimeSpan.TicksPerMinute + TimeSpan.TicksPerSecond);
        Assert.False(bags.StartBagLimitSale());   // not again before four days

        BagLimitSaleData offer = bags.GetBagLimitSaleDatas()[0];
        var item = Shop.View<BagLimitSaleItemUIViewModel>();
        bool bought = false;
        item.SetData(offer, () => bought = true);
        PageWiring.Tap(item, "ClickBuyButton");
        EngineLoop.RunFor(1f);   // the store's answer: unpaid

        Assert.False(bought);
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(bags.GetBagLimitSaleBuyTimes(offer.SaleID)));
        Assert.False(bags.AllLimitSaleIsBuy());
        Assert.False(SunnyPlayerPrefs.HasKey(chestPlayingUIManager.GIVE_REWARD_LIST));
        EventTest.LetSavesEnd();
    }
}

// Job 44: the first-recharge reward waits for a first payment.
public class FirstRechargeTests
{
    [Fact]
    public void FirstRechargeRewardCannotBeClaimedBeforeAnyPayment()
    {
        var factory = Shop.NewPlayer();
        UILabel tip = PageWiring.CommonPopup();
        var reward = new GameObject("FirstRecharge").AddComponent<FirstRechargeItemController>();
        ContentPlaceholders.Fill(reward);
        reward.rewardDatas = new[] { "q001,100" };   // set in the prefab
        reward.ShowFirstRechargeItem(null, null);
        Assert.False(PageWiring.Get<GameObject>(reward, "gobjGetBtn").activeSelf);
        Assert.True(PageWiring.Get<GameObject>(reward, "gobjDaoJiShi").activeSelf);

        PageWiring.Tap(reward, "ClickGetBtn");
        Assert.Equal(Shop.Language("First_ChargeTips"), tip.text);
        Assert.False(factory.GetRechargeService().IsGetFirstRechargeReward);
        Assert.False(SunnyPlayerPrefs.HasKey(chestPlayingUIManager.GIVE_REWARD_LIST));
        EventTest.LetSavesEnd();
    }
}

// Job 47: the month card: bought with money, then claimed day by day.
public class MonthCardTests
{
    [Fact]
    public void UnpaidMonthCardStaysUnownedAndHasNoDailyRewardToClaim()
    {
        var factory = Shop.NewPlayer();
        UILabel tip = PageWiring.CommonPopup();
        var window = new GameObject("YueKaWindow").AddComponent<YueKaWindowManager>();
        ContentPlaceholders.Fill(window);
        window.ShowWindow(null, "", null, null);
        var card = PageWiring.Get<YueKaDetailUIView>(window, "yueKaDetail");
        var buy = PageWiring.Get<GameObject>(card, "gobjBuyBtn");
        Assert.True(buy.activeSelf);

        PageWiring.Tap(card, "ClickBuyYueKa");
        Assert.True(EngineLoop.RunUntil(() => tip.text == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        PageWiring.Tap(card, "ClickLingQuBtn");

        YueKaDataManager cards = factory.GetYueKaDataManager();
        Assert.Equal("", cards.GetOwnYueKaId());
        Assert.True(string.IsNullOrEmpty(cards.GetCurYiGouMaiYueKaId()));
        Assert.True(buy.activeSelf);
        Assert.False(SunnyPlayerPrefs.HasKey(chestPlayingUIManager.GIVE_REWARD_LIST));
        EventTest.LetSavesEnd();
    }
}

// Job 50: the nurse shop: a chest opens (a free one each day) and leftover pills are exchanged for coins only when the player has them.
public class NurseShopTests
{
    [Fact]
    public void NurseShopShowsWhatPillsAreWorthAndRefusesToOpenOrExchangeWithNothing()
    {
        var factory = Shop.NewPlayer();
        UILabel tip = PageWiring.CommonPopup();
        NurseShopDataService nurse = factory.GetNurseShopDataService();
        nurse.AddNurseHongYaoCount(FaLaoHuHang.JiaFaLao(3));
        var exchange = new GameObject("YiChuDuiHuan").AddComponent<JinxNurseYiChuDuiHuan>();
        ContentPlaceholders.Fill(exchange);
        exchange.ShowPage(true);
        Assert.Equal("3", PageWiring.Get<UILabel>(exchange, "labHongCount").text);
        Assert.Equal("60", PageWiring.Get<UILabel>(exchange, "labHong2CoinCount").text);   // 20 coins a red pill
        nurse.AddNurseHongYaoCount(FaLaoHuHang.JiaFaLao(-3));

        PageWiring.Tap(exchange, "ClickDuiHuanAll");
        Assert.Equal(Shop.Language("HuShi_DuiHuanBuZu"), tip.text);
        var chests = new GameObject("OpenChest").AddComponent<JinxNurseOpenChestPage>();
        ContentPlaceholders.Fill(chests);
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(nurse.GetFreeNurseChestCount()));   // the day's free chest
        nurse.SetFreeNurseChestCount(FaLaoHuHang.JiaFaLao(0));   // opened, as the page saves it
        PageWiring.Tap(chests, "ClickOpenNurseChest");
        Assert.Equal(Shop.Language("JinxCommonPopup_SimplePopup_NurseChestNotEnough_NeiGou"), tip.text);
        Assert.Equal(0, factory.GetHuoBiDataService().GetCoinCount());
        EventTest.LetSavesEnd();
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

// A signed-in player on a fresh device, with the store's catalog listed.
static class Shop
{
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

    public static int Points(JinxServiceFactory factory)
    {
        QiaoYeBiManager points = factory.GetCurQiaoGeBiManager();
        return IntTool.Parse(points.GetQiaoYeBiC().LianHuaQingWenstr().Replace(points.GetCurMiYAO(), ""));
    }

    public static string Language(string key) =>
        JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(key);

    // a list item as its prefab makes it: the view model over its view, the view's widgets in place
    public static T View<T>() where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        T model = go.AddComponent<T>();
        foreach (var view in go.GetComponents<BrireRel.ViewBase>())
            ContentPlaceholders.Fill(view);
        return model;
    }
}
