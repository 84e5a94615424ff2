using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The leaderboard from the home page's rank button: a run's score past the rank's unlock (3001), which its
// result page keeps, opens the weekly list (UI/HomePageRankUI); the list uploads the score to the stand-in of the game
// server and shows the player ranked on it; the player's own row opens the player info popup (UI/Home/Home_PlayerInfo).
public class LeaderboardTests
{
    // A run from the home page's play button, in the middle lane past the levels' monsters, until its score passes the
    // rank's unlock (3001); the pause page's quit ends it on the result page, which keeps the score to upload; then home.
    public static int PlayPastTheRanksUnlock()
    {
        Player runner = TheRun.Start();
        Assert.True(EngineLoop.RunUntil(() => runner.ingamedatamanager.GetCurrentRoundScore() > 3001, 7200));
        ResultNewPageModel result = TheRun.Quit<RebirthPauseTravelViewModel>();
        int score = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCurrentRoundScore();
        TheRun.GoHome(result);
        return score;
    }

    // The home's rank button opens the list, which uploads the kept score and ranks the player first.
    public static void ShowRanking()
    {
        JinXHomePageRankUIManager.globalPlayerCurrentRank = -1;
        PageWiring.Tap(Object.FindObjectOfType<HomeShouNaControlModel>(), "ShowRank");
        Assert.True(TestGame.Wait(() => JinXHomePageRankUIManager.globalPlayerCurrentRank == 1));
    }

    [Fact]
    public void ALongRunsScoreIsUploadedAndThePlayerComesBackRankedOnTheWeeklyListWhoseRowShowsThePlayersInfo()
    {
        using var home = TestGame.Home();
        var statistics = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        int score = PlayPastTheRanksUnlock();
        Assert.True(score > 3001);
        Assert.Equal(score, statistics.GetHistoryMaxScore());

        ShowRanking();
        JINXRankItemInfo first = JinXHomePageRankUIManager.globalPlayerRankItemInfoList[0];
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(), first.player_id);
        Assert.Equal(score, first.highest_score);
        Assert.Equal(-1, FaLaoHuHang.JieFaLaoZheng(statistics.GetNeedUpScoreInLocal()));   // the kept score is cleared: none left to upload
        var list = Object.FindObjectOfType<JinXRankingUIController>();
        Assert.True(TestGame.Wait(() => list.transform.Find("List").gameObject.activeSelf));   // the list shown
        PageWiring.Tap(list.transform.Find("List/Grid/1/item").GetComponent<RankItemUIViewModel>(), "OnClick");   // the player's own row
        Assert.True(TestGame.Wait(() => Object.FindObjectOfType<JinxRankShowPlayerInfo>() != null));   // the player info popup
        EngineLoop.Frames(60);   // dressed as the player
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
