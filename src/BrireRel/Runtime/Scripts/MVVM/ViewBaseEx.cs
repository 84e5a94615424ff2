using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 加载预制体，实例化后挂到父节点下
/// </summary>
public static class ViewBaseEx
{
    /// <param name="isPersist">预制体资源是否常驻（Resources 方式加载时没有要释放的句柄）</param>
    public static async Task<GameObject> AddChildEx(this Transform parent, string path, Action<GameObject> callBack = null, bool isPersist = true)
    {
        GameObject prefab = await ResourceManager.LoadPrefab(path);
        if (prefab == null)
        {
            Debug.LogError("加载不到预制体：" + path);
            return null;
        }
        GameObject gobj = UnityEngine.Object.Instantiate(prefab);
        gobj.name = prefab.name;
        parent.AddChildEx(gobj);
        callBack?.Invoke(gobj);
        return gobj;
    }

    public static async Task<T> AddChildEx<T>(this Transform parent, string path, Action<T> callBack = null, bool isPersist = true) where T : Component
    {
        GameObject gobj = await AddChildEx(parent, path, null, isPersist);
        if (gobj == null)
        {
            return null;
        }
        T target = gobj.GetComponent<T>();
        callBack?.Invoke(target);
        return target;
    }
}
