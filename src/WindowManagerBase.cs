/*
 * Base for popup windows: ShowWindow stores the close callback, activates the window object and
 * passes CloseWindow to AlneNorADManager.SetonClickAndBackBth, while CloseWindow deactivates the
 * object and then runs the stored callback.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 弹窗基类：打开时记下关闭回调并把安卓返回键设为关闭本窗口
/// </summary>
public class WindowManagerBase : MonoBehaviour
{
    protected Action mOnCloseWindow;

    // the window's visible part; the component's own object when the prefab names none
    [SerializeField] private GameObject gobjWindow;

    public virtual void ShowWindow(Action onCloseWindow, params object[] args)
    {
        mOnCloseWindow = onCloseWindow;
        ShowGobjWindow(true);
        SetBackBtn2CloseWindow();
    }

    public virtual void CloseWindow()
    {
        ShowGobjWindow(false);
        // The callback is not cleared, so each later CloseWindow call runs it again.
        mOnCloseWindow?.Invoke();
    }

    public void ShowGobjWindow(bool isShow)
    {
        (gobjWindow != null ? gobjWindow : gameObject).SetActiveEx(isShow);
    }

    protected void SetBackBtn2CloseWindow()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }
}
