/*
 * Plays sound effects at set frames of an animation clip. On Awake each config entry becomes an
 * animation event on ClipName at frame ZhenIndex, and that event plays AuidoKey at volume YinLiang
 * through the audio service. On destroy every configured key is stopped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AnimationAudioMianBanConfigData
{
    public float ZhenIndex;
    public string AuidoKey;
    public float YinLiang = 1.0f;
}

[RequireComponent(typeof(AnimatorEventControl))]
public class AnimatorAudioTool : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private List<AnimationAudioMianBanConfigData> AnimationAudioConfigData;

    [HideInInspector]
    [SerializeField]
    private string ClipName;

    private AnimatorEventControl curControl;

    /// <summary>
    /// Looked up again on each use rather than cached.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private void Awake()
    {
        curControl = base.gameObject.GetComponent<AnimatorEventControl>();
        if (curControl == null)
        {
            curControl = base.gameObject.AddComponent<AnimatorEventControl>();
        }

        for (int i = 0; i < AnimationAudioConfigData.Count; i++)
        {
            // Copied into a variable declared inside the loop so each event's delegate keeps its
            // own entry rather than sharing one.
            AnimationAudioMianBanConfigData configData = AnimationAudioConfigData[i];
            curControl.IniteAnimaitonEvent(delegate
            {
                mAudioService.PlayYinXiao(configData.AuidoKey, configData.YinLiang);
            }, ClipName, configData.ZhenIndex);
        }
    }

    private void OnDestroy()
    {
        StopAudio();
    }

    public void StopAudio()
    {
        for (int i = 0; i < AnimationAudioConfigData.Count; i++)
        {
            mAudioService.StopAudio(AnimationAudioConfigData[i].AuidoKey);
        }
    }
}
