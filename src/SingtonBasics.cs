/*
 * Gives a component type one shared instance on a persistent manager object. The first Awake
 * registers itself. Reading sharedInstance before that finds or creates the "MgrCtrls" object and
 * then gets or adds the component.
 */
using UnityEngine;

/// <summary>
/// 挂在管理节点上的单例组件，由 BasicManager 创建
/// </summary>
public abstract class SingtonBasics<T> : MonoBehaviour where T : SingtonBasics<T>
{
    private static T _sharedInstance;

    public static T sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = BasicManager<T>.BasicInitInstance(BasicManager<T>.DefaultGobjName);
            }
            return _sharedInstance;
        }
    }

    /// <summary>
    /// Keeps the first instance; later instances leave the stored one unchanged.
    /// </summary>
    protected virtual void Awake()
    {
        if (_sharedInstance == null)
        {
            _sharedInstance = (T)this;
        }
    }
}

/// <summary>
/// 在名为 nmGobj 的常驻节点上找到或加入组件 T
/// </summary>
public static class BasicManager<T> where T : Component
{
    public const string DefaultGobjName = "MgrCtrls";

    public static T BasicInitInstance(string nmGobj)
    {
        // GameObject.Find only sees active objects, so if the manager object is inactive, a second
        // one is created.
        GameObject gobj = GameObject.Find(nmGobj);
        if (gobj == null)
        {
            gobj = new GameObject(nmGobj);
            // Only a newly created object is marked to survive scene loads.
            Object.DontDestroyOnLoad(gobj);
        }
        T component = gobj.GetComponent<T>();
        if (component == null)
        {
            component = gobj.AddComponent<T>();
        }
        return component;
    }
}
