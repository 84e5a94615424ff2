using System;
using PreviewLabs;
using UnityEngine;
using Xunit;

// Issue 11: the game's core services (local store, notifications, value protection) as the game's classes use them.
public class CoreServicesTests
{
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
    public void ButtonClickEffectPostedByTheButtonServiceReachesTheScreenTouchEffect()
    {
        EngineLoop.Reset();
        var go = new GameObject("TouchEffect");
        go.AddComponent<AudioSource>();
        AudioSource click = go.AddComponent<AudioSource>();
        click.clip = new AudioClip("click", 44100, 44100);
        go.AddComponent<ScreenTouchEffect>();
        EngineLoop.Frame();   // Start registers the observer
        Assert.False(click.isPlaying);
        MyButtonStrategyService.SharedButtonStrategyService.ShowClicleEffect(new Vector3(10, 20, 0));
        Assert.True(click.isPlaying);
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
