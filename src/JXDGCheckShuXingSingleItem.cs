/*
 * Displays one number and two markers. The good and bad markers are toggled separately, so the
 * caller decides whether both, one or neither show.
 */
using UnityEngine;
using BrireRel;

public class JXDGCheckShuXingSingleItem : ViewBase
{
    [SerializeField]
    private UILabel labShuXingValue;

    [SerializeField]
    private GameObject gobjGood;

    [SerializeField]
    private GameObject gobjBad;

    public void SetLabShuXingValue(int value)
    {
        labShuXingValue.SetTextEx(value);
    }

    public void ShowShuXingGood(bool show)
    {
        gobjGood.SetActiveEx(show);
    }

    public void ShowShuXingBad(bool show)
    {
        gobjBad.SetActiveEx(show);
    }
}
