/*
 * Real-name window for NGUI with name and ID inputs and an optional close button. Whoever opens it
 * passes a callback, and closing it hands that callback an int.
 */
using System;
using UnityEngine;

public class RealNameWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject window;
    [SerializeField]
    private UIInput mName, mIdNum;            //名字与身份证号码
    [SerializeField]
    private GameObject closeButton, gobjContactUs;
    private Action<int> mCloseCallBack;

    public void ShowWindow(Action<int> CloseCallBack, bool CanCloseWindow)
    {
        // Replaces any callback still pending from an earlier show.
        mCloseCallBack = CloseCallBack;
        window.SetActive(true);
        closeButton.SetActive(CanCloseWindow);
        gobjContactUs.SetActive(false);
    }

    //确认验证
    public void ComfirmVerify()
    {
        CloseWindow();
    }
    //关闭窗口
    private void CloseWindow()
    {
        FinishRealNameVerified(-1);
    }
    /// <summary>
    /// Hides the window and calls the callback once with the given value, which is -1 from
    /// CloseWindow. The callback is then cleared, so a second close only hides the window.
    /// </summary>
    private void FinishRealNameVerified(int age)
    {
        window.SetActive(false);
        if (mCloseCallBack != null)
        {
            mCloseCallBack(age);
            mCloseCallBack = null;
        }
    }

    private void ContactUs()
    {
    }
}
