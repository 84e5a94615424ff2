/*
 * Holds three caller-supplied actions for saving, logging out and deleting the account, and puts
 * deletion behind a confirm window. InitWindow must run first: it stores the actions, links the
 * press counter to the label and hides the window. ClickDeleteAccount resets the counter and opens
 * the window, and each ConfirmDelete call counts one press.
 */
using BrireRel;
using UnityEngine;

public class AccountControlWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject confirmWindow;

    [SerializeField]
    private UILabel confirmTimes;

    private System.Action onClickSaveData;
    private System.Action onClickLogout;
    private System.Action onClickDeleteAccount;

    private BindableProperty<int> mCurConfirmTimes = new BindableProperty<int>(true, 0);

    private const int maxConfirmTimes = 3;

    public void InitWindow(System.Action onClickSaveData, System.Action onClickLogout, System.Action onClickDeleteAccount)
    {
        mCurConfirmTimes.AddEvent((x) =>
        {
            // The label shows how many presses are still needed: after one press it reads 3 - 1 =
            // 2.
            confirmTimes.SetTextEx(maxConfirmTimes - x);
        }, -1, false);

        this.onClickSaveData = onClickSaveData;
        this.onClickLogout = onClickLogout;
        this.onClickDeleteAccount = onClickDeleteAccount;

        confirmWindow.SetActiveEx(false);
    }

    private void ClickSaveData()
    {
        onClickSaveData?.Invoke();
    }

    private void ClickLogout()
    {
        onClickLogout?.Invoke();
    }

    private void ConfirmDelete()
    {
        // The counter is not cleared here, so the third press invokes the delete action and each
        // further press before a reset invokes it again.
        mCurConfirmTimes.Value++;

        if (mCurConfirmTimes.Value >= maxConfirmTimes)
        {
            onClickDeleteAccount?.Invoke();
        }
    }

    private void CloseDelete()
    {
        confirmWindow.SetActiveEx(false);
    }

    private void ClickDeleteAccount()
    {
        mCurConfirmTimes.Value = 0;
        confirmWindow.SetActiveEx(true);
    }
}
