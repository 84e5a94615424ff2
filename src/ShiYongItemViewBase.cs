/*
 * Unity view for a selectable item cell, with show and hide switches for its serialized child
 * objects and a switch for its button collider. These methods set each paired object to the
 * opposite state of its partner: owned versus not-owned background, and in-use versus not-in-use.
 * View models drive every change, and the view keeps no state of its own.
 */
using BrireRel;
using UnityEngine;

public class ShiYongItemViewBase : ViewBase
{
    [SerializeField]
    protected GameObject OnUse;

    [SerializeField]
    protected GameObject NotUse;

    [SerializeField]
    protected GameObject GobjChooseKuang;

    [SerializeField]
    protected GameObject GobjEquiped;

    [SerializeField]
    protected GameObject GobjRedPoint;

    [SerializeField]
    protected BoxCollider buttonColleder;

    [SerializeField]
    protected GameObject gobjOwnBg;

    [SerializeField]
    protected GameObject gobjNotOwnBg;

    [SerializeField]
    protected GameObject gobjGuide;

    /// <summary>
    /// Virtual so that derived views can extend it. ZBItemUIViewBase calls it from both of its
    /// background-colour methods.
    /// </summary>
    public virtual void SetItemIsOwn(bool isOwn)
    {
        gobjOwnBg.SetActiveEx(isOwn);
        gobjNotOwnBg.SetActiveEx(!isOwn);
    }

    public void SetOnUse(bool onUse)
    {
        OnUse.SetActiveEx(onUse);
        NotUse.SetActiveEx(!onUse);
    }

    public void ShowGobjRedPoint(bool show)
    {
        GobjRedPoint.SetActiveEx(show);
    }

    public void ShowGobjEquiped(bool show)
    {
        GobjEquiped.SetActiveEx(show);
    }

    public void ShowGobjChooseKuang(bool show)
    {
        GobjChooseKuang.SetActiveEx(show);
    }

    public void EnabledBoxCollider(bool enabled)
    {
        buttonColleder.SetEnabledEx(enabled);
    }

    public void ShowGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }
}
