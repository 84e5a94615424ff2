/*
 * Switches the visuals of the GuanZi model: one of three tier bodies chosen by JianZhuPinJie, a
 * rainbow or normal look, and a level-up effect with sound that is handed to
 * GongChangGuanZiLevelUpViewModel.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangGuanZiModelView : ViewBase
{
    [SerializeField] private GameObject _GobjZhuTi_Lv_01;

    [SerializeField] private GameObject _GobjZhuTi_Zi_02;

    [SerializeField] private GameObject _GobjZhuTi_Cheng_03;

    [SerializeField] private GameObject _GobjZhuTi_RainBowParent;

    [SerializeField] private GameObject _GobjZhuTi_RainBow;

    [SerializeField] private GameObject _GobjZhuTi_Normal;

    [SerializeField] private GongChangGuanZiLevelUpViewModel _ShengJiPartical;

    public void SetGuanZiPinJie(JianZhuPinJie PinJie)
    {
        // Each tier object is active only when it matches PinJie; any value other than LV, Zi or
        // Cheng hides all three.
        _GobjZhuTi_Lv_01.SetActiveEx(PinJie == JianZhuPinJie.LV);
        _GobjZhuTi_Zi_02.SetActiveEx(PinJie == JianZhuPinJie.Zi);
        _GobjZhuTi_Cheng_03.SetActiveEx(PinJie == JianZhuPinJie.Cheng);

    }

    public void ShowGuanZiRainBowState(bool isRainBow)
    {
        // Rainbow and normal are exclusive: the parent and the rainbow object share the flag, and
        // the normal object takes its inverse.
        _GobjZhuTi_RainBowParent.SetActive(isRainBow);
        _GobjZhuTi_RainBow.SetActive(isRainBow);
        _GobjZhuTi_Normal.SetActive(!isRainBow);
    }

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public void ShowShengjiPartical(JianZhuPinJie PinJie)
    {
        // The effect is set to the tier before ShowView, so it appears with that tier's look.
        _ShengJiPartical.SetGuanZiParticalState(PinJie);
        mAudioService.PlaytAudio("SFX_GongChangSJ");
        _ShengJiPartical.ShowView();
    }

    public void HideShengjiPartical()
    {
        _ShengJiPartical.HideView();
    }
}
