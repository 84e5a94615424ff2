/*
 * Plays a list of audio keys through the audio service when the object wakes or is enabled, in the
 * mode set by CurPlayType. Nothing plays until the shared static flag has been turned on through
 * SetCanPlayAudio.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;


[System.Serializable]
public class AudioMianBanConfigData
{
    public string AuidoKey;
    public float YinLiang;
}

public class AudioPlayTool : MonoBehaviour
{
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    [HideInInspector]
    [SerializeField]
    private List<AudioMianBanConfigData> AudioConfigData;

    [HideInInspector]
    [SerializeField]
    private PlayType CurPlayType;

    [CustomLabel("是否只在开始时播放一次", 0f)]
    [SerializeField]
    private bool WakeUp;

    /// <summary>
    /// Shared by every instance and false by default, so no instance plays anything until
    /// SetCanPlayAudio(true) is called.
    /// </summary>
    private static bool s_CanPlayAudio = false;
    public static void SetCanPlayAudio(bool canPlay)
    {
        s_CanPlayAudio = canPlay;
    }

    /// <summary>
    /// With WakeUp false the list plays again on every enable, including the first enable after
    /// Awake.
    /// </summary>
    private void OnEnable()
    {
        if (!WakeUp)
        {
            DoPlay();
        }
    }

    /// <summary>
    /// Awake runs once per object, so with WakeUp true the list plays only that one time.
    /// </summary>
    private void Awake()
    {
        if (WakeUp)
        {
            DoPlay();
        }
    }

    private void DoPlay()
    {
        if (!s_CanPlayAudio || mAudioService == null)
        {
            return;
        }

        if (AudioConfigData != null)
        {
            for (int i = 0; i < AudioConfigData.Count; i++)
            {
                AudioMianBanConfigData audioData = AudioConfigData[i];
                if (audioData != null)
                {
                    // PlayType values other than these three play nothing.
                    switch (CurPlayType)
                    {
                        case PlayType.Onece:
                            mAudioService.PlayYinXiao(audioData.AuidoKey, audioData.YinLiang);
                            break;
                        case PlayType.Loop:
                            mAudioService.PlayLoopAudio(audioData.AuidoKey, audioData.YinLiang);
                            break;
                        case PlayType.PlayResuceBGM:
                            {
                                mAudioService.PlayAudioDelayResuceBGM(audioData.AuidoKey, audioData.YinLiang);
                                break;
                            }
                    }
                }
            }
        }
    }
}
