// Stand-in for YooAsset (YooAsset): the asset packages are the game's data/Resources folder, read through the Unity
// stand-in's Resources. A location "Assets/Src/<path>.<ext>" (the editor path YooAsset addresses assets by) is the
// Resources path <path>, as the game's own fallback to Resources reads it: the "Assets/Src/" prefix (or a bare
// "Assets/") and the extension go. LoadAllAssets gives every asset of the type in the location's folder (YooAsset's
// pack-by-directory rule: the collector's bundle rules are not here). Sync loads finish at once; async ones at the end
// of a later frame, when Completed fires and Task completes. Scenes hand on to SceneManager.LoadSceneAsync.
// YooAssets.GetPackage makes a package on its first request: the launcher that would create and initialise it
// (patching from a CDN) is not in the scripts, and there is nothing here to patch.

namespace YooAsset
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Object = UnityEngine.Object;

    public enum EPlayMode { EditorSimulateMode, OfflinePlayMode, HostPlayMode }

    public enum EOperationStatus { None, Processing, Succeed, Failed }

    public static class YooAssets
    {
        static readonly Dictionary<string, ResourcePackage> packages = new Dictionary<string, ResourcePackage>();

        public static ResourcePackage GetPackage(string packageName)
        {
            if (!packages.TryGetValue(packageName ?? "", out ResourcePackage package))
                packages[packageName ?? ""] = package = new ResourcePackage(packageName);
            return package;
        }
    }

    public class ResourcePackage
    {
        internal ResourcePackage(string packageName) { PackageName = packageName; }

        public string PackageName { get; }

        // The game's art is not in this tree: an art location is valid, and loads as Resources' blank placeholder.
        public bool CheckLocationValid(string location) =>
            IsScene(location) || ResourcesPath(location) is string path
                && (Resources.Load(path) != null || ArtExtensions.Contains(System.IO.Path.GetExtension(location).ToLowerInvariant()));

        static readonly string[] ArtExtensions = { ".wav", ".mp3", ".ogg", ".png", ".jpg", ".tga" };

        public AssetHandle LoadAssetSync<T>(string location) where T : Object => Finish(new AssetHandle(), h => h.Set(Load<T>(location), location));

        public AssetHandle LoadAssetAsync<T>(string location, uint priority = 0) where T : Object =>
            Later(new AssetHandle(), h => h.Set(Load<T>(location), location));

        public AllAssetsHandle LoadAllAssetsSync<T>(string location) where T : Object => Finish(new AllAssetsHandle(), h => h.Set(LoadAll<T>(location), location));

        public AllAssetsHandle LoadAllAssetsAsync<T>(string location, uint priority = 0) where T : Object =>
            Later(new AllAssetsHandle(), h => h.Set(LoadAll<T>(location), location));

        public RawFileHandle LoadRawFileAsync(string location, uint priority = 0) => Later(new RawFileHandle(), h => h.Set(FindFile(location), location));

        public SceneHandle LoadSceneSync(string location, LoadSceneMode sceneMode = LoadSceneMode.Single, LocalPhysicsMode physicsMode = LocalPhysicsMode.None) =>
            LoadSceneAsync(location, sceneMode, physicsMode);

        public SceneHandle LoadSceneAsync(string location, LoadSceneMode sceneMode = LoadSceneMode.Single, LocalPhysicsMode physicsMode = LocalPhysicsMode.None, bool suspendLoad = false, uint priority = 0)
        {
            var handle = new SceneHandle();
            SceneManager.LoadSceneAsync(location, sceneMode).completed += _ => handle.Finish(null);
            return handle;
        }

        // Loaded assets stay cached by Resources, which is what unloading hands on to.
        public void UnloadUnusedAssetsAsync(int loopCount = 10) => Resources.UnloadUnusedAssets();

        static H Finish<H>(H handle, Action<H> load) where H : HandleBase
        {
            load(handle);
            return handle;
        }

        static H Later<H>(H handle, Action<H> load) where H : HandleBase
        {
            DeviceAnswer.Later(() => load(handle));
            return handle;
        }

        static bool IsScene(string location) => string.Equals(Path.GetExtension(location), ".unity", StringComparison.OrdinalIgnoreCase);

        // "Assets/Src/TxtConfigs/goods.txt" -> "TxtConfigs/goods".
        static string ResourcesPath(string location)
        {
            if (string.IsNullOrEmpty(location)) return null;
            string path = location.Replace('\\', '/');
            if (path.StartsWith("Assets/Src/", StringComparison.OrdinalIgnoreCase)) path = path.Substring("Assets/Src/".Length);
            else if (path.StartsWith("Assets/", StringComparison.OrdinalIgnoreCase)) path = path.Substring("Assets/".Length);
            string folder = Path.GetDirectoryName(path);
            string name = Path.GetFileNameWithoutExtension(path);
            return string.IsNullOrEmpty(folder) ? name : folder.Replace('\\', '/') + "/" + name;
        }

        static Object Load<T>(string location) where T : Object => ResourcesPath(location) is string path ? Resources.Load<T>(path) : null;

        static Object[] LoadAll<T>(string location) where T : Object
        {
            string path = ResourcesPath(location);
            if (path == null) return new Object[0];
            return Resources.LoadAll<T>(Path.GetDirectoryName(path)?.Replace('\\', '/') ?? "").Cast<Object>().ToArray();
        }

        // The file of a raw-file location in data/Resources, by its full name or else by its name without extension.
        static string FindFile(string location)
        {
            string path = ResourcesPath(location);
            if (path == null) return null;
            string root = Path.Combine(Application.dataPath, "Resources");
            string exact = Path.Combine(root, Path.GetDirectoryName(path) ?? "", Path.GetFileName(location));
            if (File.Exists(exact)) return exact;
            string folder = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            return Directory.Exists(folder)
                ? Directory.EnumerateFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                    .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
                : null;
        }
    }

    public abstract class HandleBase
    {
        readonly TaskCompletionSource<object> done = new TaskCompletionSource<object>();

        public EOperationStatus Status { get; private set; } = EOperationStatus.Processing;
        public string LastError { get; private set; } = "";
        public bool IsDone => Status == EOperationStatus.Succeed || Status == EOperationStatus.Failed;
        public bool IsValid { get; private set; } = true;
        public Task Task => done.Task;

        public void Release() => IsValid = false;

        internal void Finish(string error)
        {
            Status = error == null ? EOperationStatus.Succeed : EOperationStatus.Failed;
            LastError = error ?? "";
            if (error != null) Debug.LogWarning("YooAsset: " + error);
            OnFinished();
            done.TrySetResult(null);
        }

        protected virtual void OnFinished() { }
    }

    public sealed class AssetHandle : HandleBase
    {
        Object asset;
        Action<AssetHandle> completed;

        public Object AssetObject => IsValid ? asset : null;

        public T GetAssetObject<T>() where T : Object => AssetObject as T;

        public GameObject InstantiateSync() => InstantiateSync(null);

        public GameObject InstantiateSync(Transform parent) =>
            AssetObject is GameObject prefab ? (parent == null ? Object.Instantiate(prefab) : Object.Instantiate(prefab, parent)) : null;

        public event Action<AssetHandle> Completed
        {
            add { if (IsDone) value?.Invoke(this); else completed += value; }
            remove => completed -= value;
        }

        internal void Set(Object loaded, string location)
        {
            asset = loaded;
            Finish(loaded == null ? "No asset at " + location : null);
        }

        protected override void OnFinished() => completed?.Invoke(this);
    }

    public sealed class AllAssetsHandle : HandleBase
    {
        Object[] assets = new Object[0];

        public IReadOnlyList<Object> AllAssetObjects => IsValid ? assets : new Object[0];

        internal void Set(Object[] loaded, string location)
        {
            assets = loaded;
            Finish(loaded.Length == 0 ? "No asset in the folder of " + location : null);
        }
    }

    public sealed class RawFileHandle : HandleBase
    {
        string file;

        public string GetRawFilePath() => IsValid ? file : null;
        public byte[] GetRawFileData() => IsValid && file != null ? File.ReadAllBytes(file) : null;
        public string GetRawFileText() => IsValid && file != null ? File.ReadAllText(file) : null;

        internal void Set(string found, string location)
        {
            file = found;
            Finish(found == null ? "No raw file at " + location : null);
        }
    }

    public sealed class SceneHandle : HandleBase
    {
        Action<SceneHandle> completed;

        // Scenes here have no content to hold back: a loaded scene is in place, and a Single one is the active scene.
        public bool ActivateScene() => IsDone;
        public bool UnSuspend() => true;

        public event Action<SceneHandle> Completed
        {
            add { if (IsDone) value?.Invoke(this); else completed += value; }
            remove => completed -= value;
        }

        protected override void OnFinished() => completed?.Invoke(this);
    }
}
