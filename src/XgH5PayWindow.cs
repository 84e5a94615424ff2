/*
 * Yes/no payment window whose single callback receives true on confirm and false on cancel;
 * closing destroys the GameObject, so each instance is shown once.
 */
using UnityEngine;

public class XgH5PayWindow : WindowManagerBase
{
    private System.Action<bool> mOnClickConfirm;

    #region Core
    public void ShowWindow(System.Action <bool> onClickConfirm, System.Action onCloseWindow)
    {
        mOnClickConfirm = onClickConfirm;
        base.ShowWindow(onCloseWindow);
    }
    #endregion

    #region UIButtonEvent
    private void OnClickConfirm()
    {
        mOnClickConfirm?.Invoke(true);
        CloseWindow();
    }

    private void OnClickCancel()
    {
        mOnClickConfirm?.Invoke(false);
        CloseWindow();
    }
    #endregion

    public override void CloseWindow()
    {
        base.CloseWindow();
        Destroy(this.gameObject);
    }
}
