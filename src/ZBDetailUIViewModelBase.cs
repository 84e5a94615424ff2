/*
 * Abstract view model for the part detail panel, with open and close animations and outward
 * callbacks for close, show, detail, intro, try-on and get-it actions. Showing plays
 * "EquipDetailIn" once per open. Closing either plays "EquipDetailOut" or hides the view at once.
 * For the animated close, OnInite passes HideView to the animation control under the name
 * "EquipDetailOut".
 */
using System;
using BrireRel;
using UnityEngine;

public abstract class ZBDetailUIViewModelBase<TView, TData> : ViewModeBase<TView> where TView : ZBDetailUIViewBase where TData : IZBBaseData
{
    [SerializeField]
    protected AnimationEventControl animationEventControl;
    [SerializeField]
    protected UILabelModel_Int scoreMultipluer;
    [SerializeField]
    protected UISprLabView NormalGetWayButton;
    [SerializeField]
    protected ZBHuiZhangGetWayButtonUIViewModel LeiLiGetWayButton;
    protected bool mCanCloseDetail = true;
    public Action onCloseWindow;
    public Action onShowWindow;
    public Action OnShowCiTiaoDetail;
    public Action OnShowIntorWindow;
    public Action<TData> OnShowTryModel;
    public Action<TData, string> OnClickGetItButton;

    protected string ClickTips = "";

    protected bool IsShowing;
    protected TData curData;

    protected override void OnInite()
    {
        base.OnInite();
        animationEventControl.IniteAnimaitonEvent(HideView, "EquipDetailOut");
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // IsShowing stops the intro animation from replaying when the view is shown again without
        // being closed in between.
        if (!IsShowing)
        {
            animationEventControl.Play("EquipDetailIn");
        }
        IsShowing = true;
        onShowWindow?.Invoke();
    }

    public void CloseWindow()
    {
        // mCanCloseDetail gates only this entry point; RealCloseWindow closes regardless of it.
        if (mCanCloseDetail)
        {
            RealCloseWindow(true);
        }
    }
    public void RealCloseWindow(bool PlayAnima)
    {
        // The flag is cleared and onCloseWindow invoked before the animation starts. Listeners
        // therefore run at the start of the close, not when the view is hidden.
        IsShowing = false;
        onCloseWindow?.Invoke();
        if (PlayAnima)
        {
            animationEventControl.Play("EquipDetailOut");
        }
        else
        {
            HideView();
        }
    }

    public void SetOnCloseWindow(Action callBack)
    {
        onCloseWindow = callBack;
    }

    void ShowCiTiaoDetail()
    {
        OnShowCiTiaoDetail?.Invoke();
    }

    void ShowIntorWindow()
    {
        OnShowIntorWindow?.Invoke();
    }

    void ShowTryModel()
    {
        OnShowTryModel?.Invoke(curData);
    }

    protected virtual void OnClickGetIt()
    {
        OnClickGetItButton?.Invoke(curData, ClickTips);
    }
}
