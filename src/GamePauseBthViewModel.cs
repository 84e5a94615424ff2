/*
 * Passes the controller's A-button press on to a pause callback set by the caller, but only while
 * the view is shown and the player is not paused. It also forwards fever and transparency changes
 * to the view.
 */
using UnityEngine;
using BrireRel;
using System;

[RequireComponent(typeof(GamePauseBthView))]
public class GamePauseBthViewModel : ViewModeBase<GamePauseBthView> {

    private Action _pauseBthFun;

    /// <summary>
    /// 当前 示可以使用 左下角的 暂停 功能
    /// </summary>
    private bool canUsePauseBtn;
    protected override void OnInite()
    {
        mUIView.IniteColor();
        // Paired with the unsubscribe in OnDestroy; without it, the event would keep calling into
        // this destroyed component.
        GameControllerChecker.OnClickA += JoystickPauseFun;
    }

    void OnDestroy()
    {
        GameControllerChecker.OnClickA -= JoystickPauseFun;
    }

    protected override void OnRest()
    {

    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // The controller shortcut works only between the view being shown and being hidden.
        canUsePauseBtn = true;
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        canUsePauseBtn = false;
    }
    public void SetPauseBthState(bool isFever) {

        mUIView.SetGamePauseBthState(isFever);
    }

    void Update() {
    }

    private void JoystickPauseFun() {
        // Skipped while already paused, so repeated presses do not fire the callback again.
        if (canUsePauseBtn && !Player.sharedPlayer().isPause)
        {
            Debug.Log("JoystickPauseFun");
            PauseFun();
        }
    }

    private void PauseFun() {
        // Until SetPauseBthCallBack is called, a press does nothing.
        _pauseBthFun?.Invoke();
    }

    public void SetPauseBthCallBack(Action pauseBthFun) {
        _pauseBthFun = pauseBthFun;
    }

    public void SetPauseBthHaveAlpah(bool isHave) {
        if (isHave) {
            mUIView.SetPauseBtnAlph255();
        }
        else {
            mUIView.SetPauseBtnAlph1();
        }
    }
}
