/*
 * View that holds serialized references to two button objects, a countdown object, a label and a
 * slider, and exposes one setter for each so a view model can toggle visibility, write a count and
 * move the slider without reaching the scene objects itself.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class LuckyNumberButtonContorl : ViewBase
{
    [SerializeField]
    private GameObject gobjChouJiangDaoJiShi;
    [SerializeField]
    private GameObject gobjChouJiangBtn;
    [SerializeField]
    private UILabel labChouJiangTimes;
    [SerializeField]
    private GameObject gobjChouJiangStopBtn;
    [SerializeField]
    private UISlider sliChouJiangStopDaoJiShi;

    public void ShowGobjChouJiangDaoJiShi(bool show)
    {
        gobjChouJiangDaoJiShi.SetActiveEx(show);
    }

    public void ShowGobjChouJiangBtn(bool show)
    {
        gobjChouJiangBtn.SetActiveEx(show);
    }

    public void ShowGobjChouJiangStopBtn(bool show)
    {
        gobjChouJiangStopBtn.SetActiveEx(show);
    }

    /// <summary>
    /// Only forwards the integer to the label; the model computes the remaining count before
    /// calling this.
    /// </summary>
    public void SetLabChouJiangTimes(int lessTimes)
    {
        labChouJiangTimes.SetTextEx(lessTimes);
    }

    public void SetSliChouJiangStopDaoJiShi(float sliValue)
    {
        sliChouJiangStopDaoJiShi.SetValueEx(sliValue);
    }
}
