/*
 * When shown, plays the fever-end score animation and polls it each frame in Update. Once the
 * animation has stopped, it runs the stored callback and hides itself.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GameFeverEndAddFenShuView : UISprLabView
{
    private Action ShowFeverEndFenShuEffectCallBack;
    private bool isStartPlayAnimation = false;
   

    public void SetShowFeverEndFenShuEffectCallBack(Action SetCallBack)
    {
        ShowFeverEndFenShuEffectCallBack = SetCallBack;
    }

    public override void DoShow()
    {
        base.DoShow();
        transform.GetComponent<Animation>().Play("Fever_FeiRu");
        // Update watches this flag, and it is cleared before the callback runs, so completion
        // fires once per show.
        isStartPlayAnimation = true;
    }

    private void DoFeverScoreEffectCompleteCallBack()
    {
        isStartPlayAnimation = false;
        ShowFeverEndFenShuEffectCallBack?.Invoke();
        DoHide();
    }

    private void Update()
    {
        if (isStartPlayAnimation)
        {
            if (!transform.GetComponent<Animation>().isPlaying)
            {
                DoFeverScoreEffectCompleteCallBack();
            }
        }
    }
    

    private void OnDestroy()
    {
        isStartPlayAnimation = false;
    }
}
