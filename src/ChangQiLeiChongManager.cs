/*
 * Shows the recharge window, silencing GuidePanleSFX and making CloseWindow the back-button
 * handler; closing runs the caller's callback, restores the sound flag and destroys the window
 * object.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.Events;

public class ChangQiLeiChongManager : MonoBehaviour
{
    private ChangQiLeiChongDataManager dataManager;

    [SerializeField] private Transform leiChongList;

    private System.Action mOnCloseWindow;
    public void ShowLeiChongWindow(System.Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        GuidePanleSFX.StopALLNoise = true;
        SetAndroidBackBtn();
    }
    private void InitLeiChongList()
    {
    }

    private void SetAndroidBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth((System.Action) CloseWindow);
    }

    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
         GuidePanleSFX.StopALLNoise = false;
        Destroy(gameObject);
    }
    

    /// <summary>
    /// Passing SetAndroidBackBtn lets the preview register CloseWindow again as the back handler
    /// when it calls it.
    /// </summary>
    private void OnClickYuLan(IYuLanData yuLanData)
    {
        yuLanData.ShowYuLan(SetAndroidBackBtn);
    }
}
