/*
 * Links the audio settings window to the stored volume values. On init the view's three volume
 * handlers are subscribed to SettingDataBinder change events, and OnDestroy unsubscribes the same
 * three. The OnChange methods store a ratio through the user info service or local game data, and
 * are ignored until isInite is set. ShowYinPinSettingWindow keeps a close callback, points the
 * back button at CloseWindow and shows the view; CloseWindow hides the view and then runs that
 * callback.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(YinPinSettingUIView))]
public class YinPinSettingUIViewModel : ViewModeBase<YinPinSettingUIView>
{
    private Action mOnCloseWindow;

    protected override void OnInite()
    {
        base.OnInite();
        SettingDataBinder.RegisterChangeBgmRatioEvent(mUIView.OnChangeBgmVolume);
        SettingDataBinder.RegisterChangeSoundRatioEvent(mUIView.OnChangeSoundVolume);
        SettingDataBinder.RegisterChangeYuYinRatioEvent(mUIView.OnChangePeiYinVolume);
    }

    /// <summary>
    /// Mirrors the registrations in OnInite one for one; a new volume channel needs a matching pair
    /// in both methods.
    /// </summary>
    private void OnDestroy()
    {
        SettingDataBinder.UnregisterChangeBgmRatioEvent(mUIView.OnChangeBgmVolume);
        SettingDataBinder.UnregisterChangeSoundRatioEvent(mUIView.OnChangeSoundVolume);
        SettingDataBinder.UnregisterChangeYuYinRatioEvent(mUIView.OnChangePeiYinVolume);
    }

    public void ShowYinPinSettingWindow(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
        ShowView();
    }

    public void OnChangeBgmVolume(float ratio)
    {
        // Skips writes that arrive before initialisation has finished.
        if(!isInite)return;
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetBgmRatioValue(ratio);
    }
    public void OnChangeSoundVolume(float ratio)
    {
        if(!isInite)return;
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetAudioEffectRatioValue(ratio);
    }

    public void OnChangePeiYinVolume(float ratio)
    {
        if(!isInite)return;
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetYuYinRatioValue(ratio);
    }

    void CloseWindow()
    {
        HideView();
        // The view is hidden before the caller's close callback runs.
        mOnCloseWindow?.Invoke();
    }
}
