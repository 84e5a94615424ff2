/*
 * Abstract base for travel mode buttons. On enable it refreshes and shows the lock or go marker
 * from IsUnlock; subclasses override IsUnlock, ClickBtn and RefreshButton. The guide and shine
 * markers start hidden when the view initializes.
 */
using BrireRel;
using UnityEngine;

public abstract class HomeChooseTravelModeBtn : ViewBase
{
    [SerializeField]
    protected GameObject gobjGuide;

    [SerializeField]
    protected GameObject gobjShine;

    [SerializeField]
    protected GameObject gobjLock;

    [SerializeField]
    protected GameObject gobjGo;

    protected abstract void ClickBtn();

    /// <summary>
    /// Unlocked unless a subclass overrides it.
    /// </summary>
    protected virtual bool IsUnlock => true;

    protected INewbieGuideService mNewbieGuideService => JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();

    protected override void DoInitialize()
    {
        ShowGuide(false);
        ShowShine(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshButton();
    }

    protected void ShowShine(bool show)
    {
        gobjShine.SetActiveEx(show);
    }

    protected void ShowGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }

    /// <summary>
    /// Subclasses call this first, so lock and go are set before their own markers.
    /// </summary>
    protected virtual void RefreshButton()
    {
        gobjLock.SetActiveEx(!IsUnlock);
        gobjGo.SetActiveEx(IsUnlock);
    }
}
