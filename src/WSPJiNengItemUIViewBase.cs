/*
 * Shared skill-item view that toggles the upgrade or max button, the red point on the upgrade
 * button and the guide highlight.
 */
using UnityEngine;
using BrireRel;

public class WSPJiNengItemUIViewBase : ViewBase
{
    [SerializeField]
    protected GameObject gobjShengJiBtnRedPoint;
    [SerializeField]
    protected GameObject gobjShengJiBtn;
    [SerializeField]
    protected GameObject gobjMaxBtn;
    [SerializeField]
    protected GameObject gobjGuideQuanQuan;

    public void SetMaxStatus(bool isMax)
    {
        // Exactly one of the two buttons is visible: at max level the upgrade button is hidden and
        // the max button shown.
        gobjShengJiBtn.SetActiveEx(!isMax);
        gobjMaxBtn.SetActiveEx(isMax);
    }

    public void ShowRedPoint(bool show)
    {
        gobjShengJiBtnRedPoint.SetActiveEx(show);
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        gobjGuideQuanQuan.SetActiveEx(show);
    }
}
