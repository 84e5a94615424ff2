/*
 * Shows a one-time permission prompt. While local data says the prompt is needed,
 * ShowPermissionWindow opens the window and holds the callback; otherwise it runs the callback at
 * once. Comfirm clears that flag, hides the window and then runs the held callback, so later calls
 * go straight to their callback.
 */
using System;
using UnityEngine;

public class PermissionWindow : MonoBehaviour
{
    private Action mOnComfirm;
    public void ShowPermissionWindow(Action onComfirm)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowPermissionWindow())
        {
            mOnComfirm = onComfirm;
            gameObject.SetActive(true);
        }
        else
        {
            onComfirm?.Invoke();
        }
    }

    public void HidePermissionWindow()
    {
        gameObject.SetActive(false);
    }

    private void Comfirm()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowPermissionWindow(false);
        HidePermissionWindow();
        mOnComfirm?.Invoke();
    }
}
