/*
 * Switches between two background objects depending on whether a maximum has been reached, and
 * separately shows or hides a guide button.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangShengChanShouJiBthView : ViewBase
{
    [SerializeField]
    private GameObject _gobjCountMaxBG;

    [SerializeField]
    private GameObject _gobjNoramLBG;
    [SerializeField]
    private GameObject _gobjGuideBtn;

    public void SetCountMaxShinState(bool isMax)
    {
        // The two calls take opposite values, so each call leaves exactly one background active.
        _gobjCountMaxBG.SetActiveEx(isMax);
        _gobjNoramLBG.SetActiveEx(!isMax);
    }

    public void ShowGuideBtn(bool show)
    {
        _gobjGuideBtn.SetActive(show);
    }
}
