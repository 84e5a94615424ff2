/*
 * Loads assets mainly from a YooAsset ResourcePackage and falls back to Unity's Resources. The
 * package comes from StartLoadAssetResource._package on first use unless SetReourcePackage has set
 * one. The static AllAssetsUpdated flag chooses synchronous package loads when true and awaited
 * async loads when false. Prefab requests first check a table parsed lazily from the
 * "LoadResourceConfig" text: rows typed Resource go to Resources, and other names become a package
 * location under JiaZaiPrefabTouLuJin, which falls back to Resources when the package rejects it.
 * Many overloads only wrap LoadPrefab or LoadAsset<T,R> in lambdas that add custom data or a
 * GetComponent call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using YooAsset;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading.Tasks;

/// <summary>
/// 真机资源加载
/// </summary>
public class YooAssetResourcesLoad : IResourceLoad
{
    /// <summary>
    /// Prefix for building prefab locations: "Hero" becomes "Assets/Src/Prefab/Hero.prefab".
    /// </summary>
    private static string JiaZaiPrefabTouLuJin = "Assets/Src/Prefab/";
    /// <summary>
    /// Static, so it is shared by every instance. While true, the package loads are synchronous and
    /// the callbacks fire before the async void methods return.
    /// </summary>
    public static bool AllAssetsUpdated = true;

    private ResourcePackage _mCurResourcePackage;
    /// <summary>
    /// Reads StartLoadAssetResource._package only while the field is null. After that the value
    /// sticks until SetReourcePackage replaces it.
    /// </summary>
    private ResourcePackage S_mCurResourcePackage
    {
        get
        {
            if (_mCurResourcePackage == null)
            {
                _mCurResourcePackage = StartLoadAssetResource._package;
            }
            return _mCurResourcePackage;
        }

    }
    /// <summary>
    /// One parsed row of the config table: the file name, its folder-plus-name key, and the loader
    /// that serves it.
    /// </summary>
    private class ResourceConfig
    {
        public string Name;
        public string Path;
        public ResourceType ResourceType;
    }
    private enum ResourceType
    {
        YooAssets,
        Resource,
    }
    private Dictionary<string, ResourceConfig> m_ResourceConfigMap;

    /// <summary>
    /// Built on first access. The loop starts at index 1, so the first line is skipped, and it
    /// stops at the first blank line, so any rows after that are never read. Each row is split on
    /// tabs and spaces. The columns are used in order as name, folder and type. For example, a row
    /// with the fields Hero, UI and Resource gives the key "UI/Hero".
    /// </summary>
    private Dictionary<string, ResourceConfig> ResourceConfigMap
    {
        get
        {
            if (m_ResourceConfigMap == null)
            {
                m_ResourceConfigMap = new Dictionary<string, ResourceConfig>();

                string[] allConfigText =
                    JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LoadResourceConfig", true).Split('\n');
                for (int index = 1; index < allConfigText.Length; index++)
                {
                    if (allConfigText[index].Trim().Length == 0) break;
                    var composeByName = allConfigText[index].Split(new char[] { '\t', ' ' });
                    composeByName = DeleteStringBlank.DeleteBlank(composeByName);

                    int num = 0;

                    var config = new ResourceConfig();

                    config.Name = composeByName[num++];
                    // The key is folder + "/" + name, and callers must pass that same form as path
                    // to hit the table.
                    config.Path = composeByName[num++] + "/" + config.Name;
                    config.ResourceType = BrireRel.EnumGetter<ResourceType>.GetEnum(composeByName[num++]);

                    // TryAdd keeps the first row when a path appears twice.
                    m_ResourceConfigMap.TryAdd(config.Path, config);
                }
            }

            return m_ResourceConfigMap;
        }
    }

    public void SetReourcePackage(ResourcePackage curPage)
    {
        _mCurResourcePackage = curPage;
    }

    public void LoadText(string path, Action<TextAsset> completeCallBack)
    {
        LoadAsset(path, completeCallBack);
    }

    /// <summary>
    /// This is async void, so the caller cannot await it or catch its exceptions. forEach is called
    /// once for each TextAsset in the handle and is not null-checked. onComplete runs after all of
    /// them.
    /// </summary>
    public async void LoadAllText(string path, Action<TextAsset> forEach, Action onComplete)
    {
        AllAssetsHandle handle;

        if (AllAssetsUpdated)
        {
            handle = S_mCurResourcePackage.LoadAllAssetsSync<TextAsset>(path);
        }
        else
        {
            handle = S_mCurResourcePackage.LoadAllAssetsAsync<TextAsset>(path);
            await handle.Task;
        }

        for (int i = 0; i < handle.AllAssetObjects.Count; ++i)
        {
            if (handle.AllAssetObjects[i] is TextAsset go)
            {
                forEach(go);
            }
        }

        onComplete?.Invoke();

        // The handle is released only after every callback has used the assets.
        handle.Release();
    }
   
    public void LoadText(string path, Action<TextAsset, int> completeCallBack, int _customerData = -1)
    {
        LoadAsset(path, completeCallBack, _customerData);
    }

    public void LoadClip(string path, Action<AudioClip> completeCallBack)
    {
        LoadAsset(path, completeCallBack);
    }

    /// <summary>
    /// Same load pattern as LoadAllText, but the clips are gathered into an array and handed over
    /// in one callback.
    /// </summary>
    public async void LoadAllClip(string location, Action<AudioClip[]> completeCallBack)
    {
        AllAssetsHandle handle;

        if (AllAssetsUpdated)
        {
            handle = S_mCurResourcePackage.LoadAllAssetsSync<AudioClip>(location);
        }
        else
        {
            handle = S_mCurResourcePackage.LoadAllAssetsAsync<AudioClip>(location);
            await handle.Task;
        }

        List<AudioClip> audioClipList = new List<AudioClip>();
        for (int i = 0; i < handle.AllAssetObjects.Count; ++i)
        {
            if (handle.AllAssetObjects[i] is AudioClip go)
            {
                audioClipList.Add(go);
            }
        }

        completeCallBack?.Invoke(audioClipList.ToArray());
    }

    public void LoadTexture2D(string path, Action<Texture2D> completeCallBack)
    {
        LoadAsset(path, completeCallBack);
    }

    public void LoadTexture(string path, Action<Texture> completeCallBack)
    {
        LoadAsset(path, completeCallBack);
    }

    public void LoadMaterial(string path, Action<Material> completeCallBack)
    {
        LoadAsset(path, completeCallBack);
    }
    public void LoadScence(string path, Action completeCallBack)
    {
        // When the scene handle completes, the callback runs first and UnSuspend is called on the
        // handle after it.
        var sceneHandleOperation = S_mCurResourcePackage.LoadSceneSync(path);
        sceneHandleOperation.Completed += (data) =>
        {
            completeCallBack?.Invoke();
            data.UnSuspend();
        };
    }

    /// <summary>
    /// The package is used only when IndexOfEx finds "Assets/Src/" in path and the package accepts
    /// the location. Otherwise Resources.Load&lt;T&gt; is called synchronously with the path
    /// unchanged. For example, "Assets/Src/Audio/hit.wav" goes to the package, while "Audio/hit"
    /// goes to Resources.
    /// </summary>
    public async void LoadAsset<T>(string path, Action<T> completeCallBack) where T : UnityEngine.Object
    {
        if (BrireRel.CollectionExpansion.IndexOfEx(path, "Assets/Src/") >= 0 &&
            S_mCurResourcePackage.CheckLocationValid(path))
        {
            AssetHandle handle;

            if (AllAssetsUpdated)
            {
                handle = S_mCurResourcePackage.LoadAssetSync<T>(path);
            }
            else
            {
                handle = S_mCurResourcePackage.LoadAssetAsync<T>(path);
                await handle.Task;
            }

            T asset = handle.GetAssetObject<T>();
            completeCallBack?.Invoke(asset);
        }
        else
        {
            completeCallBack?.Invoke(Resources.Load<T>(path));
        }
    }

    public void LoadAsset<T>(string path, Action<T, int> completeCallBack, int _customerData=-1) where T : UnityEngine.Object
    {
        // Forwards to LoadAsset<T,R> with R as int, so the -1 default is passed back when no tag
        // is given.
        LoadAsset<T, int>(path, completeCallBack, _customerData);
    }

    public async void LoadAsset<T,R>(string path, Action<T,R> completeCallBack, R _customerData) where T : UnityEngine.Object
    {
        if (BrireRel.CollectionExpansion.IndexOfEx(path, "Assets/Src/") >= 0 &&
            S_mCurResourcePackage.CheckLocationValid(path))
        {
            AssetHandle handle;

            if (AllAssetsUpdated)
            {
                handle = S_mCurResourcePackage.LoadAssetSync<T>(path);
            }
            else
            {
                handle = S_mCurResourcePackage.LoadAssetAsync<T>(path);
                await handle.Task;
            }
            T asset = handle.GetAssetObject<T>();
            completeCallBack?.Invoke(asset, _customerData);
        }
        else
        {
            completeCallBack?.Invoke(Resources.Load<T>(path), _customerData);
        }
    }

    public void LoadObject(string path, System.Action<UnityEngine.Object> completeCallBack)
    {
        // T resolves to UnityEngine.Object here, so any asset type at path is accepted.
        LoadAsset(path, completeCallBack);
    }

    /// <summary>
    /// Resolution order: a config row typed Resource goes to Resources. Otherwise the path is built
    /// under the prefab prefix, and an invalid location falls back to Resources. Everything else is
    /// loaded from the package, instantiated, parented and passed to the callback.
    /// </summary>
    public async void LoadPrefab(string path, Action<GameObject> completeCallBack, Transform parent = null)
    {
        ResourceConfig config = null;
        if (ResourceConfigMap.TryGetValue(path, out config) && config.ResourceType == ResourceType.Resource)
        {
            LoadFromResources();
            return;
        }

        string PrefabLocaltionPath = JiaZaiPrefabTouLuJin + path + ".prefab";

        if (!S_mCurResourcePackage.CheckLocationValid(PrefabLocaltionPath))
        {
            LoadFromResources();
            return;
        }

        AssetHandle handle;

        if (AllAssetsUpdated)
        {
            handle = S_mCurResourcePackage.LoadAssetSync<GameObject>(PrefabLocaltionPath);
        }
        else
        {
            handle = S_mCurResourcePackage.LoadAssetAsync<GameObject>(PrefabLocaltionPath);
            await handle.Task;
        }

        // InstantiateSync creates the instance without a parent, and parent is applied afterwards.
        GameObject go = handle.InstantiateSync();
        if (parent != null)
        {
            // Setting transform.parent keeps the world pose, so the local values are reset after
            // it to place the instance at the parent's origin with unit scale and no rotation.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
        }

        completeCallBack?.Invoke(go);
        // Releasing the handle after instantiation leaves the scene instance in place.
        handle.Release();

        void LoadFromResources()
        {
            // Resources gets the raw path, without the prefix or extension. If nothing is found,
            // temp is null and Instantiate throws.
            GameObject temp = Resources.Load(path) as GameObject;

            GameObject go = GameObject.Instantiate(temp);
            if (parent != null)
            {
                go.transform.parent = parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
            }

            completeCallBack?.Invoke(go);
        }
    }
    /// <summary>
    /// Same resolution as LoadPrefab, but the callback gets the prefab asset itself and nothing is
    /// instantiated.
    /// </summary>
    public async void LoadPrefabAsset(string path, Action<GameObject> completeCallBack)
    {
        ResourceConfig config = null;
        if (ResourceConfigMap.TryGetValue(path, out config) && config.ResourceType == ResourceType.Resource)
        {
            LoadFromResources();
            return;
        }
        string PrefabLocaltionPath = JiaZaiPrefabTouLuJin + path + ".prefab";

        if (!S_mCurResourcePackage.CheckLocationValid(PrefabLocaltionPath))
        {
            LoadFromResources();
            return;
        }

        AssetHandle handle;
        if (AllAssetsUpdated)
        {
            handle = S_mCurResourcePackage.LoadAssetSync<GameObject>(PrefabLocaltionPath);
        }
        else
        {
            handle = S_mCurResourcePackage.LoadAssetAsync<GameObject>(PrefabLocaltionPath);
            await handle.Task;
        }

        GameObject go = handle.GetAssetObject<GameObject>();
       
        completeCallBack?.Invoke(go);

        void LoadFromResources()
        {
            GameObject temp = Resources.Load(path) as GameObject;

            completeCallBack?.Invoke(temp);
        }
    }

    public void LoadPrefabAsset<R>(string path, Action<GameObject,R> completeCallBack, R _customerData)
    {
        // The custom data is captured by the lambda and returned with the asset.
        LoadPrefabAsset(path, (obj) => {
            completeCallBack?.Invoke(obj, _customerData);
        });
    }

    public void LoadPrefab<T>(string path, System.Action<T> completeCallBack, Transform parent = null)
    {
        // The instance is created by LoadPrefab, and the callback gets only its T component, or
        // null when the instance lacks one.
        LoadPrefab(path, (obj) => {
            completeCallBack?.Invoke(obj.GetComponent<T>());
        }, parent);
    }

    public void LoadPrefab<T>(string path, System.Action<GameObject, T> completeCallBack, Transform parent, T _customerData)
    {
        LoadPrefab(path, (obj) => {
            completeCallBack?.Invoke(obj, _customerData);
        }, parent);
    }

    public void LoadPrefab<T>(string path, Action<T, int> _finishCallback, Transform parent, int _customerData = -1)
    {
        LoadPrefab(path, (obj) => {
            _finishCallback?.Invoke(obj.GetComponent<T>(), _customerData);
        }, parent);
    }
   
    public void LoadPrefab(string path, Action<GameObject,int> completeCallBack, Transform parent, int _customerData = -1)
    {
        // Forwards to the generic overload with T as int, which in turn goes through LoadPrefab.
        LoadPrefab<int>(path, completeCallBack, parent, _customerData);
    }
   
    public void UnloadUnusedAssets()
    {
        // Starts the package's unused-asset unload; the operation is not awaited.
        S_mCurResourcePackage.UnloadUnusedAssetsAsync(10);
    }

    /// <summary>
    /// There is no "Assets/Src/" check here. In the fallback, that prefix is stripped, so
    /// "Assets/Src/UI/Icon" becomes the Resources path "UI/Icon", loaded untyped.
    /// </summary>
    public OperationHandle<T> LoadAssetAsync<T>(string path) where T : UnityEngine.Object
    {
        if (S_mCurResourcePackage.CheckLocationValid(path))
        {
            return new OperationHandle<T>(S_mCurResourcePackage.LoadAssetAsync<T>(path));
        }
        else
        {
            return new OperationHandle<T>(Resources.LoadAsync(path.Replace("Assets/Src/", "")));
        }
    }

    /// <summary>
    /// The local function is declared first so that both early returns can reuse it. Unlike
    /// LoadPrefab, this always returns an async handle, whatever the value of AllAssetsUpdated.
    /// </summary>
    public OperationHandle<GameObject> LoadPrefabAsync(string path)
    {
        OperationHandle<GameObject> LoadFromResources()
        {
            return new OperationHandle<GameObject>(Resources.LoadAsync<GameObject>(path));
        };

        ResourceConfig config = null;
        if (ResourceConfigMap.TryGetValue(path, out config) && config.ResourceType == ResourceType.Resource)
        {
            return LoadFromResources();
        }

        string PrefabLocaltionPath = JiaZaiPrefabTouLuJin + path + ".prefab";

        if (!S_mCurResourcePackage.CheckLocationValid(PrefabLocaltionPath))
        {
            return LoadFromResources();
        }

        return new OperationHandle<GameObject>(S_mCurResourcePackage.LoadAssetAsync<GameObject>(PrefabLocaltionPath));
    }

    /// <summary>
    /// Resolves the path the same way as the callback LoadPrefab, but returns the prefab asset
    /// instead of an instance.
    /// </summary>
    public async Task<GameObject> LoadPrefab(string path)
    {
        #region 加载资源
        #region 存储加载资源函数
        GameObject LoadFromResources()
        {
            return Resources.Load(path) as GameObject;
        };
        #endregion

        ResourceConfig config = null;
        if (ResourceConfigMap.TryGetValue(path, out config) && config.ResourceType == ResourceType.Resource)
        {
            return LoadFromResources();
        }

        string PrefabLocaltionPath = JiaZaiPrefabTouLuJin + path + ".prefab";

        if (!S_mCurResourcePackage.CheckLocationValid(PrefabLocaltionPath))
        {
            return LoadFromResources();
        }

        AssetHandle handle;
        if (AllAssetsUpdated)
        {
            handle = S_mCurResourcePackage.LoadAssetSync<GameObject>(PrefabLocaltionPath);
        }
        else
        {
            handle = S_mCurResourcePackage.LoadAssetAsync<GameObject>(PrefabLocaltionPath);
            await handle.Task;
        }

        // The result is null if the loaded object is not a GameObject.
        return handle.AssetObject as GameObject;
        #endregion


    }
    /// <summary>
    /// 加载指定路径下的所有资源
    /// </summary>
    /// <typeparam name="T">加load的游戏对象类型</typeparam>
    /// <param name="path">路劲地址</param>
    public async void LoadAllAsset<T>(string path, Action<T[]> completeCallBack) where T : UnityEngine.Object
    {
        // Only GameObject requests consult the config table and get the prefab prefix. Other types
        // pass path to the package unchanged.
        if (typeof(T) == typeof(GameObject))
        {
            ResourceConfig config = null;
            if (ResourceConfigMap.TryGetValue(path, out config) && config.ResourceType == ResourceType.Resource)
            {
                // For a row typed Resource, Resources.LoadAll<T> reads everything under path and
                // returns early.
                T[] temp = Resources.LoadAll<T>(path);
                completeCallBack?.Invoke(temp);
                return;
            }

            // For example, "Enemies" becomes "Assets/Src/Prefab/Enemies.prefab".
            path = JiaZaiPrefabTouLuJin + path + ".prefab";
        }

        AllAssetsHandle handle;

        if (AllAssetsUpdated)
        {
            handle = S_mCurResourcePackage.LoadAllAssetsSync<T>(path);
        }
        else
        {
            handle = S_mCurResourcePackage.LoadAllAssetsAsync<T>(path);
            await handle.Task;
        }

        List<T> ObjList = new List<T>();
        for (int i = 0; i < handle.AllAssetObjects.Count; ++i)
        {
            // The "as T" cast drops objects of other types, so the array holds only T instances.
            T go = handle.AllAssetObjects[i] as T;
            if (go != null)
            {
                ObjList.Add(go);
            }
        }

        completeCallBack?.Invoke(ObjList.ToArray());
    }
}
