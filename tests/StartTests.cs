using System.Collections.Generic;
using System.Linq;
using JinxServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The program's start: the launcher, the loading scene, the scene switcher, the service locator and the assets.
public class StartTests
{
    // The game's launcher in the first scene, on the frame loop until the loading scene is in place.
    static void Launch()
    {
        EngineLoop.Reset();
        new GameObject("StartLoadAssetResource", typeof(StartLoadAssetResource));
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SC_Load", 600));
    }

    // GameInitialize reads the config tables into the text pool, loads the font holder, starts the services
    // and opens the loading scene.
    [Fact]
    public void TheLauncherReadsTheTablesAndOpensTheLoadingScene()
    {
        Launch();
        Assert.StartsWith("goodListID", AssetBundelPool.GetTxtFileWithName("goodsList"));
        Assert.NotEmpty(AssetBundelPool.GetBytesWithName("plevel_map"));
        Assert.NotNull(ObjectHolder.Holder);
        Assert.Single(Object.FindObjectsOfType<JinxServiceFactory>());
    }

    // The scene switcher, as the player reaches it: the home page's play button goes to the game scene, the run's
    // result page's home button back home; each time the old scene's objects go.
    [Fact]
    public void ThePlayButtonSwitchesToTheGameSceneAndTheResultPagesHomeButtonBackHome()
    {
        using var home = TestGame.Home();
        var homePage = JinXHomeUiController.ShareInstance;
        Player runner = TheRun.Start();
        Assert.True(MgrLoadScene.instance.IsGame);
        Assert.False(homePage);
        TheRun.GoHome(TheRun.Quit<RebirthPauseTravelViewModel>());
        Assert.True(MgrLoadScene.instance.IsHome);
        Assert.False(runner);
        Assert.True(JinXHomeUiController.ShareInstance);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // One service locator, one instance of each service, filled from the shipped tables (the default
    // character's default skin is owned as LuFeiConfig says).
    [Fact]
    public void TheServiceFactoryHandsOutTheSameServicesInitialisedFromTheTables()
    {
        Launch();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        Assert.Same(factory, JinxServiceFactory.SharedJinxServiceFactory());
        Assert.Same(factory.GetQuaviRiaDataService(), factory.GetQuaviRiaDataService());
        Assert.Same(factory.GetJinxRoleService(), factory.GetJinxRoleService());
        Assert.Equal("JXDG", JXDGConfigDataService.ShareSingleTon.GetJXDGBaseData().EventName);
        var skin = factory.GetJinxRoleService().GetLuFeiDatas("c000").First();
        Assert.Equal("k000", skin.GoodListID);
        Assert.True(skin.IsOwn);
    }

    // A table and a prefab come through ResourceManager's YooAsset loader; the prefab's references are in place.
    [Fact]
    public void ATableAndAPrefabLoadThroughResourceManagerAndTheObjectPool()
    {
        Launch();
        string table = null;
        ResourceManager.LoadText("Assets/Src/TxtConfigs/ShouGanConfig.txt", asset => table = asset.text);
        Assert.StartsWith("Level", table);
        var load = BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.InstantiateZiYuanLuJin("UI/loading/FontHolder", false);
        var holder = load.Result.GetComponent<ObjectHolder>();
        Assert.NotNull(holder.MasterMixer);
        Assert.Equal("GongChang", holder.HuoDongConfig.CurConfig.GameRuKouNameKey);
    }

    // The start as the program runs it, each scene set up by the host (GameScenes): a new player reaches the
    // home page, which shows the guide; skipped, the home scene loads again for a player who has been through it, and
    // that arrival (GameInitComplete, once the scene's preloader has pooled the home's prefabs) plays the home's track,
    // checks the rewards and chests left and frees the home buttons without an error.
    [Fact]
    public void AReturningPlayerArrivesHomeAndTheHomeButtonsAreFree()
    {
        using var home = TestGame.Home(() => Assert.True(GuideHome().activeSelf));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        Assert.False(MyButton.isFreeze);
        Assert.False(GuideHome().activeSelf);
        Assert.True(PreviewLabs.SunnyPlayerPrefs.HasKey(chestPlayingUIManager.GIVE_REWARD_LIST));   // the rewards left were checked
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "BGM_UIJinx" && s.loop);
    }

    static GameObject GuideHome() => (GameObject)typeof(JinXHomeUiController).GetField("GobjGuideHome", BindingFlags).GetValue(JinXHomeUiController.ShareInstance);

    const System.Reflection.BindingFlags BindingFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
}
