/*
 * Stores the callback for third-party account binding and passes it to
 * JinxBindThirdController.BindThird when the WeChat button is clicked. InitThirdButtons must run
 * first, and it hides both buttons and this object. The Google handler does nothing, and Log
 * prints only while isDebug, which starts false, is set.
 */
using System;
using UnityEngine;

public class JinxSwichThirdAccount : MonoBehaviour
{
    public const bool IsOpenThirdLogin = false;

    [SerializeField]
    private GameObject m_GoogleBtn;
    [SerializeField]
    private GameObject m_WeixinBtn;
    private bool isDebug = false;
    private Action<string, string> m_OnThirdAuthSuccess;

    public void InitThirdButtons(System.Action<string, string> onThirdAuthSuccess)
    {
        m_OnThirdAuthSuccess = onThirdAuthSuccess;

        gameObject.SetActive(false);

        m_GoogleBtn.SetActive(false);
        m_WeixinBtn.SetActive(false);

        gameObject.SetActive(false);
    }

    private void OnWechatClicked()
    {
        JinxBindThirdController.BindThird(m_OnThirdAuthSuccess);
    }

    private void OnGoogleClicked()
    {
    }

    private void Log(object msg)
    {
        if (msg == null || !isDebug)
        {
            return;
        }

        Debug.Log("== disanfang.Bind.LoginAccount==" + msg);
    }
}
