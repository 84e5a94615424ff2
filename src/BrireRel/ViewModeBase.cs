/*
 * Base for a MonoBehaviour that drives a ViewBase component of type T on the same GameObject. The
 * component is looked up the first time mUIView is read and then cached. Inite runs OnInite once,
 * either from Awake or from the first ShowView or HideView. ShowView and HideView call the view's
 * DoShow or DoHide between a ready hook and an after hook, and ShowView can refresh data first.
 */
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// View 旁边的 ViewModel：mUIView 是同一个物体上的 T，
    /// 显示/隐藏时按 OnReadyShowView → 刷新数据 → View.DoShow → OnAfterShowView 的顺序调用
    /// </summary>
    public abstract class ViewModeBase<T> : MonoBehaviour, IViewModeBase where T : ViewBase
    {
        private T _mUIView;

        //确保初始化只执行一次
        protected bool isInite = false;

        protected T mUIView
        {
            get
            {
                // If T is missing from the GameObject or has been destroyed, this stays null, so
                // every read calls GetComponent again.
                if (_mUIView == null)
                {
                    _mUIView = GetComponent<T>();
                }
                return _mUIView;
            }
        }

        protected virtual void Awake()
        {
            Inite();
        }

        public void Inite()
        {
            if (isInite)
            {
                return;
            }
            isInite = true;
            OnInite();
        }

        /// <param name="isInit">是否先刷新数据</param>
        public void ShowView(bool isInit = true)
        {
            Inite();
            OnReadyShowView();
            // Pass false to show the view with whatever data it already holds.
            if (isInit)
            {
                AutoRefreshData();
            }
            mUIView.DoShow();
            OnAfterShowView();
        }

        public void HideView()
        {
            Inite();
            OnReadyHideView();
            mUIView.DoHide();
            OnAfterHideView();
        }

        /// <summary>重置数据，默认同时把 View 收起来</summary>
        public void Reset(bool isHideView = true)
        {
            // This skips both Inite and the hide hooks and calls DoHide on its own.
            OnRest();
            if (isHideView)
            {
                mUIView.DoHide();
            }
        }

        public virtual void AutoRefreshData()
        {
        }

        protected virtual void OnInite()
        {
        }

        protected virtual void OnRest()
        {
        }

        protected virtual void OnReadyShowView()
        {
        }

        protected virtual void OnAfterShowView()
        {
        }

        protected virtual void OnReadyHideView()
        {
        }

        protected virtual void OnAfterHideView()
        {
        }
    }
}
