using System;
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
        EncryptServiceImpl.mGameServer = GameLanguageIP.GameServer.Host;
        EncryptServiceImpl.mPort = GameLanguageIP.GameServer.Port.ToString();
        string id = SocialJobs.SignIn();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Home", 600));
        return id;
    }

    // A server's answer arrives on another thread and is handed over at the end of a frame: frames run until it is in.
    public static bool Wait(Func<bool> done) => EngineLoop.RunUntil(() => { Thread.Sleep(1); return done(); }, 5000);
}
