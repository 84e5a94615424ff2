using UnityEngine;
using System;
using System.Threading.Tasks;

public enum ResourcesLoadType
{
    Yooasset,
    Resources
}
public static class ResourceManager
{

    #region 参数
    private static IResourceLoad curIResourceLoad;
    public const string ResouceLuJin = "Assets/Src/";//  加载贴图刻意减少，因为是单机游戏，路径过长而已
    #endregion


    public static void SetResourceLoadType(ResourcesLoadType type)
    {
        switch (type)
        {
            case ResourcesLoadType.Yooasset:
                curIResourceLoad = new YooAssetResourcesLoad();
                break;
            case ResourcesLoadType.Resources:
                curIResourceLoad = new UnityResourcesLoad();
                break;
        }
    }

    /// <summary>
    /// 异步加载Prefab
    /// </summary>
    /// <param name="path">Prefab路径</param>
    /// <param name="completeCallBack">加载完成回调</param>
    /// <param name="tranfrom">加载完成后，设置父级</param>
    public static void LoadPrefab(string path, Action<GameObject> completeCallBack, Transform tranfrom = null)
    {
        curIResourceLoad.LoadPrefab(path, completeCallBack, tranfrom);
    }
    /// <summary>
    /// 加载Prefab
    /// 异步加载Prefab
    /// </summary>
    /// <param name="path">Prefab路径</param>
    /// <param name="completeCallBack">加载完成回调</param>
    public static void LoadPrefabAsset(string path, System.Action<GameObject> completeCallBack)
    {
        curIResourceLoad.LoadPrefabAsset(path, completeCallBack);
    }
    public static void LoadPrefabAsset<R>(string path, System.Action<GameObject, R> completeCallBack, R _customerData)
    {
        curIResourceLoad.LoadPrefabAsset<R>(path, completeCallBack, _customerData);
    }


    /// <summary>
    /// 异步加载Prefab
    /// </summary>
    /// <param name="path">Prefab路径</param>
    /// <param name="completeCallBack">加载完成回调</param>
    /// <param name="_customerData">包含一个int型的自定义数据，用来拓展用途</param>
    public static void LoadPrefab(string path, Action<GameObject, int> completeCallBack, Transform parent, int _customerData = -1)
    {

        curIResourceLoad.LoadPrefab(path, completeCallBack, parent, _customerData);
    }

    /// <summary>
    /// 异步加载Prefab
    /// </summary>
    /// <param name="path">Prefab路径</param>
    /// <param name="completeCallBack">加载完成回调</param>
    /// <param name="_customerDat">包含一个自定义数据，用来拓展用途</param>
    public static void LoadPrefab<R>(string path, Action<GameObject, R> completeCallBack, Transform parent, R _customerDat)
    {
        curIResourceLoad.LoadPrefab(path, completeCallBack, parent, _customerDat);
    }

    /// <summary>
    /// 异步加载Prefab，带GetComponent
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path">路径</param>
    /// <param name="completeCallBack">加载完成回调</param>
    /// <param name="parent">加载的节点</param>
    public static void LoadPrefab<T>(string path, Action<T> completeCallBack, Transform parent = null)
    {
        curIResourceLoad.LoadPrefab<T>(path, completeCallBack, parent);
    }

    /// <summary>
    /// 异步加载Prefab,带GetComponent
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path">路径</param>
    /// <param name="_finishCallback">加载的回调</param>
    /// <param name="parent">加载的节点</param>
    /// <param name="_customerData">加载传入的自定义数据</param>
    public static void LoadPrefab<T>(string path, Action<T, int> _finishCallback, Transform parent, int _customerData = -1)
    {
        curIResourceLoad.LoadPrefab<T>(path, _finishCallback, parent, _customerData);
    }

    /// <summary>
    /// 加载文本
    /// </summary>
    /// <param name="path"></param>
    /// <param name="completeCallBack"></param>
    public static void LoadText(string path, Action<TextAsset> completeCallBack)
    {
        curIResourceLoad.LoadText(path, completeCallBack);

    }


    public static void LoadAllText(string path, Action<TextAsset> forEach, Action onComplete)
    {
        curIResourceLoad.LoadAllText(path, forEach, onComplete);

    }

    /// <summary>
    /// 加载文本
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="completeCallBack">加载完成回调</param>
    /// <param name="_customerData">加载传入的自定义数据</param>
    public static void LoadText(string path, Action<TextAsset, int> completeCallBack, int _customerData = -1)
    {
        curIResourceLoad.LoadText(path, completeCallBack, _customerData);
    }

    /// <summary>
    /// 加载音频
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="completeCallBack"></param>
    public static void LoadClip(string path, Action<AudioClip> completeCallBack)
    {
        curIResourceLoad.LoadClip(path, completeCallBack);
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="path">图片路径，统一地址 "Assets/Src/" + 后续路径</param>
    /// <param name="completeCallBack">图片加载完成回调</param>
    public static void LoadTexture2D(string path, Action<Texture2D> completeCallBack)
    {
        curIResourceLoad.LoadTexture2D(ResouceLuJin + path, completeCallBack);

    }

    /// <summary>
    /// 加载图片图片
    /// </summary>
    /// <typeparam name="T">携带自定义参数类型</typeparam>
    /// <param name="path">图片路径，统一地址 "Assets/Src/" + 后续路径</param>
    /// <param name="temp">携带参数</param>
    /// <param name="completeCallBack">图片加载完成回调</param>
    public static void LoadTexture2D<T>(string path, T temp, Action<Texture2D, T> completeCallBack)
    {
        curIResourceLoad.LoadTexture2D(ResouceLuJin + path, delegate (Texture2D tex)
        {
            completeCallBack?.Invoke(tex, temp);
        });
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="path">图片路径，统一地址 "Assets/Src/" + 后续路径</param>
    /// <param name="completeCallBack">图片加载完成回调</param>
    public static void LoadTexture(string path, Action<Texture> completeCallBack)
    {
        curIResourceLoad.LoadTexture(ResouceLuJin + path, completeCallBack);

    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <typeparam name="T">携带自定义参数类型</typeparam>
    /// <param name="path">图片路径，统一地址 "Assets/Src/" + 后续路径</param>
    /// <param name="temp">携带参数</param>
    /// <param name="completeCallBack">图片加载完成回调</param>
    public static void LoadTexture<T>(string path, Action<Texture, T> completeCallBack, T temp)
    {
        curIResourceLoad.LoadTexture(ResouceLuJin + path, delegate (Texture tex)
        {
            completeCallBack?.Invoke(tex, temp);
        });

    }

    /// <summary>
    /// 加载材质
    /// </summary>
    /// <param name="path"></param>
    /// <param name="completeCallBack"></param>
    public static void LoadMaterial(string path, Action<Material> completeCallBack)
    {
        curIResourceLoad.LoadMaterial(path, completeCallBack);
    }

    public static void LoadScence(string path, Action CallBack)
    {
        curIResourceLoad.LoadScence(path, CallBack);
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="path"></param>
    /// <param name="completeCallBack">Object类型用法比较广泛</param>
    public static void LoadObject(string path, Action<UnityEngine.Object> completeCallBack)
    {
        curIResourceLoad.LoadObject(path, completeCallBack);
    }

    /// <summary>
    /// 加载指定路径下的所有AudioClip对象
    /// </summary>
    /// <param name="location">location地址</param>
    /// <param name="completeCallBack">加载完成的回调</param>
    public static void LoadAllClip(string location, Action<AudioClip[]> completeCallBack)
    {
        curIResourceLoad.LoadAllClip(location, completeCallBack);
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <param name="completeCallBack"></param>
    public static void LoadAsset<T>(string path, Action<T> completeCallBack) where T : UnityEngine.Object
    {
        curIResourceLoad.LoadAsset<T>(path, completeCallBack);
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <param name="completeCallBack"></param>
    /// <param name="_customerData"></param>
    public static void LoadAsset<T>(string path, Action<T, int> completeCallBack, int _customerData = -1) where T : UnityEngine.Object
    {
        curIResourceLoad.LoadAsset<T>(path, completeCallBack, _customerData);
    }

    /// <summary>
    /// 预留  带自定义参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    /// <param name="path"></param>
    /// <param name="completeCallBack"></param>
    /// <param name="_customerData"></param>
    public static void LoadAsset<T, R>(string path, Action<T, R> completeCallBack, R _customerData) where T : UnityEngine.Object
    {
        curIResourceLoad.LoadAsset<T, R>(path, completeCallBack, _customerData);
    }
    /// <summary>
    /// 卸载未使用的资源
    /// </summary>
    public static void UnloadUnusedAssets()
    {
        curIResourceLoad.UnloadUnusedAssets();
    }

    #region Await
    #region 也是加载一个GameObject
    #region 加载GameObject

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static OperationHandle<T> LoadAssetAsync<T>(string path) where T : UnityEngine.Object
    {
        return curIResourceLoad.LoadAssetAsync<T>(path);
    }

    /// <summary>
    /// 异步加载Prefab
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Task<GameObject> LoadPrefab(string path)
    {
        return curIResourceLoad.LoadPrefab(path);
    }


    #endregion
    #endregion
    #endregion
    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <param name="completeCallBack"></param>
    public static void LoadAllAsset<T>(string path, Action<T[]> completeCallBack) where T : UnityEngine.Object
    {
        curIResourceLoad.LoadAllAsset<T>(path, completeCallBack);
    }

}
