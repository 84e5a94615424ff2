using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// What the game's start does before any service runs: the config tables shipped in data/ go into the text pool.
static class TestGame
{
    public static void LoadTables()
    {
        EngineLoop.Reset();
        StartLoadAssetResource._package = YooAsset.YooAssets.GetPackage(StartLoadAssetResource.PackageName);   // as the launcher
        ResourceManager.SetResourceLoadType(ResourcesLoadType.Yooasset);   // and GameInitialize.Awake
        bool loaded = false;
        AssetBundelPool.IniteTextConfigs(_ => loaded = true);
        Assert.True(EngineLoop.RunUntil(() => loaded, 120));
    }

    // The start's next step (GameInitialize.StartInitGame): the font holder, whose ObjectHolder also holds the events' config.
    public static void LoadFontHolder()
    {
        bool held = false;
        ResourceManager.LoadPrefab("UI/loading/FontHolder", _ => held = true);
        Assert.True(EngineLoop.RunUntil(() => held, 60));
    }

    // The start's sign-in, once the tables are in: the font holder, the game's servers (the stand-in) on this machine, no
    // game server known yet, and a new player on this device, whom the gate gives an account (GameGate.StartRequ, as
    // DownAssetManager asks it) and sends home. Returns the id the gate gave.
    public static string SignIn()
    {
        LoadFontHolder();
        JinxServer.JinxServerStandIn.Start();
        string id = SocialJobs.SignIn();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Home", 600));
        return id;
    }

    // A server's answer arrives on another thread and is handed over at the end of a frame: frames run until it is in.
    public static bool Wait(Func<bool> done) => EngineLoop.RunUntil(() => { Thread.Sleep(1); return done(); }, 5000);

    // The reward page of the home scene (chestPlayingUIManager's) that a purchase, a claim or a reward opens: the player
    // taps each result it shows (a duplicate's follows) until the page is gone.
    public static void TakeRewards()
    {
        Assert.True(Wait(() => UnityEngine.Object.FindObjectOfType<ChestPlayingUIController>() != null), "no reward page");
        while (UnityEngine.Object.FindObjectOfType<ChestPlayingUIController>() is { } open)
        {
            Assert.True(Wait(() => !open || PageWiring.Get<GameObject>(open, "resultInfo").activeSelf && !MyButton.isFreeze));
            if (open) PageWiring.Tap(open, "ContinueOpenTreasureChest");
            EngineLoop.Frames(2);
        }
    }
    // The program's start as the host runs it: the game's servers (the stand-in), each scene's content from the host's
    // set-up (GameScenes), the launcher and the player's taps, up to a new player's home page (newPlayersHome looks at it),
    // whose guide the player skips; the home scene loads again for a returning player. The session records the exceptions
    // logged from the launcher on; dispose it at the test's end. serverClock sets the servers' clock (the timed events' dates);
    // onServer puts in what the servers hold before the start (mail, events, codes). With skipGuide false the session
    // stays on the new player's home page, whose guide the player then plays.
    public static HomeSession Home(Action newPlayersHome = null, DateTime? serverClock = null, Action onServer = null, bool skipGuide = true)
    {
        var session = new HomeSession();
        if (serverClock != null) JinxServer.JinxServerStandIn.ClockOffset = serverClock.Value - DateTime.Now;
        onServer?.Invoke();
        int arrivals = 0;
        Action<Scene, Scene> onScene = (from, to) => { if (to.name == "SC_Home") arrivals++; };
        EngineLoop.Reset();   // (the previous app's objects go)
        Application.logMessageReceived += session.OnLog;
        PreviewLabs.SunnyPlayerPrefs.DeleteAll();
        PreviewLabs.SunnyPlayerPrefs.Flush();   // a new install: no saves on the device either,
        PlayerPrefs.DeleteAll();   // nor the engine's prefs (the privacy agreement, the rating prompt's, the popup queue's),
        System.IO.File.Delete(GongGaoDataManager.GongGaoReadIdsFileName);   // nor the announcements read
        NewProcess();   // and the app's first arrival
        SceneManager.activeSceneChanged += onScene;
        try
        {
            new GameObject("StartLoadAssetResource", typeof(StartLoadAssetResource));
            Assert.True(EngineLoop.RunUntil(() => { HostPlayer.Tap(); Thread.Sleep(1); return arrivals == 1; }, 3600));
            // the new player's arrival asks for the theme first; the player answers it and the face creation that follows
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<DarkLightChooseWindow>() != null, 1200));
            newPlayersHome?.Invoke();
            Assert.True(EngineLoop.RunUntil(() => { HostPlayer.Tap(); return HostPlayer.HomeSettled(); }, 1200));
            if (!skipGuide) return session;
            Assert.True(HostPlayer.SkipHomeGuide());
            // the returning player's arrival: the host answers what it opens until its check has gone through
            Assert.True(EngineLoop.RunUntil(() => { HostPlayer.Tap(); return arrivals == 2 && HostPlayer.HomeSettled(); }, 1800));
            EngineLoop.Frames(10);
        }
        catch
        {
            session.Dispose();
            throw;
        }
        finally
        {
            SceneManager.activeSceneChanged -= onScene;
        }
        return session;
    }

    // The app's next launch on this device, on the same saves (the process starts again: its first arrival comes from
    // loading), up to the home page's arrival; what the arrival opens is the test's to answer.
    public static void Relaunch()
    {
        int arrivals = 0;
        Action<Scene, Scene> onScene = (from, to) => { if (to.name == "SC_Home") arrivals++; };
        EngineLoop.Reset();
        NewProcess();
        SceneManager.activeSceneChanged += onScene;
        try
        {
            new GameObject("StartLoadAssetResource", typeof(StartLoadAssetResource));
            Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(1); return arrivals == 1; }, 3600));
        }
        finally { SceneManager.activeSceneChanged -= onScene; }
    }

    // A new process of the app: what the home's arrival queue reads in statics starts as the program's (its first arrival
    // comes from loading, no free coins or rating found yet, no Gold City level found locked, the start's link not looked
    // at, each auto popup allowed once).
    static void NewProcess()
    {
        typeof(JinXHomeUiController).GetField("isCheckedColdStartDeeplink", System.Reflection.BindingFlags.Static
            | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
        JinXHomeUiController.curPopupType = HomePopupType.LoadToHome;
        FreeCoinWindowViewModel.CanGetFreeCoin = HomePopupControl.S_CanOpenHaoPingWindow = JinxGoldCityPageContral.TravelLessShowCLoseToWujin = false;
        HomePopupControl.mCanPopupLimitSale = HomePopupControl.mCanPopupHolidayLimitSale = HomePopupControl.HomeCanAutoPopupCodeTQianDao
            = HomePopupControl.HomeCanAutoPopupPlayerBackSign = HomePopupControl.HomeCanAutoPopupNewYearSale = HomePopupControl.HomeCanAutoPopupHuGanSale = true;
    }

    public sealed class HomeSession : IDisposable
    {
        readonly IDisposable scenes;
        public readonly List<string> Exceptions = new List<string>();

        internal HomeSession()
        {
            JinxServer.JinxServerStandIn.Start();
            scenes = GameScenes.Install();
        }

        internal void OnLog(string message, string stack, LogType type)
        {
            if (type == LogType.Exception) Exceptions.Add(message + stack);
        }

        public void Dispose()
        {
            // the session's end is the app's: the next launch starts without a guide or a chest page holding the back button
            AlneNorADManager.SetIsInGuide(false);
            AlneNorADManager.SetisOpenChest(false);
            GameStatisticsServiceImpl.isNeedUpScoreData = false;   // nor a run's score to send (the next arrival's ranking)
            Application.logMessageReceived -= OnLog;
            scenes.Dispose();
            JinxServer.JinxServerStandIn.Stop();
            PreviewLabs.SunnyPlayerPrefs.DeleteAll();
            AlneNorADManager.SetIsInGuide(false);   // a page's guide left unfinished would keep the back button off
        }
    }
}
