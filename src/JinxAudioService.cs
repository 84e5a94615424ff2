/*
 * Plays background music, one-shot and looping sound effects, and voice lines. Each request looks
 * up a config entry by key, gets its clip through a cache that loads missing clips asynchronously,
 * and in the load callback sets up and plays an AudioSource chosen by the entry's source type. One
 * persistent object holds one AudioSource per AudioSourceType value. Extra sources are added on
 * demand when a typed source is busy and are kept in dictionaries keyed by config key. Static
 * flags gate playback, and static multipliers scale each category's volume. Several methods lower
 * a BGM and restore it after a clip's length through one shared coroutine handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

public class JinxAudioService : MonoBehaviour, AudioService
{
    #region 音效

    /// <summary>
    /// Cache of loaded clips keyed by config key. It is null until IniteAudioSources runs, and
    /// ReloadAudioSource replaces it with an empty one.
    /// </summary>
    private Dictionary<string, AudioClip> audioClipList;

    /// <summary>
    /// Lazily runs initialization so callers outside Awake never see a null cache.
    /// </summary>
    private Dictionary<string, AudioClip> GetAudioSources()
    {
        if (audioClipList == null)
        {
            IniteAudioSources();
        }

        return audioClipList;
    }

    #endregion

    #region Static Objs

    public static JinxAudioService AudioService;
    private static GameObject AudioGameObject;
    private static float YinXiaoYinLiang = 1.0f;
    private static float PeiYinYinLiang = 1.0f;
    private static float BGMYinLiang = 0.6f;

    public static float Volume = 1.0f;

    private static bool isDestroy = false;

    /// <summary>
    /// Once any instance has run OnDestroy this returns null, because isDestroy is static and is
    /// only ever set to true. AudioGameObject must be assigned before AddComponent, since
    /// AddComponent runs Awake right away and Awake adds its AudioSources to AudioGameObject.
    /// </summary>
    public static JinxAudioService getAudioService()
    {
        if (isDestroy)
            return null;
        if (!AudioService)
        {
            AudioGameObject = new GameObject("AudioManager");
            DontDestroyOnLoad(AudioGameObject);
            AudioService = AudioGameObject.AddComponent<JinxAudioService>();
        }

        return AudioService;
    }

    #endregion

    #region  UnityBase

    /// <summary>
    /// Sets up the per-type sources and cache as soon as the component is added.
    /// </summary>
    private void Awake()
    {
        IniteAudioSources();
    }

    private void Update()
    {
    }

    #region 初始化

    /// <summary>
    /// Guards against adding a second set of typed AudioSources if initialization is requested
    /// again.
    /// </summary>
    private bool isInite;

    /// <summary>
    /// Adds one AudioSource per enum value to the shared object, so each source type has exactly
    /// one dedicated source, then resets the clip cache.
    /// </summary>
    public void IniteAudioSources()
    {
        if (isInite)
        {
            return;
        }

        sourceDict = new Dictionary<AudioSourceType, AudioSource>();
        foreach (AudioSourceType type in Enum.GetValues(typeof(AudioSourceType)))
        {
            sourceDict.Add(type, AudioGameObject.AddComponent<AudioSource>());
        }

        ReloadAudioSource();
        isInite = true;
    }

    #endregion

    public static bool StopALLAudio;
    public static bool StopBgm = false;

    /// <summary>
    /// Assigns a new empty cache, so every key is loaded again on next use. Loads still in flight
    /// add their clip to whichever dictionary the field holds when their callback runs.
    /// </summary>
    public void ReloadAudioSource()
    {
        audioClipList = new Dictionary<string, AudioClip>();
    }

    private void OnDestroy()
    {
        isDestroy = true;
    }

    #endregion

    #region 合并通用

    /// <summary>
    /// Static and set by PlayBGM before its gates, so it records the last requested BGM even when
    /// playback was blocked.
    /// </summary>
    private static string CurBgm;

    /// <summary>
    /// 根据资源路径，异步加载并存起来
    /// </summary>
    /// <param name="sourceNameKey"></param>
    /// <param name="callBack"></param>
    private void GetAudioClipByName(string sourceNameKey, Action<AudioClip> callBack)
    {
        // Unity's overloaded null check is true for a destroyed clip, so a stale entry is dropped
        // and the clip is loaded again.
        if (audioClipList.TryGetValue(sourceNameKey, out AudioClip clip))
        {
            if (clip != null)
            {
                callBack(clip);
                return;
            }
            else
            {
                audioClipList.Remove(sourceNameKey);
            }
        }

        // The path joins fixed parts with the current PeiYinType enum name. For a member named A
        // and an AudioPath of "x.wav", it builds "Assets/Src/Sounds/A/x.wav".
        var data = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        string path = "Assets/Src/" + LuJinTitle + GetCurPeiYinType + "/" + data.AudioPath;
        ResourceManager.LoadClip(path, (loadedClip) =>
        {
            // TryAdd keeps the first clip if two loads of one key overlap, while each callback
            // still receives its own loaded clip. A null result is cached too, and the next lookup
            // drops it.
            audioClipList.TryAdd(sourceNameKey, loadedClip);
            callBack(loadedClip);
        });
    }

    private const string LuJinTitle = "Sounds/";

    public const string UIBGMNameKey = "BGM_UIJinx";
    public const string HuoDongGMNameKey = "BGM_e50";
    public const string HuoDongFeverModeelGMNameKey = "BGM_e50";

    /// <summary>
    /// One shared source per type. Playing a new clip of a type replaces that source's clip unless
    /// the play method diverts to an extra source.
    /// </summary>
    private Dictionary<AudioSourceType, AudioSource> sourceDict;

    /// <summary>
    /// 获取用于播放的AudioSource
    /// </summary>
    /// <param name="sourceType"></param>
    /// <returns></returns>
    private AudioSource GetAudioSourceByType(AudioSourceType sourceType)
    {
        // Returns null for a type that has no entry.
        return sourceDict.GetValueOrDefault(sourceType);
    }

    /// <summary>
    /// UnPause runs immediately, not in the load callback, so it resumes whatever clip the BGM
    /// source holds at that moment. The requested clip is only assigned when its load completes.
    /// </summary>
    public void ContinuedBGM(string sourceBGMName)
    {
        AudioSource bgmSource = GetAudioSourceByType(AudioSourceType.Bgm);
        if (!string.IsNullOrEmpty(sourceBGMName))
        {
            var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
            if (tempData != null && tempData.SourceType == AudioSourceType.Bgm)
            {
                GetAudioClipByName(tempData.AudioConfigKey, (temp) =>
                {
                    if (temp != null)
                    {
                        bgmSource.clip = temp;
                    }
                });
            }
        }

        bgmSource.UnPause();
    }

    /// <summary>
    /// True only if the key is already in the clip cache, a null entry included. A configured key
    /// that has not been loaded yet returns false.
    /// </summary>
    public bool IsDefinitionAudioSource(string ConfigKey)
    {
        if (ConfigKey != null && GetAudioSources() != null && GetAudioSources().TryGetValue(ConfigKey, out AudioClip source))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Pauses every typed source, not only the BGM one. Sources in tempSource and tempWeaponAudio
    /// are left playing.
    /// </summary>
    public void StopAllBGM()
    {
        foreach (var source in sourceDict.Values)
        {
            if (source.isPlaying)
                source.Pause();
        }
    }

    /// <summary>
    /// Chooses the track from player state. With fever active and seven fever entries, 7 % 5 = 2
    /// selects "BGM_JinXFeever2", played once without looping. At blood 1 or less, the normal track
    /// plays at half volume with a looping heartbeat.
    /// </summary>
    public void ReStartAllBGM()
    {
        if (!Player.sharedPlayer().isFever)
        {
            if (Player.sharedPlayer().ingamedatamanager.getBlood() <= 1)
            {
                PlayBGM("BGM_Jinx", 0.5f);
                PlayLoopAudio("SFX_Heartbeat", 0.5f);
            }
            else
            {
                PlayBGM("BGM_Jinx");
            }
        }
        else
        {
            PlayBGM("BGM_JinXFeever" + (Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes() % 5), 1, false, false);
        }
    }

    /// <summary>
    /// Pauses only when the BGM source's current clip name equals the config AudioName. Comparing
    /// clip names is how this class tells which key is on a source.
    /// </summary>
    public void PauseBGM(string sourceBGMName, bool canRemove = true)
    {
        if (string.IsNullOrEmpty(sourceBGMName))
        {
            return;
        }

        AudioSource bgmSource = GetAudioSourceByType(AudioSourceType.Bgm);
        if (bgmSource.clip == null)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);

        if (tempData == null || tempData.SourceType != AudioSourceType.Bgm)
        {
            return;
        }

        if (bgmSource.clip.name == tempData.AudioName)
        {
            bgmSource.Pause();
        }
    }

    /// <summary>
    /// Only config entries of the Bgm type are accepted. The final volume is volume times
    /// BGMYinLiang, so a request of 0.5 gives 0.5 × 0.6 = 0.3.
    /// </summary>
    public void PlayBGM(string sourceBGMName, float volume = 1.0f, bool canAdd = true, bool isloop = true, float speed = 1f)
    {
        CurBgm = sourceBGMName;

        if (StopALLAudio || StopBgm)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
        if (tempData == null || tempData.SourceType != AudioSourceType.Bgm)
        {
            return;
        }

        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            var bgmSource = GetAudioSourceByType(tempData.SourceType);
            bgmSource.clip = Temp;
            if (bgmSource.loop != isloop)
            {
                bgmSource.loop = isloop;
            }

            bgmSource.pitch = speed;
            bgmSource.volume = volume * BGMYinLiang;
            AudioMixerGroup bgmGroup = AudioMixerManager.ShareSingleTon.GetBgmGroup();
            bgmSource.outputAudioMixerGroup = bgmGroup;
            bgmSource.Play();
        });
    }

    public string GetCurPlayingBgmName()
    {
        return CurBgm;
    }

    /// <summary>
    /// True only when the typed source both holds this key's clip and is playing. Clips on extra
    /// sources are not checked.
    /// </summary>
    public bool GetIsPlaying(string sourceName)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceName);
        if(tempData == null) return false;
        var audioSource = GetAudioSourceByType(tempData.SourceType);
        if (audioSource.clip != null)
        {
            return audioSource.clip.name == tempData.AudioName && audioSource.isPlaying;
        }

        return false;
    }
    

    //播放音效资源
    public void PlaytAudio(string sourceName, float volume, bool replayOnPlaying = false)
    {
        // Also blocked while the player is paused, unless the result screen is showing.
        if (StopALLAudio)
        {
            return;
        }

        if (Player.sharedPlayer() != null && Player.sharedPlayer().isPause == true && Player.sharedPlayer().isInResult == false)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceName);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
            {
                // If the typed source is busy, the key's own extra source is stopped and reused.
                // Otherwise the first idle extra source is taken. A new source is added and
                // registered under this key only when none is idle.
                AudioSource source = GetAudioSourceByType(tempData.SourceType);
                if (source.isPlaying)
                {
                    // TryGetValue sets source to null when the key is missing, so the else branch
                    // has to assign it again.
                    if (tempSource.TryGetValue(tempData.AudioConfigKey, out source))
                    {
                        source.Stop();
                    }
                    else
                    {
                        source = GetTempXianZhiAudioSource();
                        if (source == null)
                        {
                            source = AudioGameObject.AddComponent<AudioSource>();
                            tempSource.Add(tempData.AudioConfigKey, source);
                        }
                    }
                }

                source.clip = Temp;
                // Scales the caller's volume by the effect multiplier, so 0.5 becomes 0.5 ×
                // YinXiaoYinLiang.
                volume *= YinXiaoYinLiang;
                source.loop = false;
                source.volume = volume;
                source.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
                source.Play();
            }
        );
    }


    /// <summary>
    /// Works like PlaytAudio without the player-pause check, so it also sounds during pause.
    /// </summary>
    public void PlaytAudioWithOutPause(string sourceNameKey, float volume)
    {
        if (StopALLAudio)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource source = GetAudioSourceByType(tempData.SourceType);
            if (source.isPlaying)
            {
                // If the busy typed source is already playing this same clip, it is restarted
                // there instead of using a second source.
                if (source.isPlaying && source.clip.name == tempData.AudioName)
                {
                    source.Stop();
                }

                else if (!tempSource.ContainsKey(tempData.AudioConfigKey))
                {
                    source = GetTempXianZhiAudioSource();
                    if (source == null)
                    {
                        source = AudioGameObject.AddComponent<AudioSource>();
                        tempSource.Add(tempData.AudioConfigKey, source);
                    }
                }
                else
                {
                    source = tempSource[tempData.AudioConfigKey];
                    if (source.isPlaying)
                    {
                        source.Stop();
                    }
                }
            }
            source.clip = Temp;
            volume *= YinXiaoYinLiang;
            source.volume = volume;
            source.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
            source.loop = false;
            source.Play();
        });
    }

    /// <summary>
    /// Always sets loop to true before playing, so the sound repeats until StopAudio or StopYuYin
    /// clears loop and stops it.
    /// </summary>
    public void PlayLoopAudio(string sourceNameKey, float volume)
    {
        if (StopALLAudio)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource audioSource = GetAudioSourceByType(tempData.SourceType);

            // When the typed source already holds this clip, it is restarted in place, so repeated
            // calls do not stack copies.
            if (audioSource.clip != null && audioSource.clip.name == tempData.AudioName)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
            }
            else
            {
                // Stops a previous looping copy on this key's extra source before deciding where
                // to play.
                if (tempSource.TryGetValue(tempData.AudioConfigKey, out AudioSource source))
                {
                    source.Stop();
                }

                if (audioSource.isPlaying)
                {
                    // Overwrites audioSource with null when the key has no extra source. The else
                    // branch then picks an idle or new source.
                    if (tempSource.TryGetValue(tempData.AudioConfigKey, out audioSource))
                    {
                        audioSource.Stop();
                    }
                    else
                    {
                        audioSource = GetTempXianZhiAudioSource();
                        if (audioSource == null)
                        {
                            audioSource = AudioGameObject.AddComponent<AudioSource>();
                            tempSource.Add(tempData.AudioConfigKey, audioSource);
                        }
                    }
                }
            }

            audioSource.clip = Temp;
            if (audioSource.loop == false)
            {
                audioSource.loop = true;
            }

            volume *= YinXiaoYinLiang;
            audioSource.volume = volume;
            audioSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
            audioSource.Play();
        });
    }

    /// <summary>
    /// Loads the clip only to confirm it exists, then stops the key wherever it is found. It checks
    /// the typed source if that source holds this clip, and otherwise the key's extra source. Loop
    /// is cleared first so a looping source stays stopped.
    /// </summary>
    public void StopAudio(string sourceNameKey)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource source = GetAudioSourceByType(tempData.SourceType);
            // A typed source holding no clip or another clip means this key can only be on its
            // extra source.
            if (source.clip == null)
            {
                if (tempSource.ContainsKey(tempData.AudioConfigKey))
                {
                    source = tempSource[tempData.AudioConfigKey];
                    if (source.loop)
                    {
                        source.loop = false;
                    }

                    source.Stop();
                }
            }
            else if (source.clip.name != tempData.AudioName)
            {
                if (tempSource.ContainsKey(tempData.AudioConfigKey))
                {
                    source = tempSource[tempData.AudioConfigKey];
                    if (source.loop)
                    {
                        source.loop = false;
                    }

                    source.Stop();
                }
            }
            else if (source.isPlaying)
            {
                if (source.loop)
                {
                    source.loop = false;
                }

                source.Stop();
            }
        });
    }

    /// <summary>
    /// Extra sources keyed by the config key that first needed them. An idle one can later be
    /// reused for a different clip and still keeps its original key.
    /// </summary>
    private Dictionary<string, AudioSource> tempSource = new Dictionary<string, AudioSource>();

    //播放音效音色（只在配音选择的变化时使用）
    public void PlayYinXiao(string sourceNameKey, float volume)
    {
        // Same diversion as PlaytAudio, but with no pause gate, and the key's existing extra
        // source is replayed without an explicit Stop.
        if (StopALLAudio)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource source = GetAudioSourceByType(tempData.SourceType);

            if (source.isPlaying)
            {
                bool hasSource = tempSource.TryGetValue(tempData.AudioConfigKey, out source);
                if (!hasSource)
                {
                    source = GetTempXianZhiAudioSource();
                    if (source == null)
                    {
                        source = AudioGameObject.AddComponent<AudioSource>();
                        tempSource.Add(tempData.AudioConfigKey, source);
                    }
                }
            }

            source.clip = Temp;
            source.loop = false;
            volume *= YinXiaoYinLiang;
            source.volume = volume;
            source.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
            source.Play();
        });
    }

    //播放音效恢复背景音乐（只在配音选择的变化时使用） 
    public void PlayAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1f, string YuanLaiSourceName = UIBGMNameKey,
        float _Volume = 1.0f)
    {
        // Plays an effect, sets the named BGM to volume 0, and schedules its restore after the
        // effect's length.
        if (StopALLAudio)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource source = GetAudioSourceByType(tempData.SourceType);
            // Stopping first makes isPlaying false, so the check below always passes and the typed
            // source is taken over.
            source.Stop();
            source.clip = Temp;
            if (!source.isPlaying)
            {
                source.volume = _playAudioVolume * YinXiaoYinLiang;
                AudioMixerGroup soundGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
                source.outputAudioMixerGroup = soundGroup;
                source.Play();
            }

            float delayTime = source.clip.length;
            // Has an effect only if the BGM source currently holds YuanLaiSourceName's clip.
            SetVolumeByName(YuanLaiSourceName, 0);
            string ResName = YuanLaiSourceName;
            // Restore value includes the BGM multiplier, so a _Volume of 1 restores 0.6 after, for
            // example, a 2.5 s clip.
            float ResVol = _Volume * BGMYinLiang;

            // Only one restore is pending at a time. A newer request cancels the earlier one,
            // whose target keeps its lowered volume.
            if (CurDelayResuceBGM != null)
            {
                StopCoroutine(CurDelayResuceBGM);
            }

            CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(delayTime, ResVol, ResName));
        });
    }

    /// <summary>
    /// Shared handle for the pending restore coroutine used by the three delayed-restore play
    /// methods.
    /// </summary>
    private Coroutine CurDelayResuceBGM;

    /// <summary>
    /// WaitForSeconds uses scaled time, so Time.timeScale changes the restore delay. An empty name
    /// or a zero volume skips the restore.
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
    /// Loads the clip to confirm the key, then stops the BGM source only if it holds that clip.
    /// </summary>
    public void StopBGM(string sourceBGMName)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
        if (tempData == null || tempData.SourceType != AudioSourceType.Bgm)
        {
            return;
        }

        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource bgmSource = GetAudioSourceByType(tempData.SourceType);
            if (bgmSource.clip == null)
            {
                return;
            }

            if (bgmSource.clip.name == tempData.AudioName)
            {
                bgmSource.Stop();
            }
        });
    }

    /// <summary>
    /// Uses the last requested name, which may never have started if playback was blocked.
    /// </summary>
    public void StopCurBGM()
    {
        StopBGM(GetCurPlayingBgmName());
    }


    /// <summary>
    /// 暴力调整资源播放音量（只是测试用的，别来暴力）
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="value"></param>
    public void SetVolumeByName(string _name, float value)
    {
        // Writes the raw value without a category multiplier, so callers pass values they have
        // already scaled. Only the typed source is changed, and only when it holds this key's
        // clip.
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            return;
        }

        AudioSource audioSource = GetAudioSourceByType(tempData.SourceType);
        if (audioSource.clip == null)
        {
            return;
        }

        if (audioSource.clip.name == tempData.AudioName)
        {
            audioSource.volume = value;
        }
    }

    /// <summary>
    /// Unlike SetVolumeByName, the clip name is not compared, so the tween applies to whatever clip
    /// the typed source holds. The target value is not scaled.
    /// </summary>
    public void TweenAudioVolumeByName(string _name, float value, float time)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            Debug.LogError("tempData == null111");
            return;
        }

        AudioSource audioSource = GetAudioSourceByType(tempData.SourceType);
        if (audioSource.clip == null)
        {
            Debug.LogError("audioSource.clip");
            return;
        }

        // The tween reads and writes the source's volume through the lambdas, so a later volume
        // change during the tween is overwritten on each update.
        DOTween.To(() => audioSource.volume, x => audioSource.volume = x, value, time);
    }

    public void TweenAudioVolumeByName(string _name, float start, float value, float time)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            return;
        }

        AudioSource audioSource = GetAudioSourceByType(tempData.SourceType);
        if (audioSource.clip == null)
        {
            return;
        }

        // Sets the starting volume at once, so the tween runs from start to value instead of from
        // the current volume.
        audioSource.volume = start;
        DOTween.To(() => audioSource.volume, x => audioSource.volume = x, value, time);
    }

    /// <summary>
    /// 暴力获取资源音量（只是测试用的，别来暴力）
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    private float GetVolumeByName(string _name)
    {
        // Returns 0 for an unknown key, an empty source or another clip, so these cases read the
        // same as a muted track.
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);
        if (tempData == null)
        {
            return 0;
        }

        AudioSource audioSource = GetAudioSourceByType(tempData.SourceType);
        if (audioSource.clip == null)
        {
            return 0;
        }

        if (audioSource.clip.name != tempData.AudioName)
        {
            return 0;
        }

        return audioSource.volume;
    }


    #endregion

    #region 外部Game添加

    #region UIBGM

    public void PlayUIBGM()
    {
        PlayBGM(UIBGMNameKey);
    }

    /// <summary>
    /// 设置音量 
    /// SetUIBGMVolume(0)  静音 
    /// SetUIBGMVolume(1)  满音量
    /// </summary>
    /// <param name="Value"></param>
    public void SetUIBGMVolume(float Value)
    {
        // Applies the BGM multiplier, so a Value of 1 gives 0.6 and 0.5 gives 0.3.
        SetVolumeByName(UIBGMNameKey, Value * BGMYinLiang);
    }

    public float GetUIBGMVolume()
    {
        return GetVolumeByName(UIBGMNameKey);
    }

    public void StopUIBGM()
    {
        StopBGM(UIBGMNameKey);
    }

    #region AUDIO

    /// <summary>
    /// Read on every load. The cache key does not include it, so keys already cached keep the clip
    /// from the previous folder until ReloadAudioSource clears the cache.
    /// </summary>
    private PeiYinType GetCurPeiYinType => JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();

    #endregion

    /// <summary>
    /// Registers a key whose weapon source StopAllWeaponAudio will destroy. The list is static and
    /// accepts duplicates.
    /// </summary>
    public void AddWeaponAudio(string AudioConfigKey)
    {
        if (mAllWeaponAudio == null) mAllWeaponAudio = new List<string>();
        mAllWeaponAudio.Add(AudioConfigKey);
    }

    /// <summary>
    /// One source per weapon key, created on first play and kept until StopAllWeaponAudio removes
    /// it.
    /// </summary>
    private Dictionary<string, AudioSource> tempWeaponAudio = new Dictionary<string, AudioSource>();

    private static List<string> mAllWeaponAudio = null;

    /// <summary>
    /// Only keys registered through AddWeaponAudio are stopped and destroyed. Sources for other
    /// keys stay and are reused. Destroying the component drops it from the object.
    /// </summary>
    public void StopAllWeaponAudio()
    {
        if (mAllWeaponAudio != null)
        {
            foreach (var VARIABLE in mAllWeaponAudio)
            {
                if (tempWeaponAudio.TryGetValue(VARIABLE, out AudioSource source))
                {
                    source.Stop();
                    Destroy(source);
                    tempWeaponAudio.Remove(VARIABLE);
                }
            }
        }
    }

    /// <summary>
    /// Stops registered weapon sounds, plays this one, sets the HuoDongGMNameKey BGM to a lower
    /// volume, and restores it after the clip length. For example, a _playBGMVolume of 0.3 gives
    /// 0.3 × 0.6 = 0.18, restored to 0.6.
    /// </summary>
    public void PlayWeaponUIAudioHaveBGM(string sourceNameKey, float _playAudioVolume = 1f, float _playBGMVolume = 1f)
    {
        if (StopALLAudio)
        {
            return;
        }

        StopAllWeaponAudio();

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, Temp =>
        {
            if (Temp == null)
            {
                return;
            }

            // The clip is assigned only when the source is created, so a reused source replays the
            // clip it first received.
            if (tempWeaponAudio.TryGetValue(tempData.AudioConfigKey, out AudioSource source))
            {
                source.Stop();
            }
            else
            {
                source = AudioGameObject.AddComponent<AudioSource>();
                tempWeaponAudio.Add(tempData.AudioConfigKey, source);
                source.clip = Temp;
            }

            source.volume = _playAudioVolume * YinXiaoYinLiang;
            source.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
            source.Play();

            float delayTime = source.clip.length;
            SetVolumeByName(HuoDongGMNameKey, _playBGMVolume * BGMYinLiang);
            string ResName = HuoDongGMNameKey;
            float ResVol = 1f * BGMYinLiang;

            if (CurDelayResuceBGM != null)
            {
                StopCoroutine(CurDelayResuceBGM);
            }

            CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(delayTime, ResVol, ResName));
        });
    }


    public void PlayWeaponUIAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1f)
    {
        // Runs before the StopALLAudio check, so weapon sounds are cleared even when all audio is
        // off.
        StopAllWeaponAudio();

        if (StopALLAudio)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            if (tempWeaponAudio.TryGetValue(tempData.AudioConfigKey, out AudioSource source))
            {
                source.Stop();
            }
            else
            {
                source = AudioGameObject.AddComponent<AudioSource>();
                tempWeaponAudio.Add(tempData.AudioConfigKey, source);
                source.clip = Temp;
            }

            source.volume = _playAudioVolume * YinXiaoYinLiang;
            source.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
            source.Play();

            float delayTime = source.clip.length;
            // Mutes the last requested BGM. The restore volume is derived from _playAudioVolume,
            // so 0.8 restores to 0.8 × 0.6 = 0.48.
            SetVolumeByName(CurBgm, 0);
            string ResName = CurBgm;
            float ResVol = _playAudioVolume * BGMYinLiang;

            if (CurDelayResuceBGM != null)
            {
                StopCoroutine(CurDelayResuceBGM);
            }

            CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(delayTime, ResVol, ResName));
        });
    }

    #endregion

    /// <summary>
    /// Stops the current BGM key and starts the new one. Both go through async clip loads, so their
    /// callbacks may complete in either order.
    /// </summary>
    public void QieHuanBGM(string sourceBGMName, float volume = 1.0f, bool isloop = true)
    {
        StopAudio(GetCurPlayingBgmName());
        PlayBGM(sourceBGMName, volume, false, isloop);
    }

    /// <summary>
    /// Same as QieHuanBGM with the UI BGM key at default volume.
    /// </summary>
    public void HuiFuUIBGM()
    {
        StopAudio(GetCurPlayingBgmName());
        PlayUIBGM();
    }

    /// <summary>
    /// Same lookup as StopAudio, but done directly without loading the clip, so an uncached key can
    /// still be stopped.
    /// </summary>
    public void StopYuYin(string sourceNameKey)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        AudioSource source = GetAudioSourceByType(tempData.SourceType);
        if (source.clip == null)
        {
            if (tempSource.ContainsKey(tempData.AudioConfigKey))
            {
                source = tempSource[tempData.AudioConfigKey];
                if (source.loop)
                {
                    source.loop = false;
                }

                source.Stop();
            }
        }
        else if (source.clip.name != tempData.AudioName)
        {
            if (tempSource.ContainsKey(tempData.AudioConfigKey))
            {
                source = tempSource[tempData.AudioConfigKey];
                if (source.loop)
                {
                    source.loop = false;
                }

                source.Stop();
            }
        }
        else if (source.isPlaying)
        {
            if (source.loop)
            {
                source.loop = false;
            }

            source.Stop();
        }
    }

    /// <summary>
    /// Voice lines use the PeiYin multiplier and mixer group. When the typed source is busy and the
    /// key has no extra source, a new source is always added instead of reusing an idle one.
    /// </summary>
    public void PlayYuYin(string sourceNameKey, float volume)
    {
        if (StopALLAudio)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);
        if (tempData == null) return;
        GetAudioClipByName(tempData.AudioConfigKey, (Temp) =>
        {
            if (Temp == null)
            {
                return;
            }

            AudioSource source = GetAudioSourceByType(tempData.SourceType);
            if (source.isPlaying)
            {
                if (tempSource.TryGetValue(tempData.AudioConfigKey, out source))
                {
                    if (source.isPlaying)
                    {
                        source.Stop();
                    }
                }
                else
                {
                    source = AudioGameObject.AddComponent<AudioSource>();
                    tempSource.Add(tempData.AudioConfigKey, source);
                }
            }

            source.clip = Temp;
            volume *= PeiYinYinLiang;
            source.volume = volume;
            source.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetPeiYinGroup();
            source.loop = false;
            source.Play();
        });
    }

    /// <summary>
    /// Returns the first extra source that is not playing, in dictionary order, or null when all
    /// are busy or there are none.
    /// </summary>
    private AudioSource GetTempXianZhiAudioSource()
    {
        foreach (var VARIABLE in tempSource)
        {
            if (!VARIABLE.Value.isPlaying)
            {
                return VARIABLE.Value;
            }
        }

        return null;
    }

    #endregion
}
