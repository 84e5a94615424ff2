using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The run's parts as the player reaches them: each from the home page, most in a run started by its play button (TheRun).

// The levels of a run: the roads the rig lays ahead come from the level's road list, level after level.
public class LevelSelectionTests
{
    [Fact]
    public void ATravelRunLaysItsLevelsRoadsInTurnAndTheLevelGroupsLoopFromTheSeventh()
    {
        using var home = TestGame.Home();
        Player runner = TheRun.Start();
        LevelManager levels = runner.levelManager;
        Assert.Equal("lv_Travel_02", levels.GetCurrentLevel());   // the first level's two roads are laid, the second's are next
        Assert.True(EngineLoop.RunUntil(() => levels.GetCurrentLevel() == "lv_Travel_03", 900));   // in the middle lane, past them
        Assert.True(runner.alive);
        Assert.InRange(runner.transform.position.z, 2 * Path.roadLength - 8, 2 * Path.roadLength);   // at the end of the second road, as the fourth is laid
        var next = Enumerable.Range(0, 6).Select(_ =>   // each laid as the runner nears the last one's end
        {
            string laid = levels.GetCurrentLevel();
            Assert.True(EngineLoop.RunUntil(() => levels.GetCurrentLevel() != laid, 900));
            Assert.True(runner.alive);
            return levels.GetCurrentLevel();
        }).ToList();
        Assert.Equal(new[] { "lv_Travel_04", "lv_Travel_05", "lv_Travel_06", "lv_Travel_07", "lv_Travel_08", "lv_Travel_07" }, next);
        Assert.Empty(home.Exceptions);
    }
}

// The play list's easy travel runs its mode's level groups; hard travel stays locked with a tip until
// the dark mode's last level is won.
public class TravelModeLevelTests
{
    [Fact]
    public void TheEasyTravelButtonRunsTheEasyModesLevelGroupsAndTheHardTravelButtonTipsThatItIsLocked()
    {
        using var home = TestGame.Home();
        PageWiring.Tap(Object.FindObjectOfType<HomePageTravalButton>(), "InitChooseModeBtn");   // the play list shows its modes
        UILabel tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").transform.GetChild(0).GetComponent<UILabel>();
        PageWiring.Tap(Object.FindObjectOfType<HardTravelModeButton>(), "ClickBtn");
        Assert.Equal(string.Format(TheRun.Factory.GetQuaviRiaDataService().GetLanguage("HellTravelUnlockTips"), 30), tip.text);
        Assert.NotEqual("SC_Game", SceneManager.GetActiveScene().name);

        Player runner = TheRun.Start(() => PageWiring.Tap(Object.FindObjectOfType<EasyTravelModeButton>(), "ClickBtn"));
        Assert.Equal(GAMEPLAYMODE.EASYTTRAVEL, TheRun.Factory.GetGameStatisticsService().GetStartGameMode());
        LevelManager levels = runner.levelManager;
        Assert.Equal("lv_Travel_02", levels.GetCurrentLevel());   // level_groups_easymode: its first level laid, its second next
        Assert.True(EngineLoop.RunUntil(() => levels.GetCurrentLevel() == "lv_Travel_03", 900));   // in the middle lane, past them
        Assert.Empty(home.Exceptions);
    }
}

// The runner's lane changes from swipes, a lane in 0.18 s, bounded by the outer lanes (narrower in fever).
public class RunnerMovementTests
{
    [Fact]
    public void ASwipeMovesTheRunnerOneLaneIn018SecondsNeverPastTheOuterLaneAndFeverNarrowsTheRoad()
    {
        using var home = TestGame.Home();
        var (runner, feverButton) = FeverTests.FullEnergyBar();   // in the left lane
        BasicLeftRigthMovement lanes = runner.basicLeftRigthMovement;
        System.Func<float> x = () => runner.transform.localPosition.x;

        TheRun.Swipe(-300, 0);
        EngineLoop.Frames(3);
        Assert.InRange(x(), -5.9f, -3.1f);   // on its way
        EngineLoop.Frames(9);
        Assert.Equal(-6f, x());
        Assert.Equal(-2, lanes.GetNowRoadIndex());

        for (int i = 0; i < 2; i++) { TheRun.Swipe(-300, 0); EngineLoop.Frames(12); }
        Assert.Equal(-3, lanes.GetNowRoadIndex());   // the outer lane
        Assert.Equal(-9f, x());

        PageWiring.Tap(feverButton, "FeverEnter");   // the fever's road, its middle lane, once the runner runs there
        Assert.True(EngineLoop.RunUntil(() => runner.isFever && !runner.isStop, 600));
        Assert.Equal(0f, x());
        for (int i = 0; i < 6; i++) { TheRun.Swipe(300, 0); EngineLoop.Frames(12); }
        Assert.Equal(2, lanes.GetNowRoadIndex());
        Assert.Equal(6f, x());
        Assert.Empty(home.Exceptions);
    }
}

// The pre-game tools of a dark run (the dark page's start): the attack boost costs its price in diamonds and
// raises the runner's attack; without enough diamonds the page asks for gems.
public class PreGameToolTests
{
    [Fact]
    public void TheAttackBoostCostsItsPriceInDiamondsAndRaisesTheRunnersAttackAndWithoutEnoughDiamondsAsksForGems()
    {
        using var home = TestGame.Home();
        using var dark = RunModeTests.DarkRun();
        Player runner = TheRun.Start(RunModeTests.OpenDarkPageAndStart);
        VwCells4PreUseBuff cell = Object.FindObjectsOfType<VwCells4PreUseBuff>().Single(c => c.name == "Player_Icon_ARMS_Big");
        var price = cell.transform.Find("items/Gems_lable").GetComponent<UILabel>();
        UILabel tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").transform.GetChild(0).GetComponent<UILabel>();
        var wallet = TheRun.Factory.GetHuoBiDataService();
        int attack = int.Parse(runner.ingamedatamanager.GetCurPlayerShowATK());
        Assert.Equal("10", price.text);   // PregameToolData's price of t009
        int diamonds = wallet.GetDiamondCount();
        Assert.True(diamonds < 10);

        cell.Call4OnClickTool();
        Assert.Equal(diamonds, wallet.GetDiamondCount());
        Assert.Equal(TheRun.Factory.GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_NeedMoreGems"), tip.text);
        Assert.Equal(attack.ToString(), runner.ingamedatamanager.GetCurPlayerShowATK());

        wallet.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(10), "test", "reward");
        cell.Call4OnClickTool();
        Assert.Equal(diamonds, wallet.GetDiamondCount());
        Assert.Equal((attack + 1).ToString(), runner.ingamedatamanager.GetCurPlayerShowATK());
        Assert.True(cell.transform.Find("xuanzhong").gameObject.activeSelf);
        Assert.False(cell.GetComponent<BoxCollider>().enabled);
        Assert.Empty(home.Exceptions);
    }
}

// Fever, open once easy travel is completed: a travel run's left lane holds the levels' energy, which fills the
// bar in the second level; the full bar's fever button carries the runner onto the fever's road, in the fever's world; the
// fever's roads are laid there, its levels in turn (lv_fever_01, then lv_fever_02, whose end trigger ends the fever on
// the second road), and the runner comes back to the road at the revive point ahead of where it left.
public class FeverTests
{
    // Easy travel completed (which opens normal travel and the fever), a travel run in the left lane until the bar is full.
    internal static (Player, GameFeverJinRuViewModel) FullEnergyBar()
    {
        Player runner = TheRun.Start(() => PageWiring.Tap(Object.FindObjectOfType<EasyTravelModeButton>(), "ClickBtn"));
        Assert.True(EngineLoop.RunUntil(() => !runner.isControl, 1200));
        TheRun.GoHome(TheRun.Result(900));
        runner = TheRun.Start();
        Assert.True(EngineLoop.RunUntil(() => !runner.isInPreGameToolPage && TheRun.OnGround(runner), 300));
        TheRun.Swipe(-300, 0);   // the left lane: the levels' energy, clear of the monsters of the right
        var button = PageWiring.Get<GameFeverJinRuViewModel>(GameBattleManager.instance, "_CurFeverBtnVM");
        Assert.True(EngineLoop.RunUntil(() => runner.ingamedatamanager.getEnergy() >= runner.ingamedatamanager.GetCurMaxEnergy(), 1800));
        Assert.True(runner.alive && button.gameObject.activeSelf);   // the bar full, in the second level: the fever's button
        return (runner, button);
    }

    // Back from a fever the runner stands only on the levels' road pieces, on every lane, road after road.
    static void RunsOnOverThreeRoads(Player runner)
    {
        float from = runner.transform.position.z;
        Assert.True(EngineLoop.RunUntil(() => !runner.alive || runner.transform.position.z > from + 3 * Path.roadLength, 1500));
        Assert.True(runner.alive && TheRun.OnGround(runner), runner.transform.position.ToString());
    }

    [Fact]
    public void AFullEnergyBarsButtonEntersTheFeverWhoseRoadsAndLevelsLeadToItsEndAndTheRunnerComesBackToTheRoadAndRunsOn()
    {
        using var home = TestGame.Home();
        var (runner, button) = FullEnergyBar();
        float left = runner.transform.position.z;
        PageWiring.Tap(button, "FeverEnter");
        Assert.True(runner.feverModeManager.isInFever);
        Assert.True(EngineLoop.RunUntil(() => runner.isFever, 300));   // after the entry's camera moves
        Assert.Same(GameObject.Find("road-Fever-Start").transform.GetChild(0).GetComponent<Path>(), runner.roadFollower.pathScript);
        Assert.Equal((4000f, 4001f), (runner.transform.position.x, runner.transform.position.y));
        float feverEnd = 0;
        Assert.True(EngineLoop.RunUntil(() =>
        {
            Assert.True(runner.transform.position.x == 4000f, runner.transform.position + " " + runner.roadFollower.pathScript.transform.parent.name);   // every fever road in the fever's world
            feverEnd = runner.transform.position.z;
            return !runner.isFever;
        }, 1200));
        Assert.InRange(feverEnd, Path.roadLength + 20, Path.roadLength + 30);   // lv_fever_02's end, on the second fever road
        Assert.True(EngineLoop.RunUntil(() => runner.isControl && runner.transform.position.x < 1, 600));
        Assert.Equal("road-vvv", runner.roadFollower.pathScript.transform.parent.name);   // back on the road,
        Assert.Equal(232 + 130, runner.transform.position.z, 1);   // at the revive point ahead on the road it left (lv_Travel_02's)
        Assert.True(left < 232 + 130);
        Assert.True(EngineLoop.RunUntil(() => TheRun.OnGround(runner) && !runner.isStop, 300));
        for (int i = 0; i < 4; i++) { TheRun.Swipe(300, 0); EngineLoop.Frames(12); }
        Assert.Equal(9f, runner.transform.localPosition.x);   // the outer lane: the level's road pieces laid again from that
        RunsOnOverThreeRoads(runner);                           // road and the next, then level after level, cover every lane
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // A fever tapped at a road's start comes back at the revive point at that road's end (lv_Travel_03's, 110 into its
    // first road); one tapped in a road's last metres, at the revive point on the next road (130 in): the level is laid
    // again from the road the runner comes back to, and the road after next, laid as the runner reaches the next one, gets
    // its road pieces too.
    [Theory]
    [InlineData(464f, 464 + 110)]
    [InlineData(464 + 111.5f, 464 + 130)]
    public void AFeverTappedAnywhereInARoadComesBackAtTheRevivePointAheadAndRunsOn(float tap, float back)
    {
        using var home = TestGame.Home();
        var (runner, button) = FullEnergyBar();
        Assert.True(EngineLoop.RunUntil(() => runner.transform.position.z >= tap, 900));
        PageWiring.Tap(button, "FeverEnter");
        Assert.True(EngineLoop.RunUntil(() => runner.isFever, 300));
        Assert.True(EngineLoop.RunUntil(() => !runner.isFever, 1200));
        Assert.True(EngineLoop.RunUntil(() => runner.isControl && runner.transform.position.x < 1, 600));
        Assert.Equal(back, runner.transform.position.z, 1);
        RunsOnOverThreeRoads(runner);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // Every fever after a run's first takes the difficulty table's fallback (6), whose roads lead to its end too: back
    // from the first, the bar fills again in the left lane (to 200 now), the second fever comes back to the road, and the
    // run, its runner dead in the right lane's monsters, ends on its own on the result page.
    [Fact]
    public void ASecondFeverInARunEndsLikeTheFirstAndTheRunEndsOnItsResultPage()
    {
        using var home = TestGame.Home();
        var (runner, button) = FullEnergyBar();
        for (int fever = 1; fever <= 2; fever++)
        {
            if (fever == 2)
            {
                TheRun.Swipe(-300, 0);   // from the middle lane to the left lane's energy
                Assert.True(EngineLoop.RunUntil(() => runner.ingamedatamanager.getEnergy() >= 200, 1800));
                Assert.True(button.gameObject.activeSelf);
            }
            PageWiring.Tap(button, "FeverEnter");
            Assert.True(EngineLoop.RunUntil(() => runner.isFever, 300));
            float feverEnd = 0;
            Assert.True(EngineLoop.RunUntil(() => { feverEnd = runner.transform.position.z; return !runner.isFever; }, 1200));
            Assert.InRange(feverEnd, Path.roadLength + 20, Path.roadLength + 30);   // lv_fever_02's end, on the second fever road
            Assert.True(EngineLoop.RunUntil(() => runner.isControl && runner.transform.position.x < 1 && TheRun.OnGround(runner), 600));
        }
        for (int i = 0; i < 2; i++) { TheRun.Swipe(300, 0); EngineLoop.Frames(12); }   // the right lane's monsters
        TheRun.Result(1800);
        Assert.False(runner.alive);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The run's HUD: the combo counter, its level names and the score bonus a combo gives.
public class HudTests
{
    [Fact]
    public void TheComboHudCountsNamesTheLevelsAt10And30AndTheScoreBonusGrows2PercentAComboUpTo50()
    {
        using var home = TestGame.Home();
        Player runner = TheRun.Start();
        var hud = GameBattleManager.instance;
        UILabel count = PageWiring.Get<UILabel>(hud.GetComponentInChildren<GameComboCountUIView>(true), "_labCount");
        UILabel level = PageWiring.Get<UILabel>(hud.GetComponentInChildren<GameComboLevelUIView>(true), "_labLevel");
        UILabel bonus = PageWiring.Get<UILabel>(hud.GetComponentInChildren<GameFenShuJiaChengView>(true), "Lable");
        System.Func<int, int> comboTo = combo =>
        {
            while (runner.ingamedatamanager.GetCurrentCombo() < combo) runner.ingamedatamanager.TriggerCombo();   // a monster killed in time
            return int.Parse(bonus.text.Trim('+', '%'));
        };

        int bonusAt10 = comboTo(10);
        Assert.Equal("10", count.text);
        Assert.Equal("D", level.text);
        int bonusAt30 = comboTo(30);
        Assert.Equal("30", count.text);
        Assert.Equal("C", level.text);
        Assert.Equal(40, bonusAt30 - bonusAt10);
        Assert.Equal(comboTo(50), comboTo(60));
        Assert.Equal(bonusAt10 + 80, comboTo(50));
        Assert.Empty(home.Exceptions);
    }
}

// The save point at the level's end lifts the run's level (where a revive restarts); the pause button stops the
// run on the pause page, whose resume runs it on.
public class SavePointTests
{
    [Fact]
    public void TheLevelsSavePointLiftsTheRunsLevelAndCountsAFullBloodLevel()
    {
        using var home = TestGame.Home();
        Player runner = TheRun.Start();
        var save = runner.ingamedatamanager.temporarySavePointDataManager;
        int level = save.GetDifficultLevel();
        Assert.True(EngineLoop.RunUntil(() => save.GetDifficultLevel() > level, 900));   // in the middle lane, past the monsters
        Assert.InRange(runner.transform.position.z, 224, 227);
        Assert.Equal(level + 1, save.GetDifficultLevel());
        Assert.Equal(1, save.GetCompleteLevelFullBloodTimes());
        Assert.Empty(home.Exceptions);
    }

    [Fact]
    public void ThePauseButtonStopsTheRunOnThePausePageAndItsResumeRunsItOnAgain()
    {
        using var home = TestGame.Home();
        Player runner = TheRun.Start();
        Assert.True(EngineLoop.RunUntil(() => !runner.isInPreGameToolPage, 300));   // past the pre-game tools
        PageWiring.Tap(PageWiring.Get<GamePauseBthViewModel>(GameBattleManager.instance, "_curgamePauseBthVM"), "PauseFun");
        EngineLoop.Frames(5);
        RebirthPauseTravelViewModel page = Object.FindObjectOfType<RebirthPauseTravelViewModel>();
        Assert.NotNull(page);
        Assert.True(runner.isPause);
        float z = runner.transform.position.z;
        EngineLoop.Frames(60);
        Assert.Equal(z, runner.transform.position.z);

        typeof(RebirthPauseBaseViewModel).GetMethod("ClickReduceGame", System.Reflection.BindingFlags.Instance
            | System.Reflection.BindingFlags.NonPublic).Invoke(page, null);
        Assert.True(EngineLoop.RunUntil(() => !runner.isPause && runner.transform.position.z > z + 10, 600));
        Assert.True(PageWiring.Get<bool>(page.GetComponent<BrireRel.ViewBase>(), "mIsHidden"));
        Assert.Empty(home.Exceptions);
    }
}

// A death with no diamonds: the revive window's diamond button opens the revive's diamond sale (the day's
// diamonds, UI/NewRebirth/DiamondDaliy); unpaid, the store refuses it, and the sale closes itself on the revive window,
// whose count-down ends the run on the result page; approved, the sale pays its diamonds, which buy the revive. The next
// revive (200 diamonds) offers a diamond pack (HuoBiSaleData, UI/NewRebirth/DiamondNormal), refused unpaid, paid approved.
public class DiamondReviveTests
{
    // The player's address is in Japan, where a travel run's first revive is free and the next one costs diamonds.
    static TestGame.HomeSession Home() => TestGame.Home(onServer: () => JinxServer.JinxServerStandIn.RegisterCountry("127.0.0.1", "JP"));

    static RebirthPauseTravelViewModel ReviveWindow(Player runner)
    {
        TheRun.Swipe(300, 0);   // the right lane's monsters
        Assert.True(EngineLoop.RunUntil(() => !runner.alive, 900));
        RebirthPauseTravelViewModel revive = null;
        Assert.True(EngineLoop.RunUntil(() => (revive = Object.FindObjectOfType<RebirthPauseTravelViewModel>()) != null
            && !PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"), 300));
        return revive;
    }

    static void TapFirstButton(RebirthPauseTravelViewModel revive) => typeof(RebirthPauseBaseViewModel).GetMethod("ClickRebirthBth1Fun",
        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(revive, null);

    static (Player, RebirthPauseTravelViewModel, RebirthPauseDaliyDamondViewModel) DieAndOpenTheDiamondSale()
    {
        Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return UserLocation.CountryLevel == CountryLevel.A; }, 3000));
        Player runner = TheRun.Start();
        TapFirstButton(ReviveWindow(runner));   // the free revive
        Assert.True(EngineLoop.RunUntil(() => runner.alive && runner.isControl, 600));
        RebirthPauseTravelViewModel revive = ReviveWindow(runner);
        Assert.Equal(0, TheRun.Factory.GetHuoBiDataService().GetDiamondCount());
        TapFirstButton(revive);   // now the diamond revive
        RebirthPauseDaliyDamondViewModel sale = null;
        Assert.True(EngineLoop.RunUntil(() => (sale = Object.FindObjectOfType<RebirthPauseDaliyDamondViewModel>()) != null, 60));
        EngineLoop.Frame();
        Assert.False(PageWiring.Get<bool>(sale.GetComponent<BrireRel.ViewBase>(), "mIsHidden"));
        Assert.True(PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"));
        return (runner, revive, sale);
    }

    [Fact]
    public void WithNoDiamondsTheDiamondReviveOffersTheDaysDiamondsWhichTheStoreRefusesUnpaidAndTheRunEndsOnTheResultPage()
    {
        using var home = Home();
        var (runner, revive, sale) = DieAndOpenTheDiamondSale();
        PageWiring.Tap(sale, "DiamondDailyOnclick");   // no points: the purchase with money, refused
        Assert.True(TestGame.Wait(() => PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").activeSelf));
        Assert.Equal(0, TheRun.Factory.GetHuoBiDataService().GetDiamondCount());
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<bool>(sale.GetComponent<BrireRel.ViewBase>(), "mIsHidden"), 600));   // its count-down ends
        Assert.False(PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"));   // back on the revive window
        TheRun.Result(900);   // whose count-down ends the run
        Assert.False(runner.alive);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void AnApprovedPurchaseOfTheDaysDiamondsBuysTheReviveAndThe200DiamondReviveOffersItsPackRefusedUnpaidPaidApproved()
    {
        using var home = Home();
        var (runner, revive, sale) = DieAndOpenTheDiamondSale();
        UnityEngine.Purchasing.StandInStore.Approve("SALE_DiamondDaily");
        PageWiring.Tap(sale, "DiamondDailyOnclick");
        var wallet = TheRun.Factory.GetHuoBiDataService();
        Assert.True(TestGame.Wait(() => runner.alive && runner.isControl));   // revived by the day's 100 diamonds,
        Assert.Equal(0, wallet.GetDiamondCount());   // all spent on it (100 after a free one)

        // The next revive costs 200 and the day's diamonds are taken: the diamond page offers the first pack of 200 or more.
        TapFirstButton(ReviveWindow(runner));
        RebirthPauseNormalDamondViewModel pack = null;
        Assert.True(EngineLoop.RunUntil(() => (pack = Object.FindObjectOfType<RebirthPauseNormalDamondViewModel>()) != null, 60));
        EngineLoop.Frame();
        Assert.Equal("300", PageWiring.Get<UILabel>(pack.GetComponent<RebirthPauseNormalDamondView>(), "_labZuanShiCount").text);
        PageWiring.Tap(pack, "DiamondNormalOnclick");   // unpaid: refused
        Assert.True(EngineLoop.RunUntil(() => EventTest.Tip() == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed"), 60));
        Assert.Equal(0, wallet.GetDiamondCount());
        UnityEngine.Purchasing.StandInStore.Approve("GEMS_MARKET_GOODS_1");
        PageWiring.Tap(pack, "DiamondNormalOnclick");
        Assert.True(TestGame.Wait(() => runner.alive && runner.isControl));   // revived:
        Assert.Equal(100, wallet.GetDiamondCount());   // the pack's 300 less the revive's 200
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The run modes: normal travel, in the play list, opens once easy travel is completed; the dark page's start
// runs the dark level's maps in turn; Gold City levels open at their travel record.
public class RunModeTests
{
    // A dark run leaves the service's dark mode on until its result page goes home: the test's end turns it off.
    public static System.IDisposable DarkRun() => new Ending(() => GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().SetisDarkMode(false));

    sealed class Ending : System.IDisposable
    {
        readonly System.Action end;
        public Ending(System.Action end) { this.end = end; }
        public void Dispose() => end();
    }

    // The home page's dark-mode entry, then the page's start of the current dark level.
    public static void OpenDarkPageAndStart()
    {
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "StartGuanQiaMode");
        JinxDarkPageContral page = null;
        Assert.True(EngineLoop.RunUntil(() => (page = Object.FindObjectOfType<JinxDarkPageContral>()) != null, 60));
        EngineLoop.Frame();   // the page starts (and listens for its start)
        page.StartLevelModeGame();
    }

    [Fact]
    public void NormalTravelStaysLockedWithATipUntilAnEasyTravelRunCompletesEasyTravelThenStartsATravelRun()
    {
        using var home = TestGame.Home();
        NormalTravelModeButton button() => Resources.FindObjectsOfTypeAll(typeof(NormalTravelModeButton)).Cast<NormalTravelModeButton>().Single();
        UILabel tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").transform.GetChild(0).GetComponent<UILabel>();
        PageWiring.Tap(Object.FindObjectOfType<HomePageTravalButton>(), "InitChooseModeBtn");   // the play list shows its modes
        Assert.True(PageWiring.Get<GameObject>(button(), "gobjLock").activeSelf);
        PageWiring.Tap(button(), "ClickBtn");
        Assert.Equal(TheRun.Factory.GetQuaviRiaDataService().GetLanguage("EasyUnlock_Tip"), tip.text);
        Assert.NotEqual("SC_Game", SceneManager.GetActiveScene().name);

        var stats = TheRun.Factory.GetGameStatisticsService();
        Player runner = TheRun.Start(() => PageWiring.Tap(Object.FindObjectOfType<EasyTravelModeButton>(), "ClickBtn"));
        Assert.True(EngineLoop.RunUntil(() => !runner.isControl, 1200));   // the end of the easy travel's level, in the middle lane
        Assert.InRange(runner.transform.position.z, 226, 232);
        Assert.True(runner.alive);
        ResultNewPageModel result = TheRun.Result(900);   // after the ending's slow motion
        Assert.True(stats.GetIsCompleteEasyTravel());
        TheRun.GoHome(result);

        PageWiring.Tap(Object.FindObjectOfType<HomePageTravalButton>(), "InitChooseModeBtn");
        Assert.False(PageWiring.Get<GameObject>(button(), "gobjLock").activeSelf);
        TheRun.Start(() => PageWiring.Tap(button(), "ClickBtn"));
        Assert.Equal(GAMEPLAYMODE.TRAVEL, stats.GetStartGameMode());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // Dark level 1's maps: lv_Travel_01, then its closing map, whose battle end wins the level.
    [Fact]
    public void TheDarkPagesStartRunsTheDarkLevelsMapsInTurnAndWinningItMakesTheNextOneCurrent()
    {
        using var home = TestGame.Home();
        GameLevelModeStatisticsService modes = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        Assert.Equal(1, modes.GetcurDarkModeLevel());
        using var dark = DarkRun();
        Player runner = TheRun.Start(OpenDarkPageAndStart);
        Assert.Equal(GAMEPLAYMODE.DARK, TheRun.Factory.GetGameStatisticsService().GetStartGameMode());
        LevelManager levels = runner.levelManager;
        Assert.Equal("lv_LevelModeEnd_01", levels.GetCurrentLevel());   // JinxLevelModeDataList, level 1: its first map laid, its second next
        Assert.True(EngineLoop.RunUntil(() => !runner.isControl, 1800));   // in the middle lane, to the closing map's end
        Assert.InRange(runner.transform.position.z, 2 * 232 - 6, 2 * 232);
        ResultNewPageModel result = TheRun.Result(900);
        Assert.True(modes.GetDarkModeLevelisCompelet(1));   // won
        JobHome.Grant("w332");   // a weapon at level 1, below level 2's unlock (7, as the dark mode's own)
        Assert.Equal(2, modes.GetcurDarkModeLevel());
        Assert.Equal(TiaoZhanZhuangTai.FEATURE, modes.GetTiaoZhanZhuangTai(2));
        TheRun.GoHome(result);
        Assert.False(modes.GetisDarkMode());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // A new player's Gold City page, before any run: its start tells the level opens at travel 2 and points the player
    // out; closed, the home page shows again through to its end, the tap-to-play hint up (its first child hidden) and the
    // buttons free.
    [Fact]
    public void TheGoldCityPageClosedBeforeAnyRunShowsTheHomeThroughToItsTapToPlayHint()
    {
        using var home = TestGame.Home();
        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ToGoldCityPage");
        JinxGoldCityPageContral page = null;
        Assert.True(EngineLoop.RunUntil(() => (page = Object.FindObjectOfType<JinxGoldCityPageContral>()) != null, 60));
        EngineLoop.Frame();   // the page starts (and listens for its start)
        page.StartLevelModeGame();
        Assert.True(PageWiring.Get<GameObject>(page, "GobjGuideCloseToUpWeapon").activeSelf);   // locked: the way out shown
        PageWiring.Tap(page, "ClosePage");
        var hint = PageWiring.Get<GameObject>(JinXHomeUiController.ShareInstance, "GobjGuide_TapToPlay");
        Assert.True(EngineLoop.RunUntil(() => hint.activeSelf && !MyButton.isFreeze, 120));
        Assert.False(hint.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // Gold City level 0 (open at travel 2, the mode's own unlock) has the same maps; level 1 opens at travel 3.
    [Fact]
    public void TheGoldCityPagesStartRunsItsLevelToItsWinAndTheNextLevelOpensOnlyOnceTheTravelRecordReachesItsUnlockTravel()
    {
        using var home = TestGame.Home();
        var stats = TheRun.Factory.GetGameStatisticsService();
        GameLevelModeStatisticsService modes = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        stats.SetMaxTravel(FaLaoHuHang.JiaFaLao(2), "NORMALTRAVEL");   // the travel record, as travel runs raise it
        JinxGoldCityPageContral page = null;
        Player runner = TheRun.Start(() =>
        {
            PageWiring.Tap(JinXHomeUiController.ShareInstance, "ToGoldCityPage");
            Assert.True(EngineLoop.RunUntil(() => (page = Object.FindObjectOfType<JinxGoldCityPageContral>()) != null, 60));
            Assert.True(modes.isUnlockGoldCityMode());
            Assert.Equal(0, modes.GetcurGoldCityModeLevel());
            Assert.True(modes.GetGoldCityModeLevelTraveliSUnlock(0));
            EngineLoop.Frame();   // the page starts (and listens for its start)
            page.StartLevelModeGame();
        });
        Assert.Equal(GAMEPLAYMODE.LIGHT, stats.GetStartGameMode());
        Assert.Equal("lv_LevelModeEnd_01", runner.levelManager.GetCurrentLevel());   // JinxGoldCityLevelModeDataList, level 0
        Assert.True(EngineLoop.RunUntil(() => !runner.isControl, 1800));
        Assert.InRange(runner.transform.position.z, 2 * 232 - 6, 2 * 232);
        ResultNewPageModel result = TheRun.Result(900);
        Assert.True(modes.GetGoldCityModeLevelisCompelet(0));   // won
        Assert.Equal(1, modes.GetcurGoldCityModeLevel());
        Assert.Equal(TiaoZhanZhuangTai.FEATURE, modes.GetGoldCityTiaoZhanZhuangTai(1));   // still locked at travel 2
        TheRun.GoHome(result);
        Assert.False(modes.GetisGoldCityMode());
        stats.SetMaxTravel(FaLaoHuHang.JiaFaLao(3), "NORMALTRAVEL");
        modes.SetGoldCityModeUnlockIndex(1);   // as the level list does for a won level (JinxGoldCityTiaoZhanNormalItem)
        Assert.Equal(TiaoZhanZhuangTai.NOW, modes.GetGoldCityTiaoZhanZhuangTai(1));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The level gifts: the home's level-gift button opens the window, which offers a new character's level-1 gift;
// its claim opens the gift's chest (b100) on the reward page, whose rewards pay, and the window then names the next
// gift's level, not reached yet.
public class LevelGiftTests
{
    [Fact]
    public void TheLevelGiftWindowsClaimOpensTheGiftsChestWhichPaysAndTheWindowThenTipsAtTheNextGift()
    {
        using var home = TestGame.Home();
        var wallet = TheRun.Factory.GetHuoBiDataService();
        int coins = wallet.GetCoinCount();
        var shelf = PageWiring.Get<HomeShouNaControlModel>(JinXHomeUiController.ShareInstance, "ShouNaControl");
        PageWiring.Tap(shelf, "LVGiftClickBtn2View");
        JinxLevelGiftWindow window = null;
        Assert.True(EngineLoop.RunUntil(() => (window = Object.FindObjectOfType<JinxLevelGiftWindow>()) != null, 60));
        GameObject page = PageWiring.Get<GameObject>(window, "gobjVwLvlGit");
        GameObject claim = PageWiring.Get<GameObject>(window, "gobjVwBtnWatch");
        UILabel level = PageWiring.Get<UILabel>(window, "labVwLvl");
        UILabel tips = PageWiring.Get<UILabel>(window, "TipsLable");
        Assert.True(page.activeSelf);
        Assert.True(claim.activeSelf);
        Assert.Equal("Lv.1", level.text);
        Assert.True(PageWiring.Get<GameObject>(window, "GobjGetBtnGuidePoint").activeSelf);   // the window's guide points at the claim

        PageWiring.Tap(window, "ClickBtnWacth");   // the claim: the gift's chest on the reward page
        ChestPlayingUIController chest = null;
        Assert.True(TestGame.Wait(() => (chest = Object.FindObjectsOfType<ChestPlayingUIController>()
            .FirstOrDefault(c => PageWiring.Get<GameObject>(c, "openChestButton").activeSelf)) != null && !MyButton.isFreeze));
        PageWiring.Tap(chest, "OpenTreasureChest");
        TestGame.TakeRewards();
        Assert.Equal(100, wallet.GetCoinCount() - coins);   // ChestProbability's b100: 100 coins
        Assert.Equal(1, TheRun.Factory.GetJinxRoleService().GetDefaultCharacter().lastLvfGift);
        Assert.True(page.activeSelf);   // the next gift, at level 2, not reached
        Assert.False(claim.activeSelf);
        Assert.Equal("Lv.2", level.text);
        Assert.Contains("Lv.2", tips.text);
        Assert.True(ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.LevelGift));   // and is over
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// Once easy travel is completed, the play list's easy button offers its gift: the gift's window
// (UI/EasyModeRewardDisplay) dresses the role in the prize outfit and shows its texts, its take button pays the rewards
// (the outfit and the avatar) on the reward page, the play list no longer offers it, and the rating prompt follows
// (this build's channel, Google: the Play review flow, which finds no Play Store here).
public class EasyTravelGiftTests
{
    [Fact]
    public void CompletingEasyTravelOpensThePlayListsGiftWhichPaysItsOutfitAndAvatarOnceAndTheRatingPromptFollows()
    {
        using var home = TestGame.Home();
        Player runner = TheRun.Start(() => PageWiring.Tap(Object.FindObjectOfType<EasyTravelModeButton>(), "ClickBtn"));
        Assert.True(EngineLoop.RunUntil(() => !runner.isControl, 1200));   // easy travel completed
        TheRun.GoHome(TheRun.Result(900));
        var rating = JinxPushNotificationService.SharedJinxPushNotificationService;
        Assert.False(rating.GetGradeIsPushed());
        PageWiring.Tap(Object.FindObjectOfType<HomePageTravalButton>(), "InitChooseModeBtn");
        PageWiring.Tap(Object.FindObjectOfType<EasyTravelModeButton>(), "ClickGift");
        EasyModeRewardRoleModelDisplayController gift = null;
        Assert.True(TestGame.Wait(() => (gift = Object.FindObjectOfType<EasyModeRewardRoleModelDisplayController>()) != null && !MyButton.isFreeze));
        var view = gift.GetComponent<EasyModeRewardRoleModelDisplayUIView>();
        Assert.Equal("Easy Travel Outfit", PageWiring.Get<UILabel>(view, "labelSuitName").text);   // its texts, localised
        Assert.StartsWith("Complete Easy Travel", PageWiring.Get<UILabel>(view, "labelIntro").text);
        PageWiring.Tap(gift, "ClickGetButton");
        TestGame.TakeRewards();
        Assert.True(TheRun.Factory.GetUserIconDataService().GetUserIconIsOwn("a010"));   // its avatar (IconId1), now owned
        Assert.True(rating.GetGradeIsPushed());   // the rating prompt, once
        runner = TheRun.Start(() => PageWiring.Tap(Object.FindObjectOfType<EasyTravelModeButton>(), "ClickBtn"));   // a run more:
        Assert.True(EngineLoop.RunUntil(() => !runner.isControl, 1200));
        TheRun.GoHome(TheRun.Result(900));
        PageWiring.Tap(Object.FindObjectOfType<HomePageTravalButton>(), "InitChooseModeBtn");   // the play list
        Assert.False(PageWiring.Get<GameObject>(Object.FindObjectOfType<EasyTravelModeButton>(), "gobjGift").activeSelf);   // no gift
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
