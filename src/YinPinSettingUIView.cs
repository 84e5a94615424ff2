/*
 * Displays three volume settings (background music, sound and voice), each as a slider with a
 * label. Each method moves one slider to the given ratio and labels it with the ratio scaled to a
 * whole number out of ten.
 */
using System;
using BrireRel;
using UnityEngine;

public class YinPinSettingUIView : ViewBase
{
        [SerializeField] private UILabel labBgmVolumeLevel;
        [SerializeField] private UILabel labSoundVolumeLevel;
        [SerializeField] private UILabel labPeiYinVolumeLevel;
        
        [SerializeField] private UISlider sliBgmVolumeLevel;
        [SerializeField] private UISlider sliSoundVolumeLevel;
        [SerializeField] private UISlider sliPeiYinVolumeLevel;
        public void OnChangeBgmVolume(float ratio)
        {
                sliBgmVolumeLevel.SetValueEx(ratio);
                // Convert.ToInt32 rounds halves to even: a ratio of 0.25 becomes 2.5 and shows 2,
                // while 0.75 becomes 7.5 and shows 8.
                labBgmVolumeLevel.SetTextEx(Convert.ToInt32(ratio*10));
        }
        public void OnChangeSoundVolume(float ratio)
        {
                sliSoundVolumeLevel.SetValueEx(ratio);
                labSoundVolumeLevel.SetTextEx(Convert.ToInt32(ratio*10));
        }
        public void OnChangePeiYinVolume(float ratio)
        {
                sliPeiYinVolumeLevel.SetValueEx(ratio);
                labPeiYinVolumeLevel.SetTextEx(Convert.ToInt32(ratio*10));
        }
}
