/*
 * Loads assets through Unity's Resources API and scenes through SceneManager, handing each result
 * to a callback supplied by the caller. Most methods start Resources.LoadAsync and attach a
 * completed handler that casts or instantiates the asset. The prefab overloads instantiate under a
 * parent and throw inside that handler when the asset is not a GameObject. The class holds no
 * fields, so calls share no state and can come in any order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading.Tasks;
using System;

/// <summary>
/// 真机静态加载资源
/// </summary>
public class UnityResourcesLoad : IResourceLoad
{
    /// <summary>
    /// Goes through Load, so the callback gets the prefab asset itself rather than an instance, and
    /// only after the async request completes.
    /// </summary>
    public void LoadPrefab(string path, Action<GameObject> completeCallBack, Transform tranfrom = null)
    {
        Load<GameObject>(path, completeCallBack);
    }
    public void LoadPrefabAsset(string path, Action<GameObject> completeCallBack)
    {
        // This load is synchronous, so the callback runs before the method returns. A missing path
        // or an asset that is not a GameObject gives null.
        GameObject go = Resources.Load(path) as GameObject;

        if (completeCallBack != null)
        {
            completeCallBack(go);
        }
    }
    public void LoadPrefabAsset<R>(string path, Action<GameObject, R> completeCallBack, R _customerData)
    {
       
    }

    public void LoadText(string path, Action<TextAsset> completeCallBack)
    {
        Load<TextAsset>(path, completeCallBack);
    }
    public void LoadAllText(string path, Action<TextAsset[]> completeCallBack)
    {
        
    }

    public void LoadAllText(string path, Action<TextAsset> forEach, Action onComplete)
    {
        
    }

    public void LoadClip(string path, Action<AudioClip> completeCallBack)
    {
        Load<AudioClip>(path, completeCallBack);
    }
    public void LoadTexture2D(string path, Action<Texture2D> completeCallBack)
    {
        Load<Texture2D>(path, completeCallBack);
    }
    public void LoadTexture(string path, Action<Texture> completeCallBack)
    {
        Load<Texture>(path, completeCallBack);
    }
    public void LoadMaterial(string path, Action<Material> completeCallBack)
    {
        Load<Material>(path, completeCallBack);
    }
    public ResourceRequest GetRequest(string path)
    {
        return Resources.LoadAsync(path);
    }

    /// <summary>
    /// Uses the untyped LoadAsync and casts with "as" on completion, so a wrong-typed or missing
    /// asset reaches the callback as null instead of throwing. The request is returned so callers
    /// can also poll progress or yield on it.
    /// </summary>
    public ResourceRequest Load<T>(string path, Action<T> completeCallBack) where T : UnityEngine.Object
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += data =>
        {
            T t = asyncOperation.asset as T;
            
            if (completeCallBack != null)
            {
                completeCallBack(t);
            }
        };

        return asyncOperation;
    }
    public void LoadScence(string path, System.Action completeCallBack)
    {
        // LoadSceneAsync without a mode uses LoadSceneMode.Single, which replaces the scenes
        // already loaded. The callback fires once the scene load operation completes.
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(path);



        asyncOperation.completed += (data) =>
        {

            if (completeCallBack != null)
            {
                completeCallBack();
            }
        };

    }

    public void LoadObject(string path, System.Action<UnityEngine.Object> completeCallBack)
    {
        var asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {
            // The untyped asset is passed through as is, which is null when nothing is found at
            // path. The callback is invoked without a null check, so callers must pass one.
            completeCallBack(asyncOperation.asset);
        };
    }

    public void LoadPrefab<T>(string path, System.Action<T> completeCallBack, Transform parent)
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {

            // The pattern match also fails on a null asset, so a missing path takes the throwing
            // branch too.
            if (asyncOperation.asset is GameObject go)
            {
                GameObject temp = GameObject.Instantiate(go, parent);
                // GetComponent<T> yields null if the instance lacks that component, but the
                // instance still exists under parent.
                completeCallBack?.Invoke(temp.GetComponent<T>());
            }
            else
            {
                // This is thrown inside the completion handler after LoadPrefab has already
                // returned, so a try/catch around the call cannot catch it.
                throw new Exception(path + "不是一个Prefab");
            }
        };
    }

    public void LoadAllClip(string WenJianJiaLuJin, Action<AudioClip[]> completeCallBack)
    {
        Debug.Log("Debug====" + WenJianJiaLuJin);
    }

    /// <summary>
    /// _customerData (default -1) is passed back unchanged with the instance, so one callback can
    /// tell its requests apart.
    /// </summary>
    public void LoadPrefab(string path, Action<GameObject,int> completeCallBack, Transform parent,int _customerData=-1)
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {

            if (asyncOperation.asset is GameObject go)
            {
                GameObject temp = GameObject.Instantiate(go, parent);
                completeCallBack?.Invoke(temp, _customerData);
            }
            else
            {
                throw new Exception(path + "不是一个Prefab");
            }
        };
    }

    public void LoadPrefab<R>(string path, Action<GameObject, R> completeCallBack, Transform parent, R _customerData)
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {

            if (asyncOperation.asset is GameObject go)
            {
                GameObject temp = GameObject.Instantiate(go, parent);
                completeCallBack?.Invoke(temp, _customerData);
            }
            else
            {
                throw new Exception(path + "不是一个Prefab");
            }
        };
    }

    public void LoadPrefab<T>(string path, Action<T, int> _finishCallback, Transform parent, int _customerData = -1)
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {
       
            if (asyncOperation.asset is GameObject go)
            {
                GameObject temp = GameObject.Instantiate(go, parent);

                // Same flow as the other overloads, but the callback gets the T component together
                // with the int tag.
                _finishCallback?.Invoke(temp.GetComponent<T>(), _customerData);
            }
            else
            {
                throw new Exception(path + "不是一个Prefab");
            }
        };
    }

    public void LoadAsset<T>(string path, Action<T> completeCallBack) where T : UnityEngine.Object
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {
            T t = asyncOperation.asset as T;

            completeCallBack?.Invoke(t);
        };
    }

    /// <summary>
    /// Like LoadAsset&lt;T&gt;, but the int tag (default -1) comes back with the cast asset, or
    /// with null on a type mismatch.
    /// </summary>
    public void LoadAsset<T>(string path, Action<T, int> completeCallBack, int _customerData = -1) where T : UnityEngine.Object
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {
            T t = asyncOperation.asset as T;

            completeCallBack?.Invoke(t, _customerData);
        };
    }

    public void LoadAsset<T, R>(string path, Action<T, R> completeCallBack, R _customerData) where T : UnityEngine.Object
    {
        ResourceRequest asyncOperation = Resources.LoadAsync(path);
        asyncOperation.completed += (data) =>
        {
            T t = asyncOperation.asset as T;

            completeCallBack?.Invoke(t, _customerData);
        };
    }

    public void LoadText(string path, Action<TextAsset, int> completeCallBack, int _customerData = -1)
    {
        // This resolves to the LoadAsset<TextAsset> overload that takes an int, so the tag is
        // returned alongside the text.
        LoadAsset(path, completeCallBack, _customerData);
    }

    public void UnloadUnusedAssets()
    {
        // Resources.UnloadUnusedAssets runs asynchronously, and its operation is discarded, so
        // unloading may still be in progress when this returns.
        Resources.UnloadUnusedAssets();
    }

    public OperationHandle<T> LoadAssetAsync<T>(string path) where T : UnityEngine.Object
    {
        // The typed LoadAsync only matches assets of type T at path.
        return new OperationHandle<T>(Resources.LoadAsync<T>(path));
    }

    public OperationHandle<GameObject> LoadPrefabAsync(string path)
    {
        return new OperationHandle<GameObject>(Resources.LoadAsync<GameObject>(path));
    }

    public async Task<GameObject> LoadPrefab(string path)
    {
        // A synchronous load, so the returned Task has already completed, holding null when
        // nothing is found or the asset is not a GameObject.
        var gameObj = Resources.Load(path);
        return gameObj as GameObject;

    }

    public void LoadAllAsset<T>(string path, Action<T[]> completeCallBack) where T : UnityEngine.Object
    {
        
    }
}
