/*
 * Extension methods that load a prefab by path, instantiate it under a parent and return it. Every
 * overload funnels into the first one, which awaits the load, logs and returns null if the prefab
 * is missing, names the instance after the prefab, parents it, and then runs the callback. The
 * other overloads add a component lookup, a local position or a repeat count on top of that
 * result.
 */
using System;
using System.Collections.Generic;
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
        // Renaming drops the "(Clone)" suffix that Instantiate adds.
        gobj.name = prefab.name;
        parent.AddChildEx(gobj);
        // If the callback throws, the exception is logged and the object is still returned.
        try { callBack?.Invoke(gobj); } catch (Exception e) { Debug.LogException(e); }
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
        // Unlike in the base overload, this callback is not wrapped, so its exceptions reach the
        // caller; target is null if the prefab has no T.
        callBack?.Invoke(target);
        return target;
    }

    /// <param name="pos">挂上后的本地坐标（null 不改）</param>
    public static async Task<GameObject> AddChildEx(this Transform parent, string path, Vector3? pos)
    {
        GameObject gobj = await AddChildEx(parent, path, null, true);
        if (gobj != null && pos.HasValue)
        {
            // Applied after parenting, so the position is local to parent.
            gobj.transform.localPosition = pos.Value;
        }
        return gobj;
    }

    public static async Task<T> AddChildEx<T>(this Transform parent, string path, Vector3? pos) where T : Component
    {
        GameObject gobj = await AddChildEx(parent, path, pos);
        return gobj == null ? null : gobj.GetComponent<T>();
    }

    /// <summary>挂 count 个同一预制体（count 不大于 0 时不挂），回调收到新挂的这些</summary>
    public static async Task<List<GameObject>> AddChildEx(this Transform parent, string path, int count, Action<List<GameObject>> callBack = null, bool isPersist = true)
    {
        List<GameObject> list = new List<GameObject>();
        // Loads one object at a time, and the first failed load stops the loop: with count 3 and a
        // failure on the second load, the list holds one object. A count of 0 or less gives an
        // empty list, and the callback still runs.
        for (int i = 0; i < count; i++)
        {
            GameObject gobj = await AddChildEx(parent, path, null, isPersist);
            if (gobj == null)
            {
                break;
            }
            list.Add(gobj);
        }
        try { callBack?.Invoke(list); } catch (Exception e) { Debug.LogException(e); }
        return list;
    }

    public static async Task<List<T>> AddChildEx<T>(this Transform parent, string path, int count, Action<List<T>> callBack = null, bool isPersist = true) where T : Component
    {
        List<GameObject> gobjs = await AddChildEx(parent, path, count, null, isPersist);
        // An entry is null for any instance without a T component.
        List<T> list = gobjs.ConvertAll(gobj => gobj.GetComponent<T>());
        callBack?.Invoke(list);
        return list;
    }
}
