/*
 * Shows how many ad views are left and swaps between an available and an unavailable button,
 * keeping exactly one of them active.
 */
using UnityEngine;
using BrireRel;

public class JXDGChongZhiWinDaoJiShiBthView : ViewBase
{
    [SerializeField]
    private UILabel _labCount;

    [SerializeField]
    private GameObject _gobjCanSeeADBth;
    [SerializeField]
    private GameObject _gobjNotSeeADBth;

    public void SetWatchAdCount(int LeftCount)
    {
        _labCount.SetTextEx(LeftCount);
    }

    public void ShowCanSeeADBth(bool canShow)
    {
        _gobjCanSeeADBth.SetActive(canShow);
        _gobjNotSeeADBth.SetActive(!canShow);
    }
}
