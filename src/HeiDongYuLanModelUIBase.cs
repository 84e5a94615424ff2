/*
 * Shared view for a preview model's labels and the tweened transform that holds the model. Text
 * setters fill the name, PinJie, multiplier and GaiLvUp countdown, while MoveInModel and
 * MoveOutModel animate TweenModelPoint's position and scale with the serialized curves.
 * SetModelPosition can place the transform directly, so a later move-in starts from that spot.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HeiDongYuLanModelUIBase : ViewBase
{
    [SerializeField] protected List<UILabel> labModelName;
    [SerializeField] protected UILabel labPinJie;
    [SerializeField] protected UILabel labMutiple;
    [SerializeField] protected GameObject gobjGaiLvUp;
    [SerializeField] protected DaoJishiTool UpDaoJiShi;
    
    [SerializeField] protected GameObject gobjPoint;
    [SerializeField] protected Transform TweenModelPoint;
    [SerializeField] private AnimationCurve InLiner;
    [SerializeField] private AnimationCurve OutLiner;
    [SerializeField] private Vector3 InScale;
    [SerializeField] private Vector3 OutScale;


    protected override void DoInitialize()
    {
        base.DoInitialize();
        // Starts at InScale, the same scale MoveInModel tweens to, so a model shown without a
        // move-in already has its resting size.
        TweenModelPoint.localScale = InScale;
    }

    public void SetLabModelName(string nameKey)
    {
        // Every label in the list gets the same localized text, looked up once per label by
        // nameKey.
        for (var i = 0; i < labModelName.Count; i++)
        {
            labModelName[i].SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(nameKey));
        }
    }

    public void SetLabPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetPinJieLabel(pinJie);
    }

    public void SetLabMutiple(float mutiple)
    {
        // Shown as a percentage with a leading plus sign: 1.5 becomes RoundToInt(150) and reads
        // "+150%".
        labMutiple.SetTextEx($"+{Mathf.RoundToInt(mutiple * 100)}" + "%");
    }

    public void ShowGaiLvUp(bool show)
    {
        gobjGaiLvUp.SetActive(show);
    }

    public void SetGaiLvUpDaoJiShi(DateTime endTime)
    {
        // The countdown is optional, and without one this call does nothing. The GaiLvUp tag
        // itself is shown separately by ShowGaiLvUp.
        if (UpDaoJiShi)
        {
            UpDaoJiShi.enabled = true;
            UpDaoJiShi.StartRefreshDaoJiShi(endTime, null);
            UpDaoJiShi.gameObject.SetActive(true);
        }
    }
    
    
    public void MoveInModel(float MoveModelUseTime)
    {
        TweenModelPoint.DOLocalMove(new Vector3(0, 0, 0), MoveModelUseTime).SetEase(InLiner);
        TweenModelPoint.DOScale(InScale, MoveModelUseTime).SetEase(InLiner);
    }

    public void MoveOutModel(bool ClickRight, float MoveModelUseTime)
    {
        var LocalPosition = ClickRight
            ? new Vector3(0, 0, 0)
            : new Vector3(0, 0, 0);
        TweenModelPoint.DOLocalMove(LocalPosition, MoveModelUseTime).SetEase(OutLiner);
        TweenModelPoint.DOScale(OutScale, MoveModelUseTime).SetEase(OutLiner);
    }

    public void SetModelPosition(Vector3 vector)
    {
        TweenModelPoint.localPosition = vector;
    }

    public void ShowModelPoint(bool show)
    {
        gobjPoint.SetActive(show);
    }
}
