/*
 * Shows and hides a slide-in model together with a speed-up button, and passes the button's start
 * and end events on. Showing activates the model and plays a sound. Hiding slides the model 300
 * units along local x over 0.2 seconds with DOTween, then deactivates it and puts it back. Only
 * one slide tween is tracked, in TuiCHnag, so a new show or hide kills a running slide first.
 */
using UnityEngine;
using System;
using BrireRel;
using DG.Tweening;

public class GongChangShengChanBuLangManager : MonoBehaviour
{
    [SerializeField] private GameObject gobjBuLangModel;
    [SerializeField] private GongChangShengChanJiaSuButtonViewModel CurJiaSuButtonVM;
    [SerializeField] private TweenPosition CurTweenPos;
    private Vector3 BuLangLocPos;
    private Action EndJiaSuCallBack;
    private Tween TuiCHnag;
    private AudioService mAudioService =>
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    
    public void IniteBuLangManager()
    {
        CurJiaSuButtonVM.gameObject.SetActiveEx(true);
        CurTweenPos.enabled = false;
        CurTweenPos.gameObject.SetActiveEx(true);
        gobjBuLangModel.SetActiveEx(false);
        CurJiaSuButtonVM.HideView();
    }

    public void ShowBuLang()
    {
        CurTweenPos.enabled = false;
        // Turning the TweenPosition off then on makes it go through enable again on every show,
        // even if it was already enabled.
        CurTweenPos.enabled = true;
        ShowBulangModel(true);
        CurJiaSuButtonVM.ShowView(true);
    }

    public void SetDaoJiShiIsPause(bool PisPause)
    {
        CurJiaSuButtonVM.SetDaoJiShiIsPause(PisPause);
    }

    public void ShowBulangModel(bool isShow)
    {
        if (isShow)
        {
            if (TuiCHnag!=null)
            {
                // Kill(false) stops the slide without completing it, so its OnComplete neither
                // deactivates the model nor restores its position.
                TuiCHnag.Kill(false);
                TuiCHnag = null;
            }

            gobjBuLangModel.SetActiveEx(true);
            mAudioService.PlaytAudio("KejiTaskIn",0.6f,false);
        }
        else
        {
            if (TuiCHnag!=null)
            {
                TuiCHnag.Kill(false);
                TuiCHnag = null;
            }
            // The position at hide time is captured so OnComplete can return the model to it.
            BuLangLocPos = gobjBuLangModel.transform.localPosition;
            TuiCHnag = DoTweenTool.DoTweenLocalPositon(gobjBuLangModel.transform, BuLangLocPos, new Vector3(BuLangLocPos.x + 300, BuLangLocPos.y, BuLangLocPos.z), 0.2f).OnComplete(() =>
            {
                gobjBuLangModel.SetActiveEx(false);
                gobjBuLangModel.transform.localPosition = BuLangLocPos;
                TuiCHnag.Kill(false);
                TuiCHnag = null;
            });
            
        }
    }

    public void HideBuLang()
    {
        ShowBulangModel(false);
        CurJiaSuButtonVM.HideView();
    }

    private void EndJiaSu()
    {
        HideBuLang();
        EndJiaSuCallBack?.Invoke();
    }

    public void SetStartJiaSuCallBack(Action StartCallBack)
    {
        CurJiaSuButtonVM.SetStartJiaSuCallBack(StartCallBack);
    }
    
    public void SetEndJiaSuCallBack(Action EndCallBack)
    {
        EndJiaSuCallBack = EndCallBack;
        // The button gets EndJiaSu instead of the raw callback, so the model and button hide
        // before the caller's action runs.
        CurJiaSuButtonVM.SetEndJiaSuCallBack(EndJiaSu);
    }

    public void SetOnChangeJiaSuBtnStateCallback(Action<bool> onChangeJiaSuBtnState)
    {
        CurJiaSuButtonVM.SetOnChangeJiaSuBtnStateCallback(onChangeJiaSuBtnState);
    }
}
