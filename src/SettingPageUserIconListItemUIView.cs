/*
 * User icon list item that adds a red dot and a not-owned marker to its base view, each shown or
 * hidden by a bool.
 */
using BrireRel;
using UnityEngine;

public class SettingPageUserIconListItemUIView : UserIconBaseUIView
{
    [SerializeField] private GameObject gobjRedPoint;

    [SerializeField] private GameObject gobjNotOwn;

    public void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActiveEx(show);
    }

    public void ShowNotOwn(bool show)
    {
        gobjNotOwn.SetActiveEx(show);
    }
}
