/*
 * Plays, pauses, stops and fades the game's music, sound effects and voice lines, using one Unity
 * AudioSource per configured audio key. Each public call looks up the name's resolved config row
 * in JinxAudioConfigService and awaits the matching AudioData, which creates the source and
 * finishes loading its clip. It then sets loop, volume and the mixer group from AudioMixerManager
 * before playing. IniteAudioSources or ReloadAudioSource must run first, because every lookup
 * reads audioClipList. Methods that play an effect over music mute or duck the current BGM, then
 * start one coroutine that restores it after the effect's clip length.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

public class AudioManager : MonoSingleton<AudioManager>, AudioService
{
    /// <音效音量>
    private const float YinXiaoYinLiang = 1f;
    /// <配音音量>
    private const float PeiYinYinLiang = 1f;
    /// <summary>
    /// Every BGM volume is scaled by this factor, so PlayBGM with volume 0.5 sets the source to
    /// 0.3, and the default of 1 gives 0.6.
    /// </summary>
    private const float BGMYinLiang = 0.6f;
    private static string UIBGMNameKey
    {
        get
        {
            return "BGM_UIJinx";
        }
    }
    private static string HuoDongGMNameKey
    {
        get
        {
            return "BGM_e50";
        }
    }

    #region 不修改

    /// <summary>
    /// Global mute flag held by JinxAudioService. The play methods return early when it is set,
    /// while the stop, pause, fade and volume methods ignore it.
    /// </summary>
    private static bool StopALLAudio
    {
        get
        {
            return JinxAudioService.StopALLAudio;
        }
    }
    //暂停  只有在Audio里面
    private static bool StopBgm
    {
        get
        {
            return JinxAudioService.StopBgm;
        }
    }
    /// <summary>
    /// 音源路径
    /// </summary>
    private const string LuJinTitle = "Sounds/";

    /// <summary>
    /// Name of the last BGM requested through PlayBGM, shared statically. StopCurBGM, QieHuanBGM,
    /// HuiFuUIBGM and the weapon-effect methods use it to find the music to stop or duck.
    /// </summary>
    private static string CurBgm;
    //记录当前播放的bgm信息
    private Dictionary<string,AudioData> audioClipList;

    private bool isInite = false;

    GameObject AudioGameObject;

    /// <summary>
    /// The only pending BGM-restore coroutine. Starting a new one stops the previous one, so an
    /// earlier muted or ducked BGM is restored only if the newest call targets the same track.
    /// </summary>
    private Coroutine CurDelayResuceBGM;

    /// <summary>
    /// Config names registered by AddWeaponAudio. Being a set, a name registered twice keeps one
    /// entry; the field stays null until the first registration.
    /// </summary>
    private HashSet<string> mAllWeaponAudio;

    private PeiYinType GetCurPeiYinType
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();
        }
    }


    protected override void OnInitService()
    {

    }

    /// <summary>
    /// Guarded by isInite so that the child "Source List" object, which hosts every AudioSource, is
    /// created once. Later reloads must call ReloadAudioSource directly.
    /// </summary>
    public void IniteAudioSources()
    {
        if (isInite == true)    
        {
            return;
        }

        AudioGameObject = new GameObject("Source List");
        AudioGameObject.transform.parent = this.transform;


        ReloadAudioSource();


        isInite = true;
    }

    /// <summary>
    /// Stops and destroys every AudioSource created so far, then builds a fresh AudioData for each
    /// key of the current-voice dictionary, and each one starts loading its clip at once. Call it
    /// after JinxAudioConfigService.RestCurPeiYinTypeDic so the new voice type's paths are used.
    /// </summary>
    public void ReloadAudioSource()
    {
        if (audioClipList != null)
        {
            foreach (var oldData in audioClipList.Values)
            {
                var oldSource = oldData.GetAudioSource();
                // Sources are created lazily, so entries that were never played have none and are
                // skipped.
                if (oldSource)
                {
                    oldSource.Stop();
                    UnityEngine.Object.Destroy(oldSource);
                }
            }
        }

        audioClipList = new Dictionary<string, AudioData>();


        var CurAudioDic = JinxAudioConfigService.ShareSingleTon.GetCurAudioNameConfigeData();

        AudioData NewAudioData;

        foreach (var KVData in CurAudioDic)
        {
            NewAudioData = new AudioData("Assets/Src/Sounds/" + KVData.Value.AudioPath);
            audioClipList.TryAdd(KVData.Key, NewAudioData);
        }

    }

    /// <summary>
    /// 播放一个音效（音源播放一次对应的列表），
    /// 音源需要从资源包中加载
    /// </summary>
    /// <param name="source">音源配置路径</param>
    /// <param name="volume">音源音量</param>
    public async void PlaytAudio(string sourceName, float volume,bool replayOnPlaying = false)
    {//暂停需要禁用音源，

        // Besides the global mute, this variant stays silent while the player is paused outside
        // the result screen. PlaytAudioWithOutPause is the same without that pause check.
        if (StopALLAudio == true)
        {
            return;
        }

        if(Player.sharedPlayer() != null && Player.sharedPlayer().isPause == true && Player.sharedPlayer().isInResult == false)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceName);

        if (tempData == null)
        {
            return;
        }

        // The await lets the clip finish loading on first use, so the settings below are applied
        // only after that. Calls for different keys can therefore start in a different order than
        // they were made.
        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);
        
        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }


        volume = volume * YinXiaoYinLiang;

        CurSource.loop = false;
        CurSource.volume = volume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.Play();

    }

    /// <summary>
    /// 播放bgm
    /// </summary>
    /// <param name="sourceBGMName"></param>
    /// <param name="volume"></param>
    public async void PlayBGM(string sourceBGMName, float volume = 1, bool canAdd = true,bool isloop = true,float speed =1f)
    {

        // Recorded before the mute checks, so GetCurPlayingBgmName reports the requested track
        // even when nothing was played.
        CurBgm = sourceBGMName;

        if(StopALLAudio == true  || StopBgm == true)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);

        // Only rows typed as BGM are accepted here and in PauseBGM, ContinuedBGM and StopBGM;
        // other keys are ignored without a message.
        if (tempData == null || tempData.SourceType != AudioSourceType.BGM)
        {
            return;
        }

        // Starting this BGM does not stop a different one that is already playing. QieHuanBGM and
        // HuiFuUIBGM stop the current track first.
        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);
        
        CurSource.loop = isloop;
        // Pitch carries the speed, so a speed of 1.5 both speeds up the music and raises its
        // pitch.
        CurSource.pitch = speed;
        volume = volume * BGMYinLiang;
        CurSource.volume = volume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetBgmGroup();
        CurSource.Play();
    }
    /// <summary>
    /// 暂停
    /// </summary>
    /// <param name="sourceBGMName"></param>
    public async void PauseBGM(string sourceBGMName, bool canRemove = true)
    {

        if (string.IsNullOrEmpty(sourceBGMName) == true)
        {
            return;
        }
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);

        if (tempData == null || tempData.SourceType != AudioSourceType.BGM)
        {
            return;
        }
        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);
        // Only a playing source is paused. ContinuedBGM later resumes it from that position with
        // UnPause.
        if (CurSource.isPlaying == true)
        {
            CurSource.Pause();
        }
    }

    /// <summary>
    /// 继续播放
    /// </summary>
    /// <param name="sourceBGMName"></param>
    public async void ContinuedBGM(string sourceBGMName)
    {
        if (string.IsNullOrEmpty(sourceBGMName) == false)
        {
            var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);

            if (tempData != null && tempData.SourceType == AudioSourceType.BGM)
            {
                var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);
                CurSource.UnPause();
            }
        }
    }

    public async void StopBGM(string sourceBGMName)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceBGMName);
        if (tempData != null && tempData.SourceType == AudioSourceType.BGM)
        {
            var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);
            CurSource.Stop();
        }   
    }
    /// <summary>
    /// 停掉非UI的
    /// </summary>
    public void StopCurBGM()
    {
        // Uses the name PlayBGM recorded last, which may not be audible if that call was muted.
        StopBGM(GetCurPlayingBgmName());
    }
    /// <summary>
    /// 停掉一个音效
    /// </summary>
    public async void StopAudio(string sourceNameKey)
    {
        // Unlike StopBGM, this accepts any source type, which is why QieHuanBGM and HuiFuUIBGM
        // stop the current BGM through it.
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource != null)
        {
            CurSource.loop = false;
            CurSource.Stop();
        }

    }
    //用于渐变过渡音量用
    public async void SetVolumeByName(string _name, float value)
    {

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        // After the await, a null clip means the load finished without an asset.
        if (CurSource == null || CurSource.clip == null)
        {
            return;
        }

        // Writes the value directly with no BGM or effect factor, so callers pass volumes that are
        // already scaled, as SetUIBGMVolume does.
        CurSource.volume = value;
    }

    public string GetCurPlayingBgmName()
    {
        return CurBgm;
    }


    public async void PlayLoopAudio(string sourceNameKey, float volume)
    {

        if (StopALLAudio == true)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }

        // The sound keeps looping until StopAudio stops it or a non-looping play of the same key
        // resets loop.
        CurSource.loop = true;

        volume = volume * YinXiaoYinLiang;

        CurSource.volume = volume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.Play();
    }

    public async void PlayYinXiao(string sourceNameKey, float volume)
    {


        if (StopALLAudio == true)
        {
            return;
        }


        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        // There is no pause check and no explicit Stop here; AudioSource.Play restarts a source
        // that is already playing.
        CurSource.loop = false;

        volume = volume * YinXiaoYinLiang;

        CurSource.volume = volume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.Play();
    }

    /// <summary>
    /// 暂停音源里的所有bgm
    /// </summary>
    public void StopAllBGM()
    {

        // Pauses every AudioSource created so far, whatever its type, effects and voice included.
        // Entries whose source was never created return null and are skipped by the
        // null-conditional call.
        foreach (AudioData audioData in audioClipList.Values)
        {
            audioData.GetAudioSource()?.Pause();
        }
    }

    public void SetUIBGMVolume(float Value)
    {
        // Scales by the BGM factor, so 1 becomes 0.6. GetUIBGMVolume returns that scaled source
        // volume, not the value passed here.
        SetVolumeByName(UIBGMNameKey, Value * BGMYinLiang);
    }



    public void ReStartAllBGM()
    {
        // Outside fever mode the music plays at half volume with a looping heartbeat when blood is
        // 1 or less, and otherwise at full volume. PlayBGM turns 0.5 into a source volume of 0.3.
        if (Player.sharedPlayer().isFever == false)
        {
            if (Player.sharedPlayer().ingamedatamanager.getBlood() <= 1)
            {
                PlayBGM("BGM_Jinx", 0.5f, false);
                PlayLoopAudio("SFX_Heartbeat",0.5f);
                return;
            }
            PlayBGM("BGM_Jinx", 1f, false);
        }
        else
        {
            int temp = Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes();
            // The fever entry count modulo 5 picks the track, so a seventh entry plays
            // BGM_JinXFeever2. Fever tracks play once, without looping.
            temp = temp % 5;
            PlayBGM("BGM_JinXFeever" + temp.ToString(), 1f, false, false);
        }
    }

    /// <summary>
    /// 停掉UI界面的
    /// </summary>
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
    /// Plays an effect, silences the BGM named by YuanLaiSourceName (the UI BGM by default) and
    /// restores it to _Volume times the BGM factor after the effect's clip length. Example: a 2.5
    /// second clip with _Volume 1 mutes the music, then sets it to 0.6 after 2.5 seconds.
    /// </summary>
    public async void PlayAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1, string YuanLaiSourceName = "BGM_UIJinx", float _Volume = 1)
    {

        if (StopALLAudio == true)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }

        _playAudioVolume = _playAudioVolume * YinXiaoYinLiang;

        CurSource.volume = _playAudioVolume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.Play();
        // Read after the await, when the clip has loaded; the restore is timed to this length.
        float curtime = CurSource.clip.length;
        SetVolumeByName(YuanLaiSourceName, 0);
        string tempName = YuanLaiSourceName;
        float temp = _Volume * BGMYinLiang;

        if (CurDelayResuceBGM != null)
        {
            StopCoroutine(CurDelayResuceBGM);
        }

        CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(curtime, temp, tempName));
    }
    public void StopAllWeaponAudio()
    {
        // Stops every registered weapon sound through StopAudio, and does nothing before the first
        // AddWeaponAudio.
        if (mAllWeaponAudio != null)
        {
            foreach (var item in mAllWeaponAudio)
            {
                StopAudio(item);
            }
        }
    }

    /// <summary>
    /// Same as PlaytAudio without the player-pause check, so it also plays while the game is
    /// paused.
    /// </summary>
    public async void PlaytAudioWithOutPause(string sourceNameKey, float volume)
    {

        if (StopALLAudio == true)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }

        volume = volume * YinXiaoYinLiang;

        CurSource.volume = volume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.loop = false;
        CurSource.Play();


    }

    public void AddWeaponAudio(string audioName)
    {
        if (mAllWeaponAudio == null)
        {
            mAllWeaponAudio = new HashSet<string>();
        }

        mAllWeaponAudio.Add(audioName);
    }

    /// <summary>
    /// Synchronous lookup. It returns false for a key whose source was not created by an earlier
    /// play, as well as for unknown keys and failed loads.
    /// </summary>
    public bool GetIsPlaying(string sourceName)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceName);

        if (tempData == null)
            return false;

        var CurSource = GetAudioSourceByName(tempData.AudioConfigKey);


        if (CurSource == null || CurSource.clip == null)
        {
            return false;
        }

        return CurSource.isPlaying;
    }

    public void QieHuanBGM(string sourceBGMName, float volume = 1, bool isloop = true)
    {
        // Stops the track recorded in CurBgm before playing the new one, because PlayBGM alone
        // leaves other BGM sources running.
        StopAudio(GetCurPlayingBgmName());
        PlayBGM(sourceBGMName, volume, false, isloop);
    }

    public void HuiFuUIBGM()
    {
        StopAudio(GetCurPlayingBgmName());
        PlayUIBGM();
    }

    /// <summary>
    /// Stops registered weapon sounds, plays this effect, ducks the current BGM to _playBGMVolume
    /// times 0.6, and restores it to 0.6 after the clip length. Example: _playBGMVolume 0.3 lowers
    /// the music to 0.18 for the clip, then sets it back to 0.6 whatever its earlier volume was.
    /// </summary>
    public async void PlayWeaponUIAudioHaveBGM(string sourceNameKey, float _playAudioVolume = 1, float _playBGMVolume = 1)
    {

        if (StopALLAudio == true)
        {
            return;
        }
        // This comes after the mute check, so with all audio muted the weapon sounds are left as
        // they are. PlayWeaponUIAudioDelayResuceBGM stops them before its check.
        StopAllWeaponAudio();
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }

        _playAudioVolume = _playAudioVolume * YinXiaoYinLiang;

        CurSource.volume = _playAudioVolume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.Play();
        float curtime = CurSource.clip.length;
        SetVolumeByName(CurBgm, _playBGMVolume * BGMYinLiang);
        string tempName = CurBgm;
        float temp = BGMYinLiang;

        if (CurDelayResuceBGM != null)
        {
            StopCoroutine(CurDelayResuceBGM);
        }

        CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(curtime, temp, tempName));
    }

    /// <summary>
    /// Mutes the current BGM during the effect and afterwards sets it to the effect volume times
    /// 0.6, so _playAudioVolume 0.5 restores the music at 0.3. With 0, DelayResuceBGM skips the
    /// restore and the music stays silent.
    /// </summary>
    public async void PlayWeaponUIAudioDelayResuceBGM(string sourceNameKey, float _playAudioVolume = 1)
    {
        StopAllWeaponAudio();
        if (StopALLAudio == true)
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }


        _playAudioVolume = _playAudioVolume * YinXiaoYinLiang;

        CurSource.volume = _playAudioVolume;
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetSoundGroup();
        CurSource.Play();
        float curtime = CurSource.clip.length;
        SetVolumeByName(CurBgm, 0);
        string tempName = CurBgm;
        float temp = _playAudioVolume * BGMYinLiang;

        if (CurDelayResuceBGM != null)
        {
            StopCoroutine(CurDelayResuceBGM);
        }

        CurDelayResuceBGM = StartCoroutine(DelayResuceBGM(curtime, temp, tempName));


    }
    public bool IsDefinitionAudioSource(string ConfigKey)
    {
        // Checks the config key against the loaded dictionary; the out value is discarded.
        return ConfigKey != null && audioClipList != null &&  audioClipList.TryGetValue(ConfigKey,out AudioData aa) ;
    }


    public async void StopYuYin(string sourceNameKey)
    {

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        // A null clip means the load returned no asset, so there is nothing to stop.
        if (CurSource.clip == null)
        {
            return;
        }

        if (CurSource.isPlaying)
        {
            CurSource.loop = false;
            CurSource.Stop();
        }
    }

    public async void PlayYuYin(string sourceNameKey, float volume)
    {

        if (StopALLAudio == true )
        {
            return;
        }

        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(sourceNameKey);

        if (tempData == null)
        {
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource.isPlaying)
        {
            CurSource.Stop();
        }

        volume = volume * PeiYinYinLiang;

        CurSource.volume = volume;
        // Voice lines go to the PeiYin mixer group, whose level MutePeiYinVolume and
        // SetPeiYinVolume control.
        CurSource.outputAudioMixerGroup = AudioMixerManager.ShareSingleTon.GetPeiYinGroup();
        CurSource.loop = false;
        CurSource.Play();
    }

    /// <summary>
    /// 用来过渡音量
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="value"></param>
    /// <param name="time"></param>
    public async void TweenAudioVolumeByName(string _name, float value, float time)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);

        if (tempData == null)
        {
            Debug.LogError("tempData == null111");
            return;
        }

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        // Fades only a source that is already playing. DOTween moves its volume from the current
        // level to value over time seconds, and earlier tweens on the same source are not killed.
        if (CurSource == null || CurSource.clip == null || !CurSource.isPlaying)
        {

            return;
        }

        DOTween.To(
                   () => CurSource.volume,
                    x => CurSource.volume = x,
                    value,
                    time);
    
    }

    public async void TweenAudioVolumeByName(string _name, float start, float value, float time)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);

        if (tempData == null)
            return;

        var CurSource = await GetAudioSourceByNameAsync(tempData.AudioConfigKey);

        if (CurSource == null || CurSource.clip == null ||  !CurSource.isPlaying)
        {
            return;
        }

        // Jumps to start before the fade. For example, start 0, value 0.6 and time 2 fade in from
        // silence over two seconds.
        CurSource.volume = start;

        DOTween.To(
                   () => CurSource.volume,
                    x => CurSource.volume = x,
                    value,
                    time);
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so a Time.timeScale of 0 holds the restore until
    /// time resumes.
    /// </summary>
    private IEnumerator DelayResuceBGM(float time, float PResuceBGMVolume, string ResuceBGMsourceName)
    {
        yield return new WaitForSeconds(time);
        // An empty name or a zero target skips the restore, leaving the BGM at whatever volume it
        // has.
        if (ResuceBGMsourceName != "" && PResuceBGMVolume != 0)
        {
            SetVolumeByName(ResuceBGMsourceName, PResuceBGMVolume);
        }
    }

    /// <summary>
    /// Returns 0 for unknown keys, uncreated sources, failed loads, and a loaded clip whose name
    /// differs from the config's AudioName. Otherwise it returns the raw source volume.
    /// </summary>
    private float GetVolumeByName(string _name)
    {
        var tempData = JinxAudioConfigService.ShareSingleTon.GetAudioConfigDataByKey(_name);

        if (tempData == null)
        {
            return 0;
        }
            

        var CurSource = GetAudioSourceByName(tempData.AudioConfigKey);


        if (CurSource == null || CurSource.clip == null)
        {
            return 0;
        }

        if (CurSource.clip.name != tempData.AudioName)
        {
            return 0;
        }

        return CurSource.volume;
    }

    #endregion


    #region 异步加载

    /// <summary>
    /// Looks up by config key, and empty or unknown keys give null. Awaiting the AudioData creates
    /// the source on first use and waits for its clip.
    /// </summary>
    async Task<AudioSource> GetAudioSourceByNameAsync(string sourceNameKey)
    {
        if (string.IsNullOrEmpty(sourceNameKey))
            return null;

        if (audioClipList.TryGetValue(sourceNameKey, out var audioData))
        {
            return await audioData.GetAudioSourceAsync();
        }

        
        return null;


    }

    /// <summary>
    /// Synchronous twin that never creates a source or waits for loading, so it returns null for a
    /// key not yet played.
    /// </summary>
    AudioSource GetAudioSourceByName(string sourceNameKey)
    {

        if (string.IsNullOrEmpty(sourceNameKey))
            return null;


        if (audioClipList.TryGetValue(sourceNameKey, out var audioData))
        {
            return audioData.GetAudioSource();
        }

        return null;


    }

// ---------- 内部类 ----------
    class AudioData
    {
        private OperationHandle<AudioClip> _handle;
        private AudioSource _source;
        private string LuJing;

        /// <summary>
        /// Starts loading the clip as soon as the entry is built, so ReloadAudioSource begins
        /// loading every configured clip at once.
        /// </summary>
        public AudioData(string LuJing)
        {
            this.LuJing = LuJing;
            _handle = ResourceManager.LoadAssetAsync<AudioClip>(LuJing);
        }

        /// <summary>
        /// 异步获取 AudioSource
        /// </summary>
        public async Task<AudioSource> GetAudioSourceAsync()
        {
            // Unity's bool check also treats a destroyed component as missing. The source is added
            // to the shared "Source List" object, which IniteAudioSources must have created.
            if (!_source)
            {
                _source = AudioManager.ShareSingleTon.AudioGameObject.AddComponent<AudioSource>();
            }

            if (_source.clip == null)
            {
                // The local copy lets a second caller that began waiting before the first one
                // finished keep its handle after the field is cleared below.
                var handle = _handle;
                await handle.Task;
                _source.clip = handle.AssetObject;
                if (handle.AssetObject == null)
                {Debug.LogWarning("加载音效失败===" + LuJing);}
                // Once the clip is assigned, later calls find it set and return without waiting.
                _handle = null;
            }

            return _source;
        }

        /// <summary>
        /// 同步获取 AudioSource
        /// </summary>
        public AudioSource GetAudioSource()
        {
            // Returns null until GetAudioSourceAsync has run once for this entry.
            return _source;
        }
    }


    #endregion
}
