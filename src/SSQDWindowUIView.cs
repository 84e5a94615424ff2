/*
 * Toggles between the sign button and the finished marker so one shows at a time, driven by the
 * view model's today-done flag.
 */
using BrireRel;
using UnityEngine;


public class SSQDWindowUIView : ViewBase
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
