/*
 * UGUI real-name window. It hands one int to the caller's callback when closed, then destroys its
 * own GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RealNameWindowUGUI : MonoBehaviour
{
    [SerializeField] GameObject window;
    [SerializeField] InputField mName, mIdNum; //名字与身份证号码
    [SerializeField] GameObject gobjContactUs;
    private Action<int> mCloseCallBack;

    #region PublicAPI

    public void ShowWindow(Action<int> CloseCallBack)
    {
        mCloseCallBack = CloseCallBack;
        window.SetActive(true);
        gobjContactUs.SetActive(false);
    }

    #endregion

    //确认验证
    public void ConfirmVerify()
    {
        CloseWindow();
    }

    //关闭窗口
    private void CloseWindow()
    {
        FinishRealNameVerified(-1);
    }

    /// <summary>
    /// After the callback runs once and is cleared, the whole GameObject is destroyed, so each
    /// later show needs a new instance.
    /// </summary>
    private void FinishRealNameVerified(int age)
    {
        window.SetActive(false);
        if (mCloseCallBack != null)
        {
            mCloseCallBack(age);
            mCloseCallBack = null;
        }

        Destroy(gameObject);
    }

    public void ContactUs()
    {
    }
}
