/*
 * Pages that a tab button shows and hides. PageBase<TManager> is set up once through Initialize,
 * which stores the manager, runs DoInitialize and hides the page. After that, ShowPage calls
 * DoShow or DoHide only when the requested state differs from the current one. PageTabButton
 * forwards each selection change from its group button to its page.
 */
using UnityEngine;

namespace BrireRel
{
    public abstract class PageBase : MonoBehaviour
    {
        public abstract void ShowPage(bool Show);
    } 


    public class PageBase<TManager> : PageBase where TManager : MonoBehaviour
	{
        protected bool mIsShowing = false;

        protected TManager mManager;

        //确保初始化只执行一次；
        private bool mIsInit = false;

        public void Initialize(TManager pManager)
        {
            if (mIsInit)
            {
                return;
            }

            mIsInit = true;
            this.mManager = pManager;
            this.DoInitialize();
            this.DoHide();
        }

        protected virtual void DoInitialize()
        {
        }

        public sealed override void ShowPage(bool Show)
        {

            // Before Initialize has run, this state check is skipped, so ShowPage always runs
            // DoShow or DoHide.
            if (mIsShowing == Show && mIsInit)
            {
                return;
            }
            mIsShowing = Show;
            if (mIsShowing)
            {
                this.DoShow();
            }
            else
            {
                this.DoHide();
            }
        }

        protected virtual void DoShow()
        {
             Log("DoShow");
            gameObject.SetActive(true);
        }

        protected virtual void DoHide()
        {
             Log("DoHide");
            gameObject.SetActive(false);
        }

        protected void Log(string msg)
        {
        }
    }


    /// <summary>
    /// PageTabButton
    /// </summary>
    public class PageTabButton : SelectionGroupButton
    {

        /// <summary>
        /// 翻页
        /// </summary>
        [SerializeField,CustomLabel("控制的页面",0)]
        private PageBase mPage;


        /// <summary>
        /// mPage must be assigned in the inspector. base.Set runs before the page is shown or
        /// hidden.
        /// </summary>
        public override void Set(bool select)
        {
            Log("select===" + select);
            base.Set(select);
            mPage.ShowPage(select);
        }
    }
}
