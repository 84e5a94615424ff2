using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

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

    public static int Coins(Player runner) => runner.ingamedatamanager.temporarySavePointDataManager.GetCurrentTrophyData().coinCount.JieFaLaoZheng();
}

// Jobs 18 and 26: the whole run, from the home page back to it.
public class RunTests
{
    // The level's road has four coins in the right lane, then three monsters in it, 40 apart (a hit takes 2 of the
    // runner's 6 blood, and the runner is safe for a second after one).
    [Fact]
    public void ARunFromHomeFollowsTheRoadJumpsAndChangesLaneOnSwipesPicksUpCoinsDiesOfMonstersIsOfferedTheReviveAndItsResultPaysTheCoinsAndGoesHome()
    {
        using var home = TestGame.Home();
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

        TheRun.Swipe(300, 0);   // right: to the right lane
        Assert.True(EngineLoop.RunUntil(() => runner.transform.localPosition.x == 3f, 30));
        Assert.Equal(1, runner.basicLeftRigthMovement.GetNowRoadIndex());

        Assert.True(EngineLoop.RunUntil(() => runner.ingamedatamanager.getBlood() < 6, 600));   // the first monster
        Assert.Equal(4, TheRun.Coins(runner));
        Assert.Equal(4, runner.ingamedatamanager.getBlood());
        Assert.True(EngineLoop.RunUntil(() => !runner.alive, 600));   // the third
        Assert.Equal(0, runner.ingamedatamanager.getBlood());
        Assert.True(runner.transform.position.z < 232);   // on the level's second road

        RebirthPauseTravelViewModel revive = null;
        Assert.True(EngineLoop.RunUntil(() => (revive = UnityEngine.Object.FindObjectOfType<RebirthPauseTravelViewModel>()) != null, 300));
        ResultNewPageModel result = null;   // not taken: its count-down ends on the result page
        Assert.True(EngineLoop.RunUntil(() => (result = UnityEngine.Object.FindObjectOfType<ResultNewPageModel>()) != null, 600));
        Assert.True(PageWiring.Get<bool>(revive.GetComponent<BrireRel.ViewBase>(), "mIsHidden"));
        Assert.True(runner.isInResult);
        var save = runner.ingamedatamanager.temporarySavePointDataManager;
        int paid = 4 * save.DoubleReward;
        Assert.Equal(paid, wallet.GetCoinCount() - walletBefore);
        Assert.Equal(paid, stats.GetCurrentRoundRewardCount("q000"));
        save.NewResultSaveFinalTrophy(FaLaoHuHang.JiaFaLao(3 - 1), true);   // as the triple-reward ad's reward pays (no ad fills here)
        paid *= 3;
        Assert.Equal(paid, wallet.GetCoinCount() - walletBefore);

        PageWiring.Tap(result, "ClickHome");
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Home", 300));
        Assert.Equal(paid, wallet.GetCoinCount() - walletBefore);
        Assert.Empty(home.Exceptions);
    }

    // Job 21: the movement strategy of the level's monsters keeps a standing one in place, lets a fleeing one move, and
    // lets one fallen to its death fall on.
    [Fact]
    public void ALevelsMonsterStandingStillHoldsItsPlaceUntilItRunsAndOneFallenToDeathDoesNotLandAgain()
    {
        using var home = TestGame.Home();
        TheRun.Start();
        Monster monster = UnityEngine.Object.FindObjectsOfType<Monster>().OrderBy(m => m.transform.position.z).First();   // the first of the right lane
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
