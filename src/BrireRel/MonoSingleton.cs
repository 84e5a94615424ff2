/*
 * Gives each subclass T one static instance, either found in the scene or created on a persistent
 * object. The mIsInitService flag makes OnInitService run once per instance.
 */
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// MonoBehaviour 单例：场景里没有时，第一次使用会在一个 DontDestroyOnLoad 的节点上创建
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour, IMonoService where T : MonoSingleton<T>
    {
        private static T _shareSingleTon;

        private bool mIsInitService;

        public static T ShareSingleTon
        {
            get
            {
                if (_shareSingleTon == null)
                {
                    _shareSingleTon = FindObjectOfType<T>();
                    if (_shareSingleTon == null)
                    {
                        GameObject gobj = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(gobj);
                        // AddComponent runs Awake at once. Awake sees the field still null, so it
                        // registers and initializes the new component, and the InitService call
                        // below then returns early.
                        _shareSingleTon = gobj.AddComponent<T>();
                    }
                    _shareSingleTon.InitService();
                }
                return _shareSingleTon;
            }
        }

        protected virtual void Awake()
        {
            if (_shareSingleTon == null)
            {
                _shareSingleTon = (T)this;
            }
            // A second instance in the scene is neither registered nor initialized. A subclass
            // that overrides Awake must call base to keep this.
            if (_shareSingleTon == this)
            {
                InitService();
            }
        }

        public void InitService()
        {
            if (mIsInitService)
            {
                return;
            }
            mIsInitService = true;
            OnInitService();
        }

        protected virtual void OnInitService()
        {
        }
    }
}
