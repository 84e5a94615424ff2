/*
 * A confirmation window with two tip variants: isChange shows the change tip, otherwise the cancel
 * tip. Each button hides the window before running its callback, and the back button is routed to
 * cancel while the window is shown.
 */
using System;
using UnityEngine;

public class HeiDongDingGuiJingGaoWindow : MonoBehaviour
{
    [SerializeField]
    GameObject gobjChangeTips;

    [SerializeField]
    GameObject gobjCancelTips;


    Action mOnClickComfirm;

    Action mOnCloseWindow;


    public void ShowDingGuiJingGaoWindow(bool isChange,Action onClickComfirm, Action onCloseWindow)
    {
        this.mOnClickComfirm = onClickComfirm;
        this.mOnCloseWindow = onCloseWindow;
        gobjChangeTips.SetActive(isChange);
        gobjCancelTips.SetActive(!isChange);
        this.gameObject.SetActive(true);
        QiXunADManager.SetonClickAndBackBth(OnClickCancel);
    }

    private void OnClickComfirm()
    {
        // Hiding first means a callback that reopens this window is not undone afterwards.
        this.gameObject.SetActive(false);
        mOnClickComfirm?.Invoke();
    }

    private void OnClickCancel()
    {
        this.gameObject.SetActive(false);
        mOnCloseWindow?.Invoke();
    }
}
