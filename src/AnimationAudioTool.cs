/*
 * Registers one animation event per configured entry on the required AnimationEventControl, each
 * playing its audio key at its volume at its frame index in the ClipName clip; StopAudio stops
 * every configured key.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画音效使用该工具，添加声音
/// </summary>
[RequireComponent(typeof(AnimationEventControl))]
public class AnimationAudioTool : MonoBehaviour
{
    [HideInInspector, SerializeField]
    private List<AnimationAudioMianBanConfigData> AnimationAudioConfigData;
    /// <summary>
    /// All entries share this one clip name.
    /// </summary>
    [HideInInspector, SerializeField]
    private String ClipName;

    /// <summary>
    /// Fetched from the factory on each access, not cached.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    AnimationEventControl curControl;
    private void Awake()
    {
        curControl = this.gameObject.GetComponent<AnimationEventControl>();
        for (int i = 0; i < AnimationAudioConfigData.Count; i++)
        {
            // Copied into locals so each lambda captures this entry's values, not the shared loop
            // index.
            string Soucre = AnimationAudioConfigData[i].AuidoKey;
            float YinLiang = AnimationAudioConfigData[i].YinLiang;
            float Zhen = AnimationAudioConfigData[i].ZhenIndex;
            curControl.IniteAnimaitonEventUseZhenAndManyTime(() => {
                mAudioService.PlayYinXiao(Soucre, YinLiang);
            }, ClipName, Zhen, false);
        }
    }

    public void StopAudio()
    {
        for (int i = 0; i < AnimationAudioConfigData.Count; i++)
        {
            mAudioService.StopAudio(AnimationAudioConfigData[i].AuidoKey);
        }
    }
}
