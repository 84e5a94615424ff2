using System.Linq;
using System.Reflection;
using PreviewLabs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A run as the program starts it: the home screen's call to GameStarter, which opens the game scene.
static class RunScene
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    public static JinxServiceFactory Factory => JinxServiceFactory.SharedJinxServiceFactory();

    public static void Start(System.Action start)
    {
        start();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Game", 120));
    }

    // The game scene's runner as the scene holds it, awake and not yet placed on the road (the game's preloader places
    // it): the camera, the battle HUD (GameBattleManager and its widgets, which the runner sets up as it wakes), the
    // "Momo" rig and, in it, the runner's object with its movement and camera scripts. The player has signed in.
    public static Player Player(System.Action start)
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a new player
        TestGame.SignIn();
        TestGame.LoadFontHolder();
        Start(start);
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        new GameObject("CameraEffects").transform.SetParent(camera.transform);

        var hud = new GameObject("GameBattleManager");
        hud.SetActive(false);
        var battle = hud.AddComponent<GameBattleManager>();
        var tools = new GameObject("dialogActivePage");   // the pre-game tool page, shown later
        tools.SetActive(false);
        tools.transform.SetParent(hud.transform, false);
        Set(battle, "dialogActivePage", ContentPlaceholders.Fill(tools.AddComponent<VwDialogs4ToolActivePage>(), 2));
        ContentPlaceholders.Fill(battle, 5);
        foreach (var score in hud.GetComponentsInChildren<GameTotalFenShuView>(true))
            GetField<UILabel>(score, "_labBestTips").gameObject.AddComponent<TweenColor>();
        hud.SetActive(true);

        var rig = new GameObject("Momo");
        new GameObject("CameraTarget").transform.SetParent(rig.transform);
        var runner = new GameObject("Player");
        runner.transform.SetParent(rig.transform);
        for (int i = 0; i < 5; i++) new GameObject("Part" + i).transform.SetParent(runner.transform);
        foreach (string part in new[] { "Shadow", "Effects", "OldRoad", "LaneRoad" }) new GameObject(part).transform.SetParent(rig.transform);
        runner.SetActive(false);
        runner.AddComponent<BasicMovement>();
        runner.AddComponent<FollowCamera>();
        runner.AddComponent<CameraManager>();
        var player = runner.AddComponent<Player>();
        var errors = new System.Collections.Generic.List<string>();
        Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
        Application.logMessageReceived += onLog;
        runner.SetActive(true);
        EngineLoop.Frames(2);
        Application.logMessageReceived -= onLog;
        Assert.Empty(errors);
        return player;
    }

    public static T GetField<T>(object owner, string field)
    {
        for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, Members | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(owner);
        }
        throw new System.MissingFieldException(owner.GetType().Name, field);
    }

    // A widget's reference as its prefab sets it: a child object holding the component (or the object itself).
    public static T Child<T>(Component owner, string field) where T : Component
    {
        var go = new GameObject(field);
        go.transform.SetParent(owner.transform, false);
        T widget = typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
        Set(owner, field, typeof(T) == typeof(Transform) ? (object)go : widget);
        return widget;
    }

    public static GameObject Child(Component owner, string field) => Child<Transform>(owner, field).gameObject;

    public static void Set(object owner, string field, object value)
    {
        for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, Members | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(owner, f.FieldType == typeof(GameObject) && value is Component c ? c.gameObject : value); return; }
        }
        throw new System.MissingFieldException(owner.GetType().Name, field);
    }
}

// Job 18: a run starts from home in a mode and opens the game scene.
public class RunStartTests
{
    [Fact]
    public void TheHomePlayButtonStartsANormalTravelRunInTheGameScene()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a new player
        var stats = RunScene.Factory.GetGameStatisticsService();
        int runsBefore = stats.GetStartBattleTimes();

        RunScene.Start(GameStarter.SharedGameStarter.StartJinxNormalGame);

        Assert.True(MgrLoadScene.instance.IsGame);
        Assert.Equal(GAMEPLAYMODE.TRAVEL, stats.GetStartGameMode());
        Assert.Equal(GameBattleMode.Normal, stats.GetBattleModel());
        Assert.Equal(runsBefore + 1, stats.GetStartBattleTimes());
    }
}

// Job 19: the levels of a run, chosen from the level map and the mode's level groups.
public class LevelSelectionTests
{
    [Fact]
    public void ANewPlayerRunsTheTutorialLevelThenTravelRunsClimbTheLevelGroupsAndLoopFromTheSeventh()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a new player
        RunScene.Start(GameStarter.SharedGameStarter.StartNormalTravel);
        LevelManager levels = RunScene.Factory.GetLevelManager();

        levels.IniteLevelManager();   // as the player does when the run's scene wakes
        Assert.Equal("lv_Tutorial_01", levels.GetCurrentLevel());
        Assert.Equal(2 * 116.63365f, levels.GetCurrentLevelLength());   // two roads

        RunScene.Factory.GetNewbieGuideService().BanGuideOccurrence(0);   // the tutorial done
        levels.IniteLevelManager();
        Assert.Equal("lv_Travel_01", levels.GetCurrentLevel());
        var next = Enumerable.Range(2, 8).Select(_ => { levels.GotoNextLevel(); return levels.GetCurrentLevel(); });
        Assert.Equal(new[] { "lv_Travel_02", "lv_Travel_03", "lv_Travel_04", "lv_Travel_05", "lv_Travel_06", "lv_Travel_07",
            "lv_Travel_08", "lv_Travel_07" }, next);
    }

    [Fact]
    public void EasyAndHellTravelRunsTakeTheirLevelsFromTheirModesGroups()
    {
        foreach (System.Action start in new System.Action[] { () => GameStarter.SharedGameStarter.StatEasyTravel(), () => GameStarter.SharedGameStarter.StartHellTravel() })
        {
            TestGame.LoadTables();
            SunnyPlayerPrefs.DeleteAll();
            RunScene.Factory.GetNewbieGuideService().BanGuideOccurrence(0);   // past the tutorial
            RunScene.Start(start);
            LevelManager levels = RunScene.Factory.GetLevelManager();
            levels.IniteLevelManager();
            Assert.Equal("lv_Travel_01", levels.GetCurrentLevel());   // level_groups_easymode / _hellmode, level 1
            levels.GotoNextLevel();
            Assert.Equal("lv_Travel_02", levels.GetCurrentLevel());
        }
    }
}

// Job 27: the run modes on the home screen: normal travel opens once easy travel has been completed.
public class RunModeTests
{
    [Fact]
    public void NormalTravelStaysLockedWithATipUntilEasyTravelIsCompletedThenStartsATravelRun()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a new player
        UILabel tip = PageWiring.CommonPopup();
        var go = new GameObject("NormalTravel");
        go.SetActive(false);
        var button = go.AddComponent<NormalTravelModeButton>();
        foreach (string part in new[] { "gobjGuide", "gobjShine", "gobjLock", "gobjGo" }) RunScene.Child(button, part);
        go.SetActive(true);

        GameObject locked = go.transform.Find("gobjLock").gameObject;
        Assert.True(locked.activeSelf);
        PageWiring.Tap(button, "ClickBtn");
        EngineLoop.Frames(2);
        Assert.True(tip.transform.parent.gameObject.activeSelf);
        Assert.Equal(RunScene.Factory.GetQuaviRiaDataService().GetLanguage("EasyUnlock_Tip"), tip.text);
        Assert.NotEqual("SC_Game", SceneManager.GetActiveScene().name);

        var stats = RunScene.Factory.GetGameStatisticsService();
        stats.SetIsCompleteEasyTravel(true);   // as the easy travel's last level does
        go.SetActive(false);
        go.SetActive(true);
        Assert.False(locked.activeSelf);
        RunScene.Start(() => PageWiring.Tap(button, "ClickBtn"));
        Assert.Equal(GAMEPLAYMODE.TRAVEL, stats.GetStartGameMode());
    }

    // The dark page's start (JinxDarkPageContral.RealStartDarkMode): the level's maps in turn; a won level makes the next current.
    [Fact]
    public void ADarkLevelRunsItsMapsInTurnAndAWonLevelMakesTheNextOneCurrent()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();
        RunScene.Factory.GetJinxUserInfoService().SetJinxUserId("1001");   // signed in
        RunScene.Factory.GetNewbieGuideService().BanGuideOccurrence(0);
        GameLevelModeStatisticsService modes = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        Assert.Equal(1, modes.GetcurDarkModeLevel());   // the home page's dark list
        modes.SetisDarkMode(true);
        modes.SetDarkModeIndex(1);
        try
        {
            RunScene.Start(GameStarter.SharedGameStarter.StartJinxNormalGame);
            Assert.Equal(GAMEPLAYMODE.DARK, RunScene.Factory.GetGameStatisticsService().GetStartGameMode());
            LevelManager levels = RunScene.Factory.GetLevelManager();
            levels.IniteLevelManager();
            var maps = new[] { levels.GetCurrentLevel() }.Concat(Enumerable.Range(0, 2).Select(_ => { levels.GotoNextLevel(); return levels.GetCurrentLevel(); }));
            Assert.Equal(new[] { "lv_Travel_01", "lv_Travel_02", "lv_Travel_01" }, maps);   // JinxLevelModeDataList, level 1

            JobHome.Grant("w332");   // a weapon at level 1, below level 2's unlock (7, as the dark mode's own)
            modes.SetDarkModeLevelisCompelet(1);   // as the run's end saves a won level (VwFabs4TriggerEndBattle)
            Assert.Equal(2, modes.GetcurDarkModeLevel());
            Assert.Equal(TiaoZhanZhuangTai.FEATURE, modes.GetTiaoZhanZhuangTai(2));
        }
        finally
        {
            modes.SetisDarkMode(false);
            EventTest.LetSavesEnd();
        }
    }

    // Gold City levels open at their travel record (JinxGoldCityRewardData: level 0 at 2, level 1 at 3).
    [Fact]
    public void AGoldCityLevelOpensOnlyOnceTheTravelRecordReachesItsUnlockTravel()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();
        var stats = RunScene.Factory.GetGameStatisticsService();
        GameLevelModeStatisticsService modes = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        stats.SetMaxTravel(FaLaoHuHang.JiaFaLao(2), "NORMALTRAVEL");
        Assert.True(modes.isUnlockGoldCityMode());
        Assert.Equal(0, modes.GetcurGoldCityModeLevel());
        Assert.True(modes.GetGoldCityModeLevelTraveliSUnlock(0));

        modes.SetGoldCityModeLevelisCompelet(0);   // won, as the run's end saves it
        Assert.Equal(1, modes.GetcurGoldCityModeLevel());
        Assert.Equal(TiaoZhanZhuangTai.FEATURE, modes.GetGoldCityTiaoZhanZhuangTai(1));   // still locked at travel 2
        stats.SetMaxTravel(FaLaoHuHang.JiaFaLao(3), "NORMALTRAVEL");
        modes.SetGoldCityModeUnlockIndex(1);   // as the level list does for a won level (JinxGoldCityTiaoZhanNormalItem)
        Assert.Equal(TiaoZhanZhuangTai.NOW, modes.GetGoldCityTiaoZhanZhuangTai(1));
    }
}

// Job 28: the level gifts: the window names the next gift's level and offers it once the character has reached it.
public class LevelGiftTests
{
    [Fact]
    public void TheLevelGiftWindowOffersAReachedGiftTipsAtTheNextOneAndClosesWhenAllAreClaimed()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();   // a new player
        var window = new GameObject("Pop_LevelGift").AddComponent<JinxLevelGiftWindow>();
        GameObject page = RunScene.Child(window, "gobjVwLvlGit");
        GameObject claim = RunScene.Child(window, "gobjVwBtnWatch");
        UILabel level = RunScene.Child<UILabel>(window, "labVwLvl");
        UILabel tips = RunScene.Child<UILabel>(window, "TipsLable");
        RunScene.Child<UISprite>(window, "SprBthADicon");
        RunScene.Child(window, "GobjGetBtnGuidePoint");
        RoleDetailData character = RunScene.Factory.GetJinxRoleService().GetDefaultCharacter();
        Assert.Equal(1, character.level);

        window.ShowLvGiftWindow(null);   // the common popup's call, a new character: the level-1 gift is due
        Assert.True(page.activeSelf);
        Assert.True(claim.activeSelf);
        Assert.Equal("Lv.1", level.text);

        character.lastLvfGift = 1;   // claimed, as the claim saves it: the next gift is at level 2, not reached yet
        window.ShowLvGiftWindow(null);
        Assert.False(claim.activeSelf);
        Assert.Equal("Lv.2", level.text);
        Assert.Contains("Lv.2", tips.text);

        character.lastLvfGift = 2;   // every gift claimed
        window.ShowLvGiftWindow(null);
        Assert.False(page.activeSelf);
    }
}

// Job 23: fever: the fever roads of a fever entry, by the entry's difficulty.
public class FeverTests
{
    [Fact]
    public void TheFirstFeverRunsItsDifficultysRoadGroupsInOrderThenEmptyFeverRoads()
    {
        Player player = RunScene.Player(() => GameStarter.SharedGameStarter.StartJinxNormalGame());
        FeverLevelManager fever = RunScene.Factory.GetFeverLevelManager();
        Assert.Equal(0, player.feverModeManager.GetJinRuFeverTimes());
        Assert.Equal(new[] { "lv_fever_01", "lv_fever_02", "lv_fever_empty", "lv_fever_empty" },
            Enumerable.Range(0, 4).Select(_ => fever.GetNowFeverLevelName()).ToArray());
    }
}

// Job 24: the in-run HUD: the combo counter, its level names and the score bonus a combo gives.
public class HudTests
{
    [Fact]
    public void TheComboHudCountsNamesTheLevelsAt10And30AndTheScoreBonusGrows2PercentAComboUpTo50()
    {
        Player player = RunScene.Player(() => GameStarter.SharedGameStarter.StartJinxNormalGame());
        RunScene.Factory.GetNewbieGuideService().BanGuideOccurrence(0);   // past the tutorial, combos count
        var hud = GameBattleManager.instance;
        UILabel count = RunScene.GetField<UILabel>(hud.GetComponentInChildren<GameComboCountUIView>(true), "_labCount");
        UILabel level = RunScene.GetField<UILabel>(hud.GetComponentInChildren<GameComboLevelUIView>(true), "_labLevel");
        UILabel bonus = RunScene.GetField<UILabel>(hud.GetComponentInChildren<GameFenShuJiaChengView>(true), "Lable");
        System.Func<int, int> comboTo = combo =>
        {
            while (player.ingamedatamanager.GetCurrentCombo() < combo) player.ingamedatamanager.TriggerCombo();   // a monster killed in time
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
    }
}

// Job 20: the runner's movement: lane changes a swipe makes, bounded by the road's outer lanes (narrower in fever).
public class RunnerMovementTests
{
    [Fact]
    public void ASwipeMovesTheRunnerOneLaneIn018SecondsNeverPastTheOuterLaneAndFeverNarrowsTheRoad()
    {
        Player player = RunScene.Player(() => GameStarter.SharedGameStarter.StartJinxNormalGame());
        BasicLeftRigthMovement lanes = player.basicLeftRigthMovement;
        System.Func<float> x = () => player.transform.localPosition.x;

        lanes.TurnLeft();   // a left swipe (Player.UserInput)
        EngineLoop.Frames(5);
        Assert.InRange(x(), -2.9f, -0.1f);   // on its way
        EngineLoop.Frames(10);
        Assert.Equal(-3f, x());
        Assert.Equal(-1, lanes.GetNowRoadIndex());

        for (int i = 0; i < 4; i++) { lanes.TurnLeft(); EngineLoop.Frames(15); }
        Assert.Equal(-3, lanes.GetNowRoadIndex());   // the outer lane
        Assert.Equal(-9f, x());

        player.isFever = true;
        for (int i = 0; i < 6; i++) { lanes.TurnRigth(); EngineLoop.Frames(15); }
        Assert.Equal(2, lanes.GetNowRoadIndex());
        Assert.Equal(6f, x());
    }
}

// Job 22: pre-game tools: the run's tool page sells the attack boost for diamonds; without enough it asks for gems.
public class PreGameToolTests
{
    [Fact]
    public void TheAttackBoostCostsItsPriceInDiamondsAndRaisesTheRunnersAttackAndWithoutEnoughDiamondsAsksForGems()
    {
        Player player = RunScene.Player(() => GameStarter.SharedGameStarter.StartJinxNormalGame());
        UILabel tip = PageWiring.CommonPopup();
        var page = RunScene.GetField<VwDialogs4ToolActivePage>(GameBattleManager.instance, "dialogActivePage");
        var list = RunScene.GetField<Transform>(page, "PreGameToolListParent");
        VwCells4PreUseBuff cell = AttackBoostCell(page, list);
        page.Initialize();   // as the page wakes when the run shows it, with its cells
        cell.Initialize();
        var price = cell.transform.Find("items/Gems_lable").GetComponent<UILabel>();
        var wallet = RunScene.Factory.GetHuoBiDataService();
        int attack = int.Parse(player.ingamedatamanager.GetCurPlayerShowATK());

        cell.ShowPreGameToolItem(JINX_TOOL_TYPE.ATK_UP, (System.Action)typeof(VwDialogs4ToolActivePage)
            .GetMethod("GetPreGameToolItemFun", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { JINX_TOOL_TYPE.ATK_UP }));
        Assert.Equal("10", price.text);   // PregameToolData's price of t009
        int diamonds = wallet.GetDiamondCount();
        Assert.True(diamonds < 10);
        cell.Call4OnClickTool();
        Assert.Equal(diamonds, wallet.GetDiamondCount());
        Assert.Equal(RunScene.Factory.GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_NeedMoreGems"), tip.text);
        Assert.Equal(attack.ToString(), player.ingamedatamanager.GetCurPlayerShowATK());

        wallet.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(10), "test", "reward");
        cell.Call4OnClickTool();
        Assert.Equal(diamonds, wallet.GetDiamondCount());
        Assert.Equal((attack + 1).ToString(), player.ingamedatamanager.GetCurPlayerShowATK());
        Assert.True(cell.transform.Find("xuanzhong").gameObject.activeSelf);
        Assert.False(cell.GetComponent<BoxCollider>().enabled);
        EventTest.LetSavesEnd();
    }

    // A cell of the page's tool list as the page's prefab holds it.
    static VwCells4PreUseBuff AttackBoostCell(VwDialogs4ToolActivePage page, Transform list)
    {
        list.SetParent(new GameObject("Grid").transform, false);   // the list sits two levels below the page
        list.parent.SetParent(page.transform, false);
        var go = new GameObject("Player_Icon_ARMS_Big", typeof(BoxCollider));
        go.SetActive(false);
        go.transform.SetParent(list, false);
        var icon = new GameObject("icon", typeof(UISprite), typeof(TweenRotation), typeof(TweenScale));
        foreach (var part in new[] { icon, new GameObject("xuanzhong"), new GameObject("ADICON"), new GameObject("items") })
            part.transform.SetParent(go.transform, false);
        new GameObject("Gems_lable", typeof(UILabel)).transform.SetParent(go.transform.Find("items"), false);
        var cell = go.AddComponent<VwCells4PreUseBuff>();
        go.SetActive(true);
        return cell;
    }
}

// Job 25: the save points of a run: reaching one lifts the run's level (where a revive restarts) and keeps a tally.
public class SavePointTests
{
    [Fact]
    public void ASavePointTheRunnerReachesLiftsTheRunsLevelAndCountsAFullBloodLevel()
    {
        Player player = RunScene.Player(() => GameStarter.SharedGameStarter.StartJinxNormalGame());
        RunScene.Factory.GetNewbieGuideService().BanGuideOccurrence(0);
        RunScene.Factory.GetLevelManager().GotoNextLevel();   // on the travel's first level
        var save = player.ingamedatamanager.temporarySavePointDataManager;
        int level = save.GetDifficultLevel();
        var point = new GameObject("CheckPoint", typeof(SpecialRoadYRecorder));   // the road's save point, as its prefab holds it
        var trigger = new GameObject("SavePointTrigger", typeof(BoxCollider));
        trigger.transform.SetParent(point.transform, false);
        trigger.AddComponent<SavePointTrigger>();
        var body = new GameObject("PlayerNoumenon", typeof(BoxCollider));   // the runner's body collider

        trigger.SendMessage("OnTriggerEnter", body.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);   // as the physics engine reports it

        Assert.Equal(level + 1, save.GetDifficultLevel());
        Assert.Equal(1, save.GetCompleteLevelFullBloodTimes());
        EventTest.LetSavesEnd();
    }
}

// Job 26: the run's result: the coins a run collected are paid into the wallet; the triple-reward ad triples them.
public class RunResultTests
{
    [Fact]
    public void TheResultPaysTheRunsCoinsIntoTheWalletAndTheTripleRewardAdAddsTwiceThemAgain()
    {
        Player player = RunScene.Player(() => GameStarter.SharedGameStarter.StartJinxNormalGame());
        var save = player.ingamedatamanager.temporarySavePointDataManager;
        var wallet = RunScene.Factory.GetHuoBiDataService();
        int coins = wallet.GetCoinCount();
        save.GainCoin(25);   // coins picked up on the road
        save.GainCoin(15);
        Assert.Equal(coins, wallet.GetCoinCount());   // paid at the end only

        save.NewResultSaveFinalTrophy(FaLaoHuHang.JiaFaLao(1), false);   // the result page's payment
        int paid = wallet.GetCoinCount() - coins;
        Assert.Equal(40 * save.DoubleReward, paid);
        Assert.Equal(paid, RunScene.Factory.GetGameStatisticsService().GetCurrentRoundRewardCount("q000"));

        save.NewResultSaveFinalTrophy(FaLaoHuHang.JiaFaLao(3 - 1), true);   // the triple-reward ad watched
        Assert.Equal(3 * paid, wallet.GetCoinCount() - coins);
        EventTest.LetSavesEnd();
    }
}
