/*
 * Opens and closes the settings screen and keeps a static shared reference to itself while it
 * exists. Showing loads the settings prefab under this object and routes the controller's close
 * request back to JinxSettingUIHide. The caller's close action is stored for later, and the
 * controller is shown last.
 */
using BrireRel;
using UnityEngine;

public class SettingUIManager : MonoBehaviour
{
    private SettingUiController _settingUiController;
    public static SettingUIManager ShareSettingUIManager;
    private void Start()
    {
        ShareSettingUIManager = this;
    }

    private void OnDestroy()
    {
        ShareSettingUIManager = null;
    }

    public SettingUiController GetSettingUiController()
    {
        return _settingUiController;
    }

    private System.Action mOnCloseWindow;
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    public async void JinxSettingUIShow(System.Action onShowWindow, System.Action onCloseWindow)
    {
        JinxCommonPopup.JuhuaShow();
        _settingUiController = await transform.AddChildEx<SettingUiController>("UI/Setting/SettingContainer_new");
        _settingUiController.SetCloseSettingCallBack(JinxSettingUIHide);
        JinxCommonPopup.JuhuaHide();
        onShowWindow?.Invoke();
        mOnCloseWindow = onCloseWindow;
        _settingUiController.JinxSettingUIShow();
    }

    private void JinxSettingUIHide()
    {
        if (mOnCloseWindow != null)
        {
            mOnCloseWindow.Invoke();
            // The stored close action is cleared, so a second hide cannot call it again.
            mOnCloseWindow = null;
        }
        Destroy(_settingUiController.gameObject);
        _settingUiController = null;
    }
}
