/*
 * Badge view that adds a group-up animation whose events drive three callbacks, plus toggles for
 * the click collider, a red point and a guide marker.
 */
using System;
using BrireRel;
using UnityEngine;

public class LeiLiHuiZhangUIView : HuiZhangUIView
{
    [SerializeField]
    private AnimationEventControl groupUpAniamtion = null;

    [SerializeField]
    private BoxCollider buttonCollider = null;

    [SerializeField]
    private GameObject          gobjRedPoint        = null;
    [SerializeField]
    private GameObject          gobjGuide           = null;

    public void SetGroupUpAniamtionFinishEvent(string groupUpAniamtionName, Action onStartDongHua, Action changeHuiZhangUi, Action onFinishDongHua)
    {
        // All three callbacks hook the same named animation at offsets 0, 1.2 and -1, as passed to
        // IniteAnimaitonEvent.
        groupUpAniamtion.IniteAnimaitonEvent(onStartDongHua, groupUpAniamtionName, 0);
        groupUpAniamtion.IniteAnimaitonEvent(changeHuiZhangUi, groupUpAniamtionName, 1.2f);
        groupUpAniamtion.IniteAnimaitonEvent(onFinishDongHua, groupUpAniamtionName, -1);
    }

    public void PlayGroupUpAniamtion(string groupUpAniamtionName)
    {
        groupUpAniamtion.Play(groupUpAniamtionName);
    }

    public void EnableButtonCollider(bool enable)
    {
        // Turning the collider off stops the badge button from taking touches.
        buttonCollider.SetEnabledEx(enable);
    }

    public void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActiveEx(show);
    }

    public void ShowGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }
}
