/*
 * Drives one exchange-item cell: it shows one of three state objects according to a
 * DuiHuanStateType value, fills the index and cost labels, and shows or hides a red-point object.
 */
using UnityEngine;
using BrireRel;

public class HuoDongDuiHuanItemUIView : ViewBase
{
    [SerializeField] private GameObject _gobjFuture;
    [SerializeField] private GameObject _gobjNow;
    [SerializeField] private GameObject _gobjFinish;
    [SerializeField] private UILabel _labIndex;
    [SerializeField] private UILabel _labCost;
    [SerializeField] private GameObject _gobjRedPoint;

    /// <summary>
    /// Each state object is active only when the value matches its own state, so any other enum
    /// value hides all three.
    /// </summary>
    public void SetDuiHuanState(DuiHuanStateType curDuiHuanState)
    {
        _gobjFuture.SetActive(curDuiHuanState == DuiHuanStateType.WeiLai);
        _gobjNow.SetActive(curDuiHuanState == DuiHuanStateType.Now);
        _gobjFinish.SetActive(curDuiHuanState == DuiHuanStateType.Done);
    }

    public void SetLabIndex(int index)
    {
        _labIndex.SetTextEx(index.ToStringEX("D2"));
    }

    public void SetLabCost(int cost)
    {
        _labCost.SetTextEx(cost);
    }

    public void ShowRedPoint(bool show)
    {
        _gobjRedPoint.SetActiveEx(show);
    }
}
