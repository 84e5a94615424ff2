/*
 * Stops the background music and later restarts the same track. PauseBgm sets the static
 * JinxAudioService.StopBgm flag and stops the current track. OnDisable restarts the track only if
 * this instance had paused it.
 */
using UnityEngine;

public class HenShinDongHuaEvent : MonoBehaviour
{
    /// <summary>
    /// 停止背景音乐
    /// </summary>
    private bool isStopedBgm = false;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private void OnDisable()
    {
        // Without this guard, disabling an object that never paused the music would restart it.
        if (isStopedBgm)
        {
            RestartBgm();
            isStopedBgm = false;
        }
    }
    private void PauseBgm()
    {
        isStopedBgm = true;
        JinxAudioService.StopBgm = true;
        mAudioService?.StopBGM(mAudioService.GetCurPlayingBgmName());
    }
    private void RestartBgm()
    {
        if (mAudioService != null)
        {
            var bgm = mAudioService.GetCurPlayingBgmName();
            isStopedBgm = false; JinxAudioService.StopBgm = false;
            mAudioService.PlayBGM(bgm);
        }
    }
}
