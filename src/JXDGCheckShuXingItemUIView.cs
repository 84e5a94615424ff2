/*
 * Shows the player's value and the boss's value for one attribute side by side. Each value goes
 * through its own single-item view with good and bad markers.
 */
using UnityEngine;
using BrireRel;

public class JXDGCheckShuXingItemUIView : ViewBase
{
    [SerializeField]
    private JXDGCheckShuXingSingleItem myShuXingItem;

    [SerializeField]
    private JXDGCheckShuXingSingleItem bossShuXingItem;

    public void SetMyShuXing(int value)
    {
        myShuXingItem.SetLabShuXingValue(value);
    }

    public void SetMyShuXingStatus(JXDGCheckShuXingItemUIViewModel.GoodBadStatus status)
    {
        // Good shows only the good marker and Bad only the bad marker; any other status hides
        // both.
        myShuXingItem.ShowShuXingGood(status==JXDGCheckShuXingItemUIViewModel.GoodBadStatus.Good);
        myShuXingItem.ShowShuXingBad(status==JXDGCheckShuXingItemUIViewModel.GoodBadStatus.Bad);
    }

    public void SetBossShuXing(int value)
    {
        bossShuXingItem.SetLabShuXingValue(value);
    }

    public void SetBossShuXingStatus(JXDGCheckShuXingItemUIViewModel.GoodBadStatus status)
    {
        bossShuXingItem.ShowShuXingGood(status == JXDGCheckShuXingItemUIViewModel.GoodBadStatus.Good);
        bossShuXingItem.ShowShuXingBad(status == JXDGCheckShuXingItemUIViewModel.GoodBadStatus.Bad);

    }
}
