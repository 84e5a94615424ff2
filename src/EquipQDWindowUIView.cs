/*
 * Shows either the sign button or the today-finished marker, never both, from one done flag.
 */
using UnityEngine;
using BrireRel;

public class EquipQDWindowUIView : ViewBase
{
    [SerializeField]
    private GameObject GobjSignButton;

    [SerializeField]
    private GameObject GobjTodayFinish;

    public void SetTodayIsDone(bool isDone)
    {
        UIViewEx.SetActiveEx(GobjTodayFinish, isDone);
        UIViewEx.SetActiveEx(GobjSignButton, !isDone);
    }
}
