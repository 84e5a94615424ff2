/*
 * Confirmation window for an item: ShowWindow picks which tip to show from fromPay and remembers
 * the item id and callbacks. Either button passes that id to its callback before closing.
 */
using UnityEngine;

public class XgH5PayCheckWindow : WindowManagerBase
{
    [SerializeField] private GameObject gobjTips1;
    [SerializeField] private GameObject gobjTips2;
    private string mItemId;
    private System.Action<string> mOnClickConfirm;
    private System.Action<string> mOnClickCancel;

    #region Core
    public void ShowWindow(string itemId, bool fromPay, System.Action<string> onClickConfirm, System.Action<string> onClickCancel, System.Action onCloseWindow)
    {
        gobjTips1.SetActive(fromPay);
        gobjTips2.SetActive(!fromPay);
        mItemId = itemId;
        mOnClickConfirm = onClickConfirm;
        mOnClickCancel = onClickCancel;
        base.ShowWindow(onCloseWindow);
    }
    #endregion

    #region UIButtonEvent
    private void OnClickConfirm()
    {
        mOnClickConfirm?.Invoke(mItemId);
        CloseWindow();
    }

    private void OnClickCancel()
    {
        mOnClickCancel?.Invoke(mItemId);
        CloseWindow();
    }
    #endregion

    /// <summary>
    /// Closing also destroys the GameObject, so each window is used once and must be created anew.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        Destroy(this.gameObject);
    }
}
