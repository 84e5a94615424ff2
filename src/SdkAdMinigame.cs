/*
 * Ad provider named Minigame that plays no ad: both play requests go straight to the stored
 * next-step callback. The open and close hooks call JinxCommonPopup.JuhuaShow and JuhuaHide before
 * the base handling.
 */
using UnityEngine;
using System;
using LitJson;
using DG.Tweening;

public class SdkAdMinigame : BaseSDKads {
    private static SdkAdMinigame _instance;
    public static SdkAdMinigame sharedInstance {
        get {
            // Finds or adds the component on gobjAD on first access, so later accesses return the
            // same instance while it exists.
            if (_instance == null) {
                _instance = gobjAD.GetComponent<SdkAdMinigame>();
                if (_instance == null) {
                    _instance = gobjAD.AddComponent<SdkAdMinigame>();
                }
            }
            return _instance;
        }
    }

    private bool isDebug = false;

    protected override string AdName
    {
        get
        {
            return "Minigame";
        }

    }

    public override void PlayRewardedVideoAD()
    {
        m_callFuncPlayNext?.Invoke();
    }

    public override void PlayInterstitialVideoAD()
    {
        m_callFuncPlayNext?.Invoke();
    }

    protected override void OnOpenedAD()
    {
        JinxCommonPopup.JuhuaShow();
        base.OnOpenedAD();
    }

    protected override void OnClosedAD()
    {
        JinxCommonPopup.JuhuaHide();
        base.OnClosedAD();
    }

    private void Log(System.Object msg)
    {
        if (null == msg || !isDebug)
            return;
        Debug.Log("===SdkAdGroMore===" + msg);
    }

}
