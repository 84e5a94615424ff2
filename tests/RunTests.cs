using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// A run as the player goes it: from the home page's play button into the game scene, whose content (the runner's rig,
// the first road, the preloader that places the runner) is the host's scene set-up, on the frame loop.
static class TheRun
{
    public static JinxServiceFactory Factory => JinxServiceFactory.SharedJinxServiceFactory();

    // The home page's play button (HomeUIJump, through the run's count-down), or another start the home offers; frames
    // run until the runner, placed on the road, runs on the ground under the player's control.
    public static Player Start(Action start = null)
    {
        (start ?? (() => PageWiring.Tap(UnityEngine.Object.FindObjectOfType<HomeUIJump>(), "StartGame")))();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Game", 300));
        Player runner = null;
        Assert.True(EngineLoop.RunUntil(() => (runner = Player.sharedPlayer()) && runner.isControl && OnGround(runner), 1200));
        return runner;
    }

    public static bool OnGround(Player runner) =>
        Mathf.Abs(runner.transform.localPosition.y - runner.basicMovement.GetCurrentGroundLevel()) < 0.01f && !runner.basicMovement.isJumping;

    // A swipe on the screen: a touch that begins, then ends `by` pixels away; the run's InputManager reads it.
    public static void Swipe(float x, float y)
    {
        Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(540, 960) });
        EngineLoop.Frame();
        Input.SetTouches(new Touch { fingerId = 1, phase = TouchPhase.Ended, position = new Vector2(540 + x, 960 + y) });
        EngineLoop.Frame();
        Input.SetTouches();
    }

    // The run's result page, once it has counted the run up by itself (the role's clip over, its buttons shown): its home
    // button, and frames until home.
    public static void GoHome(ResultNewPageModel result)
    {
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<bool>(result, "IsFinishRoleModelIn")
            && PageWiring.Get<UIGrid>(result.GetComponent<ResultNewPage>(), "ButtonParent").gameObject.activeSelf, 900));
        PageWiring.Tap(result, "ClickHome");
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Home", 300));
        EngineLoop.Frames(60);
    }

    // The run's pause button, then the pause page's quit (TPause: the mode's pause page); frames until the result page shows.
    public static ResultNewPageModel Quit<TPause>() where TPause : RebirthPauseBaseViewModel
    {
        PageWiring.Tap(PageWiring.Get<GamePauseBthViewModel>(GameBattleManager.instance, "_curgamePauseBthVM"), "PauseFun");
        EngineLoop.Frames(5);
        typeof(RebirthPauseBaseViewModel).GetMethod("ClickQuitBattleGame", System.Reflection.BindingFlags.Instance
            | System.Reflection.BindingFlags.NonPublic).Invoke(UnityEngine.Object.FindObjectOfType<TPause>(), null);
        return Result(300);
    }

    // Frames until the run's result page shows.
    public static ResultNewPageModel Result(int frames = 1800)
    {
        ResultNewPageModel result = null;
        Assert.True(EngineLoop.RunUntil(() => (result = UnityEngine.Object.FindObjectOfType<ResultNewPageModel>()) != null, frames));
        return result;
    }

    public static int Coins(Player runner) => runner.ingamedatamanager.temporarySavePointDataManager.GetCurrentTrophyData().coinCount.JieFaLaoZheng();
}

// The whole run, from the home page back to it.
public class RunTests
{
    // The level's road has four coins in the right lane, then three monsters in it, 40 apart (a hit takes 2 of the
    // runner's 6 blood, and the runner is safe for a second after one); the next level has the same. The player's address
    // is in Japan, where the first revive of a run is free; the player is signed in to Play Games.
    [Fact]
    public void ARunFromHomeJumpsChangesLaneAndRollsOnSwipesDiesTakesTheFreeReviveRunsOnAndItsResultPageTalliesByItselfAndGoesHome()
    {
        Social.SignIn("g-player-1", "Player");
        try
        {
            using var home = TestGame.Home(onServer: () => JinxServer.JinxServerStandIn.RegisterCountry("127.0.0.1", "JP"));
            Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return UserLocation.CountryLevel == CountryLevel.A; }, 3000));
            var wallet = TheRun.Factory.GetHuoBiDataService();
            int walletBefore = wallet.GetCoinCount();
            var stats = TheRun.Factory.GetGameStatisticsService();
            int runsBefore = stats.GetStartBattleTimes();
            Player runner = TheRun.Start();
            Assert.Equal(GAMEPLAYMODE.TRAVEL, stats.GetStartGameMode());   // a normal travel run
            Assert.Equal(GameBattleMode.Normal, stats.GetBattleModel());
            Assert.Equal(runsBefore + 1, stats.GetStartBattleTimes());

            Path firstRoad = GameObject.Find("road-vvv").transform.GetChild(0).GetComponent<Path>();
            Assert.Same(firstRoad, runner.roadFollower.pathScript);   // placed on the scene's first road
            Assert.NotNull(runner.roadFollower.pathAhead);   // and the next road of the level's list laid ahead
            float z = runner.transform.position.z;
            EngineLoop.Frames(10);
            Assert.Equal(z + 10 * 33f / 60, runner.transform.position.z, 1);   // on at the level's speed

            TheRun.Swipe(0, 300);   // up: a jump
            EngineLoop.Frames(10);
            Assert.True(runner.basicMovement.isJumping);
            Assert.True(runner.transform.localPosition.y > 3);
            Assert.True(EngineLoop.RunUntil(() => TheRun.OnGround(runner), 120));

            TheRun.Swipe(0, -300);   // down: a roll, faster for a while
            EngineLoop.Frames(2);
            Assert.True(runner.basicMovement.isRoll);
            Assert.True(runner.roadFollower.speed > 33);
            Assert.True(EngineLoop.RunUntil(() => !runner.basicMovement.isRoll, 120));

            TheRun.Swipe(300, 0);   // right: to the right lane
            Assert.True(EngineLoop.RunUntil(() => runner.transform.localPosition.x == 3f, 30));
            Assert.Equal(1, runner.basicLeftRigthMovement.GetNowRoadIndex());

            Assert.True(EngineLoop.RunUntil(() => runner.ingamedatamanager.getBlood() < 6, 600));   // the first monster
            Assert.Equal(4, TheRun.Coins(runner));
            Assert.Equal(4, runner.ingamedatamanager.getBlood());
            Assert.True(EngineLoop.RunUntil(() => !runner.alive, 600));   // the third
            Assert.Equal(0, runner.ingamedatamanager.getBlood());
            float died = runner.transform.position.z;
            Assert.True(died < 232);   // on the level's second road

            RebirthPauseTravelViewModel revive = null;
            Assert.True(EngineLoop.RunUntil(() => (revive = Object.FindObjectOfType<RebirthPauseTravelViewModel>()) != null
                && !PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"), 300));
            typeof(RebirthPauseBaseViewModel).GetMethod("ClickRebirthBth1Fun", System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).Invoke(revive, null);   // its first button: the free revive
            Assert.True(EngineLoop.RunUntil(() => runner.alive && runner.isControl && runner.transform.position.z > died + 60, 600));   // at a revive point ahead
            z = runner.transform.position.z;
            EngineLoop.Frames(30);
            Assert.True(runner.transform.position.z > z + 10);   // and on along the road, in the middle lane
            TheRun.Swipe(300, 0);
            Assert.True(EngineLoop.RunUntil(() => !runner.alive, 900));   // the next level's monsters, in the right lane

            ResultNewPageModel result = null;   // the second revive is not taken: its count-down ends on the result page
            Assert.True(EngineLoop.RunUntil(() => (result = Object.FindObjectOfType<ResultNewPageModel>()) != null, 900));
            Assert.True(runner.isInResult);
            int score = stats.GetCurrentRoundScore();
            Assert.True(score > 0);
            UILabel shown = PageWiring.Get<UILabel>(result.GetComponent<ResultNewPage>(), "Lab_CurScore");
            Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<BindableProperty<bool>>(result, "mIsBestScore").Value, 600));   // the page counts
            Assert.Equal(IntTool.ToStringEX(score, "N0"), shown.text);   // the score up by itself and keeps it as the best
            Assert.Equal(score, stats.GetHistoryMaxScore());
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("Score", score), Social.Scores);   // reported to the game center
            ResultNewExpPanelMode experience = PageWiring.Get<ResultNewExpPanelMode>(result, "resultNewExpPanelMode");
            UILabel experienceShown = PageWiring.Get<UILabel>(experience.GetComponent<ResultNewExpPanel>(), "expShow");
            Assert.True(int.Parse(experienceShown.text.Split(' ').Last()) > 0, experienceShown.text);   // and the round's experience

            var save = runner.ingamedatamanager.temporarySavePointDataManager;
            int paid = TheRun.Coins(runner) * save.DoubleReward;
            Assert.Equal(paid, wallet.GetCoinCount() - walletBefore);
            Assert.Equal(paid, stats.GetCurrentRoundRewardCount("q000"));
            save.NewResultSaveFinalTrophy(FaLaoHuHang.JiaFaLao(3 - 1), true);   // as the triple-reward ad's reward pays (no ad fills here)
            paid *= 3;
            Assert.Equal(paid, wallet.GetCoinCount() - walletBefore);

            TheRun.GoHome(result);
            Assert.Equal(paid, wallet.GetCoinCount() - walletBefore);
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally
        {
            Social.SignIn(null);
            Social.Progress.Clear();
            Social.Scores.Clear();
        }
    }

    // The result page's skip button, tapped as soon as the page shows (before its role model is in): the page skips its
    // count-up, shows its buttons and goes home.
    [Fact]
    public void TheResultPagesSkipTappedAtOnceShowsItsButtonsAndGoesHome()
    {
        using var home = TestGame.Home();
        TheRun.Start();
        ResultNewPageModel result = TheRun.Quit<RebirthPauseTravelViewModel>();
        PageWiring.Tap(result, "SkipLiuCheng");
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<UIGrid>(result.GetComponent<ResultNewPage>(), "ButtonParent").gameObject.activeSelf, 900),
            string.Join("\n", home.Exceptions));
        PageWiring.Tap(result, "ClickHome");
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Home", 300));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The result page's retry starts the run again; each run counts once toward today's task (normal travel runs).
    [Fact]
    public void TheResultPagesRetryStartsTheRunAgainAndCountsItOnceTowardTodaysTask()
    {
        using var home = TestGame.Home();
        JinxDailyTaskServiceImpl daily = TheRun.Factory.GetJinxDailyTaskService();
        Assert.Equal(RenWuTargetType.JoinNormalTravel, daily.GetTodayPingGanTask().DailyTaskType);
        TheRun.Start();
        Assert.Equal(1, daily.GetCurPingGanJindu());
        ResultNewPageModel result = TheRun.Quit<RebirthPauseTravelViewModel>();
        PageWiring.Tap(result, "SkipLiuCheng");
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<UIGrid>(result.GetComponent<ResultNewPage>(), "ButtonParent").gameObject.activeSelf, 900));
        PageWiring.Tap(result, "ClickRetry");
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<ResultNewPageModel>() == null, 300));
        Player runner = null;
        Assert.True(EngineLoop.RunUntil(() => (runner = Player.sharedPlayer()) && runner.isControl && TheRun.OnGround(runner), 1200));
        Assert.Equal(2, daily.GetCurPingGanJindu());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The movement strategy of the level's monsters keeps a standing one in place, lets a fleeing one move, and
    // lets one fallen to its death fall on.
    [Fact]
    public void ALevelsMonsterStandingStillHoldsItsPlaceUntilItRunsAndOneFallenToDeathDoesNotLandAgain()
    {
        using var home = TestGame.Home();
        TheRun.Start();
        Monster monster = Object.FindObjectsOfType<Monster>().OrderBy(m => m.transform.position.z).First();   // the first of the right lane
        Assert.Equal("E_N_N01", monster.name);
        Assert.Equal(MonsterState.IDEL, monster.mosterState);
        BacicMovementStrategy strategy = monster.MonsterbasicMovement.GetBacicMovementStrategy();
        Assert.Contains(monster.GetComponent<MonsterBasicMovementListener>(), monster.MonsterbasicMovement.GetBaisicMovementListener());
        Assert.False(strategy.GetIsCanUpdatePostion());
        monster.mosterState = MonsterState.SCARERUN;
        Assert.True(strategy.GetIsCanUpdatePostion());
        Assert.True(strategy.GetIsCanLerpToGroundLevel());
        monster.isfalldie = true;
        Assert.False(strategy.GetIsCanLerpToGroundLevel());
    }
}
