/*
 * Toggle(true) activates objActivate and deactivates objDeactivate, while false does the reverse.
 */
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class ToggleUIView : BrireRel.ViewBase
{
    [SerializeField]
    GameObject objActivate;
    [SerializeField]
    GameObject objDeactivate;

    public void Toggle(bool toggle)
    {
        objActivate.SetActiveEx(toggle);
        objDeactivate.SetActiveEx(!toggle);
    }
}
