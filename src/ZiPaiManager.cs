/*
 * Opens the selfie page. The permission panel is shown and the camera window hidden until the
 * camera-permission callback reports access, when the two swap. The back handler is registered
 * with QiXunADManager. Closing shuts the camera window, notifies the caller and destroys this
 * object.
 */
using BrireRel;
using UnityEngine;

public class ZiPaiManager : MonoBehaviour
{
    [SerializeField] PaiZhaoManager PaiZhaoWin;
    [SerializeField] GameObject PermissionoWin;
    [SerializeField] GameObject QieHuanJieMianBtn;
    System.Action onCloseWindow;

    public void ShowZiPaiPage(System.Action closeWindow)
    {
        QieHuanJieMianBtn.SetActiveEx(false);
        onCloseWindow = closeWindow;
        PermissionoWin.SetActiveEx(true);
        PaiZhaoWin.SetActiveEx(false);
        PaiZhaoWin.InitZiPaiPage(SetBackBtnCallback);
        CheckCameraAuthStatus();
        SetBackBtnCallback();
    }

    void SetBackBtnCallback()
    {
        QiXunADManager.SetonClickAndBackBth(ClickCloswWindow);
    }
    void ClickCloswWindow()
    {
        PaiZhaoWin.ClickCloswWindow();
        onCloseWindow?.Invoke();
        GameObject.Destroy(gameObject);
    }

    void CheckCameraAuthStatus()
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        PermissionUtil.CheckCameraPermission((authorized) => {
            // The loading indicator is hidden whether or not access was granted. When access is
            // denied, the permission panel stays visible.
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            if (authorized)
            {
                PaiZhaoWin.SetActiveEx(true);
                PermissionoWin.SetActiveEx(false);
                PaiZhaoWin.ShowZiPaiPage();
            }
        });
    }

    void OpenPermissionSetting()
    {
        PermissionUtil.OpenPermissionSetting();
    }
}
