using System;
using System.Reflection;
using System.Threading;
using PreviewLabs;
using UnityEngine;
using Xunit;

// Jobs 63-70: the timed events (Elephont, HuoWen, Holiday Boss, lucky number), the holiday sales, the YuRen market,
// the FenChen exchange and the Mario idle map. The events' shipped dates lie in 2000; a test sets the server's
// clock inside them as the gate's answer does (JinxServerTimeService.SetSvTime).
static class EventTest
{
    // The start, a signed-in player who has run far enough to unlock the events, and the server's time.
    public static JinxServiceFactory Start(string serverTime)
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        TestGame.SignIn();
        factory.GetGameStatisticsService().SetMaxTravel(FaLaoHuHang.JiaFaLao(4), "NORMALTRAVEL");
        ServerTime(serverTime);
        return factory;
    }

    public static void ServerTime(string ymdHms) => JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(ymdHms, 8);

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

    // The scene's reward keeper: a prize won is kept in it until it is handed out.
    public static void RewardKeeper()
    {
        new GameObject("Chests").AddComponent<chestPlayingUIManager>();
        EngineLoop.Frame();
    }
}

// Job 63: the Elephont event: daily free hammers open the numbers of the bingo card.
public class ElephontEventTests
{
    [Fact]
    public void DailyFreeHammersOpenTheBingoRewardsUntilTheyRunOut()
    {
        var elephont = EventTest.Start("2000-01-02 10:00:00").GetElephontDataManager();
        int hammers = -1;
        elephont.RegisterChuiZiCountEvent(count => hammers = count, -1, true);
        Assert.True(elephont.IsActiveEvent());
        Assert.Equal(new DateTime(2000, 1, 9), elephont.GetEndTime());   // the player's own 7 days from today

        Assert.True(elephont.TodayGetFree(true));
        Assert.Equal(2, hammers);
        Assert.False(elephont.TodayGetFree(true));   // once a day

        int coinIndex = FaLaoHuHang.JieFaLaoZheng(elephont.GetKaiJiangRewardIndex("a592"));
        Assert.True(elephont.KaiJiang(coinIndex, out JinxReward reward));
        Assert.Equal("a592", reward.rewardType);
        Assert.Equal(1, hammers);
        Assert.True(elephont.KaiJiang(FaLaoHuHang.JieFaLaoZheng(elephont.GetKaiJiangRewardIndex("e81_1")), out reward));
        Assert.Equal("e81_1", reward.rewardType);
        Assert.False(elephont.KaiJiang(coinIndex, out reward));   // no hammer left
        Assert.Null(reward);

        EventTest.ServerTime("2000-01-03 08:00:00");
        Assert.True(elephont.TodayGetFree(true));
        Assert.Equal(2, hammers);
    }

    // The donation (JuanZeng) offer pops up on the first visit, again three days later, then never.
    [Fact]
    public void DonationOfferPopsFirstThenAfterThreeDaysThenNever()
    {
        var elephont = EventTest.Start("2000-01-01 10:00:00").GetElephontDataManager();
        Assert.True(elephont.CanPopupJuanZengWindow());
        elephont.PopupJuanZengWindow();
        EventTest.ServerTime("2000-01-03 23:00:00");
        Assert.False(elephont.CanPopupJuanZengWindow());
        EventTest.ServerTime("2000-01-04 00:30:00");
        Assert.True(elephont.CanPopupJuanZengWindow());
        elephont.PopupJuanZengWindow();
        EventTest.ServerTime("2000-01-07 10:00:00");
        Assert.False(elephont.CanPopupJuanZengWindow());
    }
}

// Job 64: the HuoWen event's battle entry on home (HomePageHuoDongButton): a few runs a day, more by watching ads,
// more again in the sprint days, until the player's battle days end.
public class HuoWenEventTests
{
    [Fact]
    public void BattleEntryAllowsTheDailyRunsThenAdRunsAndRefillsEachDay()
    {
        ILimitTimesBattleRuKouService huoWen = EventTest.Start("2000-01-01 10:00:00").GetCurLimitTimesBattleRuKou();
        Assert.True(huoWen.IsActiveEvent());
        Assert.False(huoWen.IsEndBattle());
        Assert.Equal(3, huoWen.GetMaxCJCS());
        for (int i = 0; i < 3; i++)
            huoWen.AddCJJDTOneTimes();   // each run started from the entry
        Assert.Equal(huoWen.GetMaxCJCS(), huoWen.GetCJCS());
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
    }
}

// The events' piggy bank (CunQianGuan), here HuoWen's: a run's event coins put the table's share in the bank; the
// FutureBox window sells it for points, else through the store (unpaid), and only once bought gives the coins out.
public class PiggyBankTests
{
    [Fact]
    public void ARunsCoinsFillThePiggyBankWhichGivesThemOutOnlyOnceBought()
    {
        var factory = EventTest.Start("2000-01-01 10:00:00");
        factory.GetJinxUserInfoService().SetJinxUserId("20240817");   // points are kept with an id that is no amount
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi") != null));
        UILabel tip = PageWiring.CommonPopup();
        HuoWen_Manager huoWen = factory.GetHuoWenManager();
        ICunQianGuanConfig bank = huoWen.GetCunQianGuanConfig();
        int kept = FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount);   // a new player's bank starts with some
        huoWen.AddHuoDongCoin(FaLaoHuHang.JiaFaLao(100), "test", "test");   // the run's coins, as its result hands them
        Assert.Equal(kept + 20, FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount));   // 20% kept

        var window = new GameObject("FutureBox");   // the window JinxCommonPopup.ShowFutureBox opens: its view and model
        ContentPlaceholders.Fill(window.AddComponent<HuoWenCunQianGuanUIView>());
        var box = ContentPlaceholders.Fill(window.AddComponent<HuoWenCunQianGuanUIViewMode>());
        JinxReward taken = null;
        box.SetLingQuHuoBi(reward => taken = reward);
        box.SetCunQianGuanConfig(bank);
        box.ShowView();
        PageWiring.Tap(box, "ClickQuQian");
        Assert.Null(taken);   // not bought
        PageWiring.Tap(box, "ClickBuyCunQianGuan");   // no points: the store, which answers unpaid
        Assert.True(EngineLoop.RunUntil(() => tip.text == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.NotEqual(1534, FaLaoHuHang.JieFaLaoZheng(bank.IsBuyCunQianGuan));

        factory.GetJinxRewardService().CollectRewardPure(new JinxReward { rewardType = "q004", rewardCount = 60 }, true, "Test", "Start");
        PageWiring.Tap(box, "ClickBuyCunQianGuan");   // 60 points
        Assert.Equal(1534, FaLaoHuHang.JieFaLaoZheng(bank.IsBuyCunQianGuan));
        Assert.Equal(0, Shop.Points(factory));
        PageWiring.Tap(box, "ClickQuQian");
        Assert.Equal((huoWen.GetHuoBiGoodsInfo().goodListID, kept + 20), (taken.rewardType, taken.rewardCount));
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(bank.CunQianCount));
        EventTest.LetSavesEnd();
    }
}

// Job 65: the Holiday Boss event (HolidayBossServiceManager, as the boss page's HolidayBossViewMode uses it).
public class HolidayBossEventTests
{
    [Fact]
    public void KillingABossClearsItsDamageAndBringsTheNextBossInTurn()
    {
        HolidayBossServiceManager boss = EventTest.Start("2000-01-01 10:00:00").GetHolidayBossService();
        Assert.True(boss.IsActiveEvent());
        Assert.Equal(1, boss.GetCurrentBossConfig().Index);
        boss.ZengHai(FaLaoHuHang.JiaFaLao(600));   // bombs hit the boss
        boss.ZengHai(FaLaoHuHang.JiaFaLao(400));
        Assert.Equal(1000, FaLaoHuHang.JieFaLaoZheng(boss.NaHai()));

        boss.ShanHai();   // the boss is down: ChangeToNextBoss
        boss.ZengSha();
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(boss.NaHai()));
        Assert.Equal(2, boss.GetCurrentBossConfig().Index);
        Assert.Equal(2000, FaLaoHuHang.JieFaLaoZheng(boss.GetCurrentBossConfig().BossMaxHp));
        boss.ZengSha();
        Assert.Equal(1, boss.GetCurrentBossConfig().Index);   // after the last boss they come round again
        Assert.Equal(2, FaLaoHuHang.JieFaLaoZheng(boss.NaSha()));
    }

    [Fact]
    public void AdsFreeChestAndDailySaleComeBackTheNextDay()
    {
        HolidayBossServiceManager boss = EventTest.Start("2000-01-02 10:00:00").GetHolidayBossService();
        Assert.Equal(3, FaLaoHuHang.JieFaLaoZheng(boss.GetShengYuAdTimes()));
        boss.AddJinRiShengYuAdTimes();   // an ad watched
        boss.AddJinRiShengYuAdTimes();
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(boss.GetShengYuAdTimes()));
        Assert.True(boss.GetHaveFreeChest());
        boss.SetIsOpenedDailyChest();
        Assert.False(boss.HaveRedPoint());
        Assert.True(boss.GetTodayDailySaleCanBuy(1));
        boss.SetTodayDailySaleIsBuy(1);
        Assert.False(boss.GetTodayDailySaleCanBuy(1));

        EventTest.ServerTime("2000-01-03 00:05:00");
        Assert.Equal(3, FaLaoHuHang.JieFaLaoZheng(boss.GetShengYuAdTimes()));
        Assert.True(boss.GetHaveFreeChest());
        Assert.True(boss.GetTodayDailySaleCanBuy(1));
    }
}

// Job 66: the lucky-number event: three draws a day.
public class LuckyNumberEventTests
{
    [Fact]
    public void ThreeDrawsADayThenNoneUntilTomorrow()
    {
        var lucky = EventTest.Start("2000-01-01 10:00:00").GetLuckyNumberHDDataManager();
        EventTest.RewardKeeper();
        for (int i = 0; i < 3; i++)
            Assert.InRange(lucky.ChouQuYiCi(), 1, 39);
        Assert.Equal(-1, lucky.ChouQuYiCi());
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(lucky.GetJinRiChouQuShengYuTimes()));

        EventTest.ServerTime("2000-01-02 00:01:00");
        Assert.Equal(3, FaLaoHuHang.JieFaLaoZheng(lucky.GetJinRiChouQuShengYuTimes()));
        Assert.InRange(lucky.ChouQuYiCi(), 1, 39);
    }
}

// Job 67: the Spring-Festival sale and the holiday cumulative recharge.
public class HolidaySaleTests
{
    [Fact]
    public void SpringFestivalSaleUnpaidGivesNothing()
    {
        EventTest.Start("2000-01-02 10:00:00");
        PageWiring.CommonPopup();
        Assert.True(EngineLoop.RunUntil(() => SDKPurchase.SDKUnityIAP.shareInstance.GetProduct("CHUNJIE2025SALE") != null));
        var sale = new GameObject("ChunJieSale").AddComponent<ChunJieSaleManager>();
        PageWiring.Tap(sale, "ClickBuyButton");
        EngineLoop.Frames(10);   // the store answers: not paid
        Assert.False(HolidaySaleDataService.HolidaySaleIsBuyHasKey("2026NYS"));
        Assert.True(sale.gameObject.activeSelf);
    }

    [Fact]
    public void HolidayRechargeCountsOnlyInItsDaysAndItsRewardIsClaimedOnce()
    {
        var factory = EventTest.Start("1999-12-31 10:00:00");
        EventTest.RewardKeeper();
        HolidaySaleDataManager holiday = factory.GetHolidaySaleDataService();
        HolidayLeiChongData leiChong = holiday.GetLeiChongDataByID("HolidayLeiChong");
        holiday.AddLeiChong(FaLaoHuHang.JiaFaLao(30));   // a purchase before the holiday
        Assert.Equal(CanGetState.NotCanGet, holiday.LingQuLeiChong(leiChong));

        EventTest.ServerTime("2000-01-02 10:00:00");
        holiday.AddLeiChong(FaLaoHuHang.JiaFaLao(20));
        Assert.Equal(CanGetState.NotCanGet, holiday.LingQuLeiChong(leiChong));
        holiday.AddLeiChong(FaLaoHuHang.JiaFaLao(10));
        Assert.Equal(30, FaLaoHuHang.JieFaLaoZheng(holiday.GetHolidayLeiChongJinDu("HolidayLeiChong")));
        Assert.Equal(CanGetState.CanGet, holiday.LingQuLeiChong(leiChong));
        Assert.Equal(CanGetState.Done, holiday.LingQuLeiChong(leiChong));
    }
}

// Job 68: the YuRen market's exchange (YuRenDuiHuanButton) is paid with YuRen coins.
public class YuRenMarketTests
{
    [Fact]
    public void ExchangeWithTooFewYuRenCoinsIsRefusedAndSpendsNothing()
    {
        var factory = EventTest.Start("2000-01-02 10:00:00");
        UILabel tip = PageWiring.CommonPopup();
        var shop = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon;
        shop.AddYuRenCoinCount(FaLaoHuHang.JiaFaLao(5), "test", "test", false, false, false);   // coins won in runs
        YuRenDuiHuanData normal = shop.GetNeedMarketDuiHuanDataByRewardType(DuiHuanRewardType.NormalReward)[1];
        Assert.Equal(10, FaLaoHuHang.JieFaLaoZheng(normal.price));

        var button = new GameObject("DuiHuan").AddComponent<YuRenDuiHuanButton>();
        PageWiring.Set(button, "LabRewardPrice", new GameObject("price").AddComponent<UILabel>());
        button.SetDuiHuanData(normal);
        PageWiring.Tap(button, "ClickGetButton");

        Assert.True(tip.transform.parent.gameObject.activeSelf);
        Assert.Equal(factory.GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_NeedMoreeYuRen_Tips"), tip.text);
        Assert.Equal(5, FaLaoHuHang.JieFaLaoZheng(shop.GetYuRenCoinCount()));
        Assert.False(shop.GetOwnMarketDuiHuanInfoInPrefs(normal.DuiHuanID));
    }
}

// Job 69: the FenChen (dust) exchange list changes with its dates; a new list forgets what was exchanged.
public class FenChenExchangeTests
{
    [Fact]
    public void ExchangeListIsTheOneOfTodayAndANewListForgetsTheLastExchanges()
    {
        FenChenDataManager fenChen = EventTest.Start("2000-01-02 10:00:00").GetFenChenDataManager();
        Assert.Equal(0, fenChen.GetLoadErrorCode());
        Assert.Equal(new DateTime(2000, 1, 8), new DateTime(FaLaoHuHang.JieFaLaoChang(fenChen.GetEndTime())));
        FenChenDuiHuanData item = Assert.Single(fenChen.GetFenChenDuiHuanDatas());
        string key = fenChen.GetCurDuiHuanConfigMiYao();
        Assert.Equal("10", QiaoGeNiuBi.LianHuaQingWenstr(item.DuiHuanCost).Replace(key, ""));
        fenChen.SetYiDuiHuan(FaLaoHuHang.JiaFaLao(item.DuiHuanId + ","));   // as FenChenDuiHuanManager after an exchange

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
    }

    // The window (FenChenDuiHuanManager, as the home's ShowHeiTaoAPage opens it): an exchange takes its dust and is
    // kept in the exchanged list, so a second tap on the item takes nothing.
    [Fact]
    public void AnExchangeTakesItsDustAndIsKeptSoTheItemIsNotExchangedAgain()
    {
        var factory = EventTest.Start("2000-01-02 10:00:00");
        factory.GetJinxUserInfoService().SetJinxUserId("10001");
        PageWiring.CommonPopup();
        EventTest.RewardKeeper();
        FenChenDataManager fenChen = factory.GetFenChenDataManager();
        int Dust() => IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(fenChen.GetShanZhiFenChenCount()).Replace(fenChen.GetShanZhiFenChenCountMiYao(), ""));
        var rewards = factory.GetJinxRewardService();
        rewards.CollectRewardPure(rewards.GetRealReward(new JinxReward { rewardType = "ShanZhiFenChen", rewardCount = 25 }), false, "test", "test");
        Assert.Equal(25, Dust());

        var itemObject = new GameObject("DuiHuanItem");
        ContentPlaceholders.Fill(itemObject.AddComponent<FenChenDuiHuanItemUIView>());
        var item = ContentPlaceholders.Fill(itemObject.AddComponent<FenChenDuiHuanItemUIViewModel>());
        var window = new GameObject("DuiHuan").AddComponent<FenChenDuiHuanManager>();
        PageWiring.Set(window, "duiHuanItemList", new System.Collections.Generic.List<FenChenDuiHuanItemUIViewModel> { item });
        ContentPlaceholders.Fill(window).ShowFenChenDuiHuan(null);

        PageWiring.Tap(item, "ClickDuiHuanItem");
        Assert.Equal(15, Dust());   // the item's cost, 10
        Assert.Equal(item.CurData.DuiHuanId + ",", FaLaoHuHang.JieFaLaoZi(fenChen.GetYiDuiHuanList()));
        PageWiring.Tap(item, "ClickDuiHuanItem");
        Assert.Equal(15, Dust());
        EventTest.LetSavesEnd();
        AlneNorADManager.SetisOpenChest(false);   // the reward page (its prefab is not in this tree) is closed
    }
}

// Job 70: the Mario idle map: coins run past the role; a tap speeds the map and its coins up for a moment.
public class MarioIdleMapTests
{
    [Fact]
    public void TapSpeedsTheMapAndCoinsUpThenTheyCalmDownAndCoinsKeepComing()
    {
        EngineLoop.Reset();
        var map = new GameObject("MarioMap").AddComponent<MarioGuaJiMap>();
        var coins = new GameObject("Coins").transform;
        coins.SetParent(map.transform);
        var uv = new GameObject("Map").AddComponent<TweenTextureUV>();
        PageWiring.Set(map, "coinParent", coins);
        PageWiring.Set(map, "Map", uv);
        EngineLoop.Frame();
        Assert.Equal(1, coins.childCount);
        Transform firstCoin = coins.GetChild(0);

        Input.SetTouches(new Touch { phase = TouchPhase.Began });
        EngineLoop.Frame();
        Assert.InRange(uv.timeScale, 1.4f, 1.5f);
        EngineLoop.RunFor(0.6f);
        Assert.Equal(1f, uv.timeScale);

        EngineLoop.RunFor(1.2f);   // 1.5 s at normal speed, less with the speed-up
        Assert.False(firstCoin);
        Assert.Equal(1, coins.childCount);   // the next coin
    }
}
