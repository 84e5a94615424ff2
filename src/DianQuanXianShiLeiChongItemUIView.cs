/*
 * Displays one target row with a target number, a reward count, and two markers driven by
 * CanGetState.
 */
using BrireRel;
using UnityEngine;

public class DianQuanXianShiLeiChongItemUIView : ViewBase
{
    [SerializeField] private UILabel labTarget;
    [SerializeField] private UILabel labRewardCount;
    [SerializeField] private GameObject gobjRedPoint;
    [SerializeField] private GameObject gobjGot;

    public void SetLabTarget(int target)
    {
        labTarget.SetTextEx(target);
    }

    public void SetLabRewardCount(string count)
    {
        labRewardCount.SetTextEx(count);
    }

    /// <summary>
    /// The red point shows only for CanGet and the got marker only for Done; any other state hides
    /// both.
    /// </summary>
    public void SetItemCanGetState(CanGetState state)
    {
        gobjRedPoint.SetActive(state == CanGetState.CanGet);
        gobjGot.SetActive(state == CanGetState.Done);
    }
}
