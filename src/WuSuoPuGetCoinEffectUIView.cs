/*
 * Plays a fly effect for each role from that role's own Transform, passing the XinPian type and an
 * audio flag to WuSuoPuFlyCoinEffect. Only the FreeStyle path accepts a completion callback, so a
 * caller that must know when an animation ends has to go through that role.
 */
using System;
using UnityEngine;
using BrireRel;

public class WuSuoPuGetCoinEffectUIView : ViewBase
{
    [SerializeField]
    private Transform flyCoinLetty;

    [SerializeField]
    private Transform flyCoinFreeStyle;

    [SerializeField]
    private Transform flyCoinWork;

    [SerializeField]
    private Transform flyCoinKuLou;

    [SerializeField]
    private Transform flyCoinLian;

    public void ShowFlyCoinLetty(WuSuoPuXinPianType type, bool canPlayAudio)
    {
        WuSuoPuFlyCoinEffect.ShowFlyCoinEffectLetty(flyCoinLetty, type, canPlayAudio);
    }

    /// <summary>
    /// onFinishDongHua is passed straight through, and when it runs is decided by
    /// ShowFlyCoinEffectFreeStyle.
    /// </summary>
    public void ShowFlyCoinFreeStyle(WuSuoPuXinPianType type, bool canPlayAudio, Action onFinishDongHua)
    {
        WuSuoPuFlyCoinEffect.ShowFlyCoinEffectFreeStyle(flyCoinFreeStyle, type, canPlayAudio, onFinishDongHua);
    }

    public void ShowFlyCoinWork(WuSuoPuXinPianType type, bool canPlayAudio)
    {
        WuSuoPuFlyCoinEffect.ShowFlyCoinEffectWork(flyCoinWork, type, canPlayAudio);
    }

    public void ShowFlyCoinKuLou(WuSuoPuXinPianType type, bool canPlayAudio)
    {
        WuSuoPuFlyCoinEffect.ShowFlyCoinEffectKuLou(flyCoinKuLou, type, canPlayAudio);
    }

    public void ShowFlyCoinLian(WuSuoPuXinPianType type, bool canPlayAudio)
    {
        WuSuoPuFlyCoinEffect.ShowFlyCoinEffectLian(flyCoinLian, type, canPlayAudio);
    }
}
