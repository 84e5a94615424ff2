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
        SceneManager.activeSceneChanged += (from, to) => Console.WriteLine("[host] scene " + from.name + " -> " + to.name);
        GameScenes.Install();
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

    // The player's taps on the first-run windows while they show: agree to the privacy policy, confirm the permissions.
    static void Tap()
    {
        foreach (var window in UnityEngine.Object.FindObjectsOfType<JinxYinSiWindow>()) { Console.WriteLine("[host] privacy window: agree"); Call(window, "AgreeYinSi"); }
        foreach (var window in UnityEngine.Object.FindObjectsOfType<PermissionWindow>()) { Console.WriteLine("[host] permission window: confirm"); Call(window, "Comfirm"); }
    }

    const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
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
