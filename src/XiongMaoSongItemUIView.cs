/*
 * Shows one song item's count label, red point and got marker, with each setter mapping one value
 * onto one serialized reference.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class XiongMaoSongItemUIView : BrireRel.ViewBase
{
    [SerializeField]
    private UILabel labSongCount;

    [SerializeField]
    private GameObject gobjRedPoint;

    [SerializeField]
    private GameObject gobjGot;

    public void SetSongCount(string count)
    {
        labSongCount.SetTextEx(count);
    }

    public void ShowRedPoint(bool show) {
        gobjRedPoint.SetActiveEx(show);
    }

    public void ShowGobjGot(bool show) {
        gobjGot.SetActiveEx(show);
    }
}
