using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Unity's player for the game on this machine: the game's servers (stubs/JinxServer) on 127.0.0.1, the launcher in the
// first scene, then frames until the home scene is reached or the frame limit passes. Engine scenes are not in this
// tree: GameScenes puts in each scene's content as the game loads it.
static class Program
{
    const int FrameLimit = 3600; // a minute of play at 60 frames a second

    static int Main()
    {
        Console.SetError(new FirstLineOnly(Console.Error));
        string serverData = Directory.CreateDirectory(System.IO.Path.Combine(Application.persistentDataPath, "JinxServer")).FullName;
        Console.WriteLine("[host] game servers at " + JinxServer.JinxServerStandIn.Start(0, serverData));
        int homeArrivals = 0;
        SceneManager.activeSceneChanged += (from, to) =>
        {
            Console.WriteLine("[host] scene " + from.name + " -> " + to.name);
            if (to.name == "SC_Home") homeArrivals++;
        };
        GameScenes.Install();
        new GameObject("StartLoadAssetResource", typeof(StartLoadAssetResource));
        bool home = RunUntil(() => homeArrivals > 0 && HostPlayer.HomeSettled());
        // A new player's home page shows the guide: the player skips it, and the home scene loads again for a player
        // who has been through the guide (as a returning player's start arrives there).
        if (home && HostPlayer.SkipHomeGuide())
            home = RunUntil(() => homeArrivals > 1 && HostPlayer.HomeSettled());
        Console.WriteLine("[host] stopped in " + SceneManager.GetActiveScene().name + " after " + Time.frameCount + " frames"
            + (home ? ", home buttons " + (MyButton.isFreeze ? "frozen" : "free") : ""));
        JinxServer.JinxServerStandIn.Stop();
        return home && !MyButton.isFreeze ? 0 : 1;
    }

    // Frames, with the player's taps, until the condition holds, then a second of frames for the page to settle there.
    static bool RunUntil(Func<bool> done)
    {
        int limit = Time.frameCount + FrameLimit;
        while (Time.frameCount < limit && !done())
        {
            EngineLoop.Frame();
            HostPlayer.Tap();
        }
        if (!done()) return false;
        for (int i = 0; i < 60; i++) { EngineLoop.Frame(); HostPlayer.Tap(); }
        return true;
    }

    // Errors the game logs show their first line, without the exception's stack trace.
    sealed class FirstLineOnly : TextWriter
    {
        readonly TextWriter inner;
        public FirstLineOnly(TextWriter inner) { this.inner = inner; }
        public override System.Text.Encoding Encoding => inner.Encoding;
        public override void Write(char value) => inner.Write(value);
        public override void WriteLine(string value) => inner.WriteLine(value?.Split('\n')[0]);
    }
}

// The player's taps that the host example makes, and the tests with it.
public static class HostPlayer
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    // While the first-run windows show: agree to the privacy policy, confirm the permissions. On the home page's arrival:
    // confirm the theme and the face that the new player's windows offer, take the rewards the reward page shows, close
    // the announcements.
    public static void Tap()
    {
        bool tapped = false;
        foreach (var window in UnityEngine.Object.FindObjectsOfType<JinxYinSiWindow>()) { Console.WriteLine("[host] privacy window: agree"); Call(window, "AgreeYinSi"); }
        foreach (var window in UnityEngine.Object.FindObjectsOfType<PermissionWindow>()) { Console.WriteLine("[host] permission window: confirm"); Call(window, "Comfirm"); }
        foreach (var window in UnityEngine.Object.FindObjectsOfType<DarkLightChooseWindow>()) { tapped = true; Console.WriteLine("[host] theme window: confirm"); window.ClickConfirm(); }
        foreach (var window in UnityEngine.Object.FindObjectsOfType<NewbieNieLianWindowManager>()) { tapped = true; Console.WriteLine("[host] face creation: confirm"); Call(window, "ComfirmChoose"); }
        ChestPlayingUIController[] rewardPages = UnityEngine.Object.FindObjectsOfType<ChestPlayingUIController>();
        foreach (var page in rewardPages)
            if (Get<GameObject>(page, "resultInfo").activeSelf && !MyButton.isFreeze) { tapped = true; Console.WriteLine("[host] reward page: continue"); Call(page, "ContinueOpenTreasureChest"); }
        foreach (var window in UnityEngine.Object.FindObjectsOfType<GongGaoWindow>())
            if (Get<GameObject>(window, "gobjWindow").activeSelf) { tapped = true; Console.WriteLine("[host] announcements: close"); window.CloseWindow(); }
        JinXHomeUiController home = JinXHomeUiController.ShareInstance;
        quietFrames = home != quietHome || tapped || MyButton.isFreeze || rewardPages.Length > 0 ? 0 : quietFrames + 1;
        quietHome = home;
    }

    static int quietFrames;
    static JinXHomeUiController quietHome;

    // The home page has settled after its arrival: a new player's face is made (the arrival asks for it after the theme)
    // and the buttons are free; a returning player's arrival check has gone through its popups (the next check is a
    // return from the home's own pages, HomeToHome) or stopped on a popup that opens nothing, or the game has found
    // edited values and stops the player.
    public static bool HomeSettled()
    {
        if (!JinXHomeUiController.ShareInstance) return false;
        if (UnityEngine.Object.FindObjectOfType<ZuoBiWindows>()) return true;
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().GetIsCompleteNewbieNieLian() && !MyButton.isFreeze;
        // (a queue that stopped: the home page quiet, nothing to answer, for four seconds of frames)
        return JinXHomeUiController.curPopupType == HomePopupType.HomeToHome && !MyButton.isFreeze || quietFrames >= 240;
    }

    // On a new player's home page, which shows the guide: skip it (the page's SKip), as a player who has been through
    // the guide; the home scene loads again. False where there is no guide to skip.
    public static bool SkipHomeGuide()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0)
            || !(UnityEngine.Object.FindObjectOfType<JinXHomeUiController>() is JinXHomeUiController page)) return false;
        Console.WriteLine("[host] home guide: skip");
        page.SKip();
        return true;
    }

    static void Call(object target, string method) => target.GetType().GetMethod(method, Members).Invoke(target, null);

    static T Get<T>(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, Members | BindingFlags.DeclaredOnly) is FieldInfo info) return (T)info.GetValue(target);
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
