using System;
using PreviewLabs;
using UnityEngine;
using Xunit;

// The game's core services (local store, notifications, value protection) as the game's classes use them.
public class CoreServicesTests
{
    // Coins edited in the save, past the value that guards them, while the game was away: the home's arrival reads
    // them, puts the guarded count back, shows the cheat window (UI/EN_CN/EN/ZuoBi_Win) and logs the player out.
    [Fact]
    public void CoinsEditedInTheSaveAreTakenBackOnArrivalAndTheCheatWindowLogsThePlayerOut()
    {
        int coins = 0;
        using var home = TestGame.Home(() =>
        {
            coins = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount();
            SunnyPlayerPrefs.SetInt(GMKeys.K_TOT_COIN, coins + 999999);
        });
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<ZuoBiWindows>() != null, 120));
        Assert.True(PageWiring.Get<GameObject>(UnityEngine.Object.FindObjectOfType<ZuoBiWindows>(), "GobjZuoBiView").activeSelf);
        Assert.Equal(coins, JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount());
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SC_Load", 600));   // 6 s on
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void UserServiceKeepsItsLocalIdAcrossAReloadOfTheStore()
    {
        var users = new JinxUserService();
        users.DeleteLocalID();
        string id = users.GetUserLocalID();
        SunnyPlayerPrefs.DuPaDaXing(diehole: true);   // as DownAssetManager does at start
        Assert.Equal(id, users.GetUserLocalID());
        users.DeleteLocalID();
        SunnyPlayerPrefs.DuPaDaXing(diehole: true);
        Assert.False(SunnyPlayerPrefs.HasKey("JINX_USER_RANDOM_OPEN_ID"));
    }

    [Fact]
    public void ProtectedTaskProgressRoundTripsAndAnEditedOneFailsToDecrypt()
    {
        var progress = LeiLiHuiZhangRenWuCunDataService.ShareSingleTon;
        progress.SetRenWuJinDu(7, LeiLiRenWuType.Daily, 12.JiaFaLao());
        Assert.Equal(12, progress.GetRenWuJinDu(7, LeiLiRenWuType.Daily).JieFaLaoZheng());
        Assert.Equal(0, progress.GetRenWuJinDu(8, LeiLiRenWuType.Daily).JieFaLaoZheng());
        progress.SetRenWuJinDu(7, LeiLiRenWuType.Daily, "12");   // edited by hand in the save
        Assert.ThrowsAny<Exception>(() => progress.GetRenWuJinDu(7, LeiLiRenWuType.Daily).JieFaLaoZheng());
        progress.DeleteRenWuJinDuKey(7, LeiLiRenWuType.Daily);
    }
}
