/*
 * Generic base that gives each SDK manager subclass one persistent component instance, found or
 * created on first access to ShareInstance.
 */
using UnityEngine;

    /// <summary>
    /// 平台单例管理器
    /// </summary>
/// <typeparam name="T"></typeparam>
public class BaseSDKManager<T> : MonoBehaviour where T : BaseSDKManager<T>
    {
        public static T ShareInstance
        {
            // 通过内部类 实现懒加载
            // 只有当调用内部类时才会进行初始化单例对象
            get { return PrivateStaticInstanceClass.InternalInstance; }
        }

        static class PrivateStaticInstanceClass
        {
            private static T internalInstance;
            internal static T InternalInstance
            {
                // 这里是单例模式实例化的写法
                get
                {
                    // Unity's overloaded null check also treats a destroyed component as null, so
                    // a destroyed instance is rebuilt here.
                    if (internalInstance == null)
                    {
                        // Reuses a scene object named after the type if one exists, otherwise
                        // creates it, and keeps the object across scene loads.
                        GameObject sdkGo = GameObject.Find(typeof(T).Name);
                        if (sdkGo == null)
                        {
                            sdkGo = new GameObject(typeof(T).Name);
                        }
                        DontDestroyOnLoad(sdkGo);
                        internalInstance = sdkGo.GetComponent<T>();
                        if (internalInstance == null)
                        {
                            internalInstance = sdkGo.AddComponent<T>();
                        }
                    }
                    return internalInstance;
                }
            }
        }
    }
