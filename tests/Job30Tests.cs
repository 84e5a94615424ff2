using JinxServer;
using UnityEngine;
using Xunit;

// Job 30: the leaderboard against the stand-in of the game server: the run's score is uploaded and the player comes
// back ranked on the weekly list of the home page.
public class LeaderboardTests
{
    [Fact]
    public void TheRunsScoreIsUploadedAndThePlayerComesBackRankedOnTheWeeklyList()
    {
        SocialJobs.StartServer();
        TestGame.LoadFontHolder();
        string user = SocialJobs.SignIn();
        PageWiring.CommonPopup();
        var statistics = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        statistics.SetNeedUpScoreInLocal(FaLaoHuHang.JiaFaLao(1500));   // as the result page after a run
        JinXHomePageRankUIManager.globalPlayerCurrentRank = -1;

        var page = new GameObject("HomePageRank").AddComponent<JinXHomePageRankUIManager>();
        var view = new GameObject("HomePageRankUI").AddComponent<JinXRankingUIController>();
        foreach (string field in new[] { "rankingListGameObject", "rankWrapContent", "GobjNeedNetWorkTips", "topUserRankInfoDisplay", "downUserRankInfoDisplay", "GobjBtnHome", "GobjBtnCard" })
            PageWiring.Set(view, field, new GameObject(field));
        PageWiring.Set(view, "ScroV", new GameObject("ScroV").AddComponent<UIScrollView>());
        PageWiring.Set(view, "LabDuanwei", new GameObject("LabDuanwei").AddComponent<UILabel>());
        PageWiring.Set(view, "Time", new GameObject("Time").AddComponent<UILabel>());
        PageWiring.Set(page, "homePageRankUI", view);   // the page's prefab UI/HomePageRankUI, loaded
        EngineLoop.Frame();

        NotificationCenter.DefaultCenter.PostNotification(view, JinXNotificationConstant.JINX_GET_RANK_LIST);   // the page's refresh
        Assert.True(TestGame.Wait(() => JinXHomePageRankUIManager.globalPlayerCurrentRank == 1));
        JINXRankItemInfo first = JinXHomePageRankUIManager.globalPlayerRankItemInfoList[0];
        Assert.Equal(user, first.player_id);
        Assert.Equal(1500, first.highest_score);
        Assert.Equal(-1, FaLaoHuHang.JieFaLaoZheng(statistics.GetNeedUpScoreInLocal()));   // the kept score is cleared: none left to upload
        EventTest.LetSavesEnd();
        JinxServerStandIn.Stop();
    }
}
