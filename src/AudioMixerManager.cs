/*
 * Sets and mutes the levels of four mixer groups (master, BGM, sound effects and voice) on the
 * master AudioMixer taken from ObjectHolder. It also hands out those groups so AudioManager can
 * route each AudioSource. Each setter converts a 0..1 ratio to decibels with GetDBFromRatio and
 * writes it to the group's exposed parameter. Each mute method writes 0, or the user's saved ratio
 * when unmuting. ShareSingleTon finds or creates a persistent host object on first use.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// 音频调度工具
/// </summary>
public class AudioMixerManager : MonoBehaviour
{

    private AudioMixer masterMixer
    {
        get
        {
            return ObjectHolder.Holder.MasterMixer;
        }
    }

    private const string MasterGroupPath = "Master";
    private const string MasterVolumePropertyName = "vMaster";

    private const string BgmGroupPath = "Master/Bgm";
    private const string BgmVolumePropertyName = "vBgm";

    private const string SoundGroupPath = "Master/Sound";

    private const string SoundVolumePropertyName = "vSound";

    private const string PeiYinGroupPath = "Master/PeiYin";

    private const string PeiYinVolumePropertyName = "vPeiYin";

    private static GameObject gobj;

    private static AudioMixerManager mShareSingLeTon;
    private static bool ApplicationIsQuitting = false;
    private static bool isGolbal = true;
    /// <summary>
    /// Reuses a scene object named AudioMixerManager if one exists, otherwise creates it. It keeps
    /// the object across scene loads in play mode and adds the component if missing. After
    /// OnApplicationQuit it returns null rather than recreating the object.
    /// </summary>
    public static AudioMixerManager ShareSingleTon
    {
        get
        {
            if (gobj == null)
            {
                string objName = "AudioMixerManager";
                if (ApplicationIsQuitting)
                {
                    Debug.LogWarning("[Singleton] " + objName +
                        " already destroyed on application quit. Won't create again - returning null.");
                    return null;
                }

                gobj = GameObject.Find(objName);

                if (gobj == null)
                {
                    gobj = new GameObject(objName);
                }
                if (isGolbal && Application.isPlaying)
                {
                    DontDestroyOnLoad(gobj);
                }
            }

            if (mShareSingLeTon == null)
            {
                mShareSingLeTon = gobj.GetComponent<AudioMixerManager>();
                if (mShareSingLeTon == null)
                {
                    mShareSingLeTon = gobj.AddComponent<AudioMixerManager>();
                }
            }
            return mShareSingLeTon;
        }
    }

    #region 单例模式



    private void OnApplicationQuit()
    {
        ApplicationIsQuitting = true;

    }



    #endregion

    /// <summary>
    /// Unmutes every group, which restores the saved BGM, effect and voice ratios and sets master
    /// to full.
    /// </summary>
    public void InitAudioMixerManager()
    {
        MuteMasterVolume(false);
        MuteBgmVolume(false);
        MuteSoundVolume(false);
        MutePeiYinVolume(false);
    }

    #region 设置主音量

    /// <summary>
    /// 调整主音量
    /// </summary>
    /// <param name="ratio"></param>
    public void SetMasterVolume(float ratio)
    {
        masterMixer.SetFloat(MasterVolumePropertyName, GetDBFromRatio(ratio));
    }
    /// <summary>
    /// 静音主音量
    /// </summary>
    /// <param name="ratio"></param>
    public void MuteMasterVolume(bool isMute)
    {
        // Unmuting sets master to ratio 1, which is 0 dB, rather than a saved value.
        SetMasterVolume(isMute ? 0 : 1);
    }
    /// <summary>
    /// 获取主音量组
    /// </summary>
    public AudioMixerGroup GetMasterGroup()
    {
        // Takes the first group whose path matches; the BGM, sound and voice getters do the same.
        return masterMixer.FindMatchingGroups(MasterGroupPath)[0];
    }
    #endregion

    #region 设置BGM音量

    /// <summary>
    /// 调整背景音乐音量
    /// </summary>
    /// <param name="ratio"></param>
    public void SetBgmVolume(float ratio)
    {
        masterMixer.SetFloat(BgmVolumePropertyName, GetDBFromRatio(ratio));
    }
    /// <summary>
    /// 静音背景音乐音量
    /// </summary>
    /// <param name="ratio"></param>
    public void MuteBgmVolume(bool mute)
    {
        // Unmuting reads the user's saved BGM ratio, so muting and then unmuting brings back the
        // earlier level.
        SetBgmVolume(mute ? 0 : JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetBgmRatioValue());
    }
    /// <summary>
    /// 获取背景音乐的音量组（用于设置音源）
    /// </summary>
    public AudioMixerGroup GetBgmGroup()
    {
        return masterMixer.FindMatchingGroups(BgmGroupPath)[0];
    }
    #endregion

    #region 设置音效

    /// <summary>
    /// 调整所有音效组音量
    /// </summary>
    /// <param name="ratio"></param>
    public void SetSoundVolume(float ratio)
    {
        masterMixer.SetFloat(SoundVolumePropertyName, GetDBFromRatio(ratio));
    }
    /// <summary>
    /// 静音所有音效组音量
    /// </summary>
    /// <param name="ratio"></param>
    public void MuteSoundVolume(bool mute)
    {
        SetSoundVolume(mute ? 0 : JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetAudioEffectRatioValue());
    }
    /// <summary>
    /// 获取音效组（用于设置音源）
    /// </summary>
    public AudioMixerGroup GetSoundGroup()
    {
        return masterMixer.FindMatchingGroups(SoundGroupPath)[0];
    }
    #endregion

    #region 配音

    /// <summary>
    /// 调整配音音量
    /// </summary>
    /// <param name="ratio"></param>
    public void SetPeiYinVolume(float ratio)
    {
        masterMixer.SetFloat(PeiYinVolumePropertyName, GetDBFromRatio(ratio));
    }

    /// <summary>
    /// 静音配音音量
    /// </summary>
    /// <param name="ratio"></param>
    public void MutePeiYinVolume(bool mute)
    {
        // Unlike the BGM and effect ratios, the voice ratio comes from local game data, not from
        // the user info service.
        SetPeiYinVolume(mute ? 0 : JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetYuYinRatioValue());
    }


    public AudioMixerGroup GetPeiYinGroup()
    {
        return masterMixer.FindMatchingGroups(PeiYinGroupPath)[0];
    }

    #endregion

    #region 私有辅助方法

    /// <summary>
    /// 比值转分贝
    /// </summary>
    /// <param name="ratio"></param>
    /// <returns></returns>
    private float GetDBFromRatio(float ratio)
    {
        // Maps linearly onto a -35..0 dB range: ratio 1 gives 0 dB, 0.5 gives -17.5 dB and 0.1
        // gives -31.5 dB. A ratio of 0 or below gives -80 dB, the mixer's silence floor, and
        // ratios above 1 boost, e.g. 1.2 gives +7 dB.
        var db = -80f;

        if (ratio > 0)
        {
            db = (1 - ratio) * -35;
        }
        return db;
    }
    #endregion
}
