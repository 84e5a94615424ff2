/*
 * Declares asset loading for prefabs, text, audio, textures, materials, scenes and generic Unity
 * objects. Most calls report through callbacks, and several overloads take a caller value, an int
 * defaulting to -1 or a generic R, that is handed back to the callback with the loaded asset, so
 * one callback can tell requests apart. LoadAssetAsync and LoadPrefabAsync return an
 * OperationHandle, and one LoadPrefab overload returns a Task<GameObject>.
 */
using System;
using UnityEngine;

using System.Threading.Tasks;
using Object = UnityEngine.Object;


public interface IResourceLoad
{
    void LoadPrefab(string path, Action<GameObject> completeCallBack, Transform tranfrom = null);

    void LoadPrefabAsset(string path, Action<GameObject> completeCallBack);

    void LoadPrefabAsset<R>(string path, Action<GameObject, R> completeCallBack, R _customerData);

    void LoadPrefab(string path, Action<GameObject, int> completeCallBack, Transform parent,
        int _customerData = -1);
    
    void LoadPrefab<R>(string path, Action<GameObject, R> completeCallBack, Transform parent, R _customerDat);

    void LoadText(string path, Action<TextAsset> completeCallBack);

    /// <summary>
    /// Takes a per-asset callback and a separate completion callback.
    /// </summary>
    void LoadAllText(string path, Action<TextAsset> forEach, Action onComplete);

    void LoadClip(string path, Action<AudioClip> completeCallBack);

    void LoadTexture2D(string path, Action<Texture2D> completeCallBack);

    void LoadTexture(string path, Action<Texture> completeCallBack);

    void LoadMaterial(string path, Action<Material> completeCallBack);

    void LoadScence(string path, Action completeCallBack);

    /// <summary>
    /// Hands back T rather than GameObject, and T has no constraint here.
    /// </summary>
    void LoadPrefab<T>(string path, Action<T> completeCallBack, Transform tranfrom = null);

    void LoadPrefab<T>(string path, Action<T, int> _finishCallback, Transform parent, int _customerData = -1);

    void LoadObject(string path, Action<Object> completeCallBack);

    void LoadAllClip(string WenJianJiaLuJin, Action<AudioClip[]> completeCallBack);

    /// <summary>
    /// Unlike LoadPrefab&lt;T&gt;, T must be a UnityEngine.Object.
    /// </summary>
    void LoadAsset<T>(string path, Action<T> completeCallBack) where T : UnityEngine.Object;

    void LoadAsset<T>(string path, Action<T, int> completeCallBack, int _customerData = -1) where T : UnityEngine.Object;

    void LoadAsset<T, R>(string path, Action<T, R> completeCallBack, R _customerData) where T : UnityEngine.Object;

    void LoadText(string path, Action<TextAsset, int> completeCallBack, int _customerData = -1);

    void UnloadUnusedAssets();


    OperationHandle<T> LoadAssetAsync<T>(string path) where T : UnityEngine.Object;

    OperationHandle<GameObject> LoadPrefabAsync(string path);
    /// <summary>
    /// A call with only a path string resolves to this Task overload, since every other LoadPrefab
    /// overload also needs a callback.
    /// </summary>
    Task<GameObject> LoadPrefab(string path);


    void LoadAllAsset<T>(string path, Action<T[]> completeCallBack) where T : Object;
}
