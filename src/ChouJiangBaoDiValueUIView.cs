/*
 * Extends the value view with a guide object that can be shown or hidden.
 */
using UnityEngine;
using BrireRel;

public class ChouJiangBaoDiValueUIView : BaoDiValueUIView
{
    [SerializeField] GameObject gobjGuide;

    public void ShowGobjGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }
}
