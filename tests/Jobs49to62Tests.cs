using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 49 to 62: the HeiDong gacha, the sign-ins, free coins, the activity framework and its timed events.

// Job 49: the HeiDong gacha: a draw costs 180 HeiDong coins, a ten-draw holds an S or better, and no fifty draws
// in a row go without an SS (the pity counter); what is drawn goes to the player, an item already owned as
// exchange coins.
public class HeiDongGachaTests
{
    // The draw's coroutine on the frame loop, as HeiDongEventManager starts it.
    static List<HeiDongKaiJiangRewardData> Draw(HeiDongDataManager heiDong, HeiDongOpenType type, out HeiDongRewardLevel best)
    {
        List<HeiDongKaiJiangRewardData> drawn = null;
        HeiDongRewardLevel level = HeiDongRewardLevel.C;
        bool done = false;
        new GameObject("HeiDong").AddComponent<DrawHost>().StartCoroutine(
            heiDong.RandomReward(type, false, (rewards, top) => { drawn = rewards; level = top; done = true; }));
        Assert.True(EngineLoop.RunUntil(() => done, 600));
        best = level;
        return drawn;
    }

    class DrawHost : MonoBehaviour { }

    static string UserId => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();   // the start's

    [Fact]
    public void TenDrawsCostTheirCoinsHoldAnSOrBetterAndFiftyDrawsHoldAnSS()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        TestGame.LoadFontHolder();
        HeiDongDataManager heiDong = factory.GetHeiDongDataManager();
        int gold = factory.GetHuoBiDataService().GetCoinCount();
        heiDong.AddHeiDongHuoBi(FaLaoHuHang.JiaFaLao("CJHeiDongBi"), FaLaoHuHang.JiaFaLao("9000" + UserId), "test", "test");

        bool gotSS = false;
        int drawnGold = 0, exchangeCoins = 0;
        for (int i = 0; i < 5; i++)
        {
            var rewards = Draw(heiDong, HeiDongOpenType.Ten, out HeiDongRewardLevel best);
            Assert.Equal(10, rewards.Count);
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
        Assert.Null(Draw(heiDong, HeiDongOpenType.One, out _));   // no coins left for a draw
        Assert.Equal(gold + drawnGold, factory.GetHuoBiDataService().GetCoinCount());
        Assert.Equal(exchangeCoins, FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongExchangeCoinCount()).Replace(UserId, "").Parse());
        EventTest.LetSavesEnd();
    }
}

// Job 51: the daily (seven-day) sign-in: the first run registers one claim a day; today's claim counts once.
public class DailySignInTests
{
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

// Job 52: the thirty-day (SSQD) calendar: one day signed per server day, up to the table's last day.
public class SpecialSignInTests
{
    const int CanSign = 475, AllSigned = 470;

    [Fact]
    public void OneDayIsSignedPerServerDayUntilTheCalendarsLastDay()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        SSQDManager calendar = factory.GetThirtyDaysSignManager();
        Assert.Equal(2, calendar.GetThirtyDaysSignConfigs().Count);
        Assert.Equal(FaLaoHuHang.JiaFaLao(CanSign), calendar.GetTodayIsSigned());
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(calendar.GetTodaySignDayIndex()));
        calendar.SetTodayIsSign(true);
        Assert.NotEqual(FaLaoHuHang.JiaFaLao(CanSign), calendar.GetTodayIsSigned());   // done for today
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(calendar.GetTodaySignDayIndex()));

        EventTest.ServerTime("2000-01-02 00:10:00");
        Assert.Equal(FaLaoHuHang.JiaFaLao(CanSign), calendar.GetTodayIsSigned());
        Assert.Equal(2, FaLaoHuHang.JieFaLaoZheng(calendar.GetTodaySignDayIndex()));
        calendar.SetTodayIsSign(true);
        Assert.True(calendar.IsSignedAllDay());
        EventTest.ServerTime("2000-01-03 12:00:00");
        Assert.Equal(FaLaoHuHang.JiaFaLao(AllSigned), calendar.GetTodayIsSigned());
    }
}

// Job 55: free coins: six a day, the first at once, then one five minutes and four ten minutes after the previous
// claim; a new server day starts the count again.
public class FreeCoinTests
{
    [Fact]
    public void SixFreeCoinsADayEachAfterItsWaitAndANewDayStartsAgain()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        AdvertisingCollectionServiceImpl ads = factory.GetAdvertisingCollectionService();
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

// Job 58: the activity framework over the current (GongChang) and the previous (XunBao) event.
public class HuoDongFrameworkTests
{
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

// Job 60: the JXDG event's idle battle pays its income into the coins that upgrade the attacks.
public class JXDGEventTests
{
    [Fact]
    public void IdleBattleKillsABossAMinuteAndItsIncomeBuysAnAttackLevel()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        JXDGDataLoginManager jxdg = factory.GetJXDGDataLoginManager();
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

// Job 61: the XunBao event's hunt: a catch costs stamina and lands in the warehouse after its interval; fish sell for
// black-cat coins, a thousand of which make a white-cat coin that pays for the exchange.
public class XunBaoEventTests
{
    [Fact]
    public void ACatchSellsForCoinsThatPayForTheExchangeAndTheSpentStaminaStopsTheHunt()
    {
        var factory = EventTest.Start("1999-12-31 12:00:00");   // the program starts the day before the event
        XunBaoDataManager xunBao = factory.GetXunBaoDataManager();   // and makes the manager on its way home
        Assert.False(xunBao.IsActiveEvent());
        EventTest.ServerTime("2000-01-01 12:00:00");
        Assert.True(xunBao.IsActiveEvent());
        xunBao.HuiFuTiLiZhi();
        xunBao.StartOnceGuaJi(out string yuId, out string yuCount);
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(yuCount));
        EventTest.ServerTime("2000-01-01 12:00:05");   // the catch's four seconds have passed
        xunBao.CheckSaveGuaJiReward();
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(xunBao.GetCangKuYuCount(yuId)));
        xunBao.StartOnceGuaJi(out string noYu, out _);
        Assert.Equal("", noYu);   // the stamina is spent

        xunBao.YuChange2DuiHuanBi(xunBao.GetYuConfigs()[0], out long sold, out long coins, out long left, out _, out _);
        Assert.Equal((1, 1000, 0), (sold, coins, left));
        Assert.Equal(1, xunBao.HeiMaoChangeToBaiMao("test", "test"));
        xunBao.CheckRealHeiMaoBiCount();
        Assert.Equal(0, xunBao.GetHeiMaoBiCount());
        var exchange = xunBao.GetCurDuiHuanConfigs().First.Value;
        Assert.Equal("q000", Assert.Single(xunBao.DuiHuanItem(exchange)).rewardType);
        Assert.Null(xunBao.DuiHuanItem(exchange));   // the white-cat coin is spent
    }
}

// Job 62: the WuSuoPu event: each tap gives a chip per unlocked role, each chip pays the output skill's coins into a
// warehouse of fixed size; coins and energy, a hundred each, trade for an exchange coin.
public class WuSuoPuEventTests
{
    [Fact]
    public void ChipsFillTheWarehouseUpToItsSizeAndCoinsWithEnergyTradeForAnExchangeCoin()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        WuSuoPuDataManager wuSuoPu = factory.GetWuSuoPuDataManager();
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

// Job 59: the GongChang (factory) event's buildings, through their views over the event's data service.
public class GongChangEventTests
{
    // While the player's days of the event run, the factory makes its building's output into a pool of the
    // container's size; once they are over it makes nothing.
    [Fact]
    public void TheFactoryFillsItsPoolUpToTheContainerSizeWhileTheEventRunsAndMakesNothingAfter()
    {
        var factory = EventTest.Start("2000-01-01 12:00:00");
        GongChangHDDataService gongChang = factory.GetCurGongChangHuodong();
        Assert.True(gongChang.IsActiveEvent());
        Assert.Equal(20, FaLaoHuHang.JieFaLaoZheng(gongChang.GetWaitGetDuiHuanCoin()));   // the pool starts full
        gongChang.ClearGongChangWaitGetDuiHuanCoin();
        gongChang.RefreshStartShengChanTimes(true);

        EventTest.ServerTime("2000-01-01 12:03:30");   // a product of 5 every 60 ms, for minutes
        gongChang.RefreshStartShengChanTimesAndJiBI();
        Assert.Equal(20, FaLaoHuHang.JieFaLaoZheng(gongChang.GetWaitGetDuiHuanCoin()));

        gongChang.ClearGongChangWaitGetDuiHuanCoin();
        EventTest.ServerTime("2000-01-02 00:30:00");   // the player's one day is over
        gongChang.RefreshStartShengChanTimesAndJiBI();
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(gongChang.GetWaitGetDuiHuanCoin()));
    }

    [Fact]
    public void GongChangBuildingShowsItsCostAndNextBonusAndLevelsUpOnlyOnceItsCountdownIsPaidOff()
    {
        var data = EventTest.Start("2000-01-01 12:00:00").GetCurGongChangHuodong();

        var item = NewView<GongChangShengChanJianZhuLVUpItemViewModel, GongChangJianZhuLVUpItemView>("ShengChanJianZhu");
        Wire(item, typeof(GongChangJianZhuLVUpItemViewModelBase<GongChangJianZhuLVUpItemView, JianZhuBaseData>), "_curJianZhuType", JianZhuType.ShengChan);
        var skip = NewView<GongChangJianZhuSkipWindowItemViewModel, GongChangJianZhuSkipWindowItemView>("SkipItem");
        Wire(skip, typeof(GongChangJianZhuSkipWindowItemViewModel), "_curJianZhuType", JianZhuType.ShengChan);
        int noCoin = 0, levelUps = 0;
        var openedSkip = new List<JianZhuType>();
        item.SetClickLevelUpCallBack(() => noCoin++, null, openedSkip.Add);
        item.SetLevelUpSuccessDo(() => levelUps++);
        skip.SetHuoBiBuZhuDo(() => noCoin++);

        item.ShowView(true);
        Assert.Equal("100", Label(item, "_labLVUpNeedCost"));
        Assert.EndsWith("5", Label(item, "_curLevelAddCount"));
        Assert.EndsWith("8", Label(item, "_nextLevelAddCount"));

        // Without the building coins nothing starts.
        Click(item, "ClickLevelUp");
        Assert.Equal(1, noCoin);
        Assert.True(Shown(item, "_gobLvUpButton"));

        data.AddGongChangBattleBi(FaLaoHuHang.JiaFaLao(150), "test", "test", false);
        Click(item, "ClickLevelUp");
        Assert.Equal(50, FaLaoHuHang.JieFaLaoZheng(data.GetGongChangBattleBi()));
        Assert.True(Shown(item, "_gobJiaSuButton"));
        Click(item, "ClickCompleteLvUp");
        Assert.Equal(1, FaLaoHuHang.JieFaLaoZheng(data.GetJianZhuLevel(JianZhuType.ShengChan)));

        // Skipping the ten-minute countdown costs speed-up coins: none, then enough.
        Click(item, "ClickJiaSu");
        Assert.Equal(new[] { JianZhuType.ShengChan }, openedSkip);
        skip.ShowView(true);
        int skipCost = FaLaoHuHang.JieFaLaoZheng(data.GetJianZhuSkipNeedHuoBiCount(JianZhuType.ShengChan));
        Assert.Equal(skipCost.ToString(), Label(skip, "_labSkipNeedCost"));
        Click(skip, "ClickSkip");
        Assert.Equal(2, noCoin);
        data.AddGongChangShiJianCoin(FaLaoHuHang.JiaFaLao(skipCost), "test", "test", false);
        Click(skip, "ClickSkip");
        Assert.Equal(0, FaLaoHuHang.JieFaLaoZheng(data.GetGongChangShiJianCoi()));

        EngineLoop.Frame();
        Assert.True(Shown(item, "_gobCompleteLvUpButton"));
        Assert.Equal(0, levelUps);
        Click(item, "ClickCompleteLvUp");
        Assert.Equal(1, levelUps);
        Assert.Equal(2, FaLaoHuHang.JieFaLaoZheng(data.GetJianZhuLevel(JianZhuType.ShengChan)));
        Assert.Equal("250", Label(item, "_labLVUpNeedCost"));
        Assert.EndsWith("12", Label(item, "_nextLevelAddCount"));
    }

    // A view and its view model on one object, with each widget the prefab would reference.
    static TModel NewView<TModel, TView>(string name) where TModel : Component where TView : Component
    {
        var go = new GameObject(name);
        var view = go.AddComponent<TView>();
        for (var type = typeof(TView); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                var child = new GameObject(field.Name);
                child.transform.SetParent(go.transform);
                if (field.FieldType == typeof(GameObject)) field.SetValue(view, child);
                else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(view, child.AddComponent(field.FieldType));
                else UnityEngine.Object.Destroy(child);
            }
        }
        return go.AddComponent<TModel>();
    }

    static void Wire(object target, System.Type type, string field, object value) =>
        type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    // The button's onClick names the view model's method, as NGUI buttons do.
    static void Click(MonoBehaviour target, string method) =>
        EventDelegate.Execute(new List<EventDelegate> { new EventDelegate(target, method) });

    static object Widget(Component model, string field)
    {
        foreach (var view in model.GetComponents<MonoBehaviour>())
        {
            for (var type = view.GetType(); type != null; type = type.BaseType)
            {
                var f = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(view);
            }
        }
        return null;
    }

    static string Label(Component model, string field) => ((UILabel)Widget(model, field)).text;

    static bool Shown(Component model, string field) => ((GameObject)Widget(model, field)).activeSelf;
}
