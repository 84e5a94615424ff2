using System;
using System.Threading;
using UnityEngine;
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

    // A server's answer arrives on another thread and is handed over at the end of a frame: frames run until it is in.
    public static bool Wait(Func<bool> done) => EngineLoop.RunUntil(() => { Thread.Sleep(1); return done(); }, 5000);
}
