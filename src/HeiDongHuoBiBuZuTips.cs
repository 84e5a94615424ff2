/*
 * Popup that stores two callbacks when shown; closing hides it and fires the close callback once,
 * and confirming closes it first, then fires the confirm callback once.
 */
using System;
using UnityEngine;

public class HeiDongHuoBiBuZuTips : MonoBehaviour
{
    private Action mOnClickComfirm;

    private Action mOnCloseWindow;

    public void ShowHeiDongHuoBiBuZuTips(Action onClickComfirm, Action onCloseWindow)
    {
        mOnClickComfirm = onClickComfirm;
        mOnCloseWindow = onCloseWindow;
        base.gameObject.SetActive(value: true);
    }

    private void CloseWarnningWindow()
    {
        base.gameObject.SetActive(value: false);
        if (mOnCloseWindow != null)
        {
            mOnCloseWindow();
            mOnCloseWindow = null;
        }
    }

    private void ClickComfirm()
    {
        // Closing runs first, so the close callback fires before the confirm callback.
        CloseWarnningWindow();
        if (mOnClickComfirm != null)
        {
            mOnClickComfirm();
            mOnClickComfirm = null;
        }
    }
}
