using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 30: the leaderboard from the home page's rank button: the weekly list (UI/HomePageRankUI) uploads the run's score
// to the stand-in of the game server and shows the player ranked on it.
public class LeaderboardTests
{
    // The run's result page keeps a score past the rank's unlock (3000) to upload; the home's rank button opens the list.
    public static void OpenRanking(int score = 3500)
    {
        var statistics = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        statistics.RefreshHistoryMaxScore(FaLaoHuHang.JiaFaLao(score));
        statistics.SetNeedUpScoreInLocal(FaLaoHuHang.JiaFaLao(score));
        JinXHomePageRankUIManager.globalPlayerCurrentRank = -1;
        PageWiring.Tap(Object.FindObjectOfType<HomeShouNaControlModel>(), "ShowRank");
        Assert.True(TestGame.Wait(() => JinXHomePageRankUIManager.globalPlayerCurrentRank == 1));
    }

    [Fact]
    public void TheRunsScoreIsUploadedAndThePlayerComesBackRankedOnTheWeeklyList()
    {
        using var home = TestGame.Home();
        var statistics = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        OpenRanking();
        JINXRankItemInfo first = JinXHomePageRankUIManager.globalPlayerRankItemInfoList[0];
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(), first.player_id);
        Assert.Equal(3500, first.highest_score);
        Assert.Equal(-1, FaLaoHuHang.JieFaLaoZheng(statistics.GetNeedUpScoreInLocal()));   // the kept score is cleared: none left to upload
        var list = Object.FindObjectOfType<JinXRankingUIController>();
        Assert.True(TestGame.Wait(() => list.transform.Find("List").gameObject.activeSelf));   // the list shown
        PageWiring.Tap(list.transform.Find("List/Grid/1/item").GetComponent<RankItemUIViewModel>(), "OnClick");   // the player's own row
        Assert.True(TestGame.Wait(() => Object.FindObjectOfType<JinxRankShowPlayerInfo>() != null));   // the player info popup (UI/Home/Home_PlayerInfo)
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
