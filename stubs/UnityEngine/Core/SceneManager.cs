// Stand-in for Unity (UnityEngine.SceneManagement): scenes without content. Loading one makes it the active scene
// (at the next frame, as in Unity); in Single mode the objects of the old scenes go, except DontDestroyOnLoad ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public enum LocalPhysicsMode { None = 0, Physics2D = 1, Physics3D = 2 }

    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded = true;
        internal SceneData(string name) { this.name = name; }
    }

    public struct Scene
    {
        readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<(string path, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static SceneData active, dontDestroy;

        public static event Action<Scene, Scene> activeSceneChanged;

        internal static SceneData ActiveSceneData
        {
            get
            {
                // The first active scene is a content-free scene named "Main", where in Unity it
                // is the scene the player started with.
                if (active == null) loaded.Add(active = new SceneData("Main"));
                return active;
            }
        }

        internal static SceneData DontDestroyScene => dontDestroy ??= new SceneData("DontDestroyOnLoad");

        public static Scene GetActiveScene() => new Scene(ActiveSceneData);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            // Any name is queued and later loads as an empty scene, whereas Unity logs an error
            // and returns null for a scene that is not in the build settings.
            pending.Add((sceneName, mode, op));
            return op;
        }

        // At the start of a frame: the loads queued since the last one, in order.
        internal static void ProcessLoads()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var (path, mode, op) in loads)
            {
                Load(path, mode);
                op.Complete();
            }
        }

        static void Load(string path, LoadSceneMode mode)
        {
            var scene = new SceneData(System.IO.Path.GetFileNameWithoutExtension(path));
            SceneData previous = ActiveSceneData;
            if (mode == LoadSceneMode.Additive) { loaded.Add(scene); return; }
            foreach (GameObject go in EngineLoop.allGameObjects.ToArray())
                if (!go.destroyed && go.sceneData != null && go.sceneData != dontDestroy && go.transform.parent == null)
                    EngineLoop.DestroyNow(go);
            foreach (SceneData s in loaded) s.loaded = false;
            loaded.Clear();
            loaded.Add(active = scene);
            // Only activeSceneChanged is raised here, while Unity also raises sceneUnloaded for
            // each scene that is dropped and sceneLoaded for each scene that is loaded, additive
            // ones included.
            if (activeSceneChanged != null) EngineLoop.Guard(() => activeSceneChanged(new Scene(previous), new Scene(scene)));
        }

        internal static void Reset()
        {
            loaded.Clear();
            pending.Clear();
            active = dontDestroy = null;
        }
    }
}
