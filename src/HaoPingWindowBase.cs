/*
 * Abstract review window. InitWindow stores the close and jump callbacks and routes the back
 * button to CloseWindow. JumpToPingJia runs the jump callback, the subclass RealJumpToPingJia and
 * the grade popup call, and then CloseWindow. CloseWindow runs the close callback and destroys the
 * object.
 */
using BrireRel;
using System;
using UnityEngine;

public abstract class HaoPingWindowBase : MonoBehaviour
{
    private Action mOnCloseWindowCallback;
    private Action mOnClickJumpCallback;
    #region 展示
    public void InitWindow(Action closeWindowCallback, Action onClickJumpCallback)
    {
        mOnCloseWindowCallback = closeWindowCallback;
        mOnClickJumpCallback = onClickJumpCallback;
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void CloseWindow()
    {
        mOnCloseWindowCallback?.Invoke();
        GameObject.Destroy(gameObject);
    }

    private void JumpToPingJia()
    {
        mOnClickJumpCallback?.Invoke();
        RealJumpToPingJia();
        JinxPushNotificationService.SharedJinxPushNotificationService.ShowGoogleGradePopups();
        CloseWindow();
    }

    protected abstract void RealJumpToPingJia();
    #endregion
}
