using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Unity's player for the game on this machine: the game's servers (stubs/JinxServer) on 127.0.0.1, the launcher in the
// first scene, then frames until the home scene is reached or the frame limit passes. Engine scenes are not in this
// tree: OnSceneLoaded puts in each scene the scripts it starts, with the references they need, as Unity would.
static class Program
{
    const int FrameLimit = 3600; // a minute of play at 60 frames a second

    static int Main()
    {
        Console.SetError(new FirstLineOnly(Console.Error));
        string serverData = Directory.CreateDirectory(System.IO.Path.Combine(Application.persistentDataPath, "JinxServer")).FullName;
        Console.WriteLine("[host] game servers at " + JinxServer.JinxServerStandIn.Start(0, serverData));
        SceneManager.activeSceneChanged += (from, to) => { Console.WriteLine("[host] scene " + from.name + " -> " + to.name); OnSceneLoaded(to.name); };
        new GameObject("StartLoadAssetResource", typeof(StartLoadAssetResource));
        while (Time.frameCount < FrameLimit && SceneManager.GetActiveScene().name != "SC_Home")
        {
            EngineLoop.Frame();
            Tap();
        }
        EngineLoop.Frames(60);
        string scene = SceneManager.GetActiveScene().name;
        Console.WriteLine("[host] stopped in " + scene + " after " + Time.frameCount + " frames");
        JinxServer.JinxServerStandIn.Stop();
        return scene == "SC_Home" ? 0 : 1;
    }

    // The scenes' contents: SC_Load's entry script and its loading page (the two first-run windows and the sign-in
    // spinner that the chain opens); SC_Home's home page controller. SC_Game needs none for GameStarter's run.
    static void OnSceneLoaded(string scene)
    {
        if (scene == "SC_Load")
        {
            var entry = Inactive("DownAssetManager");
            Set(entry.AddComponent<DownAssetManager>(), "preGameDownAsset", entry.AddComponent<PreGameDownAsset>());
            var page = Inactive("LoadingTipsUIManager");
            var tips = page.AddComponent<LoadingTipsUIManager>();
            Set(tips, "yinSiWindow", Inactive("YinSiWindow", page).AddComponent<JinxYinSiWindow>());
            Set(tips, "permissionWindow", Inactive("PermissionWindow", page).AddComponent<PermissionWindow>());
            Set(tips, "googleLoading", Inactive("GoogleLoading", page));
            page.SetActive(true);
            entry.SetActive(true);
        }
        else if (scene == "SC_Home")
            new GameObject("JinXHomeUiController", typeof(JinXHomeUiController));
    }

    // The player's taps on the first-run windows while they show: agree to the privacy policy, confirm the permissions.
    static void Tap()
    {
        foreach (var window in UnityEngine.Object.FindObjectsOfType<JinxYinSiWindow>()) { Console.WriteLine("[host] privacy window: agree"); Call(window, "AgreeYinSi"); }
        foreach (var window in UnityEngine.Object.FindObjectsOfType<PermissionWindow>()) { Console.WriteLine("[host] permission window: confirm"); Call(window, "Comfirm"); }
    }

    static GameObject Inactive(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(false);
        return go;
    }

    const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static void Set(object target, string field, object value) => target.GetType().GetField(field, Members).SetValue(target, value);
    static void Call(object target, string method) => target.GetType().GetMethod(method, Members).Invoke(target, null);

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
