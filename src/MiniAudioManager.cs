/*
 * Plays, pauses, stops and re-levels audio through one BgmSource, one YuYinSource, one shared
 * tempWeaponAudio source and a pool of YinXiao sources keyed by config key, all as components on
 * one child GameObject. IniteAudioSources has to run before the other calls, because it creates
 * the fixed sources, the pool and the clip cache. Each public entry point turns its key into an
 * AudioNameConfigeData through JinxAudioConfigService, then awaits GetAudioClipByName, which keeps
 * one async load handle per AudioConfigKey. Lookups compare the clip held by a source with
 * AudioName, so a call naming a clip that is not on that source does nothing. Several methods
 * lower a BGM while a clip plays and schedule DelayResuceBGM to restore it after the clip's
 * length; CurDelayResuceBGM holds that single pending restore.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using DG.Tweening;
using System;
using BrireRel;

public class MiniAudioManager : MonoSingleton<MiniAudioManager>, AudioService
{
    /// <summary>
    /// Multiplier applied to YinXiao and weapon clip volumes; at 1 it leaves the requested volume
    /// unchanged.
    /// </summary>
    const float YinXiaoYinLiang = 1f;
    const float PeiYinYinLiang = 1f;
    /// <summary>
    /// PlayBGM, SetUIBGMVolume and the restore paths scale by this, so a requested 1.0 ends up as
    /// 0.6 on the source.
    /// </summary>
    const float BGMYinLiang = 0.6f;

    /// <summary>
    /// Joined in GetAudioClipByName into "Assets/Src/Sounds/" + voice type + "/" + AudioPath.
    /// </summary>
    const string LuJinTitle = "Sounds/";


    /// <summary>
    /// Clip load handles keyed by AudioConfigKey; ReloadAudioSource swaps in an empty dictionary,
    /// so every later request starts a new load.
    /// </summary>
    Dictionary<string, OperationHandle<AudioClip>> audioClipList;
    AudioSource BgmSource;
    AudioSource YuYinSource;
    /// <summary>
    /// A key maps to the source last handed to it by GetCanPlayYinXiaoAudioSource; idle sources can
    /// be moved to another key.
    /// </summary>
    Dictionary<string, AudioSource> YinXiaoSource;
    /// <summary>
    /// One shared source, so starting a weapon or UI clip cuts off the one before it.
    /// </summary>
    AudioSource tempWeaponAudio;
    /// <summary>
    /// Static and written by PlayBGM before any early return, so it holds the last requested BGM
    /// key even when BGM is muted or the key is not found.
    /// </summary>
    static string CurBgm;
    static string UIBGMNameKey => "BGM_UIJinx";

    static string HuoDongGMNameKey => "BGM_e50";

    static bool StopALLAudio => JinxAudioService.StopALLAudio;

    static bool StopBgm => JinxAudioService.StopBgm;

    /// <summary>
    /// Read on each uncached load to pick the subfolder; cached handles are keyed by config key
    /// alone, so they are reused whatever the type is now.
    /// </summary>
    PeiYinType GetCurPeiYinType => JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();

    bool isInite;
    GameObject AudioGameObject;

    /// <summary>
    /// The only pending volume restore; each new ducking call stops it before starting its own.
    /// </summary>
    Coroutine CurDelayResuceBGM;


    protected override void OnInitService()
    {
    }

    /// <summary>
    /// Guarded by isInite so repeat calls keep the existing sources; parenting AudioGameObject
    /// under the manager ties the sources' lifetime to it.
    /// </summary>
    public void IniteAudioSources()
    {
        if (isInite)
        {
            return;
        }
        AudioGameObject = new GameObject("Source List");
        AudioGameObject.transform.parent = this.transform;
        BgmSource = AudioGameObject.AddComponent<AudioSource>();
        BgmSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetBgmGroup();

        tempWeaponAudio = AudioGameObject.AddComponent<AudioSource>();
        tempWeaponAudio.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        YuYinSource = AudioGameObject.AddComponent<AudioSource>();
        YuYinSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetPeiYinGroup();
        YinXiaoSource = new Dictionary<string, AudioSource>();

        // Creates the clip cache; without it GetAudioClipByName has no dictionary to read.
        ReloadAudioSource();

        isInite = true;
    }
    public void ReloadAudioSource()
    {
        audioClipList = new Dictionary<string, OperationHandle<AudioClip>>();
    }

    /// <summary>
    /// Reuses the source already mapped to this key and stops it first, so a repeat call restarts
    /// the clip instead of layering a second copy.
    /// </summary>
    public async void PlaytAudio(string sourceName, float volume, bool replayOnPlaying = false)
    {
        if (StopALLAudio)
        {
            return;
        }
        // sharedPlayer can be null outside gameplay, and then the pause check is skipped; while
        // paused, sounds still play if the result screen is showing.
        if (Player.sharedPlayer() != null)
        {
            if (Player.sharedPlayer().isPause && !Player.sharedPlayer().isInResult)
            {
                return;
            }
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceName);
        if (tempData == null)
        {
            return;
        }
        // Playback happens only after the load finishes; as async void, callers cannot await this
        // or catch its exceptions.
        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        AudioSource CurPlayingAudioSource = GetCanPlayYinXiaoAudioSource(tempData.AudioConfigKey);
        if (CurPlayingAudioSource.isPlaying) CurPlayingAudioSource.Stop();

        CurPlayingAudioSource.clip = Clip;

        volume *= YinXiaoYinLiang;
        CurPlayingAudioSource.loop = false;
        CurPlayingAudioSource.volume = volume;
        CurPlayingAudioSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurPlayingAudioSource.Play();
    }

    public async void PlayBGM(string sourceBGMName, float volume = 1.0f, bool canAdd = true, bool isloop = true, float speed = 1.0f)
    {
        // Recorded before the mute checks, so GetCurPlayingBgmName and the ducking methods see the
        // requested track even if it never starts.
        CurBgm = sourceBGMName;
        if (StopALLAudio || StopBgm)
        {
            return;
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
        if (tempData == null)
        {
            return;
        }
        // Only entries typed as Bgm may take over BgmSource.
        if (tempData.SourceType != AudioSourceType.Bgm)
        {
            return;
        }
        AudioClip tempClip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (tempClip == null)
        {
            return;
        }
        BgmSource.clip = tempClip;
        BgmSource.loop = isloop;
        BgmSource.pitch = speed;
        // For example, volume 0.5 gives 0.5 × 0.6 = 0.3 on the source.
        BgmSource.volume = volume * BGMYinLiang;
        BgmSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetBgmGroup();
        BgmSource.Play();
    }

    /// <summary>
    /// Pauses only when BgmSource currently holds this key's clip, so pausing a track that was
    /// already replaced does nothing.
    /// </summary>
    public void PauseBGM(string sourceBGMName, bool canRemove = true)
    {
        if (string.IsNullOrEmpty(sourceBGMName))
        {
            return;
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
        if (tempData == null)
        {
            return;
        }
        if (tempData.SourceType != AudioSourceType.Bgm)
        {
            return;
        }
        if (BgmSource.clip == null)
        {
            return;
        }
        if (BgmSource.clip.name == tempData.AudioName)
        {
            BgmSource.Pause();
        }
    }

    /// <summary>
    /// The unpause runs on every path, so an empty or unknown name still resumes whatever clip
    /// BgmSource holds.
    /// </summary>
    public async void ContinuedBGM(string sourceBGMName)
    {
        if (!string.IsNullOrEmpty(sourceBGMName))
        {
            var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
            if (tempData != null)
            {
                if (tempData.SourceType == AudioSourceType.Bgm)
                {
                    var tempClip = await GetAudioClipByName(tempData.AudioConfigKey);
                    if (tempClip != null)
                    {
                        BgmSource.clip = tempClip;
                    }
                }
            }
        }
        BgmSource.UnPause();
    }

    /// <summary>
    /// Awaits the clip load, which starts it if uncached, before comparing names; the stop happens
    /// only if BgmSource holds that clip.
    /// </summary>
    public async void StopBGM(string sourceBGMName)
    {
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
        if (tempData == null)
        {
            return;
        }
        if (tempData.SourceType != AudioSourceType.Bgm)
        {
            return;
        }
        if (await GetAudioClipByName(tempData.AudioConfigKey) == null)
        {
            return;
        }
        if (BgmSource.clip == null)
        {
            return;
        }
        if (BgmSource.clip.name == tempData.AudioName)
        {
            BgmSource.Stop();
        }
    }
    /// <summary>
    /// Uses the last requested name, which may belong to a track that never started; the name check
    /// in StopBGM then leaves BgmSource alone.
    /// </summary>
    public void StopCurBGM()
    {
        StopBGM(GetCurPlayingBgmName());
    }

    /// <summary>
    /// Only searches the YinXiao pool, so it acts on the source currently mapped to this key and
    /// never on BgmSource or YuYinSource.
    /// </summary>
    public async void StopAudio(string sourceNameKey)
    {
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }
        // A clip that fails to load ends the call without stopping anything, and an uncached key
        // triggers a load here.
        if (await GetAudioClipByName(tempData.AudioConfigKey) == null) return;

        AudioSource CurPlayingAudioSource = GetYinXiaoAudioSource(tempData.AudioConfigKey); ;
        if (CurPlayingAudioSource != null)
        {
            CurPlayingAudioSource.loop = false;
            CurPlayingAudioSource.Stop();
        }
    }

    /// <summary>
    /// Picks the source by the entry's type and writes the raw value, unscaled, only if that source
    /// still holds this key's clip.
    /// </summary>
    public void SetVolumeByName(string _name, float value)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            return;
        }
        AudioSource tempAudioSource;
        tempAudioSource = tempData.SourceType switch
        {
            AudioSourceType.Bgm => BgmSource,
            AudioSourceType.YuYin => YuYinSource,
            AudioSourceType.YinXiao => GetYinXiaoAudioSource(tempData.AudioConfigKey),
            _ => null
        };
        if (tempAudioSource == null || tempAudioSource.clip == null)
        {
            return;
        }
        if (tempAudioSource.clip.name == tempData.AudioName)
        {
            tempAudioSource.volume = value;
        }
    }

    public string GetCurPlayingBgmName()
    {
        return CurBgm;
    }

    /// <summary>
    /// Same path as PlayYinXiao but with loop set, so the clip repeats until StopAudio is called
    /// with the same key.
    /// </summary>
    public async void PlayLoopAudio(string sourceNameKey, float volume)
    {
        if (StopALLAudio)
        {
            return;
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }
        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);

        if (Clip == null) return;

        AudioSource CurPlayingAudioSource = GetCanPlayYinXiaoAudioSource(tempData.AudioConfigKey);
        if (CurPlayingAudioSource.isPlaying) CurPlayingAudioSource.Stop();
        CurPlayingAudioSource.clip = Clip;

        CurPlayingAudioSource.loop = true;
        volume *= YinXiaoYinLiang;
        CurPlayingAudioSource.volume = volume;
        CurPlayingAudioSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurPlayingAudioSource.Play();
    }
    /// <summary>
    /// Unlike PlaytAudio there is no player-pause check and no explicit Stop before the new clip is
    /// assigned.
    /// </summary>
    public async void PlayYinXiao(string sourceNameKey, float volume)
    {
        if (StopALLAudio)
        {
            return;
        }

        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }
        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (Clip == null) return;

        AudioSource CurPlayingAudioSource = GetCanPlayYinXiaoAudioSource(tempData.AudioConfigKey);
        CurPlayingAudioSource.clip = Clip;

        CurPlayingAudioSource.loop = false;
        volume *= YinXiaoYinLiang;

        CurPlayingAudioSource.volume = volume;
        CurPlayingAudioSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurPlayingAudioSource.Play();
    }

    /// <summary>
    /// Pauses rather than stops every source, pool included; ContinuedBGM later resumes only
    /// BgmSource.
    /// </summary>
    public void StopAllBGM()
    {
        BgmSource?.Pause();
        YuYinSource?.Pause();
        tempWeaponAudio?.Pause();
        foreach (AudioSource tempValue in YinXiaoSource.Values)
        {
            tempValue.Pause();
        }
    }

    /// <summary>
    /// Example: Value 1 sets the UI BGM to 0.6, and only if BgmSource currently holds that clip.
    /// </summary>
    public void SetUIBGMVolume(float Value)
    {
        SetVolumeByName(UIBGMNameKey, Value * BGMYinLiang);
    }

    /// <summary>
    /// Chooses the track from player state: at blood 1 or below the BGM plays at half volume with a
    /// looping heartbeat, otherwise at full volume.
    /// </summary>
    public void ReStartAllBGM()
    {
        if (!Player.sharedPlayer().isFever)
        {
            if (Player.sharedPlayer().ingamedatamanager.getBlood() <= 1)
            {
                PlayBGM("BGM_Jinx", 0.5f, false, true);
                PlayLoopAudio("SFX_Heartbeat", 0.5f);
            }
            else
            {
                PlayBGM("BGM_Jinx", 1f, false, true);
            }
        }
        else
        {
            // The fever track suffix cycles through 0–4 by entry count; seven entries give
            // "BGM_JinXFeever2", played once without looping.
            PlayBGM("BGM_JinXFeever" + (Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes() % 5).ToString(), 1f, false, false);
        }
    }

    public void StopUIBGM()
    {
        StopBGM(UIBGMNameKey);
    }

    public void PlayUIBGM()
    {
        PlayBGM(UIBGMNameKey);
    }

    public float GetUIBGMVolume()
    {
        return GetVolumeByName(UIBGMNameKey);
    }

    /// <summary>
    /// Plays the clip on a pool source, sets YuanLaiSourceName to 0 and schedules its return to
    /// _Volume × 0.6 after the clip length; a 2.5 s clip with _Volume 1 brings the BGM back to 0.6
    /// after 2.5 s.
    /// </summary>
    public async void PlayAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1, string YuanLaiSourceName = "BGM_UIJinx"
     , float _Volume = 1f)
    {
        if (StopALLAudio)
        {
            return;
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }
        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (Clip == null) return;

        AudioSource CurPlayingAudioSource = GetCanPlayYinXiaoAudioSource(tempData.AudioConfigKey);
        if (CurPlayingAudioSource.isPlaying) CurPlayingAudioSource.Stop();
        CurPlayingAudioSource.clip = Clip;

        // Loop is not set here, so the pooled source keeps the loop setting from its last use.
        CurPlayingAudioSource.volume = _playAudioVolume * YinXiaoYinLiang;
        CurPlayingAudioSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurPlayingAudioSource.Play();

        float times = CurPlayingAudioSource.clip.length;
        SetVolumeByName(YuanLaiSourceName, 0);
        string ResuceBGM = YuanLaiSourceName;
        float PReBGMVolume = _Volume * BGMYinLiang;

        // Cancelling the earlier restore means its track keeps whatever volume it had when the new
        // call started.
        if (CurDelayResuceBGM != null)
        {
            StopCoroutine(CurDelayResuceBGM);
        }
        CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(times, PReBGMVolume, ResuceBGM));
    }

    public void StopAllWeaponAudio()
    {
        tempWeaponAudio.Stop();
    }

    /// <summary>
    /// Plays on tempWeaponAudio with no player-pause check, stopping any weapon clip still
    /// sounding.
    /// </summary>
    public async void PlaytAudioWithOutPause(string sourceNameKey, float volume)
    {
        if (StopALLAudio)
        {
            return;
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }
        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (Clip == null) return;

        if (tempWeaponAudio.isPlaying) tempWeaponAudio.Stop();
        tempWeaponAudio.clip = Clip;

        volume *= YinXiaoYinLiang;

        tempWeaponAudio.volume = volume;
        tempWeaponAudio.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        tempWeaponAudio.loop = false;
        tempWeaponAudio.Play();
    }
    public void AddWeaponAudio(string audioName)
    {
    }

    /// <summary>
    /// True only when the source for this entry's type holds this exact clip and is playing; a pool
    /// source handed to another key no longer counts.
    /// </summary>
    public bool GetIsPlaying(string sourceName)
    {
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceName);
        if (tempData == null)
        {
            return false;
        }
        AudioSource tempAudioSource;
        tempAudioSource = tempData.SourceType switch
        {
            AudioSourceType.Bgm => BgmSource,
            AudioSourceType.YuYin => YuYinSource,
            AudioSourceType.YinXiao => GetYinXiaoAudioSource(tempData.AudioConfigKey),
            _ => null
        };
        if (tempAudioSource == null || tempAudioSource.clip == null)
        {
            return false;
        }
        return tempAudioSource.clip.name == tempData.AudioName && tempAudioSource.isPlaying;
    }

    /// <summary>
    /// 切换BGM 
    /// </summary>
    public void QieHuanBGM(string sourceBGMName, float volume = 1.0f, bool isloop = true)
    {
        // PlayBGM swapping BgmSource's clip is what changes the track; the StopAudio call only
        // reaches a YinXiao pool source mapped to the old key.
        StopAudio(GetCurPlayingBgmName());
        PlayBGM(sourceBGMName, volume, false, isloop);
    }

    public void HuiFuUIBGM()
    {

        StopAudio(GetCurPlayingBgmName());
        PlayUIBGM();
    }

    /// <summary>
    /// Lowers the current BGM to _playBGMVolume × 0.6 while the clip plays, then restores it to
    /// 0.6; with _playBGMVolume 0.3 it goes to 0.18 and back to 0.6.
    /// </summary>
    public async void PlayWeaponUIAudioHaveBGM(string sourceNameKey, float _playAudioVolume = 1, float _playBGMVolume = 1)
    {
        if (StopALLAudio)
        {
            return;
        }
        StopAllWeaponAudio();

        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;

        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (Clip == null) return;

        if (tempWeaponAudio.isPlaying) tempWeaponAudio.Stop();
        tempWeaponAudio.clip = Clip;

        tempWeaponAudio.volume = _playAudioVolume * YinXiaoYinLiang;
        tempWeaponAudio.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        tempWeaponAudio.Play();

        float times = tempWeaponAudio.clip.length;

        SetVolumeByName(CurBgm, _playBGMVolume * BGMYinLiang);
        string ResuceBGM = CurBgm;
        float PReBGMVolume = BGMYinLiang;

        if (CurDelayResuceBGM != null)
        {
            StopCoroutine(CurDelayResuceBGM);
        }
        CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(times, PReBGMVolume, ResuceBGM));
    }

    /// <summary>
    /// Mutes the current BGM for the clip's length and restores it to _playAudioVolume × 0.6, so
    /// 0.5 brings it back at 0.3; with 0 the restore is skipped and the BGM stays silent.
    /// </summary>
    public async void PlayWeaponUIAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1)
    {
        // Runs before the mute check, so any weapon clip is stopped even when all audio is off.
        StopAllWeaponAudio();
        if (StopALLAudio)
        {
            return;
        }

        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }

        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (Clip == null) return;

        if (tempWeaponAudio.isPlaying) tempWeaponAudio.Stop();
        tempWeaponAudio.clip = Clip;

        tempWeaponAudio.volume = _playAudioVolume * YinXiaoYinLiang;
        tempWeaponAudio.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        tempWeaponAudio.Play();

        float times = Clip.length;
        SetVolumeByName(CurBgm, 0);
        string ResuceBGM = CurBgm;
        float PReBGMVolume = _playAudioVolume * BGMYinLiang;


        if (CurDelayResuceBGM != null)
        {
            StopCoroutine(CurDelayResuceBGM);
        }
        CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(times, PReBGMVolume, ResuceBGM));
    }
    /// <summary>
    /// True once a load has been requested for the key, whether or not it succeeded.
    /// </summary>
    public bool IsDefinitionAudioSource(string ConfigKey)
    {
        return ConfigKey != null && audioClipList != null && audioClipList.TryGetValue(ConfigKey, out var clip);
    }

    #region 配音

    /// <summary>
    /// Stops the voice line only if YuYinSource holds this key's clip and is playing; the `if
    /// (YuYinSource)` check covers a source that was never created or has been destroyed.
    /// </summary>
    public void StopYuYin(string sourceNameKey)
    {
        if (YuYinSource)
        {
            AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
            if (tempData == null)
            {
                return;
            }
            if (YuYinSource.clip == null)
            {
                return;
            }
            if (YuYinSource.clip.name != tempData.AudioName)
            {
                return;
            }
            if (YuYinSource.isPlaying)
            {
                YuYinSource.loop = false;
                YuYinSource.Stop();
            }
        }
    }

    /// <summary>
    /// Voice lines share a single source, so a new line cuts off the previous one.
    /// </summary>
    public async void PlayYuYin(string sourceNameKey, float volume)
    {
        if (YuYinSource == null)
        {
            return;
        }

        if (StopALLAudio)
        {
            return;
        }
        AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null)
        {
            return;
        }
        AudioClip Clip = await GetAudioClipByName(tempData.AudioConfigKey);
        if (Clip == null) return;
        if (YuYinSource.isPlaying) YuYinSource.Stop();
        YuYinSource.clip = Clip;
        volume *= PeiYinYinLiang;
        YuYinSource.volume = volume;
        YuYinSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetPeiYinGroup();
        YuYinSource.loop = false;
        YuYinSource.Play();
    }

    #endregion

    /// <summary>
    /// Tweens from the source's current volume; unlike SetVolumeByName it skips the clip-name
    /// check, so it changes whatever that source is playing.
    /// </summary>
    public void TweenAudioVolumeByName(string _name, float value, float time)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null) { Debug.LogError("tempData == null111"); return; }
        var tempAudioSource = tempData.SourceType switch
        {
            AudioSourceType.Bgm => BgmSource,
            AudioSourceType.YuYin => YuYinSource,
            AudioSourceType.YinXiao => GetYinXiaoAudioSource(tempData.AudioConfigKey),
            _ => null
        };
        if (tempAudioSource == null || tempAudioSource.clip == null || !tempAudioSource.isPlaying)
        {
            return;
        }
        DOTween.To(() => tempAudioSource.volume, x => tempAudioSource.volume = x, value, time);
    }

    /// <summary>
    /// Snaps the volume to start first, so the fade always begins from a known level instead of the
    /// current one.
    /// </summary>
    public void TweenAudioVolumeByName(string _name, float start, float value, float time)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            return;
        }
        var tempAudioSource = tempData.SourceType switch
        {
            AudioSourceType.Bgm => BgmSource,
            AudioSourceType.YuYin => YuYinSource,
            AudioSourceType.YinXiao => GetYinXiaoAudioSource(tempData.AudioConfigKey),
            _ => null
        };
        if (tempAudioSource == null || tempAudioSource.clip == null || !tempAudioSource.isPlaying)
        {
            return;
        }
        tempAudioSource.volume = start;
        DOTween.To(() => tempAudioSource.volume, x => tempAudioSource.volume = x, value, time);
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale, so a paused or slowed game delays the restore; an
    /// empty name or a zero volume skips it.
    /// </summary>
    private IEnumerator DelayResuceBGM(float time, float PResuceBGMVolume, string ResuceBGMsourceName)
    {
        yield return new WaitForSeconds(time);
        if (ResuceBGMsourceName != "" && PResuceBGMVolume != 0)
        {
            SetVolumeByName(ResuceBGMsourceName, PResuceBGMVolume);
        }
    }

    /// <summary>
    /// Returns 0 when the key is unknown or the source holds another clip, so callers cannot tell
    /// that case from a muted track.
    /// </summary>
    float GetVolumeByName(string _name)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            return 0;
        }
        AudioSource tempAudioSource;
        tempAudioSource = tempData.SourceType switch
        {
            AudioSourceType.Bgm => BgmSource,
            AudioSourceType.YuYin => YuYinSource,
            AudioSourceType.YinXiao => GetYinXiaoAudioSource(tempData.AudioConfigKey),
            _ => null
        };
        if (tempAudioSource == null || tempAudioSource.clip == null)
        {
            return 0;
        }
        if (tempAudioSource.clip.name != tempData.AudioName)
        {
            return 0;
        }
        return tempAudioSource.volume;
    }

    /// <summary>
    /// The first request for a key stores a load handle; later or overlapping requests await the
    /// same handle, so each clip is loaded once.
    /// </summary>
    async Task<AudioClip> GetAudioClipByName(string sourceNameKey)
    {
        if (string.IsNullOrEmpty(sourceNameKey)) return null;

        if (!audioClipList.TryGetValue(sourceNameKey, out var tempHandle))
        {
            AudioNameConfigeData tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

            // For a voice type X and AudioPath "a.wav", the path becomes
            // "Assets/Src/Sounds/X/a.wav".
            tempHandle = ResourceManager.LoadAssetAsync<AudioClip>("Assets/Src/" + LuJinTitle + GetCurPeiYinType + "/" + tempData.AudioPath);
            audioClipList.TryAdd(sourceNameKey, tempHandle);
        }
        await tempHandle.Task;
        return tempHandle.AssetObject;
    }
    /// <summary>
    /// Returns the key's own source even if it is still playing; otherwise it takes the first idle
    /// pooled source or adds a new one, so the pool only grows when every source is busy.
    /// </summary>
    AudioSource GetCanPlayYinXiaoAudioSource(string sourceNameKey)
    {
        if (YinXiaoSource.TryGetValue(sourceNameKey, out var tempAudioSource))
        {
            return tempAudioSource;
        }
        foreach (string strName in YinXiaoSource.Keys)
        {
            if (!YinXiaoSource[strName].isPlaying)
            {
                tempAudioSource = YinXiaoSource[strName];
                // Removing during the foreach is allowed only because the loop breaks right away;
                // the previous key loses its mapping, so StopAudio and GetIsPlaying no longer find
                // it.
                YinXiaoSource.Remove(strName);
                break;
            }
        }
        if (tempAudioSource == null)
        {
            tempAudioSource = AudioGameObject.AddComponent<AudioSource>();
            tempAudioSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        }

        YinXiaoSource[sourceNameKey] = tempAudioSource;
        return tempAudioSource;
    }
    /// <summary>
    /// Returns null when no pool source is mapped to the key, and callers treat that as nothing to
    /// act on.
    /// </summary>
    AudioSource GetYinXiaoAudioSource(string sourceNameKey)
    {
        return YinXiaoSource.GetValueOrDefault(sourceNameKey);
    }
}
