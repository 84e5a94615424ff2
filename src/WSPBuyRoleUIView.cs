/*
 * Passive view for the role-buying window, whose view model sets the upgrade price, picks which
 * level icon is visible and toggles the guide highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class WSPBuyRoleUIView : ViewBase
{
    [SerializeField]
    private List<GameObject> gobjIcons;
    [SerializeField]
    private UILabel labShengJiBtnPrice;
    [SerializeField]
    protected GameObject gobjGuideQuanQuan;

    public void SetLabShengJiBtnPrice(int price)
    {
        labShengJiBtnPrice.SetTextEx(price);
    }

    public void ShowIcon(int index)
    {
        // Only the entry at index stays active, so an out-of-range index such as -1 hides every
        // icon.
        for (int i = 0; i < gobjIcons.Count; i++)
        {
            gobjIcons[i].SetActive(i == index);
        }
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        gobjGuideQuanQuan.SetActiveEx(show);
    }
}
