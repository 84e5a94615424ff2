/*
 * Base for views. Awake calls OnAwake, and every OnEnable runs the one-time Initialize
 * (DoInitialize then Call4Init) and then Call4Show. DoHide moves the object 10000 units along
 * local x instead of deactivating it, DoShow moves it back, and mIsHidden stops the offset from
 * being applied twice. A shared, persistent MgrCtrls object is found or created on demand.
 */
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 界面/物件的 View 基类：挂着序列化的控件，负责显示、隐藏和一次性的初始化
    /// </summary>
    public class ViewBase : MonoBehaviour
    {
        private const string NmGobjMgr = "MgrCtrls";

        private static GameObject _gobjMgr;

        /// <summary>常驻的管理节点，管理类组件都挂在它上面</summary>
        public static GameObject gobjMgr
        {
            get
            {
                if (_gobjMgr == null)
                {
                    // An existing object with that name is reused before a new one is created.
                    _gobjMgr = GameObject.Find(NmGobjMgr);
                    if (_gobjMgr == null)
                    {
                        _gobjMgr = new GameObject(NmGobjMgr);
                        DontDestroyOnLoad(_gobjMgr);
                    }
                }
                return _gobjMgr;
            }
        }

        //确保初始化只执行一次
        private bool mIsInit = false;

        protected string nmGobj
        {
            get { return gameObject.name; }
        }

        protected GameObject gobjSelf
        {
            // Unity's overloaded bool makes this null once the component is destroyed, where
            // reading gameObject would throw.
            get { return this ? gameObject : null; }
        }

        private void Awake()
        {
            OnAwake();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnEnable()
        {
            Initialize();
            Call4Show();
        }

        private void OnTriggerEnter(Collider other)
        {
            Call4TriggerEnter(other.gameObject);
        }

        public void Initialize()
        {
            if (mIsInit)
            {
                return;
            }
            mIsInit = true;
            DoInitialize();
            Call4Init();
        }

        protected virtual void DoInitialize()
        {
        }

        public virtual void Call4Init()
        {
        }

        public virtual void Call4Show()
        {
        }

        public virtual void Call4Hide()
        {
            StopAllCoroutines();
        }

        public virtual void Call4TriggerEnter(GameObject gobjCollider)
        {
        }

        //隐藏是移出屏幕，物体不关：同一物体上 ViewModel 分几帧的初始化协程（如刚加载就隐藏的页面）继续跑完
        private static readonly Vector3 HideOffset = new Vector3(10000, 0, 0);
        private bool mIsHidden = false;

        public virtual void DoShow()
        {
            if (mIsHidden)
            {
                mIsHidden = false;
                // If the object is hidden and active, Call4Show runs here, because SetActive(true)
                // will not fire OnEnable. If it is hidden and inactive, SetActive triggers
                // OnEnable, which calls Call4Show instead. Either way it runs once.
                transform.localPosition -= HideOffset;
                if (gameObject.activeSelf)
                {
                    Call4Show();
                }
            }
            gameObject.SetActive(true);
        }

        public virtual void DoHide()
        {
            // Call4Hide, and with it the base's StopAllCoroutines, runs on every DoHide, even a
            // repeated one; the offset is applied only once.
            Call4Hide();
            if (!mIsHidden)
            {
                mIsHidden = true;
                transform.localPosition += HideOffset;
            }
        }

        protected GameObject FindGobj(string path)
        {
            Transform child = transform.Find(path);
            return child != null ? child.gameObject : null;
        }

        protected T FindComponent<T>(string path) where T : Component
        {
            Transform child = transform.Find(path);
            return child != null ? child.GetComponent<T>() : null;
        }

        protected void Log(string msg)
        {
        }
    }
}
