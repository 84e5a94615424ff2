/*
 * Static facade over one YooAsset resource package. Initialize must run first to look up the
 * package by name, because every load goes through mYooAssetResourcePackage and would dereference
 * null before that. The low-level methods return YooAsset handles for callers to manage. The
 * convenience methods start a load, await the handle's Task, extract a result and release the
 * handle before returning the result or passing it to a callback. Byte results are copied into new
 * arrays before release. Methods declared async void cannot be awaited, and their exceptions
 * surface on the synchronization context instead of reaching the caller.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using UnityEngine;
using YooAsset;

public static class ResourceManagerByYooAsset
{

    private static ResourcePackage mYooAssetResourcePackage = null;

    public static void Initialize(string packageName)
    {
        mYooAssetResourcePackage = YooAssets.GetPackage(packageName);
    }


    #region Other

    /// <summary>
    /// 异步加载Dll
    /// </summary>
    /// <param name="dllPath"></param>
    /// <returns></returns>
    public static async Task LoadDllAsync(string dllPath)
    {
        // The DLL is loaded as a TextAsset, and its bytes are copied before Release, so the array
        // given to Assembly.Load is independent of the asset the handle held.
        AssetHandle handle = LoadAssetAsync<TextAsset>(dllPath);
        await handle.Task;

        var assetObj = handle.GetAssetObject<TextAsset>();

        // 深度拷贝
        byte[] bytes = assetObj.bytes;
        byte[] dllBytes = new byte[bytes.Length];
        Array.Copy(bytes, dllBytes, bytes.Length);


        // yoo资产机制是会主动释放资源 确保瞬间可以拿到主逻辑
        handle.Release();
        // The returned Assembly is not kept or returned here; the method only loads it.
        System.Reflection.Assembly.Load(dllBytes);

    }

    /// <summary>
    /// 异步加载原生文件
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public static async Task<byte[]> LoadRawFileDataAsync(string location)
    {
        // Follows the same load, copy and release sequence as the callback overload below, but the
        // caller can await the bytes and observe exceptions through the returned Task.
        RawFileHandle handle = LoadRawFileAsync(location);
        await handle.Task;

        byte[] refByte = handle.GetRawFileData();
        // 深度拷贝 释放
        byte[] result = new byte[refByte.Length];
        Array.Copy(refByte, result, refByte.Length);

        handle.Release();
        return result;
    }

    /// <summary>
    ///  异步加载原生文件
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public static async void LoadRawFileDataAsync(string location, Action<byte[]> onCompleted)
    {
        // onCompleted receives the copied array only after Release. A null callback skips
        // delivery, but the load and copy still run.
        RawFileHandle handle = LoadRawFileAsync(location);
        await handle.Task;

        byte[] refByte = handle.GetRawFileData();
        // 深度拷贝 释放
        byte[] data = new byte[refByte.Length];
        Array.Copy(refByte, data, refByte.Length);

        handle.Release();
        onCompleted?.Invoke(data);
    }


    /// <summary>
    /// 异步加载原生文件
    /// </summary>
    /// <param name="location"></param>
    /// <param name="onCompleted"></param>
    public static async void LoadRawFileTextAsync(string location, Action<string> onCompleted)
    {
        RawFileHandle handle = LoadRawFileAsync(location);
        await handle.Task;

        // The text is read from the handle before Release, and the callback gets it afterwards.
        string text = handle.GetRawFileText();

        handle.Release();
        onCompleted?.Invoke(text);

    }
    /// <summary>
    /// 异步加载原生文件
    /// </summary>
    /// <param name="location"></param>
    /// <param name="onCompleted"></param>
    public static async void LoadRawFilePathAsync(string location, Action<string> onCompleted)
    {
        RawFileHandle handle = LoadRawFileAsync(location);
        await handle.Task;

        // Only the file path string is read from the handle, not its contents, and it is handed to
        // the callback after the handle is released.
        string text = handle.GetRawFilePath();

        handle.Release();
        onCompleted?.Invoke(text);

    }




    #endregion

    #region LoaedAsset


    #region 加载GameObject


    /// <summary>
    /// 异步加载Prefab
    /// </summary>
    /// <param name="prefabPath">Prefab路径</param>
    /// <param name="onCompleted">加载完成回调</param>
    public static async void LoadAssetPrefabAsync(string prefabPath, Action<GameObject> onCompleted)
    {
        // InstantiateSync creates the instance from the loaded prefab before Release. No parent is
        // passed, so the instance is created without one.
        AssetHandle handle = LoadAssetAsync<GameObject>(prefabPath);
        await handle.Task;

        GameObject go = handle.InstantiateSync();

        handle.Release();

        onCompleted?.Invoke(go);

    }


    /// <summary>
    /// 异步加载Prefab
    /// </summary>
    /// <param name="prefabPath">Prefab路径</param>
    /// <param name="onCompleted">加载完成回调</param>
    /// <param name="prefab">加载完成后，设置父级</param>
    public static async void LoadAssetPrefabAsync<T>(string prefabPath, Action<T> onCompleted, Transform prefab = null) where T : Component
    {
        // The parameter named prefab is passed as the parent of the new instance. onCompleted
        // receives GetComponent<T>() on the instance's root, which is null when the root has no T.
        AssetHandle handle = LoadAssetAsync<GameObject>(prefabPath);
        await handle.Task;

        GameObject go = handle.InstantiateSync(prefab);

        handle.Release();

        onCompleted?.Invoke(go.GetComponent<T>());

    }

    /// <summary>
    /// 异步加载预制体
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public static async Task<GameObject> LoadAssetPrefabAsync(string prefabPath, Transform prefab = null)
    {
        // Awaitable form that the generic awaitable overload below builds on.
        AssetHandle handle = LoadAssetAsync<GameObject>(prefabPath);
        await handle.Task;

        GameObject go = handle.InstantiateSync(prefab);

        handle.Release();

        return go;

    }

    /// <summary>
    /// 异步加预制体
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public static async Task<T> LoadAssetPrefabAsync<T>(string prefabPath, Transform prefab = null) where T : Component
    {
       // Delegates to the GameObject overload and looks up T only on the instance's root object.
       // If the component is missing the result is null, while the instance remains created.
       return ( await LoadAssetPrefabAsync(prefabPath, prefab)).GetComponent<T>();
    }

    /// <summary>
    /// 异步加载预制体,并在加载包中添加DontDestroy
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <returns></returns>
    public static async Task<GameObject> LoadAssetNotDestroyPrefabAsync(string prefabPath)
    {
        AssetHandle handle = LoadAssetAsync<GameObject>(prefabPath);
        await handle.Task;

        GameObject go = handle.InstantiateSync();

        handle.Release();

        // DontDestroyOnLoad applies to root objects, which holds here because InstantiateSync is
        // called without a parent.
        GameObject.DontDestroyOnLoad(go);

        return go;
    }


    #endregion
    #region 加载文本资源
    /// <summary>
    /// 异步加载文本
    /// </summary>
    /// <param name="location"></param>
    /// <param name="onCompleted"></param>
    public static async void LoadTextAssetConfigAsync(string location, Action<string[]> onCompleted)
    {
        AssetHandle handle = LoadAssetAsync<TextAsset>(location);

        // 注意：在订阅回调之前，资源包可能已经加载完成。
        // 会同步调用回调。
        await handle.Task;

        // Splitting on \n alone keeps any \r from CRLF line endings, and a trailing newline adds a
        // final empty entry. For example, "a\r\nb\n" yields "a\r", "b" and "".
        string[] config = handle.GetAssetObject<TextAsset>().text.Split("\n");

        handle.Release();

        onCompleted?.Invoke(config);

    }

    /// <summary>
    /// 异步加载文本
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public static async Task<string[]> LoadTextAssetConfigAsync(string location)
    {
        AssetHandle handle = LoadAssetAsync<TextAsset>(location);

        // 注意：在订阅回调之前，资源包可能已经加载完成。
        // 会同步调用回调。
        await handle.Task;

        // Uses the same split as the callback overload. Only the string array leaves the method,
        // so Release can free the TextAsset.
        string[] config = handle.GetAssetObject<TextAsset>().text.Split("\n");

        handle.Release();

        return config;

    }



    #endregion
    #endregion


    #region 资源加载
    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="location"></param>
    /// <param name="completeCallBack">完成回调</param>
    public static void LoadAssetAsync<T>(string location, Action<T> completeCallBack) where T : UnityEngine.Object
    {
        // The Completed event passes the AssetHandle itself, so the lambda extracts the asset as T
        // before invoking the callback.
        LoadAssetAsync<T>(location).Completed += (data) =>
        {
            T asset = data.GetAssetObject<T>();
            completeCallBack?.Invoke(asset);
        };

    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="location"></param>
    /// <returns>异步加载操作</returns>
    public static AssetHandle LoadAssetAsync<T>(string location) where T : UnityEngine.Object
    {
        // Returns the handle without awaiting or releasing it, so whoever receives it is
        // responsible for its release.
        return mYooAssetResourcePackage.LoadAssetAsync<T>(location);
    }


    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="location"></param>
    /// <returns>异步加载操作</returns>
    public static AllAssetsHandle LoadAllAssetAsync<T>(string location) where T : UnityEngine.Object
    {
        return mYooAssetResourcePackage.LoadAllAssetsAsync<T>(location);
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="location"></param>
    /// <returns>异步加载操作</returns>
    public static RawFileHandle LoadRawFileAsync(string location)
    {
        return mYooAssetResourcePackage.LoadRawFileAsync(location);
    }
    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="location"></param>
    /// <param name="sceneMode">场景加载模式</param>
    /// <param name="physicsMode">物理加载模式</param>
    /// <param name="suspendLoad">挂起加载</param>
    /// <param name="priority">优先级</param>
    /// <returns>异步操作句柄</returns>
    public static SceneHandle LoadSceneAsync(string location, UnityEngine.SceneManagement.LoadSceneMode sceneMode = UnityEngine.SceneManagement.LoadSceneMode.Single, UnityEngine.SceneManagement.LocalPhysicsMode physicsMode = UnityEngine.SceneManagement.LocalPhysicsMode.None, bool suspendLoad = false, uint priority = 0)
    {
        // The arguments pass straight to the package. The defaults load a single scene with no
        // local physics, unsuspended, at priority 0.
        return mYooAssetResourcePackage.LoadSceneAsync(location, sceneMode, physicsMode, suspendLoad, priority);
    }
    /// <summary>
    /// 异步激活场景
    /// </summary>
    /// <param name="location"></param>
    /// <param name="sceneMode">场景加载模式</param>
    /// <param name="physicsMode">物理加载模式</param>
    /// <param name="suspendLoad">挂起加载</param>
    /// <param name="priority">优先级</param>
    public static async void ActivateSceneAsync(string location, UnityEngine.SceneManagement.LoadSceneMode sceneMode = UnityEngine.SceneManagement.LoadSceneMode.Single, UnityEngine.SceneManagement.LocalPhysicsMode physicsMode = UnityEngine.SceneManagement.LocalPhysicsMode.None, bool suspendLoad = false, uint priority = 0)
    {
        // Starts the load with the given options, waits for its Task, then calls ActivateScene.
        // The handle stays local to this method and is not returned.
        SceneHandle sceneHandle = LoadSceneAsync(location, sceneMode, physicsMode, suspendLoad, priority);

        await sceneHandle.Task;

        sceneHandle.ActivateScene();

    }


    #endregion


}
