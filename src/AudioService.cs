/// <summary>游戏的音频服务（JinxServiceFactory.GetAudioService()），由 AudioManager 实现；音量默认 1</summary>
public interface AudioService
{
    void IniteAudioSources();
    void ReloadAudioSource();

    /// <summary>
    /// Defaults declared here apply to calls made through this interface: volume 1, replayOnPlaying
    /// false.
    /// </summary>
    void PlaytAudio(string sourceName, float volume = 1, bool replayOnPlaying = false);
    void PlaytAudioWithOutPause(string sourceNameKey, float volume);
    void PlayLoopAudio(string sourceNameKey, float volume = 1);
    void PlayYinXiao(string sourceNameKey, float volume = 1);
    void StopAudio(string sourceNameKey);
    void StopAllWeaponAudio();
    void AddWeaponAudio(string audioName);
    bool GetIsPlaying(string sourceName);
    void SetVolumeByName(string _name, float value = 1);
    /// <summary>
    /// The second overload takes an explicit start value before the target value; time is the
    /// duration in both.
    /// </summary>
    void TweenAudioVolumeByName(string _name, float value, float time);
    void TweenAudioVolumeByName(string _name, float start, float value, float time);

    void PlayYuYin(string sourceNameKey, float volume = 1);
    void StopYuYin(string sourceNameKey);

    /// <summary>
    /// Defaults: volume 1, canAdd true, looping on, speed 1f.
    /// </summary>
    void PlayBGM(string sourceBGMName, float volume = 1, bool canAdd = true, bool isloop = true, float speed = 1f);
    void PauseBGM(string sourceBGMName, bool canRemove = true);
    void ContinuedBGM(string sourceBGMName);
    void StopBGM(string sourceBGMName);
    void StopCurBGM();
    void StopAllBGM();
    void QieHuanBGM(string sourceBGMName, float volume = 1, bool isloop = true);
    string GetCurPlayingBgmName();
    /// <summary>
    /// YuanLaiSourceName defaults to the track BGM_UIJinx, and both volume arguments default to 1.
    /// </summary>
    void PlayAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1, string YuanLaiSourceName = "BGM_UIJinx", float _Volume = 1);
    void PlayWeaponUIAudioHaveBGM(string sourceNameKey, float _playAudioVolume = 1, float _playBGMVolume = 1);
    void PlayWeaponUIAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1);

    /// <summary>
    /// The UI background music has its own calls, including a volume setter and getter kept apart
    /// from the PlayBGM family.
    /// </summary>
    void PlayUIBGM();
    void StopUIBGM();
    void HuiFuUIBGM();
    void SetUIBGMVolume(float Value);
    float GetUIBGMVolume();
}
