/*
 * Base for the nurse tab pages: InitPage stores the manager and hides the page, and ShowPage
 * changes activation and calls OnShow or OnHide only when the visible state actually changes.
 */
using UnityEngine;
using System.Threading.Tasks;

public class JinxNursePageBase : MonoBehaviour
{
    protected JinxNursePageManager mJinxNursePageManager;

    protected bool mIsShowing;

    public virtual async Task InitPage(JinxNursePageManager pageManager)
    {
        mJinxNursePageManager = pageManager;
        mIsShowing = false;
        this.gameObject.SetActive(false);
    }

    public void ShowPage(bool show)
    {
        if (show == mIsShowing) return;

        mIsShowing = show;
        gameObject.SetActive(show);

        if (show)
        {
            OnShow();
        }
        else
        {
            OnHide();
        }
    }

    protected virtual void OnShow()
    {

    }

    protected virtual void OnHide()
    {

    }
}
