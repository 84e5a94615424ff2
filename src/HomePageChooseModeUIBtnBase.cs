/*
 * Base view for the home page mode-selection buttons. On show, it either hides itself entirely
 * when NeedCancelMode is set, or switches between locked and unlocked visuals based on the
 * subclass's isUnlock. A click is routed through DoClick to one of three outcomes: a "closed"
 * popup, an unlock-hint popup, or RealJumpToMode. Subclasses override RealJumpToMode to enter
 * their mode.
 */
using BrireRel;
using UnityEngine;

public class HomePageChooseModeUIBtnBase : ViewBase
{
    [SerializeField] protected GameObject gobjMain;
    [SerializeField] protected GameObject GobjGo;
    [SerializeField] protected GameObject shine;
    [SerializeField] protected GameObject Guide;
    [SerializeField] protected GameObject Lock;
    [SerializeField] protected GameObject Effect;
    [SerializeField] protected UITexture MainPicture;
    [SerializeField] protected UILabel labBtn;
    [SerializeField] protected UILabel LabUnLockTips;

    protected virtual string unlockTips { get; }

    protected virtual string unlockPopTips { get; }

    public virtual bool isUnlock { get; }
    public virtual bool isClose => false;
    public virtual string closeTips { get; }

    public virtual bool NeedCancelMode => false;

    public override void Call4Init()
    {
        base.Call4Init();
        ShowGuideAndShine(false);
    }

    /// <summary>
    /// Guide and shine are always reset to hidden before the lock check, so a subclass that wants
    /// them visible must turn them on inside its Set*BtnUI override.
    /// </summary>
    public override void Call4Show()
    {
        base.Call4Show();

        // A cancelled mode hides the whole button and skips the lock UI entirely.
        if (NeedCancelMode)
        {
            gobjMain.SetActiveEx(false);
            return;
        }

        gobjMain.SetActiveEx(true);
        ShowGuideAndShine(false);
        CheckButtonUIShow();
    }
    
    public void ShowGuideAndShine(bool needshow = true)
    {
        shine.SetActiveEx(needshow);
        Guide.SetActiveEx(needshow);
    }

    protected virtual void CheckButtonUIShow()
    {
        if (isUnlock)
        {
            SetIsUnlockBtnUI();
        }
        else
        {
            SetIsLockBtnUI();
        }
    }

    protected virtual void SetIsUnlockBtnUI()
    {
        GobjGo.SetActiveEx(true);
        Lock.SetActiveEx(false);
        Effect.SetActiveEx(true);
    }

    protected virtual void SetIsLockBtnUI()
    {
        // The label is rewritten each time the locked state is shown, using the subclass's
        // unlockTips.
        LabUnLockTips.text = unlockTips;

        GobjGo.SetActiveEx(false);
        Lock.SetActiveEx(true);
        Effect.SetActiveEx(false);
    }

    /// <summary>
    /// An unlocked but closed mode shows closeTips and does not enter the mode. RealJumpToMode is
    /// reached only when the mode is both unlocked and open.
    /// </summary>
    protected virtual void DoClick()
    {
        if (isUnlock)
        {
            if (isClose)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(closeTips);
            }
            else
            {
                RealJumpToMode();
            }
        }
        else
        {
            // 没有解锁的时候，需要弹出解锁提示
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(unlockPopTips);
        }
    }

    /// <summary>
    /// Empty here, so a subclass that does not override it does nothing on a valid click.
    /// </summary>
    protected virtual void RealJumpToMode()
    {
    }
}
