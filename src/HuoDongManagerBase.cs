/*
 * Base class for activity windows. ShowHuoDong stores the close callback, registers CloseWindow as
 * the back-button handler, stops the UI music and starts the event track, then invokes the show
 * callback. CloseWindow undoes this: it stops the event track, resumes the UI music, calls the
 * stored callback and destroys the object.
 */
using System;
using UnityEngine;

public abstract class HuoDongManagerBase : MonoBehaviour, IHuoDongManager
{
    protected AudioService audioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    /// <summary>
    /// Null until ShowHuoDong runs; CloseWindow invokes it only if it is set.
    /// </summary>
    private Action mOnCloseWindow = null;

    protected abstract string mEventBgmName { get; }

    public virtual void ShowHuoDong(Action onShowWindow, Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        
        SetAndroidBackBtn();

        this.audioService.StopUIBGM();
        StartEventBgm();
        // 活动打开回调
        onShowWindow?.Invoke();
    }

    protected void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }
    
    protected virtual void CloseWindow()
    {
        RestartUIBgm();
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
    }

    protected virtual void StartEventBgm()
    {
        this.audioService.StopBGM(mEventBgmName);
        this.audioService.PlayBGM(mEventBgmName, 1f, true, true);
    }

    protected virtual void RestartUIBgm()
    {
        this.audioService.StopBGM(mEventBgmName);
        this.audioService.PlayUIBGM();
    }
}
